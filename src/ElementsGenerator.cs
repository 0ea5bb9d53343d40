/*
 * Spawns enemies, obstacles, coins, stars, magnets and weapon pickups from pools of prefab copies,
 * placed at a generation point handed in through SetGenPoint. Init instantiates fixed-size pools
 * under this object. Each frame, Update measures how far the generation point has moved past the
 * last placed item of each kind. When a distance threshold, a weighted random roll and a physics
 * overlap probe all pass, it activates the first free pooled handler. Enemies, obstacles, star,
 * magnet, gun and coins are tried in that order, and a shared last-generated position keeps most
 * new items a minimum gap from the previous one. GenerateRandomBonus and GenerateAlienShipCoreBoss
 * spawn from the same pools on request, and Clear drops the pools and resets all tracking, so Init
 * must run again before generation resumes.
 */
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

/// <summary>
/// Keeps one pool array per spawnable kind plus a last-placed position per category. Every distance
/// in Update compares such a position with the generation point on the single axis of travel: z
/// when moving up or down, x when moving left or right.
/// </summary>
[System.Serializable]
public class ElementsGenerator : MonoBehaviour
{
	// VARIABLES
	// -----------------
	// STATIC
		// STATIC (CONSTANTS)
			[System.NonSerialized]
			public static float DEFAULT_COINS_GEN_DIST = 125f;
			/// <summary>
			/// Base spacing for stars. Update scales it by (7 − LoopHandler.starsFrequencyLevel),
			/// so the star spacing is 250 × 6 = 1500 at level 1 and 250 × 1 = 250 at level 6.
			/// </summary>
			[System.NonSerialized]
			public static float DEFAULT_STARS_GEN_DIST = 250f;
			/// <summary>
			/// Base spacing for magnets, scaled the same way by (7 −
			/// LoopHandler.magnetDurationLevel); at level 3 a magnet needs 175 × 4 = 700 units past
			/// the last magnet anchor.
			/// </summary>
			[System.NonSerialized]
			public static float DEFAULT_MAGNETS_GEN_DIST = 175f;
			/// <summary>
			/// Used unscaled. A gun pickup is tried only once the generation point is 200 units
			/// past the last gun anchor, and only while PlayerHandler.gunEnabled is set.
			/// </summary>
			[System.NonSerialized]
			public static float DEFAULT_GUNS_GEN_DIST = 200f;
			/// <summary>
			/// A coin run keeps extending while the straight-line distance from its first to its
			/// last coin is at most 100. Once it is longer, Update closes the run and waits
			/// DEFAULT_COINS_GEN_DIST (125) past its last coin before the next run.
			/// </summary>
			[System.NonSerialized]
			public static float DEFAULT_COINS_GEN_LENGHT = 100f;
			/// <summary>
			/// Minimum gap along the travel axis between the most recently generated item of any
			/// kind and the generation point. Enemies, obstacles, stars, magnets and guns all
			/// require it. Coins skip it when the previous item was a coin or an enemy.
			/// </summary>
			[System.NonSerialized]
			public static float DEFAULT_DIST_BTW_ELEMENTS = 4f;
			/// <summary>
			/// Although static and named as a default, Update rewrites this at runtime. Coins after
			/// the first of a wave are laid 1 unit apart, every other coin 4. Being static, the
			/// current value is shared by all generator instances.
			/// </summary>
			[System.NonSerialized]
			public static float DEFAULT_DIST_BTW_COINS = 4f;
			/// <summary>
			/// Marker for nothing placed yet. Its y of 1000 cancels out of every travel-axis
			/// distance, because the comparison point copies the anchor's y. So the first distance
			/// is simply the generation point's z (or x) measured from 0.
			/// </summary>
			[System.NonSerialized]
			public static Vector3 DEFAULT_POINT = new Vector3(0,1000,0);
			[System.NonSerialized]
			public static int NO_LANE = -1;
			[System.NonSerialized]
			public static int LEFT_LANE = 0;
			[System.NonSerialized]
			public static int RIGHT_LANE = 1;
			[System.NonSerialized]
			public static int MIDDLE_LANE = 2;
			/// <summary>
			/// Values stored in lastGeneratedElementType. Update tests only COIN_TYPE and
			/// ENEMY_TYPE: after either of them, a coin run may start without the shared element
			/// gap.
			/// </summary>
			[System.NonSerialized]
			public static int COIN_TYPE = 0;
			[System.NonSerialized]
			public static int STAR_TYPE = 1;
			[System.NonSerialized]
			public static int MAGNET_TYPE = 2;
			[System.NonSerialized]
			public static int WPN_GUN_TYPE = 3;
			[System.NonSerialized]
			public static int ENEMY_TYPE = 4;
			[System.NonSerialized]
			public static int OBSTACLE_TYPE = 5;
			/// <summary>
			/// The eight coin path modes run 0 to 7, so Random.Range(0, 8) can pick any of them.
			/// CENTER, LEFT and RIGHT follow a lane point. CENTER_LX and CENTER_RX sit half of
			/// LANE_HALF_WIDTH to either side of the center point. The three WAVE modes raise coins
			/// along a sine arc over their lane.
			/// </summary>
			[System.NonSerialized]
			public static int COINS_MODE_CENTER = 0; 
			[System.NonSerialized]
			public static int COINS_MODE_LEFT = 1;
			[System.NonSerialized]
			public static int COINS_MODE_RIGHT = 2;
			[System.NonSerialized]
			public static int COINS_MODE_WAVE_CT = 3; 
			[System.NonSerialized]
			public static int COINS_MODE_WAVE_LX = 4;
			[System.NonSerialized]
			public static int COINS_MODE_WAVE_RX = 5;
			[System.NonSerialized]
			public static int COINS_MODE_CENTER_LX = 6; 
			[System.NonSerialized]
			public static int COINS_MODE_CENTER_RX = 7; 
		// STATIC (VARS) 
			[System.NonSerialized]
			public static bool generationEnabled = true;
			/// <summary>
			/// Vertical base shared by every spawn. Update adds it to each prefab's own height,
			/// while GenerateRandomBonus uses it as the entire y. Clear is the only place in this
			/// class that writes it.
			/// </summary>
			[System.NonSerialized]
			public static float currentYGenPos;
	// -----------------
	private Vector3 lastGeneratedElementPos = DEFAULT_POINT;
	/// <summary>
	/// Together with lastGeneratedElementPos, records the latest item placed in any category.
	/// Update measures the shared element gap from that position. When a category's roll selects
	/// nothing, that category's own anchor is moved to this position.
	/// </summary>
	private int lastGeneratedElementType = 0;
	// INIT
		 private Vector3 lastEnemyPos = DEFAULT_POINT;
		 /// <summary>
		 /// Per-category anchors: a category is tried again only after the generation point has
		 /// moved that category's threshold distance past its anchor. A failed overlap probe or a
		 /// full pool leaves the anchor untouched, so the attempt repeats on later frames.
		 /// </summary>
		 private Vector3 lastObstaclePos = DEFAULT_POINT;
		 private Vector3 lastObstacleDynPos = DEFAULT_POINT;

		 /// <summary>
		 /// True from the moment a wave mode is chosen until the wave's first coin has been probed.
		 /// While it is set, the probe capsule is longer and lowered, and spacing stays at 4
		 /// instead of 1.
		 /// </summary>
		 private bool waveModeStarted = false;
		 /// <summary>
		 /// False until a run's first coin seeds both firstCoinPos and lastCoinPos from the
		 /// generation point. Every reset clears it so the next run seeds again.
		 /// </summary>
		 private bool startCoinsGen = false; 
		 /// <summary>
		 /// Controls the per-frame coin loop. It is set true each frame a run may continue, and
		 /// cleared by the break conditions inside the loop.
		 /// </summary>
		 private bool coinsGenContinous = true;
		 private int coinsGenMode = COINS_MODE_CENTER; 
		 /// <summary>
		 /// Coins placed since the last mode change. Lane and offset modes switch once six coins
		 /// have been placed, because the test is &gt; 5 at the top of the next pass.
		 /// </summary>
		 private int coinsGenCount = 0; 

		 /// <summary>
		 /// First and last coin of the current run. The 3-D distance between them is the run length
		 /// compared with DEFAULT_COINS_GEN_LENGHT.
		 /// </summary>
		 private Vector3 firstCoinPos = DEFAULT_POINT;
		 private Vector3 lastCoinPos = DEFAULT_POINT;
		 private Vector3 lastStarPos = DEFAULT_POINT;
		 private Vector3 lastMagnetPos = DEFAULT_POINT;
		 private Vector3 lastGunPos = DEFAULT_POINT;
		 /// <summary>
		 /// Where the previous run ended; a new run waits until the generation point is
		 /// DEFAULT_COINS_GEN_DIST past this point.
		 /// </summary>
		 private Vector3 lastCoinsGenerationPos = DEFAULT_POINT;

		 /// <summary>
		 /// Wave phase in radians. It advances by π × 0.1 per wave coin and is clamped at π, and
		 /// reaching π ends the wave.
		 /// </summary>
		 private float sinAcc = 0;

		 private float coinTimer = 0;
		 /// <summary>
		 /// Seconds since each weapon last dropped through GenerateRandomBonus. Update adds the
		 /// clamped frame time each generating frame. A drop resets the matching timer to 0, and
		 /// only once the timer has reached its LevelsConfigurator TTL.
		 /// </summary>
		 private float wpnGunTimer = 0; 
		 private float wpnMachineGunTimer = 0;
		 private float wpnPlasmaGunTimer = 0;
		 private float wpnBazookaTimer = 0;
		 private float wpnFlameThrowerTimer = 0;

		/// <summary>
		/// Reference point for every spawn, supplied by SetGenPoint; while it is null Update
		/// generates nothing.
		/// </summary>
		private Transform genPointTransform;

		/// <summary>
		/// Cached own transform, used as the parent for every pooled instance.
		/// </summary>
		private Transform objectTransform;
		private Transform camTransform;
		
		// ENEMIES
			private EnemyHandler[] alien01GreenList;
			/// <summary>
			/// Pools filled by Init. A handler whose isFree is true can be activated with
			/// InitElement. Each search takes the first free entry in array order and stops there.
			/// </summary>
			private EnemyHandler[] alien01RedList;
			private EnemyHandler[] alien01BlueList;
			private EnemyHandler[] alien02GreenList;
			private EnemyHandler[] alien02RedList;
			private EnemyHandler[] alien02BlueList;
			private EnemyHandler[] alien03GreenList;
			private EnemyHandler[] alien03RedList;
			private EnemyHandler[] alien03BlueList;
			private EnemyHandler[] alien04GreenList;
			private EnemyHandler[] alien04RedList;
			private EnemyHandler[] alien04BlueList;
			// BOSSES
				private EnemyHandler[] alienShipCoreBossList;
		// OBSTACLES
			private ElementHandler[] boxWoodenList;
			private ElementHandler[] boxMetalList;
			private ElementHandler[] boxExpList;
			private ElementHandler[] barrierHorizontalStaticList;
			private ElementHandler[] barrierHorizontalDynList;
			private ElementHandler[] barrierVerticalDynList;
			private ElementHandler[] barrierSpinningDynList;
		// BONUS
			private BonusHandler[] bonusCoin01List;
			private BonusHandler[] bonusCoin02List;
			private BonusHandler[] bonusCoin03List;
			private BonusHandler[] bonusCoin04List;
			private BonusHandler[] bonusCoin05List;
			private BonusHandler[] bonusStarList;
			private BonusHandler[] bonusMagnetList;
			private BonusHandler[] bonusGunList;
			private BonusHandler[] bonusMachineGunList;
			private BonusHandler[] bonusPlasmaGunList;
			private BonusHandler[] bonusBazookaList;
			private BonusHandler[] bonusFlameThrowerList;

		 // ENEMIES
			public Transform alien01GreenPrefab;
			/// <summary>
			/// Prefab sources that Init copies. Update also reads each prefab's position.y as the
			/// base spawn height for its kind, so moving a prefab vertically shifts where that kind
			/// appears.
			/// </summary>
			public Transform alien01RedPrefab;
			public Transform alien01BluePrefab;
			public Transform alien02GreenPrefab;
			public Transform alien02RedPrefab;
			public Transform alien02BluePrefab;
			public Transform alien03GreenPrefab;
			public Transform alien03RedPrefab;
			public Transform alien03BluePrefab;
			public Transform alien04GreenPrefab;
			public Transform alien04RedPrefab;
			public Transform alien04BluePrefab;
			// BOSSES
				public Transform alienShipCoreBossPrefab;
		// OBSTACLES
			public Transform box01Prefab;
			public Transform box02Prefab;
			public Transform box03Prefab;
			public Transform barrier01Prefab;
			public Transform barrier02Prefab;
			public Transform barrier03Prefab;
			public Transform barrier04Prefab;
		// BONUS
				public Transform bonusCoin01Prefab;
				public Transform bonusCoin02Prefab;
				public Transform bonusCoin03Prefab;
				public Transform bonusCoin04Prefab;
				public Transform bonusCoin05Prefab;
				public Transform bonusStarPrefab;
				public Transform bonusMagnetPrefab;
				public Transform bonusGunPrefab;
				public Transform bonusMachineGunPrefab;
				public Transform bonusPlasmaGunPrefab;
				public Transform bonusBazookaPrefab;
				public Transform bonusFlameThrowerPrefab;

	// FUNCTIONS
	// -----------------
	// DEFAULT
		public virtual void  Awake()
		{
			// Camera.main must exist when Awake runs; otherwise reading its transform throws.
			objectTransform = transform;
			camTransform = Camera.main.transform;
		}
		
		public virtual void  WarmUp()
		{
		}
		
		/// <summary>
		/// Must receive a non-null transform before anything is generated, and Clear sets it back
		/// to null.
		/// </summary>
		public virtual void  SetGenPoint( Transform gpTransform )
		{
			genPointTransform = gpTransform;
		}
		
