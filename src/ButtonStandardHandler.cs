using System;
using UnityEngine;

[System.Serializable]
public class ButtonStandardHandler : MonoBehaviour
{
	/// <summary>
	/// RELEASED has no initializer, so it is 0. LoopHandler takes a tap on a button only while the
	/// button is RELEASED, and every screen change waits for it.
	/// </summary>
	[NonSerialized] public static int RELEASED;
	[NonSerialized] public static int PRESSED = 1;

	/// <summary>
	/// The press lasts 0.4 s, as long as a screen's fade-out (2.5 alpha per second), so the next
	/// screen enters once the old one has faded. The button shrinks to 85% and grows back.
	/// </summary>
	[NonSerialized] public static float PRESS_TTL = 0.4f;
	[NonSerialized] public static float PRESS_DEPTH = 0.15f;

	public int state = RELEASED;

	private float pressTimer;
	private Vector3 defaultScale;

	/// <summary>
	/// The press. pressSound is an AudioManager sound: UI_BUTTON_PRESSED (0) for the menu buttons,
	/// UI_BUTTON_SP_PRESSED (1) for Start. The scale is read only at rest, so a second press during
	/// the effect does not keep a shrunk scale.
	/// </summary>
	public void Init(int pressSound)
	{
		if (state == RELEASED)
			defaultScale = transform.localScale;

		AudioManager.PlaySoundFX(pressSound);

		pressTimer = 0;
		state = PRESSED;
	}

	/// <summary>
	/// Runs while the game is paused too: the pause, how-to and game-over screens wait on it.
	/// </summary>
	public void Update()
	{
		if (state != PRESSED)
			return;

		float dt = Time.deltaTime;
		if (dt > 0.0625f) dt = 0.0625f;

		pressTimer += dt;

		if (pressTimer >= PRESS_TTL)
		{
			transform.localScale = defaultScale;
			state = RELEASED;
		}
		else
		{
			// Down and back up along half a sine wave.
			float pressScale = 1 - PRESS_DEPTH * Mathf.Sin(Mathf.PI * pressTimer / PRESS_TTL);
			transform.localScale = defaultScale * pressScale;
		}
	}

	/// <summary>
	/// A button hidden during its press is left at rest, so it can be pressed when it shows again.
	/// </summary>
	public void OnDisable()
	{
		if (state == PRESSED)
		{
			transform.localScale = defaultScale;
			state = RELEASED;
		}
	}
}
