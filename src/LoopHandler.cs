/*
 * Keeps the game's screen loop in public static fields that any script can read or change, next to
 * this component's references to the scene's renderers, colliders, texts and handler scripts.
 * Awake uses Bind to fill the private colliders and handlers from the public renderers. It then
 * caches the camera and a few transforms, sets devicePlatform and the screen statics, and calls
 * InitUserData, AdjustToCurrentScreen and ActivateUI in that order. Start runs after every Awake:
 * on Android it sets up billing when a network is reachable, and it sets a Chartboost option
 * either way. The statics last for the whole run, as C# statics do, so they keep their values
 * across scene loads unless code resets them.
 */
using System;
using UnityEngine;

[Serializable]
public partial class LoopHandler : MonoBehaviour
{
	/// <summary>
	/// Platform ids 0 to 4, compared against devicePlatform. PLATFORM_IOS has no initializer, so it
	/// is 0 by the C# default.
	/// </summary>
	[NonSerialized] public static int PLATFORM_IOS;
	[NonSerialized] public static int PLATFORM_ANDROID = 1;
	[NonSerialized] public static int PLATFORM_WINPHONE = 2;
	[NonSerialized] public static int PLATFORM_PSVITA = 3;
	[NonSerialized] public static int PLATFORM_DESKTOP = 4;
	/// <summary>
	/// Both are left at the C# default of 0 and seed loopMainState and loopSubState below. That
	/// works because static initializers run in textual order and these come first. 0 also keeps
	/// SPLASH_STATE apart from the main states 1 to 8.
	/// </summary>
	[NonSerialized] public static int SPLASH_STATE;
	[NonSerialized] public static int ENTER_STATE;
//ratio options for mobile devices
		[NonSerialized] public static float SCREEN_AR_3_2 = 1.5f;
		/// <summary>
		/// Each value is a width-over-height ratio cut, not rounded, to two decimals, the same way
		/// Awake builds deviceScreenAR. 4:3 is 1.333 and gives 1.33, 5:3 is 1.666 and gives 1.66,
		/// and 16:9 is 1.777 and gives 1.77. Because 133 / 100f is a correctly rounded float
		/// division, the ratio computed for a 4:3 screen equals the literal 1.33f exactly.
		/// </summary>
		[NonSerialized] public static float SCREEN_AR_4_3 = 1.33f;
		[NonSerialized] public static float SCREEN_AR_5_3 = 1.66f;
		[NonSerialized] public static float SCREEN_AR_5_3_B = 1.7f;
		[NonSerialized] public static float SCREEN_AR_16_9 = 1.77f;
		[NonSerialized] public static float SCREEN_AR_16_10 = 1.6f;
		[NonSerialized] public static float SCREEN_AR_9_5 = 1.8f;
		
//loop screen states, similar to states of a state machine, just extending off to 2 dimensions instead
		[NonSerialized] public static int MAIN_STATE = 1;
		/// <summary>
		/// The main states run 1 to 8, with SPLASH_STATE as 0, so each screen has its own number
		/// for loopMainState, loopPrevState and loopNewState.
		/// </summary>
		[NonSerialized] public static int CREDITS_STATE = 2;
		[NonSerialized] public static int STAGE_STATE = 3;
		[NonSerialized] public static int SHOP_ITEMS_STATE = 4;
		[NonSerialized] public static int SHOP_COINS_STATE = 5;
		[NonSerialized] public static int PLAY_STATE = 6;
		[NonSerialized] public static int PAUSE_STATE = 7;
		[NonSerialized] public static int GAMEOVER_STATE = 8;
		/// <summary>
		/// Pixel size is read once in Awake from Screen.width and Screen.height, so it reflects the
		/// resolution and orientation at load.
		/// </summary>
		[NonSerialized] public static float xWidth;
		[NonSerialized] public static float yHeight;
		/// <summary>
		/// Awake sets this to Android, iOS or desktop only. Every other runtime, the editor
		/// included, falls to PLATFORM_DESKTOP, so Start's Android branches do not run in play mode
		/// in the editor.
		/// </summary>
		[NonSerialized] public static int devicePlatform;
		/// <summary>
		/// Ratio cut to two decimals in Awake. For example, 2048 x 1536 gives 204800 / 1536 =
		/// 133.33, which is cut to 133, giving 1.33.
		/// </summary>
		[NonSerialized] public static float deviceScreenAR;
		
		/// <summary>
		/// Sub-states for loopSubState are ENTER_STATE 0, UPDATE_STATE 1 and EXIT_STATE 2. Their
		/// numbers overlap the main states (1 is also MAIN_STATE), so a value only has meaning next
		/// to the field that holds it.
		/// </summary>
		[NonSerialized] public static int UPDATE_STATE = 1;
		[NonSerialized] public static int EXIT_STATE = 2;
				
		/// <summary>
		/// -1 lies outside both state ranges, so it can mark loopPrevState and loopNewState as
		/// holding no state.
		/// </summary>
		[NonSerialized] public static int NONE = -1;
		[NonSerialized] public static bool gameInPause;
		[NonSerialized] public static bool needGamePauseState;
		[NonSerialized] public static bool needGameOverState;
		
