using System.Linq;
using UnityEngine;
using Xunit;

public class FeedAliensTest
{
	[Fact]
	public void APlantIconDroppedOnAnAlienIsEatenAndOneDroppedOnNothingGoesBack()
	{
		World.Reset();
		Scenes.Rewards();
		Plant plant = Resources.Load<Plant>("rewards/Plant_Pigtv");
		RewardLoaderSaver.GetInstance().SaveReward(plant, RewardCollectStatus.FirstTimeInBag);
		RewardLoaderSaver.GetInstance().SaveReward(plant, RewardCollectStatus.FirstTimeInBag);
		Player.AddLevel("feedalien", Scenes.FeedAliens);
		Player.StartLevel("feedalien");
		Player.Step();
		UIFlowersPool pool = Object.FindObjectsOfType<UIFlowersPool>()[0];
		Assert.Equal(2, pool.UiDraggableImageFlowerList.Count);

		Camera ui = InGameUI.inGameUI.uiCamera;
		AlienController alien = Object.FindObjectsOfType<AlienController>().Single(a => a.name == "LeftAlien");
		NormalETController normal = alien.GetComponentInChildren<NormalETController>();
		Vector2 from = ui.WorldToScreenPoint(pool.transform.position);
		Vector2 onAlien = Camera.main.WorldToScreenPoint(normal.transform.position);
		Vector2 onNothing = Camera.main.WorldToScreenPoint(new Vector3(1.5f, 4, 0));

		World.Press(from);
		for (int i = 1; i <= 10; i++) { Player.mousePosition = Vector3.Lerp(from, onNothing, i / 10f); Player.Step(); }
		World.Release(onNothing);
		Player.Run(60);
		Assert.Equal(2, pool.UiDraggableImageFlowerList.Count);
		Assert.Equal(2, RewardLoaderSaver.GetInstance().GetRewardDictionary<PlantType>()[PlantType.Plant_Pigtv]);

		World.Press(from);
		for (int i = 1; i <= 10; i++) { Player.mousePosition = Vector3.Lerp(from, onAlien, i / 10f); Player.Step(); }
		World.Release(onAlien);
		Assert.True(Player.WasTriggered(normal.GetComponent<Animator>(), "EatFlower"));
		Assert.Single(pool.UiDraggableImageFlowerList);
		Assert.Equal(1, RewardLoaderSaver.GetInstance().GetRewardDictionary<PlantType>()[PlantType.Plant_Pigtv]);

		Player.Send(normal, "EatFlowerFinished");
		Animator pigTvVariant = alien.GetComponentsInChildren<VariantAlien>(true).Single(v => v.name == "VariantPlant_Pigtv").GetComponent<Animator>();
		Assert.True(Player.WasTriggered(pigTvVariant, "EatFlower"));
		Assert.True(Player.WasTriggered(alien.GetComponentsInChildren<TransferET>(true).Single(t => t.name == "TransferPlant_Pigtv").GetComponent<Animator>(), "Start"));
		World.NoErrors();
	}
}
