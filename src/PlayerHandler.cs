/*
 * Runs the player character of a forward-running game as a Unity component. Start resets the
 * shared static state, fills one projectile pool per weapon and sets ammo and timings from upgrade
 * levels; then Update advances a BORN, LIVE, DEAD state machine every frame. In LIVE, Update reads
 * keyboard, mouse or calibrated tilt input, fires from the pools, runs jumps between the minY
 * floor and the maxY apex, moves the player and camera forward, and animates power-up effects.
 * Trigger callbacks change that state: enemies kill the player or drain the exoskeleton, gallery
 * triggers move the floor between two heights, and other layers raise flags. Most fields are
 * public statics, so they outlive each instance and Start must reset them before the first Update.
 */
using UnityEngine;

[System.Serializable]
public class PlayerHandler : MonoBehaviour {
	/// <summary>
	/// Life-cycle codes kept in state. DEAD is also compared with the state of an ElementHandler in
	/// OnTriggerEnter, so both classes share this value. BORN lasts one frame, because Update
	/// switches it to LIVE after choosing the footstep clip.
	/// </summary>
	public static int 					NONE		= -1;
	public static int					LIVE		= 1;
	public static int					DEAD		= 2;
	public static int					BORN		= 0;
	
	/// <summary>
	/// Codes for causeOfDeath. OnTriggerEnter stores ENEMY for aliens and for colliders that carry
	/// an ElementHandler, and OTHER for anything else on an enemy layer. They reuse 0 and 1, but
	/// they live in a separate field from the life-cycle codes.
	/// </summary>
	public static int					ENEMY		= 0;							// CAUSE OF DEATH
	public static int					OTHER		= 1;							// CAUSE OF DEATH
	
	/// <summary>
	/// Each pool size caps how many projectiles of that kind can be alive at once. When every entry
	/// is busy, the gun, machine gun and bazooka loops find no free slot, fire nothing and keep
	/// their ammo. The plasma gun still spends one unit for the volley.
	/// </summary>
	public static int					GUN_SHOOTS_POOL_SIZE		= 6;
	public static int					MACHINEGUN_SHOOTS_POOL_SIZE	= 10;
	public static int					PLASMAGUN_SHOOTS_POOL_SIZE	= 15;
	public static int					BAZOOKA_SHOOTS_POOL_SIZE	= 6;
	public static int					EXOSKELETON_SHOOTS_POOL_SIZE	= 15;
	
	/// <summary>
	/// Minimum seconds between shots for each weapon. Update caps shootTimer at the active weapon's
	/// value and fires once the timer reaches it. For example, 0.1 s lets the machine gun fire at
	/// most ten times a second. The flamethrower value spaces out ammo use rather than projectiles.
	/// </summary>
	public static float					GUN_SHOOT_TTL = 0.2f;
	public static float					MACHINEGUN_SHOOT_TTL = 0.1f;
	public static float					PLASMAGUN_SHOOT_TTL = 0.2f;
	public static float					FLAMETHROWER_SHOOT_TTL = 0.05f;
	public static float					BAZOOKA_SHOOT_TTL = 0.5f;
	public static float					EXOSKELETON_SHOOT_TTL = 0.2f;
	
	public static float					WAIT_GAMEOVER_TTL = 2f;
	
	public static float					DELTA_ERROR = 1f;
	public static float					DELTA_ERROR_2 = 0.1f;
	/// <summary>
	/// Update clamps the player's x to plus or minus 3.5 after both keyboard and tilt movement.
	/// </summary>
	public static float					PLAYER_LATERAL_LIMIT = 3.5f;
	public static float					PLAYER_LATERAL_LIMIT_HALF = PLAYER_LATERAL_LIMIT * 0.5f;
	
	/// <summary>
	/// state holds the life cycle; subState holds NONE, NEAR_GALLERY, ON_GALLERY or ON_CROSS.
	/// Player input is read only while subState is NONE, so any gallery or crossing sequence runs
	/// without steering or shooting input.
	/// </summary>
	public static int 					state = NONE;
	public static int					subState = NONE;
	
	/// <summary>
	/// Only DIR_UP is tested, for gallery centring and camera x tracking. Forward motion uses the
	/// transform's forward.z whatever the value.
	/// </summary>
	public static int 					DIR_UP		= 0;
	public static int 					DIR_DOWN	= 1;
	public static int 					DIR_RIGHT	= 2;
	public static int 					DIR_LEFT	= 3;
	public static int 					currentDir = DIR_UP;
	public static int					lastDir	= NONE;
	public static bool					isDirChanged = false;
	
	/// <summary>
	/// jumpState values. They are numbered apart from the subState codes below, so no value means
	/// both a jump phase and a substate.
	/// </summary>
	public static int					JUMP_RISE = 7;
	public static int					JUMP_FALL = 8;
	public static int					ON_FLOOR = 9;
	
	public static int					ON_CROSS = 10;
	
	public static Vector3 				currentCrossPos = Vector3.zero;
	public static int					ON_GALLERY = 11;
	
	public static int					NEAR_GALLERY = 12;
	
	/// <summary>
	/// Forward speed in units per second, recomputed each LIVE frame as Z_SPEED times
	/// zAccelerationFactor. That gives 30 * 0.5 = 15 normally, rising to 30 * 0.7 = 21 while
	/// invincible. lastSpeed keeps the value at the moment of death.
	/// </summary>
	public static float					currentSpeed = 0;							// DIRECTION VECTOR TRANSLATIONS
	public static float					lastSpeed = 0;
	public static float					PLAYER_BASE_Y = 0f;							
	/// <summary>
	/// Half the lane width: rightPoint and leftPoint sit at x = -3.2 and +3.2. The camera uses 0.7
	/// of it, so its x is held within plus or minus 2.24.
	/// </summary>
	public static float					LANE_HALF_WIDTH = 3.2f;							// ONLY FOR PLAYER
	public static float					LANE_HALF_WIDTH_CAMERA = LANE_HALF_WIDTH * 0.7f;// ONLY FOR CAMERA
	public static float					MAX_Y_ROT = 20f;
	public static float					X_SPEED = 15f;
	public static float					Y_SPEED = 12f;
	public static float					Z_SPEED = 30f;
	public static float					DESCENT_SPEED = 5.9f;
	/// <summary>
	/// Bounds for zAccelerationFactor, which Update ramps between them at 0.5 per second, so going
	/// from 0.5 to 0.7 takes 0.4 s.
	/// </summary>
	public static float					Z_MIN_ACC = 0.5f;							// ACCELERATION FACTOR
	public static float					Z_MAX_ACC = 0.7f;							// ACCELERATION FACTOR
	public static float					PLAYER_ROT_SPEED = 100f;
	/// <summary>
	/// Derived rotation speeds. The camera turns at 60 degrees per second, and the skate variants
	/// scale by 0.7 / 0.5 = 1.4, giving 140 for the player and 84 for the camera.
	/// </summary>
	public static float					CAMERA_ROT_SPEED = PLAYER_ROT_SPEED * 0.6f;
	public static float					PLAYER_ROT_SPEED_SKATE = PLAYER_ROT_SPEED * (Z_MAX_ACC/Z_MIN_ACC);
	public static float					CAMERA_ROT_SPEED_SKATE = PLAYER_ROT_SPEED_SKATE * 0.6f;
	public static float					CAMERA_X_SPEED = 8f;
	/// <summary>
	/// Distance the camera keeps behind the player along z in normal mode. In exoskeleton mode
	/// CAMERA_Z_FROM_EXOSKELETON (7.5) is used instead, and the camera height target becomes player
	/// y + 7 on the base level or + 6 on the upper level.
	/// </summary>
	public static float					CAMERA_DIST_FROM_PLAYER = 5f;
	public static float					CAMERA_BASE_Y_FROM_EXOSKELETON = 7f;
	public static float					CAMERA_SHIP_Y_FROM_EXOSKELETON = 6f;
	public static float					CAMERA_Z_FROM_EXOSKELETON = 7.5f;
	
	/// <summary>
	/// The right lane point has negative x because lateral input is negated: pushing the horizontal
	/// axis or tilting toward positive x moves the player toward negative x.
	/// </summary>
	public static Vector3				rightPoint = new Vector3(-LANE_HALF_WIDTH, 0, 0);						// X
	public static Vector3				centerPoint = Vector3.zero;													// ARRIVAL ANGLE IN CROSSROAD
	public static Vector3				leftPoint = new Vector3(LANE_HALF_WIDTH, 0, 0);							// X
	/// <summary>
	/// Camera clamp points; Start recomputes their z from the player's position. Update reads the x
	/// of the right and left points for the clamp, and the centre x for the life-up re-centring.
	/// </summary>
	private static Vector3				cameraCenterPoint = new Vector3(0, 0, 				 CAMERA_DIST_FROM_PLAYER);
	private static Vector3				cameraRightPoint = new Vector3(-LANE_HALF_WIDTH_CAMERA, 0, CAMERA_DIST_FROM_PLAYER);
	private static Vector3				cameraLeftPoint = new Vector3(LANE_HALF_WIDTH_CAMERA, 0, CAMERA_DIST_FROM_PLAYER);
	/// <summary>
	/// Target x for the NEAR_GALLERY slide. It is set to centerPoint (x = 0) whenever that trigger
	/// is entered.
	/// </summary>
	private Vector3						pointToReach = Vector3.zero;												// ONLY FOR CROSS
	/// <summary>
	/// jumpAcc scales Y_SPEED. It stays 1 while rising and falls at 4 per second during the
	/// descent, clamped to -2.
	/// </summary>
	private int							jumpState = ON_FLOOR;
	private float						jumpAcc = 1;
	private float						downTimer = 0;
	private float						xToReach = 0;								// ONLY FOR CROSS
	private bool						startLateralMove = true;					// ONLY FOR CROSS
	
	/// <summary>
	/// Swipe threshold in pixels: 50 at the base density. Start scales it from Screen.dpi, or sets
	/// it from the screen height when the dpi is unknown.
	/// </summary>
	public static float 				BASE_PIXEL_DELTA_ACTION = 50f;
	public static float 				BASE_DPI = 218.1045f;						// NEXUS 7 DPI
	public static float 				pixelDeltaAction = BASE_PIXEL_DELTA_ACTION;
	
	/// <summary>
	/// The player stands on minY, and a jump peaks at maxY, 1.8 above it. Galleries move both
	/// between the base pair (0, 1.8) and the upper pair (9.65, 11.45).
	/// </summary>
	public static float					PLAYER_BASE_MAX_Y = PLAYER_BASE_Y + 1.8f;
	public static float					PLAYER_SHIP_Y = 9.65f;
	public static float					PLAYER_SHIP_MAX_Y = PLAYER_SHIP_Y + 1.8f;
	public static float					minY = PLAYER_BASE_Y;
	public static float					maxY = PLAYER_BASE_MAX_Y;
	/// <summary>
	/// True while the player is on, or heading to, the base level. Each gallery entry toggles it,
	/// and it picks both the camera height in exoskeleton mode and the shadow height off galleries.
	/// </summary>
	public static bool					descentGallery = true; // DIRECTION
	public static float					CAMERA_BASE_Y = 4f;
	/// <summary>
	/// 9.65 + 4 = 13.65, the same height the follow code reaches by easing toward player y +
	/// CAMERA_BASE_Y when the player stands on the upper floor.
	/// </summary>
	public static float					CAMERA_SHIP_Y = PLAYER_SHIP_Y + CAMERA_BASE_Y;
	public static float 				zAccelerationFactor = Z_MIN_ACC;
	public static float 				cameraAcc = 1f;
	
	public static int					causeOfDeath = NONE;
	/// <summary>
	/// Starts true. It is cleared only in the DEAD branch, once a life-up has brought the camera x
	/// back to the centre point.
	/// </summary>
	public static bool					waitForCamReposition = true;

	public Transform					playerShadowTransform;
	public Transform					ragdollPrefab;
	/// <summary>
	/// Ragdoll spawned at death; OnDestroy removes it with the player.
	/// </summary>
	private Transform					ragdollTransform;

// MAGNET
	public static bool					enableMagnet = false;
	/// <summary>
	/// Seconds the magnet has run; reset when it reaches magnetTTL. magnetTTL defaults to 5 s and
	/// is overwritten from the magnet upgrade level each time the effect appears.
	/// </summary>
	public static float					magnetTimer = 0;
	private float						magnetTTL = 5f;
	public GameObject					magnetGO1;
	public GameObject					magnetGO2;
	/// <summary>
	/// Tint read from the material in Start. Update animates only its alpha, pulsing it while the
	/// magnet is active and fading it at 0.6 per second afterwards.
	/// </summary>
	private Color						colorMagnet;
	
// MEGABOMB
	public static bool					enableMegabomb = false;
	
// EXOSKELETON
	public static bool					enableExoskeleton = false;
	
// LIFEUP
	public static bool					enableLifeUp = false;
	
// PROTECTION
	public static bool					enableInvincibility = false;
	/// <summary>
	/// Invincibility lasts invincibilityTTL (1 s) of LIVE time. The shield then fades at 0.4 per
	/// second from alpha 0.6, so it stays visible about 1.5 s more, and OnTriggerEnter ignores
	/// enemies while it is visible.
	/// </summary>
	private float						invincibilityTimer = 0;
	private float						invincibilityTTL = 1f;
	private Color						colorInvincibility;

	public static bool					enableSpecialInvincibility = false;
	private float						specialInvincibilityTTL = 2f;
	
	/// <summary>
	/// One timer shared by both bonus particle systems. Each coin or star pickup resets it, and
	/// emission stops 0.5 s after the last pickup.
	/// </summary>
	private float						fxBonusParticlesTimer = 0;
	public static float					FX_BONUS_TTL = 0.5f;
	
	
// ACTIONS
	public static float					DOWN_ACTION_TTL = 0.8f;
	private bool 						startAction = false;
	/// <summary>
	/// Touch tracking state. On mobile, entering a NEAR_GALLERY trigger clears the finger id and
	/// both positions.
	/// </summary>
	private int 						currentFingerId = -1;
	private bool 						touchAction = false;
	private Vector2 					startTouchPos = Vector2.zero;
	private Vector2 					endTouchPos = Vector2.zero;
	