		/// <summary>
		/// Eleven how-to steps, the same count as the texts listed beside howToTextsNeededList,
		/// indexes 0 to 10.
		/// </summary>
		[NonSerialized] public static int HOW_TO_COUNT = 11;
		[NonSerialized] public static float BALOON_BTN_MAX_SCALE = 1f;
		[NonSerialized] public static float BONUS_ARMOR_TTL = 6f;
		[NonSerialized] public static bool needHowToPlayPause;
		[NonSerialized] public static bool needAlienScoreText;
		[NonSerialized] public static bool needPlaytimeScoreText;
		[NonSerialized] public static bool needBossScoreText;
		[NonSerialized] public static bool needCurrentMissionText;
		
		[NonSerialized] public static bool needLifeUpButton;
		[NonSerialized] public static bool needInvincibilityButton;
		[NonSerialized] public static bool needMegabombButton;
		[NonSerialized] public static bool showingInvincibilityButton;
		[NonSerialized] public static bool showingMegabombButton;
	
		/// <summary>
		/// Declared with no array, so it is null until something assigns one, and indexing it
		/// before then throws.
		/// </summary>
		[NonSerialized] public static int[] howToTextsNeededList;//0 ||1 || 2 || 3 || 4 || 5 || 6 || 7 || 8 || 9 || 10,........//"GREETINGS_DOCTOR",||/BOT_CONTROLS||MOVE&JUMP," ACTION BUTTONS","GRAB A COIN","AVOID OBSTACLES",||"GRAB THE STAR","UPGRADE WEAPONS","USE MEGABOMBS","INVINCIBILITY","DEFEAT BOSS!"
		[NonSerialized] public static Vector2 scaleFactors;

		/// <summary>
		/// The loop starts on the splash screen in its entering sub-state, with no previous or
		/// pending state.
		/// </summary>
		[NonSerialized] public static int loopMainState = SPLASH_STATE;
		[NonSerialized] public static int loopSubState = ENTER_STATE;
		[NonSerialized] public static int loopPrevState = NONE;
		[NonSerialized] public static int loopNewState = NONE;
		[NonSerialized] public static int gameBestQuality = 2;

		/// <summary>
		/// Starts at -1, below the first how-to index of 0.
		/// </summary>
		[NonSerialized] public static int currentHowToPlayState = -1;
		
		[NonSerialized] public static int enableHowToPlay = 1;
		[NonSerialized] public static int enableMusic = 1;
		[NonSerialized] public static int enableSound = 1;
		
		[NonSerialized] public static int CHARTBOOST = 1;
		
		/// <summary>
		/// Private ids 1 to 12, one per purchasable thing. Each is paired by name with a *_COST
		/// field below, such as REMOVE_ADS_REQUEST with REMOVE_ADS_COST.
		/// </summary>
		[NonSerialized] private static int REMOVE_ADS_REQUEST = 1;
		[NonSerialized] private static int COINS_LVL_UP_REQUEST = 2;
		[NonSerialized] private static int STARS_FREQ_UP_REQUEST = 3;
		[NonSerialized] private static int MAGNET_DURATION_UP_REQUEST = 4;
		[NonSerialized] private static int INVINCIBILITY_DURATION_UP_REQUEST = 5;
		[NonSerialized] private static int MEGABOMB_UP_REQUEST = 6;
		[NonSerialized] private static int LIFE_UP_REQUEST = 7;
		[NonSerialized] private static int WPN_GUN_UP_REQUEST = 8;
		[NonSerialized] private static int WPN_MACHINEGUN_UP_REQUEST = 9;
		[NonSerialized] private static int WPN_PLASMAGUN_UP_REQUEST = 10;
		[NonSerialized] private static int WPN_BAZOOKA_UP_REQUEST = 11;
		[NonSerialized] private static int WPN_FLAMETHROWER_UP_REQUEST = 12;
		
		/// <summary>
		/// There are nine level fields, matching the nine eItemNNLevelsRendererList arrays and the
		/// nine textItemNNCost texts. All start at 1, and with MAX_POW_LEVEL at 6 that leaves five
		/// steps, the same count as the renderers in each level array.
		/// </summary>
		[NonSerialized] public static int coinsLevel = 1;
		[NonSerialized] public static int starsFrequencyLevel = 1;
		[NonSerialized] public static int magnetDurationLevel = 1;
		[NonSerialized] public static int invincibilityDurationLevel = 1;
		[NonSerialized] public static int wpnGunLevel = 1;
		[NonSerialized] public static int wpnMachineGunLevel = 1;
		[NonSerialized] public static int wpnPlasmaGunLevel = 1;
		[NonSerialized] public static int wpnBazookaLevel = 1;
		[NonSerialized] public static int wpnFlameThrowerLevel = 1;
				
		private float timer1 = 0.0f;
		private float timer2 = 0.0f;
		private float timer3 = 0.0f;
		
