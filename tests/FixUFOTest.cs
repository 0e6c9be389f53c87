/*
 * Plays the fix-UFO minigame, entered from the hub. Three broken parts whose tools are flagged as
 * needed are each fixed by dragging the tool from its box onto the part, which hides the tool and
 * sets the alien's fixed-count triggers. Then the roof opens, the random reward is shown and
 * tapped into the saved rewards, and the goodbye and fly-away events lead back to the hub.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class FixUFOTest
{
	[Fact]
	public void ThreeBrokenPartsFixedByTheirToolsOpenTheRoofAndTheGiftIsCollected()
	{
		World.FromHub(SceneType.FixUFO);
		Assert.Equal("RocFliesIn", Player.PlayingAnimation(Spaceship.spaceship.animation));
		// Only parts whose fixTool reports GetToolNeedToUse are counted, and exactly three must.
		BrokenPart[] broken = Object.FindObjectsOfType<BrokenPart>().Where(p => p.fixTool.GetToolNeedToUse()).ToArray();
		Assert.Equal(3, broken.Length);
		Animator alien = Object.FindObjectsOfType<ETControllInFixUFO>()[0].GetComponent<Animator>();

		foreach (BrokenPart part in broken)
		{
			// 120 frames pass before each drag, and the collider check that follows confirms the
			// tool can be touched.
			Player.Run(120);
			Tool tool = part.fixTool;
			Assert.True(tool.collider.enabled, tool.name + " waits in the box");
			World.Press(World.OnScreen(tool));
			// The drag runs in 15 one-frame steps, then holds five frames over the part before
			// releasing; the tool is then inactive.
			for (int i = 1; i <= 15; i++)
			{
				Player.mousePosition = Vector3.Lerp(World.OnScreen(tool), World.OnScreen(part), i / 15f);
				Player.Step();
			}
			Player.Run(5);
			World.Release(World.OnScreen(part));
			Assert.False(tool.gameObject.activeSelf);
		}
		Assert.True(Player.WasTriggered(alien, "fixedOnePart"));
		Assert.True(Player.WasTriggered(alien, "fixedThreePart"));

		ETControllInFixUFO et = alien.GetComponent<ETControllInFixUFO>();
		Player.Send(et, "OpenRoof");
		Player.Send(et, "TakeOutGift");
		Reward reward = RewardGenerator.instance.RandomReward;
		Assert.True(reward.gameObject.activeSelf);
		World.Tap(World.OnScreen(reward));
		// Keys.Single means the gift is the only reward saved so far, and it must be the one
		// RewardGenerator picked.
		Assert.Equal(reward.GetRewardSubtypeString(), RewardLoaderSaver.GetInstance().GetAllRewardsDictionary().Keys.Single());
		Assert.True(Player.WasTriggered(alien, "getTheGift"));

		Player.Send(et, "SaidGoodBye");
		Assert.Equal("UFOFliesAway", Player.PlayingAnimation(Object.FindObjectsOfType<UFOController>()[0].animation));
		Player.Send(Object.FindObjectsOfType<UFOController>()[0], "UFOFliesOutOfScreen");
		Assert.True(Player.RunUntil(() => Application.loadedLevelName == "hub" && !Loader.IsLoading()));
		World.NoErrors();
	}
}
