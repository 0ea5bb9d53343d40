/*
 * Drives a pooled acid effect that grows from nothing to full size while its tint cycles through
 * colours, and keeps cycling until it leaves the screen. InitElement places and resets it, and
 * Update moves it through BORN, then LIVE, then DEAD. OnBecameInvisible marks it DEAD, so the next
 * Update calls FreeElement, which stops its audio and deactivates it. Update also pauses and
 * resumes the attached audio while LoopHandler.gameInPause is set.
 */
using UnityEngine;

[System.Serializable]
public class AcidHandler : MonoBehaviour 
{
	public static int NONE = -1;
	public static int LIVE = 1;
	public static int DEAD = 2;
	/// <summary>
	/// BORN is never assigned, so it is 0; it marks the grow-in phase that InitElement starts.
	/// </summary>
	public static int BORN;

	public static int COLOR_RED = 12;
	public static int COLOR_GREEN = 13;
	public static int COLOR_YELLOW = 14;
	public static int COLOR_BLUE = 15;
	public static int COLOR_WHITE = 16;

	private int state;
	private int colorState;
	/// <summary>
	/// Lerp progress for the current colour leg, counting up from 0 and reset to 0 each time a leg
	/// finishes.
	/// </summary>
	private float colorCounter;
	private Color currentColor;

	private float scaleToReach;
	private Transform objectTransform;
	private Renderer objectRenderer;

	public AcidHandler()
	{
		// Stays NONE until InitElement runs, so Update only handles audio for an element that was
		// never initialised.
		state = NONE;
		colorState = COLOR_GREEN;
	}

	public virtual void FreeElement()
	{
		if (audio != null)
		{
			audio.Stop();
			audio.clip = null;		
		}
		gameObject.SetActive(false);
	}

	public virtual void InitElement(float x, float y, float z)
	{
		gameObject.SetActive(true);
		if (!collider.enabled)
			collider.enabled = true;

		state = BORN;

		// Transform and renderer are cached on the first init and reused every time the element is
		// initialised again.
		if (objectTransform == null)
			objectTransform = transform;

		if (objectRenderer == null)
			objectRenderer = renderer;

		colorState = COLOR_GREEN;
		colorCounter = 0;
		currentColor = Color.white;
		objectRenderer.material.SetColor("_TintColor", currentColor);

		Vector3 newPos = objectTransform.position;
		newPos.x = x;
		newPos.y = y;
		newPos.z = z;
		objectTransform.position = newPos;

		Vector3 newScale = objectTransform.localScale;
		// Scale starts at zero so Update can grow it uniformly up to scaleToReach.
		newScale.z = newScale.y = newScale.x = 0;
		objectTransform.localScale = newScale;

		scaleToReach = 200;
	}

	public virtual void OnBecameInvisible()
	{
		state = DEAD;
	}

