/*
 * Reads and writes the persistent player state and pushes it onto the menu, shop and in-game
 * interface objects. InitUserData loads settings, upgrade levels, consumable counts, coins and
 * achievement counters from PlayerPrefs into fields that UpdateShopUI and UpdateCoinsEarned then
 * show as labels and level pips. ActivateUI runs on a state change: it first shows the objects
 * that belong to loopMainState and then hides those that belong to loopPrevState, so both fields
 * must hold the new and old state before it is called. Coin changes are found by comparing
 * availableCoins with lastAvailableCoins, which UpdateCoinsEarned alone brings back into step.
 */
using UnityEngine;


public partial class LoopHandler : MonoBehaviour {
	

	/// <summary>
	/// Refreshes every shop row from the current upgrade levels, using the same rule for each of
	/// the nine rows: the cost label shows the unit cost times the current level until the level
	/// reaches MAX_POW_LEVEL, where it shows "max". Level 1 costs one unit, level 2 two units, and
	/// so on.
	/// </summary>
	private void  UpdateShopUI (){
		int j = 0;
		if(coinsLevel < MAX_POW_LEVEL)	textItem01Cost.text = "" + (COINS_LVL_UP_COST * coinsLevel);
		else 							textItem01Cost.text = "max";
			
		// Pip j is lit only when j+1 < level, so the lit count is level minus one, limited by the
		// array length. Level 1 lights none, and level 3 lights indices 0 and 1. Every renderer is
		// set on each call, so pips from a higher earlier level are turned off again.
		for(j = 0 ; j < eItem01LevelsRendererList.Length ; j++)
		{	
			if(j+1 < coinsLevel)	{eItem01LevelsRendererList[j].enabled = true;	}
			else 					{eItem01LevelsRendererList[j].enabled = false;	}
		}
			
		if(starsFrequencyLevel < MAX_POW_LEVEL)	textItem02Cost.text = "" + (STARS_FREQ_UP_COST * starsFrequencyLevel);
		else 									textItem02Cost.text = "max";
		
		for(j = 0 ; j < eItem02LevelsRendererList.Length ; j++)
		{	
			if(j+1 < starsFrequencyLevel)		{eItem02LevelsRendererList[j].enabled = true;	}
			else 								{eItem02LevelsRendererList[j].enabled = false;	}
		}
		
		if(magnetDurationLevel < MAX_POW_LEVEL)	textItem03Cost.text = "" + (MAGNET_DURATION_UP_COST * magnetDurationLevel);
		else 									textItem03Cost.text = "max";
		
		for(j = 0 ; j < eItem03LevelsRendererList.Length ; j++)
		{	
			if(j+1 < magnetDurationLevel)		{eItem03LevelsRendererList[j].enabled = true;	}
			else 								{eItem03LevelsRendererList[j].enabled = false;	}
		}
		
		if(invincibilityDurationLevel < MAX_POW_LEVEL)	textItem04Cost.text = "" + (INVINCIBILITY_DURATION_UP_COST * invincibilityDurationLevel);
		else 											textItem04Cost.text = "max";
			
		for(j = 0 ; j < eItem04LevelsRendererList.Length ; j++)
		{	
			if(j+1 < invincibilityDurationLevel)	{eItem04LevelsRendererList[j].enabled = true;	}
			else 									{eItem04LevelsRendererList[j].enabled = false;	}
		}
			
		if(wpnGunLevel < MAX_POW_LEVEL)		textItem05Cost.text = "" + (WPN_GUN_UP_COST * wpnGunLevel);
		else 								textItem05Cost.text = "max";
		
		for(j = 0 ; j < eItem05LevelsRendererList.Length ; j++)
		{	
			if(j+1 < wpnGunLevel)		{eItem05LevelsRendererList[j].enabled = true;	}
			else 						{eItem05LevelsRendererList[j].enabled = false;	}
		}
		
		if(wpnMachineGunLevel < MAX_POW_LEVEL)		textItem06Cost.text = "" + (WPN_MACHINEGUN_UP_COST * wpnMachineGunLevel);
		else 										textItem06Cost.text = "max";
		
		for(j = 0 ; j < eItem06LevelsRendererList.Length ; j++)
		{	
			if(j+1 < wpnMachineGunLevel)		{eItem06LevelsRendererList[j].enabled = true;	}
			else 								{eItem06LevelsRendererList[j].enabled = false;	}
		}
		
		if(wpnPlasmaGunLevel < MAX_POW_LEVEL)		textItem07Cost.text = "" + (WPN_PLASMAGUN_UP_COST * wpnPlasmaGunLevel);
		else 										textItem07Cost.text = "max";
		
		for(j = 0 ; j < eItem07LevelsRendererList.Length ; j++)
		{	
			if(j+1 < wpnPlasmaGunLevel)		{eItem07LevelsRendererList[j].enabled = true;	}
			else 							{eItem07LevelsRendererList[j].enabled = false;	}
		}
			
		if(wpnBazookaLevel < MAX_POW_LEVEL)		textItem08Cost.text = "" + (WPN_BAZOOKA_UP_COST * wpnBazookaLevel);	
		else 									textItem08Cost.text = "max";	
		
		for(j = 0 ; j < eItem08LevelsRendererList.Length ; j++)
		{	
			if(j+1 < wpnBazookaLevel)		{eItem08LevelsRendererList[j].enabled = true;	}
			else 							{eItem08LevelsRendererList[j].enabled = false;	}
		}
		
		if(wpnFlameThrowerLevel < MAX_POW_LEVEL)		textItem09Cost.text = "" + (WPN_FLAMETHROWER_UP_COST * wpnFlameThrowerLevel);
		else 											textItem09Cost.text = "max";
		
		for(j = 0 ; j < eItem09LevelsRendererList.Length ; j++)
		{	
			if(j+1 < wpnFlameThrowerLevel)		{eItem09LevelsRendererList[j].enabled = true;	}
			else 								{eItem09LevelsRendererList[j].enabled = false;	}
		}	
		
		// Picks the coin artwork from the coins level: levels 1 to 4 use texture index level-1,
		// and any level of 5 or more uses index 4. A level of 0 or below matches no branch and
		// leaves the current texture in place.
		if(coinsLevel == 1) {
			eItemsRendererList[0].material.mainTexture = coinsTexList[0];
		}
		else if(coinsLevel == 2) {
			eItemsRendererList[0].material.mainTexture = coinsTexList[1];
		}
		else if(coinsLevel == 3) {
			eItemsRendererList[0].material.mainTexture = coinsTexList[2];
		}
		else if(coinsLevel == 4) {
			eItemsRendererList[0].material.mainTexture = coinsTexList[3];
		}
		else if(coinsLevel >= 5) {
			eItemsRendererList[0].material.mainTexture = coinsTexList[4];
		}
		
		// Consumable counts are shown in brackets, so a count of 7 reads "[7]".
		textShopMegabombCount.text = "[" + megabombCount + "]"; 
		textShopLifeUpCount.text = "[" + lifeCount + "]";
		
		// Buying is shown as capped at a count of 9 or more; below that the cost is the fixed
		// MEGABOMB_UP_COST, whatever the count.
		if(megabombCount >= 9) {
			textShopMegabombCost.text = "max"; 
		}
		else {
			textShopMegabombCost.text = "" + MEGABOMB_UP_COST;
		}
		
		// Same cap of 9 for extra lives, with the fixed LIFE_UP_COST below it.
		if(lifeCount >= 9) {
			textShopLifeUpCost.text = "max"; 
		}
		else {
			textShopLifeUpCost.text = "" + LIFE_UP_COST;
		}
	}
	private void SyncCloudData(){
		if(devicePlatform == PLATFORM_ANDROID){
			return;
		}
		else if(devicePlatform == PLATFORM_IOS){
		}
	}
	