		private float angleRot1 = 0.0f;
		private int needFxState = 0;

		private Vector3 defaultGameTitlePos = Vector3.zero;
		private Vector3 defaultText01Pos = Vector3.zero;
		private Vector3 defaultText02Pos = Vector3.zero;
		private Vector3 defaultText03Pos = Vector3.zero;
		
		private Vector3 defaultRemoveAdsButtonScale = Vector3.zero;
		private Vector3 defaultBuyCoinsButtonScale = Vector3.zero;
		
		private bool needInGameFadeIn = false;
		private int lastShootCount = -1;

		private bool isAppLicensed = true;//testing flag to avoid using internet connection, assuming app is licensed

		[NonSerialized] public static bool isTablet = false;
		
		private bool iOSVersion6 = false;
		private bool isBannerCreated = false;
	
		[NonSerialized] public static bool adsRemoved = false;
		/// <summary>
		/// Both start at 180 seconds, so the countdown begins full.
		/// </summary>
		private float interstitialTimer = 180.0f;
		private float INTERSTITIAL_TTL = 180.0f;//interstitial_time_to_live....seconds value, on this case default value

	    //handle service results
	    private bool isInAppBillingSupported = false;

		[NonSerialized] public static int STANDARD;
		private bool requestInterstitial = false;
		private bool requestMoreApps = false;
		private bool requestVideo = false;
		
		private string ADMOB_BANNER_ID_ANDROID = "YOUR_ADMOB_BANNER_ID_ANDROID";
		private string ADMOB_INTERSTITIAL_ID_ANDROID = "YOUR_ADMOB_INTERSTITIAL_ID_ANDROID";
		private string ADMOB_BANNER_ID_IOS = "YOUR_ADMOB_BANNER_ID_IOS";
		private string ADMOB_INTERSTITIAL_ID_IOS = "YOUR_ADMOB_INTERSTITIAL_ID_IOS";
		/// <summary>
		/// This is the key Start passes to GoogleIAB.init on Android.
		/// </summary>
		private string BILLING_PUBLIC_KEY_ANDROID = "YOUR_BILLING_PUBLIC_KEY_ANDROID";
	
		[NonSerialized] public static int availableCoins = 0;
		[NonSerialized] public static int lastAvailableCoins = 0;
		private int purchasedCoinsAmount = 0;
		private bool needFetchingCoins = false;
		
		/// <summary>
		/// Costs per item, named after the request ids above. They are instance fields, unlike the
		/// static levels, so each LoopHandler holds its own copy.
		/// </summary>
		private int REMOVE_ADS_COST = 40000;
		private int COINS_LVL_UP_COST = 250;
		private int STARS_FREQ_UP_COST = 750;
		private int MAGNET_DURATION_UP_COST = 500;
		private int INVINCIBILITY_DURATION_UP_COST = 1000;
		private int MEGABOMB_UP_COST = 200;
		private int LIFE_UP_COST = 400;
		private int WPN_GUN_UP_COST = 200;
		private int WPN_MACHINEGUN_UP_COST = 300;
		private int WPN_PLASMAGUN_UP_COST = 400;
		private int WPN_BAZOOKA_UP_COST = 500;
		private int WPN_FLAMETHROWER_UP_COST = 600;
		private int MAX_POW_LEVEL = 6;
		/// <summary>
		/// No initializer, so both counts start at 0.
		/// </summary>
		[NonSerialized] public static int megabombCount;
		[NonSerialized] public static int lifeCount;
		
		//....GooglePlus service
		private string[] buttonLabels = new string[1];
		private string[] button2Labels = new string[2];
		
		private Texture2D gplayControllerTex;
		private Texture2D gplaySignInTex;

		//ACHIEVEMENTS
		[NonSerialized] public static int destroyCore01Ach = 0;
		[NonSerialized] public static int destroyCore02Ach = 0;
		[NonSerialized] public static int destroyCore03Ach = 0;
		[NonSerialized] public static int destroyCore04Ach = 0;
		[NonSerialized] public static int destroyCore05Ach = 0;
		[NonSerialized] public static int destroyCore06Ach = 0;
		[NonSerialized] public static int destroyCore07Ach = 0;
		[NonSerialized] public static int destroyCore08Ach = 0;
		[NonSerialized] public static int destroyCore09Ach = 0;
		
		[NonSerialized] public static int aliensSmashedCount = 0;
		private Texture2D buttonRunAdvancedTex;
		private Texture2D buttonRunAdvancedOffTex;


		//Reference variables for elements
		public MeshRenderer eLANBEVIALogoRenderer;
		public MeshRenderer eLANBEVIANameRenderer;
		
		public MeshRenderer eGameTitleRenderer;
		private Transform eGameTitleTransform;
		
		public MeshRenderer eGameOverFrame01Renderer;
		public MeshRenderer eGameOverFrame02Renderer;
		public MeshRenderer eGameOverFrame03Renderer;
		public MeshRenderer eGameOverFrame04Renderer;
		public MeshRenderer eGameOverFrame05Renderer;
		public MeshRenderer eGameOverCoinRenderer;
		public MeshRenderer eGameOverStarRenderer;
		
