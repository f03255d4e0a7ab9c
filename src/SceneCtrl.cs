using UnityEngine;

/// <summary>
/// Opens and closes the five screens.
/// </summary>
public class SceneCtrl : MonoBehaviour {
	public static SceneCtrl Instance;
	public enum SceneName { Title, Main, Help, Pause, End }
	public GameObject[] scenes;//按SceneName顺序

	void Awake () {
		Instance = this;
	}

	/// <summary>
	/// Closes every screen, then opens the one named.
	/// </summary>
	public void ChangeTo (SceneName name) {
		foreach(GameObject scene in scenes){
			scene.SetActive(false);
		}
		OpenScene(name);
	}

	public void OpenScene (SceneName name) {
		scenes[(int)name].SetActive(true);
	}

	public void CloseScene (SceneName name) {
		scenes[(int)name].SetActive(false);
	}
}
