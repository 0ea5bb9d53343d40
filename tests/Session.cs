using System.IO;
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
	// The host as the start command runs it, fed typed commands, with what it printed kept.
	public class Session
	{
		public readonly StringWriter Output = new StringWriter();
		public readonly Host Host;
		public readonly string PrefsFile;
		private readonly bool desktop;

		public Session(bool desktop = false, string prefsFile = null)
		{
			this.desktop = desktop;
			PrefsFile = prefsFile ?? SavedData();
			Host = new Host(desktop, PrefsFile, 1, Output);
		}

		// A saved-data file holding the given keys and values ("availableCoins", 50000, ...).
		public static string SavedData(params object[] keysAndValues)
		{
			string path = Path.GetTempFileName();
			using (StreamWriter file = new StreamWriter(path))
				for (int i = 0; i + 1 < keysAndValues.Length; i += 2)
					file.Write(keysAndValues[i] + "\t" + keysAndValues[i + 1] + "\n");
			return path;
		}

		// A saved-data file with how-to off (no tips at level 0) and the given keys and values.
		public static string HowToOff(params object[] keysAndValues)
		{
			object[] all = new object[keysAndValues.Length + 2];
			all[0] = "howToOn";
			all[1] = 0;
			keysAndValues.CopyTo(all, 2);
			return SavedData(all);
		}

		// Runs the commands and answers what they printed.
		public string Run(params string[] commands)
		{
			int start = Output.GetStringBuilder().Length;
			foreach (string command in commands) Host.Execute(command);
			return Output.ToString().Substring(start);
		}

		// From the start through the loading screen and the splash (on Android the sign-in panel is
		// closed) to the main menu.
		public string ToMainMenu()
		{
			string printed = Run("wait 14");
			if (!desktop) printed += Run("tap buttonGPlusClose");
			printed += Run("wait 2");
			Assert.Equal(LoopHandler.MAIN_STATE, LoopHandler.loopMainState);
			return printed;
		}

		// On from the main menu to the stage select.
		public void ToStageSelect()
		{
			ToMainMenu();
			Run("tap buttonStart", "wait 2");
			Assert.Equal(LoopHandler.STAGE_STATE, LoopHandler.loopMainState);
		}

		public void NoErrors()
		{
			Assert.Empty(EngineHost.Errors);
		}
	}
}
