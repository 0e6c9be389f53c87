using System.Linq;
using UnityEngine;
using Xunit;

public class LoadingTest
{
	/// <summary>The loading screen prefab: the SpaceLoader and a popping part.</summary>
	public static void LoadingScreen()
	{
		GameObject screen = World.Make("LoadingScreen");
		screen.Add<SpaceLoader>();
		World.Make("Panda", screen.transform).Add<PoppingAnimatedObject>();
		Player.AddResource("LoadingScreen", screen);
		screen.SetActive(true);
	}

	/// <summary>A level with its IScene and the in-game UI with its Back element, seen by a UI camera.</summary>
	public static void SceneWithUI(SceneType type)
	{
		World.MainCamera();
		World.Make("Scene").Add<IScene>("_sceneType", type).gameObject.Wake();
		GameObject uiCameraObject = World.Make("UICamera", null, new Vector3(100, 0, -10));
		Camera uiCamera = uiCameraObject.Add<Camera>("orthographic", true);
		uiCameraObject.Wake();
		GameObject ui = World.Make("InGameUI", null, new Vector3(100, 0, 0));
		ui.Add<InGameUISpace>("uiCamera", uiCamera);
		GameObject back = World.Make("Back", ui.transform, new Vector3(-4, 3, 0));
		back.Add<BoxCollider>();
		back.Add<UIStillImage>("elementID", "Back");
		back.Wake();
		GameObject bag = World.Make("Bag", ui.transform, new Vector3(4, -3, 0));
		GameObject counter = World.Make("Counter", bag.transform);
		counter.Add<MeshRenderer>();
		bag.Add<DRATEREX.UIContainer>("PlantMovePoint", World.Make("MovePoint", bag.transform, new Vector3(0, 2, 0)).Wake(),
			"PlantMovePointInBag", World.Make("InBag", bag.transform).Wake(),
			"PlantEffect", World.Make("Effect", bag.transform).Add<ParticleSystem>(), "PlantEffectOnTopOfTheBag", World.Make("TopEffect", bag.transform).Add<ParticleSystem>(),
			"plantCounter", counter.Add<UICountFlowers>());
		foreach (Transform t in bag.GetComponentsInChildren<Transform>(true)) t.gameObject.SetActive(true);
		ui.Wake();
	}

	static Vector2 BackOnScreen()
	{
		return InGameUI.inGameUI.uiCamera.WorldToScreenPoint(InGameUI.inGameUI.GetComponentInChildren<UIStillImage>().transform.position);
	}

	[Fact]
	public void BackInAMinigameLoadsTheHubThroughTheWholeSequence()
	{
		World.Reset();
		LoadingScreen();
		Player.AddLevel("maze", () => SceneWithUI(SceneType.Maze));
		Player.AddLevel("hub", () => { SceneWithUI(SceneType.Hub); World.Make("Ship").Add<HubShipManager>("enabled", false).gameObject.Wake(); });
		SpaceLoader.LoadScene(SceneType.Maze);
		Assert.True(Loader.IsLoading());
		Assert.True(Player.RunUntil(() => !Loader.IsLoading()));
		Assert.Equal("maze", Application.loadedLevelName);
		Assert.Equal(SceneType.Maze, IScene.currentScene.sceneType);

		int events = FMOD_StudioSystem.instance.created.Count;
		World.Tap(BackOnScreen());
		Assert.Equal("event:/UI/uiExitPlanet", FMOD_StudioSystem.instance.created.Skip(events).Single().path);
		Assert.True(Loader.IsLoading());
		World.Tap(BackOnScreen());
		Assert.Single(Object.FindObjectsOfType<SpaceLoader>());

		Assert.True(Player.RunUntil(() => !Loader.IsLoading()));
		Assert.Equal("hub", Application.loadedLevelName);
		Assert.Equal(SceneType.Hub, SpaceLoader.GetCurrentScene());
		Assert.Equal(SceneType.Maze, SpaceLoader.GetPreviousScene());
		Assert.Equal(HubShipManager.GetInstance().transform, EvsaTecHelper.fmod_listener.transform.parent);
		Assert.Equal(2f, FMOD_StudioSystem.instance.created.Single(e => e.path == "event:/Music/MusicPlayerFastFades").parameters[0].value);
		Assert.Empty(Object.FindObjectsOfType<SpaceLoader>());

		events = FMOD_StudioSystem.instance.created.Count;
		World.Tap(BackOnScreen());
		Assert.Equal("event:/UI/uiExitHub", FMOD_StudioSystem.instance.created.Skip(events).First().path);
		World.NoErrors();
	}
}
