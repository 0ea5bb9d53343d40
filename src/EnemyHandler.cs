/*
 * Runs one pooled alien enemy from spawn to death. Start caches the transform and the per-type
 * animation speeds, and for shooting or acid-spilling types it creates one helper object. It then
 * calls FreeElement, so the enemy starts parked and inactive. InitElement reuses the object: it
 * resets timers, speed, hit points, colliders and the shadow by type, then reactivates it in BORN.
 * Update moves BORN to LIVE on the next frame, runs each type's movement, shooting or boss-beam
 * logic while LIVE, and shrinks physics-driven corpses while DEAD. OnTriggerEnter applies weapon
 * or explosion damage, switches to DEAD and awards score, effects and sounds.
 */
using UnityEngine;
 
[System.Serializable()]
public class EnemyHandler : MonoBehaviour {
	
	/// <summary>
	/// Pool flag. FreeElement sets it true and InitElement sets it false.
	/// </summary>
	public bool isFree = true;
	/// <summary>
	/// Holds one of the ALIEN_* constants. This class reads it but never assigns it, so it must be
	/// set before Start runs, because Start, InitElement, Update and OnTriggerEnter all branch on
	/// it.
	/// </summary>
	public int type = NONE;
	/// <summary>
	/// Holds BORN, LIVE or DEAD. It stays NONE until the first InitElement. Update and
	/// OnTriggerEnter only act on a LIVE enemy, or on a DEAD one of the physics-driven types.
	/// </summary>
	public int state = NONE;
	/// <summary>
	/// Holds the movement phase inside LIVE. Its meaning depends on type: WALK, FLOAT or RUN for
	/// ordinary enemies, JUMP_RISE and JUMP_FALL for ALIEN_04_BLUE, ATTACK for ALIEN_03_BLUE and
	/// the boss, and ESCAPE only for the boss.
	/// </summary>
	public int subState = NONE;
	
	/// <summary>
	/// World units per second, always computed as BASE_SPEED * acceleration. For example, ALIEN_01
	/// uses 10 * 0.4 = 4.
	/// </summary>
	public float currentSpeed;

	public bool isVisible;
	/// <summary>
	/// Playback speed for the Walk, run and shoot clips. Update treats any lower speed as the
	/// paused value and restores this one.
	/// </summary>
	public float walkAnimationSpeed;
	/// <summary>
	/// Hit points. InitElement sets them per type or boss level, and OnTriggerEnter subtracts per
	/// weapon. Death triggers at zero or below.
	/// </summary>
	public int hp;

	/// <summary>
	/// Seconds spent in the ALIEN_03_BLUE beam attack. It feeds the sine that sweeps the body's
	/// yaw.
	/// </summary>
	float rotCounter;
	/// <summary>
	/// maxDegreeX is the pitch amplitude for the boss nucleus sweep. It starts at MAX_X_DEGREE (5)
	/// and doubles to 10 on the first reversal. rot1 is the nucleus yaw during an attack, kept
	/// within -10..10. rot2 is the pitch travelled since the last reversal.
	/// </summary>
	float maxDegreeX, maxDegreeY, rot1, rot2;
	/// <summary>
	/// Either +1 or -1, picked from which side of the enemy the player is on when an attack begins.
	/// </summary>
	int beamVerse;
	/// <summary>
	/// attackDir1 is GO_LEFT or GO_RIGHT for the boss yaw sweep. attackDir2 is GO_UP or GO_DOWN for
	/// its pitch sweep.
	/// </summary>
	int attackDir1, attackDir2;
	/// <summary>
	/// jumpTTL is a random 1–2 s wait before a jumping alien tries to jump. jumpTimer counts toward
	/// it while walking.
	/// </summary>
	float jumpTimer, jumpTTL;
	/// <summary>
	/// Multiplier on Y_SPEED for the jump's vertical speed. It is 1 while rising, then falls toward
	/// -2 during JUMP_FALL, so the body slows, turns and drops.
	/// </summary>
	float jumpAcc = 1f;
	/// <summary>
	/// Seconds spent DEAD. Physics-driven corpses start shrinking once it passes
	/// RagdollHandler.ALIEN_RAGDOLL_TTL.
	/// </summary>
	float deadTimer;
	/// <summary>
	/// Boss strafing: changeDirTimer counts up to changeDirTTL, and then the strafe direction
	/// flips.
	/// </summary>
	float changeDirTTL, changeDirTimer;
	/// <summary>
	/// Holds DIR_LEFT (13) or DIR_RIGHT (14). Jumping aliens use it to mirror their weave, and the
	/// boss uses it for its strafe direction.
	/// </summary>
	int currentDir;
	/// <summary>
	/// True while the boss holds its raised dodge pose. Attacks cannot start while it is set.
	/// </summary>
	bool highDodge;
	/// <summary>
	/// Boss timer that paces the chance of a dodge, and how long the raised pose is held.
	/// </summary>
	float dodgeTimer;
	/// <summary>
	/// Seconds since the boss was initialised. After ALIEN_SHIP_CORE_TTL it may escape.
	/// </summary>
	float alienShipCoreTimer;
	/// <summary>
	/// Per-level boss timings: seconds of FLOAT before a beam attack, and seconds of beam growth
	/// before the beam retracts.
	/// </summary>
	float shipCoreFloatTTL, shipCoreAttackTTL;
	/// <summary>
	/// shootTimer paces shots, and for the boss it also times the FLOAT and ATTACK phases.
	/// shootMuzzleTimer times how long the muzzle flash stays visible.
	/// </summary>
	float shootTimer, shootMuzzleTimer;
	/// <summary>
	/// Time accumulator that drives the sine bobbing and weaving of ALIEN_02 and ALIEN_04.
	/// </summary>
	float yRotAcc;
	
	/// <summary>
	/// Scales BASE_SPEED into currentSpeed. It is set per type in InitElement, and changed by the
	/// boss on entering and leaving ATTACK.
	/// </summary>
	float acceleration = 1f;
	float deathAcc = 1f;
	float deathRotSpeed = DEATH_ROT_SPEED;
	
	/// <summary>
	/// Scratch Euler angles. InitElement uses them for the initial facing. The boss reuses them as
	/// the nucleus rotation during ATTACK, where x accumulates the pitch sweep.
	/// </summary>
	Vector3 rotVec = new Vector3( 0f, 180f, 0f );
	
	/// <summary>
	/// Interpolation parameters for the boss's Vector3.Lerp calls. Lerp clamps its parameter to
	/// 0..1, so these may keep growing and the angles simply hold at the target.
	/// </summary>
	float t;
	float t2;
	
	/// <summary>
	/// The nucleus rotation at the start of the current lerp, so each move begins from wherever the
	/// nucleus actually is.
	/// </summary>
	Vector3 lastRotNucleus;
	/// <summary>
	/// Boss pose pairs. Base is the resting pose needed before attacking, dodging or escaping; high
	/// is the raised pose. Update compares the live angles to these with Unity's approximate
	/// Vector3 ==, which passes once a clamped Lerp reaches its target.
	/// </summary>
	Vector3 baseRotNucleus = new Vector3( 90f, 0f, 0f );
	Vector3 baseRotArm2 = new Vector3( 0f, 0f, 0f );
	Vector3 highRotNucleus = new Vector3( 0f, 0f, 0f );
	Vector3 highRotArm2 = new Vector3( 90f, 0f, 0f );
	
	/// <summary>
	/// Scratch vector for the spawn position of the hit effect, kept as a field so no new vector is
	/// built per trigger.
	/// </summary>
	Vector3 tmpVec = Vector3.zero;
	
	/// <summary>
	/// Ground shadow for the floating, jumping and boss types. Update copies the enemy's x and z
	/// into it while its y stays at the height InitElement chose.
	/// </summary>
	public Transform shadowTransform;
	/// <summary>
	/// Cached in Start. InitElement and Update use it, so Start must have run before InitElement is
	/// called.
	/// </summary>
	Transform objectTransform;
	/// <summary>
	/// The most recent ragdoll spawned at death. OnDestroy destroys it.
	/// </summary>
	Transform ragdollTransform;
	
	/// <summary>
	/// The single projectile owned by this enemy. A new shot is fired only when it reports isFree,
	/// so each enemy has at most one shot in flight.
	/// </summary>
	EnemyShootHandler enemyShootScript;
	
	/// <summary>
	/// Muzzle flash for ALIEN_01. It is shown when a shot fires and hidden 0.07 s later.
	/// </summary>
	public GameObject fxGunMuzzleGO;
	
	/// <summary>
	/// Acid helper created in Start for ALIEN_03_RED and triggered where that enemy dies.
	/// </summary>
	AcidHandler acidScript;
	
	/// <summary>
	/// Explosion used only when an ALIEN_02_RED is shot to death.
	/// </summary>
	public GameObject explosionGO;
	public BazookaExplosionHandler explosionScript;
	
	/// <summary>
	/// Beam for ALIEN_03_BLUE and the boss. Its transform and renderer are cached in Start, and its
	/// scale grows from 0 during an attack.
	/// </summary>
	public GameObject alienBeamGO;
	Transform alienBeamTransform;
	Renderer alienBeamRenderer;
	
	/// <summary>
	/// The boss's moving parts. The nucleus carries the aim of the beam sweep, and arm2 is raised
	/// and lowered for dodges.
	/// </summary>
	public Transform coreNucleusTransform;
	public Transform arm2Transform;
	
	/// <summary>
	/// Boss charge glow. Its x and z scale grow from 1 to 2 before the beam sweep begins.
	/// </summary>
	public Transform coreFlare;
	
	/// <summary>
	/// The boss's hit collider while alive. At boss death it is switched off and the main collider
	/// is switched on.
	/// </summary>
	public SphereCollider nucleusSphereCollider;
	
	public ParticleSystem coreDeathParticles;

	/// <summary>
	/// Prefabs instantiated in Start (the shots and acid) or at hits and deaths (the ragdoll and
	/// kill effect).
	/// </summary>
	public Transform ragdollPrefab;
	public Transform killAlienFXPrefab;
	public Transform gunShootPrefab;
	public Transform globeTargetedShootPrefab;
	public Transform globeSeekerShootPrefab;
	public Transform acidPrefab;

	// game asset loading
	public virtual void LoadInGameAssets() {
	}