		/// <summary>
		/// Builds every pool from scratch. It allocates the arrays with fixed sizes, instantiates
		/// one prefab copy per slot at the prefab's own position and rotation, parents it under
		/// this object and keeps the handler found on it. It finishes by starting LevelUp, which
		/// keeps Update off for the first second.
		/// </summary>
		public virtual void  Init()
		{
			this.enabled = true;
			// The flag is static, so this re-enables generation for every generator, not only this
			// one.
			generationEnabled = true;

			// CREETE ENEMIES

			// ENEMIES POOLS

			// ENEMIES
				this.alien01GreenList = new EnemyHandler[6];
				this.alien01RedList = new EnemyHandler[6];
				this.alien01BlueList = new EnemyHandler[6];
				this.alien02GreenList = new EnemyHandler[12];
				this.alien02RedList = new EnemyHandler[12];
				this.alien02BlueList = new EnemyHandler[12];
				this.alien03GreenList = new EnemyHandler[3];
				this.alien03RedList = new EnemyHandler[3];
				this.alien03BlueList = new EnemyHandler[3];
				this.alien04GreenList = new EnemyHandler[9];
				this.alien04RedList = new EnemyHandler[9];
				this.alien04BlueList = new EnemyHandler[9];
				// BOSSES
					this.alienShipCoreBossList = new EnemyHandler[1];

			// OBSTACLES POOLS
				this.boxWoodenList = new ElementHandler[12];
				this.boxMetalList = new ElementHandler[6];
				this.boxExpList = new ElementHandler[3];
				this.barrierHorizontalStaticList = new ElementHandler[4];
				this.barrierHorizontalDynList = new ElementHandler[4];
				this.barrierVerticalDynList = new ElementHandler[4];
				this.barrierSpinningDynList = new ElementHandler[4];

			// BONUS
				this.bonusCoin01List = new BonusHandler[30];
				this.bonusCoin02List = new BonusHandler[25];
				this.bonusCoin03List = new BonusHandler[20];
				this.bonusCoin04List = new BonusHandler[15];
				this.bonusCoin05List = new BonusHandler[10];
				this.bonusStarList = new BonusHandler[1];
				this.bonusMagnetList = new BonusHandler[1];
				this.bonusGunList = new BonusHandler[1];
				this.bonusMachineGunList = new BonusHandler[1];
				this.bonusPlasmaGunList = new BonusHandler[1];
				this.bonusBazookaList = new BonusHandler[1];
				this.bonusFlameThrowerList = new BonusHandler[1];

			int b = 0;
			Transform prefab = null;
			Transform element = null;
			EnemyHandler enemyHandler = null;
			BonusHandler bonusHandler = null;

			// ENEMIES

				// ENEMIES
					for( b = 0;  b < alien01GreenList.Length;  b++ )
					{
						// The copy appears exactly where the prefab asset sits. Update moves it
						// later through InitElement.
						prefab = alien01GreenPrefab as Transform;
						element = Instantiate(prefab, prefab.position, prefab.rotation) as Transform;
						element.parent = objectTransform;
						// GetComponentInChildren searches the instance itself and then its
						// descendants. Every enemy prefab therefore needs an EnemyHandler
						// somewhere in its hierarchy, because Update reads isFree on each slot it
						// scans.
						alien01GreenList[b] = element.GetComponentInChildren(typeof(EnemyHandler)) as EnemyHandler;
					}
					for( b = 0; b < alien01RedList.Length; b++ )
					{
						prefab = alien01RedPrefab as Transform;
						element = Instantiate(prefab, prefab.position, prefab.rotation) as Transform;
						element.parent = objectTransform;
						alien01RedList[b] = element.GetComponentInChildren(typeof(EnemyHandler)) as EnemyHandler;
					}
					for( b = 0; b < alien01BlueList.Length; b++ )
					{
						prefab = alien01BluePrefab as Transform;
						element = Instantiate(prefab, prefab.position, prefab.rotation) as Transform;
						element.parent = objectTransform;
						alien01BlueList[b] = element.GetComponentInChildren(typeof(EnemyHandler)) as EnemyHandler;
					}
					for( b = 0; b < alien02GreenList.Length; b++ )
					{
						prefab = alien02GreenPrefab as Transform;
						element = Instantiate(prefab, prefab.position, prefab.rotation) as Transform;
						element.parent = objectTransform;
						alien02GreenList[b] = element.GetComponentInChildren(typeof(EnemyHandler)) as EnemyHandler;
					}
					for( b = 0; b < alien02RedList.Length; b++ )
					{
						prefab = alien02RedPrefab as Transform;
						element = Instantiate(prefab, prefab.position, prefab.rotation) as Transform;
						element.parent = objectTransform;
						alien02RedList[b] = element.GetComponentInChildren(typeof(EnemyHandler)) as EnemyHandler;
					}
					for( b = 0; b < alien02BlueList.Length; b++ )
					{
						prefab = alien02BluePrefab as Transform;
						element = Instantiate(prefab, prefab.position, prefab.rotation) as Transform;
						element.parent = objectTransform;
						alien02BlueList[b] = element.GetComponentInChildren(typeof(EnemyHandler)) as EnemyHandler;
					}
					for( b = 0; b < alien03GreenList.Length; b++ )
					{
						prefab = alien03GreenPrefab as Transform;
						element = Instantiate(prefab, prefab.position, prefab.rotation) as Transform;
						element.parent = objectTransform;
						alien03GreenList[b] = element.GetComponentInChildren(typeof(EnemyHandler)) as EnemyHandler;
					}
					for( b = 0; b < alien03RedList.Length; b++ )
					{
						prefab = alien03RedPrefab as Transform;
						element = Instantiate(prefab, prefab.position, prefab.rotation) as Transform;
						element.parent = objectTransform;
						alien03RedList[b] = element.GetComponentInChildren(typeof(EnemyHandler)) as EnemyHandler;
					}
					for( b = 0; b < alien03BlueList.Length; b++ )
					{
						prefab = alien03BluePrefab as Transform;
						element = Instantiate(prefab, prefab.position, prefab.rotation) as Transform;
						element.parent = objectTransform;
						alien03BlueList[b] = element.GetComponentInChildren(typeof(EnemyHandler)) as EnemyHandler;
					}
					for( b = 0; b < alien04GreenList.Length; b++ )
					{
						prefab = alien04GreenPrefab as Transform;
						element = Instantiate(prefab, prefab.position, prefab.rotation) as Transform;
						element.parent = objectTransform;
						alien04GreenList[b] = element.GetComponentInChildren(typeof(EnemyHandler)) as EnemyHandler;
					}
					for( b = 0; b < alien04RedList.Length; b++ )
					{
						prefab = alien04RedPrefab as Transform;
						element = Instantiate(prefab, prefab.position, prefab.rotation) as Transform;
						element.parent = objectTransform;
						alien04RedList[b] = element.GetComponentInChildren(typeof(EnemyHandler)) as EnemyHandler;
					}
					for( b = 0; b < alien04BlueList.Length; b++ )
					{
						prefab = alien04BluePrefab as Transform;
						element = Instantiate(prefab, prefab.position, prefab.rotation) as Transform;
						element.parent = objectTransform;
						alien04BlueList[b] = element.GetComponentInChildren(typeof(EnemyHandler)) as EnemyHandler;
					}
					// BOSSES
						for( b = 0; b < alienShipCoreBossList.Length; b++ )
						{
							prefab = alienShipCoreBossPrefab as Transform;
							element = Instantiate(prefab, prefab.position, prefab.rotation) as Transform;
							element.parent = objectTransform;
							alienShipCoreBossList[b] = element.GetComponentInChildren(typeof(EnemyHandler)) as EnemyHandler;
						}

			// CREATE OBSTACLES
				// BOXES
					// WOODEN
						for( b = 0; b < boxWoodenList.Length; b++ )
						{
							// Obstacle copies come straight from the prefab fields, without the
							// intermediate prefab variable the enemy loops use.
							element = Instantiate(box01Prefab, box01Prefab.position, box01Prefab.rotation) as Transform;
							element.parent = objectTransform;
							boxWoodenList[b] = element.GetComponentInChildren(typeof(ElementHandler)) as ElementHandler;
							// Only wooden and metal box handlers get a back-reference to this
							// generator. GenerateRandomBonus likewise produces drops only for the
							// TYPE_BOX_01 and TYPE_BOX_02 object types.
							boxWoodenList[b].generatorScript = this;
						}
					// METAL
						for( b = 0; b < boxMetalList.Length; b++ )
						{
							element = Instantiate(box02Prefab, box02Prefab.position, box02Prefab.rotation) as Transform;
							element.parent = objectTransform;
							boxMetalList[b] = element.GetComponentInChildren(typeof(ElementHandler)) as ElementHandler;
							boxMetalList[b].generatorScript = this;
						}
					// EXPLOSIVE
						for( b = 0; b < boxExpList.Length; b++ )
						{
							element = Instantiate(box03Prefab, box03Prefab.position, box03Prefab.rotation) as Transform;
							element.parent = objectTransform;
							boxExpList[b] = element.GetComponentInChildren(typeof(ElementHandler)) as ElementHandler;
						}
					// BARRIERS
						// STATIC HORIZONTAL
							for( b = 0; b < barrierHorizontalStaticList.Length; b++ )
							{
								element = Instantiate(barrier01Prefab, barrier01Prefab.position, barrier01Prefab.rotation) as Transform;
								element.parent = objectTransform;
								barrierHorizontalStaticList[b] = element.GetComponentInChildren(typeof(ElementHandler)) as ElementHandler;
							}
						// DYNAMIC HORIZONTAL
							for( b = 0; b < barrierHorizontalDynList.Length; b++ )
							{
								element = Instantiate(barrier02Prefab, barrier02Prefab.position, barrier02Prefab.rotation) as Transform;
								element.parent = objectTransform;
								barrierHorizontalDynList[b] = element.GetComponentInChildren(typeof(ElementHandler)) as ElementHandler;
							}
						// DYNAMIC VERTICAL
							for( b = 0; b < barrierVerticalDynList.Length; b++ )
							{
								element = Instantiate(barrier03Prefab, barrier03Prefab.position, barrier03Prefab.rotation) as Transform;
								element.parent = objectTransform;
								barrierVerticalDynList[b] = element.GetComponentInChildren(typeof(ElementHandler)) as ElementHandler;
							}
						// DYNAMIC SPINNING
							for( b = 0; b < barrierSpinningDynList.Length; b++ )
							{
								element = Instantiate(barrier04Prefab, barrier04Prefab.position, barrier04Prefab.rotation) as Transform;
								element.parent = objectTransform;
								barrierSpinningDynList[b] = element.GetComponentInChildren(typeof(ElementHandler)) as ElementHandler;
							}

			// CREATE BONUS
				// COINS
					// STATIC
						for( b = 0; b < bonusCoin01List.Length; b++ )
						{
							// Coin copies follow the same pattern, and each coin prefab must carry
							// a BonusHandler.
							prefab = bonusCoin01Prefab as Transform;
							element = Instantiate(prefab, prefab.position, prefab.rotation) as Transform;
							element.parent = objectTransform;
							bonusCoin01List[b] = element.GetComponentInChildren(typeof(BonusHandler)) as BonusHandler;
						}
						for( b = 0; b < bonusCoin02List.Length; b++ )
						{
							prefab = bonusCoin02Prefab as Transform;
							element = Instantiate(prefab, prefab.position, prefab.rotation) as Transform;
							element.parent = objectTransform;
							bonusCoin02List[b] = element.GetComponentInChildren(typeof(BonusHandler)) as BonusHandler;
						}
						for( b = 0; b < bonusCoin03List.Length; b++ )
						{
							prefab = bonusCoin03Prefab as Transform;
							element = Instantiate(prefab, prefab.position, prefab.rotation) as Transform;
							element.parent = objectTransform;
							bonusCoin03List[b] = element.GetComponentInChildren(typeof(BonusHandler)) as BonusHandler;
						}
						for( b = 0; b < bonusCoin04List.Length; b++ )
						{
							prefab = bonusCoin04Prefab as Transform;
							element = Instantiate(prefab, prefab.position, prefab.rotation) as Transform;
							element.parent = objectTransform;
							bonusCoin04List[b] = element.GetComponentInChildren(typeof(BonusHandler)) as BonusHandler;
						}
						for( b = 0; b < bonusCoin05List.Length; b++ )
						{
							prefab = bonusCoin05Prefab as Transform;
							element = Instantiate(prefab, prefab.position, prefab.rotation) as Transform;
							element.parent = objectTransform;
							bonusCoin05List[b] = element.GetComponentInChildren(typeof(BonusHandler)) as BonusHandler;
						}

					// WEAPONS
						// STAR
							for( b = 0; b < bonusStarList.Length; b++ )
							{
								// Star, magnet and weapon pools each hold a single copy, so
								// Update's star and magnet tests can read index 0 directly.
								prefab = bonusStarPrefab as Transform;
								element = Instantiate(prefab, prefab.position, prefab.rotation) as Transform;
								element.parent = objectTransform;
								bonusStarList[b] = element.GetComponentInChildren(typeof(BonusHandler)) as BonusHandler;
							}
						// MAGNET
							for( b = 0; b < bonusMagnetList.Length; b++ )
							{
								prefab = bonusMagnetPrefab as Transform;
								element = Instantiate(prefab, prefab.position, prefab.rotation) as Transform;
								element.parent = objectTransform;
								bonusMagnetList[b] = element.GetComponentInChildren(typeof(BonusHandler)) as BonusHandler;
							}
						// GUN
							for( b = 0; b < bonusGunList.Length; b++ )
							{
								prefab = bonusGunPrefab as Transform;
								element = Instantiate(prefab, prefab.position, prefab.rotation) as Transform;
								element.parent = objectTransform;
								bonusGunList[b] = element.GetComponentInChildren(typeof(BonusHandler)) as BonusHandler;
							}
						// MACHINE GUN
							for( b = 0; b < bonusMachineGunList.Length; b++ )
							{
								prefab = bonusMachineGunPrefab as Transform;
								element = Instantiate(prefab, prefab.position, prefab.rotation) as Transform;
								element.parent = objectTransform;
								bonusMachineGunList[b] = element.GetComponentInChildren(typeof(BonusHandler)) as BonusHandler;
							}
						// PLASMA GUN
							for( b = 0; b < bonusPlasmaGunList.Length; b++ )
							{
								prefab = bonusPlasmaGunPrefab as Transform;
								element = Instantiate(prefab, prefab.position, prefab.rotation) as Transform;
								element.parent = objectTransform;
								bonusPlasmaGunList[b] = element.GetComponentInChildren(typeof(BonusHandler)) as BonusHandler;
							}
						// BAZOOKA
							for( b = 0; b < bonusBazookaList.Length; b++ )
							{
								prefab = bonusBazookaPrefab as Transform;
								element = Instantiate(prefab, prefab.position, prefab.rotation) as Transform;
								element.parent = objectTransform;
								bonusBazookaList[b] = element.GetComponentInChildren(typeof(BonusHandler)) as BonusHandler;
							}
						// FLAME THROWER
							for( b = 0; b < bonusFlameThrowerList.Length; b++ )
							{
								prefab = bonusFlameThrowerPrefab as Transform;
								element = Instantiate(prefab, prefab.position, prefab.rotation) as Transform;
								element.parent = objectTransform;
								bonusFlameThrowerList[b] = element.GetComponentInChildren(typeof(BonusHandler)) as BonusHandler;
							}

			// Disabling a MonoBehaviour does not stop its coroutines, so LevelUp still reaches its
			// re-enable step after the one-second wait.
			StartCoroutine(LevelUp(1) as IEnumerator);
		}

		/// <summary>
		/// Turns Update off for one second, then back on.
		/// </summary>
		public virtual IEnumerator  LevelUp( int currentLevel )
		{
			this.enabled = false;
			yield return new WaitForSeconds(1);
			this.enabled = true;
		}
		
