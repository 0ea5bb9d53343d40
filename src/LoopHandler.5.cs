/*
 * Keeps the player's saved progress in PlayerPrefs, lays out the menu and in-game UI for the
 * screen's aspect ratio, and handles the Android ad, billing and alert plugin callbacks for
 * LoopHandler. Coin purchases, rewarded videos and shop upgrades change in-memory fields such as
 * availableCoins and the item levels, and each path writes the new values to PlayerPrefs and saves
 * at once. OnEnable and OnDisable attach and detach every plugin handler, so callbacks reach this
 * object only while it is enabled. A coin purchase runs as billing supported, then inventory
 * query, then consume, and the coins are added in CompletePurchase, which the shown code reaches
 * only from the consume-success handler. AdjustToCurrentScreen sizes and places the UI from the
 * screen ratio and records default positions and scales for later use. Ads are shown or cached
 * only with network access, and are further gated by loopMainState, isBannerCreated and
 * interstitialTimer.
 */
using UnityEngine;
using System.Collections;

public partial class LoopHandler : MonoBehaviour {


// Native Plugin Method Implementations -->> ******************************************************

	private void ClearUserData() {
		// first_launch is read before DeleteAll wipes every key and is then written back, so the
		// first-launch flag survives a data clear; an absent key counts as 1.
		int firstLaunch = PlayerPrefs.GetInt("first_launch", 1);
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetInt("first_launch", firstLaunch);
		
		// need_coins is stored as 1 when needFetchingCoins is true and 2 when false, not as 1 and
		// 0.
		if (needFetchingCoins) {
			PlayerPrefs.SetInt("need_coins", 1);
		} else {
			PlayerPrefs.SetInt("need_coins", 2);
		}
		// These values come from the in-memory fields, so coins, bought coins, the ads flag,
		// upgrade and weapon levels, consumables, achievements and the smash count survive the
		// clear; every other key is lost to DeleteAll.
		PlayerPrefs.SetInt("availableCoins", availableCoins);
		PlayerPrefs.SetInt("purchasedCoinsAmount", purchasedCoinsAmount);
		
		if (adsRemoved) {
			// Same key and 1/0 encoding that RemoveAds writes, so a clear never brings ads back
			// after they were removed.
			PlayerPrefs.SetInt("aapocalypse_content_1_no.ads", 1);
		} else {
			PlayerPrefs.SetInt("aapocalypse_content_1_no.ads", 0);
		}
		
		PlayerPrefs.SetInt("coinsLevel", coinsLevel);
		PlayerPrefs.SetInt("starsFrequencyLevel", starsFrequencyLevel);
		PlayerPrefs.SetInt("magnetDurationLevel", magnetDurationLevel);
		PlayerPrefs.SetInt("invincibilityDurationLevel", invincibilityDurationLevel);
		
		PlayerPrefs.SetInt("wpnGunLevel", wpnGunLevel);
		PlayerPrefs.SetInt("wpnMachineGunLevel", wpnMachineGunLevel);
		PlayerPrefs.SetInt("wpnPlasmaGunLevel", wpnPlasmaGunLevel);
		PlayerPrefs.SetInt("wpnBazookaLevel", wpnBazookaLevel);
		PlayerPrefs.SetInt("wpnFlameThrowerLevel", wpnFlameThrowerLevel);
		
		PlayerPrefs.SetInt("megabombCount", megabombCount);
		PlayerPrefs.SetInt("lifeCount", lifeCount);
		
		PlayerPrefs.SetInt("destroyCore01Ach", destroyCore01Ach);
		PlayerPrefs.SetInt("destroyCore02Ach", destroyCore02Ach);
		PlayerPrefs.SetInt("destroyCore03Ach", destroyCore03Ach);
		PlayerPrefs.SetInt("destroyCore04Ach", destroyCore04Ach);
		PlayerPrefs.SetInt("destroyCore05Ach", destroyCore05Ach);
		PlayerPrefs.SetInt("destroyCore06Ach", destroyCore06Ach);
		PlayerPrefs.SetInt("destroyCore07Ach", destroyCore07Ach);
		PlayerPrefs.SetInt("destroyCore08Ach", destroyCore08Ach);
		PlayerPrefs.SetInt("destroyCore09Ach", destroyCore09Ach);
		
		PlayerPrefs.SetInt("aliensSmashedCount", aliensSmashedCount);
		
		// Called only after the kept keys are written back, so anything it reads from PlayerPrefs
		// already sees them.
		InitUserData();
		SocialGaming.ClearSocialGamingData();
		
		// On Android the plugin's ask-for-review state is reset along with the player data.
		if (devicePlatform == PLATFORM_ANDROID) {
			EtceteraAndroid.resetAskForReview();
		} else if (devicePlatform == PLATFORM_IOS) {
		}
		
		// The flags are read after InitUserData, so each "off" overlay is hidden when its setting
		// is 1 at that point.
		if (enableHowToPlay == 1) buttonHowToOffRenderer.gameObject.SetActive(false);
		if (enableMusic == 1) buttonMusicOffRenderer.gameObject.SetActive(false);
		if (enableSound == 1) buttonSoundOffRenderer.gameObject.SetActive(false);
	
		// Music restarts and the clear-data sound plays only when their settings are 1.
		if (enableMusic == 1) AudioManager.PlayMusic(AudioManager.MENU_MUSIC);
		if (enableSound == 1) AudioManager.PlaySoundFX(AudioManager.UI_CLEAR_DATA);
	}