	// game asset unloading
	public virtual void UnloadInGameAssets() {
	}
	
	// element destruction
	public virtual void FreeElement() {
		// Stopping the sound and clearing its clip keeps Update's resume branch idle, because that
		// branch needs a non-null clip.
		isFree = true;
		isVisible = false;
		
		if( this.audio != null ) {
			this.audio.Stop();
			this.audio.clip = null;
		}
		
		// An inactive object gets no Update or trigger calls until InitElement reactivates it.
		this.gameObject.SetActive( false );
		
		// The shadow is switched separately here and in InitElement, and only for the types that
		// have one, so other types never touch shadowTransform.
		if( type == ALIEN_02_GREEN || type == ALIEN_02_RED || type == ALIEN_02_BLUE ||
		    type == ALIEN_04_GREEN || type == ALIEN_04_RED || type == ALIEN_04_BLUE ||
			type == ALIEN_SHIP_CORE_BOSS ) shadowTransform.gameObject.SetActive( false );
	}

	/// <summary>
	/// Sentinel for type, state and subState. state then cycles BORN (0), LIVE (1) and DEAD (2).
	/// </summary>
	public static int NONE = -1;
	
	public static int LIVE = 1;
	public static int DEAD = 2;
	
	public static int BORN = 0;

	// substates
	public static int STAY = 0;
	/// <summary>
	/// GO_RIGHT and GO_LEFT below share the values 14 and 15 with DIR_RIGHT; they live in separate
	/// fields (attackDir1 and currentDir), so the overlap never mixes them.
	/// </summary>
	public static int WALK = 1;
	public static int RUN = 2;
	public static int FLOAT = 3;
	public static int JUMP_RISE = 4;
	public static int JUMP_FALL = 5;
	public static int ATTACK = 6;
	
	public static int GO_RIGHT = 14;
	public static int GO_LEFT = 15;
	public static int GO_UP = 16;
	public static int GO_DOWN = 17;
	
	public static int ESCAPE = 18;
	
	// enemy type
	public static int ALIEN_01_GREEN = 0;
	/// <summary>
	/// Four families of three colours each, then the boss. Most checks in this class test all three
	/// colours of a family together.
	/// </summary>
	public static int ALIEN_01_RED = 1;
	public static int ALIEN_01_BLUE = 2;
	public static int ALIEN_02_GREEN = 3;
	public static int ALIEN_02_RED = 4;
	public static int ALIEN_02_BLUE = 5;
	public static int ALIEN_03_GREEN = 6;
	public static int ALIEN_03_RED = 7;
	public static int ALIEN_03_BLUE = 8;
	public static int ALIEN_04_GREEN = 9;
	public static int ALIEN_04_RED = 10;
	public static int ALIEN_04_BLUE = 11;
	public static int ALIEN_SHIP_CORE_BOSS = 12;
	
	/// <summary>
	/// Seconds between shots. Update paces every shooting type with GUN_SHOOT_TTL.
	/// </summary>
	public static float GUN_SHOOT_TTL = 1f;
	public static float GLOBE_TARGETED_SHOOT_TTL = 1.5f;
	public static float GLOBE_SEEKER_SHOOT_TTL = 2f;
	
	/// <summary>
	/// DODGE_TTL is how often the boss may start a dodge. HIGH_POS_TTL is how long dodgeTimer must
	/// run before the raised pose is released.
	/// </summary>
	public static float DODGE_TTL = 1f;
	public static float HIGH_POS_TTL = 4f;
	
	/// <summary>
	/// Seconds before the boss may leave through ESCAPE. It leaves only once it is back in FLOAT at
	/// its base pose.
	/// </summary>
	public static float ALIEN_SHIP_CORE_TTL = 10f;
	
	/// <summary>
	/// Ordinary shooters fire only while their z distance to the player is strictly between 10 and
	/// 30. ALIEN_03_BLUE uses only the upper limit to start its beam.
	/// </summary>
	public static float SHOOT_MAX_DISTANCE = 30f;
	public static float SHOOT_MIN_DISTANCE = 10f;
	
	public static float BASE_SPEED = 10f;
	
	public static float MAX_Y_ROT = 100f;
	
	public static float DEATH_ROT_SPEED = 300f;
	public static float ROTATE_SPEED = 20f;
	
	/// <summary>
	/// These two values are adjacent, so Random.Range(DIR_LEFT, DIR_RIGHT+1) with an exclusive
	/// integer maximum returns 13 or 14 with equal odds.
	/// </summary>
	public static int DIR_LEFT = 13;
	public static int DIR_RIGHT = 14;
	
	/// <summary>
	/// Vertical jump speed in units per second before jumpAcc scales it. While rising it moves 12
	/// units per second.
	/// </summary>
	public static float Y_SPEED = 12f;
	
	/// <summary>
	/// Initial boss pitch amplitude (MAX_X_DEGREE) and its yaw counterpart, each doubled once per
	/// attack.
	/// </summary>
	public static float MAX_X_DEGREE = 5f;
	public static float MAX_Y_DEGREE = 5f;
	
	/// <summary>
	/// Base kill score. The calls below multiply it per family: ALIEN_01 x5 = 25, ALIEN_02 x2 = 10
	/// (x5 = 25 by explosion), ALIEN_03 x15 = 75, ALIEN_04 x1 = 5. The boss awards none.
	/// </summary>
	public static int ENEMY_SCORE = 5;
	
