/*
 * Runs one pooled enemy shot through three states: it grows in while flying (BORN), flies spinning
 * (LIVE), then shrinks and frees itself (DEAD). InitElement arms it using the type set beforehand.
 * Update moves and scales it each unpaused frame. A hit, the two-second lifetime or the player's
 * death switches it to DEAD. Gun shots follow the forward axis, targeted globes head for the
 * player's spawn-time position, and seekers steer toward the player every frame.
 */
using UnityEngine;
using System;

[Serializable]
public class EnemyShootHandler : MonoBehaviour {

	static private int BORN = 0;
	
	// En aquest estats l'objecte pot morir
	// ---------------------------------------
	static private int LIVE = 1;
	static private int DEAD = 2;
	
	/// <summary>
	/// Any of the three states may pass to DEAD, but only BORN advances to LIVE, and only when the
	/// grow-in scale is reached.
	/// </summary>
	public int state = BORN;
	// ---------------------------------------

	public int type = 0;
	/// <summary>
	/// Read by InitElement, so the caller must set type before arming the shot; any other value
	/// leaves speed unchanged.
	/// </summary>
	static public int TYPE_GUN = 3;
	static public int TYPE_GLOBE_TARGETED = 4;
	static public int TYPE_GLOBE_SEEKER = 5;
	
	static private float GUN_SPEED = 13f;
	static private float GLOBE_TARGETED_SPEED = 20f;
	static private float GLOBE_SEEKER_SPEED = 4f;
	static private float GLOBE_SEEKER_SPEED_Z = 15f;
	
	private float scaleToReach = 0;
	static private float BASE_SCALE_SPEED = 1000;
	static private float ROTATE_SPEED = 300;
	
	static private float SHOOT_TTL = 2;
	private float shootTimer = 0;

	private float speed;
	/// <summary>
	/// Movement subtracts dirVec, so it points away from the travel direction.
	/// </summary>
	private Vector3 dirVec;
	
	public bool isFree = true;
	
	// VARIABLES GLOBALS
	// -----------------
	private Vector3 posVec = Vector3.zero;
	private Transform objectTransform;
	private Renderer objectRenderer;
	private Mesh objectMesh;
	// -----------------
	
	public MeshFilter objectMeshFilter;
	public Transform childTransform;
	
	static public float SHOOT_X_FROM_ALIEN_01 =  -0.4f;
	static public float SHOOT_Y_FROM_ALIEN_01 =  1.4f;
	static public float SHOOT_Z_FROM_ALIEN_01 =  -1f;
	static public float SHOOT_X_FROM_ALIEN_02 =  -0.4f;
	static public float SHOOT_Y_FROM_ALIEN_02 =  1.4f;
	static public float SHOOT_Z_FROM_ALIEN_02 =  -1;
	
	/// <summary>
	/// Resets everything a previous use could have changed, so a shot can be recycled straight from
	/// the pool.
	/// </summary>
	public void InitElement(float x, float y, float z) {
		isFree = false;
		gameObject.SetActive(true);
		
		// DEAD turns the collider off, so a recycled shot needs it back on.
		if (!collider.enabled) collider.enabled = true;
		
		state = BORN;
		shootTimer = 0;
		
		if (objectTransform == null) objectTransform = transform;
		if (objectRenderer == null) objectRenderer = renderer;
		// MeshFilter.mesh hands this object its own mesh instance, so setting the UVs changes only
		// this shot.
		objectMesh = objectMeshFilter.mesh;
		objectMesh.uv = SpriteInfo.SPRITE_X4_FRAME_04;
		scaleToReach = 200;
		
		objectTransform.position = new Vector3(x, y, z);
		childTransform.localScale = Vector3.zero;
		
		if (type == TYPE_GUN) {
			speed = GUN_SPEED;
			// Negating forward here and subtracting again in Update sends gun shots along forward.
			dirVec = -objectTransform.forward;
		} else if (type == TYPE_GLOBE_TARGETED) {
			speed = GLOBE_TARGETED_SPEED;
			dirVec.x = x - PlayerHandler.objectTransform.position.x;
			// Aims 2 units above the player's position at spawn; the direction stays fixed
			// afterward.
			dirVec.y = y - PlayerHandler.objectTransform.position.y - 2f;
			dirVec.z = z - PlayerHandler.objectTransform.position.z;
			dirVec.Normalize();
		} else if (type == TYPE_GLOBE_SEEKER) speed = GLOBE_SEEKER_SPEED;
		
		// SONIDOS DE ALIENS
		AudioManager.PlaySoundFX(AudioManager.ALIEN_SHOOT_01);
		// -----------------
	}
	
	public void FreeElement() {
		isFree = true;
		gameObject.SetActive(false);
	}
	