	private void AdjustToCurrentScreen() {
		// ar is height over width, and arDist is ar relative to 2/3, so a 480 by 320 screen gives
		// 1; a 1920 by 1080 screen gives 0.5625 / 0.6667 = 0.84375, which the 16:9 factor 0.935
		// turns into about 0.789.
		float ar = yHeight / xWidth;
		float arDist = ar / 0.6666667f; // 3:2 AR
		float arMod = 1.0f;
		
		// An aspect class not listed keeps arMod at 1.
		if (deviceScreenAR == SCREEN_AR_3_2) {
			arMod = 1f;
		} else if (deviceScreenAR == SCREEN_AR_4_3) {
			arMod = 0.9f;
		} else if (deviceScreenAR == SCREEN_AR_16_10) {
			arMod = 0.97f;
		} else if (deviceScreenAR == SCREEN_AR_5_3) {
			arMod = 0.95f;
		} else if (deviceScreenAR == SCREEN_AR_5_3_B) {
			arMod = 0.945f;
		} else if (deviceScreenAR == SCREEN_AR_16_9) {
			arMod = 0.935f;
		}
		
		arDist *= arMod;
		
		eGameTitleRenderer.transform.localScale = new Vector3(17.0f * arDist, 8.5f * arDist, 8.5f * arDist);
		
		// The background never shrinks below its base of 23, or 26 for 4:3: with arDist 0.789 the
		// product 18.1 is under 23, so 23 is used, while arDist 1.1 gives 25.3.
		if (deviceScreenAR != SCREEN_AR_4_3 ) {
			if ((23.0f * arDist) >= 23.0f ) {
				bgStaticRenderer.transform.localScale = new Vector3(23.0f * arDist, 23.0f * arDist, 23.0f * arDist);
			} else { 
				bgStaticRenderer.transform.localScale = new Vector3(23.0f, 23.0f, 23.0f);
			}
		} else {
			if ((26.0f * arDist) >= 26.0f ) {
				bgStaticRenderer.transform.localScale = new Vector3(26.0f * arDist, 26.0f * arDist, 26.0f * arDist);
			} else {
				bgStaticRenderer.transform.localScale = new Vector3(26.0f, 26.0f, 26.0f);
			}
		}
		
		
		// Android and desktop place four buttons, quit included, across two rows; iOS puts three
		// on one row and leaves the quit button where it is.
		if (devicePlatform == PLATFORM_ANDROID || devicePlatform == PLATFORM_DESKTOP) {
			buttonCreditsRenderer.transform.localPosition = new Vector3(-0.07f * arDist , -0.235f, 0);
			buttonMoreGamesRenderer.transform.localPosition = new Vector3(0.07f * arDist, -0.235f, 0);
			buttonSocialGamingRenderer.transform.localPosition = new Vector3(0.14f * arDist, -0.14f, 0);
			buttonQuitRenderer.transform.localPosition = new Vector3(-0.14f * arDist, -0.14f, 0);
		} else if (devicePlatform == PLATFORM_IOS) {
			buttonCreditsRenderer.transform.localPosition = new Vector3(0 * arDist , -0.235f, 0);
			buttonMoreGamesRenderer.transform.localPosition = new Vector3(-0.13f * arDist, -0.235f, 0);
			buttonSocialGamingRenderer.transform.localPosition = new Vector3(0.13f * arDist, -0.235f, 0);
		}
		
		// Only the x coordinates are multiplied by arDist and y stays fixed, so a smaller arDist
		// pulls buttons toward the horizontal centre.
		buttonClearDataRenderer.transform.localPosition = new Vector3(0 * arDist, -0.005f, 0);
		
		buttonHowToOnRenderer.transform.localPosition = new Vector3(0.12f * arDist, -0.07f, 0);
		buttonMusicOnRenderer.transform.localPosition = new Vector3(-0.12f * arDist, -0.07f, 0);
		buttonSoundOnRenderer.transform.localPosition = new Vector3(0 * arDist, -0.12f, 0);
		
		buttonBack01Renderer.transform.localPosition = new Vector3(0.12f * arDist, -0.23f, 0);
		buttonBack02Renderer.transform.localPosition = new Vector3(0.12f * arDist, -0.23f, 0);
		buttonBack03Renderer.transform.localPosition = new Vector3(0.14f * arDist, -0.23f, 0);
		buttonBack04Renderer.transform.localPosition = new Vector3(0.12f * arDist, -0.23f, 0);
		
		buttonRemoveAdsRenderer.transform.localPosition = new Vector3(-0.10f * arDist, -0.22f, 0);
		// The remove-ads button is scaled here, so the default scale saved below already includes
		// arDist.
		buttonRemoveAdsRenderer.transform.localScale = new Vector3(6.5f * arDist, 6.5f * arDist, 6.5f * arDist);

		buttonBuyCoinsRenderer.transform.localPosition = new Vector3(-0.14f * arDist, -0.23f, 0);
		
		// The two run buttons, the shop button and the free-coins button share one scale.
		buttonRunBeginnerRenderer.transform.localScale = new Vector3(14.0f * arDist, 3.5f * arDist, 3.5f * arDist);
		buttonRunAdvancedRenderer.transform.localScale = new Vector3(14.0f * arDist, 3.5f * arDist, 3.5f * arDist);
		buttonShopRenderer.transform.localScale = new Vector3(14.0f * arDist, 3.5f * arDist, 3.5f * arDist);
		buttonFreeCoinsRenderer.transform.localScale = new Vector3(14.0f * arDist, 3.5f * arDist, 3.5f * arDist);

		textSpecialThanks.transform.localScale = new Vector3(1 * arDist, 1 * arDist, 1 * arDist);
		textThankYou_1.transform.localScale = new Vector3(1 * arDist, 1 * arDist, 1 * arDist);
		textThankYou_2.transform.localScale = new Vector3(1 * arDist, 1 * arDist, 1 * arDist);
		textThankYou_3.transform.localScale = new Vector3(1 * arDist, 1 * arDist, 1 * arDist);
		textThankYou_4.transform.localScale = new Vector3(1 * arDist, 1 * arDist, 1 * arDist);
		
		textGameVersion.transform.localPosition = new Vector3(-0.14f * arDist, -0.27f, 0);
		
		eCoinInGameRenderer.transform.localPosition = new Vector3(-0.16f * arDist, 0.225f, 0);
		
		buttonMenu01Renderer.transform.localPosition = new Vector3(0.13f * arDist, -0.15f, 0);
		buttonMenu02Renderer.transform.localPosition = new Vector3(0.13f * arDist, -0.15f, 0);
		buttonResume01Renderer.transform.localPosition = new Vector3(-0.13f * arDist, -0.15f, 0);
		buttonResume02Renderer.transform.localPosition = new Vector3(-0.13f * arDist, -0.16f, 0);
		buttonRetryRenderer.transform.localPosition = new Vector3(-0.13f * arDist, -0.15f, 0);
		buttonPauseRenderer.transform.localPosition = new Vector3(0.17f * arDist, 0.265f, 0);
		buttonLifeUpInGameRenderer.transform.localPosition = new Vector3(0 * arDist, 0.24f, 0);
		buttonInvincibilityInGameRenderer.transform.localPosition = new Vector3(0 * arDist, 0.26f, 0);
		buttonMegabombInGameRenderer.transform.localPosition = new Vector3(0.15f * arDist, 0.26f, 0);
		
		textPlayScore.transform.localPosition = new Vector3(-0.18f * arDist, 0.265f, 0);
		textEnemyMsg.transform.localPosition = new Vector3(0 * arDist, -0.048f, 0);
		textEnemyCount.transform.localPosition = new Vector3(0 * arDist, -0.018f, 0);
		textShootLeft.transform.localPosition = new Vector3(0 * arDist, -0.08f, 0);
		textPlaytimeMsg.transform.localPosition = new Vector3(0 * arDist, -0.035f, 0);
		textPlaytimeScore.transform.localPosition = new Vector3(0 * arDist, -0.075f, 0);
		textCoinsCount.transform.localPosition = new Vector3(-0.16f * arDist, 0.21f, 0);
		textLifeUpMsg.transform.localPosition = new Vector3(0 * arDist, 0.19f, 0);
		textLifeUpCount.transform.localPosition = new Vector3(-0.02f * arDist, 0.23f, 0);
		textInvincibilityCount.transform.localPosition = new Vector3(0 * arDist, 0.245f, 0);
		textMegabombCount.transform.localPosition = new Vector3(0.168f * arDist, 0.25f, 0);
		
		// These defaults are read after the layout above, so they hold the adjusted values; the
		// game-over and pause text positions are read but not set in this method.
		defaultGameTitlePos = eGameTitleRenderer.transform.localPosition;
		defaultText01Pos = textSpecialThanks.transform.localPosition;
		defaultText02Pos = textGameOver.transform.localPosition;
		defaultText03Pos = textPause.transform.localPosition;
		
		defaultRemoveAdsButtonScale = buttonRemoveAdsRenderer.transform.localScale;
		defaultBuyCoinsButtonScale = buttonBuyCoinsRenderer.transform.localScale;
		
		if (deviceScreenAR == SCREEN_AR_3_2 || deviceScreenAR == SCREEN_AR_4_3) {
			// The constant is multiplied in place, so each call scales it again; on wider screens
			// only half of arDist is applied, e.g. 0.789 becomes a factor of about 0.394.
			BALOON_BTN_MAX_SCALE *= arDist;
		} else {
			// wider
			BALOON_BTN_MAX_SCALE *= arDist * 0.5f;
		}
		
		// This left nudge of 0.004 times arDist must come after the base positions of the two
		// buttons are set above, or the next assignment would undo it.
		if (deviceScreenAR != SCREEN_AR_3_2 && deviceScreenAR != SCREEN_AR_4_3) {
			Vector3 removeAdsPos = buttonRemoveAdsRenderer.transform.localPosition;
			removeAdsPos.x -= (0.004f * arDist);
			buttonRemoveAdsRenderer.transform.localPosition = removeAdsPos;
			Vector3 buyCoinsPos = buttonBuyCoinsRenderer.transform.localPosition;
			buyCoinsPos.x -= (0.004f * arDist);
			buttonBuyCoinsRenderer.transform.localPosition = buyCoinsPos;
		}
		
		// On phones jump and shoot are stacked on the left; on tablets they sit on either side at
		// the same height.
		if (!isTablet) {
			buttonActionJumpRenderer.transform.localPosition = new Vector3(-0.15f * arDist, -0.17f, 0);
			buttonActionShootRenderer.transform.localPosition = new Vector3(-0.15f * arDist, -0.05f, 0);
		} else {
			buttonActionJumpRenderer.transform.localPosition = new Vector3(0.15f * arDist, -0.14f, 0);
			buttonActionShootRenderer.transform.localPosition = new Vector3(-0.15f * arDist, -0.14f, 0);
		}
	}


