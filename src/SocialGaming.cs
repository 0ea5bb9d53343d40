using UnityEngine;

/// <summary>
/// The game's wrapper of the games service (sign-in, leaderboards, achievements), through the
/// engine's Social API. The ids are placeholders to replace with the game's own.
/// </summary>
public static class SocialGaming
{
	static public string BEGINNER_HIGHSCORES_LB_ID = "YOUR_BEGINNER_HIGHSCORES_LB_ID";
	static public string ADVANCED_HIGHSCORES_LB_ID = "YOUR_ADVANCED_HIGHSCORES_LB_ID";

	/// <summary>
	/// One achievement per mission, LoopHandler.destroyCore01Ach to destroyCore09Ach.
	/// </summary>
	static private string[] DESTROY_CORE_ACH_IDS = new string[]
	{
		"YOUR_DESTROY_CORE_01_ACH_ID",
		"YOUR_DESTROY_CORE_02_ACH_ID",
		"YOUR_DESTROY_CORE_03_ACH_ID",
		"YOUR_DESTROY_CORE_04_ACH_ID",
		"YOUR_DESTROY_CORE_05_ACH_ID",
		"YOUR_DESTROY_CORE_06_ACH_ID",
		"YOUR_DESTROY_CORE_07_ACH_ID",
		"YOUR_DESTROY_CORE_08_ACH_ID",
		"YOUR_DESTROY_CORE_09_ACH_ID"
	};

	static private bool signInRequested = false;
	static private bool[] achievementReported = new bool[9];

	static public bool IsPlayerAuthenticated()
	{
		return Social.localUser.authenticated;
	}

	/// <summary>
	/// The player asked to sign in (the splash's sign-in button). The answer comes later.
	/// </summary>
	static public void AuthenticatePlayer()
	{
		signInRequested = true;
		if (!IsPlayerAuthenticated())
			Social.localUser.Authenticate(ProcessAuthentication);
	}

	/// <summary>
	/// Signs in again a player who asked to sign in and is no longer signed in. A player who closed
	/// the sign-in panel is left alone.
	/// </summary>
	static public void CheckConnectionToGooglePlus()
	{
		if (signInRequested && !IsPlayerAuthenticated())
			Social.localUser.Authenticate(ProcessAuthentication);
	}

	/// <summary>
	/// The social button. A player not signed in signs in first, and the view shows once signed in.
	/// </summary>
	static public void ShowLeaderboards()
	{
		if (IsPlayerAuthenticated())
		{
			Social.ShowLeaderboardUI();
		}
		else
		{
			signInRequested = true;
			Social.localUser.Authenticate(ShowLeaderboardsAfterSignIn);
		}
	}

	static public void ShowAchievements()
	{
		if (IsPlayerAuthenticated())
		{
			Social.ShowAchievementsUI();
		}
		else
		{
			signInRequested = true;
			Social.localUser.Authenticate(ShowAchievementsAfterSignIn);
		}
	}

	/// <summary>
	/// Called every frame of play: each mission done is reported once, as its achievement.
	/// </summary>
	static public void UpdateSocialGaming()
	{
		if (!IsPlayerAuthenticated())
			return;

		ReportAchievement(0, LoopHandler.destroyCore01Ach);
		ReportAchievement(1, LoopHandler.destroyCore02Ach);
		ReportAchievement(2, LoopHandler.destroyCore03Ach);
		ReportAchievement(3, LoopHandler.destroyCore04Ach);
		ReportAchievement(4, LoopHandler.destroyCore05Ach);
		ReportAchievement(5, LoopHandler.destroyCore06Ach);
		ReportAchievement(6, LoopHandler.destroyCore07Ach);
		ReportAchievement(7, LoopHandler.destroyCore08Ach);
		ReportAchievement(8, LoopHandler.destroyCore09Ach);
	}

	/// <summary>
	/// This wrapper holds no textures or other assets, so there is nothing to let go of before
	/// LoopHandler's CleanUp.
	/// </summary>
	static public void UnloadUnusedGameAssets()
	{
	}

	/// <summary>
	/// Clear Data: the achievements are reported again from the missions kept.
	/// </summary>
	static public void ClearSocialGamingData()
	{
		int i;
		for (i = 0; i < achievementReported.Length; i++)
			achievementReported[i] = false;
	}

	/// <summary>
	/// A finished run's score goes to the leaderboard of its mode, when the player is signed in.
	/// </summary>
	static public void PostScore(int score, string leaderboardID)
	{
		if (IsPlayerAuthenticated())
			Social.ReportScore(score, leaderboardID, ProcessReport);
	}

	static private void ReportAchievement(int index, int missionDone)
	{
		if (missionDone == 1 && !achievementReported[index])
		{
			achievementReported[index] = true;
			Social.ReportProgress(DESTROY_CORE_ACH_IDS[index], 100.0, ProcessReport);
		}
	}

	static private void ShowLeaderboardsAfterSignIn(bool success)
	{
		if (success)
			Social.ShowLeaderboardUI();
	}

	static private void ShowAchievementsAfterSignIn(bool success)
	{
		if (success)
			Social.ShowAchievementsUI();
	}

	/// <summary>
	/// Nothing waits on the answers: a player who did not sign in stays signed out, and the
	/// service keeps the best score itself.
	/// </summary>
	static private void ProcessAuthentication(bool success)
	{
	}

	static private void ProcessReport(bool success)
	{
	}
}
