/*
 * Drives the engine from typed lines. The constructor sets up EngineHost: the platform, the prefs
 * file, the seed and the message echo. It then registers the builders of scenes 0 and 1, each of
 * which records its number in Level, and loads scene 0. Execute splits a line into a command and
 * its argument. The input commands set EngineHost's input state, step one or more frames through
 * Frame, and then clear that state. Frame also prints any errors not yet shown. Show scans the
 * scene objects and reports the level, the loop state, the visible buttons and texts, any open
 * alert and the music.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

namespace Example
{
	// The host's part of the engine: registers the two scenes, starts scene 0, runs the frames and
	// turns the typed commands into the player's input; `show` prints what the screen shows.
	public class Host
	{
		/// <summary>
		/// Indexed by LoopHandler's state number; StateName falls back to the bare number outside
		/// this range.
		/// </summary>
		public static readonly string[] StateNames = {
			"SPLASH_STATE", "MAIN_STATE", "CREDITS_STATE", "STAGE_STATE", "SHOP_ITEMS_STATE",
			"SHOP_COINS_STATE", "PLAY_STATE", "PAUSE_STATE", "GAMEOVER_STATE" };

		private readonly TextWriter output;
		private readonly bool desktop;
		/// <summary>
		/// Counts how many of EngineHost.Errors have already been printed, so Frame prints each
		/// error only once.
		/// </summary>
		private int errorsShown;
		/// <summary>
		/// Stays -1 until a registered scene builder runs; Show prints the music only while it is
		/// 1.
		/// </summary>
		public int Level = -1;
		public bool Quit { get { return EngineHost.QuitRequested; } }

		public Host(bool desktop, string prefsFile, int seed, TextWriter output)
		{
			this.desktop = desktop;
			this.output = output;
			EngineHost.Platform = desktop ? RuntimePlatform.WindowsPlayer : RuntimePlatform.Android;
			EngineHost.SetPrefsFile(prefsFile);
			EngineHost.Seed(seed);
			EngineHost.Reported += message => output.WriteLine("* " + message);
			// Each builder records its scene number before building, so Level follows every
			// LoadScene.
			EngineHost.RegisterScene(0, () => { Level = 0; LoadingScene.Build(); });
			EngineHost.RegisterScene(1, () => { Level = 1; GameScene.Build(); });
			EngineHost.LoadScene(0);
		}

		public void Execute(string line)
		{
			// A null separator array splits on any whitespace, and empty entries are dropped, so
			// runs of spaces count as one.
			string[] words = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0 || Quit) return;
			// Everything after the command word, rejoined with single spaces so that names with
			// spaces still match; null when the line has one word, which Number reads as 0.
			string argument = words.Length > 1 ? string.Join(" ", words, 1, words.Length - 1) : null;
			switch (words[0])
			{
				case "wait": Wait(Number(argument)); break;
				case "show": output.Write(Show()); break;
				case "tap": Press(argument, 0); break;
				case "hold":
					if (words.Length != 3) { output.WriteLine("usage: hold NAME SECONDS"); return; }
					Press(words[1], Number(words[2]));
					break;
				case "key":
					// The key is down for exactly one frame and then released.
					EngineHost.KeysDown.Add((argument ?? "").ToLowerInvariant());
					Frame();
					EngineHost.KeysDown.Clear();
					break;
				case "rightclick":
					EngineHost.RightMouseHeld = EngineHost.RightMouseDown = true;
					Frame();
					EngineHost.RightMouseHeld = EngineHost.RightMouseDown = false;
					break;
				case "tilt": EngineHost.Acceleration = new Vector3(Number(argument), 0, 0); break;
				case "axis": EngineHost.HorizontalAxis = Number(argument); break;
				case "alert":
					if (!EtceteraAndroid.AnswerAlert(argument)) output.WriteLine("no open alert has a button " + argument);
					break;
				default: output.WriteLine("unknown command: " + line.Trim()); break;
			}
		}

		// The program ends: the engine writes the saved data, as Unity does when the player leaves.
		public void Close()
		{
			PlayerPrefs.Save();
		}

		public void Wait(float seconds)
		{
			// Rounded to whole frames: 0.5 s at a 0.02 s frame time gives 25. The loop stops early
			// once a quit is requested.
			int frames = (int)Math.Round(seconds / EngineHost.FrameTime);
			for (int i = 0; i < frames && !Quit; i++) Frame();
		}

		private static float Number(string text)
		{
			return float.Parse(text ?? "0", CultureInfo.InvariantCulture);
		}

		private void Frame()
		{
			EngineHost.Step();
			for (; errorsShown < EngineHost.Errors.Count; errorsShown++)
				output.WriteLine("error: " + EngineHost.Errors[errorsShown]);
		}

		// A touch (Android) or a click (desktop) on the named visible object, held for a time.
		private void Press(string name, float seconds)
		{
			// An alert is modal, as on the phone: the screen behind it takes no touch.
			if (EtceteraAndroid.openAlert != null) { output.WriteLine("an alert is open: answer it first"); return; }
			GameObject target = Find(name);
			if (target == null) { output.WriteLine("nothing visible is named " + name); return; }
			Collider collider = target.GetComponent<Collider>();
			// Aims at the collider's centre when there is one; Find returns only objects with a
			// renderer, so the fallback always has one.
			Bounds bounds = collider != null ? collider.bounds : target.GetComponent<Renderer>().bounds;
			Vector3 point = Camera.main.WorldToScreenPoint(bounds.center);
			// At least one frame, so a tap (0 s) is a single frame in which the press begins.
			int frames = Math.Max(1, (int)Math.Round(seconds / EngineHost.FrameTime));
			for (int i = 0; i < frames && !Quit; i++)
			{
				if (desktop)
				{
					EngineHost.MousePosition = point;
					// Only the first frame is a new press; later frames keep it held, just as the
					// touch turns Stationary.
					EngineHost.MouseDown = i == 0;
					EngineHost.MouseHeld = true;
				}
				else
				{
					Touch touch = new Touch();
					touch.position = new Vector2(point.x, point.y);
					touch.phase = i == 0 ? TouchPhase.Began : TouchPhase.Stationary;
					EngineHost.Touches = new Touch[] { touch };
				}
				Frame();
			}
			// Cleared afterwards so that the next frame sees the release.
			EngineHost.MouseDown = EngineHost.MouseHeld = false;
			EngineHost.Touches = new Touch[0];
		}

		// A visible object of that name; a button that pulses down to clear can still be touched.
		public static GameObject Find(string name)
		{
			foreach (GameObject go in EngineHost.SceneObjects)
				if (go.name == name && go.GetComponent<Renderer>() != null && go.GetComponent<Renderer>().isVisible) return go;
			return null;
		}

		// Shown on screen: its renderer inside the camera's view and not faded out.
		public static bool Shown(GameObject go)
		{
			Renderer renderer = go.GetComponent<Renderer>();
			return renderer != null && renderer.isVisible
				&& (renderer.sharedMaterial == null || renderer.sharedMaterial.color.a > 0.01f);
		}

		public string Show()
		{
			StringBuilder screen = new StringBuilder();
			LoopHandler loop = null;
			List<string> buttons = new List<string>();
			List<string> texts = new List<string>();
			string music = "none";
			foreach (GameObject go in EngineHost.SceneObjects)
			{
				// The first LoopHandler found only shows that the game loop exists; the state
				// itself is read from LoopHandler's static.
				if (loop == null) loop = go.GetComponent<LoopHandler>();
				AudioManager audio = go.GetComponent<AudioManager>();
				// Checked before the visibility filter, since the audio object has no renderer.
				if (audio != null && audio.ASMusic.isPlaying && !audio.ASMusic.mute && audio.ASMusic.clip != null)
					music = audio.ASMusic.clip.name;
				if (!Shown(go)) continue;
				TextMesh text = go.GetComponent<TextMesh>();
				// An object with non-empty text is listed as text and never as a button; its line
				// breaks become " / " so each text stays on one line.
				if (text != null && !string.IsNullOrEmpty(text.text)) texts.Add(go.name + ": " + text.text.Replace("\n", " / "));
				else if (go.name.StartsWith("button") && go.GetComponent<Collider>() != null) buttons.Add(go.name);
			}
			screen.AppendLine("level " + Level + (loop == null ? "" : ", state " + StateName(LoopHandler.loopMainState)));
			screen.AppendLine("buttons: " + (buttons.Count == 0 ? "none" : string.Join(", ", buttons)));
			foreach (string text in texts) screen.AppendLine("  " + text);
			if (EtceteraAndroid.openAlert != null)
				screen.AppendLine("alert: " + EtceteraAndroid.openAlert);
			if (Level == 1) screen.AppendLine("music: " + music);
			return screen.ToString();
		}

		public static string StateName(int state)
		{
			return state >= 0 && state < StateNames.Length ? StateNames[state] : state.ToString();
		}
	}
}
