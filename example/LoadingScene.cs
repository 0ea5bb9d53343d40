using UnityEngine;

namespace Example
{
	// Scene 0, the loading screen: a camera, and GameLoader on the loading text's own object.
	public static class LoadingScene
	{
		public static void Build()
		{
			Camera camera = Example.Build.Camera("Camera", Vector3.zero);
			// The loading text is a root object: only roots outlive the load (DontDestroyOnLoad).
			TextMesh loading = Example.Build.Text("loading", null, new Vector3(0, 0, 10), "Loading...");
			TextMesh timer = Example.Build.Text("timer", camera.transform, new Vector3(0, -1, 10), "Please wait");
			GameLoader loader = loading.gameObject.AddComponent<GameLoader>();
			loader.loadingTextMesh = loading;
			loader.timerTextMesh = timer;
		}
	}
}
