using System;
using UnityEngine;

[System.Serializable]
public class BounceEffect : MonoBehaviour
{
	[NonSerialized] public static int NONE = -1;
	[NonSerialized] public static int BOUNCING = 1;

	/// <summary>
	/// Init() (the mission frame) bounces 3 times at 2 bounces per second, 1.5 s. The in-game
	/// offers call Init(2, 3.2f): 2 bounces in 0.625 s.
	/// </summary>
	[NonSerialized] public static int DEFAULT_BOUNCE_COUNT = 3;
	[NonSerialized] public static float DEFAULT_BOUNCES_PER_SECOND = 2;
	/// <summary>
	/// The first bounce grows the object by up to 30%, and each later bounce is lower.
	/// </summary>
	[NonSerialized] public static float BOUNCE_HEIGHT = 0.3f;

	public int state = NONE;

	private int bounceCount;
	private float bouncesPerSecond;
	private float bounceTimer;
	private Vector3 defaultScale;

	/// <summary>
	/// Shows the object and bounces it in. Clear hides it again.
	/// </summary>
	public void Init()
	{
		gameObject.SetActive(true);
		Init(DEFAULT_BOUNCE_COUNT, DEFAULT_BOUNCES_PER_SECOND);
	}

	/// <summary>
	/// Bounces the object's scale bounceCount times, bouncesPerSecond of them each second, then
	/// leaves it at its own scale. It does not show the object: LoopHandler does that.
	/// </summary>
	public void Init(int bounceCount, float bouncesPerSecond)
	{
		if (state == NONE)
			defaultScale = transform.localScale;

		this.bounceCount = bounceCount;
		this.bouncesPerSecond = bouncesPerSecond;
		bounceTimer = 0;
		state = BOUNCING;
	}

	/// <summary>
	/// Stops the bounce and hides the object.
	/// </summary>
	public void Clear()
	{
		Stop();
		gameObject.SetActive(false);
	}

	public void Update()
	{
		if (state != BOUNCING)
			return;

		float dt = Time.deltaTime;
		if (dt > 0.0625f) dt = 0.0625f;

		bounceTimer += dt;

		// bounces counts the bounces done so far, a fraction within the current one.
		float bounces = bounceTimer * bouncesPerSecond;
		if (bounces >= bounceCount)
		{
			Stop();
		}
		else
		{
			float bounceScale = 1 + BOUNCE_HEIGHT * (1 - bounces / bounceCount) * Mathf.Abs(Mathf.Sin(Mathf.PI * bounces));
			transform.localScale = defaultScale * bounceScale;
		}
	}

	/// <summary>
	/// An object hidden mid-bounce comes back at its own scale.
	/// </summary>
	public void OnDisable()
	{
		Stop();
	}

	private void Stop()
	{
		if (state == BOUNCING)
			transform.localScale = defaultScale;
		state = NONE;
	}
}
