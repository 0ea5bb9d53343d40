/*
 * Controls one pooled obstacle, either a box or an electrified barrier, chosen by type. Start
 * caches components and then calls FreeElement, so the element begins inactive and free.
 * InitElement places it, orients it to PlayerHandler.currentDir and activates it, and FreeElement
 * parks it again once it leaves the screen. Barriers are moved, rotated and toggled through their
 * parent transform. Update animates LIVE barriers, and OnTriggerEnter handles the player,
 * invincibility fields, explosions and player shots.
 */
using UnityEngine;

[System.Serializable]
public class ElementHandler : MonoBehaviour
{
	public static int NONE = -1;
	public static int LIVE = 1;
	public static int DEAD = 2;
	/// <summary>
	/// BORN, like TYPE_BOX_01, is never assigned and so equals 0.
	/// </summary>
	public static int BORN;

	public static float BASE_SPEED = 5;
	public static float Y_ROT_SPEED = 100;
	public static float MAX_Y_ROT = 30;

	public static int TYPE_BOX_01;
	public static int TYPE_BOX_02 = 1;
	public static int TYPE_BOX_03 = 2;
	public static int TYPE_BARRIER_01 = 3;
	public static int TYPE_BARRIER_02 = 4;
	public static int TYPE_BARRIER_03 = 5;
	public static int TYPE_BARRIER_04 = 6;

	public bool isFree;
	public int type;
	public int state;
	public int subState;
	public float currentSpeed;
	/// <summary>
	/// Set by the first OnBecameVisible after spawning; OnBecameInvisible frees the element only
	/// when this is set.
	/// </summary>
	public bool isVisible;
	
	private int rotState;
	/// <summary>
	/// Phase accumulator for barrier motion: seconds for the sine sway of BARRIER_02 and
	/// BARRIER_03, and degrees of roll for BARRIER_04.
	/// </summary>
	private float yRotAcc;
	private Vector3 rotVec;
	private float acceleration;
	/// <summary>
	/// Centre of the sine motion: world y for BARRIER_02, and world x or z for BARRIER_03.
	/// </summary>
	private float baseValue;

	private MeshRenderer objectRenderer;
	private Transform objectTransform;
	private Transform objectParent;
	private Shader shaderAdditive;
	public Shader shaderAdditiveMultiply;
	private Transform[] shadowChildTransforms;

	public Transform shadowTransform;
	public ElementsGenerator generatorScript;
	public Transform explosionFXPrefab;
	public Transform destroyBoxFXPrefab;
	public Transform destroyBarrierFXPrefab;

	public ElementHandler()
	{
		isFree = true;
		type = NONE;
		state = NONE;
		subState = NONE;
		rotState = NONE;
		rotVec = new Vector3(0, 180, 0);
		acceleration = 1;
	}

	public virtual void LoadInGameAssets()
	{
	}

	public virtual void UnloadInGameAssets()
	{
	}
	
	/// <summary>
	/// Returns the element to the pool as a kinematic trigger without gravity, which undoes what a
	/// player hit turns on for boxes. It also stops the audio, deactivates the box or the barrier
	/// parent, and hides the shadow.
	/// </summary>
	public virtual void FreeElement()
	{
		isFree = true;
		isVisible = false;
		collider.isTrigger = true;
		gameObject.rigidbody.isKinematic = true;
		gameObject.rigidbody.useGravity = false;
		if (audio != null)
		{
			audio.Stop();
			audio.clip = null;		
		}
		// A barrier's mesh sits under objectParent, so the whole parent group is switched off.
		if (type == TYPE_BARRIER_01 || type == TYPE_BARRIER_02 || 
		    type == TYPE_BARRIER_03 || type == TYPE_BARRIER_04)
			objectParent.gameObject.SetActive(false);
		else
			gameObject.SetActive(false);

		if (shadowTransform != null && shadowTransform.gameObject.activeSelf)
			shadowTransform.gameObject.SetActive(false);
	}
	
