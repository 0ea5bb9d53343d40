/*
 * Drives the game through typed commands in a Session and checks three things: the text printed by
 * "show", the static fields of LoopHandler and StageHandler, and the tab-separated saved-data
 * file. Each [Fact] passes a private body to Fresh.Run. The helpers build on each other:
 * AtStageSelect, then InShop, then InCoinShop, and each asserts the state it reached before
 * handing the session back. Most cases come in pairs. With desktop false the code answers with
 * alerts, and with desktop true the same taps act at once or do nothing without asking. One shop
 * test spreads two bodies over a single saved file to check that purchases persist.
 */
using System;
using System.IO;
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
	// Stage select, the item shop, the coin shop, remove ads and free coins.
	public class ShopTests
	{
		// From the start to the stage select, with the given saved data.
		private static Session AtStageSelect(bool desktop, params object[] saved)
		{
			// The saved pairs go through Session.SavedData, which writes one "key<TAB>value" line
			// per pair and ignores a trailing odd element. Passing no pairs gives an empty file,
			// so the game starts on its defaults.
			Session session = new Session(desktop, Session.SavedData(saved));
			session.ToStageSelect();
			return session;
		}

		private static Session InShop(bool desktop, params object[] saved)
		{
			Session session = AtStageSelect(desktop, saved);
			// The wait lets the state change finish before the assert reads
			// LoopHandler.loopMainState.
			session.Run("tap buttonShop", "wait 2");
			Assert.Equal(LoopHandler.SHOP_ITEMS_STATE, LoopHandler.loopMainState);
			return session;
		}

		[Fact]
		public void StageSelectRefusesAdvancedUntilThreeMissionsAndStartsBeginner() { Fresh.Run(StageSelectAndroid); }

		private static void StageSelectAndroid()
		{
			// Two of the first three core missions done: not yet.
			Session session = AtStageSelect(false, "destroyCore01Ach", 1, "destroyCore02Ach", 1);
			// The tap alone does not print the alert. The "show" at the end prints it together
			// with the current state, and that is the text the asserts search.
			string refused = session.Run("tap buttonRunAdvanced", "wait 0.5", "show");
			Assert.Contains("alert: Advanced Mode: Complete at least 3 missions in Beginner Mode to unlock! [Ok]", refused);
			Assert.Contains("state STAGE_STATE", refused);

			// The alert is dismissed by its button label before Beginner is tapped, so the tap
			// reaches the stage select and not the alert.
			string run = session.Run("alert Ok", "wait 0.5", "tap buttonRunBeginner", "wait 1.5", "show");
			Assert.Contains("state PLAY_STATE", run);
			Assert.Contains("startGameText: GET READY!", run);
			Assert.Equal(StageHandler.BEGINNER_MODE, StageHandler.stageMode);
			session.NoErrors();
		}

		[Fact]
		public void StageSelectOnDesktopIgnoresAdvancedAndStartsBeginner() { Fresh.Run(StageSelectDesktop); }

		private static void StageSelectDesktop()
		{
			// No saved pairs are passed, so none of the destroyCore missions are done. On desktop
			// the Advanced tap still gives no alert and leaves the state unchanged.
			Session session = AtStageSelect(true);
			string refused = session.Run("tap buttonRunAdvanced", "wait 2", "show");
			Assert.Contains("state STAGE_STATE", refused);
			Assert.DoesNotContain("alert", refused);

			string run = session.Run("tap buttonRunBeginner", "wait 1.5", "show");
			Assert.Contains("state PLAY_STATE", run);
			Assert.Contains("startGameText: GET READY!", run);
			Assert.Equal(StageHandler.BEGINNER_MODE, StageHandler.stageMode);
			session.NoErrors();
		}

		[Fact]
		public void AdvancedRunStartsOnceTheFirstThreeMissionsAreDone() { Fresh.Run(AdvancedAllowed); }

		private static void AdvancedAllowed()
		{
			// All three of the first destroyCore missions are set, one more than in the refused
			// case above.
			Session session = AtStageSelect(false, "destroyCore01Ach", 1, "destroyCore02Ach", 1, "destroyCore03Ach", 1);
			string run = session.Run("tap buttonRunAdvanced", "wait 1.5", "show");
			Assert.DoesNotContain("alert", run);
			Assert.Contains("state PLAY_STATE", run);
			Assert.Contains("startGameText: GET READY!", run);
			Assert.Equal(StageHandler.ADVANCED_MODE, StageHandler.stageMode);
			session.NoErrors();
		}

		// The saved data the shop test buys into, shared by its two starts of the program.
		private static readonly string ShopSaved = Path.Combine(Path.GetTempPath(), "shop-tests-" + Environment.ProcessId + ".txt");

		[Fact]
		public void ShopSellsElevenItemsOffersCoinShopAndKeepsPurchases()
		{
			Fresh.Run(ShopBuysEverything);
			Fresh.Run(ShopAfterRestart);
			File.Delete(ShopSaved);
		}

		private static void ShopBuysEverything()
		{
			// File.Copy with overwrite true replaces any file left at ShopSaved, so the first
			// start always begins from 6000 coins.
			File.Copy(Session.SavedData("availableCoins", 6000), ShopSaved, true);
			Session session = new Session(false, ShopSaved);
			session.ToMainMenu();
			session.Run("tap buttonStart", "wait 2", "tap buttonShop", "wait 2");
			string before = session.Run("show");
			Assert.Contains("textCoinsAvailable02: 6000", before);
			Assert.Contains("textItem04Cost: 1000", before);
			Assert.Contains("textShopLifeUpCount: [7]", before);
			// No level marker exists before the first coins purchase. After one purchase, marker 0
			// appears and marker 1 does not.
			Assert.Null(Host.Find("eItem01Levels0"));

			// Page one: coins, stars, magnet, invincibility (level 2: twice the price), life, megabomb.
			string first = session.Run("tap buttonItemPurchase01", "tap buttonItemPurchase02", "tap buttonItemPurchase03",
				"tap buttonItemPurchase04", "tap buttonItemPurchase05", "tap buttonItemPurchase06", "wait 0.5", "show");
			// The six page-one taps cost 3100 in total (6000 − 3100 = 2900). Invincibility's share
			// is the 1000 shown before buying, after which its price reads 2000.
			Assert.Contains("textCoinsAvailable02: 2900", first);
			foreach (string price in new[] { "textItem01Cost: 500", "textItem02Cost: 1500", "textItem03Cost: 1000",
				"textItem04Cost: 2000", "textShopLifeUpCost: 400", "textShopLifeUpCount: [8]",
				"textShopMegabombCost: 200", "textShopMegabombCount: [8]" })
				Assert.Contains(price, first);
			Assert.NotNull(Host.Find("eItem01Levels0"));
			Assert.Null(Host.Find("eItem01Levels1"));

			// Page two: the five weapons.
			string second = session.Run("tap buttonShopExtender", "wait 0.5", "tap buttonItemPurchase07",
				"tap buttonItemPurchase08", "tap buttonItemPurchase09", "tap buttonItemPurchase10",
				"tap buttonItemPurchase11", "wait 0.5", "show");
			// The five weapons cost 2000 together (2900 − 2000 = 900). The page-one texts are gone
			// once the extender switches pages.
			Assert.Contains("textCoinsAvailable02: 900", second);
			Assert.DoesNotContain("textItem01Cost", second);
			foreach (string price in new[] { "textItem05Cost: 400", "textItem06Cost: 600", "textItem07Cost: 800",
				"textItem08Cost: 1000", "textItem09Cost: 1200" })
				Assert.Contains(price, second);
			Assert.NotNull(Host.Find("eItem09Levels0"));

			// Too few coins for the next invincibility level: the coin shop is offered.
			string tooFew = session.Run("tap buttonShopExtender", "wait 0.5", "tap buttonItemPurchase04", "wait 0.5", "show");
			// 900 is below the 2000 that invincibility now costs. The alert quotes that same 2000,
			// and the coin count stays at 900.
			Assert.Contains("alert: Need more Coins?: Earn 2000 coins to upgrade. [Ok] [Get Coins!]", tooFew);
			Assert.Contains("textCoinsAvailable02: 900", tooFew);
			string coinShop = session.Run("alert Get Coins!", "wait 2", "show");
			Assert.Contains("state SHOP_COINS_STATE", coinShop);
			Assert.Contains("textCoinsAvailable03: 900", coinShop);
			session.NoErrors();
		}

		// The program started again on the same saved data: the purchases are still there.
		private static void ShopAfterRestart()
		{
			// This reopens the file the first body wrote. Every expected value here matches what
			// the first body ended with: 900 coins, invincibility at 2000, 8 megabombs, the last
			// weapon at 1200.
			Session session = new Session(false, ShopSaved);
			session.ToMainMenu();
			session.Run("tap buttonStart", "wait 2", "tap buttonShop", "wait 2");
			string shop = session.Run("show");
			Assert.Contains("textCoinsAvailable02: 900", shop);
			Assert.Contains("textItem04Cost: 2000", shop);
			Assert.Contains("textShopMegabombCount: [8]", shop);
			string weapons = session.Run("tap buttonShopExtender", "wait 0.5", "show");
			Assert.Contains("textItem09Cost: 1200", weapons);
			session.NoErrors();
		}

		[Fact]
		public void ShopOnDesktopSellsAndLeadsToCoinShopWithoutAlert() { Fresh.Run(ShopDesktop); }

		private static void ShopDesktop()
		{
			// With 1200 coins, one invincibility purchase at 1000 leaves 200 (1200 − 1000).
			Session session = InShop(true, "availableCoins", 1200);
			string bought = session.Run("tap buttonItemPurchase04", "wait 0.5", "show");
			Assert.Contains("textCoinsAvailable02: 200", bought);
			Assert.Contains("textItem04Cost: 2000", bought);

			// A second tap now meets a price of 2000 against 200 coins. On desktop this shows no
			// alert, changes no coins and stays in the item shop.
			string tooFew = session.Run("tap buttonItemPurchase04", "wait 0.5", "show");
			Assert.DoesNotContain("alert", tooFew);
			Assert.Contains("state SHOP_ITEMS_STATE", tooFew);
			Assert.Contains("textCoinsAvailable02: 200", tooFew);

			// Desktop has no alert button leading to the coin shop, so it is reached through
			// buttonBuyCoins.
			Assert.Contains("state SHOP_COINS_STATE", session.Run("tap buttonBuyCoins", "wait 2", "show"));
			session.NoErrors();
		}

		// At the top level (MAX_POW_LEVEL 6, or 9 lives or megabombs) the price reads "max" and a tap
		// buys nothing, however many coins there are.
		[Fact]
		public void ShopRefusesItemsAtTheirMaximum() { Fresh.Run(ShopAtMaximum); }

		private static void ShopAtMaximum()
		{
			// 50000 coins is far more than any price, so the refusals can only come from the saved
			// levels and counts, not from a lack of coins.
			Session session = InShop(false, "availableCoins", 50000, "coinsLevel", 6, "lifeCount", 9, "megabombCount", 9,
				"wpnFlameThrowerLevel", 6);
			string shop = session.Run("show");
			Assert.Contains("textItem01Cost: max", shop);
			Assert.Contains("textShopLifeUpCost: max", shop);
			Assert.Contains("textShopMegabombCost: max", shop);
			// Items with no saved level still show a number, which shows the "max" text belongs
			// only to the maxed ones.
			Assert.Contains("textItem02Cost: 750", shop);
			Assert.NotNull(Host.Find("eItem01Levels4"));

			string taps = session.Run("tap buttonItemPurchase01", "tap buttonItemPurchase05", "tap buttonItemPurchase06",
				"tap buttonShopExtender", "wait 0.5", "tap buttonItemPurchase11", "wait 0.5", "show");
			Assert.DoesNotContain("alert", taps);
			Assert.Contains("textItem09Cost: max", taps);
			Assert.Contains("textCoinsAvailable02: 50000", taps);
			// The static fields keep their saved values, confirming that none of the taps bought
			// anything.
			Assert.Equal(6, LoopHandler.coinsLevel);
			Assert.Equal(9, LoopHandler.lifeCount);
			Assert.Equal(9, LoopHandler.megabombCount);
			session.NoErrors();
		}

		private static Session InCoinShop(bool desktop, int coins)
		{
			Session session = InShop(desktop, "availableCoins", coins);
			session.Run("tap buttonBuyCoins", "wait 2");
			Assert.Equal(LoopHandler.SHOP_COINS_STATE, LoopHandler.loopMainState);
			return session;
		}

		[Fact]
		public void CoinPackFailsOnAndroidAndKeepsTheCoins() { Fresh.Run(CoinPackAndroid); }

		private static void CoinPackAndroid()
		{
			// Starting with 100 coins makes any change easy to see. On Android the purchase fails
			// and the count stays at exactly 100.
			Session session = InCoinShop(false, 100);
			string failed = session.Run("tap buttonCoinsPurchase01", "wait 0.5", "show");
			Assert.Contains("alert: Purchase Failed: Your recent purchase has failed! Please try later. [Ok]", failed);
			string after = session.Run("alert Ok", "wait 0.5", "show");
			Assert.Contains("textCoinsAvailable03: 100", after);
			Assert.Equal(100, LoopHandler.availableCoins);
			session.NoErrors();
		}

		[Fact]
		public void CoinPackAddsItsCoinsOnDesktop() { Fresh.Run(CoinPackDesktop); }

		private static void CoinPackDesktop()
		{
			Session session = InCoinShop(true, 100);
			// Two packs bought in a row add 255000 together (100 + 255000 = 255100), with no
			// alert.
			string bought = session.Run("tap buttonCoinsPurchase01", "wait 0.5", "tap buttonCoinsPurchase05", "wait 0.5", "show");
			Assert.Contains("textCoinsAvailable03: 255100", bought);
			Assert.DoesNotContain("alert", bought);
			session.NoErrors();
		}

		// A purchase the store has paid for (only a test can put one there): it is consumed, its
		// coins are added and saved, and the player is told.
		[Fact]
		public void PaidCoinPackAddsAndSavesItsCoins() { Fresh.Run(PaidCoinPack); }

		private static void PaidCoinPack()
		{
			Session session = InCoinShop(false, 100);
			// The paid purchase is registered before the tap, so tapping that pack goes through
			// the paid path instead of the failure seen above.
			GoogleIAB.AddPaidPurchase("aapocalypse_buy.coins.02");
			string paid = session.Run("tap buttonCoinsPurchase02", "wait 0.5");
			Assert.Contains("* alert: Purchase Done: Your recent purchased item has been received! [Ok]", paid);
			Assert.Contains("* alert: New Reward:: You earned 15000 Coins!! [Ok]", paid);
			// There are two alerts, "Purchase Done" and "New Reward", and each needs its own Ok.
			string after = session.Run("alert Ok", "alert Ok", "wait 0.5", "show");
			// 100 + 15000 = 15100 is shown, and the saved file holds both the new total and the
			// amount purchased.
			Assert.Contains("textCoinsAvailable03: 15100", after);
			Assert.Contains("availableCoins\t15100", File.ReadAllText(session.PrefsFile));
			Assert.Contains("purchasedCoinsAmount\t15000", File.ReadAllText(session.PrefsFile));
			session.NoErrors();
		}

		// With a banner up (created by a run, which goes back to the menu): Cancel keeps the ads,
		// "Remove Now!" spends 40000 coins, destroys the banner and hides the button, saved.
		[Fact]
		public void RemoveAdsAsksThenSpends40000CoinsAndRemovesTheAds() { Fresh.Run(RemoveAdsAndroid); }

		private static void RemoveAdsAndroid()
		{
			// HowToOff adds howToOn 0 to the saved data, because this test plays a Beginner run
			// before it reaches the remove-ads button.
			Session session = new Session(false, Session.HowToOff("availableCoins", 45000));
			session.ToMainMenu();
			Assert.Contains("* ad: banner phone_320x50 created", session.Run("tap buttonStart", "wait 2", "tap buttonRunBeginner", "wait 5"));
			// Pause, then buttonMenu01 returns to the main menu, then Start goes back to the stage
			// select, where buttonRemoveAds is found.
			session.Run("tap buttonPause", "wait 1", "tap buttonMenu01", "wait 4", "tap buttonStart", "wait 2");

			string asked = session.Run("tap buttonRemoveAds", "wait 0.5", "show");
			Assert.Contains("alert: Remove All Ads!: You can now remove all Ads from the game! [Remove Now!] [Cancel]", asked);
			string cancelled = session.Run("alert Cancel", "wait 0.5", "show");
			// The output of "show" lists the buttons on screen, so finding the button name means
			// it is still shown.
			Assert.Contains("buttonRemoveAds", cancelled);
			Assert.Contains("textCoinsAvailable01: 45000", cancelled);

			string removed = session.Run("tap buttonRemoveAds", "wait 0.5", "alert Remove Now!", "wait 0.5", "show");
			Assert.Contains("* ad: banner destroyed", removed);
			Assert.DoesNotContain("buttonRemoveAds", removed);
			// 45000 − 40000 = 5000. Both the no-ads flag and the new total are written to the
			// prefs file.
			Assert.Contains("textCoinsAvailable01: 5000", removed);
			string saved = File.ReadAllText(session.PrefsFile);
			Assert.Contains("aapocalypse_content_1_no.ads\t1", saved);
			Assert.Contains("availableCoins\t5000", saved);
			session.NoErrors();
		}

		[Fact]
		public void RemoveAdsOnDesktopSpends40000CoinsAtOnce() { Fresh.Run(RemoveAdsDesktop); }

		private static void RemoveAdsDesktop()
		{
			// On desktop the tap spends the coins without asking. 40000 − 40000 = 0, which shows
			// the price is met exactly.
			Session session = AtStageSelect(true, "availableCoins", 40000);
			string removed = session.Run("tap buttonRemoveAds", "wait 0.5", "show");
			Assert.DoesNotContain("alert", removed);
			Assert.DoesNotContain("buttonRemoveAds", removed);
			Assert.Contains("textCoinsAvailable01: 0", removed);
			Assert.Contains("aapocalypse_content_1_no.ads\t1", File.ReadAllText(session.PrefsFile));
			session.NoErrors();
		}

		// Too few coins: remove ads says how many are needed and changes nothing; free coins finds
		// no video.
		[Fact]
		public void RemoveAdsWithTooFewCoinsAndFreeCoinsWithoutVideo() { Fresh.Run(TooFewCoinsAndNoVideo); }

		private static void TooFewCoinsAndNoVideo()
		{
			// 39999 is one coin short of the 40000 price, so the alert asks for 40000 and nothing
			// is spent.
			Session session = AtStageSelect(false, "availableCoins", 39999);
			string tooFew = session.Run("tap buttonRemoveAds", "wait 0.5", "show");
			Assert.Contains("alert: Remove All Ads?: Earn 40000 coins to remove all Ads from the game. [Ok]", tooFew);
			string after = session.Run("alert Ok", "wait 0.5", "show");
			Assert.Contains("buttonRemoveAds", after);
			Assert.Contains("textCoinsAvailable01: 39999", after);

			// On Android, free coins only reports that no video is available. The coin count stays
			// the same after the alert is dismissed.
			string video = session.Run("tap buttonFreeCoins", "wait 0.5", "show");
			Assert.Contains("alert: Video Unavailable: Please try again in a few minutes. [Ok]", video);
			Assert.Contains("textCoinsAvailable01: 39999", session.Run("alert Ok", "wait 0.5", "show"));
			session.NoErrors();
		}
	}
}
