using UnityEngine;

namespace Example
{
	// The menus and the HUD of scene 1: LoopHandler with every public field filled, its objects
	// under the camera so that they move with it. Each screen that LoopHandler fades is the
	// children of its ScreenTransition, which fades every renderer below it; the splash, the
	// backgrounds and the HUD are not faded that way. AdjustToCurrentScreen (LoopHandler's Awake)
	// writes many of the local positions and scales below again, in the screens' own space, so
	// every screen sits at the UI's origin; a few objects hang under an anchor that moves them
	// aside from a neighbour they would cover. No two buttons of one screen overlap at 1280 x 720.
	public static class UiScene
	{
		// The UI's distance in front of the camera: past its near plane (0.3) and well within the 20
		// units LoopHandler's taps reach. At the camera's 60 degrees the view there is 0.635 high
		// and, at 16:9, 1.13 wide; AdjustToCurrentScreen places things within 0.3 of the middle.
		public const float UI_DISTANCE = 0.55f;

		// The mesh size of the objects whose scale AdjustToCurrentScreen sets (the title, the wide
		// stage buttons) or that bounce around a scale of their own (remove ads, buy coins).
		const float SCALED_UNIT = 0.02f;
		const float BALLOON_UNIT = 0.012f;

		public static LoopHandler Build(Camera camera, StageHandler stage)
		{
			GameObject loopObject = Example.Build.Object("LoopHandler", null, Vector3.zero);
			LoopHandler loop = loopObject.AddComponent<LoopHandler>();
			loop.stageScript = stage;

			// A new object keeps its world rotation when it is parented, as in Unity, so the UI is
			// built with the camera unturned, and turns with it afterwards.
			Quaternion cameraRotation = camera.transform.rotation;
			camera.transform.rotation = Quaternion.identity;
			Transform ui = Example.Build.Object("UI", camera.transform, new Vector3(0, 0, UI_DISTANCE)).transform;

			Splash(loop, ui);
			Backgrounds(loop, ui);
			MainMenu(loop, ui);
			Credits(loop, ui);
			Stages(loop, ui);
			ShopItems(loop, ui);
			ShopCoins(loop, ui);
			Play(loop, ui, stage);
			Pause(loop, ui);
			GameOver(loop, ui);

			camera.transform.rotation = cameraRotation;
			return loop;
		}

		// The splash: the logo and the name with their renderers disabled (its first frame tests
		// that), and the sign-in panel, inactive until the logo has faded out on Android.
		static void Splash(LoopHandler loop, Transform ui)
		{
			loop.eLANBEVIALogoRenderer = Icon("eLANBEVIALogo", ui, 0, 0.06f, 0.16f, 0.16f);
			loop.eLANBEVIANameRenderer = Icon("eLANBEVIAName", ui, 0, -0.08f, 0.3f, 0.05f);
			foreach (MeshRenderer logo in new MeshRenderer[] { loop.eLANBEVIALogoRenderer, loop.eLANBEVIANameRenderer })
			{
				logo.gameObject.AddComponent<LogoEffectHandler>();
				logo.enabled = false;
			}

			// The panel's own renderer shows its frame; its two buttons have no handler script.
			MeshRenderer panel = Icon("gPlusPanel", ui, 0, 0, 0.42f, 0.3f);
			loop.buttonGPlusCloseCollider = Tappable("buttonGPlusClose", panel.transform, 0.17f, 0.11f, 0.05f, 0.05f).GetComponent<Collider>();
			loop.buttonGPlusSignInCollider = Tappable("buttonGPlusSignIn", panel.transform, 0, -0.07f, 0.22f, 0.06f).GetComponent<Collider>();
			panel.gameObject.SetActive(false);
		}

