using UnityEngine;

/// <summary>
/// Sits on a door's OPEN_DOOR trigger, tagged door_enter or door_exit as PlayerHandler reads it,
/// with the door's Animation, which holds the OPEN_ANIMATION clip.
/// </summary>
[System.Serializable]
public class ObjectHandler : MonoBehaviour
{
	// Raised by PlayerHandler when it enters a door trigger; the door of that tag opens and
	// lowers the flag.
	[System.NonSerialized] public static bool needDoorEnterAnim;
	[System.NonSerialized] public static bool needDoorExitAnim;

	[System.NonSerialized] public static string OPEN_ANIMATION = "Open";

	public void Update()
	{
		if (LoopHandler.gameInPause)
			return;

		if (needDoorEnterAnim && CompareTag(StageHandler.DOOR_ENTER))
		{
			needDoorEnterAnim = false;
			OpenDoor();
		}
		else if (needDoorExitAnim && CompareTag(StageHandler.DOOR_EXIT))
		{
			needDoorExitAnim = false;
			OpenDoor();
		}
	}

	/// <summary>
	/// The passage blocks are reused, so the clip starts from the closed door on every pass.
	/// </summary>
	private void OpenDoor()
	{
		animation.Rewind(OPEN_ANIMATION);
		animation.Play(OPEN_ANIMATION);
	}
}