		/// <summary>
		/// Runs one generation pass per frame. Within a pass, each placed item becomes
		/// lastGeneratedElementPos, and later categories in the same frame measure their element
		/// gap against it. So an enemy placed now can block an obstacle, star, magnet or gun in the
		/// same frame.
		/// </summary>
		public virtual void  Update()
		{
			// Any of these conditions suspends generation for the frame, and the weapon timers do
			// not advance.
			if ( (LoopHandler.gameInPause) ||
				 (!generationEnabled) ||
				  ( PlayerHandler.subState != PlayerHandler.NONE) ||
				  (genPointTransform == null) )
			{
				// Pausing or losing the generation point leaves the coin run intact, so it
				// continues afterwards. A player sub-state or disabled generation instead discards
				// the run and pre-rolls the mode for the next one.
				if ( (PlayerHandler.subState != PlayerHandler.NONE) ||
					 (!generationEnabled) )
				{
					// clear for later resume
					sinAcc = 0;
					coinsGenCount = 0;
					// With startCoinsGen false, the next run re-seeds both its first and last coin
					// from the generation point.
					startCoinsGen = false;
					coinsGenContinous = true;
					// Random.Range with int arguments excludes the maximum, so this gives 0 to 7
					// and covers all eight coin modes.
					coinsGenMode = Random.Range(0, 8);
					if ( (coinsGenMode == COINS_MODE_WAVE_CT) || 
						 (coinsGenMode == COINS_MODE_WAVE_LX) || 
						 (coinsGenMode == COINS_MODE_WAVE_RX) )
					{
						// A freshly chosen wave needs this flag, so its first coin gets the longer
						// probe and the 4-unit spacing.
						waveModeStarted = true;
					}
					// Restores normal spacing in case a wave was interrupted after switching it to
					// 1.
					DEFAULT_DIST_BTW_COINS = 4;
				}
			}
			else
			{
				// CALC VARS
				float delta = Time.deltaTime;
				// Caps the frame time at 1/16 s so a long hitch adds at most 0.0625 s to the
				// timers; a 0.2 s frame counts as 0.0625.
				if ( delta > 0.0625f ) {
					delta = 0.0625f;
				}
				
				// CHECK IF THERE ARE OBJECTS THAT CAN BE GENERATED

				// ENEMIES
					int i = 0; 
					int probSum1 = 0;
					int probSum2 = 0;
					int probSum3 = 0;
					int probSum4 = 0;
					int probSum5 = 0;
					int probSum6 = 0;
					int probSum7 = 0;
					int probSum8 = 0;
					int probSum9 = 0;
					int probSum10 = 0;
					int probSum11 = 0;
					int probSum12 = 0;
					int elementRoll = 0;
					int coinRoll = 0;
					int laneRoll = 0;
					int layerMask = 0;
					float zOffset = 0;
					bool alien03BlueGenerated = false;
					bool barrierGenerated = false;
					bool canPlace = true;
					Vector3 genPos = Vector3.zero;
					Vector3 offsetPos = Vector3.zero;
					Vector3 boxPosScale = Vector3.zero;
					float checkRadius = 0;
					float distFromLastGenObject = 0;
					Transform prefab = null;
					
					EnemyHandler enemyHandler = null;
					EnemyHandler[] enemyHandlerList = null;

					ElementHandler elementHandler = null;
					ElementHandler[] elementHandlerList = null;

					BonusHandler bonusHandler = null;
					BonusHandler[] bonusHandlerList = null;

					bool generationAllowed = true;

					coinTimer += delta;
					wpnGunTimer += delta;
					wpnMachineGunTimer += delta;
					wpnPlasmaGunTimer += delta;
					wpnBazookaTimer += delta;
					wpnFlameThrowerTimer += delta;
					
					float distFromLastGenEnemy = 0;
					// Only the travel-axis gap is measured, since the comparison point copies the
					// anchor's other two coordinates. Moving up with the anchor at z 40 and the
					// generation point at z 10 gives 30. If currentDir is none of the four
					// directions, the value stays 0.
					if ( (PlayerHandler.currentDir == PlayerHandler.DIR_UP) ||
						 (PlayerHandler.currentDir == PlayerHandler.DIR_DOWN) )
					{
						distFromLastGenEnemy = Vector3.Distance( new Vector3( lastEnemyPos.x, lastEnemyPos.y, genPointTransform.position.z), lastEnemyPos);
					}
					else if ( (PlayerHandler.currentDir == PlayerHandler.DIR_LEFT) ||
						 	  (PlayerHandler.currentDir == PlayerHandler.DIR_RIGHT) )
					{
						distFromLastGenEnemy = Vector3.Distance( new Vector3( genPointTransform.position.x, lastEnemyPos.y, lastEnemyPos.z), lastEnemyPos);
					}

					// generationAllowed starts true, so the shared element gap is computed here
					// once. After this it is recomputed only when the previous category actually
					// placed something.
					if (generationAllowed)
					{
						generationAllowed = false;
						if ( (PlayerHandler.currentDir == PlayerHandler.DIR_UP) ||
						     (PlayerHandler.currentDir == PlayerHandler.DIR_DOWN) )
						{
							distFromLastGenObject = Vector3.Distance( new Vector3( lastGeneratedElementPos.x, lastGeneratedElementPos.y, genPointTransform.position.z), lastGeneratedElementPos);
						}
						else if ( (PlayerHandler.currentDir == PlayerHandler.DIR_LEFT) ||
						     	  (PlayerHandler.currentDir == PlayerHandler.DIR_RIGHT) )
						{
							distFromLastGenObject = Vector3.Distance( new Vector3( genPointTransform.position.x, lastGeneratedElementPos.y, lastGeneratedElementPos.z), lastGeneratedElementPos);
						}
					}

					// CHECKING FOR ENEMIES GENERATION

					if ( ( (distFromLastGenEnemy >= LevelsConfigurator.ENEMIES_GEN_DIST) &&
						   (distFromLastGenObject >= DEFAULT_DIST_BTW_ELEMENTS) ) &&
						  (!StageHandler.envBossMode) )
					{
						// Every attempt in this loop uses the same generation point, so within a
						// frame the anchor updates do not gate later attempts. Only the capsule
						// probes keep the ENEMY_COUNT spawns apart.
						for( i = 0; i < LevelsConfigurator.ENEMY_COUNT; i++ )
						{
							// Roll 1 to 100 against cumulative bands. With alien01 green at 20 and
							// red at 10, rolls 1–20 pick green and 21–30 pick red. Rolls above the
							// last band total fall to the empty branch.
							elementRoll = Random.Range(1, 101);
							
							probSum1 = LevelsConfigurator.ALIEN_01_GREEN_PROB;
							probSum2 = probSum1 + LevelsConfigurator.ALIEN_01_RED_PROB;
							probSum3 = probSum2 + LevelsConfigurator.ALIEN_01_BLUE_PROB;
							probSum4 = probSum3 + LevelsConfigurator.ALIEN_02_GREEN_PROB;
							probSum5 = probSum4 + LevelsConfigurator.ALIEN_02_RED_PROB;
							probSum6 = probSum5 + LevelsConfigurator.ALIEN_02_BLUE_PROB;
							probSum7 = probSum6 + LevelsConfigurator.ALIEN_03_GREEN_PROB;
							probSum8 = probSum7 + LevelsConfigurator.ALIEN_03_RED_PROB;
							// Once an alien03 blue is placed this frame, its band collapses to
							// zero width. Later bands shift down by its share, so the top rolls
							// that used to pick alien04 blue now pick nothing.
							if (!alien03BlueGenerated)
							{
								probSum9 = probSum8 + LevelsConfigurator.ALIEN_03_BLUE_PROB;
							}
							else
							{
								probSum9 = probSum8;
							}
							probSum10 = probSum9 + LevelsConfigurator.ALIEN_04_GREEN_PROB;
							probSum11 = probSum10 + LevelsConfigurator.ALIEN_04_RED_PROB;
							probSum12 = probSum11 + LevelsConfigurator.ALIEN_04_BLUE_PROB;
							if ((elementRoll > 0) && (elementRoll <= probSum1))
							{
								enemyHandlerList = alien01GreenList;
								prefab = alien01GreenPrefab;
							}
							else if ((elementRoll > probSum1) && (elementRoll <= probSum2))
							{
								enemyHandlerList = alien01RedList;
								prefab = alien01RedPrefab;
							}
							else if ((elementRoll > probSum2) && (elementRoll <= probSum3))
							{
								enemyHandlerList = alien01BlueList;
								prefab = alien01BluePrefab;
							}
							else if ((elementRoll > probSum3) && (elementRoll <= probSum4))
							{
								enemyHandlerList = alien02GreenList;
								prefab = alien02GreenPrefab;
							}
							else if ((elementRoll > probSum4) && (elementRoll <= probSum5))
							{
								enemyHandlerList = alien02RedList;
								prefab = alien02RedPrefab;
							}
							else if ((elementRoll > probSum5) && (elementRoll <= probSum6))
							{
								enemyHandlerList = alien02BlueList;
								prefab = alien02BluePrefab;
							}
							else if ((elementRoll > probSum6) && (elementRoll <= probSum7))
							{
								enemyHandlerList = alien03GreenList;
								prefab = alien03GreenPrefab;
							}
							else if ((elementRoll > probSum7) && (elementRoll <= probSum8))
							{
								enemyHandlerList = alien03RedList;
								prefab = alien03RedPrefab;
							}
							else if ((elementRoll > probSum8) && (elementRoll <= probSum9))
							{
								enemyHandlerList = alien03BlueList;
								prefab = alien03BluePrefab;
							}
							else if ((elementRoll > probSum9) && (elementRoll <= probSum10))
							{
								enemyHandlerList = alien04GreenList;
								prefab = alien04GreenPrefab;
							}
							else if ((elementRoll > probSum10) && (elementRoll <= probSum11))
							{
								enemyHandlerList = alien04RedList;
								prefab = alien04RedPrefab;
							}
							else if ((elementRoll > probSum11) && (elementRoll <= probSum12))
							{
								enemyHandlerList = alien04BlueList;
								prefab = alien04BluePrefab;
							}
							else
							{
								enemyHandlerList = null;
							}
							if (enemyHandlerList != null)
							{
								// Lanes are chosen in equal thirds: 1–33 right point, 34–66 left
								// point, 67–100 center point.
								laneRoll = Random.Range(1, 101);
								if (PlayerHandler.currentDir == PlayerHandler.DIR_UP)
								{
									zOffset = 0;
									// In the up direction, alien03 and alien04 get integer z
									// jitter. The int Range maximum is exclusive, so alien03 gets
									// −5 to 0 and alien04 gets −3 to 1. The other directions apply
									// none.
									if ( (enemyHandlerList == alien03GreenList) ||
										 (enemyHandlerList == alien03RedList) ||
										 (enemyHandlerList == alien03BlueList) )
									{
										zOffset = Random.Range(-5, 1);
									}
									else if ( (enemyHandlerList == alien04GreenList) ||
											  (enemyHandlerList == alien04RedList) ||
											  (enemyHandlerList == alien04BlueList) )
									{
										zOffset = Random.Range(-3, 2);
									}
									// Here boxPosScale is the far-end offset of the overlap
									// capsule: 14 units along the travel axis and 0.15 up. Its
									// sign and axis are set per direction.
									boxPosScale = new Vector3(0, 0.15f, 14);
									if (laneRoll <= 33)
									{
										genPos = new Vector3(PlayerHandler.rightPoint.x, prefab.position.y+currentYGenPos, genPointTransform.position.z+zOffset);
									}
									else if (laneRoll <= 66)
									{
										genPos = new Vector3(PlayerHandler.leftPoint.x, prefab.position.y+currentYGenPos, genPointTransform.position.z+zOffset);
									}
									else if (laneRoll <= 100)
									{
										genPos = new Vector3(PlayerHandler.centerPoint.x, prefab.position.y+currentYGenPos, genPointTransform.position.z+zOffset);
									}
								}
								else if (PlayerHandler.currentDir == PlayerHandler.DIR_DOWN)
								{
									boxPosScale = new Vector3(0, 0.15f, -14);
									if (laneRoll <= 33)
									{
										genPos = new Vector3(PlayerHandler.rightPoint.x, prefab.position.y+currentYGenPos, genPointTransform.position.z);
									}
									else if (laneRoll <= 66)
									{
										genPos = new Vector3(PlayerHandler.leftPoint.x, prefab.position.y+currentYGenPos, genPointTransform.position.z);
									}
									else if (laneRoll <= 100)
									{
										genPos = new Vector3(PlayerHandler.centerPoint.x, prefab.position.y+currentYGenPos, genPointTransform.position.z);
									}
								}
								else if (PlayerHandler.currentDir == PlayerHandler.DIR_LEFT)
								{
									boxPosScale = new Vector3(-14, 0.15f, 0);
									if (laneRoll <= 33)
									{
										genPos = new Vector3(genPointTransform.position.x, prefab.position.y+currentYGenPos, PlayerHandler.rightPoint.z);
									}
									else if (laneRoll <= 66)
									{
										genPos = new Vector3(genPointTransform.position.x, prefab.position.y+currentYGenPos, PlayerHandler.leftPoint.z);
									}
									else if (laneRoll <= 100)
									{
										genPos = new Vector3(genPointTransform.position.x, prefab.position.y+currentYGenPos, PlayerHandler.centerPoint.z);
									}
								}
								else if (PlayerHandler.currentDir == PlayerHandler.DIR_RIGHT)
								{
									boxPosScale = new Vector3(14, 0.15f, 0);
									if (laneRoll <= 33)
									{
										genPos = new Vector3(genPointTransform.position.x, prefab.position.y+currentYGenPos, PlayerHandler.rightPoint.z);
									}
									else if (laneRoll <= 66)
									{
										genPos = new Vector3(genPointTransform.position.x, prefab.position.y+currentYGenPos, PlayerHandler.leftPoint.z);
									}
									else if (laneRoll <= 100)
									{
										genPos = new Vector3(genPointTransform.position.x, prefab.position.y+currentYGenPos, PlayerHandler.centerPoint.z);
									}
								}
								// offsetPos shifts only the capsule's far end, and only alien02
								// makes it non-zero.
								offsetPos = Vector3.zero;
								if ( (enemyHandlerList == alien01GreenList) ||
									 (enemyHandlerList == alien01RedList) ||
									 (enemyHandlerList == alien01BlueList) )
								{
									// Probe radius per enemy family: 0.8 for alien01, 0.6 for
									// alien02, 2 for alien03 and 0.5 for alien04.
									checkRadius = 0.8f;
								}
								else if ( (enemyHandlerList == alien02GreenList) ||
										  (enemyHandlerList == alien02RedList) ||
										  (enemyHandlerList == alien02BlueList) )
								{
									// alien02 probes a level capsule at height 3.5. The start is
									// lifted to 3.5 and offsetPos cancels the extra 3.5 at the far
									// end: 3.5 + 3.5 − 3.5 = 3.5. genPos.y is restored to the real
									// height before spawning.
									checkRadius = 0.6f;
									boxPosScale.y = 3.5f;
									genPos.y = boxPosScale.y;
									offsetPos.y = -boxPosScale.y;
								}
								else if ( (enemyHandlerList == alien03GreenList) ||
								  		  (enemyHandlerList == alien03RedList) ||
										  (enemyHandlerList == alien03BlueList) )
								{
									checkRadius = 2;
									// alien03 checks 2 units (a seventh of 14) further in the
									// travel direction than the others. With the up direction this
									// gives a 16-unit capsule instead of 14.
									boxPosScale = boxPosScale + new Vector3(boxPosScale.x, 0, boxPosScale.z) / 7;
								}
								else if ( (enemyHandlerList == alien04GreenList) ||
										  (enemyHandlerList == alien04RedList) ||
										  (enemyHandlerList == alien04BlueList) )
								{
									checkRadius = 0.5f;
								}
								canPlace = true;
								// Each & 31 keeps the shift count within an int's 32 bits. The
								// mask holds only the two enemy layers, so enemies avoid other
								// enemies here but nothing else.
								layerMask = 1 << (StageHandler.ENEMY_01 & 31) | 1 << (StageHandler.ENEMY_02 & 31);
								// If the lane is occupied, one retry goes to a half-lane spot with
								// a fresh 50/50 roll. Moving up or down, that spot is half of
								// LANE_HALF_WIDTH from the right or left lane point. Moving left
								// or right, it is that far either side of the center point.
								if (Physics.CheckCapsule(genPos, genPos+boxPosScale+offsetPos, checkRadius, layerMask))
								{
									laneRoll = Random.Range(1, 101);
									if (PlayerHandler.currentDir == PlayerHandler.DIR_UP)
									{
										zOffset = 0;
										if ( (enemyHandlerList == alien03GreenList) ||
											 (enemyHandlerList == alien03RedList) ||
											 (enemyHandlerList == alien03BlueList) )
										{
											zOffset = Random.Range(-5, 1);
										}
										else if ( (enemyHandlerList == alien04GreenList) ||
										  		    (enemyHandlerList == alien04RedList) ||
										  		    (enemyHandlerList == alien04BlueList) )
										{
											zOffset = Random.Range(-3, 2);
										}
										boxPosScale = new Vector3(0, 0.15f, 14);
										if (laneRoll <= 50)
										{
											genPos = new Vector3(PlayerHandler.rightPoint.x+(PlayerHandler.LANE_HALF_WIDTH*0.5f), prefab.position.y+currentYGenPos, genPointTransform.position.z+zOffset);
										}
										else if (laneRoll <= 100)
										{
											genPos = new Vector3(PlayerHandler.leftPoint.x-(PlayerHandler.LANE_HALF_WIDTH*0.5f), prefab.position.y+currentYGenPos, genPointTransform.position.z+zOffset);
										}
									}
									else if (PlayerHandler.currentDir == PlayerHandler.DIR_DOWN)
									{
										boxPosScale = new Vector3(0, 0.15f, -14);
										if (laneRoll <= 50)
										{
											genPos = new Vector3(PlayerHandler.rightPoint.x-(PlayerHandler.LANE_HALF_WIDTH*0.5f), prefab.position.y+currentYGenPos, genPointTransform.position.z);
										}
										else if (laneRoll <= 100)
										{
											genPos = new Vector3(PlayerHandler.leftPoint.x+(PlayerHandler.LANE_HALF_WIDTH*0.5f), prefab.position.y+currentYGenPos, genPointTransform.position.z);
										}
									}
									else if (PlayerHandler.currentDir == PlayerHandler.DIR_LEFT)
									{
										boxPosScale = new Vector3(-14, 0.15f, 0);
										if (laneRoll <= 50)
										{
											genPos = new Vector3(genPointTransform.position.x, prefab.position.y+currentYGenPos, PlayerHandler.centerPoint.z+(PlayerHandler.LANE_HALF_WIDTH*0.5f));
										}
										else if (laneRoll <= 100)
										{
											genPos = new Vector3(genPointTransform.position.x, prefab.position.y+currentYGenPos, PlayerHandler.centerPoint.z-(PlayerHandler.LANE_HALF_WIDTH*0.5f));
										}
									}
									else if (PlayerHandler.currentDir == PlayerHandler.DIR_RIGHT)
									{
										boxPosScale = new Vector3(14, 0.15f, 0);
										if (laneRoll <= 50)
										{
											genPos = new Vector3(genPointTransform.position.x, prefab.position.y+currentYGenPos, PlayerHandler.centerPoint.z-(PlayerHandler.LANE_HALF_WIDTH*0.5f));
										}
										else if (laneRoll <= 100)
										{
											genPos = new Vector3(genPointTransform.position.x, prefab.position.y+currentYGenPos, PlayerHandler.centerPoint.z+(PlayerHandler.LANE_HALF_WIDTH*0.5f));
										}
									}
									// The retry re-applies the alien02 and alien03 capsule shapes
									// because boxPosScale was just reset. checkRadius and
									// offsetPos carry over from the first attempt.
									if ( (enemyHandlerList == alien02GreenList) ||
										 (enemyHandlerList == alien02RedList) ||
										 (enemyHandlerList == alien02BlueList) )
									{
										boxPosScale.y = 3.5f;
										genPos.y = boxPosScale.y;
										offsetPos.y = -boxPosScale.y;
									}
									else if ( (enemyHandlerList == alien03GreenList) ||
											  (enemyHandlerList == alien03RedList) ||
											  (enemyHandlerList == alien03BlueList) )
									{
										boxPosScale = boxPosScale + new Vector3(boxPosScale.x, 0, boxPosScale.z) / 7;
									}
									// A second hit abandons this attempt without moving
									// lastEnemyPos, so the enemy spacing test still passes next
									// frame and the spawn is tried again.
									if (Physics.CheckCapsule(genPos, genPos+boxPosScale+offsetPos, checkRadius, layerMask))
									{
										canPlace = false;
									}
								}
								if ( (enemyHandlerList == alien02GreenList) ||
									 (enemyHandlerList == alien02RedList) ||
									 (enemyHandlerList == alien02BlueList) )
								{
									// Restores alien02's real spawn height after the 3.5 probe
									// height.
									genPos.y = prefab.position.y+currentYGenPos;
								}
								if (canPlace)
								{
									// Takes the first free pooled enemy. If every copy is busy,
									// nothing spawns, no anchor moves and generationAllowed stays
									// false.
									foreach( EnemyHandler item in enemyHandlerList )
									{
										enemyHandler = item;
										if (enemyHandler.isFree)
										{
											enemyHandler.InitElement(genPos);
											lastEnemyPos = genPos;
											if (enemyHandlerList == alien03BlueList)
											{
												alien03BlueGenerated = true; 
											}
											// Signals the next category to recompute the shared
											// element gap from this enemy.
											generationAllowed = true;
											lastGeneratedElementType = ENEMY_TYPE;
											lastGeneratedElementPos = lastEnemyPos;
											break;
										}
									}
								}
							}
							else
							{
								// An empty roll still uses up the spacing: the anchor jumps to the
								// last generated item. The next enemy attempt then waits until the
								// generation point is ENEMIES_GEN_DIST past that item.
								lastEnemyPos = lastGeneratedElementPos;
							}
						}
					}
					
					float distFromLastGenObstacle = 0;
					
					if ( (PlayerHandler.currentDir == PlayerHandler.DIR_UP) ||
					     (PlayerHandler.currentDir == PlayerHandler.DIR_DOWN) )
					{
						// Same travel-axis measurement as for enemies, against the obstacle
						// anchor.
						distFromLastGenObstacle = Vector3.Distance( new Vector3( lastObstaclePos.x, lastObstaclePos.y, genPointTransform.position.z), lastObstaclePos);
					}
					else if ( (PlayerHandler.currentDir == PlayerHandler.DIR_LEFT) ||
					     	  (PlayerHandler.currentDir == PlayerHandler.DIR_RIGHT) )
					{
						distFromLastGenObstacle = Vector3.Distance( new Vector3( genPointTransform.position.x, lastObstaclePos.y, lastObstaclePos.z), lastObstaclePos);
					}
					if (generationAllowed)
					{
						generationAllowed = false;
						if ( (PlayerHandler.currentDir == PlayerHandler.DIR_UP) ||
						     (PlayerHandler.currentDir == PlayerHandler.DIR_DOWN) )
						{
							distFromLastGenObject = Vector3.Distance( new Vector3( lastGeneratedElementPos.x, lastGeneratedElementPos.y, genPointTransform.position.z), lastGeneratedElementPos);
						}
						else if ( (PlayerHandler.currentDir == PlayerHandler.DIR_LEFT) ||
						     	  (PlayerHandler.currentDir == PlayerHandler.DIR_RIGHT) )
						{
							distFromLastGenObject = Vector3.Distance( new Vector3( genPointTransform.position.x, lastGeneratedElementPos.y, lastGeneratedElementPos.z), lastGeneratedElementPos);
						}
					}
					// Obstacles ignore boss mode. They need their own spacing and the shared
					// element gap, which already reflects any enemy placed above.
					if ( (distFromLastGenObstacle >= LevelsConfigurator.OBSTACLES_GEN_DIST) &&
						 (distFromLastGenObject >= DEFAULT_DIST_BTW_ELEMENTS) )
					{
						for( i = 0; i < LevelsConfigurator.OBSTACLE_COUNT; i++ )
						{
							// This roll runs 0 to 100. A roll of 0 fails the first band's > 0 test
							// and falls to the empty branch, so 0 selects nothing.
							elementRoll = Random.Range(0, 101);
							
							probSum1 = LevelsConfigurator.BOX_01_PROB;
							probSum2 = probSum1 + LevelsConfigurator.BOX_02_PROB;
							probSum3 = probSum2 + LevelsConfigurator.BOX_03_PROB;
							probSum4 = probSum3 + LevelsConfigurator.BARRIER_01_PROB;
							probSum5 = probSum4 + LevelsConfigurator.BARRIER_02_PROB;
							probSum6 = probSum5 + LevelsConfigurator.BARRIER_03_PROB;
							probSum7 = probSum6 + LevelsConfigurator.BARRIER_04_PROB;
							if ((elementRoll > 0) && (elementRoll <= probSum1))
							{
								elementHandlerList = boxWoodenList;
								prefab = box01Prefab;
							}
							else if ((elementRoll > probSum1) && (elementRoll <= probSum2))
							{
								elementHandlerList = boxMetalList;
								prefab = box02Prefab;
							}
							else if ((elementRoll > probSum2) && (elementRoll <= probSum3))
							{
								elementHandlerList = boxExpList;
								prefab = box03Prefab;
							}
							else if ( (elementRoll > probSum3) && (elementRoll <= probSum4) &&
							   		  (!barrierGenerated) )
							{
								// barrierGenerated is set at selection, before the probe, so at
								// most one barrier is chosen per frame even if it is then not
								// placed. Later rolls landing in any barrier band fall through to
								// the empty branch.
								elementHandlerList = barrierHorizontalStaticList;
								prefab = barrier01Prefab;
								barrierGenerated = true;
							}
							else if ( (elementRoll > probSum4) && (elementRoll <= probSum5) &&
							   		  (!barrierGenerated) )
							{
								elementHandlerList = barrierHorizontalDynList;
								prefab = barrier02Prefab;
								barrierGenerated = true;
							}
							else if ( (elementRoll > probSum5) && (elementRoll <= probSum6) &&
							   		  (!barrierGenerated) )
							{
								elementHandlerList = barrierVerticalDynList;
								prefab = barrier03Prefab;
								barrierGenerated = true;
							}
							else if ( (elementRoll > probSum6) && (elementRoll <= probSum7) &&
							   	  	  (!barrierGenerated) )
							{
								elementHandlerList = barrierSpinningDynList;
								prefab = barrier04Prefab;
								barrierGenerated = true;
							}
							else
							{
								elementHandlerList = null;
							}
							if (elementHandlerList != null)
							{
								laneRoll = Random.Range(1, 101);
								// Boxes use five positions. 1–24 is the right point, 25–48 left,
								// 49–72 center, 73–86 half a LANE_HALF_WIDTH off the left point,
								// and 87–100 the same offset off the right point.
								if ( (elementHandlerList == boxWoodenList) ||
									 (elementHandlerList == boxMetalList) ||
									 (elementHandlerList == boxExpList) )
								{
									// Boxes probe a short capsule, 2 units long along the travel
									// axis, at radius 0.65.
									checkRadius = 0.65f;
									if (PlayerHandler.currentDir == PlayerHandler.DIR_UP)
									{
										boxPosScale = new Vector3(0, 0, 2);
										if (laneRoll <= 24)
										{
											genPos = new Vector3(PlayerHandler.rightPoint.x, prefab.position.y+currentYGenPos, genPointTransform.position.z);
										}
										else if (laneRoll <= 48)
										{
											genPos = new Vector3(PlayerHandler.leftPoint.x, prefab.position.y+currentYGenPos, genPointTransform.position.z);
										}
										else if (laneRoll <= 72)
										{
											genPos = new Vector3(PlayerHandler.centerPoint.x, prefab.position.y+currentYGenPos, genPointTransform.position.z);
										}
										else if (laneRoll <= 86)
										{
											genPos = new Vector3(PlayerHandler.leftPoint.x-(PlayerHandler.LANE_HALF_WIDTH*0.5f), prefab.position.y+currentYGenPos, genPointTransform.position.z);
										}
										else if (laneRoll <= 100)
										{
											genPos = new Vector3(PlayerHandler.rightPoint.x+(PlayerHandler.LANE_HALF_WIDTH*0.5f), prefab.position.y+currentYGenPos, genPointTransform.position.z);
										}
									}
									else if (PlayerHandler.currentDir == PlayerHandler.DIR_DOWN)
									{
										boxPosScale = new Vector3(0, 0, -2);
										if (laneRoll <= 24)
										{
											genPos = new Vector3(PlayerHandler.rightPoint.x, prefab.position.y+currentYGenPos, genPointTransform.position.z);
										}
										else if (laneRoll <= 48)
										{
											genPos = new Vector3(PlayerHandler.leftPoint.x, prefab.position.y+currentYGenPos, genPointTransform.position.z);
										}
										else if (laneRoll <= 72)
										{
											genPos = new Vector3(PlayerHandler.centerPoint.x, prefab.position.y+currentYGenPos, genPointTransform.position.z);
										}
										else if (laneRoll <= 86)
										{
											// Moving down, the half-lane offsets flip sign
											// relative to moving up, mirroring the positions along
											// x.
											genPos = new Vector3(PlayerHandler.leftPoint.x+(PlayerHandler.LANE_HALF_WIDTH*0.5f), prefab.position.y+currentYGenPos, genPointTransform.position.z);
										}
										else if (laneRoll <= 100)
										{
											genPos = new Vector3(PlayerHandler.rightPoint.x-(PlayerHandler.LANE_HALF_WIDTH*0.5f), prefab.position.y+currentYGenPos, genPointTransform.position.z);
										}
									}
									else if (PlayerHandler.currentDir == PlayerHandler.DIR_LEFT)
									{
										boxPosScale = new Vector3(-2, 0, 0);
										if (laneRoll <= 24)
										{
											genPos = new Vector3(genPointTransform.position.x, prefab.position.y+currentYGenPos, PlayerHandler.rightPoint.z);
										}
										else if (laneRoll <= 48)
										{
											genPos = new Vector3(genPointTransform.position.x, prefab.position.y+currentYGenPos, PlayerHandler.leftPoint.z);
										}
										else if (laneRoll <= 72)
										{
											genPos = new Vector3(genPointTransform.position.x, prefab.position.y+currentYGenPos, PlayerHandler.centerPoint.z);
										}
										else if (laneRoll <= 86)
										{
											genPos = new Vector3(genPointTransform.position.x, prefab.position.y+currentYGenPos, PlayerHandler.centerPoint.z+(PlayerHandler.LANE_HALF_WIDTH*0.5f));
										}
										else if (laneRoll <= 100)
										{
											genPos = new Vector3(genPointTransform.position.x, prefab.position.y+currentYGenPos, PlayerHandler.centerPoint.z-(PlayerHandler.LANE_HALF_WIDTH*0.5f));
										}
									}
									else if (PlayerHandler.currentDir == PlayerHandler.DIR_RIGHT)
									{
										boxPosScale = new Vector3(2, 0, 0);
										if (laneRoll <= 24)
										{
											genPos = new Vector3(genPointTransform.position.x, prefab.position.y+currentYGenPos, PlayerHandler.rightPoint.z);
										}
										else if (laneRoll <= 48)
										{
											genPos = new Vector3(genPointTransform.position.x, prefab.position.y+currentYGenPos, PlayerHandler.leftPoint.z);
										}
										else if (laneRoll <= 72)
										{
											genPos = new Vector3(genPointTransform.position.x, prefab.position.y+currentYGenPos, PlayerHandler.centerPoint.z);
										}
										else if (laneRoll <= 86)
										{
											genPos = new Vector3(genPointTransform.position.x, prefab.position.y+currentYGenPos, PlayerHandler.centerPoint.z-(PlayerHandler.LANE_HALF_WIDTH*0.5f));
										}
										else if (laneRoll <= 100)
										{
											genPos = new Vector3(genPointTransform.position.x, prefab.position.y+currentYGenPos, PlayerHandler.centerPoint.z+(PlayerHandler.LANE_HALF_WIDTH*0.5f));
										}
									}
								}
								else if ( (elementHandlerList == barrierHorizontalStaticList) ||
										  (elementHandlerList == barrierHorizontalDynList) ||
										  (elementHandlerList == barrierVerticalDynList) || 
										  (elementHandlerList == barrierSpinningDynList) )
								{
									// Barriers use only the three lane points, each with a wide
									// 2.5 radius probe.
									checkRadius = 2.5f;
									if (PlayerHandler.currentDir == PlayerHandler.DIR_UP)
									{
										boxPosScale = new Vector3(0, 0, 2);
										if (laneRoll <= 33)
										{
											genPos = new Vector3(PlayerHandler.rightPoint.x, prefab.position.y+currentYGenPos, genPointTransform.position.z);
										}
										else if (laneRoll <= 66)
										{
											genPos = new Vector3(PlayerHandler.leftPoint.x, prefab.position.y+currentYGenPos, genPointTransform.position.z);
										}
										else if (laneRoll <= 100)
										{
											genPos = new Vector3(PlayerHandler.centerPoint.x, prefab.position.y+currentYGenPos, genPointTransform.position.z);
										}
									}
									else if (PlayerHandler.currentDir == PlayerHandler.DIR_DOWN)
									{
										boxPosScale = new Vector3(0, 0, -2);
										if (laneRoll <= 33)
										{
											genPos = new Vector3(PlayerHandler.rightPoint.x, prefab.position.y+currentYGenPos, genPointTransform.position.z);
										}
										else if (laneRoll <= 66)
										{
											genPos = new Vector3(PlayerHandler.leftPoint.x, prefab.position.y+currentYGenPos, genPointTransform.position.z);
										}
										else if (laneRoll <= 100)
										{
											genPos = new Vector3(PlayerHandler.centerPoint.x, prefab.position.y+currentYGenPos, genPointTransform.position.z);
										}
									}
									else if (PlayerHandler.currentDir == PlayerHandler.DIR_LEFT)
									{
										boxPosScale = new Vector3(-2, 0, 0);
										if (laneRoll <= 33)
										{
											genPos = new Vector3(genPointTransform.position.x, prefab.position.y+currentYGenPos, PlayerHandler.rightPoint.z);
										}
										else if (laneRoll <= 66)
										{
											genPos = new Vector3(genPointTransform.position.x, prefab.position.y+currentYGenPos, PlayerHandler.leftPoint.z);
										}
										else if (laneRoll <= 100)
										{
											genPos = new Vector3(genPointTransform.position.x, prefab.position.y+currentYGenPos, PlayerHandler.centerPoint.z);
										}
									}
									else if (PlayerHandler.currentDir == PlayerHandler.DIR_RIGHT)
									{
										boxPosScale = new Vector3(2, 0, 0);
										if (laneRoll <= 33)
										{
											genPos = new Vector3(genPointTransform.position.x, prefab.position.y+currentYGenPos, PlayerHandler.rightPoint.z);
										}
										else if (laneRoll <= 66)
										{
											genPos = new Vector3(genPointTransform.position.x, prefab.position.y+currentYGenPos, PlayerHandler.leftPoint.z);
										}
										else if (laneRoll <= 100)
										{
											genPos = new Vector3(genPointTransform.position.x, prefab.position.y+currentYGenPos, PlayerHandler.centerPoint.z);
										}
									}
								}
								canPlace = true;
								// Obstacles avoid both enemy layers and the coin layer.
								layerMask = 1 << (StageHandler.ENEMY_01 & 31) | 1 << (StageHandler.ENEMY_02 & 31) | 1 << (StageHandler.BONUS_COIN & 31);
								if (Physics.CheckCapsule(genPos, genPos+boxPosScale, checkRadius, layerMask))
								{
									canPlace = false;
								}
								else if ( (elementHandlerList == boxWoodenList) ||
										  (elementHandlerList == boxMetalList) ||
										  (elementHandlerList == boxExpList) )
								{
									// A box that cleared the small probe gets a second check at
									// radius 2.5 against ENEMY_02 alone, keeping boxes further
									// from that layer.
									checkRadius = 2.5f;
									layerMask = 1 << (StageHandler.ENEMY_02 & 31);
									if (Physics.CheckCapsule(genPos, genPos+boxPosScale, checkRadius, layerMask))
									{
										canPlace = false;
									}
								}
								if (canPlace)
								{
									// First free pooled copy. With none free the attempt is
									// dropped and the obstacle anchor stays put.
									foreach( ElementHandler item in elementHandlerList )
									{
										elementHandler = item;
										if (elementHandler.isFree)
										{
											elementHandler.InitElement(genPos);
											lastObstaclePos = genPos;
											generationAllowed = true;
											lastGeneratedElementType = OBSTACLE_TYPE;
											lastGeneratedElementPos = lastObstaclePos;
											break;
										}
									}
								}
							}
							else
							{
								// Empty obstacle roll: the anchor moves to the last generated
								// item, as for enemies.
								lastObstaclePos = lastGeneratedElementPos;
							}
						}
					}

					// All bonus and coin distances are taken here, before any of these spawn. So a
					// star placed this frame changes the magnet's shared element gap but not its
					// own spacing test.
					float distFromLastCoinsGenEnd = 0;
					float currentCoinsGenLength = 0;
					float distFromLastCoinsGeneration = 0;
					float distFromLastStar = 0;
					float distFromLastMagnet = 0;
					float distFromLastGun = 0;

					if ( (PlayerHandler.currentDir == PlayerHandler.DIR_UP) ||
					     (PlayerHandler.currentDir == PlayerHandler.DIR_DOWN) )
					{
						distFromLastCoinsGeneration = Vector3.Distance( new Vector3( lastCoinsGenerationPos.x, lastCoinsGenerationPos.y, genPointTransform.position.z), lastCoinsGenerationPos);
						// The run length is the full 3-D distance, so it includes any height
						// difference between the first and last coin.
						currentCoinsGenLength = Vector3.Distance(lastCoinPos, firstCoinPos);
						distFromLastCoinsGenEnd = Vector3.Distance( new Vector3( lastCoinPos.x, lastCoinPos.y, genPointTransform.position.z), lastCoinPos);
						distFromLastStar = Vector3.Distance( new Vector3( lastStarPos.x, lastStarPos.y, genPointTransform.position.z), lastStarPos);
						distFromLastMagnet = Vector3.Distance( new Vector3( lastMagnetPos.x, lastMagnetPos.y, genPointTransform.position.z), lastMagnetPos);
						distFromLastGun = Vector3.Distance( new Vector3( lastGunPos.x, lastGunPos.y, genPointTransform.position.z), lastGunPos);
					}
					else if ( (PlayerHandler.currentDir == PlayerHandler.DIR_LEFT) ||
					     	  (PlayerHandler.currentDir == PlayerHandler.DIR_RIGHT) )
					{
						distFromLastCoinsGeneration = Vector3.Distance( new Vector3( genPointTransform.position.x, lastCoinsGenerationPos.y, lastCoinsGenerationPos.z), lastCoinsGenerationPos);
						currentCoinsGenLength = Vector3.Distance(lastCoinPos, firstCoinPos);
						distFromLastCoinsGenEnd = Vector3.Distance( new Vector3( genPointTransform.position.x, lastCoinPos.y, lastCoinPos.z), lastCoinPos);
						distFromLastStar = Vector3.Distance( new Vector3( genPointTransform.position.x, lastStarPos.y, lastStarPos.z), lastStarPos);
						distFromLastMagnet = Vector3.Distance( new Vector3( genPointTransform.position.x, lastMagnetPos.y, lastMagnetPos.z), lastMagnetPos);
						distFromLastGun = Vector3.Distance( new Vector3( genPointTransform.position.x, lastGunPos.y, lastGunPos.z), lastGunPos);
					}

					// Refreshes the shared gap after an obstacle or enemy was just placed.
					if (generationAllowed)
					{
						generationAllowed = false;
						if ( (PlayerHandler.currentDir == PlayerHandler.DIR_UP) ||
						     (PlayerHandler.currentDir == PlayerHandler.DIR_DOWN) )
						{
							distFromLastGenObject = Vector3.Distance( new Vector3( lastGeneratedElementPos.x, lastGeneratedElementPos.y, genPointTransform.position.z), lastGeneratedElementPos);
						}
						else if ( (PlayerHandler.currentDir == PlayerHandler.DIR_LEFT) ||
						     	  (PlayerHandler.currentDir == PlayerHandler.DIR_RIGHT) )
						{
							distFromLastGenObject = Vector3.Distance( new Vector3( genPointTransform.position.x, lastGeneratedElementPos.y, lastGeneratedElementPos.z), lastGeneratedElementPos);
						}
					}

					// CHECKING FOR STARS GENERATION
					if (distFromLastStar >= DEFAULT_STARS_GEN_DIST + (DEFAULT_STARS_GEN_DIST*6 - LoopHandler.starsFrequencyLevel*DEFAULT_STARS_GEN_DIST) &&
						bonusMagnetList[0].isFree &&
						distFromLastGenObject >= DEFAULT_DIST_BTW_ELEMENTS)
					{
						// Reached only when the star spacing 250 × (7 − starsFrequencyLevel) is
						// covered (1000 at level 3), the magnet pickup is free, and the element
						// gap allows it. Range(0, 101) yields 0 to 100, so a probability of P
						// succeeds on P of 101 values.
						if (Random.Range(0, 101) < LevelsConfigurator.BONUS_STAR_PROB)
						{
							// Stars, magnets and guns go only to the two half-lane spots: 1–50
							// beside the right point, 51–100 beside the left.
							laneRoll = Random.Range(1, 101);
							if (PlayerHandler.currentDir == PlayerHandler.DIR_UP)
							{
								// boxPosScale is reused as the second InitElement argument,
								// holding a y value of 0, 180, 270 or 90 depending on the
								// direction.
								boxPosScale = new Vector3(0, 0, 0);
								if (laneRoll <= 50)
								{
									genPos = new Vector3(PlayerHandler.rightPoint.x+(PlayerHandler.LANE_HALF_WIDTH*0.5f), bonusStarPrefab.position.y+currentYGenPos, genPointTransform.position.z);
								}
								else if (laneRoll <= 100)
								{
									genPos = new Vector3(PlayerHandler.leftPoint.x-(PlayerHandler.LANE_HALF_WIDTH*0.5f), bonusStarPrefab.position.y+currentYGenPos, genPointTransform.position.z);
								}
							}
							else if (PlayerHandler.currentDir == PlayerHandler.DIR_DOWN)
							{
								boxPosScale = new Vector3(0, 180, 0);
								if (laneRoll <= 50)
								{
									genPos = new Vector3(PlayerHandler.rightPoint.x-(PlayerHandler.LANE_HALF_WIDTH*0.5f), bonusStarPrefab.position.y+currentYGenPos, genPointTransform.position.z);
								}
								else if (laneRoll <= 100)
								{
									genPos = new Vector3(PlayerHandler.leftPoint.x+(PlayerHandler.LANE_HALF_WIDTH*0.5f), bonusStarPrefab.position.y+currentYGenPos, genPointTransform.position.z);
								}
							}
							else if (PlayerHandler.currentDir == PlayerHandler.DIR_LEFT)
							{
								boxPosScale = new Vector3(0, 270, 0);
								if (laneRoll <= 50)
								{
									genPos = new Vector3(genPointTransform.position.x, bonusStarPrefab.position.y+currentYGenPos, PlayerHandler.rightPoint.z+(PlayerHandler.LANE_HALF_WIDTH*0.5f));
								}
								else if (laneRoll <= 100)
								{
									genPos = new Vector3(genPointTransform.position.x, bonusStarPrefab.position.y+currentYGenPos, PlayerHandler.leftPoint.z-(PlayerHandler.LANE_HALF_WIDTH*0.5f));
								}
							}
							else if (PlayerHandler.currentDir == PlayerHandler.DIR_RIGHT)
							{
								boxPosScale = new Vector3(0, 90, 0);
								if (laneRoll <= 50)
								{
									genPos = new Vector3(genPointTransform.position.x, bonusStarPrefab.position.y+currentYGenPos, PlayerHandler.rightPoint.z-(PlayerHandler.LANE_HALF_WIDTH*0.5f));
								}
								else if (laneRoll <= 100)
								{
									genPos = new Vector3(genPointTransform.position.x, bonusStarPrefab.position.y+currentYGenPos, PlayerHandler.leftPoint.z+(PlayerHandler.LANE_HALF_WIDTH*0.5f));
								}
							}
							
							// The single star slot; if the star is still in play, nothing spawns
							// and the star anchor stays where it was.
							foreach( BonusHandler item in bonusStarList )
							{
								bonusHandler = item;
								if (bonusHandler.isFree)
								{
									bonusHandler.InitElement(genPos, boxPosScale);
									lastStarPos = genPos;
									generationAllowed = true;
									lastGeneratedElementType = STAR_TYPE;
									lastGeneratedElementPos = lastStarPos;
									break;
								}
							}
						}
						else
						{
							// A failed chance roll postpones the star: its anchor moves to the
							// last generated item, so the full star spacing must be covered again
							// from there.
							lastStarPos = lastGeneratedElementPos;
						}
						// Right after a star is placed at the generation point this gap is 0,
						// below DEFAULT_DIST_BTW_ELEMENTS. So no magnet or gun follows in the same
						// frame, and coins wait too because the last type is now STAR_TYPE.
						if (generationAllowed)
						{
							generationAllowed = false;
							if ( (PlayerHandler.currentDir == PlayerHandler.DIR_UP) ||
								 (PlayerHandler.currentDir == PlayerHandler.DIR_DOWN) )
							{
								distFromLastGenObject = Vector3.Distance( new Vector3( lastGeneratedElementPos.x, lastGeneratedElementPos.y, genPointTransform.position.z), lastGeneratedElementPos);
							}
							else if ( (PlayerHandler.currentDir == PlayerHandler.DIR_LEFT) ||
								 	  (PlayerHandler.currentDir == PlayerHandler.DIR_RIGHT) )
							{
								distFromLastGenObject = Vector3.Distance( new Vector3( genPointTransform.position.x, lastGeneratedElementPos.y, lastGeneratedElementPos.z), lastGeneratedElementPos);
							}
						}
					}

					// MAGNETS

					// CHECKING FOR MAGNETS GENERATION
					if (distFromLastMagnet >= DEFAULT_MAGNETS_GEN_DIST + (DEFAULT_MAGNETS_GEN_DIST*6 - LoopHandler.magnetDurationLevel*DEFAULT_MAGNETS_GEN_DIST) &&
						bonusStarList[0].isFree &&
						distFromLastGenObject >= DEFAULT_DIST_BTW_ELEMENTS)
					{
						// Magnet spacing is 175 × (7 − magnetDurationLevel), and the star pickup
						// must be free. Star and magnet each block the other while either pickup
						// is in play.
						if (Random.Range(0, 101) < LevelsConfigurator.BONUS_MAGNET_PROB)
						{
							laneRoll = Random.Range(1, 101);
							if (PlayerHandler.currentDir == PlayerHandler.DIR_UP)
							{
								boxPosScale = new Vector3(0, 0, 0);
								if (laneRoll <= 50)
								{
									genPos = new Vector3(PlayerHandler.rightPoint.x+(PlayerHandler.LANE_HALF_WIDTH*0.5f), bonusMagnetPrefab.position.y+currentYGenPos, genPointTransform.position.z);
								}
								else if (laneRoll <= 100)
								{
									genPos = new Vector3(PlayerHandler.leftPoint.x-(PlayerHandler.LANE_HALF_WIDTH*0.5f), bonusMagnetPrefab.position.y+currentYGenPos, genPointTransform.position.z);
								}
							}
							else if (PlayerHandler.currentDir == PlayerHandler.DIR_DOWN)
							{
								boxPosScale = new Vector3(0, 180, 0);
								if (laneRoll <= 50)
								{
									genPos = new Vector3(PlayerHandler.rightPoint.x-(PlayerHandler.LANE_HALF_WIDTH*0.5f), bonusMagnetPrefab.position.y+currentYGenPos, genPointTransform.position.z);
								}
								else if (laneRoll <= 100)
								{
									genPos = new Vector3(PlayerHandler.leftPoint.x+(PlayerHandler.LANE_HALF_WIDTH*0.5f), bonusMagnetPrefab.position.y+currentYGenPos, genPointTransform.position.z);
								}
							}
							else if (PlayerHandler.currentDir == PlayerHandler.DIR_LEFT)
							{
								boxPosScale = new Vector3(0, 270, 0);
								if (laneRoll <= 50)
								{
									genPos = new Vector3(genPointTransform.position.x, bonusMagnetPrefab.position.y+currentYGenPos, PlayerHandler.rightPoint.z+(PlayerHandler.LANE_HALF_WIDTH*0.5f));
								}
								else if (laneRoll <= 100)
								{
									genPos = new Vector3(genPointTransform.position.x, bonusMagnetPrefab.position.y+currentYGenPos, PlayerHandler.leftPoint.z-(PlayerHandler.LANE_HALF_WIDTH*0.5f));
								}
							}
							else if (PlayerHandler.currentDir == PlayerHandler.DIR_RIGHT)
							{
								boxPosScale = new Vector3(0, 90, 0);
								if (laneRoll <= 50)
								{
									genPos = new Vector3(genPointTransform.position.x, bonusMagnetPrefab.position.y+currentYGenPos, PlayerHandler.rightPoint.z-(PlayerHandler.LANE_HALF_WIDTH*0.5f));
								}
								else if (laneRoll <= 100)
								{
									genPos = new Vector3(genPointTransform.position.x, bonusMagnetPrefab.position.y+currentYGenPos, PlayerHandler.leftPoint.z+(PlayerHandler.LANE_HALF_WIDTH*0.5f));
								}
							}
							// Single magnet slot, handled like the star.
							foreach( BonusHandler item in bonusMagnetList )
							{
								bonusHandler = item;
								if (bonusHandler.isFree)
								{
									bonusHandler.InitElement(genPos, boxPosScale);
									lastMagnetPos = genPos;
									generationAllowed = true;
									lastGeneratedElementType = MAGNET_TYPE;
									lastGeneratedElementPos = lastMagnetPos;
									break;
								}
							}
						}
						else
						{
							// A failed magnet roll moves its anchor to the last generated item,
							// postponing the next try by the full magnet spacing.
							lastMagnetPos = lastGeneratedElementPos;
						}
						if (generationAllowed)
						{
							generationAllowed = false;
							if ( (PlayerHandler.currentDir == PlayerHandler.DIR_UP) ||
								 (PlayerHandler.currentDir == PlayerHandler.DIR_DOWN) )
							{
								distFromLastGenObject = Vector3.Distance( new Vector3( lastGeneratedElementPos.x, lastGeneratedElementPos.y, genPointTransform.position.z), lastGeneratedElementPos);
							}
							else if ( (PlayerHandler.currentDir == PlayerHandler.DIR_LEFT) ||
								 	  (PlayerHandler.currentDir == PlayerHandler.DIR_RIGHT) )
							{
								distFromLastGenObject = Vector3.Distance( new Vector3( genPointTransform.position.x, lastGeneratedElementPos.y, lastGeneratedElementPos.z), lastGeneratedElementPos);
							}
						}
					}

					// GUNS

					// CHECKING FOR GUN GENERATION
					if (distFromLastGun >= DEFAULT_GUNS_GEN_DIST &&
						distFromLastGenObject >= DEFAULT_DIST_BTW_ELEMENTS &&
						PlayerHandler.gunEnabled)
					{
						// The fixed 200-unit spacing applies with no level scaling, and the player
						// must be able to use guns.
						if (Random.Range(0, 101) < LevelsConfigurator.WPN_GUN_PROB)
						{
							laneRoll = Random.Range(1, 101);
							if (PlayerHandler.currentDir == PlayerHandler.DIR_UP)
							{
								boxPosScale = new Vector3(0, 0, 0);
								if (laneRoll <= 50)
								{
									genPos = new Vector3(PlayerHandler.rightPoint.x+(PlayerHandler.LANE_HALF_WIDTH*0.5f), bonusGunPrefab.position.y+currentYGenPos, genPointTransform.position.z);
								}
								else if (laneRoll <= 100)
								{
									genPos = new Vector3(PlayerHandler.leftPoint.x-(PlayerHandler.LANE_HALF_WIDTH*0.5f), bonusGunPrefab.position.y+currentYGenPos, genPointTransform.position.z);
								}
							}
							else if (PlayerHandler.currentDir == PlayerHandler.DIR_DOWN)
							{
								boxPosScale = new Vector3(0, 180, 0);
								if (laneRoll <= 50)
								{
									genPos = new Vector3(PlayerHandler.rightPoint.x-(PlayerHandler.LANE_HALF_WIDTH*0.5f), bonusGunPrefab.position.y+currentYGenPos, genPointTransform.position.z);
								}
								else if (laneRoll <= 100)
								{
									genPos = new Vector3(PlayerHandler.leftPoint.x+(PlayerHandler.LANE_HALF_WIDTH*0.5f), bonusGunPrefab.position.y+currentYGenPos, genPointTransform.position.z);
								}
							}
							else if (PlayerHandler.currentDir == PlayerHandler.DIR_LEFT)
							{
								boxPosScale = new Vector3(0, 270, 0);
								if (laneRoll <= 50)
								{
									genPos = new Vector3(genPointTransform.position.x, bonusGunPrefab.position.y+currentYGenPos, PlayerHandler.rightPoint.z+(PlayerHandler.LANE_HALF_WIDTH*0.5f));
								}
								else if (laneRoll <= 100)
								{
									genPos = new Vector3(genPointTransform.position.x, bonusGunPrefab.position.y+currentYGenPos, PlayerHandler.leftPoint.z-(PlayerHandler.LANE_HALF_WIDTH*0.5f));
								}
							}
							else if (PlayerHandler.currentDir == PlayerHandler.DIR_RIGHT)
							{
								boxPosScale = new Vector3(0, 90, 0);
								if (laneRoll <= 50)
								{
									genPos = new Vector3(genPointTransform.position.x, bonusGunPrefab.position.y+currentYGenPos, PlayerHandler.rightPoint.z-(PlayerHandler.LANE_HALF_WIDTH*0.5f));
								}
								else if (laneRoll <= 100)
								{
									genPos = new Vector3(genPointTransform.position.x, bonusGunPrefab.position.y+currentYGenPos, PlayerHandler.leftPoint.z+(PlayerHandler.LANE_HALF_WIDTH*0.5f));
								}
							}
							// Single gun slot; the drops in GenerateRandomBonus use separate
							// pools.
							foreach( BonusHandler item in bonusGunList )
							{
								bonusHandler = item;
								if (bonusHandler.isFree)
								{
									bonusHandler.InitElement(genPos, boxPosScale);
									lastGunPos = genPos;
									generationAllowed = true;
									lastGeneratedElementType = WPN_GUN_TYPE;
									lastGeneratedElementPos = lastGunPos;
									break;
								}
							}
						}
						else
						{
							// A failed gun roll postpones the next gun by 200 units from the last
							// generated item.
							lastGunPos = lastGeneratedElementPos;
						}
						if (generationAllowed)
						{
							generationAllowed = false;
							if ( (PlayerHandler.currentDir == PlayerHandler.DIR_UP) ||
								 (PlayerHandler.currentDir == PlayerHandler.DIR_DOWN) )
							{
								distFromLastGenObject = Vector3.Distance( new Vector3( lastGeneratedElementPos.x, lastGeneratedElementPos.y, genPointTransform.position.z), lastGeneratedElementPos);
							}
							else if ( (PlayerHandler.currentDir == PlayerHandler.DIR_LEFT) ||
								 	  (PlayerHandler.currentDir == PlayerHandler.DIR_RIGHT) )
							{
								distFromLastGenObject = Vector3.Distance( new Vector3( genPointTransform.position.x, lastGeneratedElementPos.y, lastGeneratedElementPos.z), lastGeneratedElementPos);
							}
						}
					}

					// COINS

					// CHECKING FOR COINS PATH GENERATION
					if (distFromLastCoinsGeneration >= DEFAULT_COINS_GEN_DIST)
					{
						// A run may keep growing while it is at most 100 units long. The first
						// frame it is longer, the else branch below closes it.
						if ( (currentCoinsGenLength <= DEFAULT_COINS_GEN_LENGHT) )
						{
							// A run may follow a coin or an enemy right away. After any other item
							// it needs the usual element gap.
							if ( (lastGeneratedElementType == COIN_TYPE) ||
								 (lastGeneratedElementType == ENEMY_TYPE) ||
								 (distFromLastGenObject >= DEFAULT_DIST_BTW_ELEMENTS) )
							{
								coinsGenContinous = true;
								if (!startCoinsGen)
								{
									startCoinsGen = true;
									// First coin of a new run: both ends start at the generation
									// point, so the run length starts at 0.
									lastCoinPos = genPointTransform.position;
									firstCoinPos = lastCoinPos;
								}

								// Tests z only, whatever the direction. If the last coin's z is 40
								// or more above the generation point's z, the chain restarts at
								// the generation point instead of filling that gap.
								if (lastCoinPos.z >= genPointTransform.position.z+40)
								{
									lastCoinPos = genPointTransform.position;
								}

								// Lays as many coins as fit this frame. In lane modes each pass
								// needs the generation point at least one spacing past the last
								// coin. Moving up with the last coin at z 100 and the generation
								// point at 90, coins go to 96 and 92; then 92 ≥ 94 fails and the
								// loop stops.
								while(coinsGenContinous)
								{
									// COINS CLEARING 
									// BACK
									//---------------------------------------------------------------

									if ( ( (coinsGenMode != COINS_MODE_WAVE_CT) && 
										   (coinsGenMode != COINS_MODE_WAVE_LX) && 
										   (coinsGenMode != COINS_MODE_WAVE_RX) ) )
									{
										// MOVE UP
										if (PlayerHandler.currentDir == PlayerHandler.DIR_UP)
										{
											// Lane modes lay coins toward decreasing z when moving
											// up, increasing z down, increasing x left and
											// decreasing x right. Wave modes skip these tests, so
											// a wave ends only at phase π, a blocked probe or an
											// empty pool.
											if (!(lastCoinPos.z >= genPointTransform.position.z+DEFAULT_DIST_BTW_COINS))
											{
												coinsGenContinous = false;
												break;
											}
										}
										
										// MOVE DOWN
										if (PlayerHandler.currentDir == PlayerHandler.DIR_DOWN)
										{
											if (!(lastCoinPos.z <= genPointTransform.position.z-DEFAULT_DIST_BTW_COINS))
											{
												coinsGenContinous = false;
												break;
											}
										}
										
										// MOVE LEFT
										if (PlayerHandler.currentDir == PlayerHandler.DIR_LEFT)
										{
											if (!(lastCoinPos.x <= genPointTransform.position.x-DEFAULT_DIST_BTW_COINS))
											{
												coinsGenContinous = false;
												break;
											}
										}
										
										// MOVE RIGHT
										if (PlayerHandler.currentDir == PlayerHandler.DIR_RIGHT)
										{
											if (!(lastCoinPos.x >= genPointTransform.position.x+DEFAULT_DIST_BTW_COINS))
											{
												coinsGenContinous = false;
												break;
											}
										}
									}

									//---------------------------------------------------------------
									// COINS CLEARING END 

									// COINS MODE STATE CHANGING 
										if ( (coinsGenMode == COINS_MODE_CENTER ||
										      coinsGenMode == COINS_MODE_LEFT ||
										      coinsGenMode == COINS_MODE_RIGHT) &&
										     (coinsGenCount > 5) )
										{
											// Lane modes switch after six coins and keep laying in
											// the new mode. From CENTER: 1–25 stays, 26–50
											// CENTER_LX, 51–75 CENTER_RX, 76–100 a center wave.
											// LEFT and RIGHT split thirds between their offset
											// mode, themselves and their wave.
											sinAcc = 0;
											coinsGenCount = 0;
											waveModeStarted = false;
											coinRoll = Random.Range(1, 101);
											if (coinsGenMode == COINS_MODE_CENTER) 
											{
												if (coinRoll <= 25) {
													coinsGenMode = COINS_MODE_CENTER; 
												} else if (coinRoll <= 50) {
													coinsGenMode = COINS_MODE_CENTER_LX; 
												} else if (coinRoll <= 75) {
													coinsGenMode = COINS_MODE_CENTER_RX; 
												} else if (coinRoll <= 100) {
													coinsGenMode = COINS_MODE_WAVE_CT; 
													waveModeStarted = true;
												}
											} else if (coinsGenMode == COINS_MODE_LEFT) 
											{
												if (coinRoll <= 33) {
													coinsGenMode = COINS_MODE_CENTER_LX; 
												} else if (coinRoll <= 66) {
													coinsGenMode = COINS_MODE_LEFT; 
												} else if (coinRoll <= 100) {
													coinsGenMode = COINS_MODE_WAVE_LX; 
													waveModeStarted = true;
												}
											} else if (coinsGenMode == COINS_MODE_RIGHT) 
											{
												if (coinRoll <= 33) {
													coinsGenMode = COINS_MODE_CENTER_RX; 
												} else if (coinRoll <= 66) {
													coinsGenMode = COINS_MODE_RIGHT; 
												} else if (coinRoll <= 100) {
													coinsGenMode = COINS_MODE_WAVE_RX; 
													waveModeStarted = true;
												}
											}
										}
										else if ( (coinsGenMode == COINS_MODE_CENTER_LX || 
										           coinsGenMode == COINS_MODE_CENTER_RX) &&
										          (coinsGenCount > 5) )
										{
											// Offset modes move to CENTER, stay, or go to their
											// matching side lane, each on a third of the rolls.
											sinAcc = 0;
											coinsGenCount = 0;
											waveModeStarted = false;
											coinRoll = Random.Range(1, 101);
											if (coinsGenMode == COINS_MODE_CENTER_LX) 
											{
												if (coinRoll <= 33) {
													coinsGenMode = COINS_MODE_CENTER; 
												} else if (coinRoll <= 66) {
													coinsGenMode = COINS_MODE_CENTER_LX; 
												} else if (coinRoll <= 100) {
													coinsGenMode = COINS_MODE_LEFT; 
												}
											} else if (coinsGenMode == COINS_MODE_CENTER_RX) 
											{
												if (coinRoll <= 33) {
													coinsGenMode = COINS_MODE_CENTER; 
												} else if (coinRoll <= 66) {
													coinsGenMode = COINS_MODE_CENTER_RX; 
												} else if (coinRoll <= 100) {
													coinsGenMode = COINS_MODE_RIGHT; 
												}
											}
										}
										else if ( (coinsGenMode == COINS_MODE_WAVE_CT || 
										           coinsGenMode == COINS_MODE_WAVE_LX || 
										           coinsGenMode == COINS_MODE_WAVE_RX) &&
										          (sinAcc >= 3.1415926535897932384626433832795f) )
										{
											// A wave ends once its phase reaches π. The next mode
											// is rolled here, but the loop stops, so the new mode
											// starts on a later frame.
											sinAcc = 0;
											coinsGenCount = 0;
											waveModeStarted = false;
											coinRoll = Random.Range(1, 101);
											if (coinsGenMode == COINS_MODE_WAVE_CT) 
											{
												if (coinRoll <= 33) {
													coinsGenMode = COINS_MODE_CENTER; 
												} else if (coinRoll <= 66) {
													coinsGenMode = COINS_MODE_CENTER_LX; 
												} else if (coinRoll <= 100) {
													coinsGenMode = COINS_MODE_CENTER_RX; 
												} 
											} else if (coinsGenMode == COINS_MODE_WAVE_LX) 
											{
												if (coinRoll <= 50) {
													coinsGenMode = COINS_MODE_LEFT; 
												} else if (coinRoll <= 100) {
													coinsGenMode = COINS_MODE_CENTER_LX; 
												} 
											} else if (coinsGenMode == COINS_MODE_WAVE_RX) 
											{
												if (coinRoll <= 50) {
													coinsGenMode = COINS_MODE_RIGHT; 
												} else if (coinRoll <= 100) {
													coinsGenMode = COINS_MODE_CENTER_RX; 
												} 
											}
											//---------------------------------------------------------------
											coinsGenContinous = false;
											break;
										}
									//---------------------------------------------------------------
									// COINS MODE STATE CHANGING END

									if ( (coinsGenMode == COINS_MODE_WAVE_CT || 
									  	  coinsGenMode == COINS_MODE_WAVE_LX || 
									  	  coinsGenMode == COINS_MODE_WAVE_RX) &&
										 (sinAcc > 0) && (!waveModeStarted) )
									{
										// Coins after a wave's first are packed 1 unit apart. The
										// wave's first coin and every non-wave coin use 4.
										DEFAULT_DIST_BTW_COINS = 1;
									}
									else
									{
										DEFAULT_DIST_BTW_COINS = 4;
									}

									// Coin probes use radius 1.5.
									checkRadius = 1.5f;
									// The phase steps by π × 0.1 per coin, so a wave spans about
									// ten coins. Every wave coin also gets an extra 1.2 of height
									// on top of the sine arc.
									const float COINS_GEN_WAVE_Z_OFFSET = 0.1f;
									const float COINS_GEN_WAVE_Y_OFFSET = 1.2f;

									if (PlayerHandler.currentDir == PlayerHandler.DIR_UP)
									{
										boxPosScale = new Vector3(0, 0, 0);
										// offsetPos is a one-unit step along the travel axis and
										// sets the coin probe's length.
										offsetPos = new Vector3(0, 0, 1);

										if (coinsGenMode == COINS_MODE_CENTER) {
											genPos = new Vector3(PlayerHandler.centerPoint.x, bonusCoin01Prefab.position.y+currentYGenPos, genPointTransform.position.z);
										} else if (coinsGenMode == COINS_MODE_LEFT) {
											genPos = new Vector3(PlayerHandler.leftPoint.x, bonusCoin01Prefab.position.y+currentYGenPos, genPointTransform.position.z);
										} else if (coinsGenMode == COINS_MODE_RIGHT) {
											genPos = new Vector3(PlayerHandler.rightPoint.x, bonusCoin01Prefab.position.y+currentYGenPos, genPointTransform.position.z);
										} else if (coinsGenMode == COINS_MODE_CENTER_LX) {
											genPos = new Vector3(PlayerHandler.centerPoint.x+(PlayerHandler.LANE_HALF_WIDTH*0.5f), bonusCoin01Prefab.position.y+currentYGenPos, genPointTransform.position.z);
										} else if (coinsGenMode == COINS_MODE_CENTER_RX) {
											genPos = new Vector3(PlayerHandler.centerPoint.x-(PlayerHandler.LANE_HALF_WIDTH*0.5f), bonusCoin01Prefab.position.y+currentYGenPos, genPointTransform.position.z);
										} else if (coinsGenMode == COINS_MODE_WAVE_CT || 
													  coinsGenMode == COINS_MODE_WAVE_LX || 
													  coinsGenMode == COINS_MODE_WAVE_RX) {
											// Height is base + sin(phase) × PLAYER_BASE_MAX_Y +
											// 1.2. At phase π/2 a coin sits a full
											// PLAYER_BASE_MAX_Y above the arc's ends. The clamp
											// keeps sin at 0 for the last coin, so the arc lands
											// back at base plus 1.2.
											sinAcc += 3.1415926535897932384626433832795f * COINS_GEN_WAVE_Z_OFFSET;
											if (sinAcc > 3.1415926535897932384626433832795f)
											{
												sinAcc = 3.1415926535897932384626433832795f;
											}
											if (coinsGenMode == COINS_MODE_WAVE_CT) {
												genPos = new Vector3(PlayerHandler.centerPoint.x, bonusCoin01Prefab.position.y+currentYGenPos+Mathf.Sin(sinAcc)*PlayerHandler.PLAYER_BASE_MAX_Y+COINS_GEN_WAVE_Y_OFFSET, genPointTransform.position.z);
											} else if (coinsGenMode == COINS_MODE_WAVE_LX) {
												genPos = new Vector3(PlayerHandler.leftPoint.x, bonusCoin01Prefab.position.y+currentYGenPos+Mathf.Sin(sinAcc)*PlayerHandler.PLAYER_BASE_MAX_Y+COINS_GEN_WAVE_Y_OFFSET, genPointTransform.position.z);
											} else if (coinsGenMode == COINS_MODE_WAVE_RX) {
												genPos = new Vector3(PlayerHandler.rightPoint.x, bonusCoin01Prefab.position.y+currentYGenPos+Mathf.Sin(sinAcc)*PlayerHandler.PLAYER_BASE_MAX_Y+COINS_GEN_WAVE_Y_OFFSET, genPointTransform.position.z);
											}
										}

										// Snaps the coin to one spacing past the last coin, so
										// gaps stay even however far the generation point moved
										// this frame. The generation point's own z is kept only
										// when it already sits exactly one spacing away.
										if (Mathf.Abs(genPointTransform.position.z-lastCoinPos.z) != DEFAULT_DIST_BTW_COINS)
										{
											genPos.z = lastCoinPos.z-DEFAULT_DIST_BTW_COINS;
										}
									}
									else if (PlayerHandler.currentDir == PlayerHandler.DIR_DOWN)
									{
										// The second InitElement argument again carries a
										// per-direction y value of 180 here.
										boxPosScale = new Vector3(0, 180, 0);
										offsetPos = new Vector3(0, 0, -1);

										if (coinsGenMode == COINS_MODE_CENTER) {
											genPos = new Vector3(PlayerHandler.centerPoint.x, bonusCoin01Prefab.position.y+currentYGenPos, genPointTransform.position.z);
										} else if (coinsGenMode == COINS_MODE_LEFT) {
											genPos = new Vector3(PlayerHandler.leftPoint.x, bonusCoin01Prefab.position.y+currentYGenPos, genPointTransform.position.z);
										} else if (coinsGenMode == COINS_MODE_RIGHT) {
											genPos = new Vector3(PlayerHandler.rightPoint.x, bonusCoin01Prefab.position.y+currentYGenPos, genPointTransform.position.z);
										} else if (coinsGenMode == COINS_MODE_CENTER_LX) {
											genPos = new Vector3(PlayerHandler.centerPoint.x-(PlayerHandler.LANE_HALF_WIDTH*0.5f), bonusCoin01Prefab.position.y+currentYGenPos, genPointTransform.position.z);
										} else if (coinsGenMode == COINS_MODE_CENTER_RX) {
											genPos = new Vector3(PlayerHandler.centerPoint.x+(PlayerHandler.LANE_HALF_WIDTH*0.5f), bonusCoin01Prefab.position.y+currentYGenPos, genPointTransform.position.z);
										} else if (coinsGenMode == COINS_MODE_WAVE_CT || 
													  coinsGenMode == COINS_MODE_WAVE_LX || 
													  coinsGenMode == COINS_MODE_WAVE_RX) {
											sinAcc += 3.1415926535897932384626433832795f * COINS_GEN_WAVE_Z_OFFSET;
											if (sinAcc > 3.1415926535897932384626433832795f)
											{
												sinAcc = 3.1415926535897932384626433832795f;
											}
											if (coinsGenMode == COINS_MODE_WAVE_CT) {
												genPos = new Vector3(PlayerHandler.centerPoint.x, bonusCoin01Prefab.position.y+currentYGenPos+Mathf.Sin(sinAcc)*PlayerHandler.PLAYER_BASE_MAX_Y+COINS_GEN_WAVE_Y_OFFSET, genPointTransform.position.z);
											} else if (coinsGenMode == COINS_MODE_WAVE_LX) {
												genPos = new Vector3(PlayerHandler.leftPoint.x, bonusCoin01Prefab.position.y+currentYGenPos+Mathf.Sin(sinAcc)*PlayerHandler.PLAYER_BASE_MAX_Y+COINS_GEN_WAVE_Y_OFFSET, genPointTransform.position.z);
											} else if (coinsGenMode == COINS_MODE_WAVE_RX) {
												genPos = new Vector3(PlayerHandler.rightPoint.x, bonusCoin01Prefab.position.y+currentYGenPos+Mathf.Sin(sinAcc)*PlayerHandler.PLAYER_BASE_MAX_Y+COINS_GEN_WAVE_Y_OFFSET, genPointTransform.position.z);
											}
										}

										if (Mathf.Abs(genPointTransform.position.z-lastCoinPos.z) != DEFAULT_DIST_BTW_COINS)
										{
											// Moving down, coins advance toward increasing z.
											genPos.z = lastCoinPos.z+DEFAULT_DIST_BTW_COINS;
										}
									}
									else if (PlayerHandler.currentDir == PlayerHandler.DIR_LEFT)
									{
										boxPosScale = new Vector3(0, 270, 0);
										offsetPos = new Vector3(-1, 0, 0);

										if (coinsGenMode == COINS_MODE_CENTER) {
											genPos = new Vector3(genPointTransform.position.x, bonusCoin01Prefab.position.y+currentYGenPos, PlayerHandler.centerPoint.z);
										} else if (coinsGenMode == COINS_MODE_LEFT) {
											genPos = new Vector3(genPointTransform.position.x, bonusCoin01Prefab.position.y+currentYGenPos, PlayerHandler.leftPoint.z);
										} else if (coinsGenMode == COINS_MODE_RIGHT) {
											genPos = new Vector3(genPointTransform.position.x, bonusCoin01Prefab.position.y+currentYGenPos, PlayerHandler.rightPoint.z);
										} else if (coinsGenMode == COINS_MODE_CENTER_LX) {
											genPos = new Vector3(genPointTransform.position.x, bonusCoin01Prefab.position.y+currentYGenPos, PlayerHandler.centerPoint.z+(PlayerHandler.LANE_HALF_WIDTH*0.5f));
										} else if (coinsGenMode == COINS_MODE_CENTER_RX) {
											genPos = new Vector3(genPointTransform.position.x, bonusCoin01Prefab.position.y+currentYGenPos, PlayerHandler.centerPoint.z-(PlayerHandler.LANE_HALF_WIDTH*0.5f));
										} else if (coinsGenMode == COINS_MODE_WAVE_CT || 
													  coinsGenMode == COINS_MODE_WAVE_LX || 
													  coinsGenMode == COINS_MODE_WAVE_RX) {
											sinAcc += 3.1415926535897932384626433832795f * COINS_GEN_WAVE_Z_OFFSET;
											if (sinAcc > 3.1415926535897932384626433832795f)
											{
												sinAcc = 3.1415926535897932384626433832795f;
											}
											if (coinsGenMode == COINS_MODE_WAVE_CT) {
												genPos = new Vector3(genPointTransform.position.x, bonusCoin01Prefab.position.y+currentYGenPos+Mathf.Sin(sinAcc)*PlayerHandler.PLAYER_BASE_MAX_Y+COINS_GEN_WAVE_Y_OFFSET, PlayerHandler.centerPoint.z);
											} else if (coinsGenMode == COINS_MODE_WAVE_LX) {
												genPos = new Vector3(genPointTransform.position.x, bonusCoin01Prefab.position.y+currentYGenPos+Mathf.Sin(sinAcc)*PlayerHandler.PLAYER_BASE_MAX_Y+COINS_GEN_WAVE_Y_OFFSET, PlayerHandler.leftPoint.z);
											} else if (coinsGenMode == COINS_MODE_WAVE_RX) {
												genPos = new Vector3(genPointTransform.position.x, bonusCoin01Prefab.position.y+currentYGenPos+Mathf.Sin(sinAcc)*PlayerHandler.PLAYER_BASE_MAX_Y+COINS_GEN_WAVE_Y_OFFSET, PlayerHandler.rightPoint.z);
											}
										}

										if (Mathf.Abs(genPointTransform.position.x-lastCoinPos.x) != DEFAULT_DIST_BTW_COINS)
										{
											// Moving left, coins advance toward increasing x.
											genPos.x = lastCoinPos.x+DEFAULT_DIST_BTW_COINS;
										}
									}
									else if (PlayerHandler.currentDir == PlayerHandler.DIR_RIGHT)
									{
										boxPosScale = new Vector3(0, 90, 0);
										offsetPos = new Vector3(1, 0, 0);

										if (coinsGenMode == COINS_MODE_CENTER) {
											genPos = new Vector3(genPointTransform.position.x, bonusCoin01Prefab.position.y+currentYGenPos, PlayerHandler.centerPoint.z);
										} else if (coinsGenMode == COINS_MODE_LEFT) {
											genPos = new Vector3(genPointTransform.position.x, bonusCoin01Prefab.position.y+currentYGenPos, PlayerHandler.leftPoint.z);
										} else if (coinsGenMode == COINS_MODE_RIGHT) {
											genPos = new Vector3(genPointTransform.position.x, bonusCoin01Prefab.position.y+currentYGenPos, PlayerHandler.rightPoint.z);
										} else if (coinsGenMode == COINS_MODE_CENTER_LX) {
											genPos = new Vector3(genPointTransform.position.x, bonusCoin01Prefab.position.y+currentYGenPos, PlayerHandler.centerPoint.z-(PlayerHandler.LANE_HALF_WIDTH*0.5f));
										} else if (coinsGenMode == COINS_MODE_CENTER_RX) {
											genPos = new Vector3(genPointTransform.position.x, bonusCoin01Prefab.position.y+currentYGenPos, PlayerHandler.centerPoint.z+(PlayerHandler.LANE_HALF_WIDTH*0.5f));
										} else if (coinsGenMode == COINS_MODE_WAVE_CT || 
													  coinsGenMode == COINS_MODE_WAVE_LX || 
													  coinsGenMode == COINS_MODE_WAVE_RX) {
											sinAcc += 3.1415926535897932384626433832795f * COINS_GEN_WAVE_Z_OFFSET;
											if (sinAcc > 3.1415926535897932384626433832795f)
											{
												sinAcc = 3.1415926535897932384626433832795f;
											}
											if (coinsGenMode == COINS_MODE_WAVE_CT) {
												genPos = new Vector3(genPointTransform.position.x, bonusCoin01Prefab.position.y+currentYGenPos+Mathf.Sin(sinAcc)*PlayerHandler.PLAYER_BASE_MAX_Y+COINS_GEN_WAVE_Y_OFFSET, PlayerHandler.centerPoint.z);
											} else if (coinsGenMode == COINS_MODE_WAVE_LX) {
												genPos = new Vector3(genPointTransform.position.x, bonusCoin01Prefab.position.y+currentYGenPos+Mathf.Sin(sinAcc)*PlayerHandler.PLAYER_BASE_MAX_Y+COINS_GEN_WAVE_Y_OFFSET, PlayerHandler.leftPoint.z);
											} else if (coinsGenMode == COINS_MODE_WAVE_RX) {
												genPos = new Vector3(genPointTransform.position.x, bonusCoin01Prefab.position.y+currentYGenPos+Mathf.Sin(sinAcc)*PlayerHandler.PLAYER_BASE_MAX_Y+COINS_GEN_WAVE_Y_OFFSET, PlayerHandler.rightPoint.z);
											}
										}

										if (Mathf.Abs(genPointTransform.position.x-lastCoinPos.x) != DEFAULT_DIST_BTW_COINS)
										{
											// Moving right, coins advance toward decreasing x.
											genPos.x = lastCoinPos.x-DEFAULT_DIST_BTW_COINS;
										}
									}

									canPlace = true;
									if (waveModeStarted)
									{
										// A wave's first coin probes 8 units the other way along
										// the axis and 0.25 lower, covering the stretch the wave
										// will occupy. Moving up, offset (0, 0, 1) becomes (0,
										// −0.25, −8).
										offsetPos = offsetPos*-8;
										offsetPos.y = offsetPos.y-0.25f;
									}
									// Coins avoid the two enemy layers and the star, magnet and
									// weapon layers.
									layerMask = 1 << (StageHandler.ENEMY_01 & 31) | 1 << (StageHandler.ENEMY_02 & 31) | 1 << (StageHandler.BONUS_STAR & 31) | 1 << (StageHandler.BONUS_MAGNET & 31) | 1 << (StageHandler.BONUS_WEAPON & 31);
									if (Physics.CheckCapsule(genPos, genPos+offsetPos, checkRadius, layerMask))
									{
										canPlace = false;
										if (waveModeStarted)
										{
											if ( (coinsGenMode == COINS_MODE_WAVE_CT) || 
												 (coinsGenMode == COINS_MODE_WAVE_LX) ||
												 (coinsGenMode == COINS_MODE_WAVE_RX) )
											{
												// A blocked first wave coin jumps the phase to π. On
												// the next frame the wave closes at once with a new
												// mode and no coins laid.
												sinAcc = 3.1415926535897932384626433832795f;
											}
										}
									}
									// Cleared after each probe, so later wave coins use the short
									// capsule and the 1-unit spacing.
									waveModeStarted = false;
									coinRoll = Random.Range(1, 101);
									// Per-level tier tables: at level 3, 1–75 gives tier 01, 76–90
									// tier 02 and 91–100 tier 03. Each inner if/else is complete,
									// so every trailing else binds to the next coinsLevel test.
									if (LoopHandler.coinsLevel == 1) bonusHandlerList = bonusCoin01List;
									else if (LoopHandler.coinsLevel == 2) if (coinRoll <= 90) bonusHandlerList = bonusCoin01List; else bonusHandlerList = bonusCoin02List;
									else if (LoopHandler.coinsLevel == 3) if (coinRoll <= 75) bonusHandlerList = bonusCoin01List; else if (coinRoll <= 90) bonusHandlerList = bonusCoin02List; else bonusHandlerList = bonusCoin03List;
									else if (LoopHandler.coinsLevel == 4) if (coinRoll <= 70) bonusHandlerList = bonusCoin01List; else if (coinRoll <= 85) bonusHandlerList = bonusCoin02List; else if (coinRoll <= 95) bonusHandlerList = bonusCoin03List; else bonusHandlerList = bonusCoin04List;
									else if (LoopHandler.coinsLevel == 5) if (coinRoll <= 50) bonusHandlerList = bonusCoin01List; else if (coinRoll <= 70) bonusHandlerList = bonusCoin02List; else if (coinRoll <= 85) bonusHandlerList = bonusCoin03List; else if (coinRoll <= 95) bonusHandlerList = bonusCoin04List; else bonusHandlerList = bonusCoin05List;
									else if (LoopHandler.coinsLevel == 6) if (coinRoll <= 40) bonusHandlerList = bonusCoin01List; else if (coinRoll <= 70) bonusHandlerList = bonusCoin02List; else if (coinRoll <= 85) bonusHandlerList = bonusCoin03List; else if (coinRoll <= 95) bonusHandlerList = bonusCoin04List; else bonusHandlerList = bonusCoin05List;
									
									if (canPlace)
									{
										bool coinPlaced = false;
										foreach( BonusHandler item in bonusHandlerList )
										{
											bonusHandler = item;
											if (bonusHandler.isFree)
											{
												// The coin is placed; lastCoinPos becomes its
												// position, so the next pass measures the run and
												// spacing from here.
												bonusHandler.InitElement(genPos, boxPosScale);
												lastCoinPos = genPos;
												coinsGenCount++;
												coinPlaced = true;
												generationAllowed = true;
												lastGeneratedElementType = COIN_TYPE;
												lastGeneratedElementPos = lastCoinPos;
												break;
											}
										}
										// If the chosen tier's pool is exhausted, the chain still
										// advances as if a coin were placed, leaving a gap, and
										// the loop stops for this frame.
										if (!coinPlaced) 
										{ 
											lastCoinPos = genPos;
											coinsGenCount++;
											generationAllowed = true;
											lastGeneratedElementType = COIN_TYPE;
											lastGeneratedElementPos = lastCoinPos;
											break; 
										}
									}
									else
									{
										// A blocked coin resets the chain to the last generated
										// item and stops the loop; the next frame resumes from
										// there.
										lastCoinPos = lastGeneratedElementPos;
										coinsGenContinous = false;
									}
								}
							}
						}
						else
						{
							// The run is longer than the limit, so it closes. State resets and a
							// new mode is pre-rolled, exactly as in the suspend branch.
							sinAcc = 0;
							coinsGenCount = 0;
							startCoinsGen = false;
							coinsGenContinous = true;
							coinsGenMode = Random.Range(0, 8);
							if ( (coinsGenMode == COINS_MODE_WAVE_CT) || 
								 (coinsGenMode == COINS_MODE_WAVE_LX) || 
								 (coinsGenMode == COINS_MODE_WAVE_RX) )
							{
								waveModeStarted = true;
							}
							//---------------------------------------------------------------
							// CLEARING FOR LATER RESUME
							lastCoinsGenerationPos = lastCoinPos;
							// Both anchors move to the last coin. The next run therefore waits 125
							// units past it, and with firstCoinPos equal to lastCoinPos the length
							// test passes again.
							firstCoinPos = lastCoinPos;
							DEFAULT_DIST_BTW_COINS = 4;
						}
					}
			}
	}
	
