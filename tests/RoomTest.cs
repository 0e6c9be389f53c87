/*
 * Runs one long spaceship room scenario. Each of the three animals is dragged onto a chair, sits
 * down and its voice line plays; the panda is then pulled off its chair. The lever toggles
 * gravity: objects lose it, and the dog floats once dragged up. Food returns to its plate, the TV
 * changes channel and the clock turns. The control panel offsets the hull, and a horizontal swipe
 * pans the camera.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RoomTest
{
	[Fact]
	public void TheAnimalsSitWithTheirVoiceTheLeverSwitchesGravityAndTheRoomsThingsReactToTaps()
	{
		World.Start();
		// Only the ball is saved, so the room gets a ball and the later check finds no trophy.
		RewardLoaderSaver.GetInstance().SaveReward(Resources.Load<Collectable>("rewards/Ball"), RewardCollectStatus.AlreadyInTheBag);
		World.Load(SceneType.SpaceShip);
		Player.Run(120);
		Animal[] animals = Object.FindObjectsOfType<Animal>();
		Chair[] chairs = Object.FindObjectsOfType<Chair>();
		Assert.Equal(3, animals.Length);
		for (int i = 0; i < animals.Length; i++)
		{
			// Each animal is paired with the chair at the same index in the FindObjectsOfType
			// results.
			World.Drag(World.OnScreen(animals[i]), () => World.OnScreen(chairs[i]), true);
			Assert.Equal(StateEnum.SittingState, animals[i].StateMachine.GetCurrentStateName());
			Assert.Same(animals[i], chairs[i].AnimalOnChair);
		}
		// The voice lines are read from the instances FMOD_StudioSystem has created that are still
		// in the PLAYING state.
		string[] voices = FMOD_StudioSystem.instance.created.Where(e => e.state == FMOD.Studio.PLAYBACK_STATE.PLAYING).Select(e => e.path).ToArray();
		Assert.Contains("event:/VO/spaceshipVO/ZenleTix/pandaSit", voices);
		Assert.Contains("event:/VO/spaceshipVO/Tao/dogSit", voices);
		Assert.Contains("event:/VO/spaceshipVO/Bip/monkeySit", voices);

		Animal panda = animals[0];
		World.Drag(World.OnScreen(panda), () => World.OnScreen(chairs[0]) + new Vector2(-300, 0));
		// Dragging the panda 300 pixels left of the chair frees the chair and puts the panda back
		// in the OnGround state.
		Assert.False(chairs[0].InUse);
		Assert.Equal(StateEnum.OnGround, panda.StateMachine.GetCurrentStateName());

		GravityManager gravity = RoomController.Instance.GravityController;
		GravitySwitch lever = Object.FindObjectsOfType<GravitySwitch>()[0];
		InteractiveObject ball = Object.FindObjectsOfType<InteractiveObject>().Single(o => o.type == InteractiveObjectType.Ball);
		Assert.DoesNotContain(Object.FindObjectsOfType<InteractiveObject>(), o => o.type == InteractiveObjectType.Trophy);
		Assert.True(gravity.GravityIsOn);
		World.Tap(World.OnScreen(lever));
		Player.Run(80);
		Assert.False(gravity.GravityIsOn);
		Assert.False(ball.rigidbody.useGravity);
		// Turning gravity off removes it from the ball and the grounded panda. The dog keeps
		// gravity until it is dragged up, which puts it in FloatingState without gravity.
		Assert.False(panda.rigidbody.useGravity);
		Animal dog = animals[1];
		Assert.True(dog.rigidbody.useGravity);
		World.Drag(World.OnScreen(dog), () => World.OnScreen(dog) + new Vector2(0, 200));
		Assert.Equal(StateEnum.FloatingState, dog.StateMachine.GetCurrentStateName());
		Assert.False(dog.rigidbody.useGravity);
		World.Tap(World.OnScreen(lever));
		Player.Run(80);
		Assert.True(gravity.GravityIsOn);
		Assert.True(ball.rigidbody.useGravity && panda.rigidbody.useGravity);

		// The third Food found is lifted 60 pixels and must settle within 0.1 units of where it
		// started.
		Food food = Object.FindObjectsOfType<Food>()[2];
		Vector3 onPlate = food.transform.position;
		World.Drag(World.OnScreen(food), () => World.OnScreen(food) + new Vector2(0, 60));
		Player.Run(100);
		Assert.True(Vector3.Distance(onPlate, food.transform.position) < 0.1f, "the food rests on its plate, at " + food.transform.position);

		ChannelSwitch tv = Object.FindObjectsOfType<ChannelSwitch>()[0];
		World.Tap(World.OnScreen(tv));
		Player.Run(60);
		Assert.Equal("channel_01", Player.AnimatorState(tv.GetComponent<Animator>()));
		// A non-identity rotation on the clock's first child shows that the clock has animated.
		Assert.NotEqual(Quaternion.identity, Object.FindObjectsOfType<ClockAnimator>()[0].transform.GetChild(0).localRotation);
		Transform hull = Object.FindObjectsOfType<Transform>().Single(t => t.name == "Hull");
		World.Tap(World.OnScreen(Object.FindObjectsOfType<ControlPanelSwitch>()[0]));
		Player.Step();
		Assert.NotEqual(Vector3.zero, hull.localPosition);
		// The hull must leave zero but stay within 0.1 on x, with z exactly 0.
		Assert.True(Mathf.Abs(hull.localPosition.x) <= 0.1f && hull.localPosition.z == 0);

		float cameraX = Camera.main.transform.position.x;
		// A 400-pixel leftward swipe at y = 650 must move the camera more than 5 units toward
		// negative x.
		World.Drag(new Vector2(700, 650), () => new Vector2(300, 650), true);
		Player.Run(60);
		Assert.True(Camera.main.transform.position.x < cameraX - 5, "the camera is at " + Camera.main.transform.position.x);
		World.NoErrors();
	}
}