		// The black overlay the screens fade from and to (opaque at start, just in front of the
		// screens), the menus' background, and the loading text shown between the menus and a run.
		static void Backgrounds(LoopHandler loop, Transform ui)
		{
			loop.bgBlackRenderer = Icon("bgBlack", ui, new Vector3(0, 0, -0.02f), 1.4f, 0.8f);
			loop.bgBlackRenderer.sharedMaterial.color = Color.black;

			loop.bgStaticRenderer = Icon("bgStatic", ui, new Vector3(0, 0, 0.05f), 0.06f, 0.06f);
			Hide(loop.bgStaticRenderer);

			loop.textLoading = Label("textLoading", ui, 0, 0, "Loading...");
			Hide(loop.textLoading);
			loop.textLoading.GetComponent<Renderer>().enabled = false;
		}

		static void MainMenu(LoopHandler loop, Transform ui)
		{
			ScreenTransition screen = ScreenGroup("mainScreenTransition", ui);
			loop.mainScreenTransitionScript = screen;
			Transform t = screen.transform;

			loop.eGameTitleRenderer = Icon("eGameTitle", t, 0, 0.14f, SCALED_UNIT, SCALED_UNIT);
			MeshRenderer particles = Icon("gameTitleParticleFX", loop.eGameTitleRenderer.transform, 0, 0, 0.01f, 0.01f);
			loop.gameTitleParticleFX = particles.gameObject.AddComponent<ParticleSystem>();

			loop.buttonStartRenderer = MenuButton("buttonStart", t, 0, -0.045f, 0.2f, 0.06f);
			// AdjustToCurrentScreen places these four (at 1280 x 720 where they are built).
			loop.buttonQuitRenderer = MenuButton("buttonQuit", t, -0.11f, -0.14f, 0.06f, 0.06f);
			loop.buttonSocialGamingRenderer = MenuButton("buttonSocialGaming", t, 0.11f, -0.14f, 0.06f, 0.06f);
			loop.buttonCreditsRenderer = MenuButton("buttonCredits", t, -0.055f, -0.235f, 0.06f, 0.06f);
			loop.buttonMoreGamesRenderer = MenuButton("buttonMoreGames", t, 0.055f, -0.235f, 0.06f, 0.06f);

			Hide(loop.eGameTitleRenderer, loop.buttonStartRenderer, loop.buttonQuitRenderer, loop.buttonSocialGamingRenderer,
				loop.buttonCreditsRenderer, loop.buttonMoreGamesRenderer);
		}

		// Credits and settings. Each "off" mark sits beside its setting's button and shares one
		// material with the other two, as LoadMenuAssets expects.
		static void Credits(LoopHandler loop, Transform ui)
		{
			ScreenTransition screen = ScreenGroup("creditsScreenTransition", ui);
			loop.creditsScreenTransitionScript = screen;
			Transform t = screen.transform;

			loop.textSpecialThanks = Label("textSpecialThanks", t, 0, 0.22f, "Special Thanks");
			loop.textThankYou_1 = Label("textThankYou_1", t, 0, 0.18f, "To our families");
			loop.textThankYou_2 = Label("textThankYou_2", t, 0, 0.15f, "To our testers");
			loop.textThankYou_3 = Label("textThankYou_3", t, 0, 0.12f, "To our friends");
			loop.textThankYou_4 = Label("textThankYou_4", t, 0, 0.09f, "And to you, for playing!");
			loop.textGameVersion = Label("textGameVersion", t, -0.11f, -0.27f, "Version 1.0");

			loop.buttonClearDataRenderer = MenuButton("buttonClearData", t, 0, -0.005f, 0.05f, 0.04f);
			loop.buttonHowToOnRenderer = MenuButton("buttonHowToOn", t, 0.095f, -0.07f, 0.05f, 0.04f);
			loop.buttonMusicOnRenderer = MenuButton("buttonMusicOn", t, -0.095f, -0.07f, 0.05f, 0.04f);
			loop.buttonSoundOnRenderer = MenuButton("buttonSoundOn", t, 0, -0.12f, 0.05f, 0.04f);
			loop.buttonBack01Renderer = MenuButton("buttonBack01", t, 0.095f, -0.23f, 0.05f, 0.04f);

			Material offMaterial = new Material(Shader.Find("Unlit/Transparent"));
			loop.buttonHowToOffRenderer = OffMark("buttonHowToOff", loop.buttonHowToOnRenderer, 0.045f, offMaterial);
			loop.buttonMusicOffRenderer = OffMark("buttonMusicOff", loop.buttonMusicOnRenderer, -0.045f, offMaterial);
			loop.buttonSoundOffRenderer = OffMark("buttonSoundOff", loop.buttonSoundOnRenderer, 0.045f, offMaterial);

			Hide(loop.textSpecialThanks, loop.textThankYou_1, loop.textThankYou_2, loop.textThankYou_3, loop.textThankYou_4,
				loop.textGameVersion, loop.buttonClearDataRenderer, loop.buttonHowToOnRenderer, loop.buttonMusicOnRenderer,
				loop.buttonSoundOnRenderer, loop.buttonBack01Renderer, loop.buttonHowToOffRenderer, loop.buttonMusicOffRenderer,
				loop.buttonSoundOffRenderer);
		}

