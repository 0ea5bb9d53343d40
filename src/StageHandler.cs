/*
 * Builds and runs an endless-runner stage from pooled track blocks. Init sets up the camera and
 * fog, lays out five city blocks and keeps the metro and passage blocks hidden, then hands off to
 * Update's stage state machine: INITIALIZING, then WAITING, then UPDATING, then CLEARING. Each
 * frame, BlocksPlacement moves at most one off-screen block to the cursor ahead of the player. A
 * timed sub-state machine swaps between the city and metro block pools, runs a boss fight in the
 * metro and changes the time of day. Clear resets the statics, while ClearFinal and SaveData tear
 * down the scene and store the results.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using UnityScript.Lang;

[Serializable]
public class StageHandler : MonoBehaviour
{
	/// <summary>
	/// Not initialised, so it is 0. That keeps it distinct from NONE (-1) and from the stage states
	/// WAITING, UPDATING and CLEARING (1 to 3).
	/// </summary>
	[NonSerialized] public static int INITIALIZING;

	/// <summary>
	/// Integer ids 8 to 31. None of them is referenced by this class.
	/// </summary>
	[NonSerialized] public static int PLAYER = 8;
	[NonSerialized] public static int ENEMY_01 = 9;
	[NonSerialized] public static int ENEMY_02 = 10;
	[NonSerialized] public static int ENEMY_03 = 11;
	[NonSerialized] public static int B_UP = 12;
	[NonSerialized] public static int CROSS = 13;
	[NonSerialized] public static int BONUS_WEAPON = 14;
	[NonSerialized] public static int BONUS_COIN = 15;
	[NonSerialized] public static int BONUS_STAR = 16;
	[NonSerialized] public static int BONUS_MAGNET = 17;
	[NonSerialized] public static int MAGNET_FIELD = 18;
	[NonSerialized] public static int INVINCIBILITY_FIELD = 19;
	[NonSerialized] public static int STREET_PLANE = 20;
	[NonSerialized] public static int RAGDOLL = 21;
	[NonSerialized] public static int END_OF_ENV = 22;
	[NonSerialized] public static int NEAR_GALLERY = 23;
	[NonSerialized] public static int GALLERY = 24;
	[NonSerialized] public static int GEN_POINT = 25;
	[NonSerialized] public static int START_GEN = 26;
	[NonSerialized] public static int STOP_GEN = 27;
	[NonSerialized] public static int EXPLOSION = 28;
	[NonSerialized] public static int OPEN_DOOR = 29;
	[NonSerialized] public static int PLAYER_SHOOT = 30;
	[NonSerialized] public static int CHANGE_FOOTSTEP = 31;

	/// <summary>
	/// Tag names. This class uses only NEED_DESTROY, in CleanUpScene, and GEN_OBJECT, in
	/// CreatePlayer.
	/// </summary>
	[NonSerialized] public static string NEED_DESTROY = "need_destroy";
	[NonSerialized] public static string LIGHT_OBJECT = "light_object";
	[NonSerialized] public static string LIGHT_FX = "light_fx";
	[NonSerialized] public static string LIGHT_FX_2 = "light_fx_2";
	[NonSerialized] public static string ENV_BASIC = "env_basic";
	[NonSerialized] public static string GEN_OBJECT = "gen_object";
	[NonSerialized] public static string COIN_01 = "coin_01";
	[NonSerialized] public static string COIN_02 = "coin_02";
	[NonSerialized] public static string COIN_03 = "coin_03";
	[NonSerialized] public static string COIN_04 = "coin_04";
	[NonSerialized] public static string COIN_05 = "coin_05";
	[NonSerialized] public static string ALIEN = "alien";
	[NonSerialized] public static string DOOR_ENTER = "door_enter";
	[NonSerialized] public static string DOOR_EXIT = "door_exit";
	[NonSerialized] public static string WPN_GUN = "wpn_gun";
	[NonSerialized] public static string WPN_MACHINEGUN = "wpn_machinegun";
	[NonSerialized] public static string WPN_PLASMAGUN = "wpn_plasmagun";
	[NonSerialized] public static string WPN_FLAMETHROWER = "wpn_flamethrower";
	[NonSerialized] public static string WPN_BAZOOKA = "wpn_bazooka";
	[NonSerialized] public static string JUNGLE_FOOTSTEP = "jungle_footstep";
	[NonSerialized] public static string SHIP_FOOTSTEP = "ship_footstep";
	
	/// <summary>
	/// Shared "unset" value for most state fields here. Because it is -1, it never collides with
	/// the zero-valued constants such as INITIALIZING, CITY_STATE or CITY_ROAD.
	/// </summary>
	[NonSerialized] public static int NONE = -1;
	[NonSerialized] public static int WAITING = 1;
	[NonSerialized] public static int UPDATING = 2;
	[NonSerialized] public static int CLEARING = 3;

	/// <summary>
	/// Drives the branches of Update. Init sets it to INITIALIZING, and Clear sets it to CLEARING.
	/// </summary>
	[NonSerialized] public static int stageState = NONE;
	[NonSerialized] public static int currentLevel = NONE;
	[NonSerialized] public static int lastLevel = NONE;
	[NonSerialized] public static int stageMode = NONE;
	/// <summary>
	/// Init sets it to 0 when the how-to-play flag is 1, and to 1 otherwise. Level 0 is what
	/// triggers the how-to texts in Update.
	/// </summary>
	[NonSerialized] public static int stageStartLevel;
	/// <summary>
	/// Polled in UPDATING. It triggers a single level increment, then resets to false.
	/// </summary>
	[NonSerialized] public static bool needLevelUp;
	[NonSerialized] public static bool playerRecreated;

	/// <summary>
	/// Reference point for distance scoring. It moves only after the player has gone at least
	/// MIN_DIST_FOR_SCORE from it.
	/// </summary>
	[NonSerialized] public static Vector3 lastPlayerPos = Vector3.zero;
	
	/// <summary>
	/// Camera pose restored by ClearFinal; the in-game pose below is applied by Init.
	/// </summary>
	[NonSerialized] public static Vector3 CAM_MENU_POS = new Vector3(0, 0, 5);
	[NonSerialized] public static Vector3 CAM_MENU_ROT = new Vector3(0, -180, 0);
	
	[NonSerialized] public static Vector3 CAM_INGAME_POS = new Vector3(0, 4, 0);
	[NonSerialized] public static Vector3 CAM_INGAME_ROT = new Vector3(20, 180, 0);

	[NonSerialized] public static Vector3 LANE_LEFT_POS = new Vector3(2.8f, 0, 0);
	[NonSerialized] public static Vector3 LANE_MIDDLE_POS = new Vector3(0, 0, 0);
	[NonSerialized] public static Vector3 LANE_RIGHT_POS = new Vector3(-2.8f, 0, 0);

	/// <summary>
	/// World lengths used to advance the placement cursor past the previously placed block. A cross
	/// is 57.315, and half of it (28.6575) is the offset from a cross centre used in
	/// ChangeBlocksPosDir.
	/// </summary>
	[NonSerialized] public static float DEFAULT_BLOCK_LENGTH = 100f;
	[NonSerialized] public static float CROSS_BLOCK_LENGTH = 57.315f;
	[NonSerialized] public static float PASSAGE_BLOCK_LENGTH = 25f;
	
	[NonSerialized] public static float STAGE_Z_POS = 0;
	
	/// <summary>
	/// Seconds stageUpTimer must reach before the environment switch sequence starts: 10 in the
	/// city, 5 in the metro.
	/// </summary>
	[NonSerialized] public static float CITY_TTL = 10f;
	[NonSerialized] public static float METRO_TTL = 5f;
	
	/// <summary>
	/// Left at its default of 0, so it is CITY_STATE 0 and METRO_STATE 1 for envState and
	/// actualEnv.
	/// </summary>
	[NonSerialized] public static int CITY_STATE;
	[NonSerialized] public static int METRO_STATE = 1;

	[NonSerialized] public static int distTraveled = 0;
	[NonSerialized] public static int destroyedCoreCount = 0;
	[NonSerialized] public static int envBossLevel = 1;
	
	[NonSerialized] public static bool envBossMode;
	[NonSerialized] public static bool envBossDefeated;

	/// <summary>
	/// Steps of the environment switch sequence, after STOP_GEN_CITY_CROSS_STATE (0, declared
	/// below). Update advances at most one step per frame.
	/// </summary>
	[NonSerialized] public static int WAIT_CITY_CROSS_DISABLE_STATE = 1;
	[NonSerialized] public static int GEN_END_ENV_BLOCK_STATE = 2;
	[NonSerialized] public static int WAIT_END_ENV_STATE = 3;
	[NonSerialized] public static int GEN_ENV_BOSS_STATE = 4;
	[NonSerialized] public static int WAIT_ENV_BOSS_DEFEAT_STATE = 5;
	
	/// <summary>
	/// Compared against BlockHandler.blockType. CITY_ROAD, declared below without a value, is 0.
	/// </summary>
	[NonSerialized] public static int CITY_CROSS = 1;
	[NonSerialized] public static int METRO_UNDERGROUND = 2;
	[NonSerialized] public static int METRO_PASSAGE_ENTER = 3;
	[NonSerialized] public static int METRO_PASSAGE_EXIT = 4;
	
	/// <summary>
	/// envTime cycles ENV_DAY, ENV_SUNSET, ENV_NIGHT (0, 1, 2) each time the metro ends. envState
	/// flips immediately at the start of a switch.
	/// </summary>
	[NonSerialized] public static int envTime = NONE;
	[NonSerialized] public static int envState = NONE;
	[NonSerialized] public static int CITY_ROAD;
	[NonSerialized] public static int ENV_DAY;
	[NonSerialized] public static int ENV_SUNSET = 1;
	[NonSerialized] public static int ENV_NIGHT = 2;
	
	/// <summary>
	/// Compared with stageMode in SaveData. While stageMode is NONE (-1), neither leaderboard
	/// branch runs.
	/// </summary>
	[NonSerialized] public static int BEGINNER_MODE;
	[NonSerialized] public static int ADVANCED_MODE = 1;

	/// <summary>
	/// stageUpTimer accumulates clamped frame time in UPDATING and is reset only when a switch
	/// completes. stageUpTTL holds CITY_TTL or METRO_TTL for the current environment.
	/// </summary>
	private float stageUpTimer;
	private float stageUpTTL;
	/// <summary>
	/// When true, the city placement rule always picks a road after a road, so no new crosses
	/// appear during a switch.
	/// </summary>
	[NonSerialized] public static bool stopCityCrossGen = false;
	/// <summary>
	/// Gates the final step of the switch. This class only ever sets it false, so leaving
	/// WAIT_END_ENV_STATE needs code elsewhere to set it true.
	/// </summary>
	[NonSerialized] public static bool reachedEndOfEnv = false;
	/// <summary>
	/// Current step of the environment switch sequence. NONE means no switch is in progress.
	/// </summary>
	private int envSubState = NONE;
	[NonSerialized] public static int STOP_GEN_CITY_CROSS_STATE;
	/// <summary>
	/// Block type BlocksPlacement searches for next. lastPlacedBlock is the type of the block
	/// sitting at the cursor, and it selects which length the cursor advances by.
	/// </summary>
	private int nextNeededBlock = NONE;
	private int lastPlacedBlock = NONE;

	/// <summary>
	/// Trails envState: it flips only when the switch finishes at WAIT_END_ENV_STATE, not when
	/// envState changes.
	/// </summary>
	[NonSerialized] public static int actualEnv = NONE;

	/// <summary>
	/// Placement cursor. It always holds the position of the last placed block. Before each
	/// placement it is advanced by that block's length in the player's direction.
	/// </summary>
	private float currentBlockZPos;
	private float currentBlockXPos = 0;
	/// <summary>
	/// Set when a turn has been handled by ChangeBlocksPosDir. It prevents the cursor from being
	/// re-snapped every frame until a block is actually placed after the turn.
	/// </summary>
	private bool dirChangeManaged = false;

	/// <summary>
	/// Each time the player gets 2.5 units from lastPlayerPos, 1 point is scored and distTraveled
	/// grows by (int)2.5 = 2. ENV_SCORE is awarded once per completed environment switch.
	/// </summary>
	[NonSerialized] public static float MIN_DIST_FOR_SCORE = 2.5f;
	[NonSerialized] public static int DIST_SCORE = 1;
	[NonSerialized] public static int ENV_SCORE = 250;
	[NonSerialized] public static int MSG_NONE = -1;
	[NonSerialized] public static int needMessageType = MSG_NONE;

	/// <summary>
	/// liveBlocksList is assigned the city or metro list itself, not a copy. The RemoveAt and Push
	/// reordering in BlocksPlacement therefore reorders that pool, oldest placement first.
	/// </summary>
	private UnityScript.Lang.Array liveBlocksList;
	private UnityScript.Lang.Array cityBlocksList;
	private UnityScript.Lang.Array metroBlocksList;
	private UnityScript.Lang.Array metroPassageBlocksList;

	public Simple2TextHandler startGameTextScript;
	public LevelsConfigurator levelConfigScript;
	public ElementsGenerator generatorScript;
	public ScoreHandler scoreScript;
	
	public GameObject dayLight;
	public GameObject sunsetLight;
	public GameObject nightLight;
	
	public Transform skyDayTransform;
	public Transform skySunsetTransform;
	public Transform skyNightTransform;
	
	public Texture2D dayTimeLightmap;
	public Texture2D sunsetTimeLightmap;
	public Texture2D nightTimeLightmap;
	public Texture2D metroLightmap;
	
	public Transform playerPrefab;

	/// <summary>
	/// Prefabs instantiated once in BlocksPreallocation. Their prefab y position is kept for every
	/// placement.
	/// </summary>
	public Transform blockCityRoadPrefab;
	public Transform blockCityCrossPrefab;
	public Transform blockMetroUndergroundPrefab;
	public Transform blockMetroPassageEnterPrefab;
	public Transform blockMetroPassageExitPrefab;

	private Transform playerTransform;
	private Transform cameraTransform;
	private Transform objectTransform;
	
	/// <summary>
	/// Starts the cursor at STAGE_Z_POS + 100 * 0.2 = 20, which is where the first city block goes.
	/// BlocksPreallocation and Clear repeat the same value.
	/// </summary>
	public StageHandler()
	{
		envSubState = NONE;
		nextNeededBlock = NONE;
		lastPlacedBlock = NONE;
		currentBlockZPos = STAGE_Z_POS + DEFAULT_BLOCK_LENGTH * 0.2f;
	}

	/// <summary>
	/// Caches the stage and main camera transforms and creates the four empty pools. This assumes a
	/// camera tagged MainCamera exists when the object awakes.
	/// </summary>
	public virtual void Awake()
	{
		objectTransform = transform;
		cameraTransform = Camera.main.transform;
		
		liveBlocksList = new UnityScript.Lang.Array();
		cityBlocksList = new UnityScript.Lang.Array();
		metroBlocksList = new UnityScript.Lang.Array();
		metroPassageBlocksList = new UnityScript.Lang.Array();

		AdjustToCurrentScreen();
	}

	public virtual void AdjustToCurrentScreen()
	{
		// GENERAL CAMERA SYSTEM SETUP
		float deviceAR = ((LoopHandler.yHeight / LoopHandler.xWidth))/(2f/3f);
		float factor = 1f;
		
		if (LoopHandler.deviceScreenAR == LoopHandler.SCREEN_AR_3_2) factor = 1f;
		else if(LoopHandler.deviceScreenAR == LoopHandler.SCREEN_AR_4_3) factor = 0.9f;
		else if(LoopHandler.deviceScreenAR == LoopHandler.SCREEN_AR_16_10) factor = 0.97f;
		else if(LoopHandler.deviceScreenAR == LoopHandler.SCREEN_AR_5_3) factor = 0.95f;
		else if(LoopHandler.deviceScreenAR == LoopHandler.SCREEN_AR_5_3_B) factor = 0.945f;
		else if(LoopHandler.deviceScreenAR == LoopHandler.SCREEN_AR_16_9) factor = 0.935f;
		
		deviceAR *= factor;
	}

	public virtual void LoadInGameAssets()
	{
	}
	
	public virtual void UnloadInGameAssets()
	{
	}
	
	public virtual void WarmUp() { generatorScript.WarmUp(); }

	/// <summary>
	/// Coroutine used at stage start and again after a life-up. It spawns the player at the
	/// prefab's pose under the stage object, then waits one frame before looking up the
	/// GEN_OBJECT-tagged object for the generator. FindWithTag returns null when nothing carries
	/// the tag, so the .transform access would then throw.
	/// </summary>
	public virtual IEnumerator CreatePlayer()
	{
		playerTransform = (Transform)(Instantiate(playerPrefab, playerPrefab.position, playerPrefab.rotation));
		playerTransform.parent = objectTransform;
		
		yield return null;

		GameObject genPointObject = GameObject.FindWithTag(GEN_OBJECT);
		generatorScript.SetGenPoint(genPointObject.transform);
		
		int i;
		BlockHandler newBlockScript = null;

		// Every pooled block in all three lists receives the player transform. The pools must
		// therefore already be filled, and a recreated player replaces the old reference.
		for (i = 0; i < cityBlocksList.length; i++) {
			newBlockScript = (BlockHandler)cityBlocksList[i];
			newBlockScript.playerTransform = playerTransform;
		}

		for (i = 0; i < metroBlocksList.length; i++) {
			newBlockScript = (BlockHandler)metroBlocksList[i];
			newBlockScript.playerTransform = playerTransform;
		}

		for (i = 0; i < metroPassageBlocksList.length; i++) {
			newBlockScript = (BlockHandler)metroPassageBlocksList[i];
			newBlockScript.playerTransform = playerTransform;
		}
	}
	
	/// <summary>
	/// Fills the pools. Five visible city blocks are laid along negative z in the order road, road,
	/// cross, road, cross; three metro blocks and the two passage blocks are created hidden at z
	/// 20. It then selects day, city and the city pool, and applies the render settings.
	/// </summary>
	public virtual void BlocksPreallocation()
	{
		int i = 0;
		int count = 0;
		
		Transform blockPrefab = null;
		UnityScript.Lang.Array blocksList = null;
		
		Vector3 pos = new Vector3();
		Transform blockTransform = null;
		MeshRenderer blockRenderer = null;
		BlockHandler newBlockScript = null;
		
		currentBlockZPos = STAGE_Z_POS + DEFAULT_BLOCK_LENGTH * 0.2f;

		// CITY_ROAD_PREFAB, CITY_ROAD_PREFAB, CITY_CROSS_PREFAB, CITY_ROAD_PREFAB, CITY_CROSS_PREFAB
		
		count = 5;
		
		// i 0, 1 and 3 give roads. From z 20 the blocks land at 20, -80, -180 (cross), -237.315
		// and -337.315 (cross). The last step is skipped, so the cursor stays on the final cross.
		for (i = 0; i<count; i++) {
			if (i <= 1 || i == 3) {
				blockPrefab = blockCityRoadPrefab;
				lastPlacedBlock = CITY_ROAD;
			} else {
				blockPrefab = blockCityCrossPrefab;
				lastPlacedBlock = CITY_CROSS;
			}
		
			blockTransform = (Transform)(Instantiate(blockPrefab, blockPrefab.position, blockPrefab.rotation));
			blockTransform.parent = objectTransform;
			
			newBlockScript = (BlockHandler)blockTransform.GetComponent(typeof(BlockHandler));
			newBlockScript.Init();
			cityBlocksList.Push(newBlockScript);

			newBlockScript.blockTransform.position = new Vector3(0, blockPrefab.position.y, currentBlockZPos);
			newBlockScript.blockTransform.gameObject.SetActive(true);
			
			if (i < count-1)
				if (lastPlacedBlock == CITY_ROAD)
					currentBlockZPos -= DEFAULT_BLOCK_LENGTH;
				else if (lastPlacedBlock == CITY_CROSS)
					currentBlockZPos -= CROSS_BLOCK_LENGTH;
		}
		
		// METRO_UNDERGROUND_PREFAB, METRO_UNDERGROUND_PREFAB, METRO_UNDERGROUND_PREFAB
		
		count = 3;
		
		for (i = 0; i<count; i++) {
			blockPrefab = blockMetroUndergroundPrefab;
			
			blockTransform = (Transform)(Instantiate(blockPrefab, blockPrefab.position, blockPrefab.rotation));
			blockTransform.parent = objectTransform;
			
			newBlockScript = (BlockHandler)blockTransform.GetComponent(typeof(BlockHandler));
			newBlockScript.Init();
			metroBlocksList.Push(newBlockScript);
			
			newBlockScript.blockTransform.position = new Vector3(0, blockPrefab.position.y, STAGE_Z_POS + DEFAULT_BLOCK_LENGTH * 0.2f);
			newBlockScript.blockTransform.gameObject.SetActive(false);
		}
		
		// METRO_PASSAGE_ENTRANCE_PREFAB, METRO_PASSAGE_EXIT_PREFAB
		
		count = 2;
		
		for (i = 0; i<count; i++) {
			if (i == 0)
				blockPrefab = blockMetroPassageEnterPrefab;
			else
				blockPrefab = blockMetroPassageExitPrefab;
			
			blockTransform = (Transform)(Instantiate(blockPrefab, blockPrefab.position, blockPrefab.rotation));
			blockTransform.parent = objectTransform;
			
			newBlockScript = (BlockHandler)blockTransform.GetComponent(typeof(BlockHandler));
			newBlockScript.Init();
			metroPassageBlocksList.Push(newBlockScript);
			
			newBlockScript.blockTransform.position = new Vector3(0, blockPrefab.position.y, STAGE_Z_POS + DEFAULT_BLOCK_LENGTH * 0.2f);
			newBlockScript.blockTransform.gameObject.SetActive(false);
		}

		// Starts the city timer and sets nextNeededBlock to road, which matches the city rule that
		// a cross is always followed by a road.
		stageUpTTL = CITY_TTL;
		
		// set default env data
		envTime = ENV_DAY;
		envState = CITY_STATE;
		actualEnv = CITY_STATE;
		
		// set needed blocks list and block type just for env city
		liveBlocksList = cityBlocksList;
		nextNeededBlock = CITY_ROAD;

		for (i = 0; i < liveBlocksList.length; i++) {
			newBlockScript = (BlockHandler)liveBlocksList[i];
			newBlockScript.blockDir = PlayerHandler.DIR_UP;
		}

		// Metro blocks use lightmap slot 1, which both the switch code and SetupEnvRenderSettings
		// always fill with metroLightmap.
		for (i = 0; i < metroBlocksList.length; i++) {
			newBlockScript = (BlockHandler)metroBlocksList[i];
			newBlockScript.SetLightmapIndex(1);
		}

		StartCoroutine(SetupEnvRenderSettings());
	}

	/// <summary>
	/// Moves at most one live block per call. It takes the first block in list order that is off
	/// screen, has the needed type and has been seen on screen since its last placement. That block
	/// goes to the advanced cursor, then the next needed type is chosen and blocks that should be
	/// hidden are hidden.
	/// </summary>
	public virtual void BlocksPlacement()
	{
		int i = 0;
		BlockHandler blockScript = null;

		// After a turn, the cursor is snapped to the edge of the cross, and the next block must be
		// a road.
		if (PlayerHandler.isDirChanged && !dirChangeManaged)
		{
			ChangeBlocksPosDir();
			nextNeededBlock = CITY_ROAD;
			dirChangeManaged = true;
		}
		
		for (i = 0; i<liveBlocksList.length; i++) {
			blockScript = (BlockHandler)liveBlocksList[i];
			
			// The recycle flag becomes true only while a block is visible (the else branch below).
			// A block is therefore reused only after it has been on screen and then left view.
			if (!blockScript.blockRenderer.isVisible && blockScript.blockType == nextNeededBlock && blockScript.recycle) {
				// For each direction, the block is turned to face it (up 180, down 0, left 90,
				// right 270) and the cursor moves along the matching axis: up -z, down +z, left
				// +x, right -x. A METRO_PASSAGE_EXIT last block matches no length branch, so the
				// cursor stays where SetEndBlockPos put it.
				if (PlayerHandler.currentDir == PlayerHandler.DIR_UP) {
					if (blockScript.blockDir != PlayerHandler.DIR_UP) {
						blockScript.blockDir = PlayerHandler.DIR_UP;
						blockScript.blockTransform.localEulerAngles = new Vector3(0, 180, 0);
					}

					if (!PlayerHandler.isDirChanged)
					{
						if (lastPlacedBlock == CITY_ROAD || lastPlacedBlock == METRO_UNDERGROUND)
							currentBlockZPos -= DEFAULT_BLOCK_LENGTH;
						else if (lastPlacedBlock == CITY_CROSS)
							currentBlockZPos -= CROSS_BLOCK_LENGTH;
						else if (lastPlacedBlock == METRO_PASSAGE_ENTER)
							currentBlockZPos -= PASSAGE_BLOCK_LENGTH;
					}
					else
					{
						// The first block after a turn goes exactly at the snapped cross edge
						// without advancing, and the turn flags are cleared here.
						PlayerHandler.isDirChanged = false;
						dirChangeManaged = false;
					}
				} else if (PlayerHandler.currentDir == PlayerHandler.DIR_DOWN) {
					if (blockScript.blockDir != PlayerHandler.DIR_DOWN) {
						blockScript.blockDir = PlayerHandler.DIR_DOWN;
						blockScript.blockTransform.localEulerAngles = new Vector3(0, 0, 0);
					}

					if (!PlayerHandler.isDirChanged)
					{
						if (lastPlacedBlock == CITY_ROAD || lastPlacedBlock == METRO_UNDERGROUND)
							currentBlockZPos += DEFAULT_BLOCK_LENGTH;
						else if (lastPlacedBlock == CITY_CROSS)
							currentBlockZPos += CROSS_BLOCK_LENGTH;
						else if (lastPlacedBlock == METRO_PASSAGE_ENTER)
							currentBlockZPos += PASSAGE_BLOCK_LENGTH;
					}
					else
					{
						PlayerHandler.isDirChanged = false;
						dirChangeManaged = false;
					}
				} else if (PlayerHandler.currentDir == PlayerHandler.DIR_LEFT) {
					if (blockScript.blockDir != PlayerHandler.DIR_LEFT) {
						blockScript.blockDir = PlayerHandler.DIR_LEFT;
						blockScript.blockTransform.localEulerAngles = new Vector3(0, 90, 0);
					}

					if (!PlayerHandler.isDirChanged)
					{
						if (lastPlacedBlock == CITY_ROAD || lastPlacedBlock == METRO_UNDERGROUND)
							currentBlockXPos += DEFAULT_BLOCK_LENGTH;
						else if (lastPlacedBlock == CITY_CROSS)
							currentBlockXPos += CROSS_BLOCK_LENGTH;
						else if (lastPlacedBlock == METRO_PASSAGE_ENTER)
							currentBlockXPos += PASSAGE_BLOCK_LENGTH;
					}
					else
					{
						PlayerHandler.isDirChanged = false;
						dirChangeManaged = false;
					}
				} else if (PlayerHandler.currentDir == PlayerHandler.DIR_RIGHT) {
					if (blockScript.blockDir != PlayerHandler.DIR_RIGHT) {
						blockScript.blockDir = PlayerHandler.DIR_RIGHT;
						blockScript.blockTransform.localEulerAngles = new Vector3(0, 270, 0);
					}

					if (!PlayerHandler.isDirChanged)
					{
						if (lastPlacedBlock == CITY_ROAD || lastPlacedBlock == METRO_UNDERGROUND)
							currentBlockXPos -= DEFAULT_BLOCK_LENGTH;
						else if (lastPlacedBlock == CITY_CROSS)
							currentBlockXPos -= CROSS_BLOCK_LENGTH;
						else if (lastPlacedBlock == METRO_PASSAGE_ENTER)
							currentBlockXPos -= PASSAGE_BLOCK_LENGTH;
					}
					else
					{
						PlayerHandler.isDirChanged = false;
						dirChangeManaged = false;
					}
				}
				
				blockScript.blockTransform.position = new Vector3(currentBlockXPos, blockScript.blockTransform.position.y, currentBlockZPos);
				
				// Moving the block to the end keeps the list in placement order, so the search
				// above reaches the oldest placements first.
				liveBlocksList.RemoveAt(i);
				liveBlocksList.Push(blockScript);
				
				lastPlacedBlock = blockScript.blockType;
				blockScript.recycle = false;
				// 2f marks a freshly placed block. The passage-hiding checks below skip any block
				// whose distTimer still equals 2f, and this class never sets it to anything else.
				blockScript.distTimer = 2f;

				if (blockScript.blockType == CITY_CROSS) {
					int j;
					Component[] customOneTimeComponents;
					
					customOneTimeComponents = null;
					
					// Range(1, 101) yields 1 to 100, so there is a 75% chance that the first
					// BlockedEnv child (inactive ones included) is shown, and otherwise it is
					// hidden. The break means only the first one is ever touched.
					if (UnityEngine.Random.Range(1, 101) <= 75) {
						customOneTimeComponents = blockScript.GetComponentsInChildren(typeof(BlockedEnv), true);
						for (j = 0; j < customOneTimeComponents.Length; j++){
							((BlockedEnv)customOneTimeComponents[j]).gameObject.SetActive(true);
							break;
						}
					} else {
						customOneTimeComponents = blockScript.GetComponentsInChildren(typeof(BlockedEnv), true);
						for (j = 0; j < customOneTimeComponents.Length; j++){
							((BlockedEnv)customOneTimeComponents[j]).gameObject.SetActive(false);
							break;
						}
					}
				}
				
				if (envState == CITY_STATE) {
					if (lastPlacedBlock == CITY_CROSS) 
						nextNeededBlock = CITY_ROAD;
					else if (lastPlacedBlock == CITY_ROAD) {
						// After a road there is a 20% chance of another road, and otherwise a
						// cross (for example, a roll of 15 gives a road and 60 gives a cross).
						// stopCityCrossGen forces the road.
						if (UnityEngine.Random.Range(1, 101) <= 20 || stopCityCrossGen)
							nextNeededBlock = CITY_ROAD;
						else 
							nextNeededBlock = CITY_CROSS;
					}
				} else if (envState == METRO_STATE) {
					nextNeededBlock = METRO_UNDERGROUND;
				}

				break;
			} else if (blockScript.blockRenderer.isVisible)
				blockScript.recycle = true;
		}
		
		// Hides off-screen blocks of the pool not in use. Once the environment has switched, old
		// blocks disappear as soon as they leave view.
		UnityScript.Lang.Array recycleList = null;
		if (envState == CITY_STATE) recycleList = metroBlocksList;
		else recycleList = cityBlocksList;
		
		for (i = 0; i < recycleList.length; i++) {
			blockScript = (BlockHandler)recycleList[i];

			if (!blockScript.blockRenderer.isVisible && blockScript.gameObject.activeSelf)
				blockScript.gameObject.SetActive(false);
		}

		// PASSAGE PART
		blockScript = (BlockHandler)metroPassageBlocksList[0];

		if (!blockScript.blockRenderer.isVisible && blockScript.gameObject.activeSelf && blockScript.distTimer != 2f)
			blockScript.gameObject.SetActive(false);
		
		blockScript = (BlockHandler)metroPassageBlocksList[1];
		
		if (!blockScript.blockRenderer.isVisible && blockScript.gameObject.activeSelf && blockScript.distTimer != 2f)
			blockScript.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Coroutine that prepares a run. It picks the start level, moves the camera to the in-game
	/// pose, turns on fog (ExponentialSquared only at quality 0), warms up the generator and
	/// preallocates blocks. Finally it enables the component in INITIALIZING so Update starts the
	/// run.
	/// </summary>
	public virtual IEnumerator Init()
	{
		if (LoopHandler.enableHowToPlay == 1) {
			stageStartLevel = 0;
		} else {
			stageStartLevel = 1;
		}

		currentLevel = stageStartLevel;
		
		LoadInGameAssets();
		
		cameraTransform.position = CAM_INGAME_POS;
		cameraTransform.eulerAngles = CAM_INGAME_ROT;

		RenderSettings.fog = true;

		if (LoopHandler.gameBestQuality == 0) RenderSettings.fogMode = FogMode.ExponentialSquared;

		WarmUp();
				
		yield return StartCoroutine("BlocksPreallocation");
		
		enabled = true;
		stageState = INITIALIZING;
	}
	
	public virtual void Update()
	{
		int i;
		float deltaTime;
		
		// A paused game skips the whole frame, including timers and scoring.
		if (LoopHandler.gameInPause) return;
		
		deltaTime = Time.deltaTime;
		// Frame time is capped at 0.0625 s, so a 0.2 s hitch advances stageUpTimer by only 0.0625.
		if (deltaTime > 0.0625f) deltaTime = 0.0625f;
		
		// On the first frame, the start text is shown and player creation begins. WAITING keeps
		// placing blocks until the text reports DONE, then initialises level config, generator and
		// score before UPDATING.
		if (stageState == INITIALIZING) {

			startGameTextScript.Init(Simple2TextHandler.TYPE_NOTIFY_01);
			LoopHandler.needLifeUpButton = true;

			StartCoroutine(CreatePlayer());

			stageState = WAITING;

		} else if (stageState == WAITING) {

			BlocksPlacement();
			
			if (startGameTextScript.state == Simple2TextHandler.DONE) {

				startGameTextScript.Clear();
				levelConfigScript.Init();
				generatorScript.Init();
				scoreScript.Init();
				
				stageState = UPDATING;
			}
			
		} else if (stageState == UPDATING && PlayerHandler.causeOfDeath == PlayerHandler.NONE) {

			if (currentLevel == 0) {
				// On level 0, every how-to text not yet marked as shown requests a pause, is
				// marked, and is stored under the key "howTo<i>-show".
				for (i = 0; i < LoopHandler.HOW_TO_COUNT; i++) {
					if (LoopHandler.enableHowToPlay == 1 && LoopHandler.howToTextsNeededList[i] == 0) {
						LoopHandler.needHowToPlayPause = true;
						LoopHandler.howToTextsNeededList[i] = 1;
						PlayerPrefs.SetInt("howTo" + i + "-show", LoopHandler.howToTextsNeededList[i]);
					}
				}
			}

			if (needLevelUp) {

				needLevelUp = false;
				
				// Level config and generator receive the level being left, not the new one.
				lastLevel = currentLevel;
				currentLevel++;
				
				levelConfigScript.LevelUp(lastLevel);

				StartCoroutine(generatorScript.LevelUp(lastLevel));
			}

			stageUpTimer += deltaTime;
			
			// Once the timer expires, the switch sequence advances one step per frame. It keeps
			// running while envSubState is not NONE, because the timer is not reset until the
			// sequence ends.
			if (stageUpTimer >= stageUpTTL || envSubState != NONE) {
				int j;
				BlockHandler blockScript;
				
				j = 0;
				blockScript = null;
				
				if (envSubState == NONE) {
					envSubState = STOP_GEN_CITY_CROSS_STATE;
					reachedEndOfEnv = false;
				} else if (envSubState == STOP_GEN_CITY_CROSS_STATE) {
					envSubState = WAIT_CITY_CROSS_DISABLE_STATE;
					stopCityCrossGen = true;
				} else if (envSubState == WAIT_CITY_CROSS_DISABLE_STATE) {
					// The sequence waits until the cursor holds a road or underground block and no
					// cross in the live pool is visible. SetEndBlockPos can then step a plain 100
					// units past it.
					if (lastPlacedBlock == CITY_ROAD || lastPlacedBlock == METRO_UNDERGROUND) {
						bool disableState = true;
						
						for (j = 0; j < liveBlocksList.length; j++) {
							blockScript = (BlockHandler)liveBlocksList[j];
														
							if (blockScript.blockType == CITY_CROSS && blockScript.blockRenderer.isVisible) disableState = false;
						}
						
						if (disableState) {
							if (envState == METRO_STATE) {
								envSubState = GEN_ENV_BOSS_STATE;
								envBossMode = true;
							} else {
								envSubState = GEN_END_ENV_BLOCK_STATE;
							}
						}
					}
				} else if (envSubState == GEN_ENV_BOSS_STATE) {
					// Metro only: the sequence levels up config and generator with lastLevel and
					// spawns the core boss at the player's position. It then waits for envBossMode
					// to go false, which nothing in this class does except Clear.
					envSubState = WAIT_ENV_BOSS_DEFEAT_STATE;
					
					levelConfigScript.LevelUp(lastLevel);

					StartCoroutine(generatorScript.LevelUp(lastLevel));
					
					generatorScript.GenerateAlienShipCoreBoss(playerTransform.position);
				} else if (envSubState == WAIT_ENV_BOSS_DEFEAT_STATE) {
					if (!envBossMode) {
						envSubState = GEN_END_ENV_BLOCK_STATE;
						
						// Each defeated core increments the count. The first nine counts each
						// unlock their matching achievement flag once. The bonus is ENEMY_SCORE
						// times 50 times the count, so the third core gives ENEMY_SCORE * 150.
						if (envBossDefeated) {
							LoopHandler.needBossScoreText = true;
							destroyedCoreCount++;
							
							if (destroyedCoreCount == 1 && LoopHandler.destroyCore01Ach == 0) {
								LoopHandler.destroyCore01Ach = 1;
								LoopHandler.needCurrentMissionText = true;
							} else if (destroyedCoreCount == 2 && LoopHandler.destroyCore02Ach == 0) {
								LoopHandler.destroyCore02Ach = 1;
								LoopHandler.needCurrentMissionText = true;
							} else if (destroyedCoreCount == 3 && LoopHandler.destroyCore03Ach == 0) {
								LoopHandler.destroyCore03Ach = 1;
								LoopHandler.needCurrentMissionText = true;
							} else if (destroyedCoreCount == 4 && LoopHandler.destroyCore04Ach == 0) {
								LoopHandler.destroyCore04Ach = 1;
								LoopHandler.needCurrentMissionText = true;
							} else if (destroyedCoreCount == 5 && LoopHandler.destroyCore05Ach == 0) {
								LoopHandler.destroyCore05Ach = 1;
								LoopHandler.needCurrentMissionText = true;
							} else if (destroyedCoreCount == 6 && LoopHandler.destroyCore06Ach == 0) {
								LoopHandler.destroyCore06Ach = 1;
								LoopHandler.needCurrentMissionText = true;
							} else if (destroyedCoreCount == 7 && LoopHandler.destroyCore07Ach == 0) {
								LoopHandler.destroyCore07Ach = 1;
								LoopHandler.needCurrentMissionText = true;
							} else if (destroyedCoreCount == 8 && LoopHandler.destroyCore08Ach == 0) {
								LoopHandler.destroyCore08Ach = 1;
								LoopHandler.needCurrentMissionText = true;
							} else if (destroyedCoreCount == 9 && LoopHandler.destroyCore09Ach == 0) {
								LoopHandler.destroyCore09Ach = 1;
								LoopHandler.needCurrentMissionText = true;
							}
							
							ScoreHandler.ComputeScore(EnemyHandler.ENEMY_SCORE * (50 * destroyedCoreCount), false, Vector3.zero);

							if (!PlayerHandler.enableLifeUp)
								LoopHandler.needLifeUpButton = true;
						}
						
						envBossDefeated = false;
				
						levelConfigScript.LevelUp(lastLevel);

						StartCoroutine(generatorScript.LevelUp(lastLevel));
					}
				} else if (envSubState == GEN_END_ENV_BLOCK_STATE) {
					envSubState = WAIT_END_ENV_STATE;
					
					// City to metro: the timer becomes 5 s, the live pool becomes metro, and the
					// passage entrance is placed past the last block. Metro to city: the timer
					// becomes 10 s, time of day advances day to sunset to night to day, the exit
					// is placed, and lightmaps are rebuilt with the new time in slot 0.
					if (envState == CITY_STATE) {
						stageUpTTL = METRO_TTL;
						envState = METRO_STATE;
						
						liveBlocksList = metroBlocksList;
						nextNeededBlock = METRO_UNDERGROUND;
						
						blockScript = (BlockHandler)metroPassageBlocksList[0];
						blockScript.gameObject.SetActive(true);

						SetEndBlockPos(blockScript);
						
						blockScript.blockTransform.position = new Vector3(currentBlockXPos, blockScript.blockTransform.position.y, currentBlockZPos);
						lastPlacedBlock = blockScript.blockType;
						blockScript.distTimer = 2f;
					} else {
						stageUpTTL = CITY_TTL;
						envState = CITY_STATE;
						
						liveBlocksList = cityBlocksList;
						nextNeededBlock = CITY_ROAD;
						
						if (envTime == ENV_DAY)
							envTime = ENV_SUNSET;
						else if (envTime == ENV_SUNSET)
							envTime = ENV_NIGHT;
						else
							envTime = ENV_DAY;

						blockScript = (BlockHandler)metroPassageBlocksList[1];
						blockScript.gameObject.SetActive(true);
						
						SetEndBlockPos(blockScript);

						blockScript.blockTransform.position = new Vector3(currentBlockXPos, blockScript.blockTransform.position.y, currentBlockZPos);
						lastPlacedBlock = blockScript.blockType;
						blockScript.distTimer = 2f;
						
						LightmapData[] lightmapData = new LightmapData[2];
						lightmapData[0] = new LightmapData();
						lightmapData[1] = new LightmapData();
						
						if (envTime == ENV_DAY)
							lightmapData[0].lightmapFar = dayTimeLightmap;
						else if (envTime == ENV_SUNSET)
							lightmapData[0].lightmapFar = sunsetTimeLightmap;
						else
							lightmapData[0].lightmapFar = nightTimeLightmap;
							
						lightmapData[1].lightmapFar = metroLightmap;
						
						LightmapSettings.lightmaps = lightmapData;
					}

					// The new environment's blocks are activated and all marked recyclable, so
					// each can be placed as soon as it is off screen.
					for (j = 0; j < liveBlocksList.length; j++) {
						blockScript = (BlockHandler)liveBlocksList[j];
						
						if (envState == CITY_STATE) {
							if (blockScript.blockType == CITY_ROAD || blockScript.blockType == CITY_CROSS)
								blockScript.gameObject.SetActive(true);
						} else if (envState == METRO_STATE) {
							if (blockScript.blockType == METRO_UNDERGROUND)
								blockScript.gameObject.SetActive(true);
						}
						
						blockScript.recycle = true;
					}
				} else if (envSubState == WAIT_END_ENV_STATE && reachedEndOfEnv) {
					if (actualEnv == METRO_STATE)
						actualEnv = CITY_STATE;
					else
						actualEnv = METRO_STATE;
				
					envSubState = NONE;
					stopCityCrossGen = false;
					reachedEndOfEnv = false;
				
					stageUpTimer = 0;
					
					LoopHandler.needPlaytimeScoreText = true;
					ScoreHandler.ComputeScore(ENV_SCORE, false, Vector3.zero);
					
					StartCoroutine(SetupEnvRenderSettings());
				}
			}
			
			// No blocks are placed while waiting for the end of the environment, so the passage
			// block stays the last one at the cursor.
			if (envSubState != WAIT_END_ENV_STATE) 
			BlocksPlacement();
			
			if (PlayerHandler.subState != PlayerHandler.NONE) {
				// The three sky transforms are set to the negative of the camera's yaw; a camera
				// yaw of 90 gives -90.
				skyDayTransform.eulerAngles = new Vector3(0, -cameraTransform.eulerAngles.y, 0);
				skySunsetTransform.eulerAngles = new Vector3(0, -cameraTransform.eulerAngles.y, 0);
				skyNightTransform.eulerAngles = new Vector3(0, -cameraTransform.eulerAngles.y, 0);
			}
			
			float distTraveledF = Vector3.Distance(playerTransform.position, lastPlayerPos);
		
			// At most one award happens per frame, however far the player moved since
			// lastPlayerPos.
			if (distTraveledF >= MIN_DIST_FOR_SCORE) {
				distTraveled += (int)MIN_DIST_FOR_SCORE;
				lastPlayerPos = playerTransform.position;
			
				ScoreHandler.ComputeScore(DIST_SCORE, false, Vector3.zero);
			}

		} else if (stageState == UPDATING && PlayerHandler.causeOfDeath != PlayerHandler.NONE && PlayerHandler.enableLifeUp && !PlayerHandler.waitForCamReposition) {

			if (playerTransform != null) Destroy(playerTransform.gameObject);
			StartCoroutine(CreatePlayer());

			playerRecreated = true;
			
		} else if (stageState == CLEARING) {

			// The stage stops updating by disabling itself and returning to NONE, so Init must run
			// again to restart.
			enabled = false;

			stageState = NONE;
		}
	}
	
	/// <summary>
	/// Resets stage statics and the placement cursor, and requests CLEARING. Update then disables
	/// the component on its next frame. A full clear also forgets the mode and resets the start
	/// level to 0.
	/// </summary>
	public virtual void Clear(bool full)
	{
		stageState = CLEARING;
		
		currentLevel = NONE;
		lastLevel = NONE;
		
		if (full) {
			stageMode = NONE;
			stageStartLevel = 0;
		}

		needLevelUp = false;
		playerRecreated = false;

		lastPlayerPos = Vector3.zero;

		needMessageType = MSG_NONE;
		
		distTraveled = 0;
		destroyedCoreCount = 0;
		envBossLevel = 1;
		
		envBossMode = false;
		envBossDefeated = false;
		
		stageUpTimer = 0;
		stageUpTTL = 0;
		
		stopCityCrossGen = false;
		reachedEndOfEnv = false;
		envTime = NONE;
		envState = NONE;
		
		envSubState = NONE;
		actualEnv = NONE;
		nextNeededBlock = NONE;
		lastPlacedBlock = NONE;
		currentBlockZPos = STAGE_Z_POS + DEFAULT_BLOCK_LENGTH * 0.2f;
		currentBlockXPos = 0;
		
		dirChangeManaged = false;
	}
	
	/// <summary>
	/// Clears the helper scripts and empties the pools, then destroys the player and every
	/// descendant of the stage object. GetComponentsInChildren includes the stage's own transform,
	/// which is skipped. It then restores the menu camera and turns off fog, lights and skies.
	/// </summary>
	public virtual void ClearFinal()
	{
		levelConfigScript.Clear();
		generatorScript.Clear();
		scoreScript.Clear(false);
		
		liveBlocksList.Clear();
		cityBlocksList.Clear();
		metroBlocksList.Clear();
		metroPassageBlocksList.Clear();

		if (playerTransform != null) Destroy(playerTransform.gameObject);
		
		Component[] customOneTimeComponents = GetComponentsInChildren(typeof(Transform), true);
		
		foreach (Transform customComponent in customOneTimeComponents) {
			if (customComponent != objectTransform)
				Destroy(customComponent.gameObject);
		}

		cameraTransform.position = CAM_MENU_POS;
		cameraTransform.eulerAngles = CAM_MENU_ROT;

		RenderSettings.fog = false;
		RenderSettings.ambientLight = Color.white;
		Camera.main.backgroundColor = Color.black;

		dayLight.SetActive(false);
		sunsetLight.SetActive(false);
		nightLight.SetActive(false);

		skyDayTransform.gameObject.SetActive(false);
		skySunsetTransform.gameObject.SetActive(false);
		skyNightTransform.gameObject.SetActive(false);
		
		UnloadInGameAssets();
	}
	
	/// <summary>
	/// Destroys only descendants tagged NEED_DESTROY, leaving the pooled blocks and the stage
	/// itself in place.
	/// </summary>
	public virtual void CleanUpScene()
	{
		Component[] customOneTimeComponents = GetComponentsInChildren(typeof(Transform), true);
		foreach (Transform customComponent in customOneTimeComponents) {
			if (customComponent != objectTransform && customComponent.CompareTag(NEED_DESTROY))
				Destroy(customComponent.gameObject);
		}
	}
	
	/// <summary>
	/// Posts the current score to the leaderboard for the stage mode. It adds collected coins and
	/// kills to the stored totals and writes those and the nine core achievement flags to
	/// PlayerPrefs. PlayerPrefs.Save then flushes them to disk.
	/// </summary>
	public virtual void SaveData()
	{
		if (stageMode == BEGINNER_MODE)
			SocialGaming.PostScore((int)ScoreHandler.currentScore, SocialGaming.BEGINNER_HIGHSCORES_LB_ID);
		else if (stageMode == ADVANCED_MODE)
			SocialGaming.PostScore((int)ScoreHandler.currentScore, SocialGaming.ADVANCED_HIGHSCORES_LB_ID);
		
		// The coin total and its copy are written only when coins were collected; a zero count
		// leaves them untouched.
		if (ScoreHandler.coinsCollectedCount > 0) {
			LoopHandler.availableCoins += ScoreHandler.coinsCollectedCount;
			LoopHandler.lastAvailableCoins = LoopHandler.availableCoins;
			
			PlayerPrefs.SetInt("availableCoins", LoopHandler.availableCoins);
		}
		
		LoopHandler.aliensSmashedCount += ScoreHandler.enemiesKilledCount;
		
		PlayerPrefs.SetInt("megabombCount", LoopHandler.megabombCount);
		PlayerPrefs.SetInt("aliensSmashedCount", LoopHandler.aliensSmashedCount);
		
		PlayerPrefs.SetInt("destroyCore01Ach", LoopHandler.destroyCore01Ach);
		PlayerPrefs.SetInt("destroyCore02Ach", LoopHandler.destroyCore02Ach);
		PlayerPrefs.SetInt("destroyCore03Ach", LoopHandler.destroyCore03Ach);
		PlayerPrefs.SetInt("destroyCore04Ach", LoopHandler.destroyCore04Ach);
		PlayerPrefs.SetInt("destroyCore05Ach", LoopHandler.destroyCore05Ach);
		PlayerPrefs.SetInt("destroyCore06Ach", LoopHandler.destroyCore06Ach);
		PlayerPrefs.SetInt("destroyCore07Ach", LoopHandler.destroyCore07Ach);
		PlayerPrefs.SetInt("destroyCore08Ach", LoopHandler.destroyCore08Ach);
		PlayerPrefs.SetInt("destroyCore09Ach", LoopHandler.destroyCore09Ach);
		
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Applies the look for envState and envTime. In the city it sets background and fog to the
	/// same colour, fog end 300, the ambient colour, the matching light and, at quality above 0,
	/// the matching sky. Slot 0 gets the time lightmap and slot 1 the metro lightmap.
	/// </summary>
	private IEnumerator SetupEnvRenderSettings()
	{
		Camera mainCam = Camera.main;
		LightmapData[] lightmapData = new LightmapData[2];
		lightmapData[0] = new LightmapData();
		lightmapData[1] = new LightmapData();
		
		// The city branch only switches one light and one sky on. Turning them off is left to the
		// metro branch and ClearFinal, so a new city stretch shows only its own set.
		if (envState == CITY_STATE) {
			if (envTime == ENV_DAY) {
				mainCam.backgroundColor = new Color(0.67f, 0.917f, 0.792f, 1f);
				RenderSettings.fogColor = mainCam.backgroundColor;
				RenderSettings.fogEndDistance = 300;
				RenderSettings.ambientLight = new Color(0.521f, 0.682f, 0.819f, 1f);
				dayLight.SetActive(true);
				if (LoopHandler.gameBestQuality > 0) skyDayTransform.gameObject.SetActive(true);
				lightmapData[0].lightmapFar = dayTimeLightmap;
				lightmapData[1].lightmapFar = metroLightmap;
				LightmapSettings.lightmaps = lightmapData;
			} else if (envTime == ENV_SUNSET) {
				mainCam.backgroundColor = new Color(0.956f, 0.713f, 0.843f, 1f);
				RenderSettings.fogColor = mainCam.backgroundColor;
				RenderSettings.fogEndDistance = 300;
				RenderSettings.ambientLight = new Color(0.843f, 0.588f, 0.741f, 1f);
				sunsetLight.SetActive(true);
				if (LoopHandler.gameBestQuality > 0) skySunsetTransform.gameObject.SetActive(true);
				lightmapData[0].lightmapFar = sunsetTimeLightmap;
				lightmapData[1].lightmapFar = metroLightmap;
				LightmapSettings.lightmaps = lightmapData;
			} else if (envTime == ENV_NIGHT) {
				mainCam.backgroundColor = new Color(0.192f, 0.521f, 0.858f, 1f);
				RenderSettings.fogColor = mainCam.backgroundColor;
				RenderSettings.fogEndDistance = 300;
				RenderSettings.ambientLight = new Color(0.176f, 0.447f, 0.819f, 1f);
				nightLight.SetActive(true);
				if (LoopHandler.gameBestQuality > 0) skyNightTransform.gameObject.SetActive(true);
				lightmapData[0].lightmapFar = nightTimeLightmap;
				lightmapData[1].lightmapFar = metroLightmap;
				LightmapSettings.lightmaps = lightmapData;
			}
		} else if (envState == METRO_STATE) {
			mainCam.backgroundColor = new Color(0f, 0.48f, 0.764f, 1f);
			RenderSettings.fogColor = mainCam.backgroundColor;
			RenderSettings.fogEndDistance = 150;
			skyDayTransform.gameObject.SetActive(false);
			skySunsetTransform.gameObject.SetActive(false);
			skyNightTransform.gameObject.SetActive(false);
			if (envTime == ENV_DAY)
				lightmapData[0].lightmapFar = dayTimeLightmap;
			else if (envTime == ENV_SUNSET)
				lightmapData[0].lightmapFar = sunsetTimeLightmap;
			else
				lightmapData[0].lightmapFar = nightTimeLightmap;
			
			lightmapData[1].lightmapFar = metroLightmap;
			LightmapSettings.lightmaps = lightmapData;
			
			yield return new WaitForSeconds(2);
		
			RenderSettings.ambientLight = new Color(0.619f, 0.807f, 0.784f, 1f);
			dayLight.SetActive(false);
			sunsetLight.SetActive(false);
			nightLight.SetActive(false);
		}
	}

	/// <summary>
	/// After a turn at a cross, moves the cursor to the cross edge on the new heading, half a cross
	/// (28.6575) from its centre. For example, turning left after going up at cross (0, -200) gives
	/// x 28.6575 and z -228.6575. An axis is left unchanged when lastDir is not one of the listed
	/// cases.
	/// </summary>
	private void ChangeBlocksPosDir()
	{
		if (PlayerHandler.currentDir == PlayerHandler.DIR_UP) {
			currentBlockZPos = PlayerHandler.currentCrossPos.z - CROSS_BLOCK_LENGTH * 0.5f;

			if (PlayerHandler.lastDir == PlayerHandler.DIR_LEFT)
				currentBlockXPos = PlayerHandler.currentCrossPos.x + CROSS_BLOCK_LENGTH * 0.5f;
			else if (PlayerHandler.lastDir == PlayerHandler.DIR_RIGHT)
				currentBlockXPos = PlayerHandler.currentCrossPos.x - CROSS_BLOCK_LENGTH * 0.5f;

		} else if (PlayerHandler.currentDir == PlayerHandler.DIR_DOWN) {
			currentBlockZPos = PlayerHandler.currentCrossPos.z + CROSS_BLOCK_LENGTH * 0.5f;

			if (PlayerHandler.lastDir == PlayerHandler.DIR_LEFT)
				currentBlockXPos = PlayerHandler.currentCrossPos.x + CROSS_BLOCK_LENGTH * 0.5f;
			else if (PlayerHandler.lastDir == PlayerHandler.DIR_RIGHT)
				currentBlockXPos = PlayerHandler.currentCrossPos.x - CROSS_BLOCK_LENGTH * 0.5f;

		} else if (PlayerHandler.currentDir == PlayerHandler.DIR_LEFT) {
			if (PlayerHandler.lastDir == PlayerHandler.DIR_UP)
				currentBlockZPos = PlayerHandler.currentCrossPos.z - CROSS_BLOCK_LENGTH * 0.5f;
			else if (PlayerHandler.lastDir == PlayerHandler.DIR_DOWN)
				currentBlockZPos = PlayerHandler.currentCrossPos.z + CROSS_BLOCK_LENGTH * 0.5f;

			currentBlockXPos = PlayerHandler.currentCrossPos.x + CROSS_BLOCK_LENGTH * 0.5f;
		} else if (PlayerHandler.currentDir == PlayerHandler.DIR_RIGHT) {
			if (PlayerHandler.lastDir == PlayerHandler.DIR_UP)
				currentBlockZPos = PlayerHandler.currentCrossPos.z - CROSS_BLOCK_LENGTH * 0.5f;
			else if (PlayerHandler.lastDir == PlayerHandler.DIR_DOWN)
				currentBlockZPos = PlayerHandler.currentCrossPos.z + CROSS_BLOCK_LENGTH * 0.5f;

			currentBlockXPos = PlayerHandler.currentCrossPos.x - CROSS_BLOCK_LENGTH * 0.5f;
		}
	}

	/// <summary>
	/// Advances the cursor past the last live block and orients a passage block. When entering the
	/// metro, envState is already METRO and the step is 100, with normal block facing. When leaving
	/// it, the step is 100 + 25 = 125 with the exit turned 180 degrees from normal; heading up from
	/// z -500, the exit lands at -625 with rotation 0.
	/// </summary>
	private void SetEndBlockPos(BlockHandler blockScript)
	{
		if (PlayerHandler.currentDir == PlayerHandler.DIR_UP) {
			if (envState == METRO_STATE) {
				currentBlockZPos -= DEFAULT_BLOCK_LENGTH;
				blockScript.blockTransform.localEulerAngles = new Vector3(0, 180, 0);
			} else if (envState == CITY_STATE) {
				currentBlockZPos -= DEFAULT_BLOCK_LENGTH + PASSAGE_BLOCK_LENGTH;
				blockScript.blockTransform.localEulerAngles = new Vector3(0, 0, 0);
			}
		} else if (PlayerHandler.currentDir == PlayerHandler.DIR_DOWN) {
			if (envState == METRO_STATE) {
				currentBlockZPos += DEFAULT_BLOCK_LENGTH;
				blockScript.blockTransform.localEulerAngles = new Vector3(0, 0, 0);
			} else if (envState == CITY_STATE) {
				currentBlockZPos += DEFAULT_BLOCK_LENGTH + PASSAGE_BLOCK_LENGTH;
				blockScript.blockTransform.localEulerAngles = new Vector3(0, 180, 0);
			}
		} else if (PlayerHandler.currentDir == PlayerHandler.DIR_LEFT) {
			if (envState == METRO_STATE) {
				currentBlockXPos += DEFAULT_BLOCK_LENGTH;
				blockScript.blockTransform.localEulerAngles = new Vector3(0, 90, 0);
			} else if (envState == CITY_STATE) {
				currentBlockXPos += DEFAULT_BLOCK_LENGTH + PASSAGE_BLOCK_LENGTH;
				blockScript.blockTransform.localEulerAngles = new Vector3(0, 270, 0);
			}
		} else if (PlayerHandler.currentDir == PlayerHandler.DIR_RIGHT) {
			if (envState == METRO_STATE) {
				currentBlockXPos -= DEFAULT_BLOCK_LENGTH;
				blockScript.blockTransform.localEulerAngles = new Vector3(0, 270, 0);
			} else if (envState == CITY_STATE) {
				currentBlockXPos -= DEFAULT_BLOCK_LENGTH + PASSAGE_BLOCK_LENGTH;
				blockScript.blockTransform.localEulerAngles = new Vector3(0, 90, 0);
			}
		}
	}

	public virtual void Main(){}
}