	public void Update()
	{
		float t = Time.deltaTime;
		// Caps the frame step at 1/16 s so one long frame cannot jump the animation; at 10 fps a
		// 0.1 s frame counts as 0.0625.
		if (t > 0.0625f)
			t = 0.0625f;

		// Pausing also mutes the source, and the resume branch checks that mute flag, so only a
		// source paused here gets restarted.
		if (LoopHandler.gameInPause)
		{
			if (audio != null && audio.clip != null)
			{
				if (audio.isPlaying)
				{
					audio.Pause();
					audio.mute = true;
				}
			}
		}
		else
		{
			if (audio != null && audio.clip != null)
			{
				if (!audio.isPlaying && audio.mute)
				{
					audio.Play();
					audio.mute = false;
				}
			}

			if (state == BORN)
			{
				// Grows 400 units per second, so going from 0 to 200 takes 0.5 s; the step that
				// passes 200 is clamped to it and switches state to LIVE.
				if (objectTransform.localScale.x < scaleToReach)
				{
					Vector3 newScale = objectTransform.localScale;
					newScale.x += t * 400;
					if (newScale.x > scaleToReach)
					{
						newScale.x = scaleToReach;
						state = LIVE;
					}
					newScale.z = newScale.x;
					newScale.y = newScale.x;
					objectTransform.localScale = newScale;
				}

				// Each colour leg runs at 2 per second, so it takes 0.5 s while growing.
				// Color.Lerp clamps its factor at 1, so once colorCounter reaches 1 the result
				// equals the leg's target and the next leg starts.
				colorCounter += t * 2;
				if (colorState == COLOR_GREEN)
				{
					currentColor = objectRenderer.material.GetColor("_TintColor");
					currentColor = Color.Lerp(Color.white, Color.green, colorCounter);
					if (currentColor == Color.green)
					{
						colorState = COLOR_RED;
						colorCounter = 0;
					}
				}
				else if (colorState == COLOR_RED)
				{
					currentColor = objectRenderer.material.GetColor("_TintColor");
					currentColor = Color.Lerp(Color.green, Color.red, colorCounter);
					if (currentColor == Color.red)
					{
						colorState = COLOR_YELLOW;
						colorCounter = 0;
					}
				}
				else if (colorState == COLOR_YELLOW)
				{
					currentColor = objectRenderer.material.GetColor("_TintColor");
					currentColor = Color.Lerp(Color.red, Color.yellow, colorCounter);
					if (currentColor == Color.yellow)
					{
						colorState = COLOR_BLUE;
						colorCounter = 0;
					}
				}
				else if (colorState == COLOR_BLUE)
				{
					currentColor = objectRenderer.material.GetColor("_TintColor");
					currentColor = Color.Lerp(Color.yellow, Color.blue, colorCounter);
					if (currentColor == Color.blue)
					{
						colorState = COLOR_WHITE;
						colorCounter = 0;
					}
				}
				else if (colorState == COLOR_WHITE)
				{
					currentColor = objectRenderer.material.GetColor("_TintColor");
					currentColor = Color.Lerp(Color.blue, Color.white, colorCounter);
					if (currentColor == Color.white)
					{
						// White leads back to red, so after the opening green leg the cycle
						// repeats red, yellow, blue, white.
						colorState = COLOR_RED;
						colorCounter = 0;
					}
				}

				objectRenderer.material.SetColor("_TintColor", currentColor);

			}
			else if (state == LIVE)
			{
				// Same cycle at 1.5 per second, about 0.67 s per leg; colorState and colorCounter
				// carry over from the growing phase, so the colour continues without a jump.
				colorCounter += t * 1.5f;
				if (colorState == COLOR_GREEN)
				{
					currentColor = objectRenderer.material.GetColor("_TintColor");
					currentColor = Color.Lerp(Color.white, Color.green, colorCounter);
					if (currentColor == Color.green)
					{
						colorState = COLOR_RED;
						colorCounter = 0;
					}
				}
				else if (colorState == COLOR_RED)
				{
					currentColor = objectRenderer.material.GetColor("_TintColor");
					currentColor = Color.Lerp(Color.green, Color.red, colorCounter);
					if (currentColor == Color.red)
					{
						colorState = COLOR_YELLOW;
						colorCounter = 0;
					}
				}
				else if (colorState == COLOR_YELLOW)
				{
					currentColor = objectRenderer.material.GetColor("_TintColor");
					currentColor = Color.Lerp(Color.red, Color.yellow, colorCounter);
					if (currentColor == Color.yellow)
					{
						colorState = COLOR_BLUE;
						colorCounter = 0;
					}
				}
				else if (colorState == COLOR_BLUE)
				{
					currentColor = objectRenderer.material.GetColor("_TintColor");
					currentColor = Color.Lerp(Color.yellow, Color.blue, colorCounter);
					if (currentColor == Color.blue)
					{
						colorState = COLOR_WHITE;
						colorCounter = 0;
					}
				}
				else if (colorState == COLOR_WHITE)
				{
					currentColor = objectRenderer.material.GetColor("_TintColor");
					currentColor = Color.Lerp(Color.blue, Color.white, colorCounter);
					if (currentColor == Color.white)
					{
						colorState = COLOR_RED;
						colorCounter = 0;
					}
				}
				objectRenderer.material.SetColor("_TintColor", currentColor);
			}
			else if (state == DEAD)
			{
				// FreeElement deactivates the object, which stops these updates until InitElement
				// reactivates it.
				this.FreeElement();
			}
		}
	}
}