	/// <summary>
	/// With a positive waitTime the main state is saved before waiting; if it changes during the
	/// wait the coroutine stops, so a delayed banner change never hits a different screen.
	/// </summary>
	private IEnumerator ShowBannerAd(bool show, float waitTime) {
		if (waitTime > 0) {
			int currentMainState = loopMainState;
			
			yield return new WaitForSeconds(waitTime);
			
			if (currentMainState != loopMainState) yield break;
		}
		
		// Hiding only acts once a banner exists; hideBanner(true) hides it but keeps it.
		if (!show) {
			if (devicePlatform == PLATFORM_ANDROID && isBannerCreated) {
				AdMobAndroid.hideBanner(true);
			} else if (devicePlatform == PLATFORM_IOS && isBannerCreated) {
			}
		} else {
			// A show request with no network stops here and leaves the banner state unchanged.
			if (Application.internetReachability == NetworkReachability.NotReachable) yield break;
			
			if (devicePlatform == PLATFORM_ANDROID) {
				// The first show creates a bottom-centre banner, phone or tablet size by isTablet;
				// later shows only unhide the one already created.
				if (!isBannerCreated) {
					isBannerCreated = true;
					
					if (!isTablet) {
						AdMobAndroid.createBanner(ADMOB_BANNER_ID_ANDROID, AdMobAndroidAd.phone_320x50, AdMobAdPlacement.BottomCenter);
					} else {
						AdMobAndroid.createBanner(ADMOB_BANNER_ID_ANDROID, AdMobAndroidAd.tablet_728x90, AdMobAdPlacement.BottomCenter);
					}
				} else if (isBannerCreated) {
					AdMobAndroid.hideBanner(false);
				}
			} else if (devicePlatform == PLATFORM_IOS) {
				if (!isBannerCreated) yield break;
				
				if (isBannerCreated) {
				}
			}
		}
	}
	

