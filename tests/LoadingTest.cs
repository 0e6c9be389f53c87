using System.Linq;
using UnityEngine;
using Xunit;

public class LoadingTest
{
	static Vector2 BackOnScreen()
	{
		return InGameUI.inGameUI.uiCamera.WorldToScreenPoint(InGameUI.inGameUI.GetComponentInChildren<UIStillImage>().transform.position);
	}

	[Fact]
	public void BackInAMinigameLoadsTheHubThroughTheWholeSequence()
	{
		World.Reset();
		Scenes.LoadingScreen();
		Player.AddLevel("maze", () => Scenes.SceneWithUI(SceneType.Maze));
		Player.AddLevel("hub", () => { Scenes.SceneWithUI(SceneType.Hub); Scenes.Make("Ship").Add<HubShipManager>("enabled", false).gameObject.Wake(); });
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
		SpaceLoader.LoadScene(SceneType.Hub);
		Assert.True(Player.RunUntil(() => !Loader.IsLoading()));
		Assert.Equal(HubShipManager.GetInstance().transform, EvsaTecHelper.fmod_listener.transform.parent);

		events = FMOD_StudioSystem.instance.created.Count;
		World.Tap(BackOnScreen());
		Assert.Equal("event:/UI/uiExitHub", FMOD_StudioSystem.instance.created.Skip(events).First().path);
		World.NoErrors();
	}
}
