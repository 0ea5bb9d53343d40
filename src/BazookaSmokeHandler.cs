/*
 * Keeps a smoke particle emitter on a bazooka shot. InitElement places it at a world point under
 * the shot transform's parent. Each unpaused LIVE Update turns emission on and snaps the emitter's
 * position to the shot. Once state is DEAD, Update only turns emission off.
 */
using UnityEngine;

[System.Serializable]
public class BazookaSmokeHandler : MonoBehaviour
{
	public static int BORN; 
	
	public static int LIVE  = 1;
	public static int DEAD  = 2;
	/// <summary>
	/// Nothing in this class sets DEAD; the switch must come from outside, and the object stays
	/// active afterwards.
	/// </summary>
	public int state        = LIVE;
	
	private Transform objectTransform;
	private Renderer objectRenderer;
	
	public Transform bazookaShootTransform;
	public ParticleSystem bazookaSmokeParticle;
	private float timeCounter;

	public virtual void InitElement(float x, float y, float z, int dir)
	{
		state = LIVE;

		if(objectTransform == null)
			objectTransform = transform;

		if(objectRenderer == null)
			objectRenderer = renderer;	
			
		// Parented beside the shot rather than under it, so the emitter follows the shot only
		// through the per-frame position copy in Update.
		objectTransform.parent = bazookaShootTransform.parent;
		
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
		if(dt > 0.0625f) dt  = 0.0625f;
			
		if(state == LIVE)
		{
			if(objectTransform.parent != bazookaShootTransform.parent)
				objectTransform.parent = bazookaShootTransform.parent;

			if(!bazookaSmokeParticle.enableEmission)
				bazookaSmokeParticle.enableEmission = true;
			
			// World position is copied axis by axis every LIVE frame, so particles leave from
			// wherever the shot is now.
			float _position_x = bazookaShootTransform.position.x;
			Vector3 _position = objectTransform.position;
			float _position_x0 = _position.x = (_position_x);
			Vector3 _position0 = objectTransform.position = (_position);

			float _position_y = bazookaShootTransform.position.y;
			Vector3 _position1 = objectTransform.position;
			float _position_y0 = _position1.y = (_position_y);
			Vector3 _position2 = objectTransform.position = (_position1);

			float _position_z = bazookaShootTransform.position.z;
			Vector3 _position3 = objectTransform.position;
			float _position_z0 = _position3.z = (_position_z);
			Vector3 _position4 = objectTransform.position = (_position3);
		}
		else if(state == DEAD)
		{
			// Emission is cleared on every DEAD frame; particles already emitted are left to
			// finish.
			bazookaSmokeParticle.enableEmission = false;
		}
	}
}