		// Stage select: the two runs, the shop and free coins stacked in the middle; back and
		// remove ads at the bottom; the coins owned at the top left.
		static void Stages(LoopHandler loop, Transform ui)
		{
			ScreenTransition screen = ScreenGroup("stagesScreenTransition", ui);
			loop.stagesScreenTransitionScript = screen;
			Transform t = screen.transform;

			loop.eCoin01Renderer = Icon("eCoin01", t, -0.19f, 0.25f, 0.03f, 0.03f);
			loop.textCoinsAvailable01 = Label("textCoinsAvailable01", t, -0.12f, 0.25f, "0");

			loop.buttonRunBeginnerRenderer = MenuButton("buttonRunBeginner", t, 0, 0.16f, SCALED_UNIT, SCALED_UNIT);
			loop.buttonRunAdvancedRenderer = MenuButton("buttonRunAdvanced", t, 0, 0.08f, SCALED_UNIT, SCALED_UNIT);
			loop.buttonShopRenderer = MenuButton("buttonShop", t, 0, 0, SCALED_UNIT, SCALED_UNIT);
			loop.buttonFreeCoinsRenderer = MenuButton("buttonFreeCoins", t, 0, -0.08f, SCALED_UNIT, SCALED_UNIT);
			loop.buttonBack02Renderer = MenuButton("buttonBack02", t, 0.095f, -0.23f, 0.05f, 0.04f);
			loop.buttonRemoveAdsRenderer = MenuButton("buttonRemoveAds", t, -0.082f, -0.22f, BALLOON_UNIT, BALLOON_UNIT);

			Hide(loop.eCoin01Renderer, loop.textCoinsAvailable01, loop.buttonRunBeginnerRenderer, loop.buttonRunAdvancedRenderer,
				loop.buttonShopRenderer, loop.buttonFreeCoinsRenderer, loop.buttonBack02Renderer, loop.buttonRemoveAdsRenderer);
		}