	// element initialization
	public virtual void InitElement( Vector3 pos ) {
		Vector3 v;
		
		isFree = false;
		
		// BORN makes the next Update switch to LIVE and choose the starting subState.
		state = BORN;
		subState = NONE;
		
		// ALIEN_02 moves its parent and keeps itself at the parent's origin, so its local y can
		// bob around 3.5 while the parent carries the spawn position.
		if( type == ALIEN_02_GREEN || type == ALIEN_02_RED || type == ALIEN_02_BLUE ) {
			objectTransform.parent.position = pos;
			objectTransform.localPosition = Vector3.zero;
		} else {
			objectTransform.position = pos;
		}
		
		// x and z must be cleared because a boss attack leaves a pitch in rotVec.x.
		rotVec.x = rotVec.z = 0;
		
		// Facing the player's direction: a player heading up gives y=0, any other direction 180.
		if( PlayerHandler.currentDir == PlayerHandler.DIR_UP ) rotVec.y = 0;
		else rotVec.y = 180;
		
		objectTransform.localEulerAngles = rotVec;
		
		deadTimer = 0;
		
		yRotAcc = 0;
		
		// Clears the beam sweep counters so a reused ALIEN_03_BLUE or boss starts its sweeps from
		// zero.
		rotCounter = rot1 = rot2 = 0;
		
		deathAcc = 1f;
		deathRotSpeed = DEATH_ROT_SPEED;
		
		// Speed per family: ALIEN_01 and ALIEN_02 move at 4, ALIEN_03 green and blue at 12,
		// ALIEN_03 red at 15, ALIEN_04 green at 5, and ALIEN_04 red and blue at 7 units per
		// second.
		if( type == ALIEN_01_GREEN || type == ALIEN_01_RED || type == ALIEN_01_BLUE ||
		    type == ALIEN_02_GREEN || type == ALIEN_02_RED || type == ALIEN_02_BLUE ) {
			acceleration = 0.4f;
			currentSpeed = BASE_SPEED * acceleration;
			
			shootTimer = 0;
		} else if( type == ALIEN_03_GREEN || type == ALIEN_03_BLUE ) {
			acceleration = 1.2f;
			currentSpeed = BASE_SPEED * acceleration;
		} else if( type == ALIEN_03_RED ) {
			acceleration = 1.5f;
			currentSpeed = BASE_SPEED * acceleration;
		} else if( type == ALIEN_04_GREEN ) {
			acceleration = 0.5f;
			currentSpeed = BASE_SPEED * acceleration;
			
			jumpTimer = 0;
			// Random.Range with float bounds returns any value from 1 to 2 seconds.
			jumpTTL = Random.Range( 1f, 2f );
			
			currentDir = Random.Range( DIR_LEFT, DIR_RIGHT+1 );
		} else if( type == ALIEN_04_RED || type == ALIEN_04_BLUE ) {
			acceleration = 0.7f;
			currentSpeed = BASE_SPEED * acceleration;
			
			currentDir = Random.Range( DIR_LEFT, DIR_RIGHT+1 );
			
			if( type == ALIEN_04_BLUE ) {
				jumpTimer = 0;
				jumpTTL = Random.Range( 1f, 2f );
				
				// ALIEN_04_BLUE starts in WALK right away, and jumpAcc is restored in case a
				// previous life ended mid-jump.
				subState = WALK;
				
				jumpAcc = 1f;
				if( !this.animation.IsPlaying( "Walk" ) ) this.animation.CrossFade( "Walk", 0 );
			}
		} else if( type == ALIEN_SHIP_CORE_BOSS ) {
			// The boss ignores the spawn x and y. It sits at x 0 and height 17.75, 20 units toward
			// negative z, and FLOAT then pins it to the player's z minus 20.
			maxDegreeX = MAX_X_DEGREE;
			maxDegreeY = MAX_Y_DEGREE;
			
			v = objectTransform.position;
			v.x = 0;
			v.y = 17.75f;
			v.z = v.z - 20f;
			objectTransform.position = v;
			objectTransform.localEulerAngles = new Vector3( 0, 180f, 0 );
			
			// Beam hidden with zero length and flare reset to scale 1, so the first attack grows
			// both from their start values.
			alienBeamGO.SetActive( false );
			
			coreFlare.gameObject.SetActive( false );
			
			v = coreFlare.localScale;
			v.z = 1f;
			v.x = 1f;
			coreFlare.localScale = v;
			
			v = alienBeamTransform.localScale;
			v.y = 0;
			alienBeamTransform.localScale = v;
			
			shootTimer = 0;
			dodgeTimer = 0;
			
			alienShipCoreTimer = 0;
			
			rotVec.x = 90f;
			rotVec.y = 0;
			rotVec.z = 0;
			
			t = 0;
			t2 = 0;
			
			// The arm starts raised and the nucleus lowered. FLOAT's lowering branch brings the
			// arm down over about 1 s, and neither dodge nor attack can start until it is at base.
			arm2Transform.localEulerAngles = highRotArm2;
			coreNucleusTransform.localEulerAngles = baseRotNucleus;
			
			lastRotNucleus = baseRotNucleus;
			
			// Seconds until the first random strafe reversal.
			changeDirTTL = Random.Range( 0.2f, 0.6f );
			changeDirTimer = 0;
			
			if( Random.Range( 0, 2 ) == 1 ) currentDir = DIR_RIGHT;
			else currentDir = DIR_LEFT;
			
			// The body is kinematic with its main collider off, so only the nucleus sphere takes
			// hits while the boss lives.
			this.rigidbody.useGravity = false;
			this.rigidbody.isKinematic = true;
			
			this.collider.enabled = false;
			
			nucleusSphereCollider.enabled = true;
			
			this.gameObject.layer = StageHandler.ENEMY_01;
			
			objectTransform.localScale = new Vector3( 1f, 1f, 1f );
			
			// Each boss spawn raises the shared level by one, up to 9, and the table below reads
			// it. A value outside 1..9 matches no branch and keeps the previous hp, speed and
			// timings.
			if( StageHandler.envBossLevel < 9 ) StageHandler.envBossLevel++;
			
			// Each level raises hp and usually shortens FLOAT or lengthens the beam. Level 3, for
			// example, gives 16 hp, speed 10 * 0.3 = 3, an attack after 6 s of FLOAT and 7 s of
			// beam growth.
			if( StageHandler.envBossLevel == 1 ) {
				hp = 10;
				
				acceleration = 0.3f;
				currentSpeed = BASE_SPEED * acceleration;
				
				shipCoreFloatTTL = 9f;
				shipCoreAttackTTL = 4f;
			} else if( StageHandler.envBossLevel == 2 ) {
				hp = 13;
				
				acceleration = 0.3f;
				currentSpeed = BASE_SPEED * acceleration;
				
				shipCoreFloatTTL = 8f;
				shipCoreAttackTTL = 5f;
			} else if( StageHandler.envBossLevel == 3 ) {
				hp = 16;
				
				acceleration = 0.3f;
				currentSpeed = BASE_SPEED * acceleration;
				
				shipCoreFloatTTL = 6f;
				shipCoreAttackTTL = 7f;
			} else if( StageHandler.envBossLevel == 4 ) {
				hp = 19;
				
				acceleration = 0.5f;
				currentSpeed = BASE_SPEED * acceleration;
				
				shipCoreFloatTTL = 6f;
				shipCoreAttackTTL = 7f;
			} else if( StageHandler.envBossLevel == 5 ) {
				hp = 22;
				
				acceleration = 0.5f;
				currentSpeed = BASE_SPEED * acceleration;
				
				shipCoreFloatTTL = 5f;
				shipCoreAttackTTL = 7f;
			} else if( StageHandler.envBossLevel == 6 ) {
				hp = 25;
				
				acceleration = 0.5f;
				currentSpeed = BASE_SPEED * acceleration;
				
				shipCoreFloatTTL = 4f;
				shipCoreAttackTTL = 8f;
			} else if( StageHandler.envBossLevel == 7 ) {
				hp = 28;
				
				acceleration = 0.6f;
				currentSpeed = BASE_SPEED * acceleration;
				
				shipCoreFloatTTL = 4f;
				shipCoreAttackTTL = 8f;
			} else if( StageHandler.envBossLevel == 8 ) {
				hp = 29;
				
				acceleration = 0.6f;
				currentSpeed = BASE_SPEED * acceleration;
				
				shipCoreFloatTTL = 4f;
				shipCoreAttackTTL = 8f;
			} else if( StageHandler.envBossLevel == 9 ) {
				hp = 30;
				
				acceleration = 0.7f;
				currentSpeed = BASE_SPEED * acceleration;
				
				shipCoreFloatTTL = 4f;
				shipCoreAttackTTL = 9f;
			}
			
			AudioManager.PlaySoundFX( AudioManager.SHIP_CORE_ACTIVATION );
		}
		
		// Death turns these types into non-trigger dynamic bodies, so each reuse must restore the
		// kinematic, trigger-collider, enemy-layer, unit-scale setup.
		if( type == ALIEN_02_GREEN || type == ALIEN_02_RED || type == ALIEN_02_BLUE ||
		    type == ALIEN_04_GREEN || type == ALIEN_04_RED || type == ALIEN_04_BLUE	) {
			this.rigidbody.useGravity = false;
			this.rigidbody.isKinematic = true;
			
			this.collider.enabled = true;
			
			this.gameObject.layer = StageHandler.ENEMY_01;
			
			objectTransform.localScale = new Vector3( 1f, 1f, 1f );
			
			if( type == ALIEN_04_GREEN || type == ALIEN_04_RED || type == ALIEN_04_BLUE ) {
				// Death shrinks the box to center y 0.5 and size y 1. These lines undo that. The
				// cast throws if the collider is not a BoxCollider.
				BoxCollider bc = (BoxCollider)this.gameObject.collider;
				bc.isTrigger = true;
				
				v = bc.center;
				v.y = 1f;
				bc.center = v;
				v = bc.size;
				v.y = 2f;
				bc.size = v;
			} else if( type == ALIEN_02_GREEN || type == ALIEN_02_RED || type == ALIEN_02_BLUE ) {
				SphereCollider sc = (SphereCollider)this.gameObject.collider;
				sc.isTrigger = true;
			}
		}
		
		// The ALIEN_02 body floats 3.5 units above its parent. Its shadow is set just above the
		// player's base height or ship height, depending on descentGallery.
		if( type == ALIEN_02_GREEN || type == ALIEN_02_RED || type == ALIEN_02_BLUE ) {
			v = objectTransform.localPosition;
			v.y = 3.5f;
			objectTransform.localPosition = v;
			
			v = shadowTransform.position;
			if( PlayerHandler.descentGallery ) v.y = PlayerHandler.PLAYER_BASE_Y+0.05f;
			else v.y = PlayerHandler.PLAYER_SHIP_Y+0.05f;
			shadowTransform.position = v;
		} else if( type == ALIEN_04_BLUE ) {
			v = shadowTransform.position;
			if( PlayerHandler.descentGallery ) v.y = PlayerHandler.PLAYER_BASE_Y+0.05f;
			else v.y = PlayerHandler.PLAYER_SHIP_Y+0.05f;
			shadowTransform.position = v;
		}
		
		// Hit points by type. The boss matches none of these branches and keeps the value from its
		// level table.
		if( type == ALIEN_01_GREEN || type == ALIEN_02_GREEN ||
		    type == ALIEN_02_RED || type == ALIEN_04_GREEN || type == ALIEN_04_RED ) hp = 1;
		else if( type == ALIEN_01_RED || type == ALIEN_02_BLUE || type == ALIEN_04_BLUE ) hp = 2;
		else if( type == ALIEN_01_BLUE ) hp = 3;
		else if( type == ALIEN_03_GREEN || type == ALIEN_03_RED ) hp = 5;
		else if( type == ALIEN_03_BLUE ) {
			hp = 6;
			
			// ALIEN_03_BLUE's beam starts hidden with zero length, and Update's ATTACK grows it
			// back to 1.
			alienBeamGO.SetActive( false );
			
			v = alienBeamTransform.localScale;
			v.z = 0;
			alienBeamTransform.localScale = v;
		}

		// Activating only after all fields are reset means the first Update sees a clean BORN
		// state.
		this.gameObject.SetActive( true );
		
		if( type == ALIEN_02_GREEN || type == ALIEN_02_RED || type == ALIEN_02_BLUE ||
		    type == ALIEN_04_GREEN || type == ALIEN_04_RED || type == ALIEN_04_BLUE ||
			type == ALIEN_SHIP_CORE_BOSS ) shadowTransform.gameObject.SetActive( true );
	}

	/// <summary>
	/// Runs once, after the object is first enabled. It must precede InitElement, which relies on
	/// objectTransform and the cached beam parts set here. It finishes by parking the enemy through
	/// FreeElement.
	/// </summary>
	public virtual void Start() {
		objectTransform = this.transform;

		// Sets each type's animation speeds. ALIEN_02 and the boss have none here.
		if( type == ALIEN_01_GREEN || type == ALIEN_01_RED || type == ALIEN_01_BLUE ) this.animation["Walk"].speed = walkAnimationSpeed;
		else if( type == ALIEN_03_GREEN || type == ALIEN_03_RED ) this.animation["run"].speed = walkAnimationSpeed;
		else if( type == ALIEN_03_BLUE ) {
			this.animation["shoot"].speed = walkAnimationSpeed;
			
			alienBeamRenderer = alienBeamGO.renderer;
			alienBeamTransform = alienBeamGO.transform;
		} else if( type == ALIEN_04_GREEN || type == ALIEN_04_RED || type == ALIEN_04_BLUE ) {
			this.animation["Walk"].speed = walkAnimationSpeed;
			this.animation["Jump"].speed = 1f;
		} else if( type == ALIEN_SHIP_CORE_BOSS ) {
			alienBeamRenderer = alienBeamGO.renderer;
			alienBeamTransform = alienBeamGO.transform;
		}

		Transform fxTransform = null;
		
		// inizialize shoot/fire game objects only if it needed
		if( type == ALIEN_01_GREEN ) {
			// Parented to the enemy's grandparent, not to the enemy, so the shot keeps its own
			// position when the enemy moves or is deactivated. This needs the enemy to have a
			// parent and a grandparent. The red, blue and ALIEN_02_BLUE branches share the globe
			// prefab.
			fxTransform = (Transform)Instantiate( gunShootPrefab, objectTransform.position, gunShootPrefab.rotation );
			fxTransform.parent = objectTransform.parent.parent;
			enemyShootScript = (EnemyShootHandler)fxTransform.GetComponent( typeof(EnemyShootHandler) );
		} else if( type == ALIEN_01_RED ) {
			fxTransform = (Transform)Instantiate( globeTargetedShootPrefab, objectTransform.position, globeTargetedShootPrefab.rotation );
			fxTransform.parent = objectTransform.parent.parent;
			enemyShootScript = (EnemyShootHandler)fxTransform.GetComponent( typeof(EnemyShootHandler) );
		} else if( type == ALIEN_01_BLUE ) {
			fxTransform = (Transform)Instantiate( globeTargetedShootPrefab, objectTransform.position, globeTargetedShootPrefab.rotation );
			fxTransform.parent = objectTransform.parent.parent;
			enemyShootScript = (EnemyShootHandler)fxTransform.GetComponent( typeof(EnemyShootHandler) );
		} else if( type == ALIEN_02_BLUE ) {
			fxTransform = (Transform)Instantiate( globeTargetedShootPrefab, objectTransform.position, globeTargetedShootPrefab.rotation );
			fxTransform.parent = objectTransform.parent.parent;
			enemyShootScript = (EnemyShootHandler)fxTransform.GetComponent( typeof(EnemyShootHandler) );
		} else if( type == ALIEN_03_RED ) {
			fxTransform = (Transform)Instantiate( acidPrefab, objectTransform.position, acidPrefab.rotation );
			fxTransform.parent = objectTransform.parent.parent;
			acidScript = (AcidHandler)fxTransform.GetComponent( typeof(AcidHandler) );
		}
		
		// This class's version is empty; it is virtual, so a subclass can load extra assets here.
		LoadInGameAssets();
		
		// Leaves the enemy inactive and isFree until InitElement is called.
		FreeElement();
	}