	/// <summary>
	/// Requests that other code can raise. Update consumes executeJumpAction on the frame it reads
	/// it, even when the player is airborne, so jumps are not buffered. executeShootAction is a
	/// held state: shooting lasts while it stays true.
	/// </summary>
	public static bool					executeJumpAction = false;
	public static bool					executeShootAction = false;
									
	private GameObject 					lastCrossGO;								// CROSS ELEMENT "TRIGGER" YO AVOID RE-ENTER
	/// <summary>
	/// Last gallery trigger entered. OnTriggerEnter ignores a second entry from the same object,
	/// and Update clears this field while in NEAR_GALLERY so a gallery can be used again.
	/// </summary>
	private GameObject					lastGalleryGO;								// ELEMENTO GALLERY "TRIGGER" TO AVOID RE-ENTER
	
	private bool firstCross = true;
	private bool endRotPlayer = false;
	private bool endRotCamera = false;
	private bool endAnimPlayer = false;
	private bool endAnimCamera = false;
	/// <summary>
	/// Set by OnTriggerExit on a gallery layer. Update ends ON_GALLERY only once this is set and
	/// both heights have reached their targets.
	/// </summary>
	private bool endGallery = false;
	
// AXIS
	public Vector3							acc;
	/// <summary>
	/// Static handle to the live player's transform, assigned at the start of Start.
	/// </summary>
	public static Transform					objectTransform;
	private Transform 						cameraTransform;
	
// GUN	
	public static bool						gunEnabled = false;				// GUN STATUS
	public static bool						machinegunEnabled = false;		// MACHINE GUN STATUS
	public static bool						flamethrowerEnabled = false;	// FLAME THROWER STATUS
	public static bool						plasmagunEnabled = false;		// PLASMA GUN STATUS
	public static bool						bazookaEnabled = false;			// BAZOOKA STATUS
	
	
// EXOSKELETON
	private bool							justEnabledExoskeleton = true;
	
	/// <summary>
	/// Exoskeleton health: it loses 3.5 every deltaDuration seconds and 20 per enemy hit. With
	/// deltaDuration 0.15, 29 drains (29 * 3.5 = 101.5) take about 4.35 s; at 0.4 they take about
	/// 11.6 s. deltaDuration is set only for levels 1 to 6. Otherwise it keeps its default of zero
	/// and the drain runs every frame.
	/// </summary>
	public static float 					exoskeletonLife = 100f; 		// 100 to kill
	private float							exoskeletonTimer = 0f;
	private float							deltaDuration;

// SHOOT
	private float							shootTimer = 0f;
	
	public GameObject						gunGO;							// HELPER FOR GUN MODEL ON PLAYER
	public GameObject						machinegunGO;					// HELPER FOR MACHINE GUN MODEL ON PLAYER
	public GameObject						flamethrowerGO;					// HELPER FOR MACHINE GUN MODEL ON PLAYER
	public GameObject						flameGO;						// HELPER FOR FLAME MODEL ON FLAMETROWER
	public BoxCollider						flameCollider;					// HELPER FOR FLAME COLLIDER ON FLAMETROWER MODEL
	public GameObject						plasmagunGO;					// HELPER FOR PLASMA GUN MODEL ON PLAYER
	public GameObject						bazookaGO;						// HELPER FOR BAZOOKA MODEL ON PLAYER
	
	public GameObject						fxGunMuzzleGO;					// PARTICLE EFFECT ON GUN SHOOT
	public GameObject						fxMachinegunMuzzleGO;			// PARTICLE EFFECT ON MACHINE GUN SHOOT
	public GameObject						fxPlasmagunMuzzleGO;			// PARTICLE EFFECT ON PLASMA GUN SHOOT
	
	/// <summary>
	/// Ammo ceilings and current counts. Start overwrites each ceiling from the weapon's upgrade
	/// level (1 to 6) and fills the count. Any other level leaves the ceiling at its previous
	/// value, which, being static, may come from an earlier run.
	/// </summary>
	public static int						maxGunShoots = 100;				// MAX ROUNDS
	public static int						currentGunShoots = 0;			// ACTUAL ROUNDS
	
	public static int						maxMachinegunShoots = 200;		// MAX ROUNDS
	public static int						currentMachinegunShoots = 0;	// ACTUAL ROUNDS
	
	public static int						maxPlasmagunShoots = 90;		// MAX ROUNDS
	public static int						currentPlasmagunShoots = 0;		// ACTUAL ROUNDS
	
	public static int						maxFlamethrowerShoots = 200;	// MAX ROUNDS
	public static int						currentFlamethrowerShoots = 0;	// ACTUAL ROUNDS
	
	public static int						maxBazookaShoots = 15;		// MAX ROUNDS
	public static int						currentBazookaShoots = 0;	// ACTUAL ROUNDS
	
	public Transform						gunShootPrefab;					// PREFAB OF GUN'S SHOOT
	public Transform						machinegunShootPrefab;			// PREFAB OF MACHINE GUN'S SHOOT
	public Transform						plasmagunShootPrefab;			// PREFAB OF PLASMA GUN'S SHOOT
	public Transform						bazookaShootPrefab;			// PREFAB OF BAZOOKA'S SHOOT
	public Transform 						exoskeletonShootPrefab;			// PREFAB OF EXOSKELETON'S SHOOT
	/// <summary>
	/// Spawn point for bazooka projectiles; the other weapons spawn at the player's position.
	/// </summary>
	public Transform						bazookaShootTransform;
	
	/// <summary>
	/// Pulsed by the flamethrower: enabled for one frame per unit of ammo, then switched off the
	/// following frame.
	/// </summary>
	public Collider							flamethrowerCollider;			// FLAMETHROWER COLLIDER TO SET ENABLE/DISABLE
	
	/// <summary>
	/// One pool per projectile type, filled in Start. Entries are reused whenever their isFree flag
	/// is set, so no projectile is instantiated during play.
	/// </summary>
	private ShootHandler[]					gunShootsPool = new ShootHandler[GUN_SHOOTS_POOL_SIZE];	// SHOOT POOL FOR GUN
	private ShootHandler[]					machinegunShootsPool = new ShootHandler[MACHINEGUN_SHOOTS_POOL_SIZE];	// SHOOT POOL FOR MACHINE GUN
	private ShootHandler[]					plasmagunShootsPool = new ShootHandler[PLASMAGUN_SHOOTS_POOL_SIZE];	// SHOOT POOL FOR PLASMA GUN
	private ShootHandler[]					bazookaShootsPool = new ShootHandler[BAZOOKA_SHOOTS_POOL_SIZE];	// SHOOT POOL FOR BAZOOKA
	private ShootHandler[]					exoskeletonShootsPool = new ShootHandler[EXOSKELETON_SHOOTS_POOL_SIZE];	// SHOOT POOL FOR EXOSKELETON FIRE
	
	/// <summary>
	/// True while the shoot input is held. It is recomputed from input only when subState is NONE,
	/// and entering NEAR_GALLERY clears it.
	/// </summary>
	private bool							isShooting = false;				// REDUNDANT FOR EXOSKELETON
	/// <summary>
	/// Shared by the three muzzle flashes, which hide 0.07 s after showing. If two are visible at
	/// once, each adds frame time to the same timer.
	/// </summary>
	private float							shootMuzzleTimer = 0f;

	public GameObject						armorGO;
	public GameObject						invincibilityGO;

	public GameObject						exoskeletonGO;					// 3D EXOSKELETON MODEL
	
	public GameObject						playerSkinnedGO;				// 3D SKINNED MODEL
	
	/// <summary>
	/// Update enables the exoskeleton collider and disables the player's when the exoskeleton model
	/// appears, and does the reverse when it goes away.
	/// </summary>
	public BoxCollider						playerBoxCollider;				// NEED TO SWITCH COLLIDER WITH EXOSKELETON
	public BoxCollider						exoskeletonBoxCollider;			// NEED TO SWITCH COLLIDER WITH EXOSKELETON
	
	public ParticleSystem					exoskeletonParticle;			// PARTICLE FOR EXOSKELETON SWAP
	
	public ParticleSystem					fxBonusParticles;				// PARTICLE FOR GALLERY BONUS
	public ParticleSystem					fxBonusParticlesExo;			// PARTICLE FOR GALLERY BONUS (EXOSKELETON)
	
	public ExplosionFXHandler				fxMegaBombHandler;				// HANDLER FOR MEGABOMB BONUS 
	private Vector3							tmpVec = Vector3.zero;			// TEMPORARY LOCAL VECTOR 
	
	/// <summary>
	/// Street plane that Update moves between y -3.5 and 6.2, depending on minY.
	/// </summary>
	private Transform						streetPlaneTransform;
	
	/***** SOUND VARS ******/
	
	public AudioSource						footstepASource;
	/// <summary>
	/// wpnASource plays the sound that runs while the flamethrower fires. footstepASource plays a
	/// footstep clip chosen by mode and environment.
	/// </summary>
	public AudioSource						wpnASource;
	
	public AudioClip						playerFootstep01AClip;
	public AudioClip						playerFootstep02AClip;
	public AudioClip						robotFootstepAClip;
	
	/// <summary>
	/// Empty hooks that a subclass can override. LoadInGameAssets runs at the end of Start, and
	/// UnloadInGameAssets runs in OnDestroy.
	/// </summary>
	public virtual void 		LoadInGameAssets () {}
	public virtual void		UnloadInGameAssets () {}
	