		// The shop: eleven items on two pages of a two-column grid (01-06, then 07-11 where the
		// first page was), each with its icon, its price and its level marks or its count; the
		// page switch between the grid and the bottom row.
		static void ShopItems(LoopHandler loop, Transform ui)
		{
			ScreenTransition screen = ScreenGroup("shopItemsScreenTransition", ui);
			loop.shopItemsScreenTransitionScript = screen;
			Transform t = screen.transform;

			loop.eCoin02Renderer = Icon("eCoin02", t, -0.19f, 0.25f, 0.03f, 0.03f);
			loop.textCoinsAvailable02 = Label("textCoinsAvailable02", t, -0.12f, 0.25f, "0");

			MeshRenderer[] items = new MeshRenderer[11];
			for (int k = 0; k < items.Length; k++)
			{
				int slot = k < 6 ? k : k - 6;
				float x = slot % 2 == 0 ? -0.125f : 0.125f;
				float y = 0.16f - (slot / 2) * 0.09f;
				items[k] = MenuButton("buttonItemPurchase" + (k + 1).ToString("00"), t, x, y, 0.22f, 0.07f);
				loop.eItemsRendererList[k] = Icon("eItems" + k.ToString("00"), items[k].transform, -0.08f, 0, 0.04f, 0.04f);
			}
			loop.buttonItemPurchase01Renderer = items[0];
			loop.buttonItemPurchase02Renderer = items[1];
			loop.buttonItemPurchase03Renderer = items[2];
			loop.buttonItemPurchase04Renderer = items[3];
			loop.buttonItemPurchase05Renderer = items[4];
			loop.buttonItemPurchase06Renderer = items[5];
			loop.buttonItemPurchase07Renderer = items[6];
			loop.buttonItemPurchase08Renderer = items[7];
			loop.buttonItemPurchase09Renderer = items[8];
			loop.buttonItemPurchase10Renderer = items[9];
			loop.buttonItemPurchase11Renderer = items[10];

			// Coins, stars, magnet, invincibility: items 01-04; the five weapons: items 07-11.
			Material levelMaterial = new Material(Shader.Find("Unlit/Transparent"));
			LevelMarks(loop.eItem01LevelsRendererList, "eItem01Levels", items[0], levelMaterial);
			LevelMarks(loop.eItem02LevelsRendererList, "eItem02Levels", items[1], levelMaterial);
			LevelMarks(loop.eItem03LevelsRendererList, "eItem03Levels", items[2], levelMaterial);
			LevelMarks(loop.eItem04LevelsRendererList, "eItem04Levels", items[3], levelMaterial);
			LevelMarks(loop.eItem05LevelsRendererList, "eItem05Levels", items[6], levelMaterial);
			LevelMarks(loop.eItem06LevelsRendererList, "eItem06Levels", items[7], levelMaterial);
			LevelMarks(loop.eItem07LevelsRendererList, "eItem07Levels", items[8], levelMaterial);
			LevelMarks(loop.eItem08LevelsRendererList, "eItem08Levels", items[9], levelMaterial);
			LevelMarks(loop.eItem09LevelsRendererList, "eItem09Levels", items[10], levelMaterial);

			loop.textItem01Cost = Label("textItem01Cost", items[0].transform, 0.06f, 0.015f, "0");
			loop.textItem02Cost = Label("textItem02Cost", items[1].transform, 0.06f, 0.015f, "0");
			loop.textItem03Cost = Label("textItem03Cost", items[2].transform, 0.06f, 0.015f, "0");
			loop.textItem04Cost = Label("textItem04Cost", items[3].transform, 0.06f, 0.015f, "0");
			loop.textShopLifeUpCost = Label("textShopLifeUpCost", items[4].transform, 0.06f, 0.015f, "0");
			loop.textShopLifeUpCount = Label("textShopLifeUpCount", items[4].transform, 0.06f, -0.018f, "[0]");
			loop.textShopMegabombCost = Label("textShopMegabombCost", items[5].transform, 0.06f, 0.015f, "0");
			loop.textShopMegabombCount = Label("textShopMegabombCount", items[5].transform, 0.06f, -0.018f, "[0]");
			loop.textItem05Cost = Label("textItem05Cost", items[6].transform, 0.06f, 0.015f, "0");
			loop.textItem06Cost = Label("textItem06Cost", items[7].transform, 0.06f, 0.015f, "0");
			loop.textItem07Cost = Label("textItem07Cost", items[8].transform, 0.06f, 0.015f, "0");
			loop.textItem08Cost = Label("textItem08Cost", items[9].transform, 0.06f, 0.015f, "0");
			loop.textItem09Cost = Label("textItem09Cost", items[10].transform, 0.06f, 0.015f, "0");

			// The page switch, turned as it is while the first page shows, with its caption.
			loop.buttonShopExtenderRenderer = MenuButton("buttonShopExtender", t, 0, -0.11f, 0.05f, 0.04f);
			loop.buttonShopExtenderRenderer.transform.localEulerAngles = new Vector3(0, 0, 180);
			loop.shopExtenderExtraText = Label("shopExtenderExtraText", loop.buttonShopExtenderRenderer.transform, 0, 0.04f, "More items").gameObject;

			// AdjustToCurrentScreen places buy coins; its scale is the default it bounces around.
			loop.buttonBuyCoinsRenderer = MenuButton("buttonBuyCoins", t, -0.114f, -0.23f, BALLOON_UNIT, BALLOON_UNIT);
			loop.buttonBuyCoinsRenderer.transform.localScale = new Vector3(5, 5, 5);
			loop.buttonBack03Renderer = MenuButton("buttonBack03", t, 0.11f, -0.23f, 0.05f, 0.04f);

			Hide(loop.eCoin02Renderer, loop.textCoinsAvailable02, loop.buttonShopExtenderRenderer, loop.buttonBuyCoinsRenderer,
				loop.buttonBack03Renderer);
			Hide(items);
		}

