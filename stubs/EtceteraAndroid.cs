// Stand-in for the Android native-dialog plugin that the scripts call as EtceteraAndroid (alerts
// and the rate-this-game prompt). No device screen exists here: an alert is told to the host through
// EngineHost.Report and stays open in openAlert until the host answers it with AnswerAlert; the
// pressed button's text then comes back to the game through alertButtonClickedEvent, next frame.
using System;
using System.Collections.Generic;
using UnityEngine;

public class EtceteraAndroid
{
	public static event Action<string> alertButtonClickedEvent;

	public class Alert
	{
		public string title;
		public string message;
		public string[] buttons;

		public override string ToString()
		{
			return title + ": " + message + " [" + string.Join("] [", buttons) + "]";
		}
	}

	// Alerts still waiting for an answer, the newest last (a new alert opens over an older one).
	private static List<Alert> alerts = new List<Alert>();
	private static bool reviewAsked = false;

	// The open alert the player sees (the newest one), or null when none is open.
	public static Alert openAlert
	{
		get { return alerts.Count > 0 ? alerts[alerts.Count - 1] : null; }
	}

	public static void showAlert(string title, string message, string positiveButton)
	{
		Open(title, message, new string[] { positiveButton });
	}

	public static void showAlert(string title, string message, string positiveButton, string negativeButton)
	{
		Open(title, message, new string[] { positiveButton, negativeButton });
	}

	private static void Open(string title, string message, string[] buttons)
	{
		Alert alert = new Alert();
		alert.title = title;
		alert.message = message;
		alert.buttons = buttons;
		alerts.Add(alert);
		EngineHost.Report("alert: " + alert);
	}

	// The host's answer to the open alert: closes it and sends the button's text to the game.
	// False (and nothing happens) when no alert is open or it has no such button.
	public static bool AnswerAlert(string button)
	{
		Alert alert = openAlert;
		if (alert == null || Array.IndexOf(alert.buttons, button) < 0)
			return false;
		alerts.RemoveAt(alerts.Count - 1);
		EngineHost.Post(delegate
		{
			if (alertButtonClickedEvent != null)
				alertButtonClickedEvent(button);
		});
		return true;
	}

	// The numbers and the flag tell the real service when and where to ask; with no clock and no
	// store here the prompt is told to the host the first time, and again only after a reset.
	public static void askForReview(int count1, int count2, int count3, string title, string message, bool option)
	{
		if (reviewAsked)
			return;
		reviewAsked = true;
		EngineHost.Report("review prompt: " + title + ": " + message);
	}

	public static void resetAskForReview()
	{
		reviewAsked = false;
	}
}
