using System;
using UnityEngine;

[System.Serializable]
public class LogoEffectHandler : MonoBehaviour
{
	[NonSerialized] public static int NONE = -1;
	[NonSerialized] public static int ZOOM_IN = 1;

	/// <summary>
	/// The logo grows from 80% to its own scale in 1.33 s, while LoopHandler fades it in at 0.75
	/// alpha per second. The alpha is LoopHandler's; this effect only touches the scale.
	/// </summary>
	[NonSerialized] public static float START_SCALE = 0.8f;
	[NonSerialized] public static float ZOOM_TTL = 1.33f;

	public int state = NONE;

	private float zoomTimer;
	private Vector3 defaultScale;

	/// <summary>
	/// Starts the logo's effect.
	/// </summary>
	public void Init()
	{
		if (state == NONE)
			defaultScale = transform.localScale;

		zoomTimer = 0;
		transform.localScale = defaultScale * START_SCALE;
		state = ZOOM_IN;
	}

	public void Update()
	{
		if (state != ZOOM_IN)
			return;

		float dt = Time.deltaTime;
		if (dt > 0.0625f) dt = 0.0625f;

		zoomTimer += dt;

		if (zoomTimer >= ZOOM_TTL)
		{
			transform.localScale = defaultScale;
			state = NONE;
		}
		else
		{
			// Eases out: fast at first, slowing down as it reaches full size.
			float zoomLeft = 1 - zoomTimer / ZOOM_TTL;
			transform.localScale = defaultScale * (1 - (1 - START_SCALE) * zoomLeft * zoomLeft);
		}
	}
}
