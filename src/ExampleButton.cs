/*
 * Loads a scene when this object is touched, unless a load is already running.
 */
using UnityEngine;

public class ExampleButton : MonoBehaviour {
	public string scene;

	void Start() {
		GetComponent<UnityInputDetectorBehaviour>().OnTouch += OnTouch;
	}
	void OnTouch (UnityInputDetectorTouch touch) {
		if (!Loader.IsLoading()) {
			// The scene name is matched case-insensitively; Enum.Parse throws if it names no
			// SceneType.
			SpaceLoader.LoadScene((SceneType)System.Enum.Parse(typeof(SceneType), scene, true));
		}
	}
}