	/// <summary>
	/// Acts only when the balance differs from the last value it showed, so it can be called every
	/// frame and still update the labels once per change.
	/// </summary>
	private void UpdateCoinsEarned(){
		if(availableCoins != lastAvailableCoins) {
			// Only a rise counts as a reward: going from 100 to 120 coins shows "You earned 20
			// Coins!!" on Android. A drop, such as spending in the shop, skips the alert and just
			// refreshes the labels.
			if(availableCoins > lastAvailableCoins) {
				if(devicePlatform == PLATFORM_ANDROID){
					EtceteraAndroid.showAlert( "New Reward:", "You earned " + (availableCoins - lastAvailableCoins) + " Coins!!", "Ok" );
				}
				else if(devicePlatform == PLATFORM_IOS){
				}
			}
			// All three coin labels (stage, item shop, coin shop) are kept equal, so whichever
			// screen opens next shows the current balance.
			textCoinsAvailable01.text = "" + availableCoins;
			textCoinsAvailable02.text = "" + availableCoins;
			textCoinsAvailable03.text = "" + availableCoins;
			// Recording the shown value is what stops the alert and label refresh from repeating
			// on later calls with the same balance.
			lastAvailableCoins = availableCoins;
		 }
	}
	
	/// <summary>
	/// Works in two passes: the first turns on the objects of the state being entered, and the
	/// second turns off those of the state being left. If both fields held the same state, the
	/// second pass would hide what the first had just shown.
	/// </summary>
	private void ActivateUI()
	{
		// The splash objects are made active, but the logo and name renderers are disabled, so
		// they exist in the scene and are not drawn until something enables them.
		if(loopMainState == SPLASH_STATE){
			eLANBEVIALogoRenderer.gameObject.SetActive(true);
			eLANBEVIANameRenderer.gameObject.SetActive(true);
			bgBlackRenderer.gameObject.SetActive(true);
			
			eLANBEVIALogoRenderer.enabled = false;
			eLANBEVIANameRenderer.enabled = false;
		}
		else if(loopMainState == MAIN_STATE){
			eGameTitleRenderer.gameObject.SetActive(true);
			
			// The static background is turned on when the main menu is entered and turned off only
			// when going from the stage screen into play, so it stays visible across the menu
			// screens in between.
			bgStaticRenderer.gameObject.SetActive(true);
				
			buttonStartRenderer.gameObject.SetActive(true);
			buttonMoreGamesRenderer.gameObject.SetActive(true);
			buttonSocialGamingRenderer.gameObject.SetActive(true); 
			buttonCreditsRenderer.gameObject.SetActive(true);
			// The quit button exists only on Android and desktop and is hidden on every other
			// platform.
			if(devicePlatform == PLATFORM_ANDROID || devicePlatform == PLATFORM_DESKTOP)
				buttonQuitRenderer.gameObject.SetActive(true); 
			else
				buttonQuitRenderer.gameObject.SetActive(false); 
		}
		else if(loopMainState == CREDITS_STATE){
			buttonClearDataRenderer.gameObject.SetActive(true); 
			buttonHowToOnRenderer.gameObject.SetActive(true); 
			buttonMusicOnRenderer.gameObject.SetActive(true); 
			buttonSoundOnRenderer.gameObject.SetActive(true);
			buttonBack01Renderer.gameObject.SetActive(true);
			textGameVersion.gameObject.SetActive(true);
			textSpecialThanks.gameObject.SetActive(true);
			textThankYou_1.gameObject.SetActive(true);
			textThankYou_2.gameObject.SetActive(true);
			textThankYou_3.gameObject.SetActive(true);
			textThankYou_4.gameObject.SetActive(true);
			
			// Each "off" button is active only while its setting is not 1. A setting of 0 shows it
			// next to the always-active "on" button; a setting of 1 hides it.
			if(enableHowToPlay == 1)
				buttonHowToOffRenderer.gameObject.SetActive(false); 
			else
				buttonHowToOffRenderer.gameObject.SetActive(true);
			if(enableMusic == 1) 
				buttonMusicOffRenderer.gameObject.SetActive(false); 
			else
				buttonMusicOffRenderer.gameObject.SetActive(true);
			if(enableSound == 1)
				buttonSoundOffRenderer.gameObject.SetActive(false);
			else
				buttonSoundOffRenderer.gameObject.SetActive(true);
		}
		else if(loopMainState == STAGE_STATE){
			eCoin01Renderer.gameObject.SetActive(true);
			buttonRunBeginnerRenderer.gameObject.SetActive(true); 
			buttonRunAdvancedRenderer.gameObject.SetActive(true); 
			buttonShopRenderer.gameObject.SetActive(true); 
			buttonFreeCoinsRenderer.gameObject.SetActive(true); 
			buttonBack02Renderer.gameObject.SetActive(true); 
			// The remove-ads button appears only while ads have not been removed. The matching
			// hide on leaving this state uses the same flag.
			if(!adsRemoved) buttonRemoveAdsRenderer.gameObject.SetActive(true); 
			
			textCoinsAvailable01.gameObject.SetActive(true);
		}
		else if(loopMainState == SHOP_ITEMS_STATE){
			// Entering the item shop turns on purchase buttons 01 to 06, the extender, buy-coins
			// and back buttons.
			eCoin02Renderer.gameObject.SetActive(true);
			buttonItemPurchase01Renderer.gameObject.SetActive(true); 
			buttonItemPurchase02Renderer.gameObject.SetActive(true); 
			buttonItemPurchase03Renderer.gameObject.SetActive(true); 
			buttonItemPurchase04Renderer.gameObject.SetActive(true); 
			buttonItemPurchase05Renderer.gameObject.SetActive(true); 
			buttonItemPurchase06Renderer.gameObject.SetActive(true); 
			buttonShopExtenderRenderer.gameObject.SetActive(true); 
			buttonBuyCoinsRenderer.gameObject.SetActive(true); 
			buttonBack03Renderer.gameObject.SetActive(true); 
			
			textCoinsAvailable02.gameObject.SetActive(true);
		}
		else if(loopMainState == SHOP_COINS_STATE){
			eCoin03Renderer.gameObject.SetActive(true);
			buttonCoinsPurchase01Renderer.gameObject.SetActive(true); 
			buttonCoinsPurchase02Renderer.gameObject.SetActive(true); 
			buttonCoinsPurchase03Renderer.gameObject.SetActive(true); 
			buttonCoinsPurchase04Renderer.gameObject.SetActive(true); 
			buttonCoinsPurchase05Renderer.gameObject.SetActive(true); 
			buttonBack04Renderer.gameObject.SetActive(true); 
			
			textCoinsAvailable03.gameObject.SetActive(true);
		}
		else if(loopMainState == PLAY_STATE){
			buttonPauseRenderer.gameObject.SetActive(true);
			
			buttonActionJumpRenderer.gameObject.SetActive(true);
			buttonActionShootRenderer.gameObject.SetActive(true);
			textPlayScore.gameObject.SetActive(true);
			textEnemyMsg.gameObject.SetActive(true);
			textEnemyCount.gameObject.SetActive(true);
			textShootLeft.gameObject.SetActive(true);
			textPlaytimeMsg.gameObject.SetActive(true);
			textPlaytimeScore.gameObject.SetActive(true);	
			textBossMsgScript.gameObject.SetActive(true);
			textBossScoreScript.gameObject.SetActive(true);
		}
		else if(loopMainState == PAUSE_STATE){
			buttonMenu01Renderer.gameObject.SetActive(true);
			buttonResume01Renderer.gameObject.SetActive(true); 
			textPause.gameObject.SetActive(true);
		}
		else if(loopMainState == GAMEOVER_STATE){
			eGameOverFrame01Renderer.gameObject.SetActive(true);
			eGameOverFrame02Renderer.gameObject.SetActive(true);
			eGameOverFrame03Renderer.gameObject.SetActive(true);
			eGameOverFrame04Renderer.gameObject.SetActive(true);
			eGameOverFrame05Renderer.gameObject.SetActive(true);
			buttonMenu02Renderer.gameObject.SetActive(true); 
			buttonRetryRenderer.gameObject.SetActive(true); 
			textGameOver.gameObject.SetActive(true);
			textStatBonusPlaytime.gameObject.SetActive(true);
			textStatEnemiesKilled.gameObject.SetActive(true);
			textStatStarsPicked.gameObject.SetActive(true);
			textStatCoinsCollected.gameObject.SetActive(true);
			textStatTotalScore.gameObject.SetActive(true);
		}
		
		// Unity's overloaded null comparison makes this check false both for an unassigned
		// reference and for a destroyed object, so the logo and name are hidden only while the
		// logo renderer still exists.
		if(loopPrevState == SPLASH_STATE){
			if(eLANBEVIALogoRenderer!= null) 	{
				eLANBEVIALogoRenderer.gameObject.SetActive(false);
				eLANBEVIANameRenderer.gameObject.SetActive(false);
			}
		}
		else if(loopPrevState == MAIN_STATE){
			eGameTitleRenderer.gameObject.SetActive(false);
				
			buttonStartRenderer.gameObject.SetActive(false);
			buttonMoreGamesRenderer.gameObject.SetActive(false);
			buttonSocialGamingRenderer.gameObject.SetActive(false); 
			buttonCreditsRenderer.gameObject.SetActive(false);
			// Uses the same platform test as on entry, so the quit button is hidden here only on
			// the platforms where it was shown.
			if(devicePlatform == PLATFORM_ANDROID || devicePlatform == PLATFORM_DESKTOP)
				buttonQuitRenderer.gameObject.SetActive(false);
		}
		else if(loopPrevState == CREDITS_STATE){
			buttonClearDataRenderer.gameObject.SetActive(false); 
			buttonHowToOnRenderer.gameObject.SetActive(false); 
			buttonMusicOnRenderer.gameObject.SetActive(false); 
			buttonSoundOnRenderer.gameObject.SetActive(false); 
			buttonBack01Renderer.gameObject.SetActive(false); 
			
			textGameVersion.gameObject.SetActive(false);
			textSpecialThanks.gameObject.SetActive(false);
			textThankYou_1.gameObject.SetActive(false);
			textThankYou_2.gameObject.SetActive(false);
			textThankYou_3.gameObject.SetActive(false);
			textThankYou_4.gameObject.SetActive(false);

			// The three "off" buttons are hidden whatever their settings, because on entry they
			// may or may not have been turned on.
			buttonHowToOffRenderer.gameObject.SetActive(false); 
			buttonMusicOffRenderer.gameObject.SetActive(false); 
			buttonSoundOffRenderer.gameObject.SetActive(false);
		}
		else if(loopPrevState == STAGE_STATE){
			eCoin01Renderer.gameObject.SetActive(false);	
			// The background is dropped only when the next state is play; going back to the menu
			// or into a shop keeps it.
			if(loopMainState == PLAY_STATE)
				bgStaticRenderer.gameObject.SetActive(false);
			
			buttonRunBeginnerRenderer.gameObject.SetActive(false); 
			buttonRunAdvancedRenderer.gameObject.SetActive(false); 
			buttonShopRenderer.gameObject.SetActive(false); 
			buttonFreeCoinsRenderer.gameObject.SetActive(false); 
			buttonBack02Renderer.gameObject.SetActive(false); 
			if(!adsRemoved) buttonRemoveAdsRenderer.gameObject.SetActive(false); 
			
			textCoinsAvailable01.gameObject.SetActive(false);
		}
		else if(loopPrevState == SHOP_ITEMS_STATE){
			eCoin02Renderer.gameObject.SetActive(false);
			buttonItemPurchase01Renderer.gameObject.SetActive(false); 
			buttonItemPurchase02Renderer.gameObject.SetActive(false); 
			buttonItemPurchase03Renderer.gameObject.SetActive(false); 
			buttonItemPurchase04Renderer.gameObject.SetActive(false); 
			buttonItemPurchase05Renderer.gameObject.SetActive(false); 
			buttonItemPurchase06Renderer.gameObject.SetActive(false); 
			buttonItemPurchase07Renderer.gameObject.SetActive(false); 
			buttonItemPurchase08Renderer.gameObject.SetActive(false); 
			buttonItemPurchase09Renderer.gameObject.SetActive(false); 
			buttonItemPurchase10Renderer.gameObject.SetActive(false); 
			buttonItemPurchase11Renderer.gameObject.SetActive(false); 
			buttonShopExtenderRenderer.gameObject.SetActive(false); 
			buttonBuyCoinsRenderer.gameObject.SetActive(false); 
			buttonBack03Renderer.gameObject.SetActive(false); 
			
			textCoinsAvailable02.gameObject.SetActive(false);
		}
		else if(loopPrevState == SHOP_COINS_STATE){
			eCoin03Renderer.gameObject.SetActive(false);
			buttonCoinsPurchase01Renderer.gameObject.SetActive(false); 
			buttonCoinsPurchase02Renderer.gameObject.SetActive(false); 
			buttonCoinsPurchase03Renderer.gameObject.SetActive(false); 
			buttonCoinsPurchase04Renderer.gameObject.SetActive(false); 
			buttonCoinsPurchase05Renderer.gameObject.SetActive(false); 
			buttonBack04Renderer.gameObject.SetActive(false); 
			
			textCoinsAvailable03.gameObject.SetActive(false);
		}
		else if(loopPrevState == PLAY_STATE){
			buttonPauseRenderer.gameObject.SetActive(false);
			
			buttonLifeUpInGameRenderer.gameObject.SetActive(false);
			buttonInvincibilityInGameRenderer.gameObject.SetActive(false);
			buttonMegabombInGameRenderer.gameObject.SetActive(false);
			buttonActionJumpRenderer.gameObject.SetActive(false);
			buttonActionShootRenderer.gameObject.SetActive(false);
			energyBarBackgroundRenderer.gameObject.SetActive(false);
			energyBarForegroundRenderer.gameObject.SetActive(false);
			textPlayScore.gameObject.SetActive(false);
			textEnemyMsg.gameObject.SetActive(false);
			textEnemyCount.gameObject.SetActive(false);
			textShootLeft.gameObject.SetActive(false);
			textPlaytimeMsg.gameObject.SetActive(false);
			textPlaytimeScore.gameObject.SetActive(false);	
			textBossMsgScript.gameObject.SetActive(false);
			textBossScoreScript.gameObject.SetActive(false);
			
			textLifeUpMsg.gameObject.SetActive(false);
			textLifeUpCount.gameObject.SetActive(false);
			textInvincibilityCount.gameObject.SetActive(false);	
			textMegabombCount.gameObject.SetActive(false);
		}
		else if(loopPrevState == PAUSE_STATE){
			buttonMenu01Renderer.gameObject.SetActive(false);
			buttonResume01Renderer.gameObject.SetActive(false); 
			textPause.gameObject.SetActive(false);
		}
		else if(loopPrevState == GAMEOVER_STATE){
			eGameOverFrame01Renderer.gameObject.SetActive(false);
			eGameOverFrame02Renderer.gameObject.SetActive(false);
			eGameOverFrame03Renderer.gameObject.SetActive(false);
			eGameOverFrame04Renderer.gameObject.SetActive(false);
			eGameOverFrame05Renderer.gameObject.SetActive(false);
			buttonMenu02Renderer.gameObject.SetActive(false); 
			buttonRetryRenderer.gameObject.SetActive(false); 
			textGameOver.gameObject.SetActive(false);
			textStatBonusPlaytime.gameObject.SetActive(false);
			textStatEnemiesKilled.gameObject.SetActive(false);
			textStatStarsPicked.gameObject.SetActive(false);
			textStatCoinsCollected.gameObject.SetActive(false);
			textStatTotalScore.gameObject.SetActive(false);
		}
	}
	/// <summary>
	/// Loads all saved player state into fields. Each key falls back to a default when absent, so a
	/// fresh install starts with settings on, every upgrade at level 1, 7 megabombs, 7 lives and 0
	/// coins.
	/// </summary>
	private void InitUserData()
	{	
		// On the first run only, marks the install as launched and flags it as needing coins. That
		// flag is read into needFetchingCoins further down in the same call.
		if(PlayerPrefs.GetInt("first_launch",0) == 0) {
			PlayerPrefs.SetInt("first_launch", 1);
			PlayerPrefs.SetInt ("need_coins", 1);
		}
					
		// Settings are stored as ints. 1 means on, and that is also the default when a key is
		// missing.
		enableHowToPlay = PlayerPrefs.GetInt("howToOn", 1);
		enableMusic = PlayerPrefs.GetInt("musicOn", 1);
		enableSound = PlayerPrefs.GetInt("soundOn", 1);
		
		int a = 0;
		bool resyncHowToPlay = true;
		howToTextsNeededList = new int[HOW_TO_COUNT];
		// A stored 1 becomes 0 in memory, and any entry that ends as 0 keeps the how-to setting as
		// it is. Only when every entry holds some other value, such as 2, is the setting forced
		// off and saved. Stored values {2, 2, 1} leave it unchanged, while {2, 2, 2} turn it off.
		// With HOW_TO_COUNT at 0 the loop does not run and the setting is turned off.
		for(a = 0 ; a < howToTextsNeededList.Length ; a++) {
			howToTextsNeededList[a] = PlayerPrefs.GetInt("howTo" + a + "-show", 0);
			if(howToTextsNeededList[a] == 1)	howToTextsNeededList[a] = 0;
			if(howToTextsNeededList[a] == 0)	resyncHowToPlay = false;
		}
		if(resyncHowToPlay){
			enableHowToPlay = 0;
			PlayerPrefs.SetInt("howToOn", enableHowToPlay);
		}
		
		// Any nonzero value under this key marks ads as removed. Only a missing key or a stored 0
		// keeps them on.
		if (PlayerPrefs.GetInt("aapocalypse_content_1_no.ads", 0) == 0)		adsRemoved = false;
		else					adsRemoved = true;
		
		// Levels default to 1, which UpdateShopUI shows as no lit pips and a cost of one unit.
		coinsLevel = PlayerPrefs.GetInt("coinsLevel", 1);
		starsFrequencyLevel = PlayerPrefs.GetInt("starsFrequencyLevel", 1);
		magnetDurationLevel = PlayerPrefs.GetInt("magnetDurationLevel", 1);
		invincibilityDurationLevel = PlayerPrefs.GetInt("invincibilityDurationLevel", 1);
		
		wpnGunLevel = PlayerPrefs.GetInt("wpnGunLevel", 1);
		wpnMachineGunLevel = PlayerPrefs.GetInt("wpnMachineGunLevel", 1);
		wpnPlasmaGunLevel = PlayerPrefs.GetInt("wpnPlasmaGunLevel", 1);
		wpnBazookaLevel = PlayerPrefs.GetInt("wpnBazookaLevel", 1);
		wpnFlameThrowerLevel = PlayerPrefs.GetInt("wpnFlameThrowerLevel", 1);
		
		megabombCount = PlayerPrefs.GetInt("megabombCount", 7);
		lifeCount = PlayerPrefs.GetInt("lifeCount", 7);
		
		availableCoins = PlayerPrefs.GetInt("availableCoins", 0);
		purchasedCoinsAmount = PlayerPrefs.GetInt("purchasedCoinsAmount", 0);
		
		// The flag is true only for a stored 1. It is set on first launch and keeps its stored
		// value on later runs.
		if(PlayerPrefs.GetInt("need_coins", 0) == 1) needFetchingCoins = true;
		else														needFetchingCoins = false;
		
		// Achievement progress counters default to 0 when never saved.
		destroyCore01Ach = PlayerPrefs.GetInt("destroyCore01Ach",0);
		destroyCore02Ach = PlayerPrefs.GetInt("destroyCore02Ach",0);
		destroyCore03Ach = PlayerPrefs.GetInt("destroyCore03Ach",0);
		destroyCore04Ach = PlayerPrefs.GetInt("destroyCore04Ach",0);
		destroyCore05Ach = PlayerPrefs.GetInt("destroyCore05Ach",0);
		destroyCore06Ach = PlayerPrefs.GetInt("destroyCore06Ach",0);
		destroyCore07Ach = PlayerPrefs.GetInt("destroyCore07Ach",0);
		destroyCore08Ach = PlayerPrefs.GetInt("destroyCore08Ach",0);
		destroyCore09Ach = PlayerPrefs.GetInt("destroyCore09Ach",0);
		aliensSmashedCount = PlayerPrefs.GetInt("aliensSmashedCount",0);
		
		// Writes the first-launch keys and any forced how-to change to disk right away, so they
		// survive even if the app does not exit cleanly.
		PlayerPrefs.Save();
	}
}
