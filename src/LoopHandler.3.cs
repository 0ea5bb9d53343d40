/*
 * Handles the application's pause and quit callbacks, and moves the menu and in-game textures in
 * and out of memory for LoopHandler. The load methods fetch each texture from Resources by path
 * and assign it to a renderer's material. A few textures are also kept in fields so UpdateStagesUI
 * can swap them later. The unload methods set those same slots and fields back to null. CleanUp
 * can then release the textures, because Resources.UnloadUnusedAssets only frees assets that
 * nothing still references. Much of this depends on the shared fields loopMainState and
 * devicePlatform, which decide which textures are loaded and assigned.
 */
using UnityEngine;

public partial class LoopHandler : MonoBehaviour
{
	/// <summary>
	/// Unity calls this with true when the app loses focus or is sent to the background, and with
	/// false when it returns.
	/// </summary>
	public virtual void OnApplicationPause(  bool  pause  ) //gets called when the app is backgrounded on android or ios
	{
		// The request is only raised while gameplay is actively updating, so splash or menu states
		// never set it.
		if(loopMainState == PLAY_STATE && loopSubState == UPDATE_STATE)
		{
			// A pending game over or pause, or a pause already in effect, blocks the request. A
			// call with false does nothing here, so returning to the foreground does not clear the
			// flag.
			if(pause && !needGameOverState && !needGamePauseState && !gameInPause)//if the app is paused
			{
				needGamePauseState = true;
			}
		}
	}

	/// <summary>
	/// Clears exactly the three sharedMaterial texture slots that LoadMenuAssets fills. A
	/// sharedMaterial is the material asset used by every renderer that shares it, rather than a
	/// per-renderer copy.
	/// </summary>
	public virtual void OnApplicationQuit(  )
	{
		eCoinsRendererList[0].sharedMaterial.mainTexture = null;
		eItem01LevelsRendererList[0].sharedMaterial.mainTexture = null;
		buttonMusicOffRenderer.sharedMaterial.mainTexture = null;
	}

	/// <summary>
	/// Runs the social gaming unload first, so whatever it releases is already unreferenced when
	/// CleanUp frees unused assets.
	/// </summary>
	void UnloadUnusedGameAssets(  )
	{
		SocialGaming.UnloadUnusedGameAssets();
		CleanUp();
	}

	/// <summary>
	/// Static, so it can be called without a LoopHandler instance. It frees only textures whose
	/// renderer and field references were nulled beforehand.
	/// </summary>
	public static void CleanUp(  )
	{
		// Unity unloads only assets that no loaded object or script field still references. A
		// texture still assigned to a material stays in memory.
		Resources.UnloadUnusedAssets();
		// Forces a managed collection of objects that are no longer referenced.
		System.GC.Collect();
	}