	/// <summary>
	/// Prepares the player: sets the swipe threshold, places the camera or the player, fills the
	/// projectile pools, resets every shared static field and applies upgrade levels. The two
	/// placement branches depend on StageHandler.playerRecreated, which this method clears after
	/// reading it.
	/// </summary>
	public virtual void 		Start () {
		objectTransform = transform;

		// Desktop builds keep the default threshold of 50 pixels.
		if ( LoopHandler.devicePlatform != LoopHandler.PLATFORM_DESKTOP ) {
			float ppi = Screen.dpi;
			// The swipe threshold grows with screen density so a gesture covers about the same
			// physical distance on every device. For example, at 436 ppi it is 50 * 436 /
			// 218.1045 ≈ 100 pixels.
			if ( ppi > 0 ) pixelDeltaAction = BASE_PIXEL_DELTA_ACTION * ppi / BASE_DPI;
			else 		   {
				// Fallback for when the screen density is unknown (Screen.dpi reports 0). Tablets
				// with a height of 2048 or more get 60 and tablets up to 1024 get 30. Phones of
				// 960 and up get 74 and smaller phones get 30. Tablets between 1025 and 2047
				// pixels keep the current value.
				if ( LoopHandler.isTablet ) {
					// IF TABLET
					if ( Screen.height > 1024f ) {
						// XXX USE Samsung Tab S
						if ( Screen.height >= 2048f ) {
							pixelDeltaAction = 60f;
						}}
					else {
						// XXX USE Nexus 7
						 pixelDeltaAction = 30f;
					}}
				else {
					// IF PHONE
					if ( Screen.height >= 960f ) {
						// XXX USE Samsung S4
						if ( Screen.height >= 960f ) {
							pixelDeltaAction = 74f;
						}}
					else {
						// XXX USE Samsung Tab3 8
						 pixelDeltaAction = 30f;
					}}
			}
		} // SCREEN DPI
		
		// Fresh start: the camera clamp points, lanes, direction and floor heights are rebuilt,
		// and the camera is moved along z to sit CAMERA_DIST_FROM_PLAYER behind the player.
		if ( !StageHandler.playerRecreated ) {
			cameraCenterPoint = new Vector3(0, 0, CAMERA_DIST_FROM_PLAYER);
			cameraRightPoint = new Vector3(-LANE_HALF_WIDTH_CAMERA, 0, CAMERA_DIST_FROM_PLAYER);
			cameraLeftPoint = new Vector3(LANE_HALF_WIDTH_CAMERA, 0, CAMERA_DIST_FROM_PLAYER);
			
			// GameObject.Find returns null if no object is named Camera, and reading .transform
			// then throws. The same holds for StreetPlane below.
			cameraTransform = GameObject.Find("Camera").transform;
			
			// For a player at z = 100 and a camera looking along +z (forward.z = 1), all three
			// camera points get z = 100 - 5 = 95.
			cameraCenterPoint.z = cameraRightPoint.z = cameraLeftPoint.z = objectTransform.position.z - cameraTransform.forward.z * CAMERA_DIST_FROM_PLAYER;
			
			Vector3 tmpPos = cameraTransform.position;
			tmpPos.z = cameraCenterPoint.z;
			cameraTransform.position = tmpPos;
			
			currentDir = DIR_UP;
			lastDir = NONE;
			
			rightPoint = new Vector3(-LANE_HALF_WIDTH, 0, 0);
			centerPoint = Vector3.zero;
			leftPoint = new Vector3(LANE_HALF_WIDTH, 0, 0);
			
			minY = PLAYER_BASE_Y;
			maxY = PLAYER_BASE_MAX_Y;
			
			descentGallery = true;
		}
		else {
			// Recreated player: instead of moving the camera, the player is placed relative to it.
			// It goes to the camera's x and z on the current minY floor, then moves
			// CAMERA_DIST_FROM_PLAYER along its own forward. minY is not reset here, so the player
			// reappears on whichever level it was on.
			cameraTransform = GameObject.Find("Camera").transform;
			
			Vector3 tmpPos = objectTransform.position;
			tmpPos.x = cameraTransform.position.x;
			objectTransform.position = tmpPos;
			
			tmpPos = objectTransform.position;
			tmpPos.y = minY;
			objectTransform.position = tmpPos;
			
			tmpPos = objectTransform.position;
			tmpPos.z = cameraTransform.position.z;
			objectTransform.position = tmpPos;
			
			objectTransform.position += objectTransform.forward * CAMERA_DIST_FROM_PLAYER;
		}
		
		streetPlaneTransform = GameObject.Find("StreetPlane").transform;
		
// GUN
		int i;
		// Each projectile is parented to the player's parent rather than the player, so it keeps
		// its own world motion after firing. If a prefab has no ShootHandler, its pool entry is
		// null and the first isFree check on it throws.
		for ( i = 0; i < GUN_SHOOTS_POOL_SIZE; i++ ) {
			Transform shootTransform = (Transform)Instantiate(gunShootPrefab, objectTransform.position, gunShootPrefab.rotation);
			shootTransform.parent = objectTransform.parent;
			gunShootsPool[i] = (ShootHandler)shootTransform.GetComponent(typeof(ShootHandler));
		}
		
		for ( i = 0; i < MACHINEGUN_SHOOTS_POOL_SIZE; i++ ) {
			Transform shootTransform = (Transform)Instantiate(machinegunShootPrefab, objectTransform.position, machinegunShootPrefab.rotation);
			shootTransform.parent = objectTransform.parent;
			machinegunShootsPool[i] = (ShootHandler)shootTransform.GetComponent(typeof(ShootHandler));
		}
		
		for ( i = 0; i < PLASMAGUN_SHOOTS_POOL_SIZE; i++ ) {
			Transform shootTransform = (Transform)Instantiate(plasmagunShootPrefab, objectTransform.position, plasmagunShootPrefab.rotation);
			shootTransform.parent = objectTransform.parent;
			plasmagunShootsPool[i] = (ShootHandler)shootTransform.GetComponent(typeof(ShootHandler));
		}
		
		for ( i = 0; i < BAZOOKA_SHOOTS_POOL_SIZE; i++ ) {
			Transform shootTransform = (Transform)Instantiate(bazookaShootPrefab, objectTransform.position, bazookaShootPrefab.rotation);
			shootTransform.parent = objectTransform.parent;
			bazookaShootsPool[i] = (ShootHandler)shootTransform.GetComponent(typeof(ShootHandler));
		}
		
		// EXOSKELETON
		for ( i = 0; i < EXOSKELETON_SHOOTS_POOL_SIZE; i++ ) {
			Transform shootTransform = (Transform)Instantiate(exoskeletonShootPrefab, objectTransform.position, exoskeletonShootPrefab.rotation);
			shootTransform.parent = objectTransform.parent;
			exoskeletonShootsPool[i] = (ShootHandler)shootTransform.GetComponent(typeof(ShootHandler));
		}
		
		// Run clips play at double speed and jump clips at 1.3. Pausing zeroes these, and Update
		// restores the same values when play resumes.
		animation["RunWithGun"].speed = 2f;
		animation["RunWithMachinegun"].speed = 2f;
		animation["RunWithFlamethrower"].speed = 2f;
		animation["RunWithPlasmagun"].speed = 2f;
		animation["RunWithBazooka"].speed = 2f;
		
		animation["JumpWithGun"].speed = 1.3f;
		animation["JumpWithMachinegun"].speed = 1.3f;
		animation["JumpWithFlamethrower"].speed = 1.3f;
		animation["JumpWithPlasmagun"].speed = 1.3f;
		animation["JumpWithBazooka"].speed = 1.3f;

		// These statics survive the previous player, so every run starts from the same values:
		// alive, no substate, minimum acceleration, no pending input and no power-ups.
		state = BORN;
		subState = NONE;
		isDirChanged = false;
		
		pointToReach = centerPoint;
		
		currentCrossPos = Vector3.zero;
		
		zAccelerationFactor = Z_MIN_ACC;
		cameraAcc = 1f;
		
		currentSpeed = 0;
		lastSpeed = 0;
		
		causeOfDeath = NONE;
		// The previous player may have raised the game over again in its last frame.
		LoopHandler.needGameOverState = false;
		
		magnetTimer = 0;
		waitForCamReposition = true;
		
		executeJumpAction = false;
		executeShootAction = false;
		
		enableMagnet = false;
		enableExoskeleton = false;
		enableMegabomb = false;
		enableLifeUp = false;
		
		// A recreated player starts invincible for the usual one second. The flag is cleared so
		// that the next Start takes the fresh path.
		if ( StageHandler.playerRecreated ) {
			// REUSED PLAYER BY BONUS COIN GENERATION (SO NEED TO TEMPORARY INVINCIBILITY)
			enableInvincibility = true;
			StageHandler.playerRecreated = false;
		}
		else
			enableInvincibility = false;
		
		gunEnabled = true;
		machinegunEnabled = false;
		plasmagunEnabled = false;
		bazookaEnabled = false;
		flamethrowerEnabled = false;
		
		// Upgrade tables: levels 1 to 6 map to ammo ceilings. For example, gun level 3 gives 70
		// rounds and bazooka level 6 gives 40. The current count is always refilled to the
		// ceiling.
		int lvl = LoopHandler.wpnGunLevel;
		if ( lvl == 1 ) 			maxGunShoots = 30;
		else if ( lvl == 2 ) 	maxGunShoots = 50;
		else if ( lvl == 3 )		maxGunShoots = 70;
		else if ( lvl == 4 )		maxGunShoots = 90;
		else if ( lvl == 5 )		maxGunShoots = 110;
		else if ( lvl == 6 )		maxGunShoots = 140;
		currentGunShoots = maxGunShoots;
		
		lvl = LoopHandler.wpnMachineGunLevel;
		if ( lvl == 1 ) 			maxMachinegunShoots = 40;
		else if ( lvl == 2 ) 	maxMachinegunShoots = 60;
		else if ( lvl == 3 )		maxMachinegunShoots = 80;
		else if ( lvl == 4 )		maxMachinegunShoots = 100;
		else if ( lvl == 5 )		maxMachinegunShoots = 120;
		else if ( lvl == 6 )		maxMachinegunShoots = 150;
		currentMachinegunShoots = maxMachinegunShoots;
		
		lvl = LoopHandler.wpnPlasmaGunLevel;
		if ( lvl == 1 ) 			maxPlasmagunShoots = 20;
		else if ( lvl == 2 ) 	maxPlasmagunShoots = 30;
		else if ( lvl == 3 )		maxPlasmagunShoots = 40;
		else if ( lvl == 4 )		maxPlasmagunShoots = 50;
		else if ( lvl == 5 )		maxPlasmagunShoots = 60;
		else if ( lvl == 6 )		maxPlasmagunShoots = 80;
		currentPlasmagunShoots = maxPlasmagunShoots;
		
		lvl = LoopHandler.wpnFlameThrowerLevel;
		if ( lvl == 1 ) 			maxFlamethrowerShoots = 50;
		else if ( lvl == 2 ) 	maxFlamethrowerShoots = 80;
		else if ( lvl == 3 )		maxFlamethrowerShoots = 110;
		else if ( lvl == 4 )		maxFlamethrowerShoots = 140;
		else if ( lvl == 5 )		maxFlamethrowerShoots = 170;
		else if ( lvl == 6 )		maxFlamethrowerShoots = 220;
		currentFlamethrowerShoots = maxFlamethrowerShoots;

		lvl = LoopHandler.wpnBazookaLevel;
		if ( lvl == 1 ) 			maxBazookaShoots = 10;
		else if ( lvl == 2 ) 	maxBazookaShoots = 15;
		else if ( lvl == 3 )		maxBazookaShoots = 20;
		else if ( lvl == 4 )		maxBazookaShoots = 25;
		else if ( lvl == 5 )		maxBazookaShoots = 30;
		else if ( lvl == 6 )		maxBazookaShoots = 40;
		currentBazookaShoots = maxBazookaShoots;
		
		// EXOSKELETON
		exoskeletonLife = 100f; 		// 100 to kill
		
		// Exoskeleton drain interval in seconds. Higher levels drain more slowly, from 0.15 s at
		// level 1 to 0.4 s at level 6.
		lvl = LoopHandler.invincibilityDurationLevel;
		if ( lvl == 1 )		deltaDuration = 0.15f;	// XXX SYNCH WITH ItemComboListHandler.INVINCIBILITY_DUR_LVL_X
		else if ( lvl == 2 )	deltaDuration = 0.2f;	// XXX SYNCH WITH ItemComboListHandler.INVINCIBILITY_DUR_LVL_X
		else if ( lvl == 3 )	deltaDuration = 0.25f;	// XXX SYNCH WITH ItemComboListHandler.INVINCIBILITY_DUR_LVL_X
		else if ( lvl == 4 )	deltaDuration = 0.3f;	// XXX SYNCH WITH ItemComboListHandler.INVINCIBILITY_DUR_LVL_X
		else if ( lvl == 5 )	deltaDuration = 0.35f;	// XXX SYNCH WITH ItemComboListHandler.INVINCIBILITY_DUR_LVL_X
		else if ( lvl == 6 )	deltaDuration = 0.4f;	// XXX SYNCH WITH ItemComboListHandler.INVINCIBILITY_DUR_LVL_X
		
		// Base tints are read once. Update animates only their alpha, so the other channels stay
		// as authored.
		colorInvincibility = invincibilityGO.renderer.material.GetColor("_TintColor");
		colorMagnet = magnetGO2.renderer.material.GetColor("_TintColor");
		
		LoadInGameAssets();
	}
	
