/*
 * Drives the spaceship robot through a full scenario. Fed a drink, the robot eats and the drink
 * shrinks, then later regrows to its original scale. The saved pyramid and flower vase are nudged
 * so they land whole, then dropped from higher so they shatter. Every fallen piece is fed back:
 * the robot dances for each piece and starts processing on the last one, which spawns a "(Clone)"
 * copy that registers as interactive and grows to unit scale.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RobotTest
{
	[Fact]
	public void TheRobotTakesTheDrinkAndRebuildsThePyramidAndTheVaseFromPiecesThatLandedWholeAndBroke()
	{
		World.Start();
		foreach (string collectable in new[] { "Pyramid", "Flower_vase" })
		{
			// Both collectables are saved as already in the bag before the spaceship loads, and
			// the room is loaded only afterwards.
			RewardLoaderSaver.GetInstance().SaveReward(Resources.Load<Collectable>("rewards/" + collectable), RewardCollectStatus.AlreadyInTheBag);
		}
		World.Load(SceneType.SpaceShip);
		Player.Run(120);
		Robot robot = Robot.instance;

		Drink drink = Object.FindObjectsOfType<Drink>()[0];
		// The original scale is kept so the regrown drink can be compared with it exactly.
		Vector3 size = drink.transform.localScale;
		World.Drag(World.OnScreen(drink), () => World.OnScreen(robot));
		Assert.Equal("eat", Player.AnimatorState(robot.RobotAnimator));
		Assert.True(drink.transform.localScale.x < 0.1f);
		Player.Run(80);
		Assert.True(drink.transform.localScale.x < 0.1f);
		Assert.True(Player.RunUntil(() => drink.transform.localScale == size, 120));
		World.Drag(World.OnScreen(drink), () => World.OnScreen(drink) + new Vector2(-250, 0));

		// Ordering by name != "Flower_vase" sorts false first, so the vase is handled before the
		// pyramid.
		foreach (ObjectToBreak whole in Object.FindObjectsOfType<ObjectToBreak>().OrderBy(o => o.name != "Flower_vase"))
		{
			ObjectToBreakElement[] pieces = whole.GetComponentsInChildren<ObjectToBreakElement>();
			World.Drag(World.OnScreen(whole), () => World.OnScreen(whole) + new Vector2(40, 0));
			Player.Run(100);
			// After a 40-pixel nudge the object rests near y = -5 with every piece still parented
			// to it, meaning it is unbroken.
			Assert.InRange(whole.transform.position.y, -5.1f, -4.9f);
			Assert.All(pieces, p => Assert.Equal(whole.transform, p.transform.parent));
			// Dropping from world y = 2 breaks it, so the pieces leave their parent and stop being
			// kinematic.
			World.Drag(World.OnScreen(whole), () => Camera.main.WorldToScreenPoint(new Vector3(whole.transform.position.x, 2, 0)));
			Assert.True(Player.RunUntil(() => pieces.All(p => p.transform.parent != whole.transform), 300), whole.name + " broke");
			Assert.All(pieces, p => Assert.False(p.rigidbody.isKinematic));
		}

		ObjectToBreakElement[] fallen = Object.FindObjectsOfType<ObjectToBreakElement>();
		Player.Run(150);
		Assert.All(fallen, p => { Assert.InRange(p.transform.position.y, -5.1f, -4.9f); Assert.InRange(p.transform.position.z, -1.51f, 1.51f); Assert.True(p.rigidbody.velocity.magnitude < 0.5f); });
		foreach (string rebuilt in new[] { "Pyramid", "Flower_vase" })
		{
			// Pieces are chosen by BreakObjectType: "Pyramid" maps to Pyramid and the other name
			// maps to Flowers.
			ObjectToBreakElement[] pieces = fallen.Where(p => p.BreakObjectType == (rebuilt == "Pyramid" ? BreakObjectType.Pyramid : BreakObjectType.Flowers)).ToArray();
			for (int i = 0; i < pieces.Length; i++)
			{
				World.Drag(World.OnScreen(pieces[i]), () => World.OnScreen(robot));
				// Every piece except the last makes the robot dance, and the last one switches it
				// to processing. For example, with 4 pieces, indices 0 to 2 expect robotDance1 and
				// index 3 expects robot_processing.
				Assert.Equal(i < pieces.Length - 1 ? "robotDance1" : "robot_processing", Player.AnimatorState(robot.RobotAnimator));
				Player.Run(150);
			}
			Assert.True(Player.RunUntil(() => Object.FindObjectsOfType<ObjectToBreak>().Any(o => o.name == rebuilt + "(Clone)"), 400), rebuilt + " rebuilt");
			ObjectToBreak copy = Object.FindObjectsOfType<ObjectToBreak>().Single(o => o.name == rebuilt + "(Clone)");
			Assert.Contains(RoomController.Instance.InteractiveObjectManager.GetAllInteractiveObjects(), o => o.gameObject == copy.gameObject);
			Assert.True(Player.RunUntil(() => copy.transform.localScale == Vector3.one, 100));
			// The drag starts 0.45 units above the copy's centre and moves 250 pixels left.
			Vector2 top = Camera.main.WorldToScreenPoint(copy.transform.position + new Vector3(0, 0.45f, 0));
			World.Drag(top, () => top + new Vector2(-250, 0));
		}
		World.NoErrors();
	}
}
