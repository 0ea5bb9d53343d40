using UnityEngine;

[System.Serializable]
public class ScoreHandler : MonoBehaviour
{
	/// <summary>
	/// The game-over screen reads each star as "x 50 coins".
	/// </summary>
	[System.NonSerialized] public static int STAR_COINS = 50;

	// The run's counters. StageHandler.SaveData adds coinsCollectedCount and enemiesKilledCount
	// to the saved totals, so Init and Clear set them back to zero for the next run.
	[System.NonSerialized] public static long currentScore;
	[System.NonSerialized] public static long lastScore;
	[System.NonSerialized] public static int enemiesKilledCount;
	[System.NonSerialized] public static int starsPickedCount;
	[System.NonSerialized] public static int coinsCollectedCount;

	private static bool starsFlushed;

	/// <summary>
	/// The in-game coin count: the same object as LoopHandler.textCoinsCount, which only places it.
	/// </summary>
	public TextMesh textCoinsCount;
	private int shownCoinsCount = -1;

	/// <summary>
	/// Adds the points to the run's score. Every caller passes false and Vector3.zero, so no
	/// points popup is shown at a position.
	/// </summary>
	public static void ComputeScore(int points, bool showPoints, Vector3 pointsPos)
	{
		currentScore += points;
	}

	/// <summary>
	/// Called once the run is over, right before the game-over texts read the counters: the stars
	/// picked join the coins here, once, so SaveData saves them with the coins.
	/// </summary>
	public static void FlushComboStats()
	{
		if (!starsFlushed)
		{
			coinsCollectedCount += starsPickedCount * STAR_COINS;
			starsFlushed = true;
		}
	}

	private static void ResetCounters()
	{
		currentScore = 0;
		// Differs from currentScore, so LoopHandler rewrites the score text.
		lastScore = -1;
		enemiesKilledCount = 0;
		starsPickedCount = 0;
		coinsCollectedCount = 0;
		starsFlushed = false;
	}

	public void Init()
	{
		ResetCounters();
	}

	/// <summary>
	/// The counters belong to one run, so a partial clear resets them as a full one does.
	/// </summary>
	public void Clear(bool full)
	{
		ResetCounters();
	}

	/// <summary>
	/// The coin count shows while a run is played, like the score text beside it, and is
	/// rewritten only when the count changes.
	/// </summary>
	public void Update()
	{
		bool show = LoopHandler.loopMainState == LoopHandler.PLAY_STATE && !LoopHandler.gameInPause;
		if (textCoinsCount.gameObject.activeSelf != show)
			textCoinsCount.gameObject.SetActive(show);

		if (show && coinsCollectedCount != shownCoinsCount)
		{
			textCoinsCount.text = "" + coinsCollectedCount;
			shownCoinsCount = coinsCollectedCount;
		}
	}
}