	private void PreCacheInterstitialAd() {
		// Each network only gets a request when its interstitial is not already ready or cached,
		// so repeated calls don't stack requests.
		if (Application.internetReachability == NetworkReachability.NotReachable) return;
	
		if (!AdMobAndroid.isInterstitalReady()) AdMobAndroid.requestInterstital(ADMOB_INTERSTITIAL_ID_ANDROID);
		if (!ChartboostAndroid.hasCachedInterstitial("Default")) ChartboostAndroid.cacheInterstitial("Default");
	}
	
	private void ShowAnInterstitialAd() {
		if (Application.internetReachability == NetworkReachability.NotReachable) return;
		// interstitialTimer must reach INTERSTITIAL_TTL, and it is reset to 0 only when an ad is
		// shown, so a call with no ready ad is retried on the next call.
		if (interstitialTimer < INTERSTITIAL_TTL) return;
		
		bool adLoaded = false;
		// Random.Range on ints excludes the upper bound, so rand is 1 to 100 and each network gets
		// first try half the time, with the other as fallback.
		int rand = Random.Range(1, 101);
		
		if (rand <= 50) {
			if (AdMobAndroid.isInterstitalReady()) {
				AdMobAndroid.displayInterstital();
				adLoaded = true;
			} else if (ChartboostAndroid.hasCachedInterstitial("Default")) {
				ChartboostAndroid.showInterstitial("Default");
				adLoaded = true;
			}
		} else {
			if (ChartboostAndroid.hasCachedInterstitial("Default")) {
				ChartboostAndroid.showInterstitial("Default");
				adLoaded = true;
			} else if (AdMobAndroid.isInterstitalReady()) {
				AdMobAndroid.displayInterstital();
				adLoaded = true;
			}
		}
		
		if (adLoaded) interstitialTimer = 0;
	}
	

