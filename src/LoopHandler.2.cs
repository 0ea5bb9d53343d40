/*
 * Runs the whole game one frame at a time as a two-level state machine. loopMainState picks the
 * screen: splash, main menu, credits, stage select, item shop, coin shop, play, pause or game
 * over. loopSubState steps that screen through ENTER, UPDATE and EXIT. Each frame first turns
 * touches or mouse clicks into local hitUi* flags by raycasting against the current screen's
 * button colliders, and then the active state block reads those flags. An EXIT step usually waits
 * for the pressed button's animation and the screen transition to finish, then writes the next
 * main state with ENTER and records loopPrevState, which the next ENTER block reads to decide what
 * to restore.
 */
using UnityEngine;

public partial class LoopHandler : MonoBehaviour {
	/// <summary>
	/// Unity calls this once per frame. Input is sampled before any state logic so that a tap is
	/// handled in the same frame's state block. The flags are locals, so a tap that the current
	/// state does not consume is dropped.
	/// </summary>
	public virtual void Update (){
		// rl refers to this same instance, so calls made through rl and direct calls reach the
		// same object.
		LoopHandler rl = this;
		// Frame time is capped at 0.0625 s (1/16 s) so a long hitch cannot push a fade far past
		// its end in one step. For example, a 0.2 s stall advances a 1-per-second fade by 0.0625
		// instead of 0.2.
		float dt = Time.deltaTime;
		if (dt > 0.0625f)
			dt = 0.0625f;
		// interstitialTimer advances only while it is zero or positive; a negative value leaves it
		// stopped.
		if (interstitialTimer >= 0)
			interstitialTimer += dt;
		// The same ray and hit are reused by every Raycast below. Only the bool results are used;
		// the contents of hit are not read in this method.
		Ray ray = new Ray();
		RaycastHit hit = new RaycastHit();
		// There is one flag per logical button, and several colliders share a flag. All four Back
		// buttons set hitUiBack, and the pause screen's Menu and Resume buttons set hitUiMenu02
		// and hitUiResume02. The state logic therefore reads only the flags and never which
		// collider was hit.
		bool hitUiGPlusClose = false;
		bool hitUiGPlusSignIn = false;
		bool hitUiQuit = false;
		bool hitUiClearData = false;
		bool hitUiHowToOn = false;
		bool hitUiMusicOn = false;
		bool hitUiSoundOn = false;
		bool hitUiBack = false;
		bool hitUiPause = false;
		bool hitUiResume02 = false;
		bool hitUiLifeUpInGame = false;
		bool hitUiInvincibilityInGame = false;
		bool hitUiMegabombInGame = false;
		bool hitUiActionJump = false;
		bool hitUiActionShoot = false;
		bool hitUiRetry = false;
		bool hitUiMenu02 = false;
		bool hitUiStart = false;
		bool hitUiMoreGames = false;
		bool hitUiSocialGaming = false;
		bool hitUiCredits = false;
		bool hitUiRunBeginner = false;
		bool hitUiRunAdvanced = false;
		bool hitUiShop = false;
		bool hitUiFreeCoins = false;
		bool hitUiRemoveAds = false;
		bool hitUiShopExtender = false;
		bool hitUiBuyCoins = false;
		bool hitUiItemPurchase01 = false;
		bool hitUiItemPurchase02 = false;
		bool hitUiItemPurchase03 = false;
		bool hitUiItemPurchase04 = false;
		bool hitUiItemPurchase05 = false;
		bool hitUiItemPurchase06 = false;
		bool hitUiItemPurchase07 = false;
		bool hitUiItemPurchase08 = false;
		bool hitUiItemPurchase09 = false;
		bool hitUiItemPurchase10 = false;
		bool hitUiItemPurchase11 = false;
		bool hitUiCoinsPurchase01 = false;
		bool hitUiCoinsPurchase02 = false;
		bool hitUiCoinsPurchase03 = false;
		bool hitUiCoinsPurchase04 = false;
		bool hitUiCoinsPurchase05 = false;
		// On touch devices each touch is tested on its own and the flags accumulate, so two
		// fingers can raise jump and shoot in the same frame. Ordinary buttons respond only to a
		// touch's Began phase. A held touch (Stationary or Moved) is tested only against the shoot
		// button, which makes shooting a hold action.
		if (devicePlatform == PLATFORM_IOS || devicePlatform == PLATFORM_ANDROID)
		{
			int j1 = 0;
			Touch[] arr1 = Input.touches;
			int len1 = arr1.Length;
			for(;j1 < len1;j1++)
			{
				Touch jt = arr1[j1];
				// The ray runs from the camera through the touch point and is tested against each
				// candidate collider with a maximum distance of 20 units.
				ray = mainCamera.ScreenPointToRay(jt.position);
				if (jt.phase == TouchPhase.Began)
				{
					// Within one touch, each else-if chain stops at the first button hit, so
					// overlapping colliders resolve in the order listed.
					if (loopMainState == SPLASH_STATE)
					{
						// The sign-in panel's colliders are tested without a button-state check.
						// These two flags are read only in the Android branch of the splash EXIT
						// step.
						if (buttonGPlusCloseCollider.Raycast(ray, out hit, 20))
						{
							hitUiGPlusClose = true;
						}
						else if (buttonGPlusSignInCollider.Raycast(ray, out hit, 20))
						{
							hitUiGPlusSignIn = true;
						}
					}
					else if (loopMainState == MAIN_STATE)
					{
						// A button whose ButtonStandardHandler is not RELEASED is still playing a
						// previous press, so it is skipped. This keeps a quick double tap from
						// firing the button twice.
						if (buttonStartScript.state == ButtonStandardHandler.RELEASED
						    && buttonStartCollider.Raycast(ray, out hit, 20))
						{
							hitUiStart = true;
						}
						else if (buttonMoreGamesScript.state == ButtonStandardHandler.RELEASED
						         && buttonMoreGamesCollider.Raycast(ray, out hit, 20))
						{
							hitUiMoreGames = true;
						}
						else if (buttonSocialGamingScript.state == ButtonStandardHandler.RELEASED
						         && buttonSocialGamingCollider.Raycast(ray, out hit, 20))
						{
							hitUiSocialGaming = true;
						}
						else if (buttonCreditsScript.state == ButtonStandardHandler.RELEASED
						         && buttonCreditsCollider.Raycast(ray, out hit, 20))
						{
							hitUiCredits = true;
						}
						else if (buttonQuitScript.state == ButtonStandardHandler.RELEASED
						         && buttonQuitCollider.Raycast(ray, out hit, 20))
						{
							hitUiQuit = true;
						}
					}
					else if (loopMainState == CREDITS_STATE)
					{
						if (buttonClearDataScript.state == ButtonStandardHandler.RELEASED
						    && buttonClearDataCollider.Raycast(ray, out hit, 20))
						{
							hitUiClearData = true;
						}
						else if (buttonHowToOnScript.state == ButtonStandardHandler.RELEASED
						         && buttonHowToOnCollider.Raycast(ray, out hit, 20))
						{
							hitUiHowToOn = true;
						}
						else if (buttonMusicOnScript.state == ButtonStandardHandler.RELEASED
						         && buttonMusicOnCollider.Raycast(ray, out hit, 20))
						{
							hitUiMusicOn = true;
						}
						else if (buttonSoundOnScript.state == ButtonStandardHandler.RELEASED
						         && buttonSoundOnCollider.Raycast(ray, out hit, 20))
						{
							hitUiSoundOn = true;
						}
						else if (buttonBack01Script.state == ButtonStandardHandler.RELEASED
						         && buttonBack01Collider.Raycast(ray, out hit, 20))
						{
							hitUiBack = true;
						}
					}
					else if (loopMainState == STAGE_STATE)
					{
						if (buttonRunBeginnerScript.state == ButtonStandardHandler.RELEASED
						    && buttonRunBeginnerCollider.Raycast(ray, out hit, 20))
						{
							hitUiRunBeginner = true;
						}
						else if (buttonRunAdvancedScript.state == ButtonStandardHandler.RELEASED
						         && buttonRunAdvancedCollider.Raycast(ray, out hit, 20))
						{
							hitUiRunAdvanced = true;
						}
						else if (buttonShopScript.state == ButtonStandardHandler.RELEASED
						         && buttonShopCollider.Raycast(ray, out hit, 20))
						{
							hitUiShop = true;
						}
						else if (buttonFreeCoinsScript.state == ButtonStandardHandler.RELEASED
						         && buttonFreeCoinsCollider.Raycast(ray, out hit, 20))
						{
							hitUiFreeCoins = true;
						}
						else if (buttonBack02Script.state == ButtonStandardHandler.RELEASED
						         && buttonBack02Collider.Raycast(ray, out hit, 20))
						{
							hitUiBack = true;
						}
						else if (buttonRemoveAdsScript.state == ButtonStandardHandler.RELEASED
						         && buttonRemoveAdsCollider.Raycast(ray, out hit, 20))
						{
							hitUiRemoveAds = true;
						}
					}
					else if (loopMainState == SHOP_ITEMS_STATE)
					{
						if (buttonItemPurchase01Script.state == ButtonStandardHandler.RELEASED
						    && buttonItemPurchase01Collider.Raycast(ray, out hit, 20))
						{
							hitUiItemPurchase01 = true;
						}
						else if (buttonItemPurchase02Script.state == ButtonStandardHandler.RELEASED
						         && buttonItemPurchase02Collider.Raycast(ray, out hit, 20))
						{
							hitUiItemPurchase02 = true;
						}
						else if (buttonItemPurchase03Script.state == ButtonStandardHandler.RELEASED
						         && buttonItemPurchase03Collider.Raycast(ray, out hit, 20))
						{
							hitUiItemPurchase03 = true;
						}
						else if (buttonItemPurchase04Script.state == ButtonStandardHandler.RELEASED
						         && buttonItemPurchase04Collider.Raycast(ray, out hit, 20))
						{
							hitUiItemPurchase04 = true;
						}
						else if (buttonItemPurchase05Script.state == ButtonStandardHandler.RELEASED
						         && buttonItemPurchase05Collider.Raycast(ray, out hit, 20))
						{
							hitUiItemPurchase05 = true;
						}
						else if (buttonItemPurchase06Script.state == ButtonStandardHandler.RELEASED
						         && buttonItemPurchase06Collider.Raycast(ray, out hit, 20))
						{
							hitUiItemPurchase06 = true;
						}
						else if (buttonItemPurchase07Script.state == ButtonStandardHandler.RELEASED
						         && buttonItemPurchase07Collider.Raycast(ray, out hit, 20))
						{
							hitUiItemPurchase07 = true;
						}
						else if (buttonItemPurchase08Script.state == ButtonStandardHandler.RELEASED
						         && buttonItemPurchase08Collider.Raycast(ray, out hit, 20))
						{
							hitUiItemPurchase08 = true;
						}
						else if (buttonItemPurchase09Script.state == ButtonStandardHandler.RELEASED
						         && buttonItemPurchase09Collider.Raycast(ray, out hit, 20))
						{
							hitUiItemPurchase09 = true;
						}
						else if (buttonItemPurchase10Script.state == ButtonStandardHandler.RELEASED
						         && buttonItemPurchase10Collider.Raycast(ray, out hit, 20))
						{
							hitUiItemPurchase10 = true;
						}
						else if (buttonItemPurchase11Script.state == ButtonStandardHandler.RELEASED
						         && buttonItemPurchase11Collider.Raycast(ray, out hit, 20))
						{
							hitUiItemPurchase11 = true;
						}
						else if (buttonShopExtenderScript.state == ButtonStandardHandler.RELEASED
						         && buttonShopExtenderCollider.Raycast(ray, out hit, 20))
						{
							hitUiShopExtender = true;
						}
						else if (buttonBuyCoinsScript.state == ButtonStandardHandler.RELEASED
						         && buttonBuyCoinsCollider.Raycast(ray, out hit, 20))
						{
							hitUiBuyCoins = true;
						}
						else if (buttonBack03Script.state == ButtonStandardHandler.RELEASED
						         && buttonBack03Collider.Raycast(ray, out hit, 20))
						{
							hitUiBack = true;
						}
					}
					else if (loopMainState == SHOP_COINS_STATE)
					{
						if (buttonCoinsPurchase01Script.state == ButtonStandardHandler.RELEASED
						    && buttonCoinsPurchase01Collider.Raycast(ray, out hit, 20))
						{
							hitUiCoinsPurchase01 = true;
						}
						else if (buttonCoinsPurchase02Script.state == ButtonStandardHandler.RELEASED
						         && buttonCoinsPurchase02Collider.Raycast(ray, out hit, 20))
						{
							hitUiCoinsPurchase02 = true;
						}
						else if (buttonCoinsPurchase03Script.state == ButtonStandardHandler.RELEASED
						         && buttonCoinsPurchase03Collider.Raycast(ray, out hit, 20))
						{
							hitUiCoinsPurchase03 = true;
						}
						else if (buttonCoinsPurchase04Script.state == ButtonStandardHandler.RELEASED
						         && buttonCoinsPurchase04Collider.Raycast(ray, out hit, 20))
						{
							hitUiCoinsPurchase04 = true;
						}
						else if (buttonCoinsPurchase05Script.state == ButtonStandardHandler.RELEASED
						         && buttonCoinsPurchase05Collider.Raycast(ray, out hit, 20))
						{
							hitUiCoinsPurchase05 = true;
						}
						else if (buttonBack04Script.state == ButtonStandardHandler.RELEASED
						         && buttonBack04Collider.Raycast(ray, out hit, 20))
						{
							hitUiBack = true;
						}
					}
					else if (loopMainState == PLAY_STATE)
					{
						// During play, the power-up, jump and shoot buttons are gated by whether
						// their GameObject is active rather than by a handler state, because play
						// shows and hides them. Resume02, used by the how-to overlay, is gated
						// both ways.
						if (buttonPauseScript.state == ButtonStandardHandler.RELEASED
						    && buttonPauseCollider.Raycast(ray, out hit, 20))
						{
							hitUiPause = true;
						}
						else if (buttonResume02Renderer.gameObject.activeSelf
						         && buttonResume02Script.state == ButtonStandardHandler.RELEASED
						         && buttonResume02Collider.Raycast(ray, out hit, 20))
						{
							hitUiResume02 = true;
						}
						else if (buttonLifeUpInGameCollider.gameObject.activeSelf
						         && buttonLifeUpInGameCollider.Raycast(ray, out hit, 20))
						{
							hitUiLifeUpInGame = true;
						}
						else if (buttonInvincibilityInGameCollider.gameObject.activeSelf
						         && buttonInvincibilityInGameCollider.Raycast(ray, out hit, 20))
						{
							hitUiInvincibilityInGame = true;
						}
						else if (buttonMegabombInGameCollider.gameObject.activeSelf
						         && buttonMegabombInGameCollider.Raycast(ray, out hit, 20))
						{
							hitUiMegabombInGame = true;
						}
						else if (buttonActionJumpCollider.gameObject.activeSelf
						         && buttonActionJumpCollider.Raycast(ray, out hit, 20))
						{
							hitUiActionJump = true;
						}
						else if (buttonActionShootCollider.gameObject.activeSelf
						         && buttonActionShootCollider.Raycast(ray, out hit, 20))
						{
							hitUiActionShoot = true;
						}
					}
					else if (loopMainState == PAUSE_STATE)
					{
						// The pause screen's Menu01 and Resume01 buttons raise hitUiMenu02 and
						// hitUiResume02. The PAUSE_STATE block below reads those shared flags.
						if (buttonMenu01Script.state == ButtonStandardHandler.RELEASED
						    && buttonMenu01Collider.Raycast(ray, out hit, 20))
						{
							hitUiMenu02 = true;
						}
						else if (buttonResume01Script.state == ButtonStandardHandler.RELEASED
						         && buttonResume01Collider.Raycast(ray, out hit, 20))
						{
							hitUiResume02 = true;
						}
					}
					else if (loopMainState == GAMEOVER_STATE)
					{
						if (buttonMenu02Script.state == ButtonStandardHandler.RELEASED
						    && buttonMenu02Collider.Raycast(ray, out hit, 20))
						{
							hitUiMenu02 = true;
						}
						else if (buttonRetryScript.state == ButtonStandardHandler.RELEASED
						         && buttonRetryCollider.Raycast(ray, out hit, 20))
						{
							hitUiRetry = true;
						}
					}
				}
				else if (jt.phase == TouchPhase.Stationary
				         || jt.phase == TouchPhase.Moved)
				{
					if (loopMainState == PLAY_STATE)
					{
						if (buttonActionShootCollider.gameObject.activeSelf)
						{
							if (buttonActionShootCollider.Raycast(ray, out hit, 20))
							{
								hitUiActionShoot = true;
							}
						}
					}
				}
			}
		}
		else if (devicePlatform == PLATFORM_DESKTOP)
		{
			if (Input.GetMouseButtonDown(0))
			{
				ray = mainCamera.ScreenPointToRay(Input.mousePosition);
				if (loopMainState == SPLASH_STATE)
				{
					if (buttonGPlusCloseCollider.Raycast(ray, out hit, 20))
					{
						hitUiGPlusClose = true;
					}
					else if (buttonGPlusSignInCollider.Raycast(ray, out hit, 20))
					{
						hitUiGPlusSignIn = true;
					}
				}
				else if (loopMainState == MAIN_STATE)
				{
					if (buttonStartScript.state == ButtonStandardHandler.RELEASED
					    && buttonStartCollider.Raycast(ray, out hit, 20))
					{
						hitUiStart = true;
					}
					else if (buttonMoreGamesScript.state == ButtonStandardHandler.RELEASED
					         && buttonMoreGamesCollider.Raycast(ray, out hit, 20))
					{
						hitUiMoreGames = true;
					}
					else if (buttonSocialGamingScript.state == ButtonStandardHandler.RELEASED
					         && buttonSocialGamingCollider.Raycast(ray, out hit, 20))
					{
						hitUiSocialGaming = true;
					}
					else if (buttonCreditsScript.state == ButtonStandardHandler.RELEASED
					         && buttonCreditsCollider.Raycast(ray, out hit, 20))
					{
						hitUiCredits = true;
					}
					else if (buttonQuitScript.state == ButtonStandardHandler.RELEASED
					         && buttonQuitCollider.Raycast(ray, out hit, 20))
					{
						hitUiQuit = true;
					}
				}
				else if (loopMainState == MAIN_STATE
				         || loopMainState == CREDITS_STATE)
				{
					if (buttonClearDataScript.state == ButtonStandardHandler.RELEASED
					    && buttonClearDataCollider.Raycast(ray, out hit, 20))
					{
						hitUiClearData = true;
					}
					else if (buttonHowToOnScript.state == ButtonStandardHandler.RELEASED
					         && buttonHowToOnCollider.Raycast(ray, out hit, 20))
					{
						hitUiHowToOn = true;
					}
					else if (buttonMusicOnScript.state == ButtonStandardHandler.RELEASED
					         && buttonMusicOnCollider.Raycast(ray, out hit, 20))
					{
						hitUiMusicOn = true;
					}
					else if (buttonSoundOnScript.state == ButtonStandardHandler.RELEASED
					         && buttonSoundOnCollider.Raycast(ray, out hit, 20))
					{
						hitUiSoundOn = true;
					}
					else if (buttonBack01Script.state == ButtonStandardHandler.RELEASED
					         && buttonBack01Collider.Raycast(ray, out hit, 20))
					{
						hitUiBack = true;
					}
				}
				else if (loopMainState == STAGE_STATE)
				{
					if (buttonRunBeginnerScript.state == ButtonStandardHandler.RELEASED
					    && buttonRunBeginnerCollider.Raycast(ray, out hit, 20))
					{
						hitUiRunBeginner = true;
					}
					else if (buttonRunAdvancedScript.state == ButtonStandardHandler.RELEASED
					         && buttonRunAdvancedCollider.Raycast(ray, out hit, 20))
					{
						hitUiRunAdvanced = true;
					}
					else if (buttonShopScript.state == ButtonStandardHandler.RELEASED
					         && buttonShopCollider.Raycast(ray, out hit, 20))
					{
						hitUiShop = true;
					}
					else if (buttonFreeCoinsScript.state == ButtonStandardHandler.RELEASED
					         && buttonFreeCoinsCollider.Raycast(ray, out hit, 20))
					{
						hitUiFreeCoins = true;
					}
					else if (buttonBack02Script.state == ButtonStandardHandler.RELEASED
					         && buttonBack02Collider.Raycast(ray, out hit, 20))
					{
						hitUiBack = true;
					}
					else if (buttonRemoveAdsScript.state == ButtonStandardHandler.RELEASED
					         && buttonRemoveAdsCollider.Raycast(ray, out hit, 20))
					{
						hitUiRemoveAds = true;
					}
				}
				else if (loopMainState == SHOP_ITEMS_STATE)
				{
					if (buttonItemPurchase01Script.state == ButtonStandardHandler.RELEASED
					    && buttonItemPurchase01Collider.Raycast(ray, out hit, 20))
					{
						hitUiItemPurchase01 = true;
					}
					else if (buttonItemPurchase02Script.state == ButtonStandardHandler.RELEASED
					         && buttonItemPurchase02Collider.Raycast(ray, out hit, 20))
					{
						hitUiItemPurchase02 = true;
					}
					else if (buttonItemPurchase03Script.state == ButtonStandardHandler.RELEASED
					         && buttonItemPurchase03Collider.Raycast(ray, out hit, 20))
					{
						hitUiItemPurchase03 = true;
					}
					else if (buttonItemPurchase04Script.state == ButtonStandardHandler.RELEASED
					         && buttonItemPurchase04Collider.Raycast(ray, out hit, 20))
					{
						hitUiItemPurchase04 = true;
					}
					else if (buttonItemPurchase05Script.state == ButtonStandardHandler.RELEASED
					         && buttonItemPurchase05Collider.Raycast(ray, out hit, 20))
					{
						hitUiItemPurchase05 = true;
					}
					else if (buttonItemPurchase06Script.state == ButtonStandardHandler.RELEASED
					         && buttonItemPurchase06Collider.Raycast(ray, out hit, 20))
					{
						hitUiItemPurchase06 = true;
					}
					else if (buttonItemPurchase07Script.state == ButtonStandardHandler.RELEASED
					         && buttonItemPurchase07Collider.Raycast(ray, out hit, 20))
					{
						hitUiItemPurchase07 = true;
					}
					else if (buttonItemPurchase08Script.state == ButtonStandardHandler.RELEASED
					         && buttonItemPurchase08Collider.Raycast(ray, out hit, 20))
					{
						hitUiItemPurchase08 = true;
					}
					else if (buttonItemPurchase09Script.state == ButtonStandardHandler.RELEASED
					         && buttonItemPurchase09Collider.Raycast(ray, out hit, 20))
					{
						hitUiItemPurchase09 = true;
					}
					else if (buttonItemPurchase10Script.state == ButtonStandardHandler.RELEASED
					         && buttonItemPurchase10Collider.Raycast(ray, out hit, 20))
					{
						hitUiItemPurchase10 = true;
					}
					else if (buttonItemPurchase11Script.state == ButtonStandardHandler.RELEASED
					         && buttonItemPurchase11Collider.Raycast(ray, out hit, 20))
					{
						hitUiItemPurchase11 = true;
					}
					else if (buttonShopExtenderScript.state == ButtonStandardHandler.RELEASED
					         && buttonShopExtenderCollider.Raycast(ray, out hit, 20))
					{
						hitUiShopExtender = true;
					}
					else if (buttonBuyCoinsScript.state == ButtonStandardHandler.RELEASED
					         && buttonBuyCoinsCollider.Raycast(ray, out hit, 20))
					{
						hitUiBuyCoins = true;
					}
					else if (buttonBack03Script.state == ButtonStandardHandler.RELEASED
					         && buttonBack03Collider.Raycast(ray, out hit, 20))
					{
						hitUiBack = true;
					}
				}
				else if (loopMainState == SHOP_COINS_STATE)
				{
					if (buttonCoinsPurchase01Script.state == ButtonStandardHandler.RELEASED
					    && buttonCoinsPurchase01Collider.Raycast(ray, out hit, 20))
					{
						hitUiCoinsPurchase01 = true;
					}
					else if (buttonCoinsPurchase02Script.state == ButtonStandardHandler.RELEASED
					         && buttonCoinsPurchase02Collider.Raycast(ray, out hit, 20))
					{
						hitUiCoinsPurchase02 = true;
					}
					else if (buttonCoinsPurchase03Script.state == ButtonStandardHandler.RELEASED
					         && buttonCoinsPurchase03Collider.Raycast(ray, out hit, 20))
					{
						hitUiCoinsPurchase03 = true;
					}
					else if (buttonCoinsPurchase04Script.state == ButtonStandardHandler.RELEASED
					         && buttonCoinsPurchase04Collider.Raycast(ray, out hit, 20))
					{
						hitUiCoinsPurchase04 = true;
					}
					else if (buttonCoinsPurchase05Script.state == ButtonStandardHandler.RELEASED
					         && buttonCoinsPurchase05Collider.Raycast(ray, out hit, 20))
					{
						hitUiCoinsPurchase05 = true;
					}
					else if (buttonBack04Script.state == ButtonStandardHandler.RELEASED
					         && buttonBack04Collider.Raycast(ray, out hit, 20))
					{
						hitUiBack = true;
					}
				}
				else if (loopMainState == PLAY_STATE)
				{
					if (buttonPauseScript.state == ButtonStandardHandler.RELEASED
					    && buttonPauseCollider.Raycast(ray, out hit, 20))
					{
						hitUiPause = true;
					}
					else if (buttonResume02Renderer.gameObject.activeSelf
					         && buttonResume02Script.state == ButtonStandardHandler.RELEASED
					         && buttonResume02Collider.Raycast(ray, out hit, 20))
					{
						hitUiResume02 = true;
					}
					else if (buttonLifeUpInGameCollider.gameObject.activeSelf
					         && buttonLifeUpInGameCollider.Raycast(ray, out hit, 20))
					{
						hitUiLifeUpInGame = true;
					}
					else if (buttonInvincibilityInGameCollider.gameObject.activeSelf
					         && buttonInvincibilityInGameCollider.Raycast(ray, out hit, 20))
					{
						hitUiInvincibilityInGame = true;
					}
					else if (buttonMegabombInGameCollider.gameObject.activeSelf
					         && buttonMegabombInGameCollider.Raycast(ray, out hit, 20))
					{
						hitUiMegabombInGame = true;
					}
					else if (buttonActionJumpCollider.gameObject.activeSelf
					         && buttonActionJumpCollider.Raycast(ray, out hit, 20))
					{
						hitUiActionJump = true;
					}
					else if (buttonActionShootCollider.gameObject.activeSelf
					         && buttonActionShootCollider.Raycast(ray, out hit, 20))
					{
						hitUiActionShoot = true;
					}
				}
				else if (loopMainState == PAUSE_STATE)
				{
					if (buttonMenu01Script.state == ButtonStandardHandler.RELEASED
					    && buttonMenu01Collider.Raycast(ray, out hit, 20))
					{
						hitUiMenu02 = true;
					}
					else if (buttonResume01Script.state == ButtonStandardHandler.RELEASED
					         && buttonResume01Collider.Raycast(ray, out hit, 20))
					{
						hitUiResume02 = true;
					}
				}
				else if (loopMainState == GAMEOVER_STATE)
				{
					if (buttonMenu02Script.state == ButtonStandardHandler.RELEASED
					    && buttonMenu02Collider.Raycast(ray, out hit, 20))
					{
						hitUiMenu02 = true;
					}
					else if (buttonRetryScript.state == ButtonStandardHandler.RELEASED
					         && buttonRetryCollider.Raycast(ray, out hit, 20))
					{
						hitUiRetry = true;
					}
				}
			}
			else if (Input.GetMouseButton(0))
			{
				ray = mainCamera.ScreenPointToRay(Input.mousePosition);
				if (loopMainState == PLAY_STATE)
				{
					if (buttonActionShootCollider.gameObject.activeSelf)
					{
						if (buttonActionShootCollider.Raycast(ray, out hit, 20))
						{
							hitUiActionShoot = true;
						}
					}
				}
			}
		}
		// tapDolist holds the random offset used by the wobble of the menu title, the credits
		// text, the pause text and the game-over text.
		Vector2 tapDolist = default(Vector2);
		if (loopMainState == SPLASH_STATE)
		{
			if (loopSubState == ENTER_STATE)
			{
				// A disabled logo renderer marks the first ENTER frame. On that frame the menu
				// assets and menu music start, both splash renderers are enabled with alpha 0, and
				// the logo effect starts. Every later frame takes the else branch.
				if (!eLANBEVIALogoRenderer.enabled)
				{
					rl.LoadMenuAssets();
					AudioManager.PlayMusic(AudioManager.MENU_MUSIC);
					eLANBEVIALogoRenderer.enabled = true;
					eLANBEVIANameRenderer.enabled = true;
					float fcj = 0;
					Color vct;
					vct = eLANBEVIALogoRenderer.material.color;
					vct.a = fcj;
					eLANBEVIALogoRenderer.material.color = vct;
					float fck = 0;
					Color vcu;
					vcu = eLANBEVIANameRenderer.material.color;
					vcu.a = fck;
					eLANBEVIANameRenderer.material.color = vcu;
					logoEffect1Script.Init();
				}
				else
				{
					// Both alphas rise at 0.75 per second, so the fade-in takes about 1.33 s. When
					// the logo alpha reaches 1, both alphas are pinned at exactly 1 and the hold
					// timer restarts from 0.
					float fcl = eLANBEVIALogoRenderer.material.color.a + dt * 0.75f;
					Color vcv;
					vcv = eLANBEVIALogoRenderer.material.color;
					vcv.a = fcl;
					eLANBEVIALogoRenderer.material.color = vcv;
					float fcm = eLANBEVIANameRenderer.material.color.a + dt * 0.75f;
					Color vcw;
					vcw = eLANBEVIANameRenderer.material.color;
					vcw.a = fcm;
					eLANBEVIANameRenderer.material.color = vcw;
					if (eLANBEVIALogoRenderer.material.color.a >= 1)
					{
						timer1 = 0;
						float fcn = 1;
						Color vcx;
						vcx = eLANBEVIALogoRenderer.material.color;
						vcx.a = fcn;
						eLANBEVIALogoRenderer.material.color = vcx;
						float fco = 1;
						Color vcy;
						vcy = eLANBEVIANameRenderer.material.color;
						vcy.a = fco;
						eLANBEVIANameRenderer.material.color = vcy;
						loopSubState = UPDATE_STATE;
					}
				}
			}
			else if (loopSubState == UPDATE_STATE)
			{
				// The fully shown logo is held until timer1 reaches 2 s. The frame that crosses 2
				// only adds dt, so the switch to EXIT with MAIN_STATE as the target happens on the
				// following frame.
				if (timer1 < 2)
				{
					timer1 += dt;
				}
				else if (timer1 >= 2)
				{
					loopSubState = EXIT_STATE;
					loopNewState = MAIN_STATE;
				}
			}
			else if (loopSubState == EXIT_STATE)
			{
				// The fade-out also runs at 0.75 per second. Once the logo alpha is at or below 0,
				// the code decides each frame whether it may leave. Nothing clamps the alpha here,
				// so it keeps falling below 0 while the splash waits.
				float fcp = eLANBEVIALogoRenderer.material.color.a - dt * 0.75f;
				Color vcz;
				vcz = eLANBEVIALogoRenderer.material.color;
				vcz.a = fcp;
				eLANBEVIALogoRenderer.material.color = vcz;
				float fcq = eLANBEVIANameRenderer.material.color.a - dt * 0.75f;
				Color vda;
				vda = eLANBEVIANameRenderer.material.color;
				vda.a = fcq;
				eLANBEVIANameRenderer.material.color = vda;
				if (eLANBEVIALogoRenderer.material.color.a <= 0)
				{
					// loopOut gates the single exit below. On iOS and desktop it becomes true once
					// isAppLicensed is true. With isAppLicensed false on any platform, loopOut
					// stays false and the splash remains in this step.
					bool loopOut = false;
					if (devicePlatform == PLATFORM_IOS || 
						devicePlatform == PLATFORM_DESKTOP)
					{
						if (isAppLicensed)
						{
							loopOut = true;
						}
					}
					// On Android the sign-in panel (the parent of the close button) is shown while
					// the player is not authenticated, and the splash waits for a choice. Sign-in
					// starts authentication and leaves. Close, the Escape key, or an already
					// authenticated player leaves without signing in.
					if (devicePlatform == PLATFORM_ANDROID)
					{
						if (isAppLicensed)
						{
							bool isPlayerAuthenticated = SocialGaming.IsPlayerAuthenticated();
							if (!isPlayerAuthenticated
							    && !buttonGPlusCloseCollider.transform.parent.gameObject.activeSelf)
							{
								buttonGPlusCloseCollider.transform.parent.gameObject.SetActive(true);
							}
							// hitUiGPlusSignIn is true only on the frame a tap lands, so the panel
							// needs a new tap after it has appeared.
							if (hitUiGPlusSignIn
							    && !isPlayerAuthenticated)
							{
								loopOut = true;
								buttonGPlusCloseCollider.transform.parent.gameObject.SetActive(false);
								SocialGaming.AuthenticatePlayer();
								loopSubState = EXIT_STATE;
								loopNewState = MAIN_STATE;
							}
							else if (hitUiGPlusClose
							         || Input.GetKeyDown(KeyCode.Escape)
							         || isPlayerAuthenticated)
							{
								loopOut = true;
								buttonGPlusCloseCollider.transform.parent.gameObject.SetActive(false);
								loopSubState = EXIT_STATE;
								loopNewState = MAIN_STATE;
							}
						}
					}
					// Leaving the splash sets the black overlay to alpha 1 so the main menu's
					// ENTER sees exactly 1. The logo objects and the sign-in panel are destroyed,
					// and the machine is reset to MAIN_STATE ENTER. This overwrites the
					// loopSubState and loopNewState values written in the Android branch.
					if (loopOut)
					{
						timer1 = 0;
						float fcr = 1;
						Color vdb;
						vdb = bgBlackRenderer.material.color;
						vdb.a = fcr;
						bgBlackRenderer.material.color = vdb;
						Destroy(eLANBEVIALogoRenderer.gameObject);
						Destroy(eLANBEVIANameRenderer.gameObject);
						Destroy(buttonGPlusCloseCollider.transform.parent.gameObject);
						AudioManager.PlaySoundFX(AudioManager.UI_SHOW_TITLE);
						CleanUp();
						loopMainState = MAIN_STATE;
						loopSubState = ENTER_STATE;
						loopPrevState = SPLASH_STATE;
						loopNewState = NONE;
					}
				}
			}
		}
		else if (loopMainState == MAIN_STATE)
		{
			if (loopSubState == ENTER_STATE)
			{
				// An alpha of exactly 1 means the menu is being entered from a fully black screen
				// (splash, pause or game over), and it holds only until the fade below lowers it.
				// Coming from credits or stage select the alpha is already 0, so this block is
				// skipped and the UI is activated further down instead.
				if (bgBlackRenderer.material.color.a == 1)
				{
					// When returning from a run, this hides the loading text, restarts the menu
					// music, lets mobile devices sleep again, and starts the banner ad.
					if (loopPrevState == PAUSE_STATE
					    || loopPrevState == GAMEOVER_STATE)
					{
						textLoading.gameObject.SetActive(false);
						textLoading.GetComponent<Renderer>().enabled = false;
						AudioManager.PlayMusic(AudioManager.MENU_MUSIC);
						if (devicePlatform == PLATFORM_IOS
						    || devicePlatform == PLATFORM_ANDROID)
						{
							Screen.sleepTimeout = SleepTimeout.SystemSetting;
						}
						if (!adsRemoved)
						{
							StartCoroutine(rl.ShowBannerAd(false,0));
						}
					}
					if (!adsRemoved)
					{
						// ActivateUI and the menu's fade-in transition start while the black
						// overlay still covers the screen. The black then fades away over about
						// one second.
						rl.PreCacheInterstitialAd();
					}
					rl.ActivateUI();
					mainScreenTransitionScript.Init(ScreenTransition.START_FADE_IN
					                                , 4
					                                , 1);
				}
				// The title is held at its default position and rocks about its z axis by up to 2
				// degrees. The period is 2π/3.5, about 1.8 s.
				eGameTitleTransform.localPosition = defaultGameTitlePos;
				eGameTitleTransform.localEulerAngles = new Vector3(0
				                                                   ,0
				                                                   ,Mathf.Sin(Time.time * 3.5f) * 2);
				// The black overlay falls at 1 per second, taking about one second from 1.
				// Starting from 0, the first frame already takes it below 0, so the block below
				// runs at once.
				float fcs = bgBlackRenderer.material.color.a - dt * 1;
				Color vdc;
				vdc = bgBlackRenderer.material.color;
				vdc.a = fcs;
				bgBlackRenderer.material.color = vdc;
				if (bgBlackRenderer.material.color.a <= 0)
				{
					float fct = 0;
					Color vdd;
					vdd = bgBlackRenderer.material.color;
					vdd.a = fct;
					bgBlackRenderer.material.color = vdd;
					// Returns from credits and stage select skipped the alpha-1 block above, so
					// they activate the UI and start the fade-in here. Either way, ActivateUI runs
					// once per arrival.
					if (loopPrevState == CREDITS_STATE
					    || loopPrevState == STAGE_STATE)
					{
						rl.ActivateUI();
						mainScreenTransitionScript.Init(ScreenTransition.START_FADE_IN
						                                , 4
						                                , 1);
					}
					// Each time the menu finishes fading in on Android with network access, the
					// code requests the review prompt, re-caches the more-apps page and checks the
					// social connection. It then swaps the social button texture: the controller
					// texture when signed in and loaded, otherwise the sign-in texture if that is
					// loaded.
					if (devicePlatform == PLATFORM_ANDROID
					    && Application.internetReachability != NetworkReachability.NotReachable)
					{
						EtceteraAndroid.askForReview(2
						                             , 0
						                             , 1
						                             , "Rate Alien Apocalypse"
						                             , "Support this game and rate it on Google Play! Thank You!"
						                             , false);
					}
					// requestMoreApps is cleared on each arrival. A More Games tap sets it again
					// when the page still has to be fetched.
					requestMoreApps = false;
					if (devicePlatform == PLATFORM_ANDROID)
					{
						ChartboostAndroid.cacheMoreApps("Default");
					}
					if (devicePlatform == PLATFORM_ANDROID)
					{
						SocialGaming.CheckConnectionToGooglePlus();
					}
					if (devicePlatform == PLATFORM_ANDROID)
					{
						if (SocialGaming.IsPlayerAuthenticated()
						    && gplayControllerTex != null)
						{
							buttonSocialGamingRenderer.material.mainTexture = gplayControllerTex;
						}
						else if (gplaySignInTex != null)
						{
							buttonSocialGamingRenderer.material.mainTexture = gplaySignInTex;
						}
					}
					loopSubState = UPDATE_STATE;
				}
			}
			else if (loopSubState == UPDATE_STATE)
			{
				// The Start button glows in a loop. In needFxState 0 its alpha falls at 4 per
				// second to 0; in state 1 it rises at 2 per second to 1.5. Starting from 1.5, one
				// cycle is 0.375 s down plus 0.75 s up, about 1.1 s.
				if (needFxState == 0)
				{
					float ftj = buttonStartRenderer.material.color.a - dt * 4;
					Color vdj;
					vdj = buttonStartRenderer.material.color;
					vdj.a = ftj;
					buttonStartRenderer.material.color = vdj;
					if (buttonStartRenderer.material.color.a <= 0)
					{
						float ftk = 0;
						Color vdk;
						vdk = buttonStartRenderer.material.color;
						vdk.a = ftk;
						buttonStartRenderer.material.color = vdk;
						needFxState = 1;
					}
				}
				else if (needFxState == 1)
				{
					float ftl = buttonStartRenderer.material.color.a + dt * 2;
					Color vdl;
					vdl = buttonStartRenderer.material.color;
					vdl.a = ftl;
					buttonStartRenderer.material.color = vdl;
					if (buttonStartRenderer.material.color.a >= 1.5f)
					{
						float ftm = 1.5f;
						Color vdm;
						vdm = buttonStartRenderer.material.color;
						vdm.a = ftm;
						buttonStartRenderer.material.color = vdm;
						needFxState = 0;
					}
				}
				// A random offset of at most 0.0015 units is added to the title's default z and y
				// every frame. The x value stays as ENTER left it.
				tapDolist = UnityEngine.Random.insideUnitCircle * 0.0015f;
				float fvb = defaultGameTitlePos.z + tapDolist.x;
				Vector3 vdn;
				vdn = eGameTitleTransform.localPosition;
				vdn.z = fvb;
				eGameTitleTransform.localPosition = vdn;
				float fvc = defaultGameTitlePos.y + tapDolist.y;
				Vector3 vdo;
				vdo = eGameTitleTransform.localPosition;
				vdo.y = fvc;
				eGameTitleTransform.localPosition = vdo;
				eGameTitleTransform.localEulerAngles = new Vector3(0
				                                                   ,0
				                                                   ,Mathf.Sin(Time.time * 3.5f) * 2);
				// Every menu action requires the screen transition to be idle (state NONE), so
				// taps during a fade are ignored. The else-if order allows only one action per
				// frame.
				if (hitUiStart
				    && mainScreenTransitionScript.state == NONE)
				{
					// Start plays the press animation with mode 1 and forces full alpha so the
					// glow cycle does not leave the button dim. It then fades the screen out; EXIT
					// waits for the button to return to RELEASED.
					buttonStartScript.Init(1);
					float fvd = 1;
					Color vdp;
					vdp = buttonStartRenderer.material.color;
					vdp.a = fvd;
					buttonStartRenderer.material.color = vdp;
					mainScreenTransitionScript.Init(ScreenTransition.START_FADE_OUT
					                                , 2.5f
					                                , 0);
					loopSubState = EXIT_STATE;
					loopNewState = STAGE_STATE;
				}
				else if (hitUiMoreGames
				         && mainScreenTransitionScript.state == NONE)
				{
					// More Games shows the cached page if one exists and re-caches it. Otherwise
					// it starts caching and leaves requestMoreApps true.
					buttonMoreGamesScript.Init(0);
					requestMoreApps = true;
					if (devicePlatform == PLATFORM_ANDROID)
					{
						if (!ChartboostAndroid.hasCachedMoreApps("Default"))
						{
							ChartboostAndroid.cacheMoreApps("Default");
						}
						else
						{
							requestMoreApps = false;
							ChartboostAndroid.showMoreApps("Default");
							ChartboostAndroid.cacheMoreApps("Default");
						}
					}
				}
				else if (hitUiSocialGaming
				         && mainScreenTransitionScript.state == NONE)
				{
					// On Android both leaderboards and achievements are requested; on iOS only
					// leaderboards. On desktop only the button animation plays.
					buttonSocialGamingScript.Init(0);
					if (devicePlatform == PLATFORM_ANDROID)
					{
						SocialGaming.ShowLeaderboards();
						SocialGaming.ShowAchievements();
					}
					else if (devicePlatform == PLATFORM_IOS)
					{
						SocialGaming.ShowLeaderboards();
					}
				}
				else if (hitUiCredits
				         && mainScreenTransitionScript.state == NONE)
				{
					buttonCreditsScript.Init(0);
					mainScreenTransitionScript.Init(ScreenTransition.START_FADE_OUT
					                                , 2.5f
					                                , 0);
					loopSubState = EXIT_STATE;
					loopNewState = CREDITS_STATE;
				}
				else if ((hitUiQuit
				          || Input.GetKeyDown(KeyCode.Escape))
				         && mainScreenTransitionScript.state == NONE)
				{
					// Escape counts as Quit. On Android an interstitial is shown when ads are
					// enabled and the network is reachable; otherwise a quit confirmation alert
					// appears. Only desktop quits directly here.
					buttonQuitScript.Init(0);
					if (devicePlatform == PLATFORM_ANDROID)
					{
						if (!adsRemoved
						    && Application.internetReachability != NetworkReachability.NotReachable)
						{
							AppLift.AppBrain.GetAds().ShowInterstitial(true);
						}
						else
						{
							EtceteraAndroid.showAlert("Quit Game"
							                          ,"Do you really want to quit?"
							                          ,"Quit"
							                          ,"Cancel");
						}
					}
					else if (devicePlatform == PLATFORM_DESKTOP)
					{
						Application.Quit();
					}
				}
			}
			else if (loopSubState == EXIT_STATE)
			{
				// The switch waits until the pressed button's animation is back to RELEASED, so
				// its press effect finishes before the next screen's ENTER.
				if (loopNewState == STAGE_STATE
				    && buttonStartScript.state == ButtonStandardHandler.RELEASED)
				{
					loopMainState = STAGE_STATE;
					loopSubState = ENTER_STATE;
					loopPrevState = MAIN_STATE;
					loopNewState = NONE;
				}
				else if (loopNewState == CREDITS_STATE
				         && buttonCreditsScript.state == ButtonStandardHandler.RELEASED)
				{
					loopMainState = CREDITS_STATE;
					loopSubState = ENTER_STATE;
					loopPrevState = MAIN_STATE;
					loopNewState = NONE;
				}
			}
		}
		else if (loopMainState == CREDITS_STATE)
		{
			if (loopSubState == ENTER_STATE)
			{
				// Credits ENTER lasts a single frame: it activates the UI, starts the fade-in and
				// moves to UPDATE.
				rl.ActivateUI();
				creditsScreenTransitionScript.Init(ScreenTransition.START_FADE_IN
				                                   , 4
				                                   , 1);
				loopSubState = UPDATE_STATE;
			}
			else if (loopSubState == UPDATE_STATE)
			{
				// The thank-you text wobbles by up to 0.002 units around defaultText01Pos, but
				// only after the fade-in has finished.
				if (creditsScreenTransitionScript.state == NONE)
				{
					tapDolist = UnityEngine.Random.insideUnitCircle * 0.002f;
					float fvj = defaultText01Pos.z + tapDolist.x;
					Vector3 vdq;
					vdq = textSpecialThanks.transform.localPosition;
					vdq.z = fvj;
					textSpecialThanks.transform.localPosition = vdq;
					float fvk = defaultText01Pos.y + tapDolist.y;
					Vector3 vdr;
					vdr = textSpecialThanks.transform.localPosition;
					vdr.y = fvk;
					textSpecialThanks.transform.localPosition = vdr;
				}
				// Back or Escape leaves only when the transition is idle. The target is
				// MAIN_STATE, and EXIT waits for Back01's animation to end.
				if ((hitUiBack
				     || Input.GetKeyDown(KeyCode.Escape))
				    && creditsScreenTransitionScript.state == ScreenTransition.NONE)
				{
					buttonBack01Script.Init(0);
					creditsScreenTransitionScript.Init(ScreenTransition.START_FADE_OUT
					                                   , 2.5f
					                                   , 0);
					loopSubState = EXIT_STATE;
					loopNewState = MAIN_STATE;
				}
				else if (hitUiHowToOn
				         && creditsScreenTransitionScript.state == ScreenTransition.NONE)
				{
					buttonHowToOnScript.Init(0);
					// enableHowToPlay flips between 1 and 0, and the off overlay is shown while it
					// is 0. Turning it off sets every entry of howToTextsNeededList to 2; turning
					// it on sets every entry to 0. Each entry is saved under a key built from its
					// index, such as "howTo0-show" for index 0, so the choice survives restarts.
					if (enableHowToPlay == 1)
					{
						enableHowToPlay = 0;
						buttonHowToOffRenderer.gameObject.SetActive(true);
						int i1 = 0;
						int[] arr2 = howToTextsNeededList;
						int len2 = arr2.Length;
						for(;i1 < len2;i1++)
						{
							howToTextsNeededList[i1] = 2;
							PlayerPrefs.SetInt("howTo" + i1 + "-show", howToTextsNeededList[i1]);
						}
					}
					else
					{
						enableHowToPlay = 1;
						buttonHowToOffRenderer.gameObject.SetActive(false);
						int i2 = 0;
						int[] arr3 = howToTextsNeededList;
						int len3 = arr3.Length;
						for(;i2 < len3;i2++)
						{
							howToTextsNeededList[i2] = 0;
							PlayerPrefs.SetInt("howTo" + i2 + "-show", howToTextsNeededList[i2]);
						}
					}
					PlayerPrefs.SetInt("howToOn", enableHowToPlay);
				}
				else if (hitUiMusicOn
				         && creditsScreenTransitionScript.state == ScreenTransition.NONE)
				{
					buttonMusicOnScript.Init(0);
					// The music toggle stops the music and shows the off overlay when switching to
					// 0, or restarts the menu music when switching to 1. The result is saved as
					// musicOn.
					if (enableMusic == 1)
					{
						enableMusic = 0;
						buttonMusicOffRenderer.gameObject.SetActive(true);
						AudioManager.StopMusic();
					}
					else
					{
						enableMusic = 1;
						buttonMusicOffRenderer.gameObject.SetActive(false);
						AudioManager.PlayMusic(AudioManager.MENU_MUSIC);
					}
					PlayerPrefs.SetInt("musicOn", enableMusic);
				}
				else if (hitUiSoundOn
				         && creditsScreenTransitionScript.state == ScreenTransition.NONE)
				{
					buttonSoundOnScript.Init(0);
					// The sound toggle changes only enableSound, its off overlay and the saved
					// soundOn value; no audio call is made here.
					if (enableSound == 1)
					{
						enableSound = 0;
						buttonSoundOffRenderer.gameObject.SetActive(true);
					}
					else
					{
						enableSound = 1;
						buttonSoundOffRenderer.gameObject.SetActive(false);
					}
					PlayerPrefs.SetInt("soundOn", enableSound);
				}
				else if (hitUiClearData
				         && creditsScreenTransitionScript.state == ScreenTransition.NONE)
				{
					buttonClearDataScript.Init(0);
					// On Android, Clear Data asks for confirmation through an alert. Desktop
					// clears at once. Other platforms only play the button animation.
					if (devicePlatform == PLATFORM_ANDROID)
					{
						EtceteraAndroid.showAlert("Clear Data"
						                          ,"Do you really want to clear all the game's data?"
						                          ,"Clear"
						                          ,"No");
					}
					else if (devicePlatform == PLATFORM_DESKTOP)
					{
						rl.ClearUserData();
					}
				}
			}
			else if (loopSubState == EXIT_STATE)
			{
				// Back01 is the only way out of credits, so EXIT waits only for that button to be
				// RELEASED.
				if (buttonBack01Script.state == ButtonStandardHandler.RELEASED)
				{
					loopMainState = MAIN_STATE;
					loopSubState = ENTER_STATE;
					loopPrevState = CREDITS_STATE;
					loopNewState = NONE;
				}
			}
		}
		else if (loopMainState == STAGE_STATE)
		{
			if (loopSubState == ENTER_STATE)
			{
				// Stage select ENTER syncs cloud data, refreshes the stage UI and fades in. When
				// ads are enabled and no rewarded video is cached, it also starts caching one.
				rl.ActivateUI();
				rl.SyncCloudData();
				rl.UpdateStagesUI();
				stagesScreenTransitionScript.Init(ScreenTransition.START_FADE_IN
				                                  , 4
				                                  , 1);
				if (!adsRemoved
				    && !ChartboostAndroid.hasCachedRewardedVideo("Default"))
				{
					ChartboostAndroid.cacheRewardedVideo("Default");
				}
				loopSubState = UPDATE_STATE;
			}
			else if (loopSubState == UPDATE_STATE)
			{
				// angleRot1 is shared with the item shop and keeps growing. The Remove Ads
				// button's x and y scale swing by up to 0.3 × BALOON_BTN_MAX_SCALE around its
				// default, with a period of 2π/6, about 1.05 s.
				angleRot1 += dt;
				float fvl = Mathf.Sin(angleRot1 * 6) * (BALOON_BTN_MAX_SCALE * 0.3f);
				buttonRemoveAdsTransform.localScale = defaultRemoveAdsButtonScale + new Vector3(fvl
				                                                                                ,fvl
				                                                                                ,0);
				// UpdateCoinsEarned runs every frame on the stage select, item shop and coin shop
				// screens.
				rl.UpdateCoinsEarned();
				if ((hitUiBack
				     || Input.GetKeyDown(KeyCode.Escape))
				    && stagesScreenTransitionScript.state == ScreenTransition.NONE)
				{
					buttonBack02Script.Init(0);
					stagesScreenTransitionScript.Init(ScreenTransition.START_FADE_OUT
					                                  , 2.5f
					                                  , 0);
					loopSubState = EXIT_STATE;
					loopNewState = MAIN_STATE;
				}
				else if (hitUiRemoveAds
				         && stagesScreenTransitionScript.state == ScreenTransition.NONE)
				{
					// Once ads are removed this button does nothing, not even its animation. On
					// Android, an alert offers removal once availableCoins reaches REMOVE_ADS_COST
					// and otherwise states the cost. Desktop unlocks at once when the player can
					// afford it.
					if (!adsRemoved)
					{
						buttonRemoveAdsScript.Init(0);
						if (devicePlatform == PLATFORM_ANDROID)
						{
							if (availableCoins >= REMOVE_ADS_COST)
							{
								EtceteraAndroid.showAlert("Remove All Ads!"
								                          ,"You can now remove all Ads from the game!"
								                          ,"Remove Now!"
								                          ,"Cancel");
							}
							else
							{
								EtceteraAndroid.showAlert("Remove All Ads?", "Earn " + REMOVE_ADS_COST + " coins to remove all Ads from the game.", "Ok");
							}
						}
						else if (devicePlatform == PLATFORM_DESKTOP)
						{
							if (availableCoins >= REMOVE_ADS_COST)
							{
								UnlockItem(REMOVE_ADS_REQUEST, true);
							}
						}
					}
				}
				else if (hitUiRunBeginner
				         && stagesScreenTransitionScript.state == ScreenTransition.NONE)
				{
					// Running a stage sets the static StageHandler.stageMode and goes straight to
					// EXIT without a screen transition; EXIT performs the black fade itself.
					buttonRunBeginnerScript.Init(0);
					StageHandler.stageMode = StageHandler.BEGINNER_MODE;
					loopSubState = EXIT_STATE;
					loopNewState = PLAY_STATE;
				}
				else if (hitUiRunAdvanced
				         && stagesScreenTransitionScript.state == ScreenTransition.NONE)
				{
					buttonRunAdvancedScript.Init(0);
					// Advanced mode needs the first three core achievement values to add up to 3.
					// Otherwise Android shows an alert and the state stays as it is.
					if (destroyCore01Ach + destroyCore02Ach + destroyCore03Ach == 3)
					{
						StageHandler.stageMode = StageHandler.ADVANCED_MODE;
						loopSubState = EXIT_STATE;
						loopNewState = PLAY_STATE;
					}
					else
					{
						if (devicePlatform == PLATFORM_ANDROID)
						{
							EtceteraAndroid.showAlert("Advanced Mode"
							                          ,"Complete at least 3 missions in Beginner Mode to unlock!"
							                          ,"Ok");
						}
					}
				}
				else if (hitUiShop
				         && stagesScreenTransitionScript.state == ScreenTransition.NONE)
				{
					buttonShopScript.Init(0);
					stagesScreenTransitionScript.Init(ScreenTransition.START_FADE_OUT
					                                  , 2.5f
					                                  , 0);
					loopSubState = EXIT_STATE;
					loopNewState = SHOP_ITEMS_STATE;
				}
				else if (hitUiFreeCoins
				         && stagesScreenTransitionScript.state == ScreenTransition.NONE)
				{
					buttonFreeCoinsScript.Init(0);
					// Free Coins shows a cached rewarded video and clears requestVideo. If no
					// video is cached, it starts caching and sets requestVideo to record the
					// request.
					if (ChartboostAndroid.hasCachedRewardedVideo("Default"))
					{
						ChartboostAndroid.showRewardedVideo("Default");
						requestVideo = false;
					}
					else
					{
						ChartboostAndroid.cacheRewardedVideo("Default");
						requestVideo = true;
					}
				}
			}
			else if (loopSubState == EXIT_STATE)
			{
				// Each EXIT target is paired with the button that chose it, and the switch waits
				// for that button's animation to end.
				if (loopNewState == MAIN_STATE
				    && buttonBack02Script.state == ButtonStandardHandler.RELEASED)
				{
					loopMainState = MAIN_STATE;
					loopSubState = ENTER_STATE;
					loopPrevState = STAGE_STATE;
					loopNewState = NONE;
				}
				else if (loopNewState == SHOP_ITEMS_STATE
				         && buttonShopScript.state == ButtonStandardHandler.RELEASED)
				{
					loopMainState = SHOP_ITEMS_STATE;
					loopSubState = ENTER_STATE;
					loopPrevState = STAGE_STATE;
					loopNewState = NONE;
				}
				else if (loopNewState == PLAY_STATE
				         && buttonRunBeginnerScript.state == ButtonStandardHandler.RELEASED
				         && buttonRunAdvancedScript.state == ButtonStandardHandler.RELEASED)
				{
					// An alpha of exactly 0 marks the first frame of this fade, because the main
					// menu's ENTER left it at 0. That frame stops the music, shows the loading
					// text, hides the coin display and starts a banner ad.
					if (bgBlackRenderer.material.color.a == 0)
					{
						AudioManager.StopMusic();
						textLoading.gameObject.SetActive(true);
						textLoading.GetComponent<Renderer>().enabled = true;
						eCoin01Renderer.gameObject.SetActive(false);
						textCoinsAvailable01.gameObject.SetActive(false);
						if (!adsRemoved)
						{
							StartCoroutine(rl.ShowBannerAd(true,0));
						}
					}
					// The black overlay rises at 1 per second, about one second from 0 to 1. At
					// full black an interstitial is shown, and the alpha is pinned at 1 so the
					// in-game fade-in starts from fully black.
					float fvm = bgBlackRenderer.material.color.a + dt * 1;
					Color vel;
					vel = bgBlackRenderer.material.color;
					vel.a = fvm;
					bgBlackRenderer.material.color = vel;
					if (bgBlackRenderer.material.color.a >= 1)
					{
						if (!adsRemoved)
						{
							rl.ShowAnInterstitialAd();
						}
						if (devicePlatform == PLATFORM_ANDROID)
						{
							SocialGaming.CheckConnectionToGooglePlus();
						}
						float fvn = 1;
						Color vem;
						vem = bgBlackRenderer.material.color;
						vem.a = fvn;
						bgBlackRenderer.material.color = vem;
						// The order matters: menu assets are unloaded and CleanUp runs before the
						// in-game assets load, all while the screen is fully black.
						rl.UnloadMenuAssets();
						CleanUp();
						rl.LoadInGameAssets();
						loopMainState = PLAY_STATE;
						loopSubState = ENTER_STATE;
						loopPrevState = STAGE_STATE;
						loopNewState = NONE;
					}
				}
			}
		}
		else if (loopMainState == SHOP_ITEMS_STATE)
		{
			if (loopSubState == ENTER_STATE)
			{
				// The item shop's ENTER runs for one frame: it syncs cloud data, refreshes the
				// shop UI and starts the fade-in.
				rl.ActivateUI();
				rl.SyncCloudData();
				rl.UpdateShopUI();
				shopItemsScreenTransitionScript.Init(ScreenTransition.START_FADE_IN
				                                     , 4
				                                     , 1);
				loopSubState = UPDATE_STATE;
			}
			else if (loopSubState == UPDATE_STATE)
			{
				// The Buy Coins button pulses like the Remove Ads button but with an amplitude of
				// 0.25 × BALOON_BTN_MAX_SCALE. The period is the same 1.05 s, continuing from the
				// current value of angleRot1.
				angleRot1 += dt;
				float fvo = Mathf.Sin(angleRot1 * 6) * (BALOON_BTN_MAX_SCALE * 0.25f);
				buttonBuyCoinsTransform.localScale = defaultBuyCoinsButtonScale + new Vector3(fvo
				                                                                              ,fvo
				                                                                              ,0);
				rl.UpdateCoinsEarned();
				if ((hitUiBack
				     || Input.GetKeyDown(KeyCode.Escape))
				    && shopItemsScreenTransitionScript.state == ScreenTransition.NONE)
				{
					buttonBack03Script.Init(0);
					shopItemsScreenTransitionScript.Init(ScreenTransition.START_FADE_OUT
					                                     , 2.5f
					                                     , 0);
					loopSubState = EXIT_STATE;
					loopNewState = STAGE_STATE;
				}
				else if (hitUiItemPurchase01
				         && shopItemsScreenTransitionScript.state == ScreenTransition.NONE)
				{
					// Every upgrade item follows one pattern. It reacts only below MAX_POW_LEVEL,
					// and its price is the item's cost constant times its current level, so at
					// level 3 the price is three times the constant. Every platform calls
					// UnlockItem with the same request when the price is met. When it is not, only
					// Android shows an alert quoting the price.
					if (coinsLevel < MAX_POW_LEVEL)
					{
						buttonItemPurchase01Script.Init(0);
						if (availableCoins >= COINS_LVL_UP_COST * coinsLevel)
						{
							if (devicePlatform == PLATFORM_ANDROID)
							{
								UnlockItem(COINS_LVL_UP_REQUEST, true);
							}
							else if (devicePlatform == PLATFORM_IOS)
							{
								UnlockItem(COINS_LVL_UP_REQUEST, true);
							}
							else if (devicePlatform == PLATFORM_DESKTOP)
							{
								UnlockItem(COINS_LVL_UP_REQUEST, true);
							}
						}
						else
						{
							if (devicePlatform == PLATFORM_ANDROID)
							{
								EtceteraAndroid.showAlert("Need more Coins?", "Earn " + (COINS_LVL_UP_COST * coinsLevel) + " coins to upgrade.", "Ok", "Get Coins!");
							}
						}
					}
				}
				else if (hitUiItemPurchase02
				         && shopItemsScreenTransitionScript.state == ScreenTransition.NONE)
				{
					if (starsFrequencyLevel < MAX_POW_LEVEL)
					{
						buttonItemPurchase02Script.Init(0);
						if (availableCoins >= STARS_FREQ_UP_COST * starsFrequencyLevel)
						{
							if (devicePlatform == PLATFORM_ANDROID)
							{
								UnlockItem(STARS_FREQ_UP_REQUEST, true);
							}
							else if (devicePlatform == PLATFORM_IOS)
							{
								UnlockItem(STARS_FREQ_UP_REQUEST, true);
							}
							else if (devicePlatform == PLATFORM_DESKTOP)
							{
								UnlockItem(STARS_FREQ_UP_REQUEST, true);
							}
						}
						else
						{
							if (devicePlatform == PLATFORM_ANDROID)
							{
								EtceteraAndroid.showAlert("Need more Coins?", "Earn " + (STARS_FREQ_UP_COST * starsFrequencyLevel) + " coins to upgrade.", "Ok", "Get Coins!");
							}
						}
					}
				}
				else if (hitUiItemPurchase03
				         && shopItemsScreenTransitionScript.state == ScreenTransition.NONE)
				{
					if (magnetDurationLevel < MAX_POW_LEVEL)
					{
						buttonItemPurchase03Script.Init(0);
						if (availableCoins >= MAGNET_DURATION_UP_COST * magnetDurationLevel)
						{
							if (devicePlatform == PLATFORM_ANDROID)
							{
								UnlockItem(MAGNET_DURATION_UP_REQUEST, true);
							}
							else if (devicePlatform == PLATFORM_IOS)
							{
								UnlockItem(MAGNET_DURATION_UP_REQUEST, true);
							}
							else if (devicePlatform == PLATFORM_DESKTOP)
							{
								UnlockItem(MAGNET_DURATION_UP_REQUEST, true);
							}
						}
						else
						{
							if (devicePlatform == PLATFORM_ANDROID)
							{
								EtceteraAndroid.showAlert("Need more Coins?", "Earn " + (MAGNET_DURATION_UP_COST * magnetDurationLevel) + " coins to upgrade.", "Ok", "Get Coins!");
							}
						}
					}
				}
				else if (hitUiItemPurchase04
				         && shopItemsScreenTransitionScript.state == ScreenTransition.NONE)
				{
					if (invincibilityDurationLevel < MAX_POW_LEVEL)
					{
						buttonItemPurchase04Script.Init(0);
						if (availableCoins >= INVINCIBILITY_DURATION_UP_COST * invincibilityDurationLevel)
						{
							if (devicePlatform == PLATFORM_ANDROID)
							{
								UnlockItem(INVINCIBILITY_DURATION_UP_REQUEST, true);
							}
							else if (devicePlatform == PLATFORM_IOS)
							{
								UnlockItem(INVINCIBILITY_DURATION_UP_REQUEST, true);
							}
							else if (devicePlatform == PLATFORM_DESKTOP)
							{
								UnlockItem(INVINCIBILITY_DURATION_UP_REQUEST, true);
							}
						}
						else
						{
							if (devicePlatform == PLATFORM_ANDROID)
							{
								EtceteraAndroid.showAlert("Need more Coins?", "Earn " + (INVINCIBILITY_DURATION_UP_COST * invincibilityDurationLevel) + " coins to upgrade.", "Ok", "Get Coins!");
							}
						}
					}
				}
				else if (hitUiItemPurchase05
				         && shopItemsScreenTransitionScript.state == ScreenTransition.NONE)
				{
					// Lives and megabombs have a flat price and a cap. Each item reacts only while
					// its count is below 9.
					if (lifeCount < 9)
					{
						buttonItemPurchase05Script.Init(0);
						if (availableCoins >= LIFE_UP_COST)
						{
							if (devicePlatform == PLATFORM_ANDROID)
							{
								UnlockItem(LIFE_UP_REQUEST, true);
							}
							else if (devicePlatform == PLATFORM_IOS)
							{
								UnlockItem(LIFE_UP_REQUEST, true);
							}
							else if (devicePlatform == PLATFORM_DESKTOP)
							{
								UnlockItem(LIFE_UP_REQUEST, true);
							}
						}
						else
						{
							if (devicePlatform == PLATFORM_ANDROID)
							{
								EtceteraAndroid.showAlert("Need more Coins?", "Earn " + LIFE_UP_COST + " coins to upgrade.", "Ok", "Get Coins!");
							}
						}
					}
				}
				else if (hitUiItemPurchase06
				         && shopItemsScreenTransitionScript.state == ScreenTransition.NONE)
				{
					if (megabombCount < 9)
					{
						buttonItemPurchase06Script.Init(0);
						if (availableCoins >= MEGABOMB_UP_COST)
						{
							if (devicePlatform == PLATFORM_ANDROID)
							{
								UnlockItem(MEGABOMB_UP_REQUEST, true);
							}
							else if (devicePlatform == PLATFORM_IOS)
							{
								UnlockItem(MEGABOMB_UP_REQUEST, true);
							}
							else if (devicePlatform == PLATFORM_DESKTOP)
							{
								UnlockItem(MEGABOMB_UP_REQUEST, true);
							}
						}
						else
						{
							if (devicePlatform == PLATFORM_ANDROID)
							{
								EtceteraAndroid.showAlert("Need more Coins?", "Earn " + MEGABOMB_UP_COST + " coins to upgrade.", "Ok", "Get Coins!");
							}
						}
					}
				}
				else if (hitUiItemPurchase07
				         && shopItemsScreenTransitionScript.state == ScreenTransition.NONE)
				{
					if (wpnGunLevel < MAX_POW_LEVEL)
					{
						buttonItemPurchase07Script.Init(0);
						if (availableCoins >= WPN_GUN_UP_COST * wpnGunLevel)
						{
							if (devicePlatform == PLATFORM_ANDROID)
							{
								UnlockItem(WPN_GUN_UP_REQUEST, true);
							}
							else if (devicePlatform == PLATFORM_IOS)
							{
								UnlockItem(WPN_GUN_UP_REQUEST, true);
							}
							else if (devicePlatform == PLATFORM_DESKTOP)
							{
								UnlockItem(WPN_GUN_UP_REQUEST, true);
							}
						}
						else
						{
							if (devicePlatform == PLATFORM_ANDROID)
							{
								EtceteraAndroid.showAlert("Need more Coins?", "Earn " + (WPN_GUN_UP_COST * wpnGunLevel) + " coins to upgrade.", "Ok", "Get Coins!");
							}
						}
					}
				}
				else if (hitUiItemPurchase08
				         && shopItemsScreenTransitionScript.state == ScreenTransition.NONE)
				{
					if (wpnMachineGunLevel < MAX_POW_LEVEL)
					{
						buttonItemPurchase08Script.Init(0);
						if (availableCoins >= WPN_MACHINEGUN_UP_COST * wpnMachineGunLevel)
						{
							if (devicePlatform == PLATFORM_ANDROID)
							{
								UnlockItem(WPN_MACHINEGUN_UP_REQUEST, true);
							}
							else if (devicePlatform == PLATFORM_IOS)
							{
								UnlockItem(WPN_MACHINEGUN_UP_REQUEST, true);
							}
							else if (devicePlatform == PLATFORM_DESKTOP)
							{
								UnlockItem(WPN_MACHINEGUN_UP_REQUEST, true);
							}
						}
						else
						{
							if (devicePlatform == PLATFORM_ANDROID)
							{
								EtceteraAndroid.showAlert("Need more Coins?", "Earn " + (WPN_MACHINEGUN_UP_COST * wpnMachineGunLevel) + " coins to upgrade.", "Ok", "Get Coins!");
							}
						}
					}
				}
				else if (hitUiItemPurchase09
				         && shopItemsScreenTransitionScript.state == ScreenTransition.NONE)
				{
					if (wpnPlasmaGunLevel < MAX_POW_LEVEL)
					{
						buttonItemPurchase09Script.Init(0);
						if (availableCoins >= WPN_PLASMAGUN_UP_COST * wpnPlasmaGunLevel)
						{
							if (devicePlatform == PLATFORM_ANDROID)
							{
								UnlockItem(WPN_PLASMAGUN_UP_REQUEST, true);
							}
							else if (devicePlatform == PLATFORM_IOS)
							{
								UnlockItem(WPN_PLASMAGUN_UP_REQUEST, true);
							}
							else if (devicePlatform == PLATFORM_DESKTOP)
							{
								UnlockItem(WPN_PLASMAGUN_UP_REQUEST, true);
							}
						}
						else
						{
							if (devicePlatform == PLATFORM_ANDROID)
							{
								EtceteraAndroid.showAlert("Need more Coins?", "Earn " + (WPN_PLASMAGUN_UP_COST * wpnPlasmaGunLevel) + " coins to upgrade.", "Ok", "Get Coins!");
							}
						}
					}
				}
				else if (hitUiItemPurchase10
				         && shopItemsScreenTransitionScript.state == ScreenTransition.NONE)
				{
					if (wpnBazookaLevel < MAX_POW_LEVEL)
					{
						buttonItemPurchase10Script.Init(0);
						if (availableCoins >= WPN_BAZOOKA_UP_COST * wpnBazookaLevel)
						{
							if (devicePlatform == PLATFORM_ANDROID)
							{
								UnlockItem(WPN_BAZOOKA_UP_REQUEST, true);
							}
							else if (devicePlatform == PLATFORM_IOS)
							{
								UnlockItem(WPN_BAZOOKA_UP_REQUEST, true);
							}
							else if (devicePlatform == PLATFORM_DESKTOP)
							{
								UnlockItem(WPN_BAZOOKA_UP_REQUEST, true);
							}
						}
						else
						{
							if (devicePlatform == PLATFORM_ANDROID)
							{
								EtceteraAndroid.showAlert("Need more Coins?", "Earn " + (WPN_BAZOOKA_UP_COST * wpnBazookaLevel) + " coins to upgrade.", "Ok", "Get Coins!");
							}
						}
					}
				}
				else if (hitUiItemPurchase11
				         && shopItemsScreenTransitionScript.state == ScreenTransition.NONE)
				{
					if (wpnFlameThrowerLevel < MAX_POW_LEVEL)
					{
						buttonItemPurchase11Script.Init(0);
						if (availableCoins >= WPN_FLAMETHROWER_UP_COST * wpnFlameThrowerLevel)
						{
							if (devicePlatform == PLATFORM_ANDROID)
							{
								UnlockItem(WPN_FLAMETHROWER_UP_REQUEST, true);
							}
							else if (devicePlatform == PLATFORM_IOS)
							{
								UnlockItem(WPN_FLAMETHROWER_UP_REQUEST, true);
							}
							else if (devicePlatform == PLATFORM_DESKTOP)
							{
								UnlockItem(WPN_FLAMETHROWER_UP_REQUEST, true);
							}
						}
						else
						{
							if (devicePlatform == PLATFORM_ANDROID)
							{
								EtceteraAndroid.showAlert("Need more Coins?", "Earn " + (WPN_FLAMETHROWER_UP_COST * wpnFlameThrowerLevel) + " coins to upgrade.", "Ok", "Get Coins!");
							}
						}
					}
				}
				else if (hitUiBuyCoins
				         && shopItemsScreenTransitionScript.state == ScreenTransition.NONE)
				{
					// Buy Coins fades this screen out and targets the coin shop.
					buttonBuyCoinsScript.Init(0);
					shopItemsScreenTransitionScript.Init(ScreenTransition.START_FADE_OUT
					                                     , 2.5f
					                                     , 0);
					loopSubState = EXIT_STATE;
					loopNewState = SHOP_COINS_STATE;
				}
				else if (hitUiShopExtender
				         && shopItemsScreenTransitionScript.state == ScreenTransition.NONE)
				{
					buttonShopExtenderScript.Init(0);
					// The shop extender switches between two pages. One shows items 1 to 6, turns
					// the arrow 180 degrees and shows the extra text. The other shows items 7 to
					// 11, sets the arrow to 0 and hides the text. Whether item 1 is visible tells
					// which page is currently showing.
					if (buttonItemPurchase01Renderer.gameObject.activeSelf)
					{
						buttonShopExtenderScript.transform.localEulerAngles = new Vector3(0
						                                                                  ,0
						                                                                  ,0);
						shopExtenderExtraText.SetActive(false);
						buttonItemPurchase01Renderer.gameObject.SetActive(false);
						buttonItemPurchase02Renderer.gameObject.SetActive(false);
						buttonItemPurchase03Renderer.gameObject.SetActive(false);
						buttonItemPurchase04Renderer.gameObject.SetActive(false);
						buttonItemPurchase05Renderer.gameObject.SetActive(false);
						buttonItemPurchase06Renderer.gameObject.SetActive(false);
						buttonItemPurchase07Renderer.gameObject.SetActive(true);
						buttonItemPurchase08Renderer.gameObject.SetActive(true);
						buttonItemPurchase09Renderer.gameObject.SetActive(true);
						buttonItemPurchase10Renderer.gameObject.SetActive(true);
						buttonItemPurchase11Renderer.gameObject.SetActive(true);
					}
					else
					{
						buttonShopExtenderScript.transform.localEulerAngles = new Vector3(0
						                                                                  ,0
						                                                                  ,180);
						shopExtenderExtraText.SetActive(true);
						buttonItemPurchase01Renderer.gameObject.SetActive(true);
						buttonItemPurchase02Renderer.gameObject.SetActive(true);
						buttonItemPurchase03Renderer.gameObject.SetActive(true);
						buttonItemPurchase04Renderer.gameObject.SetActive(true);
						buttonItemPurchase05Renderer.gameObject.SetActive(true);
						buttonItemPurchase06Renderer.gameObject.SetActive(true);
						buttonItemPurchase07Renderer.gameObject.SetActive(false);
						buttonItemPurchase08Renderer.gameObject.SetActive(false);
						buttonItemPurchase09Renderer.gameObject.SetActive(false);
						buttonItemPurchase10Renderer.gameObject.SetActive(false);
						buttonItemPurchase11Renderer.gameObject.SetActive(false);
					}
				}
			}
			else if (loopSubState == EXIT_STATE)
			{
				// Leaving the item shop for either target resets the arrow and the extra text to
				// the first-page look. Item visibility is not changed here.
				if (loopNewState == STAGE_STATE
				    && buttonBack03Script.state == ButtonStandardHandler.RELEASED)
				{
					buttonShopExtenderScript.transform.localEulerAngles = new Vector3(0
					                                                                  ,0
					                                                                  ,180);
					shopExtenderExtraText.SetActive(true);
					loopMainState = STAGE_STATE;
					loopSubState = ENTER_STATE;
					loopPrevState = SHOP_ITEMS_STATE;
					loopNewState = NONE;
				}
				else if (loopNewState == SHOP_COINS_STATE
				         && buttonBuyCoinsScript.state == ButtonStandardHandler.RELEASED)
				{
					buttonShopExtenderScript.transform.localEulerAngles = new Vector3(0
					                                                                  ,0
					                                                                  ,180);
					shopExtenderExtraText.SetActive(true);
					loopMainState = SHOP_COINS_STATE;
					loopSubState = ENTER_STATE;
					loopPrevState = SHOP_ITEMS_STATE;
					loopNewState = NONE;
				}
			}
		}
		else if (loopMainState == SHOP_COINS_STATE)
		{
			if (loopSubState == ENTER_STATE)
			{
				// The coin shop's ENTER activates the UI, syncs cloud data and fades in, all in
				// one frame.
				rl.ActivateUI();
				rl.SyncCloudData();
				shopCoinsScreenTransitionScript.Init(ScreenTransition.START_FADE_IN
				                                     , 4
				                                     , 1);
				loopSubState = UPDATE_STATE;
			}
			else if (loopSubState == UPDATE_STATE)
			{
				rl.UpdateCoinsEarned();
				if ((hitUiBack
				     || Input.GetKeyDown(KeyCode.Escape))
				    && shopCoinsScreenTransitionScript.state == ScreenTransition.NONE)
				{
					buttonBack04Script.Init(0);
					shopCoinsScreenTransitionScript.Init(ScreenTransition.START_FADE_OUT
					                                     , 2.5f
					                                     , 0);
					loopSubState = EXIT_STATE;
					loopNewState = SHOP_ITEMS_STATE;
				}
				else if (hitUiCoinsPurchase01
				         && shopCoinsScreenTransitionScript.state == ScreenTransition.NONE)
				{
					buttonCoinsPurchase01Script.Init(0);
					// On Android, each pack is bought through Google Play billing with its product
					// id when in-app billing is supported; otherwise an alert explains that
					// billing is unavailable. Desktop adds the coins directly: 5000, 15000, 40000,
					// 100000 and 250000 for packs 1 to 5. Other platforms only play the button
					// animation.
					if (devicePlatform == PLATFORM_ANDROID)
					{
						if (isInAppBillingSupported)
						{
							GoogleIAB.purchaseProduct("aapocalypse_buy.coins.01");
						}
						else
						{
							EtceteraAndroid.showAlert("Service Unavailable",
								"In App Billing is not available on this Android device. Update your device or the Google Play App.",
								"Ok");
						}
					}
					else if (devicePlatform == PLATFORM_DESKTOP)
					{
						availableCoins += 5000;
					}
				}
				else if (hitUiCoinsPurchase02
				         && shopCoinsScreenTransitionScript.state == ScreenTransition.NONE)
				{
					buttonCoinsPurchase02Script.Init(0);
					if (devicePlatform == PLATFORM_ANDROID)
					{
						if (isInAppBillingSupported)
						{
							GoogleIAB.purchaseProduct("aapocalypse_buy.coins.02");
						}
						else
						{
							EtceteraAndroid.showAlert("Service Unavailable",
								"In App Billing is not available on this Android device. Update your device or the Google Play App.",
								"Ok");
						}
					}
					else if (devicePlatform == PLATFORM_DESKTOP)
					{
						availableCoins += 15000;
					}
				}
				else if (hitUiCoinsPurchase03
				         && shopCoinsScreenTransitionScript.state == ScreenTransition.NONE)
				{
					buttonCoinsPurchase03Script.Init(0);
					if (devicePlatform == PLATFORM_ANDROID)
					{
						if (isInAppBillingSupported)
						{
							GoogleIAB.purchaseProduct("aapocalypse_buy.coins.03");
						}
						else
						{
							EtceteraAndroid.showAlert("Service Unavailable",
								"In App Billing is not available on this Android device. Update your device or the Google Play App.",
								"Ok");
						}
					}
					else if (devicePlatform == PLATFORM_DESKTOP)
					{
						availableCoins += 40000;
					}
				}
				else if (hitUiCoinsPurchase04
				         && shopCoinsScreenTransitionScript.state == ScreenTransition.NONE)
				{
					buttonCoinsPurchase04Script.Init(0);
					if (devicePlatform == PLATFORM_ANDROID)
					{
						if (isInAppBillingSupported)
						{
							GoogleIAB.purchaseProduct("aapocalypse_buy.coins.04");
						}
						else
						{
							EtceteraAndroid.showAlert("Service Unavailable",
								"In App Billing is not available on this Android device. Update your device or the Google Play App.",
								"Ok");
						}
					}
					else if (devicePlatform == PLATFORM_DESKTOP)
					{
						availableCoins += 100000;
					}
				}
				else if (hitUiCoinsPurchase05
				         && shopCoinsScreenTransitionScript.state == ScreenTransition.NONE)
				{
					buttonCoinsPurchase05Script.Init(0);
					if (devicePlatform == PLATFORM_ANDROID)
					{
						if (isInAppBillingSupported)
						{
							GoogleIAB.purchaseProduct("aapocalypse_buy.coins.05");
						}
						else
						{
							EtceteraAndroid.showAlert("Service Unavailable",
								"In App Billing is not available on this Android device. Update your device or the Google Play App.",
								"Ok");
						}
					}
					else if (devicePlatform == PLATFORM_DESKTOP)
					{
						availableCoins += 250000;
					}
				}
			}
			else if (loopSubState == EXIT_STATE
			         && loopNewState == SHOP_ITEMS_STATE
			         && buttonBack04Script.state == ButtonStandardHandler.RELEASED)
			{
				// The coin shop has a single EXIT target, so the sub-state, the target and the
				// Back04 state are all tested in one condition.
				loopMainState = SHOP_ITEMS_STATE;
				loopSubState = ENTER_STATE;
				loopPrevState = SHOP_COINS_STATE;
				loopNewState = NONE;
			}
		}
		else if (loopMainState == PLAY_STATE)
		{
			if (loopSubState == ENTER_STATE)
			{
				// A StageHandler.stageState of NONE means a stage must be built, so the HUD
				// counters, power-up flags and timers are reset. UPDATING means a stage is already
				// running and play is returning from pause or game over, so only the HUD is
				// refreshed.
				if (StageHandler.stageState == StageHandler.NONE)
				{
					rl.ActivateUI();
					// stageScript.Init runs as a coroutine, so the stage builds over later frames.
					// The UPDATE block accepts the INITIALIZING and WAITING stage states as well
					// as UPDATING.
					StartCoroutine(stageScript.Init());
					needInGameFadeIn = true;
					textLoading.gameObject.SetActive(false);
					textLoading.GetComponent<Renderer>().enabled = false;
					needLifeUpButton = false;
					needInvincibilityButton = false;
					needMegabombButton = false;
					textPlayScore.text = "" + ScoreHandler.currentScore;
					textLifeUpCount.text = "x" + lifeCount;
					textMegabombCount.text = "x" + megabombCount;
					// timer2 at -1 stops the life-up countdown. timer3 starts at -1 and must pass
					// 7, so the megabomb button can first appear after about 8 s of counted play.
					timer2 = -1;
					timer3 = -1;
					// The mission banner is needed while the nine core achievement values add up
					// to less than 9.
					int cnt1 = destroyCore01Ach + destroyCore02Ach + destroyCore03Ach + destroyCore04Ach + destroyCore05Ach + destroyCore06Ach + destroyCore07Ach + destroyCore08Ach + destroyCore09Ach;
					if (cnt1 < 9)
					{
						needCurrentMissionText = true;
					}
					else
					{
						needCurrentMissionText = false;
					}
					// In-game music starts here only when arriving from stage select.
					if (loopPrevState == STAGE_STATE)
					{
						AudioManager.PlayMusic(AudioManager.INGAME_MUSIC);
					}
					if (devicePlatform == PLATFORM_IOS
					    || devicePlatform == PLATFORM_ANDROID)
					{
						// The screen is kept awake on mobile during play; play's EXIT step
						// restores the system setting.
						Screen.sleepTimeout = SleepTimeout.NeverSleep;
					}
					if (!adsRemoved)
					{
						rl.PreCacheInterstitialAd();
					}
					if (!adsRemoved)
					{
						// ShowBannerAd receives 15 when a new stage starts and 5 when play
						// resumes.
						StartCoroutine(rl.ShowBannerAd(false,15));
					}
					loopSubState = UPDATE_STATE;
				}
				else if (StageHandler.stageState == StageHandler.UPDATING)
				{
					rl.ActivateUI();
					needInGameFadeIn = true;
					textPlayScore.text = "" + ScoreHandler.currentScore;
					textLifeUpCount.text = "x" + lifeCount;
					textMegabombCount.text = "x" + megabombCount;
					// Coming from game over, a new player is spawned into the running stage.
					// Coming from pause, the in-game music starts again.
					if (loopPrevState == GAMEOVER_STATE)
					{
						StartCoroutine(stageScript.CreatePlayer());
					}
					if (loopPrevState == PAUSE_STATE)
					{
						AudioManager.PlayMusic(AudioManager.INGAME_MUSIC);
					}
					if (devicePlatform == PLATFORM_IOS
					    || devicePlatform == PLATFORM_ANDROID)
					{
						Screen.sleepTimeout = SleepTimeout.NeverSleep;
					}
					if (!adsRemoved)
					{
						StartCoroutine(rl.ShowBannerAd(false,5));
					}
					loopSubState = UPDATE_STATE;
				}
			}
			else
			{
				if (loopSubState == UPDATE_STATE)
				{
					// Play logic runs only while the stage is initializing, waiting or updating;
					// any other stage state leaves the HUD untouched.
					if (StageHandler.stageState == StageHandler.INITIALIZING
					    || StageHandler.stageState == StageHandler.WAITING
					    || StageHandler.stageState == StageHandler.UPDATING)
					{
						if (needInGameFadeIn)
						{
							// The in-game fade-in comes first. Black falls at 2 per second, about
							// 0.5 s from 1. When it ends, the overlay is disabled, the ammo text
							// fades in, and lastShootCount is set to -1 so the ammo display
							// refreshes.
							float fwj = bgBlackRenderer.material.color.a - dt * 2;
							Color vet;
							vet = bgBlackRenderer.material.color;
							vet.a = fwj;
							bgBlackRenderer.material.color = vet;
							if (bgBlackRenderer.material.color.a <= 0)
							{
								needInGameFadeIn = false;
								bgBlackRenderer.enabled = false;
								float fwk = 0;
								Color veu;
								veu = bgBlackRenderer.material.color;
								veu.a = fwk;
								bgBlackRenderer.material.color = veu;
								textShootLeftScript.Init(SimpleTextHandler.START_FADE_IN);
								textShootLeft.text = "[ " + PlayerHandler.currentGunShoots + " ]";
								lastShootCount = -1;
							}
						}
						else if (needGameOverState
						         && StageHandler.stageState == StageHandler.UPDATING)
						{
							// needGameOverState is set outside this method and moves play to game
							// over, but only once the stage is UPDATING. A pending pause request
							// is cleared at the same time.
							gameInPause = true;
							if (needGamePauseState)
							{
								needGamePauseState = false;
							}
							loopSubState = EXIT_STATE;
							loopNewState = GAMEOVER_STATE;
						}
						else
						{
							// A pause is triggered by the pause button, Escape, or a pending
							// needGamePauseState, but only while no how-to overlay is active and
							// the player is not dying. If the stage is not yet UPDATING, a pending
							// request is dropped instead.
							if ((needGamePauseState
							     || hitUiPause
							     || Input.GetKeyDown(KeyCode.Escape))
							    && currentHowToPlayState == -1
							    && PlayerHandler.causeOfDeath == PlayerHandler.NONE)
							{
								if (StageHandler.stageState == StageHandler.UPDATING)
								{
									buttonPauseScript.Init(0);
									gameInPause = true;
									if (!needGamePauseState)
									{
										needGamePauseState = true;
									}
									// Music is paused for the pause screen. PLAY ENTER plays the
									// in-game music again when loopPrevState is PAUSE_STATE.
									AudioManager.PauseMusic();
									loopSubState = EXIT_STATE;
									loopNewState = PAUSE_STATE;
								}
								else if (needGamePauseState)
								{
									needGamePauseState = false;
								}
							}
							else
							{
								// currentHowToPlayState is -1 for no overlay, 0 while the overlay
								// shows, and 1 once Resume has been tapped. In state 1 the code
								// waits for Resume02's animation to end and then calls
								// howToManagerScript.Clear(). If that returns true the HUD comes
								// back; if it returns false the state returns to -1 and the HUD
								// stays as it is.
								if (currentHowToPlayState == 1)
								{
									if (buttonResume02Script.state == ButtonStandardHandler.RELEASED)
									{
										if (howToManagerScript.Clear())
										{
											gameInPause = false;
											currentHowToPlayState = -1;
											buttonResume02Renderer.gameObject.SetActive(false);
											buttonPauseRenderer.gameObject.SetActive(true);
											// If the player still has lives and life-up is not
											// already active, the life-up button comes back with
											// timer2 at 2. With a BONUS_ARMOR_TTL of 6 it
											// therefore stays about 4 more seconds.
											if (lifeCount > 0
											    && !PlayerHandler.enableLifeUp)
											{
												timer2 = 2;
												buttonLifeUpInGameRenderer.gameObject.SetActive(true);
												textLifeUpCount.gameObject.SetActive(true);
												textLifeUpMsg.gameObject.SetActive(true);
											}
											buttonActionJumpRenderer.gameObject.SetActive(true);
											buttonActionShootRenderer.gameObject.SetActive(true);
											textPlayScore.gameObject.SetActive(true);
											textShootLeftScript.Init(SimpleTextHandler.START_FADE_IN);
											bgBlackRenderer.enabled = false;
											float fwl = 0;
											Color veo;
											veo = bgBlackRenderer.material.color;
											veo.a = fwl;
											bgBlackRenderer.material.color = veo;
										}
										else
										{
											currentHowToPlayState = -1;
										}
									}
								}
								else if (hitUiResume02)
								{
									buttonResume02Script.Init(0);
									currentHowToPlayState = 1;
								}
								else if (needHowToPlayPause
								         && PlayerHandler.causeOfDeath == PlayerHandler.NONE)
								{
									// A how-to pause, requested outside this method, dims the
									// screen to half black, hides the whole HUD and starts the
									// how-to manager. gameInPause stays set while the overlay
									// shows.
									gameInPause = true;
									needHowToPlayPause = false;
									currentHowToPlayState = 0;
									buttonResume02Renderer.gameObject.SetActive(true);
									buttonPauseRenderer.gameObject.SetActive(false);
									buttonLifeUpInGameRenderer.gameObject.SetActive(false);
									textLifeUpCount.gameObject.SetActive(false);
									textLifeUpMsg.gameObject.SetActive(false);
									buttonInvincibilityInGameRenderer.gameObject.SetActive(false);
									textInvincibilityCount.gameObject.SetActive(false);
									buttonMegabombInGameRenderer.gameObject.SetActive(false);
									textMegabombCount.gameObject.SetActive(false);
									buttonActionJumpRenderer.gameObject.SetActive(false);
									buttonActionShootRenderer.gameObject.SetActive(false);
									textPlayScore.gameObject.SetActive(false);
									textShootLeftScript.Clear();
									bgBlackRenderer.enabled = true;
									float fwm = 0.5f;
									Color vep;
									vep = bgBlackRenderer.material.color;
									vep.a = fwm;
									bgBlackRenderer.material.color = vep;
									howToManagerScript.Init();
								}
								// The score text is rewritten only when the score has changed
								// since the last write.
								if (ScoreHandler.currentScore != ScoreHandler.lastScore)
								{
									textPlayScore.text = "" + ScoreHandler.currentScore;
									ScoreHandler.lastScore = ScoreHandler.currentScore;
								}
								// Power-up buttons are managed only while no how-to overlay is
								// active.
								if (currentHowToPlayState == -1)
								{
									// The life-up button is shown on request when no invincibility
									// button is showing and the exoskeleton is off, and only if
									// lifeCount is positive. It stays for BONUS_ARMOR_TTL seconds,
									// 6 at a score of 0 and 4 otherwise, measured by timer2. If
									// timer2 is already counting, it keeps its value.
									if (needLifeUpButton
									    && !showingInvincibilityButton
									    && !PlayerHandler.enableExoskeleton)
									{
										needLifeUpButton = false;
										if (lifeCount > 0)
										{
											buttonLifeUpInGameRenderer.gameObject.SetActive(true);
											textLifeUpCount.gameObject.SetActive(true);
											textLifeUpMsg.gameObject.SetActive(true);
											textLifeUpCount.text = "x" + lifeCount;
											if (ScoreHandler.currentScore == 0)
											{
												BONUS_ARMOR_TTL = 6;
											}
											else
											{
												BONUS_ARMOR_TTL = 4;
											}
											if (timer2 < 0)
											{
												timer2 = 0;
											}
											buttonLifeUpScript.Init(2, 3.2f);
										}
									}
									else
									{
										// timer2 counts only from 0 upward. A tap, the TTL running
										// out, or the player's death hides the button and parks
										// the timer at -1. A tap also enables life-up and spends
										// one saved life; for example, 3 lives become 2, and 2 is
										// stored under lifeCount.
										if (timer2 >= 0)
										{
											timer2 += dt;
										}
										if (hitUiLifeUpInGame
										    || timer2 >= BONUS_ARMOR_TTL
										    || PlayerHandler.causeOfDeath != PlayerHandler.NONE)
										{
											timer2 = -1;
											if (hitUiLifeUpInGame)
											{
												PlayerHandler.enableLifeUp = true;
												if (lifeCount > 0)
												{
													lifeCount--;
													PlayerPrefs.SetInt("lifeCount", lifeCount);
												}
												AudioManager.PlaySoundFX(AudioManager.UI_BUTTON_SP_PRESSED);
											}
											buttonLifeUpInGameRenderer.gameObject.SetActive(false);
											textLifeUpCount.gameObject.SetActive(false);
											textLifeUpMsg.gameObject.SetActive(false);
										}
									}
									// The invincibility button is shown on request only when
									// neither it nor the life-up button is on screen. Its level
									// text shows invincibilityDurationLevel minus 1. It is hidden
									// on a tap (which enables the exoskeleton), on death, or as
									// soon as the life-up button becomes visible, so life-up takes
									// precedence.
									if (needInvincibilityButton
									    && !showingInvincibilityButton
									    && !buttonLifeUpInGameRenderer.gameObject.activeSelf)
									{
										needInvincibilityButton = false;
										showingInvincibilityButton = true;
										buttonInvincibilityInGameRenderer.gameObject.SetActive(true);
										textInvincibilityCount.gameObject.SetActive(true);
										textInvincibilityCount.text = "Lv." + (invincibilityDurationLevel - 1);
										buttonInvincibilityScript.Init(2, 3.2f);
									}
									else if (hitUiInvincibilityInGame
									         || PlayerHandler.causeOfDeath != PlayerHandler.NONE
									         || buttonLifeUpInGameRenderer.gameObject.activeSelf)
									{
										if (hitUiInvincibilityInGame)
										{
											PlayerHandler.enableExoskeleton = true;
											AudioManager.PlaySoundFX(AudioManager.UI_BUTTON_SP_PRESSED);
										}
										showingInvincibilityButton = false;
										buttonInvincibilityInGameRenderer.gameObject.SetActive(false);
										textInvincibilityCount.gameObject.SetActive(false);
									}
								}
								if (currentHowToPlayState == -1)
								{
									// timer3 counts play time since the megabomb button was last
									// hidden. The button is offered when requested, not already
									// showing, more than 7 s have passed, and the life-up button
									// is hidden. With megabombCount at 0 the request is used up
									// without showing the button.
									timer3 += dt;
									if (needMegabombButton
									    && !showingMegabombButton
									    && timer3 > 7
									    && !buttonLifeUpInGameRenderer.gameObject.activeSelf)
									{
										needMegabombButton = false;
										if (megabombCount > 0)
										{
											showingMegabombButton = true;
											textMegabombCount.text = "x" + megabombCount;
											buttonMegabombInGameRenderer.gameObject.SetActive(true);
											textMegabombCount.gameObject.SetActive(true);
										}
										buttonMegabombScript.Init(2, 3.2f);
									}
									else if (hitUiMegabombInGame
									         || PlayerHandler.causeOfDeath != PlayerHandler.NONE)
									{
										// A tap enables the megabomb and uses one, never going
										// below 0. A tap or the player's death hides the button
										// and restarts timer3 from 0.
										if (hitUiMegabombInGame)
										{
											PlayerHandler.enableMegabomb = true;
											if (megabombCount > 0)
											{
												megabombCount--;
											}
											AudioManager.PlaySoundFX(AudioManager.UI_BUTTON_SP_PRESSED);
										}
										timer3 = 0;
										showingMegabombButton = false;
										buttonMegabombInGameRenderer.gameObject.SetActive(false);
										textMegabombCount.gameObject.SetActive(false);
									}
								}
								// Jump is a one-shot request raised by a tap. Shoot follows the
								// held input every frame and is cleared on any frame without shoot
								// input.
								if (hitUiActionJump)
								{
									PlayerHandler.executeJumpAction = true;
								}
								if (hitUiActionShoot)
								{
									PlayerHandler.executeShootAction = true;
								}
								else
								{
									PlayerHandler.executeShootAction = false;
								}
								// The alien, playtime and boss score texts are one-shot requests
								// set outside this method. Each flag is cleared as its text starts
								// fading in.
								if (needAlienScoreText)
								{
									needAlienScoreText = false;
									textEnemyCount.text = "x " + ScoreHandler.enemiesKilledCount;
									textEnemyMsgScript.Init(SimpleTextHandler.START_FADE_IN);
									textEnemyCountScript.Init(SimpleTextHandler.START_FADE_IN);
								}
								if (needPlaytimeScoreText)
								{
									needPlaytimeScoreText = false;
									textPlaytimeMsgScript.Init(SimpleTextHandler.START_FADE_IN);
									textPlaytimeScoreScript.Init(SimpleTextHandler.START_FADE_IN);
								}
								if (needBossScoreText)
								{
									needBossScoreText = false;
									// The boss message depends on destroyedCoreCount, with nine or
									// more sharing one message. The bonus shown is ENEMY_SCORE ×
									// 50 × count, so 3 cores show 150 × ENEMY_SCORE.
									if (StageHandler.destroyedCoreCount == 1)
									{
										textBossMsg.text = "Nice!";
									}
									else if (StageHandler.destroyedCoreCount == 2)
									{
										textBossMsg.text = "Good!";
									}
									else if (StageHandler.destroyedCoreCount == 3)
									{
										textBossMsg.text = "Well Done!";
									}
									else if (StageHandler.destroyedCoreCount == 4)
									{
										textBossMsg.text = "Great!";
									}
									else if (StageHandler.destroyedCoreCount == 5)
									{
										textBossMsg.text = "Wonderful!";
									}
									else if (StageHandler.destroyedCoreCount == 6)
									{
										textBossMsg.text = "Awesome!";
									}
									else if (StageHandler.destroyedCoreCount == 7)
									{
										textBossMsg.text = "Super!";
									}
									else if (StageHandler.destroyedCoreCount == 8)
									{
										textBossMsg.text = "Incredible!";
									}
									else if (StageHandler.destroyedCoreCount >= 9)
									{
										textBossMsg.text = "The Best!";
									}
									textBossScore.text = "+" + (EnemyHandler.ENEMY_SCORE * (50 * StageHandler.destroyedCoreCount)) + " pts";
									textBossMsgScript.Init(SimpleTextHandler.START_FADE_IN);
									textBossScoreScript.Init(SimpleTextHandler.START_FADE_IN);
								}
								// The mission banner shows only when how-to play is off
								// (enableHowToPlay is 0). It names the first mission whose
								// achievement value is still 0.
								if (needCurrentMissionText
								    && enableHowToPlay == 0)
								{
									needCurrentMissionText = false;
									frameCurrentMissionScript.Init();
									if (destroyCore01Ach == 0)
									{
										textCurrentMission.text = "Mission1: destroy 1 Ship's Core!";
									}
									else if (destroyCore02Ach == 0)
									{
										textCurrentMission.text = "Mission2: destroy 2 Ship's Cores!";
									}
									else if (destroyCore03Ach == 0)
									{
										textCurrentMission.text = "Mission3: destroy 3 Ship's Cores!";
									}
									else if (destroyCore04Ach == 0)
									{
										textCurrentMission.text = "Mission4: destroy 4 Ship's Cores!";
									}
									else if (destroyCore05Ach == 0)
									{
										textCurrentMission.text = "Mission5: destroy 5 Ship's Cores!";
									}
									else if (destroyCore06Ach == 0)
									{
										textCurrentMission.text = "Mission6: destroy 6 Ship's Cores!";
									}
									else if (destroyCore07Ach == 0)
									{
										textCurrentMission.text = "Mission7: destroy 7 Ship's Cores!";
									}
									else if (destroyCore08Ach == 0)
									{
										textCurrentMission.text = "Mission8: destroy 8 Ship's Cores!";
									}
									else if (destroyCore09Ach == 0)
									{
										textCurrentMission.text = "Mission9: destroy 9 Ship's Cores!";
									}
								}
								// The ammo count comes from the first enabled weapon in this
								// order: gun, machine gun, plasma gun, flamethrower, bazooka. With
								// no weapon enabled it is 0.
								int fwn = 0;
								if (PlayerHandler.gunEnabled)
								{
									fwn = PlayerHandler.currentGunShoots;
								}
								else if (PlayerHandler.machinegunEnabled)
								{
									fwn = PlayerHandler.currentMachinegunShoots;
								}
								else if (PlayerHandler.plasmagunEnabled)
								{
									fwn = PlayerHandler.currentPlasmagunShoots;
								}
								else if (PlayerHandler.flamethrowerEnabled)
								{
									fwn = PlayerHandler.currentFlamethrowerShoots;
								}
								else if (PlayerHandler.bazookaEnabled)
								{
									fwn = PlayerHandler.currentBazookaShoots;
								}
								// The ammo text changes only when the count changes. Reaching 0
								// writes "[ 0 ]", fades the text in again and plays the disarmed
								// sound once, because the next frame sees the same count.
								if (lastShootCount != fwn)
								{
									lastShootCount = fwn;
									if (fwn > 0)
									{
										textShootLeft.text = "[ " + fwn + " ]";
									}
									else
									{
										textShootLeft.text = "[ 0 ]";
										textShootLeftScript.Init(SimpleTextHandler.START_FADE_IN);
										AudioManager.PlaySoundFX(AudioManager.WPN_DISARMED);
									}
								}
								// While the exoskeleton is on, the energy bar replaces the shoot
								// button and the ammo text. The bar's height is exoskeletonLife /
								// 100, capped at 1, so 75 gives 0.75 and 150 gives 1.
								if (PlayerHandler.enableExoskeleton)
								{
									if (!energyBarBackgroundRenderer.gameObject.activeSelf)
									{
										energyBarBackgroundRenderer.gameObject.SetActive(true);
										energyBarForegroundRenderer.gameObject.SetActive(true);
										buttonActionShootRenderer.gameObject.SetActive(false);
										textShootLeftScript.Clear();
									}
									float fwo = 0;
									fwo = PlayerHandler.exoskeletonLife * 0.01f;
									if (fwo > 1)
									{
										fwo = 1;
									}
									float fxr = fwo;
									Vector3 veq;
									veq = energyBarForegroundTransform.localScale;
									veq.y = fxr;
									energyBarForegroundTransform.localScale = veq;
								}
								else
								{
									// When the exoskeleton ends, the bar is hidden and the shoot
									// button and ammo text come back. lastShootCount is set to -1
									// so the ammo count is re-read on the next frame.
									if (energyBarBackgroundRenderer.gameObject.activeSelf)
									{
										energyBarBackgroundRenderer.gameObject.SetActive(false);
										energyBarForegroundRenderer.gameObject.SetActive(false);
										buttonActionShootRenderer.gameObject.SetActive(true);
										textShootLeftScript.Init(SimpleTextHandler.START_FADE_IN);
										textShootLeft.text = "[ " + PlayerHandler.currentGunShoots + " ]";
										lastShootCount = -1;
									}
								}
							}
						}
						// This runs on every frame of the three accepted stage states, including
						// during the fade-in and the how-to overlay.
						SocialGaming.UpdateSocialGaming();
					}
				}
				else if (loopSubState == EXIT_STATE
				         && buttonPauseScript.state == ButtonStandardHandler.RELEASED)
				{
					// Play's EXIT step, toward pause or game over, waits for the pause button's
					// animation to end. It cancels the how-to overlay and all pending HUD texts. A
					// life-up, invincibility or megabomb button still visible at pause time
					// becomes a request again, so it reappears after resuming; going to game over
					// drops these requests.
					currentHowToPlayState = -1;
					needHowToPlayPause = false;
					needAlienScoreText = false;
					needPlaytimeScoreText = false;
					needBossScoreText = false;
					needCurrentMissionText = false;
					if (loopNewState == PAUSE_STATE
					    && buttonLifeUpInGameRenderer.gameObject.activeSelf)
					{
						needLifeUpButton = true;
					}
					else
					{
						needLifeUpButton = false;
					}
					if (loopNewState == PAUSE_STATE
					    && buttonInvincibilityInGameRenderer.gameObject.activeSelf)
					{
						needInvincibilityButton = true;
						showingInvincibilityButton = false;
					}
					else
					{
						needInvincibilityButton = false;
						showingInvincibilityButton = false;
					}
					if (loopNewState == PAUSE_STATE
					    && buttonMegabombInGameRenderer.gameObject.activeSelf)
					{
						needMegabombButton = true;
						showingMegabombButton = false;
					}
					else
					{
						needMegabombButton = false;
						showingMegabombButton = false;
					}
					frameCurrentMissionScript.Clear();
					if (devicePlatform == PLATFORM_IOS
					    || devicePlatform == PLATFORM_ANDROID)
					{
						// The screen may sleep again while paused or on the game-over screen.
						Screen.sleepTimeout = SleepTimeout.SystemSetting;
					}
					if (!adsRemoved)
					{
						StartCoroutine(rl.ShowBannerAd(true,0));
					}
					// The play logic only ever targets PAUSE_STATE or GAMEOVER_STATE.
					if (loopNewState == PAUSE_STATE)
					{
						loopMainState = PAUSE_STATE;
					}
					else if (loopNewState == GAMEOVER_STATE)
					{
						loopMainState = GAMEOVER_STATE;
					}
					loopSubState = ENTER_STATE;
					loopPrevState = PLAY_STATE;
					loopNewState = NONE;
				}
			}
		}
		else if (loopMainState == PAUSE_STATE)
		{
			if (loopSubState == ENTER_STATE)
			{
				// Pause ENTER dims the screen to half black and fades in the pause text and the
				// pause screen.
				rl.ActivateUI();
				bgBlackRenderer.enabled = true;
				float fxs = 0.5f;
				Color ver;
				ver = bgBlackRenderer.material.color;
				ver.a = fxs;
				bgBlackRenderer.material.color = ver;
				textPauseScript.Init(SimpleTextHandler.START_FADE_IN);
				pauseScreenTransitionScript.Init(ScreenTransition.START_FADE_IN
				                                 , 4
				                                 , 1);
				loopSubState = UPDATE_STATE;
			}
			else if (loopSubState == UPDATE_STATE)
			{
				// Once the pause text's fade-in reports DONE, it is cleared back to NONE and the
				// pause sound plays. From then on the text wobbles by up to 0.002 units around
				// defaultText03Pos.
				if (textPauseScript.state == SimpleTextHandler.DONE)
				{
					textPauseScript.Clear();
					AudioManager.PlaySoundFX(AudioManager.UI_PAUSE);
				}
				else if (textPauseScript.state == NONE)
				{
					tapDolist = UnityEngine.Random.insideUnitCircle * 0.002f;
					float fxt = defaultText03Pos.z + tapDolist.x;
					Vector3 ves;
					ves = textPause.transform.localPosition;
					ves.z = fxt;
					textPause.transform.localPosition = ves;
					float fxu = defaultText03Pos.y + tapDolist.y;
					Vector3 vet;
					vet = textPause.transform.localPosition;
					vet.y = fxu;
					textPause.transform.localPosition = vet;
				}
				// Resume (or Escape) and Menu respond only when both the screen transition and the
				// pause text are idle.
				if ((hitUiResume02
				     || Input.GetKeyDown(KeyCode.Escape))
				    && pauseScreenTransitionScript.state == ScreenTransition.NONE
				    && textPauseScript.state == SimpleTextHandler.NONE)
				{
					buttonResume01Script.Init(0);
					textPauseScript.Init(SimpleTextHandler.START_FADE_OUT);
					pauseScreenTransitionScript.Init(ScreenTransition.START_FADE_OUT
					                                 , 2.5f
					                                 , 0);
					loopSubState = EXIT_STATE;
					loopNewState = PLAY_STATE;
				}
				else if (hitUiMenu02
				         && pauseScreenTransitionScript.state == ScreenTransition.NONE
				         && textPauseScript.state == SimpleTextHandler.NONE)
				{
					buttonMenu01Script.Init(0);
					textPauseScript.Init(SimpleTextHandler.START_FADE_OUT);
					pauseScreenTransitionScript.Init(ScreenTransition.START_FADE_OUT
					                                 , 2.5f
					                                 , 0);
					// Menu clears the stage with true before the fade; game-over Retry calls Clear
					// with false.
					stageScript.Clear(true);
					loopSubState = EXIT_STATE;
					loopNewState = MAIN_STATE;
				}
			}
			else if (loopSubState == EXIT_STATE)
			{
				if (loopNewState == PLAY_STATE
				    && buttonResume01Script.state == ButtonStandardHandler.RELEASED
				    && pauseScreenTransitionScript.state == ScreenTransition.NONE)
				{
					// Resume waits for both the resume animation and the fade-out to finish. It
					// then cleans up the scene and re-enters PLAY ENTER with loopPrevState
					// PAUSE_STATE, which restarts the in-game music.
					gameInPause = false;
					needGamePauseState = false;
					bgBlackRenderer.enabled = false;
					float fxv = 0;
					Color vew;
					vew = bgBlackRenderer.material.color;
					vew.a = fxv;
					bgBlackRenderer.material.color = vew;
					stageScript.CleanUpScene();
					CleanUp();
					loopMainState = PLAY_STATE;
					loopSubState = ENTER_STATE;
					loopPrevState = PAUSE_STATE;
					loopNewState = NONE;
				}
				else if (loopNewState == MAIN_STATE
				         && buttonMenu01Script.state == ButtonStandardHandler.RELEASED
				         && pauseScreenTransitionScript.state == ScreenTransition.NONE)
				{
					// On the way to the menu, the first frame replaces the pause buttons and text
					// with the loading text. Black then rises at 1 per second from 0.5, taking
					// about 0.5 s.
					if (!textLoading.gameObject.activeSelf)
					{
						textLoading.gameObject.SetActive(true);
						textLoading.GetComponent<Renderer>().enabled = true;
						buttonMenu01Renderer.gameObject.SetActive(false);
						buttonResume01Renderer.gameObject.SetActive(false);
						textPause.gameObject.SetActive(false);
					}
					float fxw = bgBlackRenderer.material.color.a + dt * 1;
					Color vex;
					vex = bgBlackRenderer.material.color;
					vex.a = fxw;
					bgBlackRenderer.material.color = vex;
					if (bgBlackRenderer.material.color.a >= 1)
					{
						gameInPause = false;
						needGamePauseState = false;
						float fxx = 1;
						Color vey;
						vey = bgBlackRenderer.material.color;
						vey.a = fxx;
						bgBlackRenderer.material.color = vey;
						// At full black the stage is finally cleared and the in-game assets are
						// swapped for menu assets. MAIN ENTER then sees an alpha of exactly 1.
						stageScript.ClearFinal();
						rl.UnloadInGameAssets();
						CleanUp();
						rl.LoadMenuAssets();
						loopMainState = MAIN_STATE;
						loopSubState = ENTER_STATE;
						loopPrevState = PAUSE_STATE;
						loopNewState = NONE;
					}
				}
			}
		}
		else if (loopMainState == GAMEOVER_STATE)
		{
			if (loopSubState == ENTER_STATE)
			{
				// Game-over ENTER flushes the combo stats and fills the summary texts from the
				// run's totals, then shows them over a half-black screen.
				rl.ActivateUI();
				ScoreHandler.FlushComboStats();
				textStatBonusPlaytime.text = "Distance : " + StageHandler.distTraveled + "m";
				textStatEnemiesKilled.text = "Aliens Killed : " + ScoreHandler.enemiesKilledCount;
				textStatStarsPicked.text = ": " + ScoreHandler.starsPickedCount + " x 50 coins";
				textStatCoinsCollected.text = ": +" + ScoreHandler.coinsCollectedCount + " coins";
				textStatTotalScore.text = "Total Score : " + ScoreHandler.currentScore + " pts";
				bgBlackRenderer.enabled = true;
				float fxy = 0.5f;
				Color vez;
				vez = bgBlackRenderer.material.color;
				vez.a = fxy;
				bgBlackRenderer.material.color = vez;
				textGameOverScript.Init(SimpleTextHandler.START_FADE_IN);
				gameoverScreenTransitionScript.Init(ScreenTransition.START_FADE_IN
				                                    , 4
				                                    , 1);
				loopSubState = UPDATE_STATE;
			}
			else if (loopSubState == UPDATE_STATE)
			{
				// When the game-over text finishes fading in, CleanUp runs, the run is saved
				// through stageScript.SaveData, and the text returns to NONE. From then on it
				// wobbles around defaultText02Pos.
				if (textGameOverScript.state == SimpleTextHandler.DONE)
				{
					CleanUp();
					stageScript.SaveData();
					textGameOverScript.Clear();
				}
				else if (textGameOverScript.state == NONE)
				{
					tapDolist = UnityEngine.Random.insideUnitCircle * 0.002f;
					float fya = defaultText02Pos.z + tapDolist.x;
					Vector3 vfa;
					vfa = textGameOver.transform.localPosition;
					vfa.z = fya;
					textGameOver.transform.localPosition = vfa;
					float fyb = defaultText02Pos.y + tapDolist.y;
					Vector3 vfb;
					vfb = textGameOver.transform.localPosition;
					vfb.y = fyb;
					textGameOver.transform.localPosition = vfb;
				}
				// Escape counts as Retry here. Retry clears the stage with false and Menu with
				// true; both require the transition and the text to be idle.
				if ((hitUiRetry
				     || Input.GetKeyDown(KeyCode.Escape))
				    && gameoverScreenTransitionScript.state == ScreenTransition.NONE
				    && textGameOverScript.state == SimpleTextHandler.NONE)
				{
					buttonRetryScript.Init(0);
					textGameOverScript.Init(SimpleTextHandler.START_FADE_OUT);
					gameoverScreenTransitionScript.Init(ScreenTransition.START_FADE_OUT
					                                    , 2.5f
					                                    , 0);
					stageScript.Clear(false);
					loopSubState = EXIT_STATE;
					loopNewState = PLAY_STATE;
				}
				else if (hitUiMenu02
				         && gameoverScreenTransitionScript.state == ScreenTransition.NONE
				         && textGameOverScript.state == SimpleTextHandler.NONE)
				{
					buttonMenu02Script.Init(0);
					textGameOverScript.Init(SimpleTextHandler.START_FADE_OUT);
					gameoverScreenTransitionScript.Init(ScreenTransition.START_FADE_OUT
					                                    , 2.5f
					                                    , 0);
					stageScript.Clear(true);
					loopSubState = EXIT_STATE;
					loopNewState = MAIN_STATE;
				}
			}
			else if (loopSubState == EXIT_STATE)
			{
				if (loopNewState == PLAY_STATE
				    && buttonRetryScript.state == ButtonStandardHandler.RELEASED
				    && gameoverScreenTransitionScript.state == ScreenTransition.NONE)
				{
					// Retry first hides the summary and shows the loading text, then raises black
					// at 1 per second from 0.5. At full black an interstitial is shown if ads are
					// enabled, the game-over flag is cleared, and play re-enters with
					// loopPrevState GAMEOVER_STATE, which spawns a new player.
					if (!textLoading.gameObject.activeSelf)
					{
						textLoading.gameObject.SetActive(true);
						textLoading.GetComponent<Renderer>().enabled = true;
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
					float fyc = bgBlackRenderer.material.color.a + dt * 1;
					Color vfc;
					vfc = bgBlackRenderer.material.color;
					vfc.a = fyc;
					bgBlackRenderer.material.color = vfc;
					if (bgBlackRenderer.material.color.a >= 1)
					{
						if (!adsRemoved)
						{
							rl.ShowAnInterstitialAd();
						}
						gameInPause = false;
						needGameOverState = false;
						float fyd = 1;
						Color vfd;
						vfd = bgBlackRenderer.material.color;
						vfd.a = fyd;
						bgBlackRenderer.material.color = vfd;
						stageScript.ClearFinal();
						CleanUp();
						loopMainState = PLAY_STATE;
						loopSubState = ENTER_STATE;
						loopPrevState = GAMEOVER_STATE;
						loopNewState = NONE;
					}
				}
				else if (loopNewState == MAIN_STATE
				         && buttonMenu02Script.state == ButtonStandardHandler.RELEASED
				         && gameoverScreenTransitionScript.state == ScreenTransition.NONE)
				{
					// Menu from game over follows the same fade as Retry, but it also swaps the
					// in-game assets for menu assets and enters MAIN_STATE with the black at 1.
					if (!textLoading.gameObject.activeSelf)
					{
						textLoading.gameObject.SetActive(true);
						textLoading.GetComponent<Renderer>().enabled = true;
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
					float fye = bgBlackRenderer.material.color.a + dt * 1;
					Color vfe;
					vfe = bgBlackRenderer.material.color;
					vfe.a = fye;
					bgBlackRenderer.material.color = vfe;
					if (bgBlackRenderer.material.color.a >= 1)
					{
						if (!adsRemoved)
						{
							rl.ShowAnInterstitialAd();
						}
						gameInPause = false;
						needGameOverState = false;
						float fyf = 1;
						Color vff;
						vff = bgBlackRenderer.material.color;
						vff.a = fyf;
						bgBlackRenderer.material.color = vff;
						stageScript.ClearFinal();
						rl.UnloadInGameAssets();
						CleanUp();
						rl.LoadMenuAssets();
						loopMainState = MAIN_STATE;
						loopSubState = ENTER_STATE;
						loopPrevState = GAMEOVER_STATE;
						loopNewState = NONE;
					}
				}
			}
		}
	}
}