		// The coin packs stacked in the middle, each with more coin icons than the one before
		// (2, 3, 4, 5 and 6: the twenty of eCoinsRendererList, sharing one material).
		static void ShopCoins(LoopHandler loop, Transform ui)
		{
			ScreenTransition screen = ScreenGroup("shopCoinsScreenTransition", ui);
			loop.shopCoinsScreenTransitionScript = screen;
			Transform t = screen.transform;

			loop.eCoin03Renderer = Icon("eCoin03", t, -0.19f, 0.25f, 0.03f, 0.03f);
			loop.textCoinsAvailable03 = Label("textCoinsAvailable03", t, -0.12f, 0.25f, "0");

			MeshRenderer[] packs = new MeshRenderer[5];
			Material coinMaterial = new Material(Shader.Find("Unlit/Transparent"));
			int coin = 0;
			for (int k = 0; k < packs.Length; k++)
			{
				packs[k] = MenuButton("buttonCoinsPurchase" + (k + 1).ToString("00"), t, 0, 0.17f - k * 0.08f, 0.22f, 0.06f);
				for (int j = 0; j < k + 2; j++)
				{
					MeshRenderer icon = Icon("eCoins" + coin.ToString("00"), packs[k].transform, -0.09f + j * 0.022f, 0, 0.016f, 0.016f);
					icon.sharedMaterial = coinMaterial;
					loop.eCoinsRendererList[coin++] = icon;
				}
			}
			loop.buttonCoinsPurchase01Renderer = packs[0];
			loop.buttonCoinsPurchase02Renderer = packs[1];
			loop.buttonCoinsPurchase03Renderer = packs[2];
			loop.buttonCoinsPurchase04Renderer = packs[3];
			loop.buttonCoinsPurchase05Renderer = packs[4];
			loop.buttonBack04Renderer = MenuButton("buttonBack04", t, 0.095f, -0.23f, 0.05f, 0.04f);

			Hide(loop.eCoin03Renderer, loop.textCoinsAvailable03, loop.buttonBack04Renderer);
			Hide(packs);
		}