		public MeshRenderer eCoin01Renderer;
		public MeshRenderer eCoin02Renderer;
		public MeshRenderer eCoin03Renderer;
		
		/// <summary>
		/// The array length here is only the default for a new component; Unity replaces it with
		/// the serialized array from the scene.
		/// </summary>
		public MeshRenderer[] eCoinsRendererList = new MeshRenderer[20];
		
		public MeshRenderer[] eItemsRendererList = new MeshRenderer[11];
		
		public MeshRenderer[] eItem01LevelsRendererList = new MeshRenderer[5];
		public MeshRenderer[] eItem02LevelsRendererList = new MeshRenderer[5];	
		public MeshRenderer[] eItem03LevelsRendererList = new MeshRenderer[5];
		public MeshRenderer[] eItem04LevelsRendererList = new MeshRenderer[5];
		public MeshRenderer[] eItem05LevelsRendererList = new MeshRenderer[5];
		public MeshRenderer[] eItem06LevelsRendererList = new MeshRenderer[5];
		public MeshRenderer[] eItem07LevelsRendererList = new MeshRenderer[5];
		public MeshRenderer[] eItem08LevelsRendererList = new MeshRenderer[5];
		public MeshRenderer[] eItem09LevelsRendererList = new MeshRenderer[5];
	
		public MeshRenderer eCoinInGameRenderer;
		public MeshRenderer eMissionFrameInGameRenderer;
		
		public MeshRenderer bgStaticRenderer;
		public MeshRenderer bgBlackRenderer;
		
		public MeshRenderer buttonStartRenderer;
		public MeshRenderer buttonMoreGamesRenderer;
		public MeshRenderer buttonSocialGamingRenderer;
		
		public MeshRenderer buttonCreditsRenderer;
		public MeshRenderer buttonQuitRenderer;
		public MeshRenderer buttonClearDataRenderer;
		public MeshRenderer buttonMenu01Renderer;
		public MeshRenderer buttonMenu02Renderer;
		public MeshRenderer buttonResume01Renderer;
		public MeshRenderer buttonResume02Renderer;
		public MeshRenderer buttonRetryRenderer;
		public MeshRenderer buttonPauseRenderer;
		
		public MeshRenderer buttonBack01Renderer;
		public MeshRenderer buttonBack02Renderer;
		public MeshRenderer buttonBack03Renderer;
		public MeshRenderer buttonBack04Renderer;
		
		public MeshRenderer buttonRunBeginnerRenderer;
		public MeshRenderer buttonRunAdvancedRenderer;
		
		public MeshRenderer buttonShopRenderer;
		public MeshRenderer buttonFreeCoinsRenderer;
		private Transform buttonRemoveAdsTransform;
		public MeshRenderer buttonRemoveAdsRenderer;
		private Transform buttonBuyCoinsTransform;
		public MeshRenderer buttonBuyCoinsRenderer;
		public MeshRenderer buttonShopExtenderRenderer;
		
		public MeshRenderer buttonItemPurchase01Renderer;
		public MeshRenderer buttonItemPurchase02Renderer;
		public MeshRenderer buttonItemPurchase03Renderer;
		public MeshRenderer buttonItemPurchase04Renderer;
		public MeshRenderer buttonItemPurchase05Renderer;
		public MeshRenderer buttonItemPurchase06Renderer;
		public MeshRenderer buttonItemPurchase07Renderer;
		public MeshRenderer buttonItemPurchase08Renderer;
		public MeshRenderer buttonItemPurchase09Renderer;
		public MeshRenderer buttonItemPurchase10Renderer;
		public MeshRenderer buttonItemPurchase11Renderer;
		
		public MeshRenderer buttonCoinsPurchase01Renderer;
		public MeshRenderer buttonCoinsPurchase02Renderer;
		public MeshRenderer buttonCoinsPurchase03Renderer;
		public MeshRenderer buttonCoinsPurchase04Renderer;
		public MeshRenderer buttonCoinsPurchase05Renderer;
		
		public MeshRenderer buttonLifeUpInGameRenderer;
		public MeshRenderer buttonInvincibilityInGameRenderer;
		public MeshRenderer buttonMegabombInGameRenderer;
		public MeshRenderer buttonActionJumpRenderer;
		public MeshRenderer buttonActionShootRenderer;
		
		public MeshRenderer buttonHowToOnRenderer;
		public MeshRenderer buttonMusicOnRenderer;
		public MeshRenderer buttonSoundOnRenderer;
		public MeshRenderer buttonHowToOffRenderer;
		public MeshRenderer buttonMusicOffRenderer;
		public MeshRenderer buttonSoundOffRenderer;


		//Reference colliders for elements
		public Collider buttonGPlusCloseCollider;
		public Collider buttonGPlusSignInCollider;
		
