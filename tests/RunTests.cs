/*
 * Drives the game through a Session with typed commands ("tap", "wait", "hold", "key", "axis",
 * "tilt", "rightclick", "show") and checks three things: the static game state, the screen text
 * that "show" returns, and the saved prefs file. Each fact hands its body to Fresh.Run. AtMainMenu
 * and AtStageSelect build a session with how-to off plus the given saved name/value pairs, then
 * move it to their screen. The game-over fact writes one prefs file and runs two starts on it in
 * order, so the second reads what the first saved. Many checks depend on wait lengths chosen so
 * that the notice, a tip or an obstacle has come by then.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

namespace Tests
{
	// A run from its start to its end: the notice, the player's controls and robot mode, the how-to
	// tips, pause, game over with retry and menu, and the run's counters on the HUD.
	public class RunTests
	{
		/// <summary>
		/// Saved data is given as alternating name and value, as in Advanced; how-to is turned off
		/// on top of it.
		/// </summary>
		private static Session AtMainMenu(bool desktop, params object[] saved)
		{
			Session session = new Session(desktop, Session.HowToOff(saved));
			session.ToMainMenu();
			return session;
		}

		private static Session AtStageSelect(bool desktop, params object[] saved)
		{
			Session session = new Session(desktop, Session.HowToOff(saved));
			session.ToStageSelect();
			return session;
		}

		// The first three core missions done: the advanced run is allowed.
		private static readonly object[] Advanced = { "destroyCore01Ach", 1, "destroyCore02Ach", 1, "destroyCore03Ach", 1 };

		/// <summary>
		/// Reads PlayerHandler.objectTransform on each call, so after a respawn it gives the new
		/// player's position.
		/// </summary>
		private static Vector3 Player()
		{
			return PlayerHandler.objectTransform.position;
		}

		[Fact]
		public void ARunStartsAfterItsNoticeAndItsDistanceAndScoreGrow() { Fresh.Run(RunStartsAfterItsNotice); }

		private static void RunStartsAfterItsNotice()
		{
			Session session = AtStageSelect(false);
			// 2.5 s after the tap the notice is still up: the stage waits, and distance stays 0
			// until it goes.
			string notice = session.Run("tap buttonRunBeginner", "wait 2.5", "show");
			Assert.Contains("state PLAY_STATE", notice);
			Assert.Contains("startGameText: GET READY!", notice);
			Assert.Equal(StageHandler.WAITING, StageHandler.stageState);
			Assert.Equal(0, StageHandler.distTraveled);

			// By 5 s from the tap the notice is gone, and the HUD's score line matches
			// ScoreHandler.currentScore exactly.
			string running = session.Run("wait 2.5", "show");
			Assert.DoesNotContain("GET READY!", running);
			Assert.Equal(StageHandler.UPDATING, StageHandler.stageState);
			int distance = StageHandler.distTraveled;
			long score = ScoreHandler.currentScore;
			Assert.True(distance > 0 && score > 0, distance + " m, " + score + " pts");
			Assert.Contains("textPlayScore: " + score + "\n", running);

			string later = session.Run("wait 3", "show");
			// More than 30 m in 3 s means the run moves faster than 10 m a second.
			Assert.True(StageHandler.distTraveled > distance + 30, StageHandler.distTraveled + " m");
			Assert.True(ScoreHandler.currentScore > score);
			Assert.Contains("textPlayScore: " + ScoreHandler.currentScore + "\n", later);
			session.NoErrors();
		}

		[Fact]
		public void OnAndroidTheButtonsJumpAndShootTiltSteersAndTheOfferStartsRobotMode() { Fresh.Run(AndroidControls); }

		private static void AndroidControls()
		{
			// An advanced run, whose first level may offer robot mode: with the fixed seed it does
			// when the main menu has shown for 14 more frames (its title's jitter draws random
			// numbers each frame).
			Session session = AtMainMenu(false, Advanced);
			// 0.47 s is 14 frames at 30 a second (14 / 30 ≈ 0.467). Any other wait changes the
			// random draws, and with them whether the first level offers the invincibility button
			// checked below.
			session.Run("wait 0.47", "tap buttonStart", "wait 2", "tap buttonRunAdvanced", "wait 4");
			Assert.Equal(StageHandler.UPDATING, StageHandler.stageState);

			session.Run("tap buttonActionJump", "wait 0.2");
			// Above 1 unit 0.2 s into the jump, and exactly back on the ground (y 0) a second
			// after it.
			Assert.True(Player().y > 1, "height " + Player().y);
			session.Run("wait 0.8");
			Assert.Equal(0, Player().y);

			Assert.Equal(30, PlayerHandler.currentGunShoots);
			// Holding shoot for one second takes 5 of the 30 shots, and the HUD shows the 25 left.
			string shot = session.Run("hold buttonActionShoot 1", "show");
			Assert.Equal(25, PlayerHandler.currentGunShoots);
			Assert.Contains("textShootLeft: [ 25 ]", shot);
			// A touch that is let go stops the shooting.
			session.Run("wait 1");
			Assert.Equal(25, PlayerHandler.currentGunShoots);

			Assert.Equal(0, Player().x);
			// A positive tilt moves him towards -x. Half a second at 0.5 takes him to the lateral
			// limit, where he is held.
			session.Run("tilt 0.5", "wait 0.5", "tilt 0");
			Assert.Equal(-PlayerHandler.PLAYER_LATERAL_LIMIT, Player().x);

			string offer = session.Run("wait 1", "show");
			Assert.Contains("buttonInvincibilityInGame", offer);
			Assert.False(PlayerHandler.enableExoskeleton);
			string robot = session.Run("tap buttonInvincibilityInGame", "wait 1", "show");
			Assert.True(PlayerHandler.enableExoskeleton);
			Assert.Equal(PlayerHandler.LIVE, PlayerHandler.state);
			Assert.DoesNotContain("buttonInvincibilityInGame", robot);
			Assert.DoesNotContain("buttonActionShoot", robot);
			Assert.DoesNotContain("textShootLeft", robot);
			// Its two guns fire at an angle, each towards the other's side.
			bool leftward = false, rightward = false;
			// Checks for up to 30 frames, about a second. Each pass notes the x of every taken
			// robot shot, waits one frame, then compares: any shot that moved towards -x sets
			// leftward, towards +x sets rightward.
			for (int i = 0; i < 30 && !(leftward && rightward); i++)
			{
				Dictionary<ShootHandler, float> shots = new Dictionary<ShootHandler, float>();
				foreach (GameObject go in EngineHost.SceneObjects)
				{
					ShootHandler gun = go.GetComponent<ShootHandler>();
					if (gun != null && !gun.isFree && gun.type == ShootHandler.TYPE_EXOSKELETON) shots[gun] = gun.transform.position.x;
				}
				session.Run("wait 0.0333");
				foreach (KeyValuePair<ShootHandler, float> gun in shots)
				{
					leftward |= gun.Key.transform.position.x < gun.Value;
					rightward |= gun.Key.transform.position.x > gun.Value;
				}
			}
			Assert.True(leftward && rightward, "leftward " + leftward + " rightward " + rightward);
			// The suit takes what he runs into (20 of its 100) instead of him.
			bool hit = false;
			// Each frame compares the suit's life before and after. A drop of 20 or more while he
			// still lives counts as the hit. If the suit's time ends first, the loop stops with
			// hit false and the assert fails.
			for (float life = PlayerHandler.exoskeletonLife; PlayerHandler.enableExoskeleton && !hit; life = PlayerHandler.exoskeletonLife)
			{
				session.Run("wait 0.0333");
				hit = life - PlayerHandler.exoskeletonLife >= 20 && PlayerHandler.state == PlayerHandler.LIVE;
			}
			Assert.True(hit);
			session.NoErrors();
		}

		[Fact]
		public void OnDesktopTheUpKeyJumpsTheMouseShootsTheAxisSteersAndTheRightButtonStartsRobotMode() { Fresh.Run(DesktopControls); }

		private static void DesktopControls()
		{
			Session session = AtStageSelect(true);
			session.Run("tap buttonRunBeginner", "wait 4.5");
			Assert.Equal(StageHandler.UPDATING, StageHandler.stageState);

			session.Run("key up", "wait 0.2");
			Assert.True(Player().y > 1, "height " + Player().y);
			session.Run("wait 0.8");
			Assert.Equal(0, Player().y);

			string shot = session.Run("hold buttonActionShoot 1", "show");
			Assert.Equal(25, PlayerHandler.currentGunShoots);
			Assert.Contains("textShootLeft: [ 25 ]", shot);
			session.Run("wait 1");
			Assert.Equal(25, PlayerHandler.currentGunShoots);

			// The desktop axis steers opposite to the phone's tilt: -1 takes him to the +x limit
			// and 1 to the -x limit.
			session.Run("axis -1", "wait 0.5", "axis 0");
			Assert.Equal(PlayerHandler.PLAYER_LATERAL_LIMIT, Player().x);
			session.Run("axis 1", "wait 0.5", "axis 0");
			Assert.Equal(-PlayerHandler.PLAYER_LATERAL_LIMIT, Player().x);

			// The right button starts robot mode.
			Assert.False(PlayerHandler.enableExoskeleton);
			string robot = session.Run("rightclick", "wait 1", "show");
			Assert.True(PlayerHandler.enableExoskeleton);
			Assert.DoesNotContain("buttonActionShoot", robot);
			Assert.DoesNotContain("textShootLeft", robot);
			session.NoErrors();
		}

		[Fact]
		public void WithHowToOnTheTipsPauseLevelZeroAndResumeGoesThroughThem() { Fresh.Run(TipsPauseLevelZero); }

		private static void TipsPauseLevelZero()
		{
			// A first start: how-to is on.
			Session session = new Session();
			session.ToMainMenu();
			session.Run("tap buttonStart", "wait 2", "tap buttonRunBeginner", "wait 4");
			// A first start runs level 0, the level that shows the tips.
			Assert.Equal(0, StageHandler.currentLevel);
			string[] tips = { "GREETINGS DOCTOR", "BOT CONTROLS", "MOVE & JUMP", "ACTION BUTTONS", "GRAB A COIN",
				"AVOID OBSTACLES", "GRAB THE STAR", "UPGRADE WEAPONS", "USE MEGABOMBS", "INVINCIBILITY", "DEFEAT BOSS!" };
			string first = session.Run("show");
			// The first tip pauses the game, shown with its resume button only; the player stays
			// exactly where he was for a second.
			Assert.Contains("buttons: buttonResume02\n  howToText: " + tips[0] + "\n", first);
			Assert.True(LoopHandler.gameInPause);
			Vector3 stopped = Player();
			session.Run("wait 1");
			Assert.Equal(stopped, Player());
			// Back is refused on every tip, and the music goes on.
			for (int i = 1; i < tips.Length; i++)
				Assert.Contains("state PLAY_STATE\nbuttons: buttonResume02\n  howToText: " + tips[i] + "\nmusic: low_down_60_loop\n",
					session.Run("tap buttonResume02", "wait 0.5", "key escape", "wait 0.5", "show"));

			// Resuming past the last tip hides the tips, brings back the play buttons and lets the
			// run go on: more than 5 units in a second.
			string resumed = session.Run("tap buttonResume02", "wait 0.5", "show");
			Assert.DoesNotContain("howToText", resumed);
			Assert.Contains("buttons: buttonPause, buttonActionJump, buttonActionShoot", resumed);
			Assert.False(LoopHandler.gameInPause);
			session.Run("wait 1");
			Assert.True(Player().z < stopped.z - 5, "z " + Player().z);
			string saved = File.ReadAllText(session.PrefsFile);
			// All eleven tips are saved as "howTo" + index + "-show" with value 2, from howTo0 to
			// howTo10.
			for (int i = 0; i < tips.Length; i++)
				Assert.Contains("howTo" + i + "-show\t2\n", saved);
			session.NoErrors();
		}

		// The saved data that the second start reads again: one file per test process, named alike
		// by the fresh loads of the tests.
		private static readonly string GameOverPrefs =
			Path.Combine(Path.GetTempPath(), "run-gameover-" + System.Environment.ProcessId + ".txt");

		[Fact]
		public void GameOverShowsTheStatsSavesThemPostsTheScoreAndOffersRetryAndMenu()
		{
			// Seeds the shared file with how-to off and 100 coins. The finally deletes it
			// whichever of the two starts fails.
			File.WriteAllText(GameOverPrefs, "howToOn\t0\navailableCoins\t100\n");
			try
			{
				// The order is needed: TheCoinsAndMissionsAreKept reads only what this first start
				// saved.
				Fresh.Run(PlayTwoRunsToTheirGameOver);
				Fresh.Run(TheCoinsAndMissionsAreKept);
			}
			finally
			{
				File.Delete(GameOverPrefs);
			}
		}

		private static void PlayTwoRunsToTheirGameOver()
		{
			// Signed in on the splash, so that the score is posted.
			Session session = new Session(false, GameOverPrefs);
			// After 14 s on the splash the sign-in button is tapped; the command output reports it
			// with a "* signed in" line.
			Assert.Contains("* signed in", session.Run("wait 14", "tap buttonGPlusSignIn", "wait 2"));
			// Shooting ahead kills an alien; the player runs on till he meets an obstacle.
			session.Run("tap buttonStart", "wait 2", "tap buttonRunBeginner", "wait 3", "hold buttonActionShoot 6", "wait 19");
			// From 3 s on, six seconds of shooting and then 19 s more: by then he has met an
			// obstacle and is dead.
			Assert.Equal(PlayerHandler.DEAD, PlayerHandler.state);
			string over = session.Run("show");
			Assert.Contains("state GAMEOVER_STATE\nbuttons: buttonRetry, buttonMenu02\n", over);
			int distance = StageHandler.distTraveled, coins = ScoreHandler.coinsCollectedCount;
			long score = ScoreHandler.currentScore;
			// Exactly one alien killed. The stats screen below shows it, the distance, no stars,
			// the coins and the total score.
			Assert.True(distance > 0 && coins > 0 && ScoreHandler.enemiesKilledCount == 1, distance + " m, " + coins + " coins");
			Assert.Contains("textStatBonusPlaytime: Distance : " + distance + "m\n", over);
			Assert.Contains("textStatEnemiesKilled: Aliens Killed : 1\n", over);
			Assert.Contains("textStatStarsPicked: : 0 x 50 coins\n", over);
			Assert.Contains("textStatCoinsCollected: : +" + coins + " coins\n", over);
			Assert.Contains("textStatTotalScore: Total Score : " + score + " pts\n", over);
			string saved = File.ReadAllText(GameOverPrefs);
			// The run's coins are added to the 100 seeded, and the nine core missions are saved,
			// each at 0.
			Assert.Contains("availableCoins\t" + (100 + coins) + "\n", saved);
			Assert.Contains("aliensSmashedCount\t1\n", saved);
			for (int i = 1; i <= 9; i++)
				Assert.Contains("destroyCore0" + i + "Ach\t0\n", saved);

			// Retry: a fresh run, which goes on (it is not ended at once by the last one's end).
			string retried = session.Run("tap buttonRetry", "wait 3", "show");
			// Retry starts a new run, with its own notice, rather than ending at once on the last
			// run's state.
			Assert.Contains("state PLAY_STATE", retried);
			Assert.Contains("startGameText: GET READY!", retried);
			session.Run("wait 6");
			Assert.Equal(LoopHandler.PLAY_STATE, LoopHandler.loopMainState);
			Assert.Equal(PlayerHandler.LIVE, PlayerHandler.state);
			Assert.True(StageHandler.distTraveled > 0);

			// This one ends too (no input); Menu goes back to the main menu.
			session.Run("wait 8");
			Assert.Equal(LoopHandler.GAMEOVER_STATE, LoopHandler.loopMainState);
			string menu = session.Run("tap buttonMenu02", "wait 2.5", "show");
			Assert.Contains("state MAIN_STATE\nbuttons: buttonStart", menu);
			// The leaderboard keeps the best score posted: the first run's.
			Assert.Contains("* leaderboards shown: " + SocialGaming.BEGINNER_HIGHSCORES_LB_ID + "=" + score + "\n",
				session.Run("tap buttonSocialGaming", "wait 1"));
			// Closes the host before the error check, ending this start before the second fresh
			// load opens the same file.
			session.Host.Close();
			session.NoErrors();
		}

		private static void TheCoinsAndMissionsAreKept()
		{
			Session session = new Session(false, GameOverPrefs);
			session.ToMainMenu();
			// Loaded from the file the first start wrote: one alien smashed, the first core
			// mission still 0, and more than the seeded 100 coins.
			Assert.Equal(1, LoopHandler.aliensSmashedCount);
			Assert.Equal(0, LoopHandler.destroyCore01Ach);
			int coins = LoopHandler.availableCoins;
			Assert.True(coins > 100);
			// The stage select shows the loaded coin count.
			Assert.Contains("textCoinsAvailable01: " + coins + "\n", session.Run("tap buttonStart", "wait 2", "show"));
			session.NoErrors();
		}

		[Fact]
		public void OnDesktopGameOverOffersRetryAndMenuByClick() { Fresh.Run(DesktopGameOver); }

		private static void DesktopGameOver()
		{
			Session session = AtStageSelect(true);
			// With no input, a beginner run is at its game over 14 s after the tap.
			session.Run("tap buttonRunBeginner", "wait 14");
			Assert.Contains("state GAMEOVER_STATE\nbuttons: buttonRetry, buttonMenu02\n", session.Run("show"));
			// Retry brings up the notice again; 9 s on he still lives, and 10 s after that this
			// run ends too.
			Assert.Contains("startGameText: GET READY!", session.Run("tap buttonRetry", "wait 3", "show"));
			session.Run("wait 6");
			Assert.Equal(PlayerHandler.LIVE, PlayerHandler.state);
			session.Run("wait 10");
			Assert.Equal(LoopHandler.GAMEOVER_STATE, LoopHandler.loopMainState);
			Assert.Contains("state MAIN_STATE\nbuttons: buttonStart", session.Run("tap buttonMenu02", "wait 2.5", "show"));
			session.NoErrors();
		}

		[Fact]
		public void TheHudCountsTheRunsDistanceKillsCoinsAndScoreAndTheNextRunCountsFromZero() { Fresh.Run(HudCountsTheRun); }

		private static void HudCountsTheRun()
		{
			Session session = AtStageSelect(false, "availableCoins", 100);
			// Shooting for six seconds from 3 s in kills exactly one alien, and the HUD shows the
			// smashed message with x 1.
			string killed = session.Run("tap buttonRunBeginner", "wait 3", "hold buttonActionShoot 6", "show");
			Assert.Equal(1, ScoreHandler.enemiesKilledCount);
			Assert.Contains("textEnemyMsg: Aliens Smashed\n  textEnemyCount: x 1\n", killed);
			// One point each 2 m, and the alien's points on top.
			Assert.True(ScoreHandler.currentScore > StageHandler.distTraveled / 2, ScoreHandler.currentScore + " pts, " + StageHandler.distTraveled + " m");
			Assert.Contains("textPlayScore: " + ScoreHandler.currentScore + "\n", killed);
			// Seven more seconds are enough to pick up coins; the HUD count and score follow the
			// live values.
			string picked = session.Run("wait 7", "show");
			Assert.True(ScoreHandler.coinsCollectedCount > 0);
			Assert.Contains("textCoinsCount: " + ScoreHandler.coinsCollectedCount + "\n", picked);
			Assert.Contains("textPlayScore: " + ScoreHandler.currentScore + "\n", picked);

			// Left for the menu, the run is not saved; the next one counts from zero.
			session.Run("tap buttonPause", "wait 1", "tap buttonMenu01", "wait 2.5");
			// Back through the stage select to a new beginner run, 4.5 s in, past its notice.
			string next = session.Run("tap buttonStart", "wait 2", "tap buttonRunBeginner", "wait 4.5", "show");
			Assert.Equal(0, ScoreHandler.enemiesKilledCount);
			Assert.Equal(0, ScoreHandler.coinsCollectedCount);
			Assert.Contains("textPlayScore: " + ScoreHandler.currentScore + "\n", next);
			// With no kills and no coins, the score is the distance halved by integer division:
			// 101 m gives 50 points.
			Assert.True(ScoreHandler.currentScore == StageHandler.distTraveled / 2, ScoreHandler.currentScore + " pts, " + StageHandler.distTraveled + " m");
			Assert.Contains("textCoinsCount: 0\n", next);
			Assert.DoesNotContain("Aliens Smashed", next);

			// Its game over shows and saves its own counts only.
			string over = session.Run("wait 7", "show");
			// This run ends within 7 s with no input; its stats show 0 kills and only its own
			// coins.
			Assert.Contains("state GAMEOVER_STATE", over);
			Assert.Contains("textStatEnemiesKilled: Aliens Killed : 0\n", over);
			Assert.Contains("textStatCoinsCollected: : +" + ScoreHandler.coinsCollectedCount + " coins\n", over);
			string saved = File.ReadAllText(session.PrefsFile);
			Assert.Contains("aliensSmashedCount\t0\n", saved);
			// Only this run's coins are added to the 100. The first run, left by the menu, added
			// none.
			Assert.Equal(100 + ScoreHandler.coinsCollectedCount, LoopHandler.availableCoins);
			session.NoErrors();
		}

		[Fact]
		public void PauseIsRefusedDuringTheNoticeAndTheTips() { Fresh.Run(PauseIsRefused); }

		private static void PauseIsRefused()
		{
			Session session = new Session();
			session.ToMainMenu();
			// how-to is on here, and 2.5 s after the tap the notice is still up.
			session.Run("tap buttonStart", "wait 2", "tap buttonRunBeginner", "wait 2.5");
			Assert.Equal(StageHandler.WAITING, StageHandler.stageState);
			// Escape during the notice leaves the run in PLAY_STATE, with the notice still shown.
			string notice = session.Run("key escape", "wait 0.5", "show");
			Assert.Contains("state PLAY_STATE", notice);
			Assert.Contains("startGameText: GET READY!", notice);
			// Nor is it remembered for when the run begins.
			string tip = session.Run("wait 1", "key escape", "wait 1", "show");
			// A second after an escape pressed during the notice, the first tip is up and not a
			// pause screen.
			Assert.Contains("state PLAY_STATE\nbuttons: buttonResume02\n  howToText: GREETINGS DOCTOR\n", tip);
			Assert.Contains("howToText: BOT CONTROLS", session.Run("tap buttonResume02", "wait 0.5", "show"));
			session.NoErrors();
		}

		[Fact]
		public void AnAdvancedRunPostsToItsBoardAndBackRetriesItOnlyOnceTheGameOverIsSaved() { Fresh.Run(AdvancedGameOver); }

		private static void AdvancedGameOver()
		{
			Session session = new Session(false, Session.HowToOff(Advanced));
			// Signs in on the splash so the score is posted, then starts an advanced run, which
			// Advanced's saved missions allow.
			session.Run("wait 14", "tap buttonGPlusSignIn", "wait 2", "tap buttonStart", "wait 2", "tap buttonRunAdvanced");
			// With no input the player meets an obstacle within 12 s.
			for (int i = 0; i < 12 * 30 && LoopHandler.loopMainState != LoopHandler.GAMEOVER_STATE; i++) session.Run("wait 0.0333");
			// Reads the score right at game over, for the leaderboard check at the end.
			long score = ScoreHandler.currentScore;
			Assert.True(score > 0);
			// Back at once does nothing while the screen comes up and the run is not saved yet.
			session.Run("key escape");
			Assert.DoesNotContain("aliensSmashedCount", File.ReadAllText(session.PrefsFile));
			session.Run("wait 1");
			Assert.Equal(LoopHandler.GAMEOVER_STATE, LoopHandler.loopMainState);
			// A second later the game over is still shown and the run is saved, with 0 aliens.
			Assert.Contains("aliensSmashedCount\t0\n", File.ReadAllText(session.PrefsFile));
			// Then back retries, in the same mode.
			string retried = session.Run("key escape", "wait 3", "show");
			Assert.Contains("state PLAY_STATE", retried);
			Assert.Contains("startGameText: GET READY!", retried);
			Assert.Equal(StageHandler.ADVANCED_MODE, StageHandler.stageMode);

			// Leaves the retried run early through pause and menu. The advanced board then still
			// shows the first run's score.
			session.Run("wait 2", "tap buttonPause", "wait 1", "tap buttonMenu01", "wait 2.5");
			Assert.Contains("* leaderboards shown: " + SocialGaming.ADVANCED_HIGHSCORES_LB_ID + "=" + score + "\n",
				session.Run("tap buttonSocialGaming", "wait 1"));
			session.NoErrors();
		}

		[Fact]
		public void OnAndroidPauseResumesByButtonAndBackAndLeavesForTheMenu() { Fresh.Run(AndroidPause); }

		private static void AndroidPause()
		{
			Session session = AtStageSelect(false);
			// Five seconds after the tap, past the notice, so the pause button is on screen.
			session.Run("tap buttonRunBeginner", "wait 5");
			PausesResumesAndLeaves(session);
		}

		[Fact]
		public void OnDesktopPauseResumesByClickAndEscapeAndLeavesForTheMenu() { Fresh.Run(DesktopPause); }

		private static void DesktopPause()
		{
			Session session = AtStageSelect(true);
			session.Run("tap buttonRunBeginner", "wait 5");
			PausesResumesAndLeaves(session);
		}

		// Pauses by the button and resumes by the other, pauses and resumes by the key (Android's
		// back), then pauses and leaves for the menu.
		private static void PausesResumesAndLeaves(Session session)
		{
			// Pausing shows resume and menu, stops the music and freezes the distance for two
			// seconds.
			string paused = session.Run("tap buttonPause", "wait 1", "show");
			Assert.Contains("state PAUSE_STATE\nbuttons: buttonResume01, buttonMenu01\n", paused);
			Assert.Contains("music: none", paused);
			Assert.True(LoopHandler.gameInPause);
			int distance = StageHandler.distTraveled;
			session.Run("wait 2");
			Assert.Equal(distance, StageHandler.distTraveled);

			// Resuming brings back the play buttons and music, and the distance grows again.
			string resumed = session.Run("tap buttonResume01", "wait 1", "show");
			Assert.Contains("state PLAY_STATE\nbuttons: buttonPause", resumed);
			Assert.Contains("music: low_down_60_loop", resumed);
			Assert.False(LoopHandler.gameInPause);
			Assert.True(StageHandler.distTraveled > distance);

			// Escape toggles: one press pauses, the next resumes, and the player is still alive.
			Assert.Contains("state PAUSE_STATE", session.Run("key escape", "wait 1", "show"));
			Assert.Contains("state PLAY_STATE", session.Run("key escape", "wait 1", "show"));
			Assert.Equal(PlayerHandler.LIVE, PlayerHandler.state);

			session.Run("tap buttonPause", "wait 1");
			// Leaving by the menu removes the player and clears the pause flag.
			string menu = session.Run("tap buttonMenu01", "wait 2.5", "show");
			Assert.Contains("state MAIN_STATE\nbuttons: buttonStart", menu);
			Assert.True(PlayerHandler.objectTransform == null);
			Assert.False(LoopHandler.gameInPause);
			session.NoErrors();
		}
	}
}
