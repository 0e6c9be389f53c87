/*
 * Exposes the scene's manager through a static field from Awake until OnDestroy, starts the
 * blackhole ambient sound in Start, stops and releases it on destroy, and returns to the hub on
 * Quit.
 */
using UnityEngine;

public class BlackholeMinigameManager : MonoBehaviour {

	static BlackholeMinigameManager instance;
	EvsaTecEvent backgroundMusic;

	public static BlackholeMinigameManager GetInstance(){
		return instance;
	}

	void Awake(){
		instance = this;
	}

	void Start () {
		InitializeBackgroundMusic();
	}	

	void InitializeBackgroundMusic(){
		backgroundMusic = EvsaTecHelper.GetEvent("event:/Ambient/ambBlackhole",false);
		backgroundMusic.Start();
	}

	void DisableBackgroundMusic(){
		backgroundMusic.StopAndReleaseEvent();
	}

	public void Quit(){
		SpaceLoader.LoadScene(SceneType.Hub);
	}

	void OnDestroy(){
		DisableBackgroundMusic();
		instance = null;
	}
}
