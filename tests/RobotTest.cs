using System.Linq;
using UnityEngine;
using Xunit;

public class RobotTest
{
	[Fact]
	public void ThePyramidDroppedFromHeightBreaksAndTheRobotRebuildsItFromItsPieces()
	{
		World.Reset();
		Player.AddLevel("spaceship", Scenes.Room);
		Player.StartLevel("spaceship");
		Player.Run(200);
		ObjectToBreak pyramid = Object.FindObjectsOfType<ObjectToBreak>()[0];
		ObjectToBreakElement[] pieces = pyramid.GetComponentsInChildren<ObjectToBreakElement>();
		Robot robot = Robot.instance;

		World.Drag(World.OnScreen(pyramid), () => Camera.main.WorldToScreenPoint(new Vector3(-8, 3, 0)));
		Assert.True(Player.RunUntil(() => pieces.All(p => p.transform.parent != pyramid.transform), 300));
		Assert.All(pieces, p => Assert.False(p.rigidbody.isKinematic));

		// The stand-in has no collision response, so the pieces are picked up as if landed on the floor.
		foreach (ObjectToBreakElement piece in pieces)
		{
			piece.rigidbody.useGravity = false;
			piece.rigidbody.velocity = Vector3.zero;
			piece.transform.position = new Vector3(-3, 3, 0);
			Player.Step();
			World.Drag(World.OnScreen(piece), () => World.OnScreen(robot));
		}
		Assert.Equal("robot_processing", Player.AnimatorState(robot.RobotAnimator));
		Assert.True(Player.RunUntil(() => Object.FindObjectsOfType<ObjectToBreak>().Length == 2, 400));
		Assert.Contains(RoomController.Instance.InteractiveObjectManager.GetAllInteractiveObjects(), o => o.name == "Pyramid(Clone)");
		World.NoErrors();
	}
}