	public virtual void InitElement(Vector3 pos)
	{
		isFree = false;
		state = BORN;
		subState = NONE;

		// Boxes move themselves, BARRIER_04 is placed through objectParent's parent, and the other
		// barriers through objectParent; for barriers the mesh's local offset is then zeroed so it
		// sits on the moved origin.
		if (type == TYPE_BOX_01 || type == TYPE_BOX_02 || type == TYPE_BOX_03)
			objectTransform.position = pos;
		else if (type == TYPE_BARRIER_04)
		{
			objectParent.parent.position = pos;
			objectTransform.localPosition = new Vector3(0,0,0);
		}
		else
		{
			objectParent.position = pos;
			objectTransform.localPosition = new Vector3(0,0,0);
		}


		rotVec.x = rotVec.z = 0;
		
		// Yaw follows the player's heading: up 0, right 90, down 180 and left 270 degrees. If
		// currentDir matches none of these, rotVec.y keeps its previous value, which is 180 on
		// first use.
		if (PlayerHandler.currentDir == PlayerHandler.DIR_UP)
			rotVec.y = 0;
		else if (PlayerHandler.currentDir == PlayerHandler.DIR_DOWN)
			rotVec.y = 180;
		else if (PlayerHandler.currentDir == PlayerHandler.DIR_RIGHT)
			rotVec.y = 90;
		else if (PlayerHandler.currentDir == PlayerHandler.DIR_LEFT)
			rotVec.y = 270;

		if (type == TYPE_BOX_01 || type == TYPE_BOX_02 || type == TYPE_BOX_03)
			objectTransform.localEulerAngles = rotVec;
		else if (type == TYPE_BARRIER_01)
		{
			objectParent.localEulerAngles = rotVec;
			// Half the time the barrier stays low. Otherwise it is raised 2 units and the shadow's
			// local y goes from -0.99 to -2.99, lowering it by the same 2 units.
			if (Random.Range(1, 101) <= 50)
			{
				Vector3 parentPos = objectParent.position;
				parentPos.y += 0;
				objectParent.position = parentPos;
				Vector3 shadowPos = shadowTransform.localPosition;
				shadowPos.y = -0.99f;
				shadowTransform.localPosition = shadowPos;
			} 
			else
			{
				Vector3 parentPos = objectParent.position;
				parentPos.y += 2;
				objectParent.position = parentPos;
				Vector3 shadowPos = shadowTransform.localPosition;
				shadowPos.y = -2.99f;
				shadowTransform.localPosition = shadowPos;
			}
		}
		else if (type == TYPE_BARRIER_02)
		{
			objectParent.localEulerAngles = rotVec;
			Vector3 parentPos = objectParent.position;
			parentPos.y += 0;
			objectParent.position = parentPos;
			Vector3 shadowPos = shadowTransform.localPosition;
			shadowPos.y = -1.99f;
			shadowTransform.localPosition = shadowPos;
			baseValue = objectParent.position.y;
		}
		else if (type == TYPE_BARRIER_03)
		{
			// Rolls the barrier 90 degrees onto its side. baseValue is the centre for the
			// sideways sweep across the lanes: x heading up or down, z heading left or right.
			rotVec.z = 90;
			objectParent.localEulerAngles = rotVec;
			baseValue = (rotVec.y == 90 || rotVec.y == 270) ? objectParent.position.z : objectParent.position.x;
		}
		else if (type == TYPE_BARRIER_04)
		{
			objectParent.localEulerAngles = rotVec;
		}

		
		// Random start phase. For BARRIER_02, sin(3(x + π)) = -sin(3x), so a π start makes it bob
		// the opposite way; for BARRIER_04 the roll starts at about 3.14 degrees.
		if (Random.Range(1, 101) <= 50)
			yRotAcc = 0;
		else
			yRotAcc = Mathf.PI;

		// With acceleration 1 and BASE_SPEED 5, this gives a speed between 4 and 7.
		currentSpeed = (BASE_SPEED * acceleration) * Random.Range(0.8f, 1.4f);

		//**** INIT CON enabler BASE
		if (type == TYPE_BARRIER_01 || type == TYPE_BARRIER_02 || 
		    type == TYPE_BARRIER_03 || type == TYPE_BARRIER_04)
			objectParent.gameObject.SetActive(true);
		else
			gameObject.SetActive(true);

		if (shadowTransform != null && !shadowTransform.gameObject.activeSelf)
			shadowTransform.gameObject.SetActive(true);

		if (type == TYPE_BARRIER_01 || type == TYPE_BARRIER_02 || 
		    type == TYPE_BARRIER_03 || type == TYPE_BARRIER_04)
		{
			// Barriers use the additive-multiply shader in the metro environment and the shader
			// cached in Start elsewhere; setting it on every spawn replaces the previous spawn's
			// choice.
			if (StageHandler.actualEnv == StageHandler.METRO_STATE)
				objectRenderer.material.shader = shaderAdditiveMultiply;
			else
				objectRenderer.material.shader = shaderAdditive;
		}
		//**** INIT CON enabler FIN
	}
	
