/*
 * Exercises test-only tools. In the liquid test level, taps spawn bubbles under the pointer; the
 * bubbles pull toward each other, each keeps a distance list, and they pop after a while. The
 * test-mode menu loads the maze and UI test levels, and debugging toggles on and off. In the UI
 * test level, F1 triggers the panda animation, and tapping the plant pickup and the spawner
 * records plant rewards.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ToolsTest
{
	[Fact]
	public void LiquidBubblesSpawnUnderTheMouseAttractAndPop()
	{
		World.Reset();
		Scenes.Build();
		Player.StartLevel("liquidtest");
		Player.Step();
		WaterTest waterTest = Object.FindObjectsOfType<WaterTest>()[0];
		// The level starts with ten BubbleVer3 objects, which are separate from the Bubble
		// children that taps create.
		Assert.Equal(10, Object.FindObjectsOfType<BubbleVer3>().Length);

		Vector2 at = Camera.main.WorldToScreenPoint(new Vector3(0, 0, 0));
		World.Tap(at);
		Player.Run(10);
		World.Tap(at + new Vector2(60, 0));
		Bubble[] bubbles = waterTest.GetComponentsInChildren<Bubble>();
		Assert.Equal(2, bubbles.Length);
		float before = Vector3.Distance(bubbles[0].transform.position, bubbles[1].transform.position);
		Player.Run(30);
		// Thirty frames after spawning, the two bubbles are closer together than when they
		// appeared.
		Assert.True(Vector3.Distance(bubbles[0].transform.position, bubbles[1].transform.position) < before);

		Player.Run(660);
		World.Tap(at + new Vector2(0, 100));
		Player.Run(5);
		World.Tap(at + new Vector2(40, 100));
		// After 660 more frames a second pair is spawned 100 pixels higher, and Skip(2) selects
		// that pair after the first two children.
		Bubble[] attracting = waterTest.GetComponentsInChildren<Bubble>().Skip(2).ToArray();
		Player.Run(20);
		bubbles[1].transform.position = bubbles[0].transform.position;
		before = Vector3.Distance(attracting[0].transform.position, attracting[1].transform.position);
		World.Tap(World.OnScreen(bubbles[0]));
		Player.Run(30);
		System.Collections.IList all = (System.Collections.IList)waterTest.Get("bubbles");
		// Each bubble's private bubblesDistance list must have as many entries as waterTest's
		// private bubbles list.
		Assert.All(all.Cast<Bubble>(), b => Assert.Equal(all.Count, ((System.Collections.IList)b.Get("bubblesDistance")).Count));
		Assert.True(Vector3.Distance(attracting[0].transform.position, attracting[1].transform.position) < before);
		Player.Run(90);
		// After 90 frames both original bubbles are destroyed, which Unity's overloaded == reports
		// as null.
		Assert.True(bubbles[0] == null && bubbles[1] == null);
		World.NoErrors();
	}

	[Fact]
	public void TestModesButtonsLoadTheMazeAndTheUITestLevelWhosePandaAndPlantWork()
	{
		World.Start();
		// The screen height is fixed at 1000 so the menu buttons sit at known pixel positions.
		Screen.height = 1000;
		World.Load(SceneType.Intro);
		Assert.Empty(Object.FindObjectsOfType<SwitchMinigameButtons>());
		LorleMex.CsTestModeManager.GetInstance().EnableTestMode();
		foreach (SceneType level in new[] { SceneType.Maze, SceneType.UITest })
		{
			World.Load(SceneType.Intro);
			World.Tap(new Vector2(450, Screen.height - 20));
			// Buttons are spaced 65 pixels apart, starting 87 pixels below the top, and are
			// indexed by the SceneType value. For example, a value of 2 taps at y = 1000 - 87 -
			// 130 = 783.
			World.Tap(new Vector2(250, Screen.height - 87 - 65 * (int)level));
			Assert.True(Player.RunUntil(() => !Loader.IsLoading()));
			// The loaded level name is the enum name in lower case.
			Assert.Equal(level.ToString().ToLower(), Application.loadedLevelName);
		}

		ObbetorDebug.EnableDebugging();
		Assert.True(ObbetorDebug.IsDebugEnabled);
		ObbetorDebug.DisableDebugging();
		// One frame runs after disabling before the flag is expected to read false.
		Player.Step();
		Assert.False(ObbetorDebug.IsDebugEnabled);

		Animator animator = Object.FindObjectsOfType<PandaAnimationTest>()[0].GetComponent<Animator>();
		Player.SetKey(KeyCode.F1, true);
		Player.Step();
		Player.SetKey(KeyCode.F1, false);
		Assert.True(Player.WasTriggered(animator, "NullToMove"));
		World.Tap(World.OnScreen(Object.FindObjectsOfType<PlantPickUp>()[0]));
		Assert.Equal(1, RewardLoaderSaver.GetInstance().GetRewardDictionary<PlantType>()[PlantType.Plant_Blackhole]);

		// the spawner holds all three plants; each tap collects the plant it touches
		PlantSpawner spawner = Object.FindObjectsOfType<PlantSpawner>()[0];
		for (int i = 0; i < 3; i++) { World.Tap(World.OnScreen(spawner)); Player.Run(200); }
		Assert.Equal(3, RewardLoaderSaver.GetInstance().GetRewardDictionary<PlantType>()[PlantType.Plant_Feedalien]);
		// Each plant controller's private isGetingSmall flag is read through Get.
		Assert.All(spawner.GetComponentsInChildren<Plant>(), p => Assert.True((bool)p.GetComponent<Container3dPlantController>().Get("isGetingSmall"), "every plant went to the bag"));
		World.NoErrors();
	}
}