	/// <summary>
	/// Loads every menu texture and assigns it, and must run while the menu renderer fields are
	/// set. The splash logos are handled only when loopMainState is SPLASH_STATE. If a path is not
	/// found, Resources.Load returns null and that renderer is left without a texture.
	/// </summary>
	void LoadMenuAssets()
	{
		// These stay null outside the splash state. They are only assigned in the matching
		// SPLASH_STATE block below, so a null value is never pushed to the logo renderers.
		Texture2D eLANBEVIALogoTex=null, eLANBEVIANameTex=null, gPlusLogoTex=null;

		if(loopMainState == SPLASH_STATE)
		{
			eLANBEVIALogoTex = (Texture2D)Resources.Load("Textures/UserInterface/catfish_blues_logo", typeof(Texture2D));;

			eLANBEVIANameTex = (Texture2D)Resources.Load("Textures/UserInterface/catfish_blues_name", typeof(Texture2D));

			// iOS and any other platform skip this load, leaving gPlusLogoTex null.
			if(devicePlatform == PLATFORM_ANDROID || devicePlatform == PLATFORM_DESKTOP)
				gPlusLogoTex = (Texture2D)Resources.Load("Textures/UserInterface/frame_g+", typeof(Texture2D));
		}

		Texture2D gameTitleTex = (Texture2D)Resources.Load("Textures/UserInterface/Game_Title", typeof(Texture2D));

		Texture2D particleFxTex=null;
		particleFxTex = (Texture2D)Resources.Load("Textures/InGame_Elements/FxDir", typeof(Texture2D));

		Texture2D bgStaticTex = (Texture2D)Resources.Load("Textures/UserInterface/Game_Splash", typeof(Texture2D));

		Texture2D tempGuiTex=null;

		// The two gplay textures are stored in fields rather than locals, so they outlive this
		// method. UnloadMenuAssets nulls them again.
		if(devicePlatform == PLATFORM_ANDROID || devicePlatform == PLATFORM_DESKTOP)
		{
			gplayControllerTex = (Texture2D)Resources.Load("Textures/UserInterface/UIButtons_SG_PlayGames", typeof(Texture2D));

			gplaySignInTex = (Texture2D)Resources.Load("Textures/UserInterface/UIButtons_SG_G+", typeof(Texture2D));
		
			// tempGuiTex picks the social button texture per platform. On a platform other than
			// Android, desktop or iOS it stays null, and the social button gets no texture.
			tempGuiTex = gplaySignInTex;
		}
		else if(devicePlatform == PLATFORM_IOS)
			tempGuiTex = (Texture2D)Resources.Load("Textures/UserInterface/UIButtons_SG_GameCenter");
		

		Texture2D iconMoreGamesTex = (Texture2D)Resources.Load("Textures/UserInterface/UIButtons_MoreGames", typeof(Texture2D));
		Texture2D iconCreditsTex = (Texture2D)Resources.Load("Textures/UserInterface/UIButtons_Options", typeof(Texture2D));
		
		// On iOS iconQuitTex stays null, so the quit button renderer below is given a null
		// texture.
		Texture2D iconQuitTex=null;
		if(devicePlatform == PLATFORM_ANDROID || devicePlatform == PLATFORM_DESKTOP)
			iconQuitTex = (Texture2D)Resources.Load("Textures/UserInterface/UIButtons_Quit", typeof(Texture2D));

		Texture2D iconRemoveAdsTex = (Texture2D)Resources.Load("Textures/UserInterface/UIMedButtons_RemoveAds", typeof(Texture2D));
		Texture2D iconBuyCoinsTex = (Texture2D)Resources.Load("Textures/UserInterface/UIMedButtons_Buy", typeof(Texture2D));
		Texture2D iconShopExtender = (Texture2D)Resources.Load("Textures/UserInterface/UI_VCJump", typeof(Texture2D));
		
		Texture2D iconBackTex = (Texture2D)Resources.Load("Textures/UserInterface/UIButtons_Back", typeof(Texture2D));
		Texture2D iconClearDataTex = (Texture2D)Resources.Load("Textures/UserInterface/UIButtons_Clear", typeof(Texture2D));
		Texture2D iconMusicTex = (Texture2D)Resources.Load("Textures/UserInterface/UIButtons_Music", typeof(Texture2D));
		Texture2D iconSoundTex = (Texture2D)Resources.Load("Textures/UserInterface/UIButtons_Sound", typeof(Texture2D));
		Texture2D iconSoundOffTex = (Texture2D)Resources.Load("Textures/UserInterface/UIButtons_Tutorial", typeof(Texture2D));
		
		Texture2D iconOffTex = (Texture2D)Resources.Load("Textures/UserInterface/button_off", typeof(Texture2D));
		
		Texture2D buttonBeginnerTex = (Texture2D)Resources.Load("Textures/UserInterface/UIWideButton_Run_01", typeof(Texture2D));
		// Both advanced-run textures are kept in fields, because UpdateStagesUI chooses between
		// them each time it runs.
		buttonRunAdvancedTex = (Texture2D)Resources.Load("Textures/UserInterface/UIWideButton_Run_02", typeof(Texture2D));
		buttonRunAdvancedOffTex = (Texture2D)Resources.Load("Textures/UserInterface/UIWideButton_Run_02_Off", typeof(Texture2D));
		
		Texture2D buttonShopTex = (Texture2D)Resources.Load("Textures/UserInterface/UIWideButton_Shop", typeof(Texture2D));
		Texture2D buttonVCTex = (Texture2D)Resources.Load("Textures/UserInterface/UIWideButton_Watchvideo", typeof(Texture2D));
		
		Texture2D buttonPurchaseTex = (Texture2D)Resources.Load("Textures/UserInterface/UIWideButton_Neutral", typeof(Texture2D));

		// Applies the splash textures loaded by the first SPLASH_STATE block, under the same state
		// and platform conditions.
		if(loopMainState == SPLASH_STATE)
		{
			eLANBEVIALogoRenderer.material.mainTexture = eLANBEVIALogoTex;

			eLANBEVIANameRenderer.material.mainTexture = eLANBEVIANameTex;

			// The G+ frame is the renderer on the parent of the close button's collider, not on
			// the collider's own object.
			if(devicePlatform == PLATFORM_ANDROID || devicePlatform == PLATFORM_DESKTOP)
				buttonGPlusCloseCollider.transform.parent.renderer.material.mainTexture = gPlusLogoTex;
		}

		eGameTitleRenderer.material.mainTexture = gameTitleTex;

		gameTitleParticleFX.renderer.material.mainTexture = particleFxTex;

		// coinsTexList must hold at least five entries; index 0, the yellow coin, is reused for
		// the three coin renderers and the first item slot.
		coinsTexList[0] = (Texture2D)Resources.Load("Textures/UserInterface/UIIcons_MoneyYellow", typeof(Texture2D));
		coinsTexList[1] = (Texture2D)Resources.Load("Textures/UserInterface/UIIcons_MoneyRed", typeof(Texture2D));
		coinsTexList[2] = (Texture2D)Resources.Load("Textures/UserInterface/UIIcons_MoneyGreen", typeof(Texture2D));
		coinsTexList[3] = (Texture2D)Resources.Load("Textures/UserInterface/UIIcons_MoneyBlue", typeof(Texture2D));
		coinsTexList[4] = (Texture2D)Resources.Load("Textures/UserInterface/UIIcons_MoneyPurple", typeof(Texture2D));
		
		// Reading or writing .material gives each renderer its own material instance, so these
		// assignments affect only that renderer.
		eCoin01Renderer.material.mainTexture = coinsTexList[0];
		// Copies the texture just assigned to eCoin01, so all three coin renderers show
		// coinsTexList[0].
		eCoin02Renderer.material.mainTexture = eCoin01Renderer.material.mainTexture;
		eCoin03Renderer.material.mainTexture = eCoin01Renderer.material.mainTexture;
		// Goes through sharedMaterial, so every renderer sharing this material shows the texture.
		// OnApplicationQuit and UnloadMenuAssets clear it again.
		eCoinsRendererList[0].sharedMaterial.mainTexture = (Texture2D)Resources.Load("Textures/UserInterface/UIIcons_MoneyYellow_2", typeof(Texture2D));
		
		// eItemsRendererList needs at least eleven entries, for indexes 0 through 10; a shorter
		// array throws IndexOutOfRangeException here.
		eItemsRendererList[0].material.mainTexture = coinsTexList[0];
		eItemsRendererList[1].material.mainTexture = (Texture2D)Resources.Load("Textures/UserInterface/UIIcons_Star", typeof(Texture2D));
		eItemsRendererList[2].material.mainTexture = (Texture2D)Resources.Load("Textures/UserInterface/UIIcons_Magnet", typeof(Texture2D));
		eItemsRendererList[3].material.mainTexture = (Texture2D)Resources.Load("Textures/UserInterface/UIIcons_Mech", typeof(Texture2D));
		eItemsRendererList[4].material.mainTexture = (Texture2D)Resources.Load("Textures/UserInterface/UIIcons_Armor", typeof(Texture2D));
		eItemsRendererList[5].material.mainTexture = (Texture2D)Resources.Load("Textures/UserInterface/UIIcons_MegaBomb", typeof(Texture2D));
		eItemsRendererList[6].material.mainTexture = (Texture2D)Resources.Load("Textures/UserInterface/UIIcons_Pistol", typeof(Texture2D));
		eItemsRendererList[7].material.mainTexture = (Texture2D)Resources.Load("Textures/UserInterface/UIIcons_MachineGun", typeof(Texture2D));
		eItemsRendererList[8].material.mainTexture = (Texture2D)Resources.Load("Textures/UserInterface/UIIcons_Plasma", typeof(Texture2D));
		eItemsRendererList[9].material.mainTexture = (Texture2D)Resources.Load("Textures/UserInterface/UIIcons_Bazooka", typeof(Texture2D));
		eItemsRendererList[10].material.mainTexture = (Texture2D)Resources.Load("Textures/UserInterface/UIIcons_FlameThrower", typeof(Texture2D));

		// Also a sharedMaterial assignment, with the same clearing on quit and on unload as the
		// coin list entry above.
		eItem01LevelsRendererList[0].sharedMaterial.mainTexture = (Texture2D)Resources.Load("Textures/InGame_Elements/FxParticleExplode", typeof(Texture2D));
		
		bgStaticRenderer.material.mainTexture = bgStaticTex;

		buttonMoreGamesRenderer.material.mainTexture = iconMoreGamesTex;
		buttonSocialGamingRenderer.material.mainTexture = tempGuiTex;
		buttonCreditsRenderer.material.mainTexture = iconCreditsTex;
		// On iOS this assigns the null iconQuitTex from above.
		buttonQuitRenderer.material.mainTexture = iconQuitTex;
		buttonRemoveAdsRenderer.material.mainTexture = iconRemoveAdsTex; 
		buttonBuyCoinsRenderer.material.mainTexture = iconBuyCoinsTex;
		buttonShopExtenderRenderer.material.mainTexture= iconShopExtender;
		
		buttonBack01Renderer.material.mainTexture = iconBackTex;
		buttonBack02Renderer.material.mainTexture = iconBackTex;
		buttonBack03Renderer.material.mainTexture = iconBackTex;
		buttonBack04Renderer.material.mainTexture = iconBackTex;
		buttonClearDataRenderer.material.mainTexture = iconClearDataTex;
		buttonMusicOnRenderer.material.mainTexture = iconMusicTex;
		buttonSoundOnRenderer.material.mainTexture = iconSoundTex;
		buttonHowToOnRenderer.material.mainTexture = iconSoundOffTex;

		// Only the music-off renderer is set through sharedMaterial, so any renderer sharing that
		// material shows the off texture too.
		buttonMusicOffRenderer.sharedMaterial.mainTexture = iconOffTex;

		buttonRunBeginnerRenderer.material.mainTexture = buttonBeginnerTex;
		buttonRunAdvancedRenderer.material.mainTexture = buttonRunAdvancedTex;

		buttonShopRenderer.material.mainTexture = buttonShopTex;

		buttonFreeCoinsRenderer.material.mainTexture = buttonVCTex;

		buttonItemPurchase01Renderer.material.mainTexture = buttonPurchaseTex;
		buttonItemPurchase02Renderer.material.mainTexture = buttonPurchaseTex;
		buttonItemPurchase03Renderer.material.mainTexture = buttonPurchaseTex;
		buttonItemPurchase04Renderer.material.mainTexture = buttonPurchaseTex;
		buttonItemPurchase05Renderer.material.mainTexture = buttonPurchaseTex;
		buttonItemPurchase06Renderer.material.mainTexture = buttonPurchaseTex;
		buttonItemPurchase07Renderer.material.mainTexture = buttonPurchaseTex;
		buttonItemPurchase08Renderer.material.mainTexture = buttonPurchaseTex;
		buttonItemPurchase09Renderer.material.mainTexture = buttonPurchaseTex;
		buttonItemPurchase10Renderer.material.mainTexture = buttonPurchaseTex;
		buttonItemPurchase11Renderer.material.mainTexture = buttonPurchaseTex;

		buttonCoinsPurchase01Renderer.material.mainTexture = buttonPurchaseTex;
		buttonCoinsPurchase02Renderer.material.mainTexture = buttonPurchaseTex;
		buttonCoinsPurchase03Renderer.material.mainTexture = buttonPurchaseTex;
		buttonCoinsPurchase04Renderer.material.mainTexture = buttonPurchaseTex;
		buttonCoinsPurchase05Renderer.material.mainTexture = buttonPurchaseTex;

		// Audio menu assets are loaded after the textures, and UnloadMenuAssets releases them with
		// a matching call at its end.
		AudioManager.LoadMenuAssets();
	}