	public void Update() {
		if (LoopHandler.gameInPause) return;
		
		float delta = Time.deltaTime;
		// Caps a frame at 1/16 s, so a hitch moves a gun shot at most 13 × 0.0625 ≈ 0.81 units.
		if (delta > 0.0625f) delta = 0.0625f;
		
		if (PlayerHandler.state == PlayerHandler.DEAD && state != DEAD) state = DEAD;
		
		// CONTROL DE DUREJA DE VIDA DELS DISPARS (modo forçat)
		shootTimer += delta;
		// Forces DEAD after 2 s even if nothing was hit.
		if (shootTimer >= SHOOT_TTL && state != DEAD) state = DEAD;
		// -----------------------------------------------------
		
		Vector3 pos;
		Vector3 scale;
		
		if (state == BORN) {
			if (type != TYPE_GLOBE_SEEKER) {
				objectTransform.position -= dirVec * speed * delta;
			} else {
				// Recomputed every frame, so the seeker keeps homing on the point 2 units above
				// the player.
				posVec.x = objectTransform.position.x - PlayerHandler.objectTransform.position.x;
				posVec.y = objectTransform.position.y - PlayerHandler.objectTransform.position.y - 2f;
				
				dirVec = posVec;
				dirVec.Normalize();
				
				// Moves an axis only while the gap exceeds one step, so the shot stops short
				// instead of overshooting and jittering.
				if (Mathf.Abs(posVec.x) > speed * delta) {
					pos = objectTransform.position;
					pos.x -= dirVec.x * speed * delta;
					objectTransform.position = pos;
				}
				if (Mathf.Abs(posVec.y) > speed * delta) {
					pos = objectTransform.position;
					pos.y -= dirVec.y * speed * delta;
					objectTransform.position = pos;
				}
				pos = objectTransform.position;
				pos.z += GLOBE_SEEKER_SPEED_Z * delta;
				objectTransform.position = pos;
			}
			
			scale = childTransform.localScale;
			// At 1000 per second the scale reaches 200 in about 0.2 s, i.e. roughly 12 frames at
			// 60 fps.
			scale.x += delta * BASE_SCALE_SPEED;
			scale.z = scale.x;
			scale.y = scale.x;
			childTransform.localScale = scale;
			
			
			if (childTransform.localScale.x >= scaleToReach) {
				// Snaps to exactly scaleToReach, since the last step can pass it.
				childTransform.localScale = new Vector3(scaleToReach, scaleToReach, scaleToReach);
				state = LIVE;
			}
		} else if (state == LIVE) {
			if (type != TYPE_GLOBE_SEEKER) {
				objectTransform.position -= dirVec * speed * delta;
			} else {
				posVec.x = objectTransform.position.x - PlayerHandler.objectTransform.position.x;
				posVec.y = objectTransform.position.y - PlayerHandler.objectTransform.position.y - 2f;
				
				dirVec = posVec;
				dirVec.Normalize();
				
				if (Mathf.Abs(posVec.x) > speed * delta) {
					pos = objectTransform.position;
					pos.x -= dirVec.x * speed * delta;
					objectTransform.position = pos;
				}
				if (Mathf.Abs(posVec.y) > speed * delta) {
					pos = objectTransform.position;
					pos.y -= dirVec.y * speed * delta;
					objectTransform.position = pos;
				}
				pos = objectTransform.position;
				pos.z += GLOBE_SEEKER_SPEED_Z * delta;
				objectTransform.position = pos;
			}
			// Spins about the local Z axis at 300 degrees per second, only while LIVE.
			objectTransform.Rotate(0, 0, ROTATE_SPEED * delta);
		} else if (state == DEAD) {
			if (collider.enabled) collider.enabled = false;
			
			if (type != TYPE_GLOBE_SEEKER) {
				objectTransform.position -= dirVec * speed * delta;
			} else {
				posVec.x = objectTransform.position.x - PlayerHandler.objectTransform.position.x;
				posVec.y = objectTransform.position.y - PlayerHandler.objectTransform.position.y - 2f;
				
				dirVec = posVec;
				dirVec.Normalize();
				
				if (Mathf.Abs(posVec.x) > speed * delta) {
					pos = objectTransform.position;
					pos.x -= dirVec.x * speed * delta;
					objectTransform.position = pos;
				}
				if (Mathf.Abs(posVec.y) > speed * delta) {
					pos = objectTransform.position;
					pos.y -= dirVec.y * speed * delta;
					objectTransform.position = pos;
				}
				pos = objectTransform.position;
				pos.z += GLOBE_SEEKER_SPEED_Z * delta;
				objectTransform.position = pos;
			}
			
			scale = childTransform.localScale;
			// Shrinks from whatever scale death caught it at, so a shot killed mid-growth vanishes
			// sooner.
			scale.x -= delta * BASE_SCALE_SPEED;
			scale.z = scale.x;
			scale.y = scale.x;
			childTransform.localScale = scale;
			
			// Returns the shot to the pool once fully shrunk.
			if (childTransform.localScale.x <= 0) FreeElement();
		}
	}
	
	public void OnTriggerEnter(Collider other) {
		// A dying shot ignores further hits.
		if (state == DEAD) return;

		int objectLayer = other.gameObject.layer;

		if (objectLayer == StageHandler.ENEMY_01 ||
				objectLayer == StageHandler.ENEMY_02 ||
				objectLayer == StageHandler.EXPLOSION)
			state = DEAD;
	}
}
