/*
 * Base controller for scenes that keeps a single static currentScene, wires the UI back button and
 * starts scene music. Awake replaces any previous currentScene and creates the FMOD listener.
 * Start runs the setup hooks only when SpaceLoader reports the Intro scene. Pressing Back
 * unsubscribes and deactivates the button. It then loads the Hub from most scenes, or the intro
 * from Hub and Earth, and plays an exit sound chosen by scene type.
 */
using UnityEngine;

public class IScene : MonoBehaviour
{	
	public static IScene currentScene
	{
		get; 
		private set;
	}
	
	[SerializeField]
	protected SceneType _sceneType;
	public SceneType sceneType
	{
		get { return _sceneType; }
		private set { }
	}
	
	protected virtual void Awake()
	{
		if(currentScene != null)
		{
			// Destroy on a component removes that component, not its GameObject.
			Destroy(currentScene);
			currentScene = null;
		}
		
		currentScene = this;

		EvsaTecHelper.CreateFMODListener();
	}

	void OnDestroy ()
	{
		// Cleared only if still registered, so a newer scene's registration is not wiped.
		if(this == currentScene)
			currentScene = null;
	}
	
	protected virtual void Start()
	{
		if(SpaceLoader.GetCurrentScene() == SceneType.Intro)
		{
			SceneLoaded();
			InitializeUIBackButton();
			InitializeMusic();
			SplashScreenFadedOut();
		}
	}
	
	public virtual void SceneLoaded()	
	{
		
	}
	
	public virtual void SplashScreenFadedOut()
	{
		
	}
	
	public void InitializeUIBackButton()
	{
		if(InGameUI.inGameUI != null)
		{
			InGameUI.inGameUI.ListenToBackButton("Back");
			InGameUI.inGameUI.OnUIElementTriggered += OnUIElementTriggered;
		}
	}

	public void InitializeMusic()
	{
		EvsaTecMusicManager.InitiateMusicManager (SpaceMusicSupplier.SupplyMusicClipForScene, "event:/Music/MusicPlayerFastFades");
		EvsaTecMusicManager.StartMusicFor (sceneType.ToString());
	}

	private void OnUIElementTriggered(UIElement uiElement)
	{
		if(uiElement.elementID == "Back")
		{
			// Unsubscribing before loading makes this scene react to Back at most once.
			InGameUI.inGameUI.OnUIElementTriggered -= OnUIElementTriggered;
			uiElement.Deactivate();
			
			if(sceneType != SceneType.Hub && sceneType!=SceneType.Earth )
			{				
				SpaceLoader.LoadScene(SceneType.Hub);
			}
			else
			{
				SpaceLoader.LoadIntro();
			}
			
			PlayUISound();
		}
	}
	
	private void PlayUISound()
	{
		if(SpaceLoader.IsMinigame(sceneType))
		{
			EvsaTecHelper.PlayOneShot ("event:/UI/uiExitPlanet");
		}
		else 
		{
			switch (sceneType) 
			{
			case SceneType.Hub:
				EvsaTecHelper.PlayOneShot ("event:/UI/uiExitHub");
				break;
				
			case SceneType.Earth:
				EvsaTecHelper.PlayOneShot ("event:/UI/uiHomeButton");
				break;			
			}			
		}
	}	
}
