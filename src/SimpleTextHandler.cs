using System;
using UnityEngine;

[System.Serializable]
public class SimpleTextHandler : MonoBehaviour
{
	/// <summary>
	/// NONE is -1: the pause and game-over screens compare state with LoopHandler.NONE.
	/// </summary>
	[NonSerialized] public static int NONE = -1;
	[NonSerialized] public static int START_FADE_IN = 1;
	[NonSerialized] public static int START_FADE_OUT = 2;
	[NonSerialized] public static int DONE = 3;

	/// <summary>
	/// Alpha per second, so a fade takes 0.5 s.
	/// </summary>
	[NonSerialized] public static float FADE_SPEED = 2;

	public int state = NONE;

	private Renderer textRenderer;
	private float currentAlpha;

	/// <summary>
	/// The text starts hidden each time its object is shown, so a text left over from an earlier
	/// run or screen does not show before its fade.
	/// </summary>
	public void OnEnable()
	{
		Clear();
	}

	/// <summary>
	/// START_FADE_IN shows the text from alpha 0 up to 1, START_FADE_OUT takes it from where it is
	/// down to 0 and hides it. Either way state is DONE at the end, and stays DONE until the next
	/// Init or Clear.
	/// </summary>
	public void Init(int mode)
	{
		if (textRenderer == null)
			textRenderer = GetComponent<Renderer>();

		if (mode == START_FADE_IN)
		{
			currentAlpha = 0;
			textRenderer.enabled = true;
		}

		SetTextAlpha();
		state = mode;
	}

	/// <summary>
	/// Hides the text and goes back to NONE.
	/// </summary>
	public void Clear()
	{
		if (textRenderer == null)
			textRenderer = GetComponent<Renderer>();

		currentAlpha = 0;
		SetTextAlpha();
		textRenderer.enabled = false;
		state = NONE;
	}

	/// <summary>
	/// Runs while the game is paused too: the pause and game-over screens wait on it.
	/// </summary>
	public void Update()
	{
		float dt = Time.deltaTime;
		if (dt > 0.0625f) dt = 0.0625f;

		if (state == START_FADE_IN)
		{
			currentAlpha += dt * FADE_SPEED;
			if (currentAlpha >= 1)
			{
				currentAlpha = 1;
				state = DONE;
			}
			SetTextAlpha();
		}
		else if (state == START_FADE_OUT)
		{
			currentAlpha -= dt * FADE_SPEED;
			if (currentAlpha <= 0)
			{
				currentAlpha = 0;
				textRenderer.enabled = false;
				state = DONE;
			}
			SetTextAlpha();
		}
	}

	private void SetTextAlpha()
	{
		Color textColor = textRenderer.material.color;
		textColor.a = currentAlpha;
		textRenderer.material.color = textColor;
	}
}