		// The HUD of a run. AdjustToCurrentScreen puts the pause button and the megabomb offer side
		// by side at the top right, and the life-up offer where the invincibility offer shows, so
		// the pause button, the megabomb offer and the life-up offer hang under anchors that move
		// them apart; the jump and shoot buttons (and the energy bar that replaces shoot) go to the
		// left edge, out of the how-to's Resume button's way.
		static void Play(LoopHandler loop, Transform ui, StageHandler stage)
		{
			Transform t = Example.Build.Object("playScreen", ui, Vector3.zero).transform;
			Transform right = Example.Build.Object("hudRight", t, new Vector3(0.3f, 0, 0)).transform;
			Transform left = Example.Build.Object("hudLeft", t, new Vector3(-0.25f, 0, 0)).transform;
			Transform lifeUp = Example.Build.Object("hudLifeUp", t, new Vector3(-0.25f, 0, 0)).transform;
			Transform megabomb = Example.Build.Object("hudMegabomb", t, new Vector3(0.12f, 0, 0)).transform;

			loop.buttonPauseRenderer = MenuButton("buttonPause", right, 0.134f, 0.265f, 0.05f, 0.05f);
			loop.buttonActionJumpRenderer = MenuButton("buttonActionJump", left, -0.118f, -0.17f, 0.08f, 0.08f);
			loop.buttonActionShootRenderer = MenuButton("buttonActionShoot", left, -0.118f, -0.05f, 0.08f, 0.08f);
			loop.buttonResume02Renderer = MenuButton("buttonResume02", t, -0.103f, -0.16f, 0.08f, 0.06f);

			loop.energyBarBackgroundRenderer = Icon("energyBarBackground", left, -0.118f, -0.05f, 0.03f, 0.12f);
			loop.energyBarBackgroundMeshFilter = loop.energyBarBackgroundRenderer.GetComponent<MeshFilter>();
			loop.energyBarForegroundRenderer = Icon("energyBarForeground", left, -0.118f, -0.05f, 0.024f, 0.11f);
			loop.energyBarForegroundMeshFilter = loop.energyBarForegroundRenderer.GetComponent<MeshFilter>();
			loop.energyBarForegroundTransform = loop.energyBarForegroundRenderer.transform;

			loop.buttonLifeUpInGameRenderer = Offer("buttonLifeUpInGame", lifeUp, 0, 0.24f);
			loop.textLifeUpCount = Label("textLifeUpCount", lifeUp, -0.016f, 0.23f, "x0");
			loop.textLifeUpMsg = Label("textLifeUpMsg", lifeUp, 0, 0.19f, "Life Up!");
			loop.buttonInvincibilityInGameRenderer = Offer("buttonInvincibilityInGame", t, 0, 0.26f);
			loop.textInvincibilityCount = Label("textInvincibilityCount", t, 0, 0.245f, "Lv.0");
			loop.buttonMegabombInGameRenderer = Offer("buttonMegabombInGame", megabomb, 0.118f, 0.26f);
			loop.textMegabombCount = Label("textMegabombCount", megabomb, 0.1325f, 0.25f, "x0");

			loop.textPlayScore = Label("textPlayScore", t, -0.142f, 0.265f, "0");

			// The run's coin count is ScoreHandler's too, which shows it during play. Its icon hangs
			// under it through an anchor back at the HUD's origin, where AdjustToCurrentScreen's
			// position for the icon means what it means for the text (the anchor's offset is the
			// text's position as AdjustToCurrentScreen writes it at 16:9).
			loop.textCoinsCount = Label("textCoinsCount", t, -0.126f, 0.21f, "0");
			stage.scoreScript.textCoinsCount = loop.textCoinsCount;
			Transform coinAnchor = Example.Build.Object("hudCoinIcon", loop.textCoinsCount.transform, new Vector3(0.126f, -0.21f, 0)).transform;
			loop.eCoinInGameRenderer = Icon("eCoinInGame", coinAnchor, -0.126f, 0.225f, 0.02f, 0.02f);

			loop.textEnemyMsg = FadingText("textEnemyMsg", t, 0, -0.048f, "Aliens Smashed");
			loop.textEnemyCount = FadingText("textEnemyCount", t, 0, -0.018f, "x 0");
			loop.textShootLeft = FadingText("textShootLeft", t, 0, -0.08f, "[ 0 ]");
			loop.textPlaytimeMsg = FadingText("textPlaytimeMsg", t, 0, -0.035f, "Area Bonus!");
			loop.textPlaytimeScore = FadingText("textPlaytimeScore", t, 0, -0.075f, "+" + StageHandler.ENV_SCORE + " pts");
			loop.textBossMsg = FadingText("textBossMsg", t, 0, 0.06f, "Nice!");
			loop.textBossScore = FadingText("textBossScore", t, 0, 0.03f, "+0 pts");

			// The current mission: BounceEffect.Init shows its frame, Clear hides it.
			loop.eMissionFrameInGameRenderer = Icon("eMissionFrameInGame", t, 0, 0.13f, 0.3f, 0.05f);
			loop.frameCurrentMissionScript = loop.eMissionFrameInGameRenderer.gameObject.AddComponent<BounceEffect>();
			loop.textCurrentMission = Label("textCurrentMission", loop.eMissionFrameInGameRenderer.transform, 0, 0, "Mission");

			// The how-to tips, shown one at a time on the text the manager holds.
			HowToPlayManager howTo = Example.Build.Object("howToManager", t, Vector3.zero).AddComponent<HowToPlayManager>();
			howTo.howToText = Label("howToText", howTo.transform, 0, 0.08f, "");
			loop.howToManagerScript = howTo;

			Hide(loop.buttonPauseRenderer, loop.buttonActionJumpRenderer, loop.buttonActionShootRenderer, loop.buttonResume02Renderer,
				loop.energyBarBackgroundRenderer, loop.energyBarForegroundRenderer, loop.buttonLifeUpInGameRenderer,
				loop.textLifeUpCount, loop.textLifeUpMsg, loop.buttonInvincibilityInGameRenderer, loop.textInvincibilityCount,
				loop.buttonMegabombInGameRenderer, loop.textMegabombCount, loop.textPlayScore, loop.textCoinsCount,
				loop.textEnemyMsg, loop.textEnemyCount, loop.textShootLeft, loop.textPlaytimeMsg, loop.textPlaytimeScore,
				loop.textBossMsg, loop.textBossScore, loop.eMissionFrameInGameRenderer, howTo.howToText);
		}

