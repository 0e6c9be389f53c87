using UnityEngine;
using Xunit;

public class RoomTest
{
	[Fact]
	public void TheAnimalSitsOnAFreeChairAndTheLeverSwitchesGravity()
	{
		World.Reset();
		Player.AddLevel("spaceship", Scenes.Room);
		Player.StartLevel("spaceship");
		Player.Run(200);
		Animal panda = Object.FindObjectsOfType<Animal>()[0];
		Chair chair = Object.FindObjectsOfType<Chair>()[0];

		World.Drag(World.OnScreen(panda), () => World.OnScreen(chair), true);
		Assert.Equal(StateEnum.SittingState, panda.StateMachine.GetCurrentStateName());
		Assert.True(chair.InUse);
		Assert.Same(panda, chair.AnimalOnChair);

		World.Drag(World.OnScreen(panda), () => World.OnScreen(chair) + new Vector2(-300, 0));
		Assert.False(chair.InUse);
		Assert.Equal(StateEnum.OnGround, panda.StateMachine.GetCurrentStateName());

		GravityManager gravity = RoomController.Instance.GravityController;
		GravitySwitch lever = Object.FindObjectsOfType<GravitySwitch>()[0];
		InteractiveObject ball = Object.FindObjectsOfType<InteractiveObject>()[0];
		Assert.True(gravity.GravityIsOn);
		World.Tap(World.OnScreen(lever));
		Player.Run(80);
		Assert.False(gravity.GravityIsOn);
		Assert.False(ball.rigidbody.useGravity);
		Assert.False(panda.rigidbody.useGravity);

		World.Tap(World.OnScreen(lever));
		Player.Run(80);
		Assert.True(gravity.GravityIsOn);
		Assert.True(ball.rigidbody.useGravity && panda.rigidbody.useGravity);

		float cameraX = Camera.main.transform.position.x;
		World.Drag(new Vector2(700, 650), () => new Vector2(300, 650), true);
		Player.Run(60);
		Assert.True(Camera.main.transform.position.x < cameraX - 5, "the camera is at " + Camera.main.transform.position.x);
		World.NoErrors();
	}
}
