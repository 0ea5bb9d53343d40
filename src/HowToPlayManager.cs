using System;
using UnityEngine;

[System.Serializable]
public class HowToPlayManager : MonoBehaviour
{
	[NonSerialized] public static int NONE = -1;

	/// <summary>
	/// The values of LoopHandler.howToTextsNeededList: 0 not shown yet, 1 due now (StageHandler
	/// marks every 0 as 1 at level 0), 2 shown. A saved 1 is read back as 0, so a tip cut short by
	/// quitting comes again.
	/// </summary>
	[NonSerialized] public static int TIP_NEEDED = 1;
	[NonSerialized] public static int TIP_SHOWN = 2;

	/// <summary>
	/// The eleven tips, in the order of LoopHandler.howToTextsNeededList.
	/// </summary>
	[NonSerialized] public static string[] HOW_TO_TEXTS = new string[]
	{
		"GREETINGS DOCTOR",
		"BOT CONTROLS",
		"MOVE & JUMP",
		"ACTION BUTTONS",
		"GRAB A COIN",
		"AVOID OBSTACLES",
		"GRAB THE STAR",
		"UPGRADE WEAPONS",
		"USE MEGABOMBS",
		"INVINCIBILITY",
		"DEFEAT BOSS!"
	};

	/// <summary>
	/// The tip's text, hidden (its object inactive) while no tip shows.
	/// </summary>
	public TextMesh howToText;

	private int currentTip = NONE;

	/// <summary>
	/// Shows the first tip still due.
	/// </summary>
	public void Init()
	{
		ShowNextTip();
	}

	/// <summary>
	/// Marks the tip on screen as shown and saves it, then shows the next tip still due. True when
	/// no tip is left (the tip is hidden and the game goes on), false when the next one shows: it
	/// asks LoopHandler for its how-to pause again, which puts its overlay state back to shown.
	/// </summary>
	public bool Clear()
	{
		if (currentTip != NONE)
		{
			LoopHandler.howToTextsNeededList[currentTip] = TIP_SHOWN;
			PlayerPrefs.SetInt("howTo" + currentTip + "-show", TIP_SHOWN);
			PlayerPrefs.Save();
		}

		ShowNextTip();
		if (currentTip != NONE)
		{
			LoopHandler.needHowToPlayPause = true;
		}

		return currentTip == NONE;
	}

	/// <summary>
	/// A run starts with no tip on screen.
	/// </summary>
	public void LoadInGameAssets()
	{
		HideTip();
	}

	/// <summary>
	/// Leaving play drops the tip, also one left on screen when the game was paused between tips.
	/// </summary>
	public void UnloadInGameAssets()
	{
		HideTip();
		howToText.text = "";
	}

	private void ShowNextTip()
	{
		int i;

		currentTip = NONE;
		for (i = 0; i < LoopHandler.howToTextsNeededList.Length; i++)
		{
			if (LoopHandler.howToTextsNeededList[i] == TIP_NEEDED)
			{
				currentTip = i;
				break;
			}
		}

		if (currentTip == NONE)
		{
			HideTip();
		}
		else
		{
			howToText.text = HOW_TO_TEXTS[currentTip];
			howToText.gameObject.SetActive(true);
		}
	}

	private void HideTip()
	{
		currentTip = NONE;
		howToText.gameObject.SetActive(false);
	}
}