	public virtual void Start()
	{
		objectRenderer = (MeshRenderer) renderer;
		objectTransform = transform;
		objectParent = objectTransform.parent;
		shaderAdditive = objectRenderer.material.shader;
		if (shaderAdditiveMultiply == null)
			shaderAdditiveMultiply = Shader.Find("Particles/~Additive-Multiply");
		if (type == TYPE_BARRIER_04)
		{
			// GetComponentsInChildren returns shadowTransform itself and inactive children too, so
			// shadowTransform is skipped; the array expects exactly two other transforms below it.
			Component[] tempChilds = shadowTransform.GetComponentsInChildren(typeof(Transform), true);
			shadowChildTransforms = new Transform[2];
			int count = 0;
			foreach (Transform t in tempChilds)
				if (t != shadowTransform)
				{
					shadowChildTransforms[count] = t;
					count ++;
				}
		}

		LoadInGameAssets();
		// Leaves each element inactive and free once setup is done, until InitElement spawns it.
		FreeElement();
	}

	public void Update()
	{
		if (LoopHandler.gameInPause)
			return;
		
		float t = Time.deltaTime;
		if (t > 0.0625f)
			t = 0.0625f;
		if (state == BORN)
		{
			// BORN lasts a single frame, and OnTriggerEnter acts only in LIVE, so contacts before
			// the first Update after spawning are ignored.
			state = LIVE;
		}
		else if (state == LIVE)
		{
			if (type == TYPE_BARRIER_01)
			{
				// Scrolls the texture 2 units per second horizontally; every barrier type does
				// this.
				if (objectRenderer != null)
					objectRenderer.material.mainTextureOffset += new Vector2(t * 2, 0);
			}
			else if (type == TYPE_BARRIER_02)
			{
				if (objectRenderer != null)
					objectRenderer.material.mainTextureOffset += new Vector2(t * 2, 0);

				yRotAcc += t;
				Vector3 parentPos = objectParent.position;
				// Bobs ±1.5 around baseValue at 3 rad/s, one cycle every 2π/3 ≈ 2.09 s. The shadow
				// is held at world height ElementsGenerator.currentYGenPos + 0.01 while the
				// barrier moves.
				parentPos.y = baseValue + Mathf.Sin(yRotAcc * 3) * 1.5f;
				objectParent.position = parentPos;
				Vector3 shadowPos = shadowTransform.position;
				shadowPos.y = ElementsGenerator.currentYGenPos + 0.01f;
				shadowTransform.position = shadowPos;
			}
			else if (type == TYPE_BARRIER_03)
			{
				if (objectRenderer != null)
					objectRenderer.material.mainTextureOffset += new Vector2(t * 2, 0);

				yRotAcc += t;
				Vector3 parentPos = objectParent.position;
				// Sweeps ±1.5 around baseValue at 2 rad/s, one cycle every π ≈ 3.14 s.
				if (rotVec.y == 90 || rotVec.y == 270)
					parentPos.z = baseValue + Mathf.Sin(yRotAcc * 2) * 1.5f;
				else
					parentPos.x = baseValue + Mathf.Sin(yRotAcc * 2) * 1.5f;
				objectParent.position = parentPos;
			}
			else if (type == TYPE_BARRIER_04)
			{
				if (objectRenderer != null)
					objectRenderer.material.mainTextureOffset += new Vector2(t * 2, 0);

				// Rolls 100 degrees per second about local z. Each shadow child is set to
				// ±1.93·cos(angle), where 0.01745329 converts degrees to radians, so the shadow
				// spans ±1.93 at 0 degrees and shrinks to 0 at 90.
				yRotAcc += t * 100;
				objectParent.localEulerAngles = new Vector3(0, 0, yRotAcc);

				Transform t1 = shadowChildTransforms[0];
				Transform t2 = shadowChildTransforms[1];

				Vector3 pos1 = t1.localPosition;
				pos1.x = 1.93f * Mathf.Cos(objectParent.localEulerAngles.z * 0.01745329f);
				t1.localPosition = pos1;
				Vector3 pos2 = t2.localPosition;
				pos2.x = -1.93f * Mathf.Cos(objectParent.localEulerAngles.z * 0.01745329f);
				t2.localPosition = pos2;
			}
		}
	}

	public void OnBecameVisible()
	{
		if (!isVisible)
			isVisible = true;
	}
	
	public void OnBecameInvisible()
	{
		if (isVisible)
			FreeElement();
	}

	public virtual void OnDestroy()
	{
		UnloadInGameAssets();
	}