	private Vector3 rotVec = Vector3.zero;
	
	
	/// <summary>
	/// Per-frame driver. While paused it only pauses sounds and freezes animations. Otherwise it
	/// runs the branch for the current life state, and every movement step uses a delta time capped
	/// at 1/16 s.
	/// </summary>
	public virtual void 	Update () {
		if ( !LoopHandler.gameInPause ) {
			// Pausing sets RunWithGun's speed to 0, so a value below 2 marks the first frame after
			// a pause. Sounds are resumed only if they are both stopped and muted, which is the
			// mark the pause branch leaves, so a sound stopped for other reasons is not restarted.
			if ( animation["RunWithGun"].speed < 2f ) {
				if ( LoopHandler.enableSound != 0 && wpnASource != null && wpnASource.clip != null ) {
					if ( !wpnASource.isPlaying && wpnASource.mute ) {
						wpnASource.Play();
						wpnASource.mute = false;
					}
				}
				
				if ( LoopHandler.enableSound != 0 && footstepASource != null && footstepASource.clip != null ) {
					if ( !footstepASource.isPlaying && footstepASource.mute ) {
						footstepASource.Play();
						footstepASource.mute = false;
					}
				}
				
				animation["RunWithGun"].speed = 2f;
				animation["RunWithMachinegun"].speed = 2f;
				animation["RunWithFlamethrower"].speed = 2f;
				animation["RunWithPlasmagun"].speed = 2f;
				animation["RunWithBazooka"].speed = 2f;
				
				animation["JumpWithGun"].speed = 1.3f;
				animation["JumpWithMachinegun"].speed = 1.3f;
				animation["JumpWithFlamethrower"].speed = 1.3f;
				animation["JumpWithPlasmagun"].speed = 1.3f;
				animation["JumpWithBazooka"].speed = 1.3f;
				
				exoskeletonGO.animation["Run"].speed = 1f;
				exoskeletonGO.animation["Jump"].speed = 1f;
			}
			
			float deltaTime = Time.deltaTime;
			// Cap at 0.0625 s. After a 0.2 s hitch the player moves as if 0.0625 s had passed, at
			// most 21 * 0.0625 ≈ 1.3 units forward, so a jump or slide cannot go far past its
			// limits in one step.
			if ( deltaTime > 1f/16f ) deltaTime = 1f/16f;
	
			// BORN lasts one frame. The footstep clip is picked from exoskeleton mode or the
			// environment, then the state becomes LIVE.
			if ( state == BORN ) {
				if ( LoopHandler.enableSound != 0 && footstepASource != null) {
					if ( enableExoskeleton )
						footstepASource.clip = robotFootstepAClip;
					else if ( StageHandler.actualEnv == StageHandler.CITY_STATE )
						footstepASource.clip = playerFootstep02AClip;
					else if ( StageHandler.actualEnv == StageHandler.METRO_STATE )
						footstepASource.clip = playerFootstep01AClip;
					
					if ( !footstepASource.isPlaying ) footstepASource.Play();
				}
				state = LIVE;
			}
			
			else if ( state == LIVE ) {
				// JUMP
	
	// GESTIONE TOUCH
				if ( LoopHandler.devicePlatform == LoopHandler.PLATFORM_DESKTOP && subState == NONE ) { 
					// DESKTOP JUMP
					if ( executeJumpAction || Input.GetKeyDown("up") ) {
						// Desktop reads the up arrow or the request flag. The flag is cleared
						// whether or not a jump starts, and a jump starts only from ON_FLOOR.
						executeJumpAction = false;
						
						if ( jumpState == ON_FLOOR ) {
							// Starting a jump rewinds every jump clip, human and exoskeleton, so
							// whichever one the weapon selects plays from its start. Footsteps
							// stop until the run code restarts them after landing.
							jumpState = JUMP_RISE;
							jumpAcc = 1f;
							
							animation.Rewind("JumpWithGun");
							animation.Rewind("JumpWithMachinegun");
							animation.Rewind("JumpWithFlamethrower");
							animation.Rewind("JumpWithPlasmagun");
							animation.Rewind("JumpWithBazooka");
							exoskeletonGO.animation.Rewind("Jump");
							AudioManager.PlaySoundFX(AudioManager.PLAYER_JUMP);
							if ( LoopHandler.enableSound != 0 && footstepASource != null && footstepASource.isPlaying ) footstepASource.Stop();
						}
					}


					// DESKTOP SHOOT
					if ( executeShootAction || Input.GetMouseButton(0) ) {
						// The disarmed sound plays once, on the frame the trigger is first
						// pressed, and only when the gun's own count is zero.
						if ( !isShooting && currentGunShoots == 0 ) AudioManager.PlaySoundFX(AudioManager.WPN_DISARMED);
						isShooting = true;
					}
					else
						isShooting = false;
					
					
					// DESKTOP EXOSKELETON
					if ( Input.GetMouseButton(1) && !enableExoskeleton ) {
						// The right mouse button switches the exoskeleton on. In Update it is
						// switched off only when its life runs out.
						enableExoskeleton = true;
						if ( LoopHandler.enableSound != 0 && footstepASource != null ) footstepASource.clip = robotFootstepAClip;
						AudioManager.PlaySoundFX(AudioManager.ROBOT_MODE_ENTER);
					}
					
					// DESKTOP MOVEMENT (KEYBOARD)
					objectTransform.position = new Vector3(objectTransform.position.x + -Input.GetAxis("Horizontal") * X_SPEED * deltaTime, objectTransform.position.y, objectTransform.position.z);
	
					// The horizontal axis is negated and scaled by X_SPEED. Holding right (axis 1)
					// for a 1/60 s frame moves x by -0.25, then x is clamped to plus or minus 3.5.
					if ( objectTransform.position.x > PLAYER_LATERAL_LIMIT )
						objectTransform.position = new Vector3(PLAYER_LATERAL_LIMIT, objectTransform.position.y, objectTransform.position.z);
					else if ( objectTransform.position.x < -PLAYER_LATERAL_LIMIT )
						objectTransform.position = new Vector3(-PLAYER_LATERAL_LIMIT, objectTransform.position.y, objectTransform.position.z);
				}
				else if ( subState == NONE ) { // MOBILE
					// RE-INIT INPUT
					
					if ( executeJumpAction && jumpState != ON_FLOOR ) { executeJumpAction = false; }
					else if ( executeJumpAction && jumpState == ON_FLOOR) {
						// Mobile takes jumps only from the request flag. A request made in mid-air
						// is dropped, the same as on desktop.
						executeJumpAction = false;
						jumpState = JUMP_RISE;
						jumpAcc = 1f;
							
						animation.Rewind("JumpWithGun");
						animation.Rewind("JumpWithMachinegun");
						animation.Rewind("JumpWithFlamethrower");
						animation.Rewind("JumpWithPlasmagun");
						animation.Rewind("JumpWithBazooka");
						exoskeletonGO.animation.Rewind("Jump");
						AudioManager.PlaySoundFX(AudioManager.PLAYER_JUMP);
						if ( LoopHandler.enableSound != 0 && footstepASource != null && footstepASource.isPlaying ) footstepASource.Stop();
					}

					// MOBILE SHOOT
					if ( executeShootAction ) {
						if ( !isShooting && currentGunShoots == 0 ) AudioManager.PlaySoundFX(AudioManager.WPN_DISARMED);
						isShooting = true;
					}
					else
						isShooting = false;
					
					// MOBILE MOVEMENT
					acc = FixAcceleration(Input.acceleration);
					
					// Tilt drives x the same way as the keyboard: a calibrated acc.x of 0.5 moves
					// the player 0.5 * 15 = 7.5 units per second toward negative x.
					objectTransform.position = new Vector3(objectTransform.position.x + + -acc.x * X_SPEED * deltaTime, objectTransform.position.y, objectTransform.position.z);
	
					if ( objectTransform.position.x > PLAYER_LATERAL_LIMIT )
						objectTransform.position = new Vector3(PLAYER_LATERAL_LIMIT, objectTransform.position.y, objectTransform.position.z);

					else if ( objectTransform.position.x < -PLAYER_LATERAL_LIMIT )
						objectTransform.position = new Vector3(-PLAYER_LATERAL_LIMIT, objectTransform.position.y, objectTransform.position.z);
				}
				else {
					// In every other substate a jump request is discarded, so it cannot fire once
					// the sequence ends.
					executeJumpAction = false;	// ON CROSS
				}
				
				// CALCULATE ACCELERATION FACTOR
				if ( enableInvincibility )
					zAccelerationFactor = Mathf.Clamp(zAccelerationFactor + deltaTime * 0.5f, Z_MIN_ACC, Z_MAX_ACC);
				else
					zAccelerationFactor = Mathf.Clamp(zAccelerationFactor - deltaTime * 0.5f, Z_MIN_ACC, Z_MAX_ACC);

/* FIRE AREA */
				
				// REMOVE SOUND
				if ( !flamethrowerEnabled || (flamethrowerEnabled && (!isShooting || enableExoskeleton)) ) {
					// The weapon sound stops whenever the flamethrower is not the active weapon,
					// is not firing, or the exoskeleton is on.
					if ( LoopHandler.enableSound != 0 && wpnASource != null && wpnASource.clip != null && wpnASource.isPlaying ) {
						wpnASource.Stop();
					}
				}

   
				
				// The timer grows every frame and is capped at the active weapon's interval, with
				// the exoskeleton's taking priority. After any idle spell the next shot fires at
				// once, and at most one shot is ever ready.
				shootTimer += deltaTime;
				
				if ( enableExoskeleton ) {
				    if ( shootTimer > EXOSKELETON_SHOOT_TTL )
						shootTimer = EXOSKELETON_SHOOT_TTL;
				}
				else if ( gunEnabled ) {
					if ( shootTimer > GUN_SHOOT_TTL )
						shootTimer = GUN_SHOOT_TTL;
				}
				else if ( machinegunEnabled ) {
				    if ( shootTimer > MACHINEGUN_SHOOT_TTL )
						shootTimer = MACHINEGUN_SHOOT_TTL;
				}
				else if ( plasmagunEnabled ) {
				    if ( shootTimer > PLASMAGUN_SHOOT_TTL )
						shootTimer = PLASMAGUN_SHOOT_TTL;
				}
				else if ( bazookaEnabled ) {
				    if ( shootTimer > BAZOOKA_SHOOT_TTL )
						shootTimer = BAZOOKA_SHOOT_TTL;
				}
				else if ( flamethrowerEnabled ) {
				    if ( shootTimer > FLAMETHROWER_SHOOT_TTL )
						shootTimer = FLAMETHROWER_SHOOT_TTL;
				}
				
				// Manual fire happens only outside the exoskeleton; the exoskeleton fires
				// automatically in the other branch. Each weapon fires when its ammo is positive
				// and the timer has reached its interval.
				if ( isShooting && !enableExoskeleton ) {
					int j;
				    if ( gunEnabled && currentGunShoots > 0 ) {
		    			if ( shootTimer >= GUN_SHOOT_TTL ) {	
							// SEARCH LIBERO IN GUN POOL
						    for ( j = 0; j < gunShootsPool.Length; j++ ) {
								// The first free pool slot is used. If none is free, nothing
								// fires, the ammo is kept, and the timer stays at its cap so the
								// shot is retried next frame.
								if ( gunShootsPool[j].isFree ) {
								    // EMIT A GUN SHOOT
							   		gunShootsPool[j].InitElement(objectTransform.position.x, objectTransform.position.y, objectTransform.position.z, ShootHandler.CENTRAL);
									currentGunShoots--;	// DECREASE SHOOT AMOUNT
									shootTimer = 0;
									
									// The muzzle flash shown here is hidden 0.07 s later by the
									// muzzle block below.
									fxGunMuzzleGO.SetActive(true);

									break;
								}
							}
						}
				    }
					else if ( machinegunEnabled && currentMachinegunShoots > 0) {
		    			if ( shootTimer >= MACHINEGUN_SHOOT_TTL ) {	
							// SEARCH LIBERO IN GUN POOL
						    for ( j = 0; j < machinegunShootsPool.Length; j++ ) {
								if ( machinegunShootsPool[j].isFree ) {
								    // EMIT A MACHINE GUN SHOOT
							   		machinegunShootsPool[j].InitElement(objectTransform.position.x, objectTransform.position.y, objectTransform.position.z, ShootHandler.CENTRAL);

									currentMachinegunShoots--;	// DECREASE SHOOT AMOUNT
									// An empty machine gun hands back to the gun flag. The model
									// block further down swaps the meshes in the same Update.
									if ( currentMachinegunShoots == 0 ) {
										gunEnabled = true;
										machinegunEnabled = false;
									}
									shootTimer = 0;
									
									fxMachinegunMuzzleGO.SetActive(true);
										
									break;
								}
							}
						}
				    }
					else if ( plasmagunEnabled && currentPlasmagunShoots > 0) {
		    			if ( shootTimer >= PLASMAGUN_SHOOT_TTL ) {	
							// A plasma volley fills up to three free slots in pool order: the
							// first shot goes CENTRAL, the second LEFT and the third RIGHT. With
							// only one free slot, a single central shot flies. The count drops by
							// one per volley either way, so 20 ammo gives 20 volleys of up to 60
							// projectiles.
							int libero = 0;
							// SEARCH LIBERO IN PLASMAGUN POOL
						    for ( j = 0; j < plasmagunShootsPool.Length; j++ ) {
								if ( plasmagunShootsPool[j].isFree ) {
									// EMIT A SHOOT
									if ( libero == 0 )
							   			plasmagunShootsPool[j].InitElement(objectTransform.position.x, objectTransform.position.y, objectTransform.position.z, ShootHandler.CENTRAL);
									else if ( libero == 1 )
							   			plasmagunShootsPool[j].InitElement(objectTransform.position.x, objectTransform.position.y, objectTransform.position.z, ShootHandler.LEFT);
									else if ( libero == 2 )
							   			plasmagunShootsPool[j].InitElement(objectTransform.position.x, objectTransform.position.y, objectTransform.position.z, ShootHandler.RIGHT);
									
									libero++;
									if ( libero >= 3 ) { break; }
								}
							}

							currentPlasmagunShoots--;	// DECREASE SHOOT AMOUNT
							if ( currentPlasmagunShoots == 0 ) {
								gunEnabled = true;
								plasmagunEnabled = false;
							}
							shootTimer = 0;
							
							fxPlasmagunMuzzleGO.SetActive(true);
						}
				    }
				    else if ( bazookaEnabled && currentBazookaShoots > 0) {
		    			if ( shootTimer >= BAZOOKA_SHOOT_TTL ) {	
							// SEARCH LIBERO IN GUN POOL
						    for ( j = 0; j < bazookaShootsPool.Length; j++ ) {
								if ( bazookaShootsPool[j].isFree ) {
								    // EMIT A GUN SHOOT
							   		bazookaShootsPool[j].InitElement(bazookaShootTransform.position.x, bazookaShootTransform.position.y, bazookaShootTransform.position.z, ShootHandler.CENTRAL);
									currentBazookaShoots--;	// DECREASE SHOOT AMOUNT
									if ( currentBazookaShoots == 0 ) {
										gunEnabled = true;
										bazookaEnabled = false;
									}
									shootTimer = 0;
								
									break;
								}
							}
						}
				    }
				    else if ( flamethrowerEnabled && currentFlamethrowerShoots > 0) {
						// START FLAME
						if ( StageHandler.envBossMode ) {
							// ON BOSS MODE NEAR +17 (((OLD
							flameCollider.size = new Vector3(flameCollider.size.x, flameCollider.size.y, 20f); // XXX SYNCH
							flameCollider.center = new Vector3(flameCollider.center.x, flameCollider.center.y, -10f); // SYNCH WITH ScriptedScene.cs:KZ07RunTg2.Act1:Start
						}
						else {
							// ON STAGE MODE NEAR +8
							flameCollider.size = new Vector3(flameCollider.size.x, flameCollider.size.y, 10f); // XXX SYNCH
							flameCollider.center = new Vector3(flameCollider.center.x, flameCollider.center.y, -5f); // XXX SYNCH
						}
						
						if ( !enableExoskeleton ) {
							// The flame texture scrolls at 1.8 units per second, and the mesh
							// pulses: x and y between 1 and 1.5, z between 1 and 1.8, each at its
							// own rate. The x pulse repeats every 2 * 0.5 / 1.5 ≈ 0.67 s.
							flameGO.renderer.material.mainTextureOffset = new Vector2(flameGO.renderer.material.mainTextureOffset.x - deltaTime * 1.8f, flameGO.renderer.material.mainTextureOffset.y);
							if ( flameGO.renderer.material.mainTextureOffset.x > 1f ) {
								flameGO.renderer.material.mainTextureOffset = new Vector2(flameGO.renderer.material.mainTextureOffset.x - 1f, flameGO.renderer.material.mainTextureOffset.y);
							}
							flameGO.transform.localScale = new Vector3(1 + Mathf.PingPong(Time.time * 1.5f, 0.5f), flameGO.transform.localScale.y, flameGO.transform.localScale.z);
							flameGO.transform.localScale = new Vector3(flameGO.transform.localScale.x, 1 + Mathf.PingPong(Time.time * 2f, 0.5f), flameGO.transform.localScale.z);
							flameGO.transform.localScale = new Vector3(flameGO.transform.localScale.x, flameGO.transform.localScale.y, 1 + Mathf.PingPong(Time.time * 3f, 0.8f));
	
							if ( LoopHandler.enableSound != 0 ) { if ( wpnASource != null && wpnASource.clip != null && !wpnASource.isPlaying ) wpnASource.Play(); }
						}
						
						// Damage is pulsed. On a frame where the collider is off and 0.05 s have
						// passed, the collider is switched on and one unit is spent, and the next
						// frame switches it off. At 60 fps the timer needs three frames to reach
						// 0.05, so one unit goes every 0.05 s, 20 a second, and 200 units last
						// about 10 s.
						if ( currentFlamethrowerShoots > 0 && !flamethrowerCollider.enabled ) {
							if ( shootTimer >= FLAMETHROWER_SHOOT_TTL ) {
								flamethrowerCollider.enabled = true;
								currentFlamethrowerShoots--;	// DECREASE SHOOT AMOUNT
								// The last unit hands back to the gun, as with the other weapons.
								if ( currentFlamethrowerShoots == 0 ) {
									gunEnabled = true;
									flamethrowerEnabled = false;
									
									// STOP FLAME
									if ( LoopHandler.enableSound != 0 ) { if ( wpnASource != null && wpnASource.clip != null && !wpnASource.isPlaying ) wpnASource.Stop(); }
								}
								shootTimer = 0;
							}
						}
						else if ( flamethrowerCollider.enabled )
							flamethrowerCollider.enabled = false;
						
				    }
				}
				else {
					// REMOVE FLAME SCALE
					if ( flameGO.transform.localScale.x != 0 || 
						 flameGO.transform.localScale.y != 0 || 
						 flameGO.transform.localScale.z != 0 ) {
						 
						// When not firing, the flame keeps scrolling at 1.4 per second while each
						// axis shrinks by 5 per second toward zero. From 1.5 that takes 0.3 s, and
						// the block stops once all three axes are zero.
						flameGO.renderer.material.mainTextureOffset = new Vector2(flameGO.renderer.material.mainTextureOffset.x - deltaTime * 1.4f, flameGO.renderer.material.mainTextureOffset.y);
						if ( flameGO.renderer.material.mainTextureOffset.x > 1f ) {
							flameGO.renderer.material.mainTextureOffset = new Vector2(flameGO.renderer.material.mainTextureOffset.x - 1f, flameGO.renderer.material.mainTextureOffset.y);
						}
														 
						flameGO.transform.localScale = new Vector3(Mathf.Clamp(flameGO.transform.localScale.x - 5f * deltaTime, 0f, 1.5f), flameGO.transform.localScale.y, flameGO.transform.localScale.z);
						flameGO.transform.localScale = new Vector3(flameGO.transform.localScale.x, Mathf.Clamp(flameGO.transform.localScale.y - 5f * deltaTime, 0f, 1.5f), flameGO.transform.localScale.z);
						flameGO.transform.localScale = new Vector3(flameGO.transform.localScale.x, flameGO.transform.localScale.y, Mathf.Clamp(flameGO.transform.localScale.z - 5f * deltaTime, 0f, 1.8f));
					}

					// SET COLLIDER OFF
					if ( flamethrowerCollider.enabled ) flamethrowerCollider.enabled = false;

					// EXOSKELETON MODE
					else if ( enableExoskeleton ) {
						// JUST ENABLED
						if ( justEnabledExoskeleton ) {
							// First exoskeleton frame: life refills to 100 and ten swap particles
							// burst. Any running invincibility ends at once, with the shield tint
							// set back to 0.6 alpha so the fade starts from there.
							justEnabledExoskeleton = false;
							exoskeletonTimer = 0;
							exoskeletonLife = 100f; 
							
							exoskeletonParticle.Emit(10);
							
							// RESET INVINCIBILITY DUE TO EXO COLLIDER
							invincibilityTimer = 0;
							
							colorInvincibility.a = 0.6f;
							invincibilityGO.renderer.material.SetColor("_TintColor", colorInvincibility);
							
							enableInvincibility = false;
							
							if ( LoopHandler.enableSound != 0 && footstepASource != null) footstepASource.clip = robotFootstepAClip;
							
							AudioManager.PlaySoundFX(AudioManager.ROBOT_MODE_ENTER);
						}
						
						exoskeletonTimer += deltaTime;
						// Drain steps happen only when the timer reaches deltaDuration, so the
						// rate is 3.5 per interval regardless of frame rate. The timer restarts at
						// zero, dropping any overshoot.
						if ( exoskeletonTimer >= deltaDuration ) {
							exoskeletonTimer = 0;
							exoskeletonLife -= 3.5f;
						}
    					// Running out ends exoskeleton mode, re-arms the setup for next time and
    					// grants the normal one-second invincibility. The model swap back happens
    					// below.
    					if( exoskeletonLife <= 0 ) {
							exoskeletonLife = 0;
							enableExoskeleton = false;
							justEnabledExoskeleton = true;
							exoskeletonParticle.Emit(10);

							enableInvincibility = true;
							
							if ( LoopHandler.enableSound != 0 && footstepASource != null ) {
								if ( StageHandler.actualEnv == StageHandler.CITY_STATE )
									footstepASource.clip = playerFootstep02AClip;
								else if ( StageHandler.actualEnv == StageHandler.METRO_STATE )
									footstepASource.clip = playerFootstep01AClip;

								if ( !footstepASource.isPlaying ) footstepASource.Play();
							}

						}
						
						// EXOSKELETON 'SHOOTS'
						if ( shootTimer >= EXOSKELETON_SHOOT_TTL ) {
							int libero = 0;
							// SEARCH LIBERO IN EXOSKELETON POOL
						    for ( int j = 0; j < exoskeletonShootsPool.Length; j++ ) {
								if ( exoskeletonShootsPool[j].isFree ) {
									// EMIT A SHOOT
									if ( libero == 0 )
							   			exoskeletonShootsPool[j].InitElement(objectTransform.position.x, objectTransform.position.y, objectTransform.position.z, ShootHandler.LEFT);
									else if ( libero == 1 )
							   			exoskeletonShootsPool[j].InitElement(objectTransform.position.x, objectTransform.position.y, objectTransform.position.z, ShootHandler.RIGHT);

									shootTimer = 0;
									
									libero++;
									if ( libero >= 2 ) { break; }
								}
							}
						}

					} //EXOSKELETON
					
				} // NOT SHOOTING
				
				
		        // Each muzzle flash stays on for 0.07 s of the shared timer. It then turns off and
		        // gets a random roll about x, so the next flash looks different.
		        if ( fxGunMuzzleGO.activeSelf ) {
		        	shootMuzzleTimer += deltaTime;
		        	if ( shootMuzzleTimer >= 0.07f ) { // XXX SYNCH synch with 'hard coded pre ParticleSystem duration' in ScriptedScene
						shootMuzzleTimer = 0;
						fxGunMuzzleGO.transform.Rotate(Random.Range(0f, 360f), 0f, 0f);
						fxGunMuzzleGO.SetActive(false);
					}
		        }		        
				
		        if ( fxMachinegunMuzzleGO.activeSelf ) {
		        	shootMuzzleTimer += deltaTime;
		        	if ( shootMuzzleTimer >= 0.07f ) {
						shootMuzzleTimer = 0;
						fxMachinegunMuzzleGO.transform.Rotate(Random.Range(0f, 360f), 0f, 0f);
						fxMachinegunMuzzleGO.SetActive(false);
					}
		        }
		        
		        if ( fxPlasmagunMuzzleGO.activeSelf ) {
		        	shootMuzzleTimer += deltaTime;
		        	if ( shootMuzzleTimer >= 0.07f ) { // XXX SYNCH synch with 'hard coded pre ParticleSystem duration' in ScriptedScene
						shootMuzzleTimer = 0;
						fxPlasmagunMuzzleGO.transform.Rotate(Random.Range(0f, 360f), 0f, 0f);
						fxPlasmagunMuzzleGO.SetActive(false);
					}
		        }

// MODEL WEAPON


				if ( !enableExoskeleton ) {
					// Weapon models follow their flags outside exoskeleton mode. Showing a model
					// sets the timer to that weapon's interval, so a newly picked weapon can fire
					// on the next frame.
					if ( gunEnabled && !gunGO.activeSelf ) {
						gunGO.SetActive(true);
						shootTimer = GUN_SHOOT_TTL;
					}
					else if ( !gunEnabled && gunGO.activeSelf )
						gunGO.SetActive(false);
					
					if ( machinegunEnabled && !machinegunGO.activeSelf ) {
						machinegunGO.SetActive(true);
						shootTimer = MACHINEGUN_SHOOT_TTL;
					}
					else if ( !machinegunEnabled && machinegunGO.activeSelf )
						machinegunGO.SetActive(false);
					
					if ( flamethrowerEnabled && !flamethrowerGO.activeSelf ) {
						flamethrowerGO.SetActive(true);
						shootTimer = FLAMETHROWER_SHOOT_TTL;
					}
					else if ( !flamethrowerEnabled && flamethrowerGO.activeSelf )
						flamethrowerGO.SetActive(false);
					
					if ( plasmagunEnabled && !plasmagunGO.activeSelf ) {
						plasmagunGO.SetActive(true);
						shootTimer = PLASMAGUN_SHOOT_TTL;
					}
					else if ( !plasmagunEnabled && plasmagunGO.activeSelf )
						plasmagunGO.SetActive(false);
					
					if ( bazookaEnabled && !bazookaGO.activeSelf ) {
						bazookaGO.SetActive(true);
						shootTimer = BAZOOKA_SHOOT_TTL;
					}
					else if ( !bazookaEnabled && bazookaGO.activeSelf )
						bazookaGO.SetActive(false);
				}

				// Entering exoskeleton mode: the bonus emitter stops, the robot replaces the human
				// model and the carried weapon model hides. The shadow widens to 2.2 on x and z,
				// and the robot's larger collider takes over.
				if ( enableExoskeleton && !exoskeletonGO.activeSelf ) {
					fxBonusParticles.enableEmission = false; // STOP ROUND EMITTER
					
					exoskeletonGO.SetActive(true);
					playerSkinnedGO.SetActive(false);
					
					shootTimer = EXOSKELETON_SHOOT_TTL;
					
					if ( gunEnabled ) gunGO.SetActive(false);
					else if ( machinegunEnabled ) machinegunGO.SetActive(false);
					else if ( flamethrowerEnabled ) flamethrowerGO.SetActive(false);
					else if ( plasmagunEnabled ) plasmagunGO.SetActive(false);
					else if ( bazookaEnabled ) bazookaGO.SetActive(false);
					
					// CHANGE SHADOW DIMENSION
					playerShadowTransform.localScale = new Vector3(playerShadowTransform.localScale.x, playerShadowTransform.localScale.y, 2.2f);
					playerShadowTransform.localScale = new Vector3(2.2f, playerShadowTransform.localScale.y, playerShadowTransform.localScale.z);
					
					// DISABLE NORMAL COLLIDE
					exoskeletonBoxCollider.enabled = true;
					playerBoxCollider.enabled = false;
				}
				else if ( !enableExoskeleton && exoskeletonGO.activeSelf ) {
					// Leaving exoskeleton mode reverses the swap: the human model and one weapon
					// model come back, the shadow returns to 1.2, and the player collider turns
					// on.
					fxBonusParticlesExo.enableEmission = false; // STOP ROUND EMITTER
		
					exoskeletonGO.SetActive(false);
					playerSkinnedGO.SetActive(true);
					
					if ( gunEnabled ) gunGO.SetActive(true);
					else if ( machinegunEnabled ) machinegunGO.SetActive(true);
					else if ( flamethrowerEnabled ) flamethrowerGO.SetActive(true);
					else if ( plasmagunEnabled ) plasmagunGO.SetActive(true);
					else if ( bazookaEnabled ) bazookaGO.SetActive(true);
						
					// CHANGE SHADOW DIMENSION
					playerShadowTransform.localScale = new Vector3(playerShadowTransform.localScale.x, playerShadowTransform.localScale.y, 1.2f);
					playerShadowTransform.localScale = new Vector3(1.2f, playerShadowTransform.localScale.y, playerShadowTransform.localScale.z);

					// ENABLE NPRMAL COLLIDE
					exoskeletonBoxCollider.enabled = false;
					playerBoxCollider.enabled = true;
				}
				
				
				// The armour model mirrors enableLifeUp.
				if ( enableLifeUp && !armorGO.activeSelf ) armorGO.SetActive(true);
				else if ( !enableLifeUp && armorGO.activeSelf ) armorGO.SetActive(false);


				
				// MANAGE MIN HEIGHT FOR PLAYER PLACE POSITION BETWEEN PLANES
				if ( minY <= PLAYER_BASE_Y ) {
					streetPlaneTransform.position = new Vector3(streetPlaneTransform.position.x, -3.5f, streetPlaneTransform.position.z);
				}
				else if ( minY <= PLAYER_SHIP_Y ) {
					streetPlaneTransform.position = new Vector3(streetPlaneTransform.position.x, 6.2f, streetPlaneTransform.position.z);
				}

				if ( subState == NEAR_GALLERY ) {
					if ( lastGalleryGO != null ) lastGalleryGO = null; // ALLOW RE ACCESS TO GALLERY IF DIE

					// Approaching a gallery, x slides toward pointToReach (the centre) at 15 units
					// per second and snaps on arrival; from x = 3.5 that takes about 0.23 s. Input
					// is ignored meanwhile because subState is not NONE.
					if ( currentDir == DIR_UP ) {
						if ( objectTransform.position.x > pointToReach.x ) {
							objectTransform.position = new Vector3(objectTransform.position.x - X_SPEED * deltaTime, objectTransform.position.y, objectTransform.position.z);
							if ( objectTransform.position.x <= pointToReach.x )
								objectTransform.position = new Vector3(pointToReach.x, objectTransform.position.y, objectTransform.position.z);
						}
						else if ( objectTransform.position.x < pointToReach.x ) {
							objectTransform.position = new Vector3(objectTransform.position.x + X_SPEED * deltaTime, objectTransform.position.y, objectTransform.position.z);
							if ( objectTransform.position.x >= pointToReach.x )
								objectTransform.position = new Vector3(pointToReach.x, objectTransform.position.y, objectTransform.position.z);
						}
					}
					
				}
				else if ( subState == ON_GALLERY ) {
					// On a gallery, minY and maxY move at 5.9 units per second, or 7.67 when
					// invincible, clamped between the base and upper values. At normal speed,
					// covering the 9.65 height difference takes about 1.64 s.
					float deltaSpeed = DESCENT_SPEED * deltaTime;
					if ( enableInvincibility ) deltaSpeed *= 1.3f;
					
					if ( descentGallery ) {
						if ( minY > PLAYER_BASE_Y ) {
							minY -= deltaSpeed;
							minY = Mathf.Clamp(minY, PLAYER_BASE_Y, PLAYER_SHIP_Y);
						}
						
						if ( maxY > PLAYER_BASE_MAX_Y ) {
							maxY -= deltaSpeed;
							maxY = Mathf.Clamp(maxY, PLAYER_BASE_MAX_Y, PLAYER_SHIP_MAX_Y);
						}

						// The substate returns to NONE only when both heights have arrived and
						// OnTriggerExit has reported leaving the gallery. endGallery is then
						// cleared for the next gallery.
						if ( minY <= PLAYER_BASE_Y && maxY <= PLAYER_BASE_MAX_Y && endGallery ) {
							subState = NONE;
							endGallery = false;
						}
					}
					else {
						if ( minY < PLAYER_SHIP_Y ) {
							minY += deltaSpeed;
							minY = Mathf.Clamp(minY, PLAYER_BASE_Y, PLAYER_SHIP_Y);
						}
						if ( maxY < PLAYER_SHIP_MAX_Y ) {
							maxY += deltaSpeed;
							maxY = Mathf.Clamp(maxY, PLAYER_BASE_MAX_Y, PLAYER_SHIP_MAX_Y);
						}
						if ( minY >= PLAYER_SHIP_Y && maxY >= PLAYER_SHIP_MAX_Y && endGallery ) {
							subState = NONE;
							endGallery = false;
						}
					}
				}
				
				
				if ( !enableExoskeleton ) {
					// Human-model jump physics and animation. The exoskeleton block below repeats
					// the same physics with its own clips, and only one of the two blocks runs per
					// frame.
					if ( jumpState == ON_FLOOR ) {
						// On the floor, the run clip for the active weapon cross-fades in if it is
						// not playing, and footsteps restart if a jump stopped them.
						if ( gunEnabled ) {
							if ( !animation.IsPlaying("RunWithGun") ) {
								animation.CrossFade("RunWithGun", 0.1f);
								if ( LoopHandler.enableSound != 0 ) { if ( footstepASource != null && !footstepASource.isPlaying ) footstepASource.Play(); }
							}
						}
						else if ( machinegunEnabled ) {
							if ( !animation.IsPlaying("RunWithMachinegun") ) {
								animation.CrossFade("RunWithMachinegun", 0.1f);
								if ( LoopHandler.enableSound != 0 ) { if ( footstepASource != null && !footstepASource.isPlaying ) footstepASource.Play(); }
							}
						}
						else if ( flamethrowerEnabled ) {
							if ( !animation.IsPlaying("RunWithFlamethrower") ) {
								animation.CrossFade("RunWithFlamethrower", 0.1f);
								if ( LoopHandler.enableSound != 0 ) { if ( footstepASource != null && !footstepASource.isPlaying ) footstepASource.Play(); }
							}
						}
						else if ( plasmagunEnabled ) {
							if ( !animation.IsPlaying("RunWithPlasmagun") ) {
								animation.CrossFade("RunWithPlasmagun", 0.1f);
								if ( LoopHandler.enableSound != 0 ) { if ( footstepASource != null && !footstepASource.isPlaying ) footstepASource.Play(); }
							}
						}
						else if ( bazookaEnabled ) {
							if ( !animation.IsPlaying("RunWithBazooka") ) {
								animation.CrossFade("RunWithBazooka", 0.1f);
								if ( LoopHandler.enableSound != 0 ) { if ( footstepASource != null && !footstepASource.isPlaying ) footstepASource.Play(); }
							}
						}
					}
					else if ( jumpState == JUMP_RISE ) {
				    	// Rising moves up at Y_SPEED * jumpAcc = 12 units per second, since
				    	// jumpAcc stays 1. From the base floor the apex of 1.8 is reached in 0.15
				    	// s, and the fall starts.
				    	objectTransform.position = new Vector3(objectTransform.position.x, objectTransform.position.y + Y_SPEED * jumpAcc * deltaTime, objectTransform.position.z);
						
						if ( gunEnabled ) {
							animation.CrossFade("JumpWithGun", 0.3f);
							// While rising, each jump clip is held at a fixed normalised time
							// (0.46 for the gun, 0.146 for the rest), so the pose freezes until
							// the fall releases it.
							if ( animation["JumpWithGun"].normalizedTime > 0.46f ) animation["JumpWithGun"].normalizedTime = 0.46f;
						}
						else if ( machinegunEnabled ) {
							animation.CrossFade("JumpWithMachinegun", 0.3f);
							if ( animation["JumpWithMachinegun"].normalizedTime > 0.146f ) animation["JumpWithMachinegun"].normalizedTime = 0.146f;
						}
						else if ( flamethrowerEnabled ) {
							animation.CrossFade("JumpWithFlamethrower", 0.3f);
							if ( animation["JumpWithFlamethrower"].normalizedTime > 0.146f ) animation["JumpWithFlamethrower"].normalizedTime = 0.146f;
						}
						else if ( plasmagunEnabled ) {
							animation.CrossFade("JumpWithPlasmagun", 0.3f);
							if ( animation["JumpWithPlasmagun"].normalizedTime > 0.146f ) animation["JumpWithPlasmagun"].normalizedTime = 0.146f;
						}
						else if ( bazookaEnabled ) {
							animation.CrossFade("JumpWithBazooka", 0.3f);
							if ( animation["JumpWithBazooka"].normalizedTime > 0.146f ) animation["JumpWithBazooka"].normalizedTime = 0.146f;
						}
						
						if ( objectTransform.position.y >= maxY ) {
							objectTransform.position = new Vector3(objectTransform.position.x, maxY, objectTransform.position.z);
							jumpState = JUMP_FALL;
						}
						
				    }
				    else if ( jumpState == JUMP_FALL ) {
						// Falling, jumpAcc drops by 4 per second to no less than -2, so velocity
						// goes from +12 to -24 units per second. From maxY 1.8 the player still
						// climbs 1.5 units in 0.25 s to y 3.3, then lands about 0.37 s later, for
						// roughly 0.77 s of airtime. Height is capped at maxY + 3.
						jumpAcc = Mathf.Clamp(jumpAcc - 4 * deltaTime, -2f, 1f);
				    	objectTransform.position = new Vector3(objectTransform.position.x, objectTransform.position.y + Y_SPEED * jumpAcc * deltaTime, objectTransform.position.z);
						if ( objectTransform.position.y > maxY + 3f ) // X 3 TO AVOID FIRST RUN LOOP
							objectTransform.position = new Vector3(objectTransform.position.x, maxY + 3f, objectTransform.position.z);
						
						if ( gunEnabled ) {
							// The clip hold is kept only while the player is still moving upward.
							// Once jumpAcc turns negative, the clip plays on toward landing.
							if ( jumpAcc > 0 && animation["JumpWithGun"].normalizedTime > 0.46f ) animation["JumpWithGun"].normalizedTime = 0.46f;
						}
						else if ( machinegunEnabled ) {
							if ( jumpAcc > 0 && animation["JumpWithMachinegun"].normalizedTime > 0.146f ) animation["JumpWithMachinegun"].normalizedTime = 0.146f;
						}
						else if ( flamethrowerEnabled ) {
							if ( jumpAcc > 0 && animation["JumpWithFlamethrower"].normalizedTime > 0.146f ) animation["JumpWithFlamethrower"].normalizedTime = 0.146f;
						}
						else if ( plasmagunEnabled ) {
							if ( jumpAcc > 0 && animation["JumpWithPlasmagun"].normalizedTime > 0.146f ) animation["JumpWithPlasmagun"].normalizedTime = 0.146f;
						}
						else if ( bazookaEnabled  ) {
							if ( jumpAcc > 0 && animation["JumpWithBazooka"].normalizedTime > 0.146f ) animation["JumpWithBazooka"].normalizedTime = 0.146f;
						}
						
						// Landing snaps y to the floor and resets jumpAcc for the next jump.
						if ( objectTransform.position.y <= minY ) {
							objectTransform.position = new Vector3(objectTransform.position.x, minY, objectTransform.position.z);
							jumpState = ON_FLOOR;
							jumpAcc = 1;
						}
				    }
				}
	
				// EXOSKELETON
				if ( enableExoskeleton ) {
					// The robot uses the same rise and fall physics. It holds its Jump clip at 0.5
					// while rising and at most 1 while falling.
					if ( jumpState == ON_FLOOR ) {
						if ( !exoskeletonGO.animation.IsPlaying("Run") )
							{
								exoskeletonGO.animation.CrossFade("Run", 0.1f);
								if ( LoopHandler.enableSound != 0 ) if ( footstepASource != null && !footstepASource.isPlaying ) footstepASource.Play();
							}
					}
					else if ( jumpState == JUMP_RISE ) {
				    	objectTransform.position = new Vector3(objectTransform.position.x, objectTransform.position.y + Y_SPEED * jumpAcc * deltaTime, objectTransform.position.z);
						
						exoskeletonGO.animation.CrossFade("Jump", 0.5f);
						if ( exoskeletonGO.animation["Jump"].normalizedTime > 0.5f )
							exoskeletonGO.animation["Jump"].normalizedTime = 0.5f;
						
						if ( objectTransform.position.y >= maxY ) {
							objectTransform.position = new Vector3(objectTransform.position.x, maxY, objectTransform.position.z);
							jumpState = JUMP_FALL;
						}
				    }
				    else if ( jumpState == JUMP_FALL ) {
						jumpAcc = Mathf.Clamp(jumpAcc - 4 * deltaTime, -2f, 1f);
				    	objectTransform.position = new Vector3(objectTransform.position.x, objectTransform.position.y + Y_SPEED * jumpAcc * deltaTime, objectTransform.position.z);
						if ( objectTransform.position.y > maxY + 3f ) // X 3 TO AVOID FIRST RUN LOOP
							objectTransform.position = new Vector3(objectTransform.position.x, maxY + 3f, objectTransform.position.z);
						
						if ( jumpAcc > 0 && exoskeletonGO.animation["Jump"].normalizedTime > 0.5f )
							exoskeletonGO.animation["Jump"].normalizedTime = 0.5f;
						else if ( exoskeletonGO.animation["Jump"].normalizedTime > 1f )
							exoskeletonGO.animation["Jump"].normalizedTime = 1f;
						
						if ( objectTransform.position.y <= minY ) {
							objectTransform.position = new Vector3(objectTransform.position.x, minY, objectTransform.position.z);
							jumpState = ON_FLOOR;
							jumpAcc = 1;
						}
				    }
				}// EXOSKELETON
				
				// On a gallery, a grounded player follows minY as it moves, so walking up or down
				// the gallery needs no jump.
				if ( subState == ON_GALLERY && jumpState == ON_FLOOR ) { objectTransform.position = new Vector3(objectTransform.position.x, minY, objectTransform.position.z); }
				
				// Megabomb is a one-frame request: the explosion effect is shown at the player's z
				// minus 16, at floor height, and the flag is cleared.
				if ( enableMegabomb ) {
					enableMegabomb = false;
					
					(fxMegaBombHandler.gameObject).SetActive(true);															// SET VISIBLE
					(fxMegaBombHandler.gameObject).transform.position = new Vector3((fxMegaBombHandler.gameObject).transform.position.x, (fxMegaBombHandler.gameObject).transform.position.y, objectTransform.position.z - 16);	// SET ZDIST
					(fxMegaBombHandler.gameObject).transform.position = new Vector3((fxMegaBombHandler.gameObject).transform.position.x, minY, (fxMegaBombHandler.gameObject).transform.position.z); 	// SET YDIST
					AudioManager.PlaySoundFX(AudioManager.BOX_EXPLOSION);
				}
	
				Transform magnetGO1Transform = null;
				// Magnet activation reads the duration level once, when the effect object first
				// appears. Level 1 gives 6 s, and each further level adds 2 s, up to 16 s.
				if ( enableMagnet ) {
					magnetGO1Transform = magnetGO1.transform;
					
					if ( !magnetGO1.activeSelf ) {
						magnetGO1.SetActive(true);
				 		
						int lvl = LoopHandler.magnetDurationLevel;
						if ( lvl == 1 ) 			magnetTTL = 6f;
						else if ( lvl == 2 )		magnetTTL = 8f;
						else if ( lvl == 3 )		magnetTTL = 10f;
						else if ( lvl == 4 )		magnetTTL = 12f;
						else if ( lvl == 5 )		magnetTTL = 14f;
						else if ( lvl == 6 )		magnetTTL = 16f;
					}
					
					// The ring turns 400 degrees per second. The halo scale pulses between 1 and
					// 1.5 (2 and 2.5 on the robot), and its alpha pulses between 0.1 and 0.4.
					magnetGO1Transform.Rotate(0, 400 * deltaTime, 0);
					float rndScale = 0f;
					if ( enableExoskeleton )	rndScale = 2f + Mathf.PingPong(Time.time * 1.7f, 0.5f);
					else						rndScale = 1f + Mathf.PingPong(Time.time * 1.7f, 0.5f);
					magnetGO2.transform.localScale = new Vector3(magnetGO2.transform.localScale.x, magnetGO2.transform.localScale.y, rndScale);
					magnetGO2.transform.localScale = new Vector3(magnetGO2.transform.localScale.x, rndScale, magnetGO2.transform.localScale.z);
					magnetGO2.transform.localScale = new Vector3(rndScale, magnetGO2.transform.localScale.y, magnetGO2.transform.localScale.z);
					
					colorMagnet.a = 0.1f + Mathf.PingPong(Time.time * 1.5f, 0.3f);
					magnetGO2.renderer.material.SetColor("_TintColor", colorMagnet);
					
					magnetTimer += deltaTime;
					// When time is up the flag clears, and the else branch fades the halo at 0.6
					// alpha per second, hiding it at zero. From 0.4 that takes about 0.67 s.
					if ( magnetTimer >= magnetTTL ) {
						magnetTimer = 0;
						enableMagnet = false;
					}
				}
				else if ( magnetGO1.activeSelf ) {
					magnetGO1Transform = magnetGO1.transform;
					magnetGO1Transform.Rotate(0, 400 * deltaTime, 0);
					colorMagnet.a -= deltaTime * 0.6f;
					magnetGO2.renderer.material.SetColor("_TintColor", colorMagnet);
					if ( colorMagnet.a <= 0 ) {
						colorMagnet.a = 0;
						magnetGO1.SetActive(false);
					}
				}
				
				// ENABLE INVINCIBILITY
				if ( enableInvincibility ) {
					if ( !invincibilityGO.activeSelf ) {
						AudioManager.PlaySoundFX(AudioManager.PLAYER_INVINCIBILITY);
						invincibilityGO.SetActive(true);
					}
					colorInvincibility.a = 0.1f + Mathf.PingPong(Time.time * 2f, 0.5f);
					invincibilityGO.renderer.material.SetColor("_TintColor", colorInvincibility);
					
					invincibilityGO.renderer.material.mainTextureOffset = new Vector2(invincibilityGO.renderer.material.mainTextureOffset.x, invincibilityGO.renderer.material.mainTextureOffset.y + deltaTime * 3f);
					if ( invincibilityGO.renderer.material.mainTextureOffset.y > 1.0f ) {
						invincibilityGO.renderer.material.mainTextureOffset = new Vector2(invincibilityGO.renderer.material.mainTextureOffset.x, invincibilityGO.renderer.material.mainTextureOffset.y - 1.0f);
					}
					
					invincibilityTimer += deltaTime;
					if ( invincibilityTimer >= invincibilityTTL ) {
						invincibilityTimer = 0;
						
						colorInvincibility.a = 0.6f;
						invincibilityGO.renderer.material.SetColor("_TintColor", colorInvincibility);
						
						enableInvincibility = false;
					}
				}
				else if ( invincibilityGO.activeSelf ) {
					colorInvincibility.a -= deltaTime * 0.4f;
					invincibilityGO.renderer.material.SetColor("_TintColor", colorInvincibility);
					if ( colorInvincibility.a <= 0 ) {
						colorInvincibility.a = 0;
						invincibilityGO.SetActive(false);
					}
		
					invincibilityGO.renderer.material.mainTextureOffset = new Vector2(invincibilityGO.renderer.material.mainTextureOffset.x, invincibilityGO.renderer.material.mainTextureOffset.y + deltaTime * 3f);
					if ( invincibilityGO.renderer.material.mainTextureOffset.y > 1.0f ) {
						invincibilityGO.renderer.material.mainTextureOffset = new Vector2(invincibilityGO.renderer.material.mainTextureOffset.x, invincibilityGO.renderer.material.mainTextureOffset.y - 1.0f);
					}
				}
				
				// STOP INCREASE DISTANCE ON CROSSES
				if ( subState != ON_CROSS ) {
					currentSpeed = Z_SPEED * zAccelerationFactor;
					
					if ( currentDir == DIR_UP || currentDir == DIR_DOWN ) {
						// Camera height eases at 3 units per second, or 6 on a gallery, and snaps
						// to its target when within one step of it.
						float cameraAdjAcc = 0f;
						float cameraYDist = 0f;
						if ( subState == ON_GALLERY ) cameraAdjAcc = 6f * deltaTime;
						else 						  cameraAdjAcc = 3f * deltaTime;
						
						if ( !enableExoskeleton ) {
							// Normal camera: if the gap along z exceeds 5, the camera moves at 1.2
							// times the player's speed to catch up; otherwise it locks exactly 5
							// behind. At 15 units per second a 6-unit gap closes at 3 units per
							// second, so in about 0.33 s.
							cameraYDist = Mathf.Abs(objectTransform.position.z - cameraTransform.position.z);

							objectTransform.position = new Vector3(objectTransform.position.x, objectTransform.position.y, objectTransform.position.z + objectTransform.forward.z * currentSpeed * deltaTime);

							if ( cameraYDist > CAMERA_DIST_FROM_PLAYER ) {
								cameraTransform.position = new Vector3(cameraTransform.position.x, cameraTransform.position.y, cameraTransform.position.z + objectTransform.forward.z * currentSpeed * 1.2f * deltaTime);
							}
							else {
								cameraTransform.position = new Vector3(cameraTransform.position.x, cameraTransform.position.y, objectTransform.position.z - objectTransform.forward.z * CAMERA_DIST_FROM_PLAYER);
							}
							
							// FREE CAM
							if ( cameraTransform.position.y < objectTransform.position.y + CAMERA_BASE_Y - cameraAdjAcc ) {
								cameraTransform.position = new Vector3(cameraTransform.position.x, cameraTransform.position.y + cameraAdjAcc, cameraTransform.position.z);
							}
							else if ( cameraTransform.position.y > objectTransform.position.y + CAMERA_BASE_Y + cameraAdjAcc ) {
								cameraTransform.position = new Vector3(cameraTransform.position.x, cameraTransform.position.y - cameraAdjAcc, cameraTransform.position.z);
							}
							else {
								cameraTransform.position = new Vector3(cameraTransform.position.x, objectTransform.position.y + CAMERA_BASE_Y, cameraTransform.position.z);
							}
						}
						else if ( enableExoskeleton ) {
							cameraYDist = Mathf.Abs(objectTransform.position.z - cameraTransform.position.z);

							objectTransform.position = new Vector3(objectTransform.position.x, objectTransform.position.y, objectTransform.position.z + objectTransform.forward.z * currentSpeed * deltaTime);

							// Robot camera: it moves only when it is 7.5 or more behind, and then
							// it is set exactly 7.5 behind. Closer gaps leave it in place.
							if ( cameraYDist >= CAMERA_Z_FROM_EXOSKELETON ) {
								cameraTransform.position = new Vector3(cameraTransform.position.x, cameraTransform.position.y, objectTransform.position.z - objectTransform.forward.z * CAMERA_Z_FROM_EXOSKELETON);
							}
							
							// FREE CAM // XXX
							if ( descentGallery ) {
								// The robot camera's height target is player y + 7 on the base
								// level and + 6 on the upper level.
								if ( cameraTransform.position.y < objectTransform.position.y + CAMERA_BASE_Y_FROM_EXOSKELETON - cameraAdjAcc ) {
									cameraTransform.position = new Vector3(cameraTransform.position.x, cameraTransform.position.y + cameraAdjAcc, cameraTransform.position.z);
								}
								else if ( cameraTransform.position.y > objectTransform.position.y + CAMERA_BASE_Y_FROM_EXOSKELETON + cameraAdjAcc ) {
									cameraTransform.position = new Vector3(cameraTransform.position.x, cameraTransform.position.y - cameraAdjAcc, cameraTransform.position.z);
								}
								else {
									cameraTransform.position = new Vector3(cameraTransform.position.x, objectTransform.position.y + CAMERA_BASE_Y_FROM_EXOSKELETON, cameraTransform.position.z);
								}
							}
							else if ( !descentGallery ) {
								if ( cameraTransform.position.y < objectTransform.position.y + CAMERA_SHIP_Y_FROM_EXOSKELETON - cameraAdjAcc ) {
									cameraTransform.position = new Vector3(cameraTransform.position.x, cameraTransform.position.y + cameraAdjAcc, cameraTransform.position.z);
								}
								else if ( cameraTransform.position.y > objectTransform.position.y + CAMERA_SHIP_Y_FROM_EXOSKELETON + cameraAdjAcc ) {
									cameraTransform.position = new Vector3(cameraTransform.position.x, cameraTransform.position.y - cameraAdjAcc, cameraTransform.position.z);
								}
								else {
									cameraTransform.position = new Vector3(cameraTransform.position.x, objectTransform.position.y + CAMERA_SHIP_Y_FROM_EXOSKELETON, cameraTransform.position.z);
								}
							}
							
						}// EXOSKELETON
					}
					
					// ONLY CENTER & RIGHT DIRECTION
					if ( currentDir == DIR_UP ) {
						// Facing up, the camera x follows the player but is clamped to plus or
						// minus 2.24. A player at x = 3.5 leaves the camera at 2.24.
						cameraTransform.position = new Vector3(objectTransform.position.x, cameraTransform.position.y, cameraTransform.position.z);
						if ( cameraTransform.position.x <= cameraRightPoint.x ) {
							cameraTransform.position = new Vector3(cameraRightPoint.x, cameraTransform.position.y, cameraTransform.position.z);
						}
						else if ( cameraTransform.position.x > cameraLeftPoint.x ) {
							cameraTransform.position = new Vector3(cameraLeftPoint.x, cameraTransform.position.y, cameraTransform.position.z);
						}
					}
				}


				// FIRE
				if ( fxBonusParticles.enableEmission ) {
					// Both emitters add to the same timer, so while either is on, it turns off 0.5
					// s after the last pickup.
					fxBonusParticlesTimer += deltaTime;
					if ( fxBonusParticlesTimer >= FX_BONUS_TTL ) fxBonusParticles.enableEmission = false;
				}

				if ( fxBonusParticlesExo.enableEmission ) {
					fxBonusParticlesTimer += deltaTime;
					if ( fxBonusParticlesTimer >= FX_BONUS_TTL ) fxBonusParticlesExo.enableEmission = false;
				}
				
				// PLAYER SHADOW RESET
				if ( subState != ON_GALLERY ) {
					// Off galleries, the shadow sits 0.05 above the current level's floor, chosen
					// by descentGallery. On a gallery it follows the player's y.
					if ( descentGallery )	playerShadowTransform.position = new Vector3(playerShadowTransform.position.x, PLAYER_BASE_Y + 0.05f, playerShadowTransform.position.z);
					else					playerShadowTransform.position = new Vector3(playerShadowTransform.position.x, PLAYER_SHIP_Y + 0.05f, playerShadowTransform.position.z);
				}
				else if ( subState == ON_GALLERY ) {
					// FIX SHADOW ON GALLERIES
					playerShadowTransform.position = new Vector3(playerShadowTransform.position.x, objectTransform.position.y + 0.05f, playerShadowTransform.position.z);
				}
	            
			} // state==LIVE
			
			else if ( state == DEAD ) {
				// FIRE MUZZLE
		        if ( fxGunMuzzleGO.activeSelf ) {
		        	// Dead: an unfinished muzzle flash, shield or magnet halo is allowed to
		        	// finish. Only the first visible muzzle flash advances each frame.
		        	shootMuzzleTimer += deltaTime;
		        	if ( shootMuzzleTimer >= 0.07f ) { // XXX SYNCH synch with 'hard coded pre ParticleSystem duration' in ScriptedScene
						shootMuzzleTimer = 0;
						fxGunMuzzleGO.transform.Rotate(Random.Range(0f, 360f), 0f, 0f);
						fxGunMuzzleGO.SetActive(false);
					}
		        }
		        else if ( fxMachinegunMuzzleGO.activeSelf ) {
		        	shootMuzzleTimer += deltaTime;
		        	if ( shootMuzzleTimer >= 0.07f ) {
						shootMuzzleTimer = 0;
						fxMachinegunMuzzleGO.transform.Rotate(Random.Range(0f, 360f), 0f, 0f);
						fxMachinegunMuzzleGO.SetActive(false);
					}
		        }
		        else if ( fxPlasmagunMuzzleGO.activeSelf ) {
		        	shootMuzzleTimer += deltaTime;
		        	if ( shootMuzzleTimer >= 0.07f ) { // XXX SYNCH synch with 'hard coded pre ParticleSystem duration' in ScriptedScene
						shootMuzzleTimer = 0;
						fxPlasmagunMuzzleGO.transform.Rotate(Random.Range(0f, 360f), 0f, 0f);
						fxPlasmagunMuzzleGO.SetActive(false);
					}
		        }
		        
		        // INVINCIBILITY
				if ( invincibilityGO.activeSelf ) {
					// After death the shield fades at 0.5 per second, faster than the 0.4 used
					// while alive.
					colorInvincibility.a -= deltaTime * 0.5f;
					invincibilityGO.renderer.material.SetColor("_TintColor", colorInvincibility);
					if ( colorInvincibility.a <= 0 ) {
						colorInvincibility.a = 0;
						invincibilityGO.SetActive(false);
					}
		
					invincibilityGO.renderer.material.mainTextureOffset = new Vector2(invincibilityGO.renderer.material.mainTextureOffset.x, invincibilityGO.renderer.material.mainTextureOffset.y + deltaTime * 3f);
					if ( invincibilityGO.renderer.material.mainTextureOffset.y > 1.0f ) {
						invincibilityGO.renderer.material.mainTextureOffset = new Vector2(invincibilityGO.renderer.material.mainTextureOffset.x, invincibilityGO.renderer.material.mainTextureOffset.y - 1.0f);
					}
				}
		        
		        // MAGNET
				if ( magnetGO1.activeSelf ) {
					// The magnet halo moves to the player's x and z and spins about its z axis
					// while it fades at 0.6 per second.
					magnetGO1.transform.position = new Vector3(objectTransform.position.x, magnetGO1.transform.position.y, magnetGO1.transform.position.z);
					magnetGO1.transform.position = new Vector3(magnetGO1.transform.position.x, magnetGO1.transform.position.y, objectTransform.position.z);
					magnetGO1.transform.Rotate(0, 0, 400 * deltaTime);
					colorMagnet.a -= deltaTime * 0.6f;
					magnetGO2.renderer.material.SetColor("_TintColor", colorMagnet);
					if ( colorMagnet.a <= 0 ) {
						colorMagnet.a = 0;
						magnetGO1.SetActive(false);
					}
				}
				
				// FIRE
				if ( fxBonusParticles.enableEmission ) fxBonusParticles.enableEmission = false;
				// Bonus emitters stop at once on death.
				if ( fxBonusParticlesExo.enableEmission ) fxBonusParticlesExo.enableEmission = false;
		        
		        // LIFE UP
		        if ( enableLifeUp ) {
					// With a spare life, the camera slides back toward the centre point at 8 units
					// per second, scaled by the camera's right.x. waitForCamReposition clears once
					// the camera x reaches or passes the centre. Without a spare life, the game
					// over request goes out only after the shield and magnet effects have faded.
					if ( currentDir == DIR_UP ) {
						if ( cameraTransform.position.x > cameraCenterPoint.x ) {
							cameraTransform.position = new Vector3(cameraTransform.position.x + cameraTransform.right.x * CAMERA_X_SPEED * deltaTime, cameraTransform.position.y, cameraTransform.position.z);
							if ( cameraTransform.position.x <= cameraCenterPoint.x ) {
								waitForCamReposition = false;
								cameraTransform.position = new Vector3(cameraCenterPoint.x, cameraTransform.position.y, cameraTransform.position.z);
							}
						}
						else if ( cameraTransform.position.x < cameraCenterPoint.x ) {
							cameraTransform.position = new Vector3(cameraTransform.position.x - cameraTransform.right.x * CAMERA_X_SPEED * deltaTime, cameraTransform.position.y, cameraTransform.position.z);
							if ( cameraTransform.position.x >= cameraCenterPoint.x ) {
								waitForCamReposition = false;
								cameraTransform.position = new Vector3(cameraCenterPoint.x, cameraTransform.position.y, cameraTransform.position.z);
							}
						}
						else
							waitForCamReposition = false;
					}
		        }
		        else if ( !invincibilityGO.activeSelf && !magnetGO1.activeSelf ) LoopHandler.needGameOverState = true;
		        
		        // SOUND ATTENUATION
		        // REMOVE SOUND
				if ( LoopHandler.enableSound != 0 && wpnASource != null && wpnASource.isPlaying ) {
					// Sounds fade at 0.75 volume per second, so from full volume they stop after
					// about 1.33 s. The volume is reset to 1 before stopping, so the next play
					// starts at full volume.
					wpnASource.volume -= deltaTime * 0.75f;
					if ( wpnASource.volume <= 0 ) {
						wpnASource.volume = 1f;
						wpnASource.Stop();
					}
				}             
				
				if ( LoopHandler.enableSound != 0 && footstepASource != null && footstepASource.isPlaying ) {
					footstepASource.volume -= deltaTime * 0.75f;
					if ( footstepASource.volume <= 0 ) {
						footstepASource.volume = 1f;
						footstepASource.Stop();
					}
				}             
			} // state == DEAD
		}	// NOT IN PAUSE
		else {
			// PAUSE SOUNDS
			if ( LoopHandler.enableSound != 0 && wpnASource != null && wpnASource.clip != null && wpnASource.isPlaying ) {
				// The pause branch marks the sources it pauses by muting them. The resume step at
				// the top of Update restarts only sources that are muted and stopped.
				wpnASource.Pause();
				wpnASource.mute = true;
			}
			
			if ( LoopHandler.enableSound != 0 && footstepASource != null && footstepASource.clip != null && footstepASource.isPlaying ) {
				footstepASource.Pause();
				footstepASource.mute = true;
			}
			
			// FREEZE ANIMATIONS
			animation["RunWithGun"].speed = 0f;
			// Zero speed freezes every clip. The resume check watches RunWithGun's speed, so that
			// clip must stay among those zeroed here.
			animation["RunWithMachinegun"].speed = 0f;
			animation["RunWithFlamethrower"].speed = 0f;
			animation["RunWithPlasmagun"].speed = 0f;
			animation["RunWithBazooka"].speed = 0f;
			
			animation["JumpWithGun"].speed = 0f;
			animation["JumpWithMachinegun"].speed = 0f;
			animation["JumpWithFlamethrower"].speed = 0f;
			animation["JumpWithPlasmagun"].speed = 0f;
			animation["JumpWithBazooka"].speed = 0f;
			
			exoskeletonGO.animation["Run"].speed = 0f;
			exoskeletonGO.animation["Jump"].speed = 0f;
		}
        
	}
	