	/// <summary>
	/// Places the boss from its one-slot pool at pos as given, with no height adjustment. It does
	/// nothing while the boss is active. The pool is null before Init and after Clear.
	/// </summary>
	public virtual void  GenerateAlienShipCoreBoss( Vector3 pos )
	{
		EnemyHandler[] eh = alienShipCoreBossList;
		EnemyHandler enemyHandler = null;
		foreach( EnemyHandler item in eh )
		{
			enemyHandler = item;
			if (enemyHandler.isFree)
			{
				enemyHandler.InitElement(pos);
				break;
			}
		}
	}
	
	/// <summary>
	/// Rolls nothing, a coin, or a weapon pickup at pos, weighted by LevelsConfigurator. Only
	/// TYPE_BOX_01 and TYPE_BOX_02 set any limits. For other types every limit stays 0, so a roll
	/// of 0 lands in the nothing band and any other roll matches no band.
	/// </summary>
	public virtual void  GenerateRandomBonus( int objectType, Vector3 pos )
	{
		// Roll 0 to 100. The nothing band includes 0, so it covers RND_NONE_PROB + 1 of the 101
		// values.
		int i = Random.Range(0, 101);

		int coinRoll = 0;
		int noneLimit = 0;
		int coinLimit = 0;
		int gunLimit = 0;
		int machineGunLimit = 0;
		int plasmaGunLimit = 0;
		int bazookaLimit = 0;
		int flameThrowerLimit = 0;

		BonusHandler bonusHandler = null;
		BonusHandler[] bonusHandlerList = null;
		
		if ( (objectType == ElementHandler.TYPE_BOX_01) ||
			 (objectType == ElementHandler.TYPE_BOX_02) )
		{
			noneLimit = LevelsConfigurator.RND_NONE_PROB;
			if (PlayerHandler.gunEnabled)
			{
				coinLimit = noneLimit + LevelsConfigurator.RND_COIN_PROB;
				gunLimit = coinLimit + LevelsConfigurator.RND_WPN_GUN_PROB;
				machineGunLimit = gunLimit + LevelsConfigurator.RND_WPN_MACHINEGUN_PROB;
				plasmaGunLimit = machineGunLimit + LevelsConfigurator.RND_WPN_PLASMAGUN_PROB;
				bazookaLimit = plasmaGunLimit + LevelsConfigurator.RND_WPN_BAZOOKA_PROB;
				flameThrowerLimit = bazookaLimit + LevelsConfigurator.RND_WPN_FLAMETHROWER_PROB;
			}
			else
			{
				// With guns disabled, the gun's share folds into coins and gunLimit is 0, so the
				// gun branch cannot match. With none 40, coin 30 and gun 10, coins then take 41–80
				// instead of 41–70.
				coinLimit = noneLimit + LevelsConfigurator.RND_COIN_PROB + LevelsConfigurator.RND_WPN_GUN_PROB;
				gunLimit = 0;
				machineGunLimit = coinLimit + LevelsConfigurator.RND_WPN_MACHINEGUN_PROB;
				plasmaGunLimit = machineGunLimit + LevelsConfigurator.RND_WPN_PLASMAGUN_PROB;
				bazookaLimit = plasmaGunLimit + LevelsConfigurator.RND_WPN_BAZOOKA_PROB;
				flameThrowerLimit = bazookaLimit + LevelsConfigurator.RND_WPN_FLAMETHROWER_PROB;
			}
		}

		// The height is replaced by currentYGenPos, not added to it, unlike the prefab-based
		// heights in Update.
		pos.y = currentYGenPos;
		if ((i >= 0) && (i <= noneLimit))
		{
			// nothing;
		}
		else if ((i > noneLimit) && (i <= coinLimit))
		{
			// Same coin tier tables as in Update.
			coinRoll = Random.Range(1, 101);
			if (LoopHandler.coinsLevel == 1) 
			{
				bonusHandlerList = bonusCoin01List;
			}
			else if (LoopHandler.coinsLevel == 2) 
			{
				if (coinRoll <= 90) bonusHandlerList = bonusCoin01List; else bonusHandlerList = bonusCoin02List;
			}
			else if (LoopHandler.coinsLevel == 3) 
			{
				if (coinRoll <= 75) bonusHandlerList = bonusCoin01List; else if (coinRoll <= 90) bonusHandlerList = bonusCoin02List; else bonusHandlerList = bonusCoin03List;
			}
			else if (LoopHandler.coinsLevel == 4) 
			{
				if (coinRoll <= 70) bonusHandlerList = bonusCoin01List; else if (coinRoll <= 85) bonusHandlerList = bonusCoin02List; else if (coinRoll <= 95) bonusHandlerList = bonusCoin03List; else bonusHandlerList = bonusCoin04List;
			}
			else if (LoopHandler.coinsLevel == 5) 
			{
				if (coinRoll <= 50) bonusHandlerList = bonusCoin01List; else if (coinRoll <= 70) bonusHandlerList = bonusCoin02List; else if (coinRoll <= 85) bonusHandlerList = bonusCoin03List; else if (coinRoll <= 95) bonusHandlerList = bonusCoin04List; else bonusHandlerList = bonusCoin05List;
			}
			else if (LoopHandler.coinsLevel == 6) 
			{
				if (coinRoll <= 40) bonusHandlerList = bonusCoin01List; else if (coinRoll <= 70) bonusHandlerList = bonusCoin02List; else if (coinRoll <= 85) bonusHandlerList = bonusCoin03List; else if (coinRoll <= 95) bonusHandlerList = bonusCoin04List; else bonusHandlerList = bonusCoin05List;
			}
			
			// First free copy of the chosen tier; if none is free, nothing drops.
			foreach( BonusHandler item in bonusHandlerList )
			{
				bonusHandler = item;
				if (bonusHandler.isFree)
				{
					bonusHandler.InitElement(pos, new Vector3(0, 0, 0));
					break;
				}
			}
		}
		else if ((i > coinLimit) && (i <= gunLimit))
		{
			// A weapon drops only if its timer has reached its TTL, which then restarts the timer.
			// An early roll here yields nothing rather than trying another kind.
			if (wpnGunTimer >= LevelsConfigurator.RND_WPN_GUN_TTL)
			{
				wpnGunTimer = 0;
				foreach( BonusHandler item in bonusGunList )
				{
					bonusHandler = item;
					if (bonusHandler.isFree)
					{
						bonusHandler.InitElement(pos, new Vector3(0, 0, 0));
						break;
					}
				}
			}
			// else nothing;
		}
		else if ((i > coinLimit) && (i <= machineGunLimit))
		{
			// Every weapon test starts from coinLimit. Because of the else-if order, though, this
			// branch is reached only for rolls above gunLimit, so each band effectively runs from
			// the previous limit up to its own.
			if (wpnMachineGunTimer >= LevelsConfigurator.RND_WPN_MACHINEGUN_TTL)
			{
				wpnMachineGunTimer = 0;
				foreach( BonusHandler item in bonusMachineGunList )
				{
					bonusHandler = item;
					if (bonusHandler.isFree)
					{
						bonusHandler.InitElement(pos, new Vector3(0, 0, 0));
						break;
					}
				}
			}
			// else nothing;
		}
		else if ((i > coinLimit) && (i <= plasmaGunLimit))
		{
			if (wpnPlasmaGunTimer >= LevelsConfigurator.RND_WPN_PLASMAGUN_TTL)
			{
				wpnPlasmaGunTimer = 0;
				foreach( BonusHandler item in bonusPlasmaGunList )
				{
					bonusHandler = item;
					if (bonusHandler.isFree)
					{
						bonusHandler.InitElement(pos, new Vector3(0, 0, 0));
						break;
					}
				}
			}
			// else nothing;
		}
		else if ((i > coinLimit) && (i <= bazookaLimit))
		{
			if (wpnBazookaTimer >= LevelsConfigurator.RND_WPN_BAZOOKA_TTL)
			{
				wpnBazookaTimer = 0;
				foreach( BonusHandler item in bonusBazookaList )
				{
					bonusHandler = item;
					if (bonusHandler.isFree)
					{
						bonusHandler.InitElement(pos, new Vector3(0, 0, 0));
						break;
					}
				}
			}
			// else nothing;
		}
		else if ((i > coinLimit) && (i <= flameThrowerLimit))
		{
			if (wpnFlameThrowerTimer >= LevelsConfigurator.RND_WPN_FLAMETHROWER_TTL)
			{
				wpnFlameThrowerTimer = 0;
				foreach( BonusHandler item in bonusFlameThrowerList )
				{
					bonusHandler = item;
					if (bonusHandler.isFree)
					{
						bonusHandler.InitElement(pos, new Vector3(0, 0, 0));
						break;
					}
				}
			}
			// else nothing;
		}
		// else nothing;        
    }
	
