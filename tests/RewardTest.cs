/*
 * Checks reward bookkeeping in RewardLoaderSaver. The first test spawns gas-station plants and
 * taps one. It follows that plant from the uncollected list into the saved counts and the bag's UI
 * container, then saves and removes by PlantType. The second test saves a trophy as found for the
 * first time and checks that its shelf sparkle disappears after one drag and stays gone after a
 * scene reload.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RewardsTest
{
	[Fact]
	public void TappedPlantsGoIntoTheBag()
	{
		World.Reset();
		Scenes.Rewards();
		Plant prefab = Resources.Load<Plant>("rewards/Plant_GasStation");
		Scenes.SceneWithUI(SceneType.GasStation);
		// Three spawners are placed at x = -3, 0 and 3, and all of them share the gas-station
		// plant prefab.
		PlantSpawner[] spawners = Enumerable.Range(0, 3).Select(i => Scenes.Make("Spawner" + i, null, new Vector3(i * 3 - 3, 0, 0)).Add<PlantSpawner>("plantType", prefab.gameObject)).ToArray();
		foreach (PlantSpawner s in spawners) s.gameObject.Wake();
		int inBag = 0;
		((InGameUISpace)InGameUI.inGameUI).MoveRewardsToContainerComplete += () => inBag++;
		Player.Step();
		RewardLoaderSaver saver = RewardLoaderSaver.GetInstance();
		Assert.Contains("Plant_GasStation", saver.GetUncollectRewards());

		Plant[] plants = Object.FindObjectsOfType<Plant>();
		// The range accepts anything from one to three spawned plants at this point.
		Assert.InRange(plants.Length, 1, 3);
		World.Tap(Camera.main.WorldToScreenPoint(plants[0].transform.position));
		Assert.Equal(1, saver.GetRewardDictionary(typeof(Plant))["Plant_GasStation"]);
		Assert.DoesNotContain("Plant_GasStation", saver.GetUncollectRewards());
		Assert.True(Player.RunUntil(() => inBag == 1));
		Assert.Contains(plants, p => p.transform.position == DRATEREX.UIContainer.instance.PlantMovePointInBag.transform.position);
		Assert.True(DRATEREX.UIContainer.instance.PlantEffectOnTopOfTheBag.isPlaying);

		// Saving as AlreadyInTheBag leaves the count at 1. After a FirstTimeInBag save, two
		// RemovePlant calls leave the saver with no rewards of any type.
		saver.SaveReward(plants[0], RewardCollectStatus.AlreadyInTheBag);
		Assert.Equal(1, saver.GetRewardDictionary<PlantType>()[PlantType.Plant_GasStation]);
		saver.SaveReward(plants[0], RewardCollectStatus.FirstTimeInBag);
		saver.RemovePlant(PlantType.Plant_GasStation);
		saver.RemovePlant(PlantType.Plant_GasStation);
		Assert.Empty(saver.GetAllRewardsDictionary());
		World.NoErrors();
	}

	[Fact]
	public void ACollectableFoundOnceSparklesOnItsShelfUntilItIsFirstDragged()
	{
		World.Reset();
		Player.AddLevel("spaceship", Scenes.Room);
		RewardLoaderSaver saver = RewardLoaderSaver.GetInstance();
		saver.SaveReward(Scenes.Make("Found").Add<Collectable>("_collectableType", CollectableType.Trophy), RewardCollectStatus.FirstTimeInBag);
		Player.StartLevel("spaceship");
		Player.Run(160);
		Collectable trophy = Object.FindObjectsOfType<Collectable>().Single(c => c.collectableType == CollectableType.Trophy);
		Assert.True(trophy.firstTimeParticle != null);

		// The drag target is a lambda worked out from the trophy's current screen position, 100
		// pixels to its left.
		World.Drag(World.OnScreen(trophy), () => World.OnScreen(trophy) + new Vector2(-100, 0));
		Assert.Equal(1, saver.GetRewardDictionary<CollectableType>()[CollectableType.Trophy]);
		// Reloading the scene and finding the trophy again shows that the cleared sparkle comes
		// from saved state, not from the old object.
		Application.LoadLevel("spaceship");
		Player.Run(5);
		trophy = Object.FindObjectsOfType<Collectable>().Single(c => c.collectableType == CollectableType.Trophy);
		Assert.True(trophy.firstTimeParticle == null);
		World.NoErrors();
	}
}
