using System;
using UnityEngine;

[System.Serializable]
public class ScreenTransition : MonoBehaviour
{
	/// <summary>
	/// NONE is -1 like every NONE in the scripts: the menus compare state with LoopHandler.NONE.
	/// </summary>
	[NonSerialized] public static int NONE = -1;
	[NonSerialized] public static int START_FADE_IN = 1;
	[NonSerialized] public static int START_FADE_OUT = 2;

	public int state = NONE;

	private float fadeSpeed;
	private float targetAlpha;
	private float currentAlpha = 1;
	private Component[] screenRenderers;

	/// <summary>
	/// Fades the screen, every renderer under this object (hidden ones too), to targetAlpha at
	/// fadeSpeed alpha per second. A fade-in starts from 0; a fade-out from where the last fade
	/// left the screen. LoopHandler calls (START_FADE_IN, 4, 1), 0.25 s, and (START_FADE_OUT, 2.5f,
	/// 0), 0.4 s.
	/// </summary>
	public void Init(int mode, float fadeSpeed, float targetAlpha)
	{
		this.fadeSpeed = fadeSpeed;
		this.targetAlpha = targetAlpha;

		if (mode == START_FADE_IN)
			currentAlpha = 0;

		screenRenderers = GetComponentsInChildren(typeof(Renderer), true);
		SetScreenAlpha();

		state = mode;
	}

	/// <summary>
	/// Runs while the game is paused too: the pause and game-over screens wait on it.
	/// </summary>
	public void Update()
	{
		if (state == NONE)
			return;

		float dt = Time.deltaTime;
		if (dt > 0.0625f) dt = 0.0625f;

		if (currentAlpha < targetAlpha)
		{
			currentAlpha += dt * fadeSpeed;
			if (currentAlpha > targetAlpha) currentAlpha = targetAlpha;
		}
		else if (currentAlpha > targetAlpha)
		{
			currentAlpha -= dt * fadeSpeed;
			if (currentAlpha < targetAlpha) currentAlpha = targetAlpha;
		}

		SetScreenAlpha();

		if (currentAlpha == targetAlpha)
			state = NONE;
	}

	private void SetScreenAlpha()
	{
		foreach (Renderer screenRenderer in screenRenderers)
		{
			Color screenColor = screenRenderer.material.color;
			screenColor.a = currentAlpha;
			screenRenderer.material.color = screenColor;
		}
	}
}
