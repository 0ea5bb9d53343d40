/*
 * Forwards the renderer's visibility events to whichever of the three scripts is assigned, checked
 * in the order enemy, element, ragdoll.
 */
using UnityEngine;

[System.Serializable]
public class VisibilityHandler : MonoBehaviour {
	public EnemyHandler enemyScript;
	public ElementHandler elementScript;
	public RagdollHandler ragdollScript;
	
	public void OnBecameVisible() {
		if (enemyScript != null) {
			if (!enemyScript.isVisible) enemyScript.isVisible = true;
		} else if (elementScript != null) {
			if (!elementScript.isVisible) elementScript.isVisible = true;
		} else if (ragdollScript != null) {
			if (!ragdollScript.isVisible) ragdollScript.isVisible = true;
		}
	}
	
	/// <summary>
	/// Acts only on objects already marked visible, so something spawned off screen is not freed
	/// before it has been seen.
	/// </summary>
	public void OnBecameInvisible() {	
		if (enemyScript != null) {
			if (enemyScript.isVisible) enemyScript.FreeElement();
		} else if (elementScript != null) {
			if (elementScript.isVisible) elementScript.FreeElement();
		} else if (ragdollScript != null) {
			// A ragdoll is only flagged for removal rather than freed here.
			if (ragdollScript.isVisible) ragdollScript.toDestroy = true;
		}
	}
}
