/*
 * Shows loading text, waits four seconds, then loads scene 1. The loading text survives the scene
 * change and is removed once scene 1 reports it has loaded.
 */
using UnityEngine;

[System.Serializable]
public class GameLoader : MonoBehaviour {
	
	private float timer01 = 0;
	
	public TextMesh loadingTextMesh;
	public TextMesh timerTextMesh;
	
	public void Start() {
		DontDestroyOnLoad(loadingTextMesh.gameObject);
		loadingTextMesh.gameObject.SetActive(true);
		timerTextMesh.gameObject.SetActive(true);
	}
	
	public void Update() {
		if (timer01 >= 0) timer01 += Time.deltaTime;
		if (timer01 >= 4) {
			// Setting -1 stops the timer, so the scene is requested only once.
			timer01 = -1;
			Application.LoadLevel(1);
		}
	}
	
	public void OnLevelWasLoaded(int level) {
		if (level == 1) {
			loadingTextMesh.gameObject.SetActive(false);
			Destroy(loadingTextMesh.gameObject);
		}
	}
}