		/// <summary>
		/// Filled in Awake by Bind from the renderer of the same name; a field stays null if that
		/// object has no Collider.
		/// </summary>
		private Collider buttonStartCollider;
		private Collider buttonMoreGamesCollider;
		private Collider buttonSocialGamingCollider;
		
		private Collider buttonCreditsCollider;
		private Collider buttonQuitCollider;
		private Collider buttonClearDataCollider;
		private Collider buttonHowToOnCollider;
		private Collider buttonMusicOnCollider;
		private Collider buttonSoundOnCollider;
		
		private Collider buttonBack01Collider;
		private Collider buttonBack02Collider;
		private Collider buttonBack03Collider;
		private Collider buttonBack04Collider;
		
		private Collider buttonMenu01Collider;
		private Collider buttonMenu02Collider;
		private Collider buttonResume01Collider;
		private Collider buttonResume02Collider;
		private Collider buttonRetryCollider;
		private Collider buttonPauseCollider;
		
		private Collider buttonRunBeginnerCollider;
		private Collider buttonRunAdvancedCollider;
		
		private Collider buttonShopCollider;
		private Collider buttonFreeCoinsCollider;
		private Collider buttonRemoveAdsCollider;
		private Collider buttonBuyCoinsCollider;
		private Collider buttonShopExtenderCollider;
		
		private Collider buttonItemPurchase01Collider;
		private Collider buttonItemPurchase02Collider;
		private Collider buttonItemPurchase03Collider;
		private Collider buttonItemPurchase04Collider;
		private Collider buttonItemPurchase05Collider;
		private Collider buttonItemPurchase06Collider;
		private Collider buttonItemPurchase07Collider;
		private Collider buttonItemPurchase08Collider;
		private Collider buttonItemPurchase09Collider;
		private Collider buttonItemPurchase10Collider;
		private Collider buttonItemPurchase11Collider;
		
		private Collider buttonCoinsPurchase01Collider;
		private Collider buttonCoinsPurchase02Collider;
		private Collider buttonCoinsPurchase03Collider;
		private Collider buttonCoinsPurchase04Collider;
		private Collider buttonCoinsPurchase05Collider;
		
		private Collider buttonLifeUpInGameCollider;
		private Collider buttonInvincibilityInGameCollider;
		private Collider buttonMegabombInGameCollider;
		private Collider buttonActionJumpCollider;
		private Collider buttonActionShootCollider;
		
		
		//OTHER.......use as:ScreenTransition (for ScreenTransition script reference)
		public ScreenTransition mainScreenTransitionScript;
		public ScreenTransition creditsScreenTransitionScript;
		public ScreenTransition stagesScreenTransitionScript;
		public ScreenTransition shopItemsScreenTransitionScript;
		public ScreenTransition shopCoinsScreenTransitionScript;
		public ScreenTransition pauseScreenTransitionScript;
		public ScreenTransition gameoverScreenTransitionScript;
		public BounceEffect frameCurrentMissionScript;
		
		/// <summary>
		/// Taken in Awake from the eLANBEVIALogoRenderer and eLANBEVIANameRenderer objects.
		/// </summary>
		private LogoEffectHandler logoEffect1Script;
		private LogoEffectHandler logoEffect2Script;
		
		/// <summary>
		/// Filled by Bind in Awake, each from the same object as its collider.
		/// </summary>
		private ButtonStandardHandler buttonStartScript;
		private ButtonStandardHandler buttonMoreGamesScript;
		private ButtonStandardHandler buttonSocialGamingScript;
		
		private ButtonStandardHandler buttonCreditsScript;
		private ButtonStandardHandler buttonQuitScript;
		private ButtonStandardHandler buttonClearDataScript;
		private ButtonStandardHandler buttonHowToOnScript;
		private ButtonStandardHandler buttonMusicOnScript;
		private ButtonStandardHandler buttonSoundOnScript;
		
		private ButtonStandardHandler buttonBack01Script;
		private ButtonStandardHandler buttonBack02Script;
		private ButtonStandardHandler buttonBack03Script;
		private ButtonStandardHandler buttonBack04Script;
		
		private ButtonStandardHandler buttonMenu01Script;
		private ButtonStandardHandler buttonMenu02Script;
		private ButtonStandardHandler buttonResume01Script;
		private ButtonStandardHandler buttonResume02Script;
		private ButtonStandardHandler buttonRetryScript;
		private ButtonStandardHandler buttonPauseScript;
		
		private ButtonStandardHandler buttonRunBeginnerScript;
		private ButtonStandardHandler buttonRunAdvancedScript;
		
		private ButtonStandardHandler buttonShopScript;
		private ButtonStandardHandler buttonFreeCoinsScript;
		private ButtonStandardHandler buttonRemoveAdsScript;
		private ButtonStandardHandler buttonBuyCoinsScript;
		private ButtonStandardHandler buttonShopExtenderScript;
		
