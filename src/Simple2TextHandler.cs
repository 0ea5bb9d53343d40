using System;
using UnityEngine;

[System.Serializable]
public class Simple2TextHandler : MonoBehaviour
{
	[NonSerialized] public static int NONE = -1;
	[NonSerialized] public static int START_FADE_IN = 1;
	[NonSerialized] public static int SHOWING = 2;
	[NonSerialized] public static int DONE = 3;

	/// <summary>
	/// The notice types. StageHandler shows TYPE_NOTIFY_01 at the start of every run.
	/// </summary>
	[NonSerialized] public static int TYPE_NOTIFY_01 = 1;
	[NonSerialized] public static string NOTIFY_01_TEXT = "GET READY!";

	/// <summary>
	/// The notice fades in at 2 alpha per second (0.5 s) and stays 1.5 s before it is DONE, so a
	/// run starts 2 s after its notice.
	/// </summary>
	[NonSerialized] public static float FADE_SPEED = 2;
	[NonSerialized] public static float SHOW_TTL = 1.5f;

	public int state = NONE;

	private TextMesh noticeTextMesh;
	private Renderer noticeRenderer;
	private float currentAlpha;
	private float showTimer;

	public void Awake()
	{
		Clear();
	}

	/// <summary>
	/// Shows the notice of the given type on this object's TextMesh. The object is made active, so
	/// its Update runs the notice to DONE.
	/// </summary>
	public void Init(int type)
	{
		gameObject.SetActive(true);
		GetParts();

		if (type == TYPE_NOTIFY_01)
			noticeTextMesh.text = NOTIFY_01_TEXT;

		currentAlpha = 0;
		SetNoticeAlpha();
		noticeRenderer.enabled = true;
		showTimer = 0;
		state = START_FADE_IN;
	}

	/// <summary>
	/// Hides the notice and goes back to NONE.
	/// </summary>
	public void Clear()
	{
		GetParts();

		currentAlpha = 0;
		SetNoticeAlpha();
		noticeRenderer.enabled = false;
		state = NONE;
	}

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
				state = SHOWING;
			}
			SetNoticeAlpha();
		}
		else if (state == SHOWING)
		{
			showTimer += dt;
			if (showTimer >= SHOW_TTL)
				state = DONE;
		}
	}

	private void GetParts()
	{
		if (noticeTextMesh == null)
			noticeTextMesh = GetComponent<TextMesh>();
		if (noticeRenderer == null)
			noticeRenderer = GetComponent<Renderer>();
	}

	private void SetNoticeAlpha()
	{
		Color noticeColor = noticeRenderer.material.color;
		noticeColor.a = currentAlpha;
		noticeRenderer.material.color = noticeColor;
	}
}
