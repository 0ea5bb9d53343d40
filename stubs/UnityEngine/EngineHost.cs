// The host's side of the engine stand-in (not a Unity type): scene builders, frames, the input for
// the next frame, and what the stand-ins report back.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class EngineHost
	{
		public static float FrameTime = 1f / 30f;
		public static RuntimePlatform Platform = RuntimePlatform.Android;

		public static Touch[] Touches = new Touch[0];
		public static bool MouseHeld;
		public static bool MouseDown;
		public static bool RightMouseHeld;
		public static bool RightMouseDown;
		public static Vector3 MousePosition;
		public static HashSet<string> KeysDown = new HashSet<string>();
		public static float HorizontalAxis;
		public static Vector3 Acceleration;

		public static event Action<string> Reported;
		public static bool QuitRequested;
		public static List<string> Errors = new List<string>();

		public static void RegisterScene(int index, Action build) { Engine.builders[index] = build; }

		// What Application.LoadLevel does, but at once.
		public static void LoadScene(int index) { Engine.LoadScene(index); }

		// One frame: posted actions, Start, FixedUpdate, triggers, Update, coroutines, animations,
		// LateUpdate, visibility, due destroys, then a pending level load.
		public static void Step() { Engine.Step(); }

		public static void SetScreen(int width, int height, float dpi)
		{
			Screen.w = width;
			Screen.h = height;
			Screen.d = dpi;
		}

		public static void SetPrefsFile(string path) { PlayerPrefs.Use(path); }

		public static void Seed(int seed) { Random.Reseed(seed); }

		public static void Report(string message)
		{
			Action<string> handler = Reported;
			if (handler != null) handler(message);
		}

		// Runs the action at the start of the next Step.
		public static void Post(Action action) { Engine.posted.Add(action); }

		public static IEnumerable<GameObject> SceneObjects
		{
			get
			{
				List<GameObject> live = new List<GameObject>();
				foreach (GameObject go in Engine.objects)
					if (Engine.InScene(go)) live.Add(go);
				return live;
			}
		}

		// A prefab root: it and everything parented under it stay out of the scene until instantiated.
		public static GameObject CreatePrefab(string name)
		{
			GameObject go = new GameObject(name);
			go.prefabRoot = true;
			return go;
		}
	}
}
