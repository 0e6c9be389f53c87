using System.Linq;
using UnityEngine;
using Xunit;

public class RobotTest
{
	[Fact]
	public void TheRobotTakesTheDrinkAndLandedPiecesAndRebuildsTheBrokenVase()
	{
		World.Start();
		foreach (string collectable in new[] { "Pyramid", "Flower_vase" })
		{
			RewardLoaderSaver.GetInstance().SaveReward(Resources.Load<Collectable>("rewards/" + collectable), RewardCollectStatus.AlreadyInTheBag);
		}
		World.Load(SceneType.SpaceShip);
		Player.Run(120);
		Robot robot = Robot.instance;

		Drink drink = Object.FindObjectsOfType<Drink>()[0];
		Vector3 size = drink.transform.localScale;
		World.Drag(World.OnScreen(drink), () => World.OnScreen(robot));
		Assert.Equal("eat", Player.AnimatorState(robot.RobotAnimator));
		Assert.True(drink.transform.localScale.x < 0.1f);
		Player.Run(80);
		Assert.True(drink.transform.localScale.x < 0.1f);
		Assert.True(Player.RunUntil(() => drink.transform.localScale == size, 120));
		World.Drag(World.OnScreen(drink), () => World.OnScreen(drink) + new Vector2(-250, 0));

		foreach (ObjectToBreak whole in Object.FindObjectsOfType<ObjectToBreak>().OrderBy(o => o.name != "Flower_vase"))
		{
			ObjectToBreakElement[] pieces = whole.GetComponentsInChildren<ObjectToBreakElement>();
			World.Drag(World.OnScreen(whole), () => Camera.main.WorldToScreenPoint(whole.transform.position + new Vector3(0, 6, 0)));
			Assert.True(Player.RunUntil(() => pieces.All(p => p.transform.parent != whole.transform), 300), whole.name + " broke");
			Assert.All(pieces, p => Assert.False(p.rigidbody.isKinematic));
		}

		ObjectToBreakElement[] fallen = Object.FindObjectsOfType<ObjectToBreakElement>();
		Player.Run(150);
		Assert.All(fallen, p => { Assert.InRange(p.transform.position.y, -5.1f, -4.9f); Assert.True(p.rigidbody.velocity.magnitude < 0.5f); });
		ObjectToBreakElement piece = fallen.First(p => p.BreakObjectType == BreakObjectType.Pyramid);
		World.Drag(World.OnScreen(piece), () => World.OnScreen(robot));
		Assert.Equal("robotDance1", Player.AnimatorState(robot.RobotAnimator));
		Player.Run(150);
		ObjectToBreakElement flowers = fallen.Single(p => p.BreakObjectType == BreakObjectType.Flowers);
		World.Drag(World.OnScreen(flowers), () => World.OnScreen(robot));
		Assert.Equal("robot_processing", Player.AnimatorState(robot.RobotAnimator));
		Assert.True(Player.RunUntil(() => Object.FindObjectsOfType<ObjectToBreak>().Any(o => o.name == "Flower_vase(Clone)"), 400));
		Assert.Contains(RoomController.Instance.InteractiveObjectManager.GetAllInteractiveObjects(), o => o.name == "Flower_vase(Clone)");
		World.NoErrors();
	}
}