	// EACH LISTENER IS DESTROYED
	public virtual void		OnDestroy () {
		// Removes the ragdoll and the magnet object together with the player, then lets a subclass
		// release its assets.
		if ( ragdollTransform != null ) Destroy(ragdollTransform.gameObject);
		if ( magnetGO1 != null ) Destroy(magnetGO1);
		
		UnloadInGameAssets();
	}
	
	
	public virtual void		OnTriggerEnter(Collider other){
		// Trigger contacts count only while LIVE, and the other object's layer picks the effect.
		if ( state == LIVE ) {
			int objectLayer = other.gameObject.layer;
			
			if ( objectLayer == StageHandler.ENEMY_01 || objectLayer == StageHandler.ENEMY_02 ) { // COLLIDE ON ENEMY
				// Enemies do no harm while the player is invincible or while the shield is still
				// fading out.
				if ( !invincibilityGO.activeSelf && !enableInvincibility ) {
					if ( other.gameObject.tag == StageHandler.ALIEN ) {
						// In the robot each hit costs 20 of its 100 life, so five hits from full
						// end the mode even without the timed drain.
						if ( enableExoskeleton )
							exoskeletonLife -= 20f;
						else {
							// PLAYER DIE
							ragdollTransform = (Transform)Instantiate(ragdollPrefab, objectTransform.position, objectTransform.rotation);
							ragdollTransform.parent = objectTransform.parent;
							state = DEAD;
							causeOfDeath = ENEMY;
							lastSpeed = currentSpeed;
	
							Destroy(collider);
							playerShadowTransform.gameObject.SetActive(false);
							armorGO.SetActive(false);
							exoskeletonGO.SetActive(false);
							gunGO.SetActive(false);
							machinegunGO.SetActive(false);
							plasmagunGO.SetActive(false);
							flamethrowerGO.SetActive(false);
							bazookaGO.SetActive(false);
							playerSkinnedGO.SetActive(false);
							AudioManager.PlaySoundFX(AudioManager.PLAYER_CRASH);
						}
					}
					else {
						if ( enableExoskeleton )
							exoskeletonLife -= 20f;
						else {
							ElementHandler itemHandler = (ElementHandler)(other.gameObject).GetComponent(typeof(ElementHandler));
							// A non-alien enemy kills only if it has no ElementHandler or has one
							// that is not DEAD, so already-destroyed enemies are harmless. The
							// cause is ENEMY with a handler and OTHER without one.
							if ( (itemHandler != null && itemHandler.state != DEAD) || itemHandler == null ) {
								
								ragdollTransform = (Transform)Instantiate(ragdollPrefab, objectTransform.position, objectTransform.rotation);
								ragdollTransform.parent = objectTransform.parent;
								state = DEAD;
								if ( itemHandler != null )	causeOfDeath = ENEMY;
								else						causeOfDeath = OTHER;
								lastSpeed = currentSpeed;

								Destroy(collider);
								playerShadowTransform.gameObject.SetActive(false);
								armorGO.SetActive(false);
								exoskeletonGO.SetActive(false);
								gunGO.SetActive(false);
								machinegunGO.SetActive(false);
								plasmagunGO.SetActive(false);
								flamethrowerGO.SetActive(false);
								bazookaGO.SetActive(false);
								playerSkinnedGO.SetActive(false);
								AudioManager.PlaySoundFX(AudioManager.PLAYER_CRASH);
							}
						}
					}
				}
			}
			else if ( objectLayer == StageHandler.NEAR_GALLERY && subState != ON_GALLERY ) {
				// SYNCH CROSS ELEMENT HANDLER
				if ( LoopHandler.devicePlatform != LoopHandler.PLATFORM_DESKTOP ) {
					// RE-INIT INPUT FOR ALLOW RE-ENTER
					currentFingerId = -1;
					startTouchPos.x = startTouchPos.y = 0;
					endTouchPos.x = endTouchPos.y = 0;
				}
				
				// Approaching a gallery centres the player and stops any fire in progress; the
				// slide itself runs in Update.
				pointToReach = centerPoint;
				subState = NEAR_GALLERY;
				startLateralMove = true;
				
				// FORCE TO STORE SHOOT ON GALLERY
				isShooting = false;
			}
			else if ( objectLayer == StageHandler.GALLERY && descentGallery ) {
				
				// A gallery entered from the base level sends the floor up (descentGallery becomes
				// false), and a second entry from the same trigger is ignored. The player is
				// snapped 13 units behind the trigger along its forward, keeping its height. With
				// a trigger at x 0, z 100 and forward +z, the player lands at x 0, z 87.
				if ( lastGalleryGO == other.gameObject ) return;
				lastGalleryGO = other.gameObject;
				subState = ON_GALLERY;	// NEED FOR FAR away from center POSITION
				descentGallery = false;
				
				tmpVec = other.gameObject.transform.position - objectTransform.forward*13;
				
				objectTransform.position = new Vector3(tmpVec.x, objectTransform.position.y, objectTransform.position.z);
				objectTransform.position = new Vector3(objectTransform.position.x, objectTransform.position.y, tmpVec.z);
			}
			else if ( objectLayer == StageHandler.GALLERY && !descentGallery ) {
				
				// Entered from the upper level, the gallery sends the floor back down, with the
				// same snap.
				if ( lastGalleryGO == other.gameObject ) return;
				lastGalleryGO = other.gameObject;
				subState = ON_GALLERY;
				descentGallery = true;
				
				tmpVec = other.gameObject.transform.position - objectTransform.forward*13;
				
				objectTransform.position = new Vector3(tmpVec.x, objectTransform.position.y, objectTransform.position.z);
				objectTransform.position = new Vector3(objectTransform.position.x, objectTransform.position.y, tmpVec.z);
			}
			else if ( objectLayer == StageHandler.BONUS_COIN || objectLayer == StageHandler.BONUS_STAR ) {
				// Coin and star pickups restart the shared 0.5 s timer and turn on the emitter for
				// the current model.
				fxBonusParticlesTimer = 0;
				
				
				if ( enableExoskeleton && !fxBonusParticlesExo.enableEmission ) {
					fxBonusParticlesExo.enableEmission = true;
				}
				else if ( !enableExoskeleton && !fxBonusParticles.enableEmission ) {
					fxBonusParticles.enableEmission = true;
				}
			}
			else if ( objectLayer == StageHandler.END_OF_ENV ) { // FROM ENV1 TO ENV2:3, AT THE END THE STRIP IS UNLOADED NEXT ENV
				// Raises a flag for the stage code to read; the player only sets it.
				StageHandler.reachedEndOfEnv = true;
			}
			else if ( objectLayer == StageHandler.START_GEN ) {
				// Entering a start trigger requests a level up, turns generation on and sets the
				// generation height from the trigger.
				StageHandler.needLevelUp = true;
				ElementsGenerator.generationEnabled = true;
				
				ElementsGenerator.currentYGenPos = other.transform.position.y + 0.01f;// TO AVOID Z-PLAYER-FIGHTING
			}
			else if ( objectLayer == StageHandler.STOP_GEN ) {
				ElementsGenerator.generationEnabled = false;
			}
			else if ( objectLayer == StageHandler.OPEN_DOOR ) {
				// Door triggers pick the enter or exit animation request by their tag.
				if ( other.CompareTag(StageHandler.DOOR_ENTER) )		ObjectHandler.needDoorEnterAnim = true;
				else if ( other.CompareTag(StageHandler.DOOR_EXIT) )	ObjectHandler.needDoorExitAnim = true;
			}
			else if ( objectLayer == StageHandler.CHANGE_FOOTSTEP ) {
				// The footstep clip follows the surface tag, except in robot mode, which keeps the
				// robot clip.
				if ( LoopHandler.enableSound != 0 && footstepASource != null) {
					if ( enableExoskeleton ) footstepASource.clip = robotFootstepAClip;
					else if ( other.CompareTag(StageHandler.JUNGLE_FOOTSTEP) ) footstepASource.clip = playerFootstep02AClip;
					else if ( other.CompareTag(StageHandler.SHIP_FOOTSTEP) )   footstepASource.clip = playerFootstep01AClip;
					
					if ( !footstepASource.isPlaying ) footstepASource.Play();
				}
			}
		}
	}
	