	public void OnTriggerEnter(Collider other)
	{
		// Only LIVE elements react, so an element already destroyed or just spawned ignores
		// contacts.
		if (state == LIVE)
		{
			int objLayer = other.gameObject.layer;
			float force;
			int side;
			Transform explosionFX = null;
			Transform destroyFX = null;
			if (objLayer == StageHandler.PLAYER)
			{
				if (type == TYPE_BOX_01 || type == TYPE_BOX_02 || type == TYPE_BOX_03)
				{
					// A player hit turns a box into a falling physics body, which FreeElement
					// switches back. Unless the player is invincible, the box is pushed with force
					// 500 along the player's forward direction and given a random torque of up to
					// 100 either way about the vertical axis.
					collider.isTrigger = false;
					gameObject.rigidbody.isKinematic = false;
					gameObject.rigidbody.useGravity = true;
					shadowTransform.gameObject.SetActive(false);

					if (!PlayerHandler.enableInvincibility)
					{
						force = Random.Range(-1.0f, 1.0f);
						side = Random.Range(0, 2);
						rigidbody.AddForce(other.gameObject.transform.forward * 500.0f);
						rigidbody.AddTorque(Vector3.up * 100.0f * force);
					}

					if (PlayerHandler.enableExoskeleton)
						AudioManager.PlaySoundFX(AudioManager.OBSTACLE_DESTROY);
				}
				else if (type == TYPE_BARRIER_01 || type == TYPE_BARRIER_02 || 
				         type == TYPE_BARRIER_03 || type == TYPE_BARRIER_04)
				{
					AudioManager.PlaySoundFX(AudioManager.OBSTACLE_ELECTRICITY);
				}
			}
			else if (objLayer == StageHandler.INVINCIBILITY_FIELD || objLayer == StageHandler.EXPLOSION)
			{
				// Invincibility fields and explosions destroy any obstacle. Boxes 01 and 02 drop a
				// random bonus, box 03 spawns an explosion only when an explosion hit it, and the
				// destroy effect is removed after 3 seconds.
				if (type == TYPE_BOX_01 || type == TYPE_BOX_02 || type == TYPE_BOX_03)
				{
					state = DEAD;
					gameObject.SetActive(false);
					if (type != TYPE_BOX_03)
					{
						generatorScript.GenerateRandomBonus(type, objectTransform.position);
					}
					else
					{
						if (objLayer == StageHandler.EXPLOSION)
						{
							explosionFX = (Transform) Instantiate(explosionFXPrefab, objectTransform.position, explosionFXPrefab.rotation);
							explosionFX.parent = objectTransform.parent;
						}
					}
					destroyFX = (Transform) Instantiate(destroyBoxFXPrefab, objectTransform.position, destroyBoxFXPrefab.rotation);
					destroyFX.parent = objectTransform.parent;
					Destroy(destroyFX.gameObject, 3);
				}
				else if (type == TYPE_BARRIER_01 || type == TYPE_BARRIER_02 || 
				         type == TYPE_BARRIER_03 || type == TYPE_BARRIER_04)
				{
					state = DEAD;
					objectParent.gameObject.SetActive(false);
					destroyFX = (Transform) Instantiate(destroyBarrierFXPrefab, objectParent.position, objectParent.rotation);
					destroyFX.parent = objectParent.parent;
					Destroy(destroyFX.gameObject, 3);
				}
				AudioManager.PlaySoundFX(AudioManager.OBSTACLE_DESTROY);
			} 
			else if (objLayer == StageHandler.PLAYER_SHOOT)
			{
				// Shots break box 01 and drop a bonus. They leave box 02 intact, playing a hit
				// sound unless the flamethrower is enabled. They blow up box 03, and on barriers
				// they only play the electricity sound.
				if (type == TYPE_BOX_01)
				{
					state = DEAD;
					gameObject.SetActive(false);
					generatorScript.GenerateRandomBonus(type, objectTransform.position);
					destroyFX = (Transform) Instantiate(destroyBoxFXPrefab, objectTransform.position, destroyBoxFXPrefab.rotation);
					destroyFX.parent = objectTransform.parent;
					Destroy(destroyFX.gameObject, 3);
					AudioManager.PlaySoundFX(AudioManager.BOX_WOOD_SHATTER);
				}
				else if (type == TYPE_BOX_02)
				{
					if (!PlayerHandler.flamethrowerEnabled)
						AudioManager.PlaySoundFX(AudioManager.BOX_METAL_HIT);
				}
				else if (type == TYPE_BOX_03)
				{
					state = DEAD;
					gameObject.SetActive(false);
					explosionFX = (Transform) Instantiate(explosionFXPrefab, objectTransform.position, explosionFXPrefab.rotation);
					explosionFX.parent = objectTransform.parent;
					destroyFX = (Transform) Instantiate(destroyBoxFXPrefab, objectTransform.position, destroyBoxFXPrefab.rotation);
					destroyFX.parent = objectTransform.parent;
					Destroy(destroyFX.gameObject, 3);
					AudioManager.PlaySoundFX(AudioManager.BOX_EXPLOSION);
				}
				else if (type == TYPE_BARRIER_01 || type == TYPE_BARRIER_02 || 
				         type == TYPE_BARRIER_03 || type == TYPE_BARRIER_04)
				{
					AudioManager.PlaySoundFX(AudioManager.OBSTACLE_ELECTRICITY);
				}
			}
		}

	}
}
