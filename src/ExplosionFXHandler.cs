using UnityEngine;

[System.Serializable]
public class ExplosionFXHandler : MonoBehaviour
{
	[System.NonSerialized] public static int NONE = -1;
	[System.NonSerialized] public static int LIVE = 1;
	[System.NonSerialized] public static int DEAD = 2;

	public int state = NONE;

	/// <summary>
	/// The blast grows from zero to maxSize and shrinks back, scaleSpeed a second each way. Its
	/// collider on the EXPLOSION layer kills the enemies and breaks the boxes it reaches.
	/// </summary>
	public float maxSize = 40f;
	public float scaleSpeed = 80f;

	private Transform objectTransform;
	private Renderer objectRenderer;
	private Color colorExplosion;

	/// <summary>
	/// PlayerHandler activates the object for each megabomb, so every activation starts the blast
	/// anew: LIVE, collider on, zero scale, 0.10 alpha.
	/// </summary>
	public void OnEnable()
	{
		state = LIVE;

		if (objectTransform == null)
			objectTransform = transform;
		if (objectRenderer == null)
			objectRenderer = renderer;

		if (!collider.enabled)
			collider.enabled = true;

		objectTransform.localScale = Vector3.zero;

		if (objectRenderer != null)
		{
			colorExplosion = objectRenderer.material.GetColor("_TintColor");
			colorExplosion.a = 0.10f;
			objectRenderer.material.SetColor("_TintColor", colorExplosion);
		}
	}

	public void Update()
	{
		if (LoopHandler.gameInPause)
			return;

		float dt = Time.deltaTime;
		if (dt > 0.0625f)
			dt = 0.0625f;

		if (state == LIVE)
		{
			if (objectTransform.localScale.x >= maxSize)
				state = DEAD;
			else
				SetSize(objectTransform.localScale.x + dt * scaleSpeed, dt * 2.50f);
		}
		else if (state == DEAD)
		{
			// Over once the blast has shrunk to nothing: the object goes inactive until the next
			// megabomb.
			if (objectTransform.localScale.x <= 0)
			{
				state = NONE;
				gameObject.SetActive(false);
			}
			else
				SetSize(Mathf.Clamp(objectTransform.localScale.x - dt * scaleSpeed, 0, maxSize), -dt * 2.50f);
		}
	}

	private void SetSize(float size, float alphaStep)
	{
		objectTransform.localScale = new Vector3(size, size, size);

		if (objectRenderer != null)
		{
			colorExplosion.a = Mathf.Clamp(colorExplosion.a + alphaStep, 0, 1.00f);
			objectRenderer.material.SetColor("_TintColor", colorExplosion);
		}
	}
}
