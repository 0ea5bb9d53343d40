using UnityEngine;

namespace Example
{
	// Scene 1, the game, as ../shared/scene.md lists it: the camera, the audio, the stage side
	// (StageScene) and the menus and HUD (UiScene).
	public static class GameScene
	{
		public static void Build()
		{
			// PlayerHandler finds the camera by name, StageHandler and LoopHandler by its tag. It
			// starts where StageHandler puts it for the menus.
			Camera camera = Example.Build.Camera("Camera", StageHandler.CAM_MENU_POS);
			camera.transform.eulerAngles = StageHandler.CAM_MENU_ROT;

			// AudioManager's Awake copies both sources into its statics.
			GameObject audioObject = Example.Build.Object("AudioManager", null, Vector3.zero);
			AudioManager audio = audioObject.AddComponent<AudioManager>();
			audio.ASMusic = Example.Build.Object("ASMusic", audioObject.transform, Vector3.zero).AddComponent<AudioSource>();
			audio.ASMusic.loop = true;
			audio.ASMusic.playOnAwake = false;
			audio.ASSounds = Example.Build.Object("ASSounds", audioObject.transform, Vector3.zero).AddComponent<AudioSource>();
			audio.ASSounds.playOnAwake = false;

			// The stage, what outlives a run beside it (StreetPlane among them) and the prefabs.
			StageHandler stage = StageScene.Build(camera);

			UiScene.Build(camera, stage);
		}
	}
}