	/// <summary>
	/// Stops generation and forgets all pools and positions. Only the array references are dropped;
	/// nothing is destroyed in this method. Init must run before generation resumes, since Update
	/// indexes the star and magnet pools.
	/// </summary>
	public virtual void  Clear()
	{
		this.enabled = false;
		genPointTransform = null;
		// Static, so this halts generation for every generator instance.
		generationEnabled = false;
		currentYGenPos = 0;
		lastGeneratedElementType = 0;
		lastGeneratedElementPos = DEFAULT_POINT;
		alien01GreenList = null;
		alien01RedList = null;
		alien01BlueList = null;
		alien02GreenList = null;
		alien02RedList = null;
		alien02BlueList = null;
		alien03GreenList = null;
		alien03RedList = null;
		alien03BlueList = null;
		alien04GreenList = null;
		alien04RedList = null;
		alien04BlueList = null;
		alienShipCoreBossList = null;
		boxWoodenList = null;
		boxMetalList = null;
		boxExpList = null;
		barrierHorizontalStaticList = null;
		barrierHorizontalDynList = null;
		barrierVerticalDynList = null;
		barrierSpinningDynList = null;
		bonusCoin01List = null;
		bonusCoin02List = null;
		bonusCoin03List = null;
		bonusCoin04List = null;
		bonusCoin05List = null;
		bonusStarList = null;
		bonusMagnetList = null;
		bonusGunList = null;
		bonusMachineGunList = null;
		bonusPlasmaGunList = null;
		bonusBazookaList = null;
		bonusFlameThrowerList = null;

		// Anchors return to DEFAULT_POINT, so first distances are again measured from the origin
		// on the travel axis.
		lastEnemyPos = DEFAULT_POINT;
		lastObstaclePos = DEFAULT_POINT;
		lastObstacleDynPos = DEFAULT_POINT;

		sinAcc = 0;
		coinsGenCount = 0;
		startCoinsGen = false;
		coinsGenContinous = true;
		// Unlike the resets in Update, the mode returns to CENTER rather than a random one, and no
		// wave is pending.
		coinsGenMode = COINS_MODE_CENTER; 
		waveModeStarted = false;

		firstCoinPos = DEFAULT_POINT;
		lastCoinPos = DEFAULT_POINT;
		lastStarPos = DEFAULT_POINT;
		lastMagnetPos = DEFAULT_POINT;
		lastGunPos = DEFAULT_POINT;
		lastCoinsGenerationPos = DEFAULT_POINT;
		// Restores the static coin spacing in case a wave left it at 1.
		DEFAULT_DIST_BTW_COINS = 4f;
		
		// Weapon timers restart from 0, so every weapon drop must again wait its full TTL.
		coinTimer = 0;
		wpnGunTimer = 0;
		wpnMachineGunTimer = 0;
		wpnPlasmaGunTimer = 0;
		wpnBazookaTimer = 0;
		wpnFlameThrowerTimer = 0;
	}
	
	public virtual void  Main()
	{
	}
}
