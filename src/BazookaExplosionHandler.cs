/*
 * Drives a one-shot explosion effect. InitElement resets it to zero scale and a faint tint at a
 * world point. Update then grows it uniformly while fading it in and scrolling its texture. Once
 * its x scale reaches maxSize, it shrinks and fades back out and the GameObject is deactivated.
 * The state field, LIVE or DEAD, selects the growing or shrinking phase. InitElement must run
 * before Update, because it caches the transform and renderer that Update uses, and both phases
 * are skipped while LoopHandler.gameInPause is set.
 */
using UnityEngine;

[System.Serializable]
public class BazookaExplosionHandler : MonoBehaviour
{
	public static int LIVE  = 1;
	public static int DEAD  = 2;
	public int state        = LIVE;
	
	private Transform objectTransform;
	private Renderer objectRenderer;
	/// <summary>
	/// Scale at which growth stops; only x is compared, with y and z kept equal to it.
	/// </summary>
	public float maxSize;
	/// <summary>
	/// Scale units per second, used both to grow and to shrink; for example 4 with a maxSize of 2
	/// takes about 0.5 s each way at a steady frame rate.
	/// </summary>
	public float scaleSpeed = 4.00f;
	
	/// <summary>
	/// Working copy of the material tint; after InitElement only its alpha changes, and it is
	/// written back every frame.
	/// </summary>
	private Color colorExplosion;
	
	public Transform bazookaShootTransform;
	
	public virtual void InitElement(float x, float y, float z)
	{
		state = LIVE;
		
		// The collider is switched on for each new explosion; nothing in this class turns it off.
		if(!collider.enabled)
			collider.enabled = true;

		// Components are cached lazily, so a reused object fetches them only on its first
		// InitElement call.
		if(objectTransform == null)
			objectTransform = transform;

		if(objectRenderer == null)
			objectRenderer = renderer;
	
		// Parented to the shoot transform here; the first LIVE Update moves it up to that
		// transform's parent.
		objectTransform.parent = bazookaShootTransform;
		
		colorExplosion = objectRenderer.material.GetColor("_TintColor");
		// Starts at alpha 0.10; rising at 2.5 per second, it reaches 1 after 0.36 s of LIVE
		// frames.
		colorExplosion.a = 0.10f;
		
		objectRenderer.material.SetColor("_TintColor", colorExplosion);
		
		float num = 0;
		
		// Sets z to 0, then copies it into y and x, so the effect starts at zero uniform scale.
		Vector3 _localScale = objectTransform.localScale;
		float _localScale_z = _localScale.z = (num);
		Vector3 _localScale0 = objectTransform.localScale = (_localScale);
		float _localScale_y = _localScale_z;
		Vector3 _localScale1 = objectTransform.localScale;
		float _localScale_y0 = _localScale1.y = (_localScale_y);
		Vector3 _localScale2 = objectTransform.localScale = (_localScale1);
		float _localScale_x = _localScale_y0;
		Vector3 _localScale3 = objectTransform.localScale;
		float _localScale_x0 = _localScale3.x = (_localScale_x);
		Vector3 _localScale4 = objectTransform.localScale = (_localScale3);
		
		// Position is set in world space one axis at a time after parenting, so the object ends
		// exactly at the given point.
		float _position_x = x;
		Vector3 _position = objectTransform.position;
		float _position_x0 = _position.x = (_position_x);
		Vector3 _position0 = objectTransform.position = (_position);
		
		float _position_y = y;
		Vector3 _position1 = objectTransform.position;
		float _position_y0 = _position1.y = (_position_y);
		Vector3 _position2 = objectTransform.position = (_position1);
		
		float _position_z = z;
		Vector3 _position3 = objectTransform.position;
		float _position_z0 = _position3.z = (_position_z);
		Vector3 _position4 = objectTransform.position = (_position3);
	}
	