	private void AntiPiracyCheck() {
	}
	

	private void CompletePurchase(string productId) {
		// Coins start from the stored balance rather than the field: stored 1200 plus the second
		// pack gives 16200. An unknown product id adds nothing but the values are still written
		// and saved.
		availableCoins = PlayerPrefs.GetInt("availableCoins", 0);
		
		if (productId == "aapocalypse_buy.coins.01") {
			availableCoins += 5000;
			purchasedCoinsAmount += 5000;
		} else if (productId == "aapocalypse_buy.coins.02") {
			availableCoins += 15000;
			purchasedCoinsAmount += 15000;
		} else if (productId == "aapocalypse_buy.coins.03") {
			availableCoins += 40000;
			purchasedCoinsAmount += 40000;
		} else if (productId == "aapocalypse_buy.coins.04") {
			availableCoins += 100000;
			purchasedCoinsAmount += 100000;
		} else if (productId == "aapocalypse_buy.coins.05") {
			availableCoins += 250000;
			purchasedCoinsAmount += 250000;
		}
		
		PlayerPrefs.SetInt("availableCoins", availableCoins);
		PlayerPrefs.SetInt("purchasedCoinsAmount", purchasedCoinsAmount);
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// On Android an existing banner is destroyed and isBannerCreated cleared so the flag matches;
	/// on Android and desktop the remove-ads button is hidden only while in STAGE_STATE.
	/// </summary>
	private void RemoveAds() {
		if (devicePlatform == PLATFORM_ANDROID) {
			adsRemoved = true;
			
			PlayerPrefs.SetInt("aapocalypse_content_1_no.ads", 1);
			PlayerPrefs.Save();
			
			if (isBannerCreated) {
				isBannerCreated = false;
				AdMobAndroid.destroyBanner();
			}
			
			if (loopMainState == STAGE_STATE) buttonRemoveAdsRenderer.gameObject.SetActive(false);
		} else if (devicePlatform == PLATFORM_IOS) {
		} else if (devicePlatform == PLATFORM_DESKTOP) {
			adsRemoved = true;
			
			PlayerPrefs.SetInt("aapocalypse_content_1_no.ads", 1);
			PlayerPrefs.Save();
			
			if (loopMainState == STAGE_STATE) buttonRemoveAdsRenderer.gameObject.SetActive(false);
		}
	}
	
	
	/// <summary>
	/// Level items stop at MAX_POW_LEVEL and cost their base cost times the current level before
	/// the increment, e.g. level 3 costs COINS_LVL_UP_COST times 3; with spendCoins false the
	/// upgrade is free.
	/// </summary>
	public virtual void UnlockItem(int itemId, bool spendCoins) {
		if (itemId == COINS_LVL_UP_REQUEST) {
			if (coinsLevel < MAX_POW_LEVEL) {
				if (spendCoins) availableCoins -= COINS_LVL_UP_COST * coinsLevel;
				coinsLevel++;
				
				PlayerPrefs.SetInt("coinsLevel", coinsLevel);
				PlayerPrefs.Save();
				
				UpdateShopUI();
			}
		} else if (itemId == STARS_FREQ_UP_REQUEST) {
			if (starsFrequencyLevel < MAX_POW_LEVEL) {
				if (spendCoins) availableCoins -= STARS_FREQ_UP_COST * starsFrequencyLevel;
				starsFrequencyLevel++;
				
				PlayerPrefs.SetInt("starsFrequencyLevel", starsFrequencyLevel);
				PlayerPrefs.Save();
				
				UpdateShopUI();
			}
		} else if (itemId == MAGNET_DURATION_UP_REQUEST) {
			if (magnetDurationLevel < MAX_POW_LEVEL) {
				if (spendCoins) availableCoins -= MAGNET_DURATION_UP_COST * magnetDurationLevel;
				magnetDurationLevel++;
				
				PlayerPrefs.SetInt("magnetDurationLevel", magnetDurationLevel);
				PlayerPrefs.Save();
				
				UpdateShopUI();
			}
		} else if (itemId == INVINCIBILITY_DURATION_UP_REQUEST) {
			if (invincibilityDurationLevel < MAX_POW_LEVEL) {
				if (spendCoins) availableCoins -= INVINCIBILITY_DURATION_UP_COST * invincibilityDurationLevel;
				invincibilityDurationLevel++;
				
				PlayerPrefs.SetInt("invincibilityDurationLevel", invincibilityDurationLevel);
				PlayerPrefs.Save();
				
				UpdateShopUI();
			}
		} else if (itemId == LIFE_UP_REQUEST) {
			// Lives and megabombs have a flat cost and no upper limit.
			if (spendCoins) availableCoins -= LIFE_UP_COST;
			lifeCount++;
			
			PlayerPrefs.SetInt("lifeCount", lifeCount);
			PlayerPrefs.Save();
			
			UpdateShopUI();
		} else if (itemId == MEGABOMB_UP_REQUEST) {
			if (spendCoins) availableCoins -= MEGABOMB_UP_COST;
			megabombCount++;
			
			PlayerPrefs.SetInt("megabombCount", megabombCount);
			PlayerPrefs.Save();
			
			UpdateShopUI();
		} else if (itemId == WPN_GUN_UP_REQUEST) {
			if (wpnGunLevel < MAX_POW_LEVEL) {
				if (spendCoins) availableCoins -= WPN_GUN_UP_COST * wpnGunLevel;
				wpnGunLevel++;
				
				PlayerPrefs.SetInt("wpnGunLevel", wpnGunLevel);
				PlayerPrefs.Save();
				
				UpdateShopUI();
			}
		} else if (itemId == WPN_MACHINEGUN_UP_REQUEST) {
			if (wpnMachineGunLevel < MAX_POW_LEVEL) {
				if (spendCoins) availableCoins -= WPN_MACHINEGUN_UP_COST * wpnMachineGunLevel;
				wpnMachineGunLevel++;
				
				PlayerPrefs.SetInt("wpnMachineGunLevel", wpnMachineGunLevel);
				PlayerPrefs.Save();
				
				UpdateShopUI();
			}
		} else if (itemId == WPN_PLASMAGUN_UP_REQUEST) {
			if (wpnPlasmaGunLevel < MAX_POW_LEVEL) {
				if (spendCoins) availableCoins -= WPN_PLASMAGUN_UP_COST * wpnPlasmaGunLevel;
				wpnPlasmaGunLevel++;
				
				PlayerPrefs.SetInt("wpnPlasmaGunLevel", wpnPlasmaGunLevel);
				PlayerPrefs.Save();
				
				UpdateShopUI();
			}
		} else if (itemId == WPN_BAZOOKA_UP_REQUEST) {
			if (wpnBazookaLevel < MAX_POW_LEVEL) {
				if (spendCoins) availableCoins -= WPN_BAZOOKA_UP_COST * wpnBazookaLevel;
				wpnBazookaLevel++;
				
				PlayerPrefs.SetInt("wpnBazookaLevel", wpnBazookaLevel);
				PlayerPrefs.Save();
				
				UpdateShopUI();
			}
		} else if (itemId == WPN_FLAMETHROWER_UP_REQUEST) {
			if (wpnFlameThrowerLevel < MAX_POW_LEVEL) {
				if (spendCoins) availableCoins -= WPN_FLAMETHROWER_UP_COST * wpnFlameThrowerLevel;
				wpnFlameThrowerLevel++;
				
				PlayerPrefs.SetInt("wpnFlameThrowerLevel", wpnFlameThrowerLevel);
				PlayerPrefs.Save();
				
				UpdateShopUI();
			}
		} else if (itemId == REMOVE_ADS_REQUEST) {
			// Removing ads has a flat cost, and RemoveAds then saves the flag and drops the
			// banner.
			if (spendCoins) availableCoins -= REMOVE_ADS_COST;
			RemoveAds();
		}
		
		// The balance is written and saved for every itemId, even one that matched nothing or an
		// item already at its cap.
		PlayerPrefs.SetInt("availableCoins", availableCoins);
		PlayerPrefs.Save();
	}
	
	
	/// <summary>
	/// Every handler added here is removed in OnDisable; the two lists must stay in step or a
	/// disabled object would still get callbacks.
	/// </summary>
	private void OnEnable() {
		EtceteraAndroid.alertButtonClickedEvent += AlertButtonClickedEvent;
		GoogleIAB.billingSupportedEvent += BillingSupportedEvent;
		GoogleIAB.queryInventorySucceededEvent += QueryInventorySucceededEvent;
		GoogleIAB.purchaseSucceededEvent += PurchaseSucceededEvent;
		GoogleIAB.purchaseFailedEvent += PurchaseFailedEvent;
		GoogleIAB.consumePurchaseSucceededEvent += ConsumePurchaseSucceededEvent;
		GoogleIAB.consumePurchaseFailedEvent += ConsumePurchaseFailedEvent;
		ChartboostAndroid.didCacheInterstitialEvent += DidCacheInterstitialEvent;
		ChartboostAndroid.didFailToCacheInterstitialEvent += DidFailToCacheInterstitialEvent;
		ChartboostAndroid.didCacheMoreAppsEvent += DidCacheMoreAppsEvent;
		ChartboostAndroid.didFailToCacheMoreAppsEvent += DidFailToCacheMoreAppsEvent;
		ChartboostAndroid.didCompleteRewardedVideoEvent += DidCompleteRewardedVideoEvent;
		ChartboostAndroid.didFailToLoadRewardedVideoEvent += DidFailToLoadRewardedVideoEvent;
		AdMobAndroid.interstitialReceivedAdEvent += InterstitialReceivedAdEvent;
		AdMobAndroid.interstitialFailedToReceiveAdEvent += InterstitialFailedToReceiveAdEvent;
	}
	
	private void OnDisable() {
		EtceteraAndroid.alertButtonClickedEvent -= AlertButtonClickedEvent;
		GoogleIAB.billingSupportedEvent -= BillingSupportedEvent;
		GoogleIAB.queryInventorySucceededEvent -= QueryInventorySucceededEvent;
		GoogleIAB.purchaseSucceededEvent -= PurchaseSucceededEvent;
		GoogleIAB.purchaseFailedEvent -= PurchaseFailedEvent;
		GoogleIAB.consumePurchaseSucceededEvent -= ConsumePurchaseSucceededEvent;
		GoogleIAB.consumePurchaseFailedEvent -= ConsumePurchaseFailedEvent;
		ChartboostAndroid.didCacheInterstitialEvent -= DidCacheInterstitialEvent;
		ChartboostAndroid.didFailToCacheInterstitialEvent -= DidFailToCacheInterstitialEvent;
		ChartboostAndroid.didCacheMoreAppsEvent -= DidCacheMoreAppsEvent;
		ChartboostAndroid.didFailToCacheMoreAppsEvent -= DidFailToCacheMoreAppsEvent;
		ChartboostAndroid.didCompleteRewardedVideoEvent -= DidCompleteRewardedVideoEvent;
		ChartboostAndroid.didFailToLoadRewardedVideoEvent -= DidFailToLoadRewardedVideoEvent;
		AdMobAndroid.interstitialReceivedAdEvent -= InterstitialReceivedAdEvent;
		AdMobAndroid.interstitialFailedToReceiveAdEvent -= InterstitialFailedToReceiveAdEvent;
	}
	
	/// <summary>
	/// The argument is compared with button label text: Retry resets timer1, Clear wipes progress,
	/// and Get Coins starts a fade and sets the exit state with the coin shop as the next state.
	/// </summary>
	private void AlertButtonClickedEvent(string positiveButton) {
		if (positiveButton == "Quit") {
			Application.Quit();
		} else if (positiveButton == "Retry") {
			AntiPiracyCheck();
			timer1 = 0;
		} else if (positiveButton == "Clear") {
			ClearUserData();
		} else if (positiveButton == "Remove Now!") {
			UnlockItem(REMOVE_ADS_REQUEST, true);
		} else if (positiveButton == "Get Coins!") {
			buttonBuyCoinsScript.Init(0);
			shopItemsScreenTransitionScript.Init(ScreenTransition.START_FADE_OUT, 2.5f, 0);
			
			loopSubState = EXIT_STATE;
			loopNewState = SHOP_COINS_STATE;
		}
	}
	

	/// <summary>
	/// Once billing is supported, the five coin packs are queried so that owned but unconsumed
	/// purchases can be found.
	/// </summary>
	private void BillingSupportedEvent() {
		isInAppBillingSupported = true;
		string[] productArray = new string[5];
		
		productArray[0] = "aapocalypse_buy.coins.01";
		productArray[1] = "aapocalypse_buy.coins.02";
		productArray[2] = "aapocalypse_buy.coins.03";
		productArray[3] = "aapocalypse_buy.coins.04";
		productArray[4] = "aapocalypse_buy.coins.05";
		
		GoogleIAB.queryInventory(productArray);
	}
	
	private void QueryInventorySucceededEvent(System.Collections.Generic.List<GooglePurchase> productList, System.Collections.Generic.List<GoogleSkuInfo> skuList) {
		
		// Any product still marked Purchased is consumed, and a successful consume then adds its
		// coins, so a purchase not delivered earlier is granted on the next query.
		foreach (GooglePurchase product in productList) {	
			if (product.purchaseState == GooglePurchase.GooglePurchaseState.Purchased) {
				GoogleIAB.consumeProduct(product.productId);
			}
		}
	}		
	
	private void PurchaseSucceededEvent(GooglePurchase transaction) {
		// Coins are not added here; they follow only when the consume-success callback runs
		// CompletePurchase, which happens after this alert is shown.
		GoogleIAB.consumeProduct(transaction.productId);
		
		EtceteraAndroid.showAlert("Purchase Done", "Your recent purchased item has been received!", "Ok");
	}
	
	private void PurchaseFailedEvent(string error) {
		EtceteraAndroid.showAlert("Purchase Failed", "Your recent purchase has failed! Please try later.", "Ok");
	}
	
	/// <summary>
	/// The only path in the shown code that grants purchased coins.
	/// </summary>
	public virtual void ConsumePurchaseSucceededEvent(GooglePurchase transaction) {
		CompletePurchase(transaction.productId);
	}
	
	public virtual void ConsumePurchaseFailedEvent(string error) {
	}
	
	
	private void DidCacheInterstitialEvent(string location) {
	}
	
	private void DidFailToCacheInterstitialEvent(string location) {
	}
	

	/// <summary>
	/// Acts only when requestMoreApps is set and clears it, so one request shows the page at most
	/// once, and only on the main menu; the page is then cached again for the next request.
	/// </summary>
	private void DidCacheMoreAppsEvent(string location) {
		if (!requestMoreApps) return;
		requestMoreApps = false;
		
		if (loopMainState == MAIN_STATE) ChartboostAndroid.showMoreApps(location);
		ChartboostAndroid.cacheMoreApps(location);
	}

	private void DidFailToCacheMoreAppsEvent(string location) {
		// The flag is saved before it is cleared, so the store search opens only for a pending
		// request made from the main menu.
		bool wasRequested = requestMoreApps;
		requestMoreApps = false;
	
		if (wasRequested && loopMainState == MAIN_STATE) {
			AndroidStoreFacade.OpenAndroidStore("market://search?q=pub:\"Sample Studio\"");
		}
	}
	
	private void DidCompleteRewardedVideoEvent(int rewardAmount) {
		// The reward is added to the stored balance, not the in-memory field, and saved at once.
		availableCoins = PlayerPrefs.GetInt("availableCoins", 0);
        availableCoins += rewardAmount;

        PlayerPrefs.SetInt("availableCoins", availableCoins);
        PlayerPrefs.Save();
	}
	
    private void DidFailToLoadRewardedVideoEvent(string location)
    {
    	// The alert appears only for a video the player asked for, and clearing the flag limits it
    	// to one alert per request.
    	if (requestVideo) {
    		requestVideo = false;
    		EtceteraAndroid.showAlert("Video Unavailable", "Please try again in a few minutes.", "Ok");
    	}
    }
    
    private void InterstitialReceivedAdEvent() {
    }
    
    private void InterstitialFailedToReceiveAdEvent() {
    }
     

// <<-- Native Plugin Method Implementations *******************************************************	
	
 
	public virtual void Main() { 
	}
}