	public virtual void		OnTriggerStay(Collider other){
		if ( state == LIVE ) {
		}
	}
	
	public virtual void		OnTriggerExit(Collider other){
		if ( state == LIVE ) {
		    // Leaving a gallery trigger marks the gallery as done. Update then ends ON_GALLERY
		    // once both heights have arrived.
		    int objectLayer = other.gameObject.layer;
		    if ( objectLayer == StageHandler.GALLERY ) {
		    	endGallery = true;
		    }
		}
	}

/***** CALIBRATION FUNCTION *****/ 
	public static Quaternion calibrationQuaternion = Quaternion.identity; // ROTATES INPUT ACCELEROMETER'S VALUE OF FIXED DEVICE

	/// <summary>
	/// Takes the current reading as the neutral pose: it builds the rotation that turns (0, 0, -1)
	/// into that reading and stores its inverse. A later reading equal to the snapshot then maps
	/// back onto (0, 0, -1) scaled by its length, with x at zero. Holding the device as it was at
	/// calibration therefore causes no sideways drift.
	/// </summary>
	public static void 		CalibrateAccelerometer () {
		// DESTINATION VECTOR
		Vector3 accelerationSnapshot = Input.acceleration;
		Quaternion calibrationQuat = Quaternion.FromToRotation(new Vector3(0, 0, -1), accelerationSnapshot);
		calibrationQuaternion = Quaternion.Inverse(calibrationQuat);
	}

	/// <summary>
	/// Applies the stored calibration. The mobile branch of Update reads the result's x for
	/// steering.
	/// </summary>
	public virtual Vector3 		FixAcceleration (Vector3 acceleration) { return calibrationQuaternion * acceleration; }
}