		static void Pause(LoopHandler loop, Transform ui)
		{
			ScreenTransition screen = ScreenGroup("pauseScreenTransition", ui);
			loop.pauseScreenTransitionScript = screen;
			Transform t = screen.transform;

			loop.textPause = FadingText("textPause", t, 0, 0.1f, "PAUSE");
			loop.buttonResume01Renderer = MenuButton("buttonResume01", t, -0.103f, -0.15f, 0.08f, 0.06f);
			loop.buttonMenu01Renderer = MenuButton("buttonMenu01", t, 0.103f, -0.15f, 0.08f, 0.06f);

			Hide(loop.textPause, loop.buttonResume01Renderer, loop.buttonMenu01Renderer);
		}

		// Game over: the title, the run's five stats on their frames (the star and the coin icon on
		// the frames of their lines), retry and menu at the bottom.
		static void GameOver(LoopHandler loop, Transform ui)
		{
			ScreenTransition screen = ScreenGroup("gameoverScreenTransition", ui);
			loop.gameoverScreenTransitionScript = screen;
			Transform t = screen.transform;

			loop.textGameOver = FadingText("textGameOver", t, 0, 0.22f, "GAME OVER");

			MeshRenderer[] frames = new MeshRenderer[5];
			for (int i = 0; i < frames.Length; i++)
				frames[i] = Icon("eGameOverFrame" + (i + 1).ToString("00"), t, 0, 0.15f - i * 0.05f, 0.34f, 0.04f);
			loop.eGameOverFrame01Renderer = frames[0];
			loop.eGameOverFrame02Renderer = frames[1];
			loop.eGameOverFrame03Renderer = frames[2];
			loop.eGameOverFrame04Renderer = frames[3];
			loop.eGameOverFrame05Renderer = frames[4];
			loop.eGameOverStarRenderer = Icon("eGameOverStar", frames[2].transform, -0.13f, 0, 0.025f, 0.025f);
			loop.eGameOverCoinRenderer = Icon("eGameOverCoin", frames[3].transform, -0.13f, 0, 0.025f, 0.025f);

			loop.textStatBonusPlaytime = Label("textStatBonusPlaytime", t, 0, 0.15f, "Distance : 0m");
			loop.textStatEnemiesKilled = Label("textStatEnemiesKilled", t, 0, 0.1f, "Aliens Killed : 0");
			loop.textStatStarsPicked = Label("textStatStarsPicked", t, 0, 0.05f, ": 0 x 50 coins");
			loop.textStatCoinsCollected = Label("textStatCoinsCollected", t, 0, 0, ": +0 coins");
			loop.textStatTotalScore = Label("textStatTotalScore", t, 0, -0.05f, "Total Score : 0 pts");

			loop.buttonRetryRenderer = MenuButton("buttonRetry", t, -0.103f, -0.15f, 0.08f, 0.06f);
			loop.buttonMenu02Renderer = MenuButton("buttonMenu02", t, 0.103f, -0.15f, 0.08f, 0.06f);

			Hide(frames);
			Hide(loop.textGameOver, loop.textStatBonusPlaytime, loop.textStatEnemiesKilled, loop.textStatStarsPicked,
				loop.textStatCoinsCollected, loop.textStatTotalScore, loop.buttonRetryRenderer, loop.buttonMenu02Renderer);
		}

