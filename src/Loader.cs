using UnityEngine;
using System.Collections;

/// <summary>
/// Loads scenes behind the loading screen, one at a time. The screen (the "LoadingScreen" resource,
/// with its ILoaderAnimatedObjects) is kept across the load: it animates in, the level loads, and
/// it animates out and goes away, with an event after each stage.
/// </summary>
public class Loader : MonoBehaviour {
	public delegate void LoaderHandler(Loader loader);

	public static event LoaderHandler OnLoadAnimationInComplete;
	public static event LoaderHandler OnLoadSequenceComplete;
	public static event LoaderHandler OnLoadAnimationOutComplete;

	const string loadingScreenResource = "LoadingScreen";
	const float animationTime = 0.5f;

	static Loader currentLoader;
	string sceneName;
	bool levelLoaded;

	public static bool IsLoading(){
		return currentLoader != null;
	}

	/// <summary>
	/// Ignored while another load is under way.
	/// </summary>
	public static void LoadScene(string name){
		if (IsLoading()) {
			return;
		}
		GameObject loadingScreen = (GameObject)Instantiate(Resources.Load(loadingScreenResource));
		DontDestroyOnLoad(loadingScreen);
		currentLoader = loadingScreen.AddComponent<Loader>();
		currentLoader.sceneName = name;
		currentLoader.StartCoroutine(currentLoader.LoadSequence());
	}

	IEnumerator LoadSequence(){
		ILoaderAnimatedObject[] animatedObjects = GetComponentsInChildren<ILoaderAnimatedObject>();
		foreach (ILoaderAnimatedObject animatedObject in animatedObjects) {
			animatedObject.Play();
		}
		yield return new WaitForSeconds(animationTime);
		Raise(OnLoadAnimationInComplete);

		Application.LoadLevel(sceneName);
		while (!levelLoaded) {
			yield return null;
		}
		Raise(OnLoadSequenceComplete);

		foreach (ILoaderAnimatedObject animatedObject in animatedObjects) {
			LeanTween.scale(animatedObject.gameObject, Vector3.zero, animationTime);
		}
		yield return new WaitForSeconds(animationTime);
		currentLoader = null;
		Raise(OnLoadAnimationOutComplete);
		Destroy(gameObject);
	}

	void OnLevelWasLoaded(int level){
		levelLoaded = true;
	}

	void Raise(LoaderHandler handler){
		if (handler != null) {
			handler(this);
		}
	}
}
