// Stands in for UnityEngine.Application, Screen and Time: the platform and screen the host sets,
// level loading at the end of the frame, quit and URLs reported to the host, and frame time.
namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0,
		OSXPlayer = 1,
		WindowsPlayer = 2,
		OSXWebPlayer = 3,
		OSXDashboardPlayer = 4,
		WindowsWebPlayer = 5,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		PS3 = 9,
		XBOX360 = 10,
		Android = 11,
		LinuxPlayer = 13,
		FlashPlayer = 15,
		MetroPlayerX86 = 18,
		MetroPlayerX64 = 19,
		MetroPlayerARM = 20,
		WP8Player = 21,
		BB10Player = 22,
		PSP2 = 26,
	}

	public enum NetworkReachability
	{
		NotReachable = 0,
		ReachableViaCarrierDataNetwork = 1,
		ReachableViaLocalAreaNetwork = 2,
	}

	public static class Application
	{
		public static RuntimePlatform platform { get { return EngineHost.Platform; } }

		// The services behind the network are stand-ins, so the network is always there.
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }

		// The level loads at the end of the current frame.
		public static void LoadLevel(int index) { Engine.pendingLevel = index; }

		public static void Quit()
		{
			if (EngineHost.QuitRequested) return;
			EngineHost.QuitRequested = true;
			Engine.SendToAll("OnApplicationQuit");
			PlayerPrefs.Save();
			EngineHost.Report("quit");
		}

		public static void OpenURL(string url) { EngineHost.Report("open URL: " + url); }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class Screen
	{
		internal static int w = 1280, h = 720;
		internal static float d = 320f;

		public static int width { get { return w; } }
		public static int height { get { return h; } }
		public static float dpi { get { return d; } }
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
	}

	public static class Time
	{
		public static float deltaTime { get { return EngineHost.FrameTime; } }
		public static float time { get { return (float)Engine.time; } }
	}
}