		// ---- small builders ----

		// A screen LoopHandler fades: its ScreenTransition fades every renderer below it.
		static ScreenTransition ScreenGroup(string name, Transform ui)
		{
			return Example.Build.Object(name, ui, Vector3.zero).AddComponent<ScreenTransition>();
		}

		static MeshRenderer Icon(string name, Transform parent, float x, float y, float width, float height)
		{
			return Icon(name, parent, new Vector3(x, y, 0), width, height);
		}

		static MeshRenderer Icon(string name, Transform parent, Vector3 localPosition, float width, float height)
		{
			return Example.Build.Quad(name, parent, localPosition, new Vector2(width, height));
		}

		// A tappable quad whose collider is as flat as the quad: a deep box would reach past the
		// quad on screen, towards its neighbours, by perspective.
		static MeshRenderer Tappable(string name, Transform parent, float x, float y, float width, float height)
		{
			MeshRenderer renderer = Example.Build.Button(name, parent, new Vector3(x, y, 0), new Vector2(width, height));
			renderer.GetComponent<BoxCollider>().size = new Vector3(width, height, 0.001f);
			return renderer;
		}

		// A menu button: LoopHandler takes a tap on it while its ButtonStandardHandler is RELEASED.
		static MeshRenderer MenuButton(string name, Transform parent, float x, float y, float width, float height)
		{
			MeshRenderer renderer = Tappable(name, parent, x, y, width, height);
			renderer.gameObject.AddComponent<ButtonStandardHandler>();
			return renderer;
		}

		// An in-game offer (life up, invincibility, megabomb): a collider and a BounceEffect.
		static MeshRenderer Offer(string name, Transform parent, float x, float y)
		{
			MeshRenderer renderer = Tappable(name, parent, x, y, 0.06f, 0.06f);
			renderer.gameObject.AddComponent<BounceEffect>();
			return renderer;
		}

		// A setting's "off" mark beside its button, on the material the three marks share.
		static MeshRenderer OffMark(string name, MeshRenderer onButton, float x, Material material)
		{
			MeshRenderer renderer = MenuButton(name, onButton.transform, x, 0, 0.03f, 0.03f);
			renderer.sharedMaterial = material;
			return renderer;
		}

		// An item's five level marks in a row under its name, filling the array's slots.
		static void LevelMarks(MeshRenderer[] marks, string name, MeshRenderer item, Material material)
		{
			for (int i = 0; i < marks.Length; i++)
			{
				marks[i] = Icon(name + i, item.transform, -0.04f + i * 0.02f, -0.022f, 0.014f, 0.014f);
				marks[i].sharedMaterial = material;
			}
		}

		static TextMesh Label(string name, Transform parent, float x, float y, string text)
		{
			return Example.Build.Text(name, parent, new Vector3(x, y, 0), text, new Vector2(0.12f, 0.025f));
		}

		// A text that SimpleTextHandler fades in and out.
		static TextMesh FadingText(string name, Transform parent, float x, float y, string text)
		{
			TextMesh mesh = Label(name, parent, x, y, text);
			mesh.gameObject.AddComponent<SimpleTextHandler>();
			return mesh;
		}

		static void Hide(params Component[] components)
		{
			foreach (Component c in components)
				c.gameObject.SetActive(false);
		}
	}
}
