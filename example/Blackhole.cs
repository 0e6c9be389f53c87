/*
 * Builds the black hole minigame scene from code. After the shared scene setup it adds the
 * minigame and sound managers, the ship, the floating props, the plants, the reward bubble and the
 * magnet. FloatingObject gives every floating thing the same body, and the bubble adds its own
 * parts on top of it. The four props pass through Player.Asset into one list for the edge spawner,
 * and the third layer then receives both that spawner and the hub ship's transform.
 */
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Shared body for floating things: a kinematic Rigidbody2D with zero gravity scale, a 2×2 box
	/// collider, and a particle manager whose graphic is a new child named Graphic. Callers add
	/// their own behaviour to the object of the returned manager.
	/// </summary>
	static BlackholeParticleManager FloatingObject(string name, BlackHoleParticleType type, Vector3 position)
	{
		GameObject go = Make(name, null, position);
		go.Add<Rigidbody2D>("isKinematic", true, "gravityScale", 0f);
		go.Add<BoxCollider2D>("size", new Vector2(2, 2));
		return go.Add<BlackholeParticleManager>("particleType", type, "graphic", Make("Graphic", go.transform).transform);
	}

	/// <summary>
	/// The black hole: the hub ship with the spaceship, plants to crash into, the bubble holding an
	/// uncollected reward, the magnet, the props drifting in from the screen's edges (a star, the
	/// disco ball, the elephant, grandma's teeth) and the panning background plane.
	/// </summary>
	public static void Blackhole()
	{
		SceneWithUI(SceneType.BlackHole);
		Camera.main.orthographicSize = 10;
		Make("Blackhole").Add<BlackholeMinigameManager>().gameObject.Add<BlackholeSoundManager>().gameObject.Wake();
		Ships.ShipLevel(SpaceshipParticleType.Particle02);
		HubShip();

		GameObject star = FloatingObject("Star", BlackHoleParticleType.Star, Vector3.zero).gameObject;
		GameObject discoball = FloatingObject("DiscoBall", BlackHoleParticleType.DiscoBall, Vector3.zero).gameObject;
		GameObject[] lights = new GameObject[6];
		// Six light children under the disco ball; the ball script gets all six and changes three
		// of them at once.
		for (int i = 0; i < lights.Length; i++) lights[i] = Make("Light" + i, discoball.transform);
		discoball.Add<BlackholeDiscoball>("lights", lights, "speed", 0.2f, "numberOfLightsBeingChangeAtOneMoment", 3);
		GameObject elephant = FloatingObject("Elephant", BlackHoleParticleType.Elephant, Vector3.zero).gameObject;
		elephant.Add<BlackholeElephant>("elephantAnimation", Clips(elephant, "eleFloatIdle", "eleFlyingAround", "elebeingHit"), "chanceOfBlowingAnimation", 30f, "blowingForce", 2f);
		GameObject teeth = FloatingObject("FakeTeeth", BlackHoleParticleType.FakeTeeth, Vector3.zero).gameObject;
		Animation teethAnimation = Clips(teeth, "teethIdle");
		// Makes the idle clip the Animation's default clip, so it can be played without naming it.
		teethAnimation.clip = teethAnimation["teethIdle"].clip;
		teeth.Add<BlackholeYourGrandmasTeeth>("animation", teethAnimation);
		List<ObjectSpawnerObject> props = new List<ObjectSpawnerObject>();
		foreach (GameObject prop in new[] { star, discoball, elephant, teeth })
		{
			// Each prop's ObjectSpawnerObject goes through Player.Asset into the spawner's list,
			// and then the prop and all its children are switched on.
			props.Add(Player.Asset(prop.GetComponent<ObjectSpawnerObject>()));
			Woken(prop);
		}
		GameObject edges = Make("EdgeObjects");
		edges.Add<EdgeObjectSpawner>("prefabs", props, "maxParticles", 8);
		edges.Wake();
		// Made after EdgeObjects has its EdgeObjectSpawner, so GetComponent finds it here.
		Make("ThirdLayer").Add<HubThirdLayer>("spaceShip", HubShipManager.GetInstance().transform, "spawner", edges.GetComponent<EdgeObjectSpawner>()).gameObject.Wake();
		// At z 20, behind the scene objects at z 0.
		GameObject plane = Make("BackgroundPlane", null, new Vector3(0, 0, 20));
		plane.Add<MeshRenderer>();
		plane.Add<BlackholePlane>().gameObject.Wake();

		Make("Plants").Add<BlackholePlantManager>().gameObject.Wake();
		Make("PlantSpawner", null, new Vector3(8, 0, 0)).Add<BlackholePlantSpawner>().gameObject.Wake();

		BlackholeParticleManager bubble = FloatingObject("Bubble", BlackHoleParticleType.Bubble, new Vector3(-6, 5, 0));
		// The reward is parented to a Reward child of the bubble, and the pop particles live in a
		// Pop child; the bubble script also gets back its own particle manager.
		bubble.gameObject.Add<BlackholeRewardGenerator>("uncollectedRewardObjectToParrent", Make("Reward", bubble.transform).transform);
		bubble.gameObject.Add<BlackholeBubble>("particles", Make("Pop", bubble.transform).Add<ParticleSystem>(),
			"backgroundAnimator", bubble.gameObject.Add<Animator>(), "particleManager", bubble);
		Woken(bubble.gameObject);

		GameObject magnet = Make("Magnet", null, new Vector3(0, -8, 0));
		magnet.Add<Rigidbody2D>("gravityScale", 0f);
		// From y −8, a range of 12 reaches up to y 4, in a view whose half-height is 10.
		magnet.Add<BlackholeMagnet>("attractionForce", 10f, "rangeOfTheForce", 12f, "tourqe", 1f);
		magnet.Wake();
	}
}
