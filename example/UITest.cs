using UnityEngine;

public static partial class Scenes
{
	/// <summary>A copy of a reward's prefab placed in the level, inactive until woken.</summary>
	static GameObject PlacedReward(string name, Vector3 position)
	{
		GameObject reward = (GameObject)Object.Instantiate(Resources.Load("rewards/" + name), position, Quaternion.identity);
		reward.SetActive(false);
		return reward;
	}

	/// <summary>
	/// The developers' UI test level, with the in-game UI: a panda whose animator triggers F1 to F4
	/// fire, the ship changer's two ships, the reward saver with its rewards, a reward and a plant to
	/// pick up, a plant spawner, a cube following its target, an object eased to each click, a bubble
	/// pulled to the camera, and the physics test and examples objects.
	/// </summary>
	public static void UITest()
	{
		SceneWithUI(SceneType.UITest);
		GameObject panda = Make("Panda", null, new Vector3(-4, -2, 0));
		panda.Add<Animator>();
		panda.Add<PandaAnimationTest>();
		GameObject ships = Make("ShipChanger");
		GameObject physicsShip = Make("PhysicsShip", ships.transform);
		ships.Add<ShipChanger>("mathsGameObject", Make("MathsShip", ships.transform), "physicsGameObject", physicsShip);
		GameObject rewards = Make("RewardTest");
		rewards.Add<RewardTest>("aCollectable", Resources.Load<Collectable>("rewards/Trophy"), "plant1", Resources.Load<Plant>("rewards/Plant_Earth"),
			"plant2", Resources.Load<Plant>("rewards/Plant_Pigtv"), "spaceshipHeadCustomization", Resources.Load<SpaceshipHeadCustomization>("rewards/" + SpaceshipHeadType.Head00));
		GameObject pickUp = PlacedReward(CollectableType.Ball.ToString(), new Vector3(-2, 2, 0));
		pickUp.Add<PickUpTest>();
		GameObject plant = PlacedReward(PlantType.Plant_Blackhole.ToString(), new Vector3(0, 2, 0));
		plant.Add<PlantPickUp>();
		GameObject spawner = Make("PlantSpawner", null, new Vector3(2, 2, 0));
		spawner.Add<PlantSpawner>("plantType", Resources.Load("rewards/" + PlantType.Plant_Feedalien));
		GameObject cube = Make("Cube", null, new Vector3(-4, 0, 0));
		GameObject target = Make("Target", null, new Vector3(4, 0, 0));
		cube.Add<CubemovementTest>("smoothingSpeed", 2f, "target", target.transform);
		GameObject eased = Make("Eased", null, new Vector3(0, -3, 0));
		eased.Add<CustomEaseExample>("curve", new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1)));
		GameObject bubble = Make("Bubble", null, new Vector3(4, -3, 0));
		bubble.Add<Rigidbody2D>("gravityScale", 0f);
		bubble.Add<PhysicsTestBubble>("cameraTransform", Camera.main.transform);
		GameObject physics = Make("PhysicsTest");
		physics.Add<PhysicsTest>();
		GameObject examples = Make("AllExamples");
		examples.Add<AllExamples>();
		foreach (GameObject go in new[] { panda, ships, rewards, pickUp, plant, spawner, cube, target, eased, bubble, physics, examples }) Woken(go);
		physicsShip.SetActive(false);
	}
}