	public virtual void Update()
	{
		if (LoopHandler.gameInPause)
			return;

		float dt = Time.deltaTime;
		// Caps the step at 1/16 s, so a slow 0.1 s frame advances growth, fade and scroll by only
		// 0.0625 s.
		if(dt > 0.0625f) dt  = 0.0625f;


		if(state == LIVE)
		{
			// Unity's parent setter keeps world position, so this lifts the explosion off the
			// shoot transform without moving it, and it stops following that transform.
			if(objectTransform.parent != bazookaShootTransform.parent)
				objectTransform.parent = bazookaShootTransform.parent;
		
			// Checked before growing, so the last step can overshoot maxSize by up to dt *
			// scaleSpeed before DEAD is set.
			if(objectTransform.localScale.x >= maxSize)
			{
				state = DEAD;
			}
			else
			{
				float _localScale_x = objectTransform.localScale.x + dt * scaleSpeed;
				Vector3 _localScale = objectTransform.localScale;
				float _localScale_x0 = _localScale.x = (_localScale_x);
				Vector3 _localScale0 = objectTransform.localScale = (_localScale);
				
				// y and z are copied from the new x to keep the scale uniform.
				float _localScale_z = objectTransform.localScale.x;
				Vector3 _localScale1 = objectTransform.localScale;
				float _localScale_z0 = _localScale1.z = (_localScale_z);
				Vector3 _localScale2 = objectTransform.localScale = (_localScale1);
				
				float _localScale_y = _localScale_z;
				Vector3 _localScale3 = objectTransform.localScale;
				float _localScale_y0 = _localScale3.y = (_localScale_y);
				Vector3 _localScale4 = objectTransform.localScale = (_localScale3);
				
				colorExplosion.a = Mathf.Clamp(colorExplosion.a + 2.50f * dt, 0, 1.00f);
				
				objectRenderer.material.SetColor("_TintColor", colorExplosion);
				
				// Scrolls the texture vertically at 3 units per second and subtracts 1 once it
				// passes 1, keeping the offset near the 0 to 1 range.
				float _mainTextureOffset_y = objectRenderer.material.mainTextureOffset.y + dt * 3.00f;
				Vector2 _mainTextureOffset = objectRenderer.material.mainTextureOffset;
				float _mainTextureOffset_y0 = _mainTextureOffset.y = (_mainTextureOffset_y);
				Vector2 _mainTextureOffset0 = objectRenderer.material.mainTextureOffset = (_mainTextureOffset);
				if(objectRenderer.material.mainTextureOffset.y > 1.00f)
				{
					float _mainTextureOffset_y1 = objectRenderer.material.mainTextureOffset.y - 1.00f;
					Vector2 _mainTextureOffset1 = objectRenderer.material.mainTextureOffset;
					float _mainTextureOffset_y2 = _mainTextureOffset1.y = (_mainTextureOffset_y1);
					Vector2 _mainTextureOffset2 = objectRenderer.material.mainTextureOffset = (_mainTextureOffset1);
				}
			}
		}
		else if(state == DEAD)
		{
			// Uses <= so a shrink step that overshoots below zero still ends the effect on the
			// next frame.
			if(objectTransform.localScale.x <= 0)
			{
				gameObject.SetActive(false);
			}
			else
			{
				float _localScale_x = objectTransform.localScale.x - dt * scaleSpeed;
				Vector3 _localScale = objectTransform.localScale;
				float _localScale_x0 = _localScale.x = (_localScale_x);
				Vector3 _localScale0 = objectTransform.localScale = (_localScale);
				
				float _localScale_z = objectTransform.localScale.x;
				Vector3 _localScale1 = objectTransform.localScale;
				float _localScale_z0 = _localScale1.z = (_localScale_z);
				Vector3 _localScale2 = objectTransform.localScale = (_localScale1);
				
				float _localScale_y = _localScale_z;
				Vector3 _localScale3 = objectTransform.localScale;
				float _localScale_y0 = _localScale3.y = (_localScale_y);
				Vector3 _localScale4 = objectTransform.localScale = (_localScale3);
				
				// Alpha falls at the same 2.5 per second rate at which it rose.
				colorExplosion.a -= (dt * 2.50f);
				
				objectRenderer.material.SetColor("_TintColor", colorExplosion);
				
				float _mainTextureOffset_y = objectRenderer.material.mainTextureOffset.y + dt * 3.00f;
				Vector2 _mainTextureOffset = objectRenderer.material.mainTextureOffset;
				float _mainTextureOffset_y0 = _mainTextureOffset.y = (_mainTextureOffset_y);
				Vector2 _mainTextureOffset0 = objectRenderer.material.mainTextureOffset = (_mainTextureOffset);
				if(objectRenderer.material.mainTextureOffset.y > 1.00f)
				{
					float _mainTextureOffset_y1 = objectRenderer.material.mainTextureOffset.y - 1.00f;
					Vector2 _mainTextureOffset1 = objectRenderer.material.mainTextureOffset;
					float _mainTextureOffset_y2 = _mainTextureOffset1.y = (_mainTextureOffset_y1);
					Vector2 _mainTextureOffset2 = objectRenderer.material.mainTextureOffset = (_mainTextureOffset1);
				}
			}
		}
	}
}
