/*
 * Tracks the current and previous scene in statics and drives scene changes through Loader,
 * reacting to its three load stages. When the in-animation ends, it clears cached sound events,
 * unparents the FMOD listener and saves the ship's look. When loading ends, it reapplies that
 * look, attaches the listener to the hub ship in the hub and starts the new scene's music. When
 * the out-animation ends, it sets up the scene's back button.
 */
using UnityEngine;

public class SpaceLoader : MonoBehaviour {
	static SceneType currentScene;
	static SceneType previousScene = SceneType.None;

    void Awake(){
		// Each handler removes itself when it runs, so one SpaceLoader instance reacts to a single
		// load sequence.
		Loader.OnLoadAnimationInComplete += OnLoadAnimationInComplete;
		Loader.OnLoadSequenceComplete += OnLoadSequenceComplete;
		Loader.OnLoadAnimationOutComplete += OnLoadAnimationOutComplete;
    }

	public static SceneType GetPreviousScene (){
		return previousScene;
	}

	public static SceneType GetCurrentScene(){
		return currentScene;
	}

	public static void LoadScene(SceneType sceneType){
		previousScene = currentScene;
		currentScene = sceneType;
		// Scene names are the lowercase enum names, e.g. SceneType.Hub loads hub.
		LoadScene(sceneType.ToString().ToLower());
	}

	public static void LoadIntro(){
		LoadScene (SceneType.Intro);
	}

	static void LoadScene(string name){
		Loader.LoadScene(name);
	}

	void OnLoadAnimationInComplete (Loader loader){
		Loader.OnLoadAnimationInComplete -= OnLoadAnimationInComplete;
		EvsaTecEvent.CleanCachedEvents();

		EnsureFmodListenerIsNotDestroyed();
		SaveSpaceshipCustomizationForNextScene();
	}

	void SaveSpaceshipCustomizationForNextScene(){
		if (Spaceship.spaceship != null){
			SpaceshipCustomizationInterSceneSaver.SaveSpaceshipCustomization(Spaceship.spaceship);
		}
	}

	void EnsureFmodListenerIsNotDestroyed(){
		EvsaTecHelper.fmod_listener.transform.parent = null;
	}

	void OnLoadSequenceComplete (Loader loader){
		Loader.OnLoadSequenceComplete -= OnLoadSequenceComplete;
		LoadSpaceshipCustomizationFromPreviousScene();


		AttachFmodListenerToSpaceshipIfNecessary();

		if (IScene.currentScene != null){
			IScene.currentScene.InitializeMusic();
			IScene.currentScene.SceneLoaded();
		}
	}

	void LoadSpaceshipCustomizationFromPreviousScene(){
		if (Spaceship.spaceship != null){
			SpaceshipCustomizationInterSceneSaver.SetSpaceshipCustomizationTo(Spaceship.spaceship);
		}
	}

	void AttachFmodListenerToSpaceshipIfNecessary(){
		if (currentScene == SceneType.Hub){
			EvsaTecHelper.fmod_listener.transform.parent = HubShipManager.GetInstance().transform;
			EvsaTecHelper.fmod_listener.transform.localPosition = Vector3.zero;
		}
	}

	static void OnLoadAnimationOutComplete (Loader loader){
		Loader.OnLoadAnimationOutComplete -= OnLoadAnimationOutComplete;

		if (IScene.currentScene != null){
			IScene.currentScene.InitializeUIBackButton();
			IScene.currentScene.SplashScreenFadedOut();
		}
	}

	public static bool IsMinigame(SceneType sceneType){
		// Any scene type not listed below counts as a minigame.
		bool isMinigame = true;
		switch(sceneType){
			case SceneType.None:
			case SceneType.Hub:
			case SceneType.Earth:
			case SceneType.Intro:
			case SceneType.CsParentsPageLandscape:
				isMinigame = false;
			break;
		}
		return isMinigame;
	}
}