		private ButtonStandardHandler buttonItemPurchase01Script;
		private ButtonStandardHandler buttonItemPurchase02Script;
		private ButtonStandardHandler buttonItemPurchase03Script;
		private ButtonStandardHandler buttonItemPurchase04Script;
		private ButtonStandardHandler buttonItemPurchase05Script;
		private ButtonStandardHandler buttonItemPurchase06Script;
		private ButtonStandardHandler buttonItemPurchase07Script;
		private ButtonStandardHandler buttonItemPurchase08Script;
		private ButtonStandardHandler buttonItemPurchase09Script;
		private ButtonStandardHandler buttonItemPurchase10Script;
		private ButtonStandardHandler buttonItemPurchase11Script;
		
		private ButtonStandardHandler buttonCoinsPurchase01Script;
		private ButtonStandardHandler buttonCoinsPurchase02Script;
		private ButtonStandardHandler buttonCoinsPurchase03Script;
		private ButtonStandardHandler buttonCoinsPurchase04Script;
		
		private ButtonStandardHandler buttonCoinsPurchase05Script;
		
		private ButtonStandardHandler buttonActionJumpScript;
		private ButtonStandardHandler buttonActionShootScript;
		
		/// <summary>
		/// The three in-game offer buttons carry BounceEffect rather than ButtonStandardHandler,
		/// and Bind picks the type from these field declarations.
		/// </summary>
		private BounceEffect buttonLifeUpScript;
		private BounceEffect buttonInvincibilityScript;
		private BounceEffect buttonMegabombScript;
		
		/// <summary>
		/// Fetched in Awake from the TextMesh objects of the same name.
		/// </summary>
		private SimpleTextHandler textPauseScript;
		private SimpleTextHandler textGameOverScript;
		private SimpleTextHandler textEnemyMsgScript;
		private SimpleTextHandler textEnemyCountScript;
		private SimpleTextHandler textShootLeftScript;
		private SimpleTextHandler textPlaytimeMsgScript;
		private SimpleTextHandler textPlaytimeScoreScript;
		private SimpleTextHandler textBossMsgScript;
		private SimpleTextHandler textBossScoreScript;
		
		public TextMesh textLoading;
		
		public TextMesh textCoinsAvailable01;
		public TextMesh textCoinsAvailable02;
		public TextMesh textCoinsAvailable03;
		
		public TextMesh textGameVersion;
		
		public TextMesh textSpecialThanks;
		public TextMesh textThankYou_1;
		public TextMesh textThankYou_2;
		public TextMesh textThankYou_3;
		public TextMesh textThankYou_4;
		
		public TextMesh textItem01Cost;
		public TextMesh textItem02Cost;
		public TextMesh textItem03Cost;
		public TextMesh textItem04Cost;
		public TextMesh textItem05Cost;
		public TextMesh textItem06Cost;
		public TextMesh textItem07Cost;
		public TextMesh textItem08Cost;
		public TextMesh textItem09Cost;
		
		public TextMesh textShopMegabombCost;
		public TextMesh textShopLifeUpCost;
		public TextMesh textShopMegabombCount;
		public TextMesh textShopLifeUpCount;
		
		public TextMesh textPause;
		public TextMesh textGameOver;
		
		public TextMesh textStatBonusPlaytime;
		public TextMesh textStatEnemiesKilled;
		public TextMesh textStatStarsPicked;
		public TextMesh textStatCoinsCollected;
		public TextMesh textStatTotalScore;
		
		public TextMesh textPlayScore;
		public TextMesh textEnemyMsg;
		public TextMesh textEnemyCount;
		public TextMesh textShootLeft;
		public TextMesh textPlaytimeMsg;
		public TextMesh textPlaytimeScore;
		public TextMesh textBossMsg;
		public TextMesh textBossScore;
		public TextMesh textCurrentMission;
		
		public TextMesh textCoinsCount;
		public TextMesh textLifeUpMsg;
		public TextMesh textLifeUpCount;
		public TextMesh textInvincibilityCount;
		public TextMesh textMegabombCount;
		
		/// <summary>
		/// Five texture slots, as many as there are buttonCoinsPurchase renderers.
		/// </summary>
		private Texture2D[] coinsTexList = new Texture2D[5];

		//Other classes reference variables
		public StageHandler stageScript;
		public HowToPlayManager howToManagerScript;
		public ParticleSystem gameTitleParticleFX;
		public GameObject shopExtenderExtraText;
		/// <summary>
		/// Set from Camera.main in Awake, which is null when no enabled camera is tagged
		/// MainCamera.
		/// </summary>
		private Camera mainCamera;
		private Transform cameraTransform;
		private Transform objectTransform;
		
		public MeshRenderer energyBarBackgroundRenderer;
		public MeshRenderer energyBarForegroundRenderer;
		public Transform energyBarForegroundTransform;
		public MeshFilter energyBarBackgroundMeshFilter;
		public MeshFilter energyBarForegroundMeshFilter;
		
