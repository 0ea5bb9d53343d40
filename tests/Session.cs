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

		public Session(bool desktop = false, string prefs = null)
		{
			Host = new Host(desktop, prefs ?? Path.GetTempFileName(), 1, Output);
		}

		// Runs the commands and answers what they printed.
		public string Run(params string[] commands)
		{
			int start = Output.GetStringBuilder().Length;
			foreach (string command in commands) Host.Execute(command);
			return Output.ToString().Substring(start);
		}

		public void NoErrors()
		{
			Assert.Empty(EngineHost.Errors);
		}
	}
}
