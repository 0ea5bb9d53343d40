/*
 * Each Fact passes a private static body to Fresh.Run, so the body works on a new copy of every
 * static. A body builds a Session and drives it with text commands such as wait, tap, alert and
 * show. It then checks the text that comes back, the host's Quit flag, the static fields of
 * LoopHandler and Social, and scene components found through EngineHost.SceneObjects. Every body
 * ends with session.NoErrors(). Two Facts use two fresh runs. The sign-in pair keeps them apart on
 * purpose. The settings pair links them only through a prefs file on disk.
 */
using System;
using System.IO;
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
	// The splash, the main menu, credits/settings, quit, more games, the social button, and the
	// music and sounds of the menus, driven through the host as the player types.
	public class MenuTests
	{
		/// <summary>
		/// A short wait for the polling loops below, which check state after each one. Sixty of
		/// them add up to about 2.04 seconds, so each loop is bounded at roughly two seconds.
		/// </summary>
		private const string OneFrame = "wait 0.034";

		// The saved data that a restart reads again: one file per test process, named alike by the
		// fresh loads of the tests that share it.
		private static readonly string RestartPrefs =
			Path.Combine(Path.GetTempPath(), "menu-restart-" + Environment.ProcessId + ".txt");

		/// <summary>
		/// The two bodies run in separate fresh loads, so the sign-in in the first cannot carry
		/// over into the second.
		/// </summary>
		[Fact]
		public void SplashLeadsThroughTheSignInPanelToTheMainMenu()
		{
			Fresh.Run(SignInFromTheSplash);
			Fresh.Run(CloseTheSignInPanel);
		}

		private static void SignInFromTheSplash()
		{
			Session session = new Session();
			// Twelve seconds of waiting pass the splash and reach the sign-in panel, while the
			// state still reads SPLASH_STATE.
			string panel = session.Run("wait 12", "show");
			Assert.Contains("state SPLASH_STATE", panel);
			Assert.Contains("buttons: buttonGPlusClose, buttonGPlusSignIn", panel);
			string after = session.Run("tap buttonGPlusSignIn", "wait 2", "show");
			Assert.Contains("* signed in: Local User", after);
			Assert.Contains("state MAIN_STATE", after);
			Assert.Contains("buttonStart", after);
			Assert.DoesNotContain("buttonGPlus", after);
			// Reading Social directly works here because the body runs inside the fresh load and
			// sees the same Social the game used.
			Assert.True(Social.localUser.authenticated);
			session.NoErrors();
		}

		private static void CloseTheSignInPanel()
		{
			Session session = new Session();
			string after = session.Run("wait 12", "tap buttonGPlusClose", "wait 2", "show");
			Assert.Contains("state MAIN_STATE", after);
			Assert.Contains("buttonStart", after);
			Assert.DoesNotContain("buttonGPlus", after);
			Assert.DoesNotContain("signed in", after);
			// This is false only because this body has its own fresh load; in the first body's
			// load the sign-in would still hold.
			Assert.False(Social.localUser.authenticated);
			session.NoErrors();
		}

		[Fact]
		public void SplashLeadsStraightToTheMainMenuOnDesktop() { Fresh.Run(SplashOnDesktop); }

		/// <summary>
		/// On desktop the splash leads straight to the menu with no panel: SPLASH_STATE still shows
		/// at 7 seconds and MAIN_STATE at 10. No GPlus text appears anywhere in the whole output.
		/// </summary>
		private static void SplashOnDesktop()
		{
			Session session = new Session(desktop: true);
			Assert.Contains("state SPLASH_STATE", session.Run("wait 7", "show"));
			string menu = session.Run("wait 3", "show");
			Assert.Contains("state MAIN_STATE", menu);
			Assert.Contains("buttonStart", menu);
			Assert.DoesNotContain("GPlus", session.Output.ToString());
			session.NoErrors();
		}

		[Fact]
		public void MainMenuLeadsToStageSelectAndCreditsAndQuitAsks() { Fresh.Run(MainMenuOnAndroid); }

		private static void MainMenuOnAndroid()
		{
			// The saved data sets aapocalypse_content_1_no.ads to 1, and Quit asks with an alert.
			// QuitRules starts from default data and gets the exit ad instead.
			Session session = new Session(prefsFile: Session.SavedData("aapocalypse_content_1_no.ads", 1));
			session.ToMainMenu();
			string stages = session.Run("tap buttonStart", "wait 1", "show");
			Assert.Contains("state STAGE_STATE", stages);
			Assert.Contains("buttonRunBeginner", stages);
			// Coming back from stage select gets 1.5 seconds, longer than the 1 second used to go
			// there.
			Assert.Contains("state MAIN_STATE", session.Run("tap buttonBack02", "wait 1.5", "show"));
			string credits = session.Run("tap buttonCredits", "wait 1", "show");
			Assert.Contains("state CREDITS_STATE", credits);
			Assert.Contains("buttonMusicOn", credits);
			Assert.Contains("textSpecialThanks: Special Thanks", credits);
			Assert.Contains("state MAIN_STATE", session.Run("tap buttonBack01", "wait 1.5", "show"));

			string asked = session.Run("tap buttonQuit", "wait 0.5", "show");
			Assert.Contains("alert: Quit Game: Do you really want to quit? [Quit] [Cancel]", asked);
			// Cancel closes the alert and leaves the game on the main menu with the host not quit.
			string cancelled = session.Run("alert Cancel", "wait 1", "show");
			Assert.DoesNotContain("alert:", cancelled);
			Assert.Contains("state MAIN_STATE", cancelled);
			Assert.False(session.Host.Quit);
			// A second Quit, confirmed through the alert, reports quitting and sets the host's
			// Quit flag.
			string quit = session.Run("tap buttonQuit", "wait 0.5", "alert Quit", "wait 1");
			Assert.Contains("* quit", quit);
			Assert.True(session.Host.Quit);
			session.NoErrors();
		}

		[Fact]
		public void MainMenuLeadsToStageSelectAndCreditsAndQuitsOnDesktop() { Fresh.Run(MainMenuOnDesktop); }

		private static void MainMenuOnDesktop()
		{
			Session session = new Session(desktop: true);
			session.ToMainMenu();
			Assert.Contains("state STAGE_STATE", session.Run("tap buttonStart", "wait 1", "show"));
			Assert.Contains("state MAIN_STATE", session.Run("tap buttonBack02", "wait 1.5", "show"));
			Assert.Contains("state CREDITS_STATE", session.Run("tap buttonCredits", "wait 1", "show"));
			Assert.Contains("state MAIN_STATE", session.Run("tap buttonBack01", "wait 1.5", "show"));
			// On desktop the quit report comes from the tap alone, with no wait and no alert.
			string quit = session.Run("tap buttonQuit");
			Assert.Contains("* quit", quit);
			Assert.DoesNotContain("alert", quit);
			Assert.True(session.Host.Quit);
			session.NoErrors();
		}

		// A Quit tap while the main menu still fades in is not taken; with the ads on, Quit shows
		// the exit ad instead of asking (the ad stand-in has none), and the game goes on.
		[Fact]
		public void QuitWaitsForTheFadeAndWithAdsShowsTheExitAd() { Fresh.Run(QuitRules); }

		private static void QuitRules()
		{
			Session session = new Session();
			session.ToMainMenu();
			LoopHandler loop = Loop();
			session.Run("tap buttonCredits", "wait 1", "tap buttonBack01");
			// After coming back from credits, this steps one short wait at a time, at most 60,
			// until the loop is in MAIN_STATE with sub-state UPDATE_STATE. The assert below shows
			// the main screen is then still fading in.
			for (int frames = 0; frames < 60 && (LoopHandler.loopMainState != LoopHandler.MAIN_STATE
				|| LoopHandler.loopSubState != LoopHandler.UPDATE_STATE); frames++)
				session.Run(OneFrame);
			Assert.Equal(ScreenTransition.START_FADE_IN, loop.mainScreenTransitionScript.state);
			// This first tap lands during the fade and does nothing. The wait gives any quit
			// output time to appear, and none does.
			Assert.DoesNotContain("quit", session.Run("tap buttonQuit", "wait 1"));

			// Once the fade has had a second, a tap is taken. With ads on by default it reports
			// the quit ad rather than an alert, and the game stays on the main menu.
			string quit = session.Run("tap buttonQuit", "wait 1", "show");
			Assert.Contains("* ad: quit interstitial", quit);
			Assert.DoesNotContain("alert", quit);
			Assert.Contains("state MAIN_STATE", quit);
			Assert.False(session.Host.Quit);
			session.NoErrors();
		}

		[Fact]
		public void SettingsHoldAcrossARestartAndClearDataResetsThem()
		{
			// The shared prefs file starts empty, and the finally deletes it even when an
			// assertion fails.
			File.WriteAllText(RestartPrefs, "");
			try
			{
				// The order matters: the first run turns the settings off, and the second must
				// find them off when it starts.
				Fresh.Run(TurnTheSettingsOff);
				Fresh.Run(RestartAndClearData);
			}
			finally
			{
				File.Delete(RestartPrefs);
			}
		}

		private static void TurnTheSettingsOff()
		{
			Session session = new Session(prefsFile: RestartPrefs);
			session.ToMainMenu();
			string off = session.Run("tap buttonCredits", "wait 1", "tap buttonHowToOn", "wait 0.5",
				"tap buttonMusicOn", "wait 0.5", "tap buttonSoundOn", "wait 0.5", "show");
			// Each settings button shows its Off name once tapped, and the menu music stops.
			Assert.Contains("buttonHowToOff, buttonMusicOff, buttonSoundOff", off);
			Assert.Contains("music: none", off);
			session.Host.Close();
			session.NoErrors();
		}

		private static void RestartAndClearData()
		{
			Session session = new Session(prefsFile: RestartPrefs);
			// The text from ToMainMenu is joined to the show output, so "music: none" may appear
			// at any point on the way to the menu.
			Assert.Contains("music: none", session.ToMainMenu() + session.Run("show"));
			Assert.Equal(0, LoopHandler.enableHowToPlay);
			Assert.Equal(0, LoopHandler.enableMusic);
			Assert.Equal(0, LoopHandler.enableSound);
			Assert.Contains("buttonHowToOff, buttonMusicOff, buttonSoundOff", session.Run("tap buttonCredits", "wait 1", "show"));

			string asked = session.Run("tap buttonClearData", "wait 0.5");
			Assert.Contains("alert: Clear Data: Do you really want to clear all the game's data? [Clear] [No]", asked);
			// Answering No keeps the saved settings, so music stays off.
			Assert.Contains("buttonMusicOff", session.Run("alert No", "wait 1", "show"));
			Assert.Equal(0, LoopHandler.enableMusic);

			session.Run("tap buttonClearData", "wait 0.5");
			// Clear resets the settings: no Off button names remain, the menu music plays again
			// and all three flags return to 1.
			string cleared = session.Run("alert Clear", "wait 1.5", "show");
			Assert.DoesNotContain("Off", cleared);
			Assert.Contains("music: low_down_60_loop", cleared);
			Assert.Equal(1, LoopHandler.enableHowToPlay);
			Assert.Equal(1, LoopHandler.enableMusic);
			Assert.Equal(1, LoopHandler.enableSound);
			// The text searched for is musicOn and 0 with a tab between them; after clearing, that
			// pair is gone from the file.
			Assert.DoesNotContain("musicOn\t0", File.ReadAllText(RestartPrefs));
			session.NoErrors();
		}

		[Fact]
		public void ClearDataResetsTheSettingsAtOnceOnDesktop() { Fresh.Run(ClearDataOnDesktop); }

		private static void ClearDataOnDesktop()
		{
			// Desktop, with music and sound saved as off and 500 coins saved.
			Session session = new Session(true, Session.SavedData("musicOn", 0, "soundOn", 0, "availableCoins", 500));
			session.ToMainMenu();
			Assert.Contains("buttonMusicOff, buttonSoundOff", session.Run("tap buttonCredits", "wait 1", "show"));
			// On desktop Clear Data acts at once, with no alert.
			string cleared = session.Run("tap buttonClearData", "wait 1.5", "show");
			Assert.DoesNotContain("alert", cleared);
			Assert.DoesNotContain("Off", cleared);
			Assert.Equal(1, LoopHandler.enableMusic);
			Assert.Equal(1, LoopHandler.enableSound);
			// Clearing resets the settings but leaves the saved coins at 500.
			Assert.Equal(500, LoopHandler.availableCoins);
			session.NoErrors();
		}

		[Fact]
		public void MoreGamesOpensTheStoreAndSocialShowsLeaderboardsAndAchievements() { Fresh.Run(MoreGamesAndSocial); }

		private static void MoreGamesAndSocial()
		{
			Session session = new Session();
			session.ToMainMenu();
			Assert.Contains("* open URL: market://", session.Run("tap buttonMoreGames", "wait 0.5"));
			string social = session.Run("tap buttonSocialGaming", "wait 0.5");
			Assert.Contains("* signed in: Local User", social);
			Assert.Contains("* leaderboards shown:", social);
			Assert.Contains("* achievements shown:", social);
			// The user is already signed in from the first tap, so no second sign-in is reported;
			// both views are still shown.
			string again = session.Run("tap buttonSocialGaming", "wait 0.5");
			Assert.DoesNotContain("signed in", again);
			Assert.Contains("* leaderboards shown:", again);
			Assert.Contains("* achievements shown:", again);
			Assert.Equal(LoopHandler.MAIN_STATE, LoopHandler.loopMainState);
			session.NoErrors();
		}

		// A pressed button and a fading screen come back to rest (RELEASED, NONE), and the screen
		// changes only once they have.
		[Fact]
		public void ButtonPressAndFadeEndBeforeTheScreenChanges() { Fresh.Run(PressAndFade); }

		private static void PressAndFade()
		{
			Session session = new Session();
			session.ToMainMenu();
			LoopHandler loop = Loop();
			ButtonStandardHandler credits = Host.Find("buttonCredits").GetComponent<ButtonStandardHandler>();
			session.Run("tap buttonCredits");
			// Right after the tap, the button has not come back to RELEASED and the main screen
			// has begun fading out.
			Assert.NotEqual(ButtonStandardHandler.RELEASED, credits.state);
			Assert.Equal(ScreenTransition.START_FADE_OUT, loop.mainScreenTransitionScript.state);
			int frames = 0;
			while (LoopHandler.loopMainState == LoopHandler.MAIN_STATE && frames++ < 60) session.Run(OneFrame);
			Assert.Equal(LoopHandler.CREDITS_STATE, LoopHandler.loopMainState);
			// More than five waits were needed, so the screen does not change on the tap's own
			// frame.
			Assert.True(frames > 5);
			Assert.Equal(ButtonStandardHandler.RELEASED, credits.state);
			Assert.Equal(ScreenTransition.NONE, loop.mainScreenTransitionScript.state);
			// After half a second the credits screen has finished its own transition.
			session.Run("wait 0.5");
			Assert.Equal(ScreenTransition.NONE, loop.creditsScreenTransitionScript.state);
			session.NoErrors();
		}

		// Music off: no music in the menus; sound off: no UI sound. Turned on, both come back.
		[Fact]
		public void MusicAndSoundsFollowTheSettings() { Fresh.Run(MusicAndSounds); }

		private static void MusicAndSounds()
		{
			// Music and sound are both saved as off before the menus load.
			Session session = new Session(prefsFile: Session.SavedData("musicOn", 0, "soundOn", 0));
			session.ToMainMenu();
			AudioManager audio = Audio();
			string menus = session.Run("show", "tap buttonStart", "wait 1.5", "show", "tap buttonBack02", "wait 1.5",
				"tap buttonCredits", "wait 1", "show");
			Assert.DoesNotContain("music: low", menus);
			Assert.DoesNotContain("music: mech", menus);
			Assert.False(audio.ASMusic.isPlaying);
			// With sound off, no taps on the way produced a one-shot.
			Assert.Equal(0, audio.ASSounds.oneShotCount);

			session.Run("tap buttonSoundOn", "wait 0.5");
			// The tap that turns sound on plays nothing itself.
			Assert.Equal(0, audio.ASSounds.oneShotCount);
			string on = session.Run("tap buttonMusicOn", "wait 1.5", "show");
			// The next tap, on music, plays the button sound now that sound is on, and the music
			// starts.
			Assert.Equal(1, audio.ASSounds.oneShotCount);
			Assert.Equal("ui_button_pressed", audio.ASSounds.lastOneShot.name);
			Assert.True(audio.ASMusic.isPlaying);
			Assert.Contains("music: " + audio.ASMusic.clip.name, on);
			session.NoErrors();
		}

		/// <summary>
		/// Returns the first scene object's LoopHandler, or null if none has one. State is read
		/// from LoopHandler's statics, but the screen transitions only through this instance.
		/// </summary>
		private static LoopHandler Loop()
		{
			foreach (GameObject go in EngineHost.SceneObjects)
				if (go.GetComponent<LoopHandler>() != null) return go.GetComponent<LoopHandler>();
			return null;
		}

		/// <summary>
		/// Returns the first AudioManager in the scene, or null, so its music and sound sources can
		/// be inspected.
		/// </summary>
		private static AudioManager Audio()
		{
			foreach (GameObject go in EngineHost.SceneObjects)
				if (go.GetComponent<AudioManager>() != null) return go.GetComponent<AudioManager>();
			return null;
		}
	}
}