		/// <summary>
		/// Runs once when the scene is loaded, before any Start and the first Update. It binds the
		/// private references from the public renderers and texts of the same name, sets the
		/// platform and screen statics, reads the saved data, fits the screen and shows the splash.
		/// </summary>
		public virtual void Awake()
		{
			// Bind infers its type parameter from the out field, so these calls fetch
			// ButtonStandardHandler and the last three fetch BounceEffect. A missing component
			// leaves the field null without an error, and the call order among the binds does not
			// matter.
			Bind(buttonStartRenderer, out buttonStartCollider, out buttonStartScript);
			Bind(buttonMoreGamesRenderer, out buttonMoreGamesCollider, out buttonMoreGamesScript);
			Bind(buttonSocialGamingRenderer, out buttonSocialGamingCollider, out buttonSocialGamingScript);
			Bind(buttonCreditsRenderer, out buttonCreditsCollider, out buttonCreditsScript);
			Bind(buttonQuitRenderer, out buttonQuitCollider, out buttonQuitScript);
			Bind(buttonClearDataRenderer, out buttonClearDataCollider, out buttonClearDataScript);
			Bind(buttonHowToOnRenderer, out buttonHowToOnCollider, out buttonHowToOnScript);
			Bind(buttonMusicOnRenderer, out buttonMusicOnCollider, out buttonMusicOnScript);
			Bind(buttonSoundOnRenderer, out buttonSoundOnCollider, out buttonSoundOnScript);
			Bind(buttonBack01Renderer, out buttonBack01Collider, out buttonBack01Script);
			Bind(buttonBack02Renderer, out buttonBack02Collider, out buttonBack02Script);
			Bind(buttonBack03Renderer, out buttonBack03Collider, out buttonBack03Script);
			Bind(buttonBack04Renderer, out buttonBack04Collider, out buttonBack04Script);
			Bind(buttonMenu01Renderer, out buttonMenu01Collider, out buttonMenu01Script);
			Bind(buttonMenu02Renderer, out buttonMenu02Collider, out buttonMenu02Script);
			Bind(buttonResume01Renderer, out buttonResume01Collider, out buttonResume01Script);
			Bind(buttonResume02Renderer, out buttonResume02Collider, out buttonResume02Script);
			Bind(buttonRetryRenderer, out buttonRetryCollider, out buttonRetryScript);
			Bind(buttonPauseRenderer, out buttonPauseCollider, out buttonPauseScript);
			Bind(buttonRunBeginnerRenderer, out buttonRunBeginnerCollider, out buttonRunBeginnerScript);
			Bind(buttonRunAdvancedRenderer, out buttonRunAdvancedCollider, out buttonRunAdvancedScript);
			Bind(buttonShopRenderer, out buttonShopCollider, out buttonShopScript);
			Bind(buttonFreeCoinsRenderer, out buttonFreeCoinsCollider, out buttonFreeCoinsScript);
			Bind(buttonRemoveAdsRenderer, out buttonRemoveAdsCollider, out buttonRemoveAdsScript);
			Bind(buttonBuyCoinsRenderer, out buttonBuyCoinsCollider, out buttonBuyCoinsScript);
			Bind(buttonShopExtenderRenderer, out buttonShopExtenderCollider, out buttonShopExtenderScript);
			Bind(buttonItemPurchase01Renderer, out buttonItemPurchase01Collider, out buttonItemPurchase01Script);
			Bind(buttonItemPurchase02Renderer, out buttonItemPurchase02Collider, out buttonItemPurchase02Script);
			Bind(buttonItemPurchase03Renderer, out buttonItemPurchase03Collider, out buttonItemPurchase03Script);
			Bind(buttonItemPurchase04Renderer, out buttonItemPurchase04Collider, out buttonItemPurchase04Script);
			Bind(buttonItemPurchase05Renderer, out buttonItemPurchase05Collider, out buttonItemPurchase05Script);
			Bind(buttonItemPurchase06Renderer, out buttonItemPurchase06Collider, out buttonItemPurchase06Script);
			Bind(buttonItemPurchase07Renderer, out buttonItemPurchase07Collider, out buttonItemPurchase07Script);
			Bind(buttonItemPurchase08Renderer, out buttonItemPurchase08Collider, out buttonItemPurchase08Script);
			Bind(buttonItemPurchase09Renderer, out buttonItemPurchase09Collider, out buttonItemPurchase09Script);
			Bind(buttonItemPurchase10Renderer, out buttonItemPurchase10Collider, out buttonItemPurchase10Script);
			Bind(buttonItemPurchase11Renderer, out buttonItemPurchase11Collider, out buttonItemPurchase11Script);
			Bind(buttonCoinsPurchase01Renderer, out buttonCoinsPurchase01Collider, out buttonCoinsPurchase01Script);
			Bind(buttonCoinsPurchase02Renderer, out buttonCoinsPurchase02Collider, out buttonCoinsPurchase02Script);
			Bind(buttonCoinsPurchase03Renderer, out buttonCoinsPurchase03Collider, out buttonCoinsPurchase03Script);
			Bind(buttonCoinsPurchase04Renderer, out buttonCoinsPurchase04Collider, out buttonCoinsPurchase04Script);
			Bind(buttonCoinsPurchase05Renderer, out buttonCoinsPurchase05Collider, out buttonCoinsPurchase05Script);
			Bind(buttonActionJumpRenderer, out buttonActionJumpCollider, out buttonActionJumpScript);
			Bind(buttonActionShootRenderer, out buttonActionShootCollider, out buttonActionShootScript);
			Bind(buttonLifeUpInGameRenderer, out buttonLifeUpInGameCollider, out buttonLifeUpScript);
			Bind(buttonInvincibilityInGameRenderer, out buttonInvincibilityInGameCollider, out buttonInvincibilityScript);
			Bind(buttonMegabombInGameRenderer, out buttonMegabombInGameCollider, out buttonMegabombScript);
			// Each text's SimpleTextHandler sits on the same object as its TextMesh.
			textPauseScript = textPause.GetComponent<SimpleTextHandler>();
			textGameOverScript = textGameOver.GetComponent<SimpleTextHandler>();
			textEnemyMsgScript = textEnemyMsg.GetComponent<SimpleTextHandler>();
			textEnemyCountScript = textEnemyCount.GetComponent<SimpleTextHandler>();
			textShootLeftScript = textShootLeft.GetComponent<SimpleTextHandler>();
			textPlaytimeMsgScript = textPlaytimeMsg.GetComponent<SimpleTextHandler>();
			textPlaytimeScoreScript = textPlaytimeScore.GetComponent<SimpleTextHandler>();
			textBossMsgScript = textBossMsg.GetComponent<SimpleTextHandler>();
			textBossScoreScript = textBossScore.GetComponent<SimpleTextHandler>();
			logoEffect1Script = eLANBEVIALogoRenderer.GetComponent<LogoEffectHandler>();
			logoEffect2Script = eLANBEVIANameRenderer.GetComponent<LogoEffectHandler>();
			// Camera.main performs a search each time it is read, so it is cached here once.
			mainCamera = Camera.main;
			// Cached once so later code reads the field instead of going through the renderer each
			// time.
			eGameTitleTransform = eGameTitleRenderer.transform;
			buttonRemoveAdsTransform = buttonRemoveAdsRenderer.transform;
			buttonBuyCoinsTransform = buttonBuyCoinsRenderer.transform;

			// Application.platform reports the editor as an editor platform, so play mode in the
			// editor takes the desktop branch.
			if (Application.platform == RuntimePlatform.Android)
				devicePlatform = PLATFORM_ANDROID;
			else if (Application.platform == RuntimePlatform.IPhonePlayer)
				devicePlatform = PLATFORM_IOS;
			else
				devicePlatform = PLATFORM_DESKTOP;
			// The integer pixel sizes become floats, so the ratio below divides as float. For
			// example, 1920 x 1200 gives 192000 / 1200 = 160, so 1.6, matching SCREEN_AR_16_10.
			xWidth = Screen.width;
			yHeight = Screen.height;
			// Width over height cut to two decimals, as the SCREEN_AR_* values read (1280 x 720 gives 1.77).
			deviceScreenAR = (int)(xWidth * 100 / yHeight) / 100f;

			// These calls come after the binds and the screen statics, so all of those are set
			// when they run. Placed earlier, they would meet null fields and a deviceScreenAR of
			// 0.
			InitUserData();
			AdjustToCurrentScreen();
			ActivateUI();
		}

