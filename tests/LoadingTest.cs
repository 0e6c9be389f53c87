/*
 * Follows SpaceLoader's loading sequence between scenes. Loading the maze shows a popping panda
 * that scales from zero up to one and back down before the maze arrives. The back button in a
 * minigame plays uiExitPlanet, and a second tap while loading must not create a second
 * SpaceLoader. In the hub the FMOD listener sits under the ship and the fast fade music parameter
 * is 2. Back from the hub plays uiExitHub and goes to the intro, whose buttons open earth, hub and
 * spaceship, each with its own back target.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LoadingTest
{
	static Vector2 BackOnScreen()
	{
		// The back image is drawn by the UI camera, so its screen point comes from uiCamera.
		return InGameUI.inGameUI.uiCamera.WorldToScreenPoint(InGameUI.inGameUI.GetComponentInChildren<UIStillImage>().transform.position);
	}

	static void Arrive(string level)
	{
		// Waits for loading to end and then requires the named level to be loaded.
		Assert.True(Player.RunUntil(() => !Loader.IsLoading()));
		Assert.Equal(level, Application.loadedLevelName);
	}

	[Fact]
	public void BackInAMinigameLoadsTheHubThroughTheWholeSequence()
	{
		World.Start();
		SpaceLoader.LoadScene(SceneType.Maze);
		Assert.True(Loader.IsLoading());
		Transform panda = Object.FindObjectsOfType<PoppingAnimatedObject>()[0].transform;
		Assert.Equal(Vector3.zero, panda.localScale);
		Player.Run(30);
		// After 30 frames the popping panda is at full scale to two decimals; it must then shrink
		// below 0.01 before the maze finishes loading.
		Assert.Equal(1f, panda.localScale.x, 2);
		Assert.True(Player.RunUntil(() => panda.localScale.x < 0.01f));
		Arrive("maze");
		Assert.Equal(SceneType.Maze, IScene.currentScene.sceneType);

		// Counting FMOD events before the tap lets Skip leave only those the tap created, and
		// exactly one must be the exit sound.
		int events = FMOD_StudioSystem.instance.created.Count;
		World.Tap(BackOnScreen());
		Assert.Equal("event:/UI/uiExitPlanet", FMOD_StudioSystem.instance.created.Skip(events).Single().path);
		Assert.True(Loader.IsLoading());
		// A second tap while loading must leave a single SpaceLoader, and none may remain once the
		// hub has arrived.
		World.Tap(BackOnScreen());
		Assert.Single(Object.FindObjectsOfType<SpaceLoader>());

		Arrive("hub");
		Assert.Equal(SceneType.Hub, SpaceLoader.GetCurrentScene());
		Assert.Equal(SceneType.Maze, SpaceLoader.GetPreviousScene());
		Assert.Equal(HubShipManager.GetInstance().transform, EvsaTecHelper.fmod_listener.transform.parent);
		Assert.Equal(2f, FMOD_StudioSystem.instance.created.Last(e => e.path == "event:/Music/MusicPlayerFastFades").parameters[0].value);
		Assert.Empty(Object.FindObjectsOfType<SpaceLoader>());
		// Loading the hub from the hub must again put the FMOD listener under the ship.
		SpaceLoader.LoadScene(SceneType.Hub);
		Arrive("hub");
		Assert.Equal(HubShipManager.GetInstance().transform, EvsaTecHelper.fmod_listener.transform.parent);

		events = FMOD_StudioSystem.instance.created.Count;
		World.Tap(BackOnScreen());
		Assert.Equal("event:/UI/uiExitHub", FMOD_StudioSystem.instance.created.Skip(events).First().path);
		Arrive("intro");
		foreach (string level in new[] { "earth", "hub", "spaceship" })
		{
			World.Tap(World.OnScreen(Object.FindObjectsOfType<ExampleButton>().Single(b => b.scene == level)));
			Arrive(level);
			Assert.Equal(level, SpaceLoader.GetCurrentScene().ToString().ToLower());
			if (level == "earth") Assert.Equal(ParticleSystemSimulationSpace.Local, Spaceship.spaceship.GetSpaceshipParticle().GetComponentsInChildren<ParticleSystem>().Single().simulationSpace);
			if (level == "hub") Assert.Equal(HubShipManager.GetInstance().transform, EvsaTecHelper.fmod_listener.transform.parent);
			events = FMOD_StudioSystem.instance.created.Count;
			World.Tap(BackOnScreen());
			// Each back tap must create exactly one UI event; spaceship returns to the hub, while
			// earth and hub return to the intro.
			Assert.Single(FMOD_StudioSystem.instance.created.Skip(events), e => e.path.StartsWith("event:/UI/"));
			Arrive(level == "spaceship" ? "hub" : "intro");
		}
		World.NoErrors();
	}
}