	/// <summary>
	/// Loads the gameplay HUD and game-over textures, then the audio and how-to assets.
	/// UnloadInGameAssets mirrors the texture assignments below it one for one.
	/// </summary>
	void LoadInGameAssets()
	{
		
		// Yellow coin texture shown on the game-over screen.
		Texture2D eCoinInGameTex = (Texture2D)Resources.Load("Textures/UserInterface/UIIcons_MoneyYellow", typeof(Texture2D));
		Texture2D textCoinInGameTex = (Texture2D)Resources.Load("Textures/UserInterface/UIIcons_MoneyYellow_2", typeof(Texture2D));
		
		Texture2D textAchievementMedalsTex = (Texture2D)Resources.Load("Textures/UserInterface/UIIcons_Star", typeof(Texture2D));
		
		Texture2D eItem02InGameTex = (Texture2D)Resources.Load("Textures/UserInterface/UIIcons_Armor", typeof(Texture2D));
		Texture2D eItem03InGameTex = (Texture2D)Resources.Load("Textures/UserInterface/UIIcons_Mech", typeof(Texture2D));
		Texture2D eItem04InGameTex = (Texture2D)Resources.Load("Textures/UserInterface/UIIcons_Megabomb", typeof(Texture2D));
		
		Texture2D eMissionFrameInGameTex = (Texture2D)Resources.Load("Textures/UserInterface/UIWideButton_Neutral", typeof(Texture2D));

		Texture2D enargyBarBackgroundTex = (Texture2D)Resources.Load("Textures/UserInterface/UI_EnergyBar_Background", typeof(Texture2D));
		Texture2D energyBarForegroundTex = (Texture2D)Resources.Load("Textures/UserInterface/UI_EnergyBar_Foreground", typeof(Texture2D));

		Texture2D iconMenuTex = (Texture2D)Resources.Load("Textures/UserInterface/UIButtons_Menu", typeof(Texture2D));
		Texture2D iconResumeTex = (Texture2D)Resources.Load("Textures/UserInterface/UIButtons_Resume", typeof(Texture2D));
		Texture2D iconRetryTex = (Texture2D)Resources.Load("Textures/UserInterface/UIButtons_Retry", typeof(Texture2D));

		Texture2D iconPauseTex = (Texture2D)Resources.Load("Textures/UserInterface/UIButtons_Pause", typeof(Texture2D));
		Texture2D iconShopExtender = (Texture2D)Resources.Load("Textures/UserInterface/UI_VCJump", typeof(Texture2D));

		Texture2D iconInvincibilityTex = (Texture2D)Resources.Load("Textures/UserInterface/UI_VCShoot", typeof(Texture2D));

		// The in-game coin counter uses the _2 yellow coin texture, while the game-over coin below
		// uses the plain one.
		eCoinInGameRenderer.material.mainTexture = textCoinInGameTex;
		eMissionFrameInGameRenderer.material.mainTexture = eMissionFrameInGameTex;
		
		eGameOverFrame01Renderer.material.mainTexture = eMissionFrameInGameTex;
		eGameOverFrame02Renderer.material.mainTexture = eMissionFrameInGameTex;
		eGameOverFrame03Renderer.material.mainTexture = eMissionFrameInGameTex;
		eGameOverFrame04Renderer.material.mainTexture = eMissionFrameInGameTex;
		eGameOverFrame05Renderer.material.mainTexture = eMissionFrameInGameTex;
		
		// One neutral wide-button texture frames the mission panel and all five game-over frames.
		eGameOverCoinRenderer.material.mainTexture = eCoinInGameTex;
		eGameOverStarRenderer.material.mainTexture = textAchievementMedalsTex;
		
		energyBarBackgroundRenderer.material.mainTexture = enargyBarBackgroundTex;
		energyBarForegroundRenderer.material.mainTexture = energyBarForegroundTex;

		buttonMenu01Renderer.material.mainTexture = iconMenuTex;
		buttonMenu02Renderer.material.mainTexture = iconMenuTex;
		
		buttonResume01Renderer.material.mainTexture = iconResumeTex;
		buttonResume02Renderer.material.mainTexture = iconResumeTex;
		buttonRetryRenderer.material.mainTexture = iconRetryTex; 
		
		buttonPauseRenderer.material.mainTexture = iconPauseTex;

		buttonLifeUpInGameRenderer.material.mainTexture = eItem02InGameTex;
		buttonInvincibilityInGameRenderer.material.mainTexture = eItem03InGameTex;
		buttonMegabombInGameRenderer.material.mainTexture = eItem04InGameTex;

		buttonActionJumpRenderer.material.mainTexture = iconShopExtender; //jump

		buttonActionShootRenderer.material.mainTexture = iconInvincibilityTex; //shoot

		// The audio and how-to loaders run only after every renderer has its texture.
		AudioManager.LoadInGameAssets();

		// howToManagerScript must be assigned before this runs, and UnloadInGameAssets calls its
		// matching unload.
		howToManagerScript.LoadInGameAssets();
	}