		/// <summary>
		/// A button's object holds its Collider beside its handler script (ButtonStandardHandler,
		/// or BounceEffect for the in-game offers).
		/// </summary>
		private void Bind<T>(MeshRenderer buttonRenderer, out Collider buttonCollider, out T buttonScript) where T : Component
		{
			// Component.collider is the legacy shortcut for the Collider on the same GameObject,
			// and GetComponent<T> returns null when T is absent. An unassigned renderer throws
			// here instead, which ends Awake.
			buttonCollider = buttonRenderer.collider;
			buttonScript = buttonRenderer.GetComponent<T>();
		}

		/// <summary>
		/// Runs once when the component starts. devicePlatform already holds the right value by
		/// then, as Awake sets it before any Start.
		/// </summary>
		public virtual void Start()
		{
			// Billing is set up only when a network is reachable at start. Start runs once per
			// component, so with no network at launch Start itself does not try again.
			if (Application.internetReachability != NetworkReachability.NotReachable)
			{
				if (devicePlatform == PLATFORM_ANDROID)
				{
					// The key comes from BILLING_PUBLIC_KEY_ANDROID above.
					GoogleIAB.init(BILLING_PUBLIC_KEY_ANDROID);
				}
				else if (devicePlatform == PLATFORM_IOS)
				{
				}
			}		

			// Unlike billing, this runs on every Android start, with or without a network.
			if (devicePlatform == PLATFORM_ANDROID)
			{
				ChartboostAndroid.setImpressionsUseActivities(true);//solve the blackscreen case
			}
			else if (devicePlatform == PLATFORM_IOS)
			{

			}
		}
}
