/*
 * Component holding a direction value for an object, -1 until set.
 */
using UnityEngine;

[System.Serializable]
public class BlockedEnv : MonoBehaviour
{
	#region Instance variables

	public int objectDir = -1;
	
	#endregion

}