	/// <summary>
	/// Returns each menu renderer and texture field to null so CleanUp can free the textures. The
	/// same renderer fields must still exist when this runs.
	/// </summary>
	void UnloadMenuAssets()
	{
		// The logo renderer is null-checked, and that check gates the name renderer and the G+
		// frame as well. Every other renderer here is dereferenced without a check.
		if(eLANBEVIALogoRenderer != null)
		{
			eLANBEVIALogoRenderer.material.mainTexture = null;
			
			eLANBEVIANameRenderer.material.mainTexture = null;

			buttonGPlusCloseCollider.transform.parent.renderer.material.mainTexture = null;
		}
		
		// Uses .material, the same per-renderer access LoadMenuAssets used to assign this texture.
		eGameTitleRenderer.material.mainTexture = null;

		gameTitleParticleFX.renderer.material.mainTexture = null;
		
		eCoin01Renderer.material.mainTexture = null;
		eCoin02Renderer.material.mainTexture = null;
		eCoin03Renderer.material.mainTexture = null;
		eCoinsRendererList[0].sharedMaterial.mainTexture = null;

		// Clears the coin textures held in the array itself, because a field reference alone keeps
		// a texture from being unloaded.
		for(int i=0; i<coinsTexList.Length; i++)
			coinsTexList[i] = null;
		
		// Loops over the whole array rather than only indexes 0 to 10, so every entry must be a
		// valid renderer.
		for(int i2=0; i2<eItemsRendererList.Length; i2++)
			eItemsRendererList[i2].material.mainTexture = null;

		// Clears the shared material slot set in LoadMenuAssets; OnApplicationQuit clears it as
		// well.
		eItem01LevelsRendererList[0].sharedMaterial.mainTexture = null;

		energyBarBackgroundRenderer.material.mainTexture = null;
		energyBarForegroundRenderer.material.mainTexture = null;

		bgStaticRenderer.material.mainTexture = null;

		buttonMoreGamesRenderer.material.mainTexture = null;
		buttonSocialGamingRenderer.material.mainTexture = null;
		buttonCreditsRenderer.material.mainTexture = null;
		buttonQuitRenderer.material.mainTexture = null;
		buttonRemoveAdsRenderer.material.mainTexture = null;
		buttonBuyCoinsRenderer.material.mainTexture = null;
		buttonShopExtenderRenderer.material.mainTexture = null;
		
		buttonBack01Renderer.material.mainTexture = null;
		buttonBack02Renderer.material.mainTexture = null;
		buttonBack03Renderer.material.mainTexture = null;
		buttonBack04Renderer.material.mainTexture = null;
		buttonClearDataRenderer.material.mainTexture = null;
		buttonMusicOnRenderer.material.mainTexture = null;
		buttonSoundOnRenderer.material.mainTexture = null;
		buttonHowToOnRenderer.material.mainTexture = null;

		buttonMusicOffRenderer.sharedMaterial.mainTexture = null;

		buttonRunBeginnerRenderer.material.mainTexture = null;
		buttonRunAdvancedRenderer.material.mainTexture = null;

		buttonShopRenderer.material.mainTexture = null;

		buttonFreeCoinsRenderer.material.mainTexture = null;

		buttonItemPurchase01Renderer.material.mainTexture = null;
		buttonItemPurchase02Renderer.material.mainTexture = null;
		buttonItemPurchase03Renderer.material.mainTexture = null;
		buttonItemPurchase04Renderer.material.mainTexture = null;
		buttonItemPurchase05Renderer.material.mainTexture = null;
		buttonItemPurchase06Renderer.material.mainTexture = null;
		buttonItemPurchase07Renderer.material.mainTexture = null;
		buttonItemPurchase08Renderer.material.mainTexture = null;
		buttonItemPurchase09Renderer.material.mainTexture = null;
		buttonItemPurchase10Renderer.material.mainTexture = null;
		buttonItemPurchase11Renderer.material.mainTexture = null;

		buttonCoinsPurchase01Renderer.material.mainTexture = null;
		buttonCoinsPurchase02Renderer.material.mainTexture = null;
		buttonCoinsPurchase03Renderer.material.mainTexture = null;
		buttonCoinsPurchase04Renderer.material.mainTexture = null;
		buttonCoinsPurchase05Renderer.material.mainTexture = null;

		// These four fields hold textures outside any renderer, so they are cleared separately
		// from the material slots.
		gplayControllerTex = null;
		gplaySignInTex = null;
		buttonRunAdvancedTex = null;
		buttonRunAdvancedOffTex = null;

		// Releases the audio loaded by AudioManager.LoadMenuAssets.
		AudioManager.UnloadMenuAssets();
	}

