/*
 * Walks the feed-alien minigame from start to end. Two Pigtv plants are saved first, so after the
 * intro the Plant_Pigtv flower pool holds two draggable icons and the other four pools are empty.
 * The intro runs as the ship lands, the panda walks out, the alien doors open and the panda waves
 * back. Dropping an icon on empty space returns it and leaves the saved count at 2. Dropping one
 * on the left alien's normal form makes the alien eat it, which lowers both the pool and the saved
 * count to 1 and starts the Pigtv variant and transfer animations. Last, a grown plant from a
 * spawner is tapped and must reach the bag.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class FeedAliensTest
{
	[Fact]
	public void APlantIconDroppedOnAnAlienIsEatenAndOneDroppedOnNothingGoesBack()
	{
		World.Start();
		Plant plant = Resources.Load<Plant>("rewards/Plant_Pigtv");
		// Saving the same plant twice leaves its stored count at 2, which both the pool size and
		// the reward dictionary are checked against below.
		RewardLoaderSaver.GetInstance().SaveReward(plant, RewardCollectStatus.FirstTimeInBag);
		RewardLoaderSaver.GetInstance().SaveReward(plant, RewardCollectStatus.FirstTimeInBag);
		World.Load(SceneType.Hub);
		World.Load(SceneType.FeedAlien);
		Assert.Equal("SpaceshipLands", Player.PlayingAnimation(Spaceship.spaceship.animation));
		Player.Send(Object.FindObjectsOfType<SpaceShipInFeedAlien>()[0], "SpaceShipFliesIn");
		PandaControllInFeedAlien panda = Object.FindObjectsOfType<PandaControllInFeedAlien>()[0];
		// The panda must be a direct child of the current scene's root transform.
		Assert.Same(IScene.currentScene.transform, panda.transform.parent);
		Player.Run(130);
		Assert.True(Player.WasTriggered(panda.GetComponent<Animator>(), "WalkOutOfSpaceShip"));
		Player.Send(panda.GetComponentInChildren<PandaAnimationControll>(), "PandaWalksOutFinished");
		Assert.True(Player.WasTriggered(Object.FindObjectsOfType<Aliens>()[0].GetComponentInChildren<Animator>(), "Open"));
		AlienController alien = Object.FindObjectsOfType<AlienController>().Single(a => a.name == "LeftAlien");
		Player.Send(Object.FindObjectsOfType<AlienController>().Single(a => a.alienNumber == 2).GetComponentInChildren<NormalETController>(), "OnBigETWave");
		Assert.True(Player.WasTriggered(panda.GetComponentInChildren<PandaAnimationControll>().GetComponent<Animator>(), "PandaWaveBack"));

		LeverControll lever = Object.FindObjectsOfType<LeverControll>()[0];
		// Of the lever's particle systems only the one under "ActiveFumes" is checked; it is off
		// until the lever is tapped.
		ParticleSystem activeFume = lever.GetComponentsInChildren<ParticleSystem>().Single(f => f.transform.parent.name == "ActiveFumes");
		Assert.False(activeFume.isPlaying);
		World.Tap(World.OnScreen(lever));
		Assert.True(activeFume.isPlaying);

		UIFlowersPool[] pools = Object.FindObjectsOfType<UIFlowersPool>();
		Assert.Equal(5, pools.Length);
		UIFlowersPool pool = pools.Single(p => p.elementID == "Plant_Pigtv");
		Assert.Equal(2, pool.UiDraggableImageFlowerList.Count);
		Assert.All(pools.Where(p => p != pool), p => Assert.Empty(p.UiDraggableImageFlowerList));

		Camera ui = InGameUI.inGameUI.uiCamera;
		NormalETController normal = alien.GetComponentInChildren<NormalETController>();
		// The pool is drawn by the UI camera, so its screen point comes from uiCamera, while the
		// alien and the empty spot at (1.5, 4, 0) are world points projected with the main camera.
		Vector2 from = ui.WorldToScreenPoint(pool.transform.position);
		Vector2 onAlien = Camera.main.WorldToScreenPoint(normal.transform.position);
		Vector2 onNothing = Camera.main.WorldToScreenPoint(new Vector3(1.5f, 4, 0));

		World.Press(from);
		// The finger moves in ten steps of one frame each, a tenth of the way per step, so the
		// drag passes through moving frames instead of jumping to the drop point.
		for (int i = 1; i <= 10; i++) { Player.mousePosition = Vector3.Lerp(from, onNothing, i / 10f); Player.Step(); }
		World.Release(onNothing);
		// Sixty frames give the dropped icon time to return, after which the pool still holds two
		// and nothing was spent.
		Player.Run(60);
		Assert.Equal(2, pool.UiDraggableImageFlowerList.Count);
		Assert.Equal(2, RewardLoaderSaver.GetInstance().GetRewardDictionary<PlantType>()[PlantType.Plant_Pigtv]);

		bool fell = false;
		// OnDragFall is hooked on every icon in the pool, so whichever icon is dragged, a fall
		// back after being eaten would be caught.
		foreach (UIDraggableImageFlower flower in pool.UiDraggableImageFlowerList) flower.OnDragFall += f => fell = true;
		World.Press(from);
		for (int i = 1; i <= 10; i++) { Player.mousePosition = Vector3.Lerp(from, onAlien, i / 10f); Player.Step(); }
		World.Release(onAlien);
		Assert.False(fell, "an eaten plant does not go back");
		Assert.True(Player.WasTriggered(normal.GetComponent<Animator>(), "EatFlower"));
		// Eating takes one icon out of the pool and one plant out of the saved count, from 2 to 1.
		Assert.Single(pool.UiDraggableImageFlowerList);
		Assert.Equal(1, RewardLoaderSaver.GetInstance().GetRewardDictionary<PlantType>()[PlantType.Plant_Pigtv]);

		Player.Send(normal, "EatFlowerFinished");
		// The variant is searched among inactive children too (true is passed), since
		// VariantPlant_Pigtv may still be switched off.
		Animator pigTvVariant = alien.GetComponentsInChildren<VariantAlien>(true).Single(v => v.name == "VariantPlant_Pigtv").GetComponent<Animator>();
		Assert.True(Player.WasTriggered(pigTvVariant, "EatFlower"));
		Assert.True(Player.WasTriggered(alien.GetComponentsInChildren<TransferET>(true).Single(t => t.name == "TransferPlant_Pigtv").GetComponent<Animator>(), "Start"));

		// The first Plant under a PlantSpawner that is not Pigtv is taken, so the tapped plant is
		// a grown one and not the one fed to the alien.
		Plant grown = Object.FindObjectsOfType<Plant>().First(p => p.GetComponentInParent<PlantSpawner>() != null && p.GetRewardSubtypeString() != "Plant_Pigtv");
		bool inBag = false;
		((InGameUISpace)InGameUI.inGameUI).MoveRewardsToContainerComplete += () => inBag = true;
		// Up to 300 frames are allowed for the tapped plant to finish moving into the bag, which
		// MoveRewardsToContainerComplete marks.
		World.Tap(World.OnScreen(grown.GetPlantModel().transform));
		Assert.True(Player.RunUntil(() => inBag, 300), "the plant went into the bag");
		// The grown plant's type must have a saved count of exactly 1.
		Assert.Equal(1, RewardLoaderSaver.GetInstance().GetAllRewardsDictionary()[grown.GetRewardSubtypeString()]);
		World.NoErrors();
	}
}