	// "update" method, called for each frame
	public virtual void Update() {
		// Always true. It is only used in DEAD to test whether the corpse still has gravity on.
		bool b = true;
		// Caps the frame step at 0.0625 s, so one long frame cannot carry an enemy, jump or timer
		// far in a single step.
		float delta = Time.deltaTime; if( delta > 0.0625f ) delta = 0.0625f;
		Vector3 v;
		Vector2 o;
		
		// check for loop pausing
		if( LoopHandler.gameInPause ) {
			// loop-level pause, sound and animation speed to zero value
			
			if( this.audio != null && this.audio.clip != null && this.audio.isPlaying ) {
				// Muting marks the clip as paused by this branch, so the resume branch below
				// restarts only sounds that this pause stopped.
				this.audio.Pause();
				
				this.audio.mute = true;
			}
			
			// Speed 0 freezes the clips. ALIEN_02 and the boss have no clips to freeze here.
			if( type == ALIEN_01_GREEN || type == ALIEN_01_RED || type == ALIEN_01_BLUE ) this.animation["Walk"].speed = 0;
			else if( type == ALIEN_03_GREEN || type == ALIEN_03_RED || type == ALIEN_03_BLUE ) {
				this.animation["run"].speed = 0;
				this.animation["shoot"].speed = 0;
			} else if( type == ALIEN_04_GREEN || type == ALIEN_04_RED || type == ALIEN_04_BLUE ) {
				this.animation["Walk"].speed = 0;
				this.animation["Jump"].speed = 0;
			}
		} else {
			// loop-level no-pause, sound and animation speed restore
			
			if( this.audio != null && this.audio.clip != null && !this.audio.isPlaying && this.audio.mute ) {
				this.audio.Play();
				
				this.audio.mute = false;
			}
			
			if( type == ALIEN_01_GREEN || type == ALIEN_01_RED || type == ALIEN_01_BLUE ) {
				// A speed below walkAnimationSpeed can only come from the pause branch, so this
				// restores speeds once and then stops writing them.
				if( this.animation["Walk"].speed < walkAnimationSpeed )
					this.animation["Walk"].speed = walkAnimationSpeed;
			} else if( type == ALIEN_03_GREEN || type == ALIEN_03_RED || type == ALIEN_03_BLUE ) {
				if( this.animation["run"].speed < walkAnimationSpeed ) {
					this.animation["run"].speed = walkAnimationSpeed;
					this.animation["shoot"].speed = walkAnimationSpeed;
				}	
			} else if( type == ALIEN_04_GREEN || type == ALIEN_04_RED || type == ALIEN_04_BLUE ) {
				if( this.animation["Walk"].speed < walkAnimationSpeed ) {
					this.animation["Walk"].speed = walkAnimationSpeed;
					this.animation["Jump"].speed = 1f;
				}
			}
			
			// normal loop, move objects
			
			if( state == BORN ) {
				// BORN lasts exactly one frame, then each family gets its starting subState. The
				// boss also emits 10 particles on arrival.
				state = LIVE;
				
				if( type == ALIEN_01_GREEN || type == ALIEN_01_RED || type == ALIEN_01_BLUE ) subState = WALK;
				else if( type == ALIEN_02_GREEN || type == ALIEN_02_RED || type == ALIEN_02_BLUE ) subState = FLOAT;
				else if( type == ALIEN_03_GREEN || type == ALIEN_03_RED || type == ALIEN_03_BLUE ) subState = RUN;
				else if( type == ALIEN_04_GREEN || type == ALIEN_04_RED || type == ALIEN_04_BLUE ) subState = WALK;
				else if( type == ALIEN_SHIP_CORE_BOSS ) {
					subState = FLOAT;
					
					coreDeathParticles.Emit( 10 );
				}
			} else if( state == LIVE ) {
				float d = 0;
				
				if( type == ALIEN_01_GREEN || type == ALIEN_01_RED || type == ALIEN_01_BLUE ) {
					if( subState == WALK ) {
						// Crossfading only when the clip isn't playing avoids restarting Walk
						// every frame.
						if( !this.animation.IsPlaying( "Walk" ) ) this.animation.CrossFade( "Walk", 0.5f );
						
						// Moves along the body's forward axis. At 4 units per second and a 0.02 s
						// frame, that is 0.08 units.
						objectTransform.position = objectTransform.position +
							objectTransform.forward * currentSpeed * delta;
						
						// The timer keeps counting outside the firing window, so an enemy that has
						// waited at least 1 s fires on the first frame it enters the window.
						shootTimer += delta;
					
						d = Mathf.Abs( objectTransform.position.z - PlayerHandler.objectTransform.position.z );
					
						// Uses only the z gap. An enemy 25 units ahead in z may fire whatever the
						// x offset; at 8 or 35 units it may not.
						if( d < SHOOT_MAX_DISTANCE && d > SHOOT_MIN_DISTANCE ) {
							if( shootTimer >= GUN_SHOOT_TTL ) {
								// If the previous shot is still flying, shootTimer is left running
								// and the shot fires as soon as the projectile frees.
								if( enemyShootScript.isFree ) {
									enemyShootScript.InitElement( objectTransform.position.x + 0.2f,
											objectTransform.position.y + 1.32f, objectTransform.position.z + 0.2f );
								
									shootTimer = 0;
									
									fxGunMuzzleGO.SetActive( true );
								}
							}
						}
					
						// The flash stays up for at least 0.07 s, then hides with a new random
						// roll, ready for the next shot.
						if( fxGunMuzzleGO.activeSelf ) {
							shootMuzzleTimer += delta;
							
							if( shootMuzzleTimer >= 0.07f ) {
								shootMuzzleTimer = 0;
							
								fxGunMuzzleGO.transform.Rotate( Random.Range( 0, 360f ), 0, 0 );
								
								fxGunMuzzleGO.SetActive( false );
							}
						}
					}
				} else if( type == ALIEN_02_GREEN || type == ALIEN_02_RED || type == ALIEN_02_BLUE ) {
					// Only x and z follow the body, so the shadow stays at the ground height set
					// in InitElement.
					v = shadowTransform.position;
					v.x = objectTransform.position.x;
					v.z = objectTransform.position.z;
					shadowTransform.position = v;
					
					if( subState == FLOAT ) {
						// Bob height is 3.5 + sin(7t) * 0.5, between 3.0 and 4.0, for green and
						// red; blue swings by 0.2, between 3.3 and 3.7. The same sine rolls the
						// body by up to ±10 degrees.
						yRotAcc += delta;
						
						if( type == ALIEN_02_GREEN || type == ALIEN_02_RED ) {
							v = objectTransform.localPosition;
							v.y = 3.5f + Mathf.Sin( yRotAcc * 7f ) * 0.5f;
							objectTransform.localPosition = v;
						} else if( type == ALIEN_02_BLUE ) {
							v = objectTransform.localPosition;
							v.y = 3.5f + Mathf.Sin( yRotAcc * 7f ) * 0.2f;
							objectTransform.localPosition = v;
						}
						
						v = objectTransform.localEulerAngles;
						v.z = Mathf.Sin( yRotAcc * 7f ) * 10f;
						objectTransform.localEulerAngles = v;
						
						// Forcing local x and y to 0 leaves only the roll, so the travel direction
						// comes from the parent's orientation, not from the facing set in
						// InitElement.
						v = objectTransform.localEulerAngles;
						v.y = 0;
						objectTransform.localEulerAngles = v;
						v = objectTransform.localEulerAngles;
						v.x = 0;
						objectTransform.localEulerAngles = v;
						
						objectTransform.position = objectTransform.position +
							objectTransform.forward * currentSpeed * delta;
							
						// ALIEN_02_BLUE fires from its own centre, 0.5 units further along z, with
						// the same distance window and pacing as ALIEN_01.
						if( type == ALIEN_02_BLUE ) {
							shootTimer += delta;
						
							d = Mathf.Abs( objectTransform.position.z - PlayerHandler.objectTransform.position.z );
						
							if( d < SHOOT_MAX_DISTANCE && d > SHOOT_MIN_DISTANCE ) {
								if( shootTimer >= GUN_SHOOT_TTL ) {
									if( enemyShootScript.isFree ) {
										enemyShootScript.InitElement( objectTransform.position.x,
												objectTransform.position.y, objectTransform.position.z + 0.5f );
									
										shootTimer = 0;
									}
								}
							}
						}
					}
				} else if( type == ALIEN_03_GREEN || type == ALIEN_03_RED ) {
					// ALIEN_03 green and red simply run forward; their only other effect is on
					// death.
					if( subState == RUN ) {
						if( !this.animation.IsPlaying( "run" ) ) this.animation.CrossFade( "run", 0 );
						
						objectTransform.position = objectTransform.position +
							objectTransform.forward * currentSpeed * delta;
					}
				} else if( type == ALIEN_03_BLUE ) {
					if( subState == RUN ) {
						if( !this.animation.IsPlaying( "run" ) ) this.animation.CrossFade( "run", 0 );
						
						objectTransform.position = objectTransform.position +
							objectTransform.forward * currentSpeed * delta;
							
						// Once within 30 units in z, ALIEN_03_BLUE stops and enters ATTACK.
						// beamVerse is fixed by the player's side at that moment and stays so
						// until it dies.
						d = Mathf.Abs( objectTransform.position.z - PlayerHandler.objectTransform.position.z );
						
						if( d < SHOOT_MAX_DISTANCE ) {
							subState = ATTACK;
							
							if( PlayerHandler.objectTransform.position.x > objectTransform.position.x )
								beamVerse = 1;
							else beamVerse = -1;
						}
					} else if( subState == ATTACK ) {
						// The beam appears only once the shoot clip has reached the end of its
						// first cycle (normalizedTime 1), and its sound plays once, on activation.
						if( !this.animation.IsPlaying( "shoot" ) ) this.animation.CrossFade( "shoot", 0.5f );
							
						if( this.animation["shoot"].normalizedTime >= 1f ) {
							if( !alienBeamGO.activeSelf ) {
								alienBeamGO.SetActive( true );
							
								AudioManager.PlaySoundFX( AudioManager.ALIEN_SHOOT_02 );
							}
							
							// Yaw is sin(rotCounter) * 30 * beamVerse, so the body sweeps between
							// -30 and +30 degrees with a period of about 6.3 s. beamVerse chooses
							// which way the first swing goes.
							rotCounter += delta;
							
							v = objectTransform.localEulerAngles;
							v.x = 0;
							objectTransform.localEulerAngles = v;
							v = objectTransform.localEulerAngles;
							v.y = Mathf.Sin( rotCounter ) * 30f * beamVerse;
							objectTransform.localEulerAngles = v;
							v = objectTransform.localEulerAngles;
							v.z = 0;
							objectTransform.localEulerAngles = v;
							
							// Scrolls the beam texture 1.8 units per second along x to animate it.
							o = alienBeamRenderer.material.mainTextureOffset;
							o.x -= delta * 1.8f;
							alienBeamRenderer.material.mainTextureOffset = o;
							
							if( alienBeamRenderer.material.mainTextureOffset.x > 1f ) {
								o = alienBeamRenderer.material.mainTextureOffset;
								o.x -= 1f;
								alienBeamRenderer.material.mainTextureOffset = o;
							}
							
							// Beam length grows along z at 2 per second and is clamped at 1, so it
							// reaches full length in 0.5 s.
							if( alienBeamTransform.localScale.z < 1f ) {
								v = alienBeamTransform.localScale;
								v.z = v.z + 2f * delta;
								alienBeamTransform.localScale = v;
								
								if( alienBeamTransform.localScale.z >= 1f ) {
									v = alienBeamTransform.localScale;
									v.z = 1f;
									alienBeamTransform.localScale = v;
								}
							}
						}
					}
				} else if( type == ALIEN_04_GREEN || type == ALIEN_04_RED ) {
					// ALIEN_04 green and red weave: yaw is sin(t * ff) * 30 with ff 7 or 10, and
					// DIR_LEFT flips the sign. Yaw is written absolutely, replacing the facing set
					// in InitElement.
					if( subState == WALK ) {
						if( !this.animation.IsPlaying( "Walk" ) ) this.animation.CrossFade( "Walk", 0.5f );
						
						yRotAcc += delta;
						
						// Weave frequency in radians per second of yRotAcc. Green completes a sway
						// in about 0.9 s and red in about 0.63 s.
						float ff = 0;
						if( type == ALIEN_04_GREEN ) ff = 7f;
						else ff = 10f;
						
						if( currentDir == DIR_LEFT ) {
							v = objectTransform.localEulerAngles;
							v.y = -Mathf.Sin( yRotAcc * ff ) * 30f;
							objectTransform.localEulerAngles = v;
						} else {
							v = objectTransform.localEulerAngles;
							v.y = Mathf.Sin( yRotAcc * ff ) * 30f;
							objectTransform.localEulerAngles = v;
						}
						
						v = objectTransform.localEulerAngles;
						v.z = 0;
						objectTransform.localEulerAngles = v;
						v = objectTransform.localEulerAngles;
						v.x = 0;
						objectTransform.localEulerAngles = v;
							
						objectTransform.position = objectTransform.position +
							objectTransform.forward * currentSpeed * delta;
					}
				} else if( type == ALIEN_04_BLUE ) {
					// As with ALIEN_02, the shadow follows only x and z, because this enemy's body
					// leaves the ground while jumping.
					v = shadowTransform.position;
					v.x = objectTransform.position.x;
					v.z = objectTransform.position.z;
					shadowTransform.position = v;
					
					if( subState == WALK ) {
						if( !this.animation.IsPlaying( "Walk" ) ) this.animation.CrossFade( "Walk", 0.1f );
						
						yRotAcc += delta;
						
						if( currentDir == DIR_LEFT ) {
							v = objectTransform.localEulerAngles;
							v.y = -Mathf.Sin( yRotAcc * 10f ) * 30f;
							objectTransform.localEulerAngles = v;
						} else {
							v = objectTransform.localEulerAngles;
							v.y = Mathf.Sin( yRotAcc * 10f ) * 30f;
							objectTransform.localEulerAngles = v;
						}
						
						v = objectTransform.localEulerAngles;
						v.z = 0;
						objectTransform.localEulerAngles = v;
						v = objectTransform.localEulerAngles;
						v.x = 0;
						objectTransform.localEulerAngles = v;
							
						objectTransform.position = objectTransform.position +
							objectTransform.forward * currentSpeed * delta;
							
						// After jumpTTL, a jump starts if the body is inside half the lateral
						// limit, or is past it and its yaw reads 330–360 on the right or 0–30 on
						// the left. localEulerAngles reports 0..360, so a -20 degree swing reads
						// as 340. If none holds, jumpTimer isn't reset and the test repeats every
						// frame.
						jumpTimer += delta;
						if( jumpTimer >= jumpTTL ) {
							if( (objectTransform.position.x >= PlayerHandler.PLAYER_LATERAL_LIMIT_HALF &&
							     objectTransform.localEulerAngles.y >= 330f && objectTransform.localEulerAngles.y <= 360f) ||
							    (objectTransform.position.x <= -PlayerHandler.PLAYER_LATERAL_LIMIT_HALF &&
							     objectTransform.localEulerAngles.y <= 30f && objectTransform.localEulerAngles.y >= 0) ||
							    (objectTransform.position.x <= PlayerHandler.PLAYER_LATERAL_LIMIT_HALF &&
							     objectTransform.position.x >= -PlayerHandler.PLAYER_LATERAL_LIMIT_HALF ) ) {
								subState = JUMP_RISE;
								
								jumpTimer = 0;
								
								if( !this.animation.IsPlaying( "Jump" ) ) this.animation.CrossFade( "Jump", 0.1f );
							}
						}
					} else if( subState == JUMP_RISE ) {
						// Rises at 12 units per second while jumpAcc is 1. Forward motion
						// continues during the jump.
						v = objectTransform.position;
						v.y = v.y + Y_SPEED * jumpAcc * delta;
						objectTransform.position = v;
						
						// Holds the Jump clip at 26% of its length, keeping the take-off pose for
						// as long as the body rises.
						if( this.animation["Jump"].normalizedTime > 0.26f ) this.animation["Jump"].normalizedTime = 0.26f;
						
						// Reaching the player's maxY clamps the height there and hands over to
						// JUMP_FALL.
						if( objectTransform.position.y >= PlayerHandler.maxY ) {
							v = objectTransform.position;
							v.y = PlayerHandler.maxY;
							objectTransform.position = v;
							
							subState = JUMP_FALL;
						}
						
						objectTransform.position = objectTransform.position +
							objectTransform.forward * currentSpeed * delta;
					} else if( subState == JUMP_FALL ) {
						// jumpAcc drops 4 per second from 1 to the clamp at -2. The body keeps
						// rising for another 0.25 s, then falls, reaching 24 units per second
						// after 0.75 s. In a 0.02 s frame, jumpAcc drops by 0.08.
						jumpAcc = Mathf.Clamp( jumpAcc - 4f * delta, -2f, 1f );
						
						v = objectTransform.position;
						v.y = v.y + Y_SPEED * jumpAcc * delta;
						objectTransform.position = v;
						
						// While jumpAcc is still positive the body can pass maxY, so it is capped
						// 3 units above it.
						if( objectTransform.position.y >= PlayerHandler.maxY + 3f ) {
							v = objectTransform.position;
							v.y = PlayerHandler.maxY + 3f;
							objectTransform.position = v;
						}
						
						// The clip stays frozen while the body still rises and plays on once it
						// starts descending.
						if( jumpAcc > 0 && this.animation["Jump"].normalizedTime > 0.26f ) this.animation["Jump"].normalizedTime = 0.26f;
						
						// Landing at the player's minY clamps the height, returns to WALK and
						// restores jumpAcc for the next jump. jumpTimer was already reset at
						// take-off.
						if( objectTransform.position.y <= PlayerHandler.minY ) {
							v = objectTransform.position;
							v.y = PlayerHandler.minY;
							objectTransform.position = v;
							
							subState = WALK;
							
							jumpAcc = 1f;
						}
						
						objectTransform.position = objectTransform.position +
							objectTransform.forward * currentSpeed * delta;
					}
				} else if( type == ALIEN_SHIP_CORE_BOSS ) {
					alienShipCoreTimer += delta;
					
					// The boss escapes only after 10 s, while in FLOAT with the arm and nucleus
					// both back at base, so it never leaves in the middle of an attack or dodge.
					// It clears the boss mode flag without marking the boss defeated.
					if( alienShipCoreTimer >= ALIEN_SHIP_CORE_TTL && subState != ESCAPE
					    && arm2Transform.localEulerAngles == baseRotArm2
					    && coreNucleusTransform.localEulerAngles == baseRotNucleus
						&& subState == FLOAT ) {
						subState = ESCAPE;
						
						StageHandler.envBossMode = false;
						StageHandler.envBossDefeated = false;
						
						t = t2 = 0;
					}
					
					// ESCAPE raises the nucleus over 1 s and the arm over 0.5 s. The boss stays in
					// ESCAPE until InitElement runs again, and shots no longer hurt it.
					if( subState == ESCAPE ) {
						t += delta;
						t2 += 2f * delta;
					
						coreNucleusTransform.localEulerAngles =
							Vector3.Lerp( baseRotNucleus, highRotNucleus, t );
						arm2Transform.localEulerAngles =
							Vector3.Lerp( baseRotArm2, highRotArm2, t2 );
					} else if( subState == FLOAT ) {
						// z is pinned 20 units from the player every frame, so the boss keeps pace
						// and only strafes along x.
						v = objectTransform.position;
						v.z = PlayerHandler.objectTransform.position.z - 20f;
						objectTransform.position = v;
					
					    if( currentDir == DIR_LEFT ) {
							v = objectTransform.position;
							v.x = v.x - currentSpeed * delta;
							objectTransform.position = v;
						} else {
							v = objectTransform.position;
							v.x = v.x + currentSpeed * delta;
							objectTransform.position = v;
						}
						
						// At a lateral limit the boss turns back and waits a fixed 0.7 s before
						// the next random reversal, so it is not flipped straight back into the
						// wall.
						if( (objectTransform.position.x <= -PlayerHandler.PLAYER_LATERAL_LIMIT
						     && currentDir == DIR_LEFT) ||
					        (objectTransform.position.x >= PlayerHandler.PLAYER_LATERAL_LIMIT
						     && currentDir == DIR_RIGHT) ) {
							changeDirTTL = 0.7f;
							changeDirTimer = 0;

							if( currentDir == DIR_LEFT ) currentDir = DIR_RIGHT;
							else currentDir = DIR_LEFT;
						}
						
						// Between bounces, the strafe direction flips every random 0.3–0.7 s.
						changeDirTimer += delta;
						if( changeDirTimer >= changeDirTTL ) {
							changeDirTTL = Random.Range( 0.3f, 0.7f );
							changeDirTimer = 0;
							
							if( currentDir == DIR_LEFT ) currentDir = DIR_RIGHT;
							else currentDir = DIR_LEFT;
						}
						
						// Every DODGE_TTL (1 s) with the arm at base there is a 1-in-2 chance to
						// start a dodge. If the arm is not at base, the timer keeps running and
						// the check repeats each frame.
						dodgeTimer += delta;
						if( dodgeTimer >= DODGE_TTL ) {
							if( arm2Transform.localEulerAngles == baseRotArm2 ) {
								dodgeTimer = 0;
								
								if( Random.Range( 0, 2 ) == 0 ) {
									highDodge = true;
									
									lastRotNucleus = coreNucleusTransform.localEulerAngles;
							
									t = 0;
									t2 = 0;
								}
							}
						}
						
						// Raises the nucleus from its current rotation over 1 s and the arm over
						// about 0.67 s. dodgeTimer is also advanced above, so here it grows by
						// twice delta per frame and reaches HIGH_POS_TTL (4) after about 2 s in
						// the raised pose.
						if( highDodge ) {
							t += delta;
							t2 += 1.5f * delta;
					
							coreNucleusTransform.localEulerAngles =
								Vector3.Lerp( lastRotNucleus, highRotNucleus, t );
							arm2Transform.localEulerAngles =
								Vector3.Lerp( baseRotArm2, highRotArm2, t2 );
							
							dodgeTimer += delta;
							if( dodgeTimer >= HIGH_POS_TTL ) {
								if( arm2Transform.localEulerAngles == highRotArm2 ) {
									dodgeTimer = 0;
									highDodge = false;
									
									lastRotNucleus = coreNucleusTransform.localEulerAngles;
							
									t = 0;
									t2 = 0;
								}
							}
						} else {
							t += delta;
							t2 += delta;
					
							coreNucleusTransform.localEulerAngles =
								Vector3.Lerp( lastRotNucleus, baseRotNucleus, t );
							arm2Transform.localEulerAngles =
								Vector3.Lerp( highRotArm2, baseRotArm2, t2 );
							
							shootTimer += delta;
							if( shootTimer >= shipCoreFloatTTL ) {
								if( arm2Transform.localEulerAngles == baseRotArm2 ) {
									// An attack begins only with the arm at base. Flare and beam
									// switch on, the yaw sweep heads toward the player's side, the
									// pitch sweep picks up or down at random, and the boss
									// reverses and slows to 3 units per second.
									subState = ATTACK;
									
									coreFlare.gameObject.SetActive( true );
									
									shootTimer = 0;
									
									alienBeamGO.SetActive( true );
						
									if( PlayerHandler.objectTransform.position.x > objectTransform.position.x ) {
										beamVerse = 1;
										
										attackDir1 = GO_RIGHT;
									} else {
										beamVerse = -1;
										
										attackDir1 = GO_LEFT;
									}
									
									if( Random.Range( 0, 2 ) == 0 )
										attackDir2 = GO_UP;
									else attackDir2 = GO_DOWN;
									
									changeDirTTL = Random.Range( 0.5f, 1.2f );
									changeDirTimer = 0;
							
									if( currentDir == DIR_LEFT ) currentDir = DIR_RIGHT;
									else currentDir = DIR_LEFT;
									
									acceleration = 0.3f;
									currentSpeed = BASE_SPEED * acceleration;
									
									AudioManager.PlaySoundFX( AudioManager.ALIEN_SHOOT_02 );
								}
							}
						}
					} else if( subState == ATTACK ) {
						// First phase of the attack: the flare's x and z scale grow 1 per second
						// from 1 to 2, about a 1 s charge. Only z tracks the player; the boss
						// holds its x.
						if( coreFlare.localScale.x < 2f ) {
							v = objectTransform.position;
							v.z = PlayerHandler.objectTransform.position.z - 20f;
							objectTransform.position = v;
							
							v = coreFlare.localScale;
							v.x = v.x + delta;
							v.z = v.x;
							coreFlare.localScale = v;
							
							if( coreFlare.localScale.x > 2f ) {
								v = coreFlare.localScale;
								v.z = 2f;
								v.x = 2f;
								coreFlare.localScale = v;
							}
						} else {
							// Second phase: the boss strafes and turns back at the lateral limits.
							// There are no random reversals while attacking.
							v = objectTransform.position;
							v.z = PlayerHandler.objectTransform.position.z - 20f;
							objectTransform.position = v;

						    if( currentDir == DIR_LEFT ) {
								v = objectTransform.position;
								v.x = v.x - currentSpeed * delta;
								objectTransform.position = v;
							} else {
								v = objectTransform.position;
								v.x = v.x + currentSpeed * delta;
								objectTransform.position = v;
							}
							
							if( (objectTransform.position.x <= -PlayerHandler.PLAYER_LATERAL_LIMIT
							     && currentDir == DIR_LEFT) ||
						        (objectTransform.position.x >= PlayerHandler.PLAYER_LATERAL_LIMIT
							     && currentDir == DIR_RIGHT) ) {
								
								if( currentDir == DIR_LEFT ) currentDir = DIR_RIGHT;
								else currentDir = DIR_LEFT;
							}
							
							// The nucleus yaw sweeps at 6 degrees per second between -10 and +10.
							// From 0 heading left it reaches -10 in about 1.7 s, and then takes
							// about 3.3 s to reach +10.
							if( attackDir1 == GO_LEFT ) {
								rot1 -= delta * 6f;
								rot1 = Mathf.Clamp( rot1, -10f, 360f );
								
								if( rot1 <= -10f ) {
									attackDir1 = GO_RIGHT;
								
									if( maxDegreeY == MAX_Y_DEGREE )
										maxDegreeY *= 2f;
								}
							} else if( attackDir1 == GO_RIGHT ) {
								rot1 += delta * 6f;
								rot1 = Mathf.Clamp( rot1, -10f, 10f );
								
								if( rot1 >= 10f ) {
									attackDir1 = GO_LEFT;
								
									if( maxDegreeY == MAX_Y_DEGREE )
										maxDegreeY *= 2f;
								}
							}
							
							// From level 9, the nucleus also pitches around its starting 90
							// degrees at 6 degrees per second. rot2 measures the current leg, and
							// the reversing frame applies only the overshoot. The first leg covers
							// 5 degrees and later legs about 10, once maxDegreeX has doubled.
							if( StageHandler.envBossLevel >= 9 ) {
								float f = delta * 6f;
							
								if( attackDir2 == GO_DOWN ) {
									rot2 += f;
									
									if( rot2 >= maxDegreeX ) {
										rotVec.x = rotVec.x - (rot2 - maxDegreeX);
										
										rot2 = 0;
										
										attackDir2 = GO_UP;
									
										if( maxDegreeX == MAX_X_DEGREE )
											maxDegreeX *= 2f;
									} else rotVec.x = rotVec.x - f;
								} else if( attackDir2 == GO_UP ) {
									rot2 += f;
									
									if( rot2 >= maxDegreeX ) {
										rotVec.x = rotVec.x + (rot2 - maxDegreeX);
										
										rot2 = 0;
								
										attackDir2 = GO_DOWN;
										
										if( maxDegreeX == MAX_X_DEGREE )
											maxDegreeX *= 2f;
									} else rotVec.x = rotVec.x + f;
								}
							
								rotVec.y = rot1;
								rotVec.z = 0;
								
								coreNucleusTransform.localEulerAngles = rotVec;
							} else {
								rotVec.x = 90f;
								rotVec.y = rot1;
								rotVec.z = 0;
								
								coreNucleusTransform.localEulerAngles = rotVec;
							}
							
							o = alienBeamRenderer.material.mainTextureOffset;
							o.x -= delta * 1.8f;
							alienBeamRenderer.material.mainTextureOffset = o;
							
							if( alienBeamRenderer.material.mainTextureOffset.x > 1f ) {
								o = alienBeamRenderer.material.mainTextureOffset;
								o.x -= 1f;
								alienBeamRenderer.material.mainTextureOffset = o;
							}
							
							// Spins the beam about its own y axis at 500 degrees per second.
							alienBeamTransform.Rotate( 0, delta * 500f, 0 );
							
							// shootTimer counts only after the flare charge. Until
							// shipCoreAttackTTL the beam lengthens 0.3 per second up to 1, which
							// takes about 3.3 s. After that it shortens 2 per second, and at zero
							// the attack ends.
							shootTimer += delta;
							if( shootTimer >= shipCoreAttackTTL ) {
								if( alienBeamTransform.localScale.y > 0 ) {
									v = alienBeamTransform.localScale;
									v.y = v.y - 2f * delta;
									alienBeamTransform.localScale = v;
									
									if( alienBeamTransform.localScale.y <= 0 ) {
										// Ends the attack: beam and flare are hidden and reset to
										// their start scales, and the state returns to FLOAT. The
										// sweep limits, counters and dodge timer are cleared.
										// Because lastRotNucleus takes the current nucleus pose,
										// FLOAT then lerps it back to base.
										alienBeamGO.SetActive( false );
										
										coreFlare.gameObject.SetActive( false );
										
										v = coreFlare.localScale;
										v.z = 1f;
										v.x = 1f;
										coreFlare.localScale = v;
						
										v = alienBeamTransform.localScale;
										v.y = 0;
										alienBeamTransform.localScale = v;
										
										subState = FLOAT;

										maxDegreeX = MAX_X_DEGREE;
										maxDegreeY = MAX_Y_DEGREE;
										
										shootTimer = 0;
									
										rot1 = rot2 = 0;
										
										lastRotNucleus = coreNucleusTransform.localEulerAngles;
							
										t = 0;
										
										dodgeTimer = 0;
										
										// After the first attack the boss strafes at 7 units per
										// second, whatever the level table set, until InitElement
										// runs again.
										acceleration = 0.7f;
										currentSpeed = BASE_SPEED * acceleration;
									}
								}
							} else {
								if( alienBeamTransform.localScale.y < 1f ) {
									v = alienBeamTransform.localScale;
									v.y = v.y + delta * 0.3f;
									alienBeamTransform.localScale = v;
									
									if( alienBeamTransform.localScale.y >= 1f ) {
										v = alienBeamTransform.localScale;
										v.y = 1f;
										alienBeamTransform.localScale = v;
									}
								}
							}
						}
					}
				}
			} else if( state == DEAD ) {
				// Only these physics-driven types stay active after death. The others are
				// deactivated in OnTriggerEnter and never reach this branch.
				if( type == ALIEN_02_GREEN || type == ALIEN_02_BLUE ||
			        type == ALIEN_02_RED || type == ALIEN_04_GREEN ||
				    type == ALIEN_04_RED || type == ALIEN_04_BLUE ||
					type == ALIEN_SHIP_CORE_BOSS ) {
					// Moving to the ragdoll layer takes the corpse out of the enemy layer.
					if( this.gameObject.layer != StageHandler.RAGDOLL ) this.gameObject.layer = StageHandler.RAGDOLL;
					
					deadTimer += delta;
					
					// Once the ragdoll time has passed, the first frame freezes physics and
					// disables the collider, because useGravity is still true then. Later frames
					// take the other branch and shrink the body.
					if( deadTimer >= RagdollHandler.ALIEN_RAGDOLL_TTL ) {
						if( this.rigidbody.useGravity == b ) {
							this.rigidbody.useGravity = false;
							this.rigidbody.isKinematic = true;
							
							this.collider.enabled = false;
						} else {
							// Shrinks uniformly at 2 per second, from scale 1 to 0 in 0.5 s,
							// clamped at 0. Update never calls FreeElement, so the zero-scale
							// object stays active until it is freed or reinitialised elsewhere.
							if( objectTransform.localScale.x > 0 ) {
								v = objectTransform.localScale;
								v.x = v.x - delta * 2f;
								objectTransform.localScale = v;
								
								if( objectTransform.localScale.x < 0 ) {
									v = objectTransform.localScale;
									v.x = 0;
									objectTransform.localScale = v;
								}
								
								v = objectTransform.localScale;
								v.z = v.x;
								v.y = v.x;
								objectTransform.localScale = v;
							}
						}
					}
				}
			}
		}
	}
	