	/// <summary>
	/// Clears every texture slot that LoadInGameAssets filled, then unloads audio and how-to assets
	/// in the same order they were loaded.
	/// </summary>
	void UnloadInGameAssets()
	{
		
		eCoinInGameRenderer.material.mainTexture = null;
		
		eMissionFrameInGameRenderer.material.mainTexture = null;

		eGameOverFrame01Renderer.material.mainTexture = null;
		eGameOverFrame02Renderer.material.mainTexture = null;
		eGameOverFrame03Renderer.material.mainTexture = null;
		eGameOverFrame04Renderer.material.mainTexture = null;
		eGameOverFrame05Renderer.material.mainTexture = null;
		
		eGameOverCoinRenderer.material.mainTexture = null;
		eGameOverStarRenderer.material.mainTexture = null;

		energyBarBackgroundRenderer.material.mainTexture = null;
		energyBarForegroundRenderer.material.mainTexture = null;

		buttonMenu01Renderer.material.mainTexture = null;
		buttonMenu02Renderer.material.mainTexture = null;
		
		buttonResume01Renderer.material.mainTexture = null;
		buttonResume02Renderer.material.mainTexture = null;
		buttonRetryRenderer.material.mainTexture = null; 

		buttonPauseRenderer.material.mainTexture = null;

		buttonLifeUpInGameRenderer.material.mainTexture = null;
		buttonInvincibilityInGameRenderer.material.mainTexture = null;
		buttonMegabombInGameRenderer.material.mainTexture = null;

		buttonActionJumpRenderer.material.mainTexture = null;
		buttonActionShootRenderer.material.mainTexture = null;

		// Releases the audio loaded by AudioManager.LoadInGameAssets.
		AudioManager.UnloadInGameAssets();
		
		howToManagerScript.UnloadInGameAssets();
	}

	/// <summary>
	/// Refreshes the stage selection screen: it picks the advanced-run button texture and writes
	/// the coin count into three text fields. It relies on the texture fields LoadMenuAssets
	/// filled.
	/// </summary>
	void UpdateStagesUI()
	{
		// The advanced button shows its off texture until the three core achievement values sum to
		// at least 3. For example, values 1, 1 and 0 sum to 2, which selects
		// buttonRunAdvancedOffTex, while 1, 1 and 1 sum to 3, which selects buttonRunAdvancedTex.
		if(destroyCore01Ach + destroyCore02Ach + destroyCore03Ach < 3)
			buttonRunAdvancedRenderer.material.mainTexture = buttonRunAdvancedOffTex;
		else
			buttonRunAdvancedRenderer.material.mainTexture = buttonRunAdvancedTex;

		// Concatenating with string.Empty turns the integer into text; a count of 250 shows as
		// "250".
		textCoinsAvailable01.text = string.Empty+availableCoins;
		textCoinsAvailable02.text = string.Empty+availableCoins;
		textCoinsAvailable03.text = string.Empty+availableCoins;
		// Records the value just written to the three texts.
		lastAvailableCoins = availableCoins;
	}

}