	// "OnDestroy" method, called when the object is destroyed
	public virtual void OnDestroy() {
		// Only the last ragdoll is tracked, because each death overwrites ragdollTransform.
		if( ragdollTransform != null ) Destroy( ragdollTransform.gameObject );
		
		UnloadInGameAssets();
	}
	
	/// <summary>
	/// Only LIVE enemies react, so contacts during the BORN frame or after death are ignored.
	/// </summary>
	public virtual void OnTriggerEnter( Collider other ) {
		if( state == LIVE ) {
			int otherLayer = other.gameObject.layer;
			Transform fxTransform;
			Vector3 v;
			
			if( otherLayer == StageHandler.PLAYER_SHOOT ) {
				// Damage per weapon tag: the gun does 2 with the exoskeleton and 1 without, the
				// machine gun 1, and the plasma gun, flamethrower and bazooka 2 each. Any other
				// tag does nothing. An escaping boss takes no damage but still shows the hit
				// effect and sound below.
				if( subState != ESCAPE ) {
				    if( other.CompareTag( StageHandler.WPN_GUN ) ) {
						if( PlayerHandler.enableExoskeleton ) hp -= 2;
						else hp--;
					} else if( other.CompareTag( StageHandler.WPN_MACHINEGUN ) ) hp--;
					else if( other.CompareTag( StageHandler.WPN_PLASMAGUN ) ) hp -= 2;
					else if( other.CompareTag( StageHandler.WPN_FLAMETHROWER ) ) hp -= 2;
					else if( other.CompareTag( StageHandler.WPN_BAZOOKA ) ) hp -= 2;
				}
				
				// Death runs only on the hit that takes hp to zero or below, because the next
				// contacts find the state already DEAD.
				if( hp <= 0 ) {
					state = DEAD;

					// Also marks this enemy's own projectile DEAD.
					if( enemyShootScript != null ) enemyShootScript.state = DEAD;
					
					if( type == ALIEN_01_GREEN || type == ALIEN_01_RED || type == ALIEN_01_BLUE || type == ALIEN_03_GREEN || type == ALIEN_03_BLUE ) {
						// ALIEN_01 and ALIEN_03 green and blue swap to a ragdoll parented to the
						// grandparent and hide themselves. ALIEN_03_RED below also spills acid and
						// parents its ragdoll one level lower.
						ragdollTransform = (Transform)Instantiate( ragdollPrefab, objectTransform.position, objectTransform.rotation );
						ragdollTransform.parent = objectTransform.parent.parent;

						this.gameObject.SetActive( false );
					} else if( type == ALIEN_03_RED ) {
						acidScript.InitElement( objectTransform.position.x, objectTransform.position.y+0.1f,
							objectTransform.position.z );
						
						ragdollTransform = (Transform)Instantiate( ragdollPrefab, objectTransform.position, objectTransform.rotation );
						ragdollTransform.parent = objectTransform.parent;

						this.gameObject.SetActive( false );
					} else if( type == ALIEN_02_RED ) {
						// ALIEN_02_RED explodes and disappears along with its shadow.
						explosionScript.InitElement( objectTransform.position.x, objectTransform.position.y,
							objectTransform.position.z );
						
						explosionGO.SetActive( true );
						
						this.gameObject.SetActive( false );
						
						shadowTransform.gameObject.SetActive( false );
					} else if( type == ALIEN_02_GREEN || type == ALIEN_02_BLUE ||
				               type == ALIEN_04_GREEN || type == ALIEN_04_RED ||
				               type == ALIEN_04_BLUE ) {
						shadowTransform.gameObject.SetActive( false );
						
						// Random.Range(0, 2) returns 0 or 1. Together with the backward impulse of
						// 20, this tips the body forward or backward.
						int dir = Random.Range( 0, 2 );
					
						this.rigidbody.useGravity = true;
						this.rigidbody.isKinematic = false;
							
						this.rigidbody.AddForce( -objectTransform.forward * 20f, ForceMode.Impulse );
					
						if( dir == 0 ) this.rigidbody.AddTorque( Vector3.right * -5, ForceMode.Impulse );
						else if( dir == 1 ) this.rigidbody.AddTorque( Vector3.right * 5, ForceMode.Impulse );

						// The collider stops being a trigger, so the dynamic corpse collides with
						// the scene.
						this.gameObject.collider.isTrigger = false;
						
						if( type == ALIEN_04_GREEN || type == ALIEN_04_RED ||
						    type == ALIEN_04_BLUE ) {
							this.animation.Stop();
							
							// The box is halved to center y 0.5 and size y 1 for a body lying
							// down. InitElement restores it.
							BoxCollider bc = (BoxCollider)this.gameObject.collider;
							v = bc.center;
							v.y = 0.5f;
							bc.center = v;
							v = bc.size;
							v.y = 1f;
							bc.size = v;
						}
					} else if( type == ALIEN_SHIP_CORE_BOSS ) {
						// Marks the boss defeated and throws it forward, spinning it about y. The
						// main collider takes over from the nucleus sphere so the wreck can hit
						// the scene.
						StageHandler.envBossMode = false;
						StageHandler.envBossDefeated = true;
						
						coreDeathParticles.Emit( 10 );
						
						shadowTransform.gameObject.SetActive( false );
						
						int dir = Random.Range( 0, 2 );
					
						this.rigidbody.useGravity = true;
						this.rigidbody.isKinematic = false;
							
						this.rigidbody.AddForce( objectTransform.forward * 20f, ForceMode.Impulse );
					
						if( dir == 0 ) this.rigidbody.AddTorque( Vector3.up * -5, ForceMode.Impulse );
						else if( dir == 1 ) this.rigidbody.AddTorque( Vector3.up * 5, ForceMode.Impulse );
						
						this.collider.enabled = true;
						
						nucleusSphereCollider.enabled = false;
						
						alienBeamGO.SetActive( false );
						
						coreFlare.gameObject.SetActive( false );
						
						AudioManager.PlaySoundFX( AudioManager.SHIP_CORE_DEACTIVATION );
					}
					
					// Each kill restores 1.5 exoskeleton life, capped at 100. From 99.5 it goes to
					// 100.
					if( PlayerHandler.enableExoskeleton ) {
						PlayerHandler.exoskeletonLife += 1.5f;
						if( PlayerHandler.exoskeletonLife > 100 ) PlayerHandler.exoskeletonLife = 100;
					}

					// Score by family. The boss matches no branch and scores nothing here.
					if( type == ALIEN_01_GREEN || type == ALIEN_01_RED || type == ALIEN_01_BLUE ) ScoreHandler.ComputeScore( ENEMY_SCORE*5, false, Vector3.zero );
					else if( type == ALIEN_02_GREEN || type == ALIEN_02_RED || type == ALIEN_02_BLUE ) ScoreHandler.ComputeScore( ENEMY_SCORE*2, false, Vector3.zero );
					else if( type == ALIEN_03_GREEN || type == ALIEN_03_RED || type == ALIEN_03_BLUE ) ScoreHandler.ComputeScore( ENEMY_SCORE*15, false, Vector3.zero );
					else if( type == ALIEN_04_GREEN || type == ALIEN_04_RED || type == ALIEN_04_BLUE ) ScoreHandler.ComputeScore( ENEMY_SCORE, false, Vector3.zero );
					
					ScoreHandler.enemiesKilledCount++;
					
					LoopHandler.needAlienScoreText = true;
				}
				
				// The kill effect spawns on every hit, not only on a death. For the boss it
				// appears 6 units below and 1.5 nearer in z; for others 1.5 units above, or 0.5
				// for ALIEN_02. Each effect is destroyed after 3 s.
				if( type == ALIEN_SHIP_CORE_BOSS ) {
					tmpVec.x = objectTransform.position.x;
					tmpVec.y = objectTransform.position.y - 6f;
					tmpVec.z = objectTransform.position.z - 1.5f;
					
					fxTransform = (Transform)Instantiate( killAlienFXPrefab, tmpVec, killAlienFXPrefab.rotation );
					fxTransform.parent = objectTransform.parent;
					
					Destroy( fxTransform.gameObject, 3f );
				} else {
					tmpVec.x = objectTransform.position.x;
					if( type == ALIEN_02_GREEN || type == ALIEN_02_RED || type == ALIEN_02_BLUE ) tmpVec.y = objectTransform.position.y + 0.5f;
					else tmpVec.y = objectTransform.position.y + 1.5f;
					tmpVec.z = objectTransform.position.z;
					
					fxTransform = (Transform)Instantiate( killAlienFXPrefab, tmpVec, killAlienFXPrefab.rotation );
					fxTransform.parent = objectTransform.parent;
					
					Destroy( fxTransform.gameObject, 3f );
				}
				
				// The smash sound always plays. It is followed by a hit sound if the enemy
				// survived, or by its family's death sound. The boss gets a single destruction
				// sound instead.
				if( type != ALIEN_SHIP_CORE_BOSS ) {
					AudioManager.PlaySoundFX( AudioManager.ALIEN_SMASH );
					
					if( hp > 0 ) AudioManager.PlaySoundFX( AudioManager.ALIEN_HIT );
					else {
						if( type == ALIEN_01_GREEN || type == ALIEN_01_RED || type == ALIEN_01_BLUE )
							AudioManager.PlaySoundFX( AudioManager.ALIEN_DEATH_01 );
						else if( type == ALIEN_02_GREEN || type == ALIEN_02_RED || type == ALIEN_02_BLUE )
							AudioManager.PlaySoundFX( AudioManager.ALIEN_DEATH_02 );
						else if( type == ALIEN_03_GREEN || type == ALIEN_03_RED || type == ALIEN_03_BLUE )
							AudioManager.PlaySoundFX( AudioManager.ALIEN_DEATH_03 );
						else if( type == ALIEN_04_GREEN || type == ALIEN_04_RED || type == ALIEN_04_BLUE )
							AudioManager.PlaySoundFX( AudioManager.ALIEN_DEATH_04 );
					}
				} else AudioManager.PlaySoundFX( AudioManager.OBSTACLE_DESTROY );
			} else if( otherLayer == StageHandler.EXPLOSION || otherLayer == StageHandler.INVINCIBILITY_FIELD ) {
				// Explosions and the invincibility field kill ordinary enemies outright. The boss
				// loses 5 hp per contact unless escaping, so a level 1 boss with 10 hp dies on the
				// second contact.
				if( type != ALIEN_SHIP_CORE_BOSS ) state = DEAD;
				else {
					if( subState != ESCAPE ) {
						hp -= 5;
						
						if( hp <= 0 ) {
							// Same boss death sequence as the shot path: boss flags, impulse,
							// torque, collider swap, hidden beam and flare, and the deactivation
							// sound.
							state = DEAD;
						
							StageHandler.envBossMode = false;
							StageHandler.envBossDefeated = true;
							
							coreDeathParticles.Emit( 10 );
							
							shadowTransform.gameObject.SetActive( false );
							
							int dir = Random.Range( 0, 2 );
						
							this.rigidbody.useGravity = true;
							this.rigidbody.isKinematic = false;
								
							this.rigidbody.AddForce( objectTransform.forward * 20f, ForceMode.Impulse );
						
							if( dir == 0 ) this.rigidbody.AddTorque( Vector3.up * -5, ForceMode.Impulse );
							else if( dir == 1 ) this.rigidbody.AddTorque( Vector3.up * 5, ForceMode.Impulse );
							
							this.collider.enabled = true;
							
							nucleusSphereCollider.enabled = false;
							
							alienBeamGO.SetActive( false );
							
							coreFlare.gameObject.SetActive( false );
							
							AudioManager.PlaySoundFX( AudioManager.SHIP_CORE_DEACTIVATION );
						}
					}
				}
				
				// The kill handling below runs for every explosion contact; a boss that survived
				// restores no life and counts no kill. Score here gives ALIEN_02 x5, unlike x2 from
				// shots.
				if( enemyShootScript != null ) enemyShootScript.state = DEAD;
				
				// Same death presentation as the shot path, except that ALIEN_02_RED takes the
				// physics knockback branch here, not the explosion.
				if( type == ALIEN_01_GREEN || type == ALIEN_01_RED || type == ALIEN_01_BLUE || type == ALIEN_03_GREEN || type == ALIEN_03_BLUE ) {
					ragdollTransform = (Transform)Instantiate( ragdollPrefab, objectTransform.position, objectTransform.rotation );
					ragdollTransform.parent = objectTransform.parent.parent;

					this.gameObject.SetActive( false );
				} else if( type == ALIEN_03_RED ) {
					acidScript.InitElement( objectTransform.position.x, objectTransform.position.y+0.1f,
						objectTransform.position.z );
					
					ragdollTransform = (Transform)Instantiate( ragdollPrefab, objectTransform.position, objectTransform.rotation );
					ragdollTransform.parent = objectTransform.parent;

					this.gameObject.SetActive( false );
				} else if( type == ALIEN_02_GREEN || type == ALIEN_02_RED || type == ALIEN_02_BLUE ||
				           type == ALIEN_04_GREEN || type == ALIEN_04_RED || type == ALIEN_04_BLUE ) {
					shadowTransform.gameObject.SetActive( false );
					
					int dir = Random.Range( 0, 2 );
				
					this.rigidbody.useGravity = true;
					this.rigidbody.isKinematic = false;
						
					this.rigidbody.AddForce( -objectTransform.forward * 20f, ForceMode.Impulse );
				
					if( dir == 0 ) this.rigidbody.AddTorque( Vector3.right * -5, ForceMode.Impulse );
					else if( dir == 1 ) this.rigidbody.AddTorque( Vector3.right * 5, ForceMode.Impulse );
					
					this.gameObject.collider.isTrigger = false;
					
					if( type == ALIEN_04_GREEN || type == ALIEN_04_RED || type == ALIEN_04_BLUE ) {
						this.animation.Stop();
						
						BoxCollider bc = (BoxCollider)this.gameObject.collider;
						v = bc.center;
						v.y = 0.5f;
						bc.center = v;
						v = bc.size;
						v.y = 1f;
						bc.size = v;
					}
				}
				
				// Exoskeleton life is restored only when the contact actually killed the enemy.
				if( state == DEAD && PlayerHandler.enableExoskeleton ) {
					PlayerHandler.exoskeletonLife += 1.5f;
					if( PlayerHandler.exoskeletonLife > 100 ) PlayerHandler.exoskeletonLife = 100;
				}

				// Score by family, including x5 for ALIEN_02; the boss matches no branch and
				// scores nothing.
				if( type == ALIEN_01_GREEN || type == ALIEN_01_RED || type == ALIEN_01_BLUE ) ScoreHandler.ComputeScore( ENEMY_SCORE*5, false, Vector3.zero );
				else if( type == ALIEN_02_GREEN || type == ALIEN_02_RED || type == ALIEN_02_BLUE ) ScoreHandler.ComputeScore( ENEMY_SCORE*5, false, Vector3.zero );
				else if( type == ALIEN_03_GREEN || type == ALIEN_03_RED || type == ALIEN_03_BLUE ) ScoreHandler.ComputeScore( ENEMY_SCORE*15, false, Vector3.zero );
				else if( type == ALIEN_04_GREEN || type == ALIEN_04_RED || type == ALIEN_04_BLUE ) ScoreHandler.ComputeScore( ENEMY_SCORE, false, Vector3.zero );
				
				if( state == DEAD ) ScoreHandler.enemiesKilledCount++;
				
				if( state == DEAD ) LoopHandler.needAlienScoreText = true;
				
				// Hit effect placement matches the shot path: below and in front for the boss,
				// above the body for others, removed after 3 s.
				if( type == ALIEN_SHIP_CORE_BOSS ) {
					tmpVec.x = objectTransform.position.x;
					tmpVec.y = objectTransform.position.y - 6f;
					tmpVec.z = objectTransform.position.z - 1.5f;
					
					fxTransform = (Transform)Instantiate( killAlienFXPrefab, tmpVec, killAlienFXPrefab.rotation );
					fxTransform.parent = objectTransform.parent;
					
					Destroy( fxTransform.gameObject, 3f );
				} else {
					tmpVec.x = objectTransform.position.x;
					if( type == ALIEN_02_GREEN || type == ALIEN_02_RED || type == ALIEN_02_BLUE ) tmpVec.y = objectTransform.position.y + 0.5f;
					else tmpVec.y = objectTransform.position.y + 1.5f;
					tmpVec.z = objectTransform.position.z;
					
					fxTransform = (Transform)Instantiate( killAlienFXPrefab, tmpVec, killAlienFXPrefab.rotation );
					fxTransform.parent = objectTransform.parent;
					
					Destroy( fxTransform.gameObject, 3f );
				}
				
				// Both smash and hit sounds play here whatever the outcome, with no per-family
				// death sound.
				if( type != ALIEN_SHIP_CORE_BOSS ) {
					AudioManager.PlaySoundFX( AudioManager.ALIEN_SMASH );
					
					AudioManager.PlaySoundFX( AudioManager.ALIEN_HIT );
				} else AudioManager.PlaySoundFX( AudioManager.OBSTACLE_DESTROY );
			}
		}
	}
}
