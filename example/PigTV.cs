/*
 * Builds the pig TV minigame scene and holds Clips, the helper that the other builders use to
 * attach named clips. The rocket is the last actor made, because it takes the dish's drag script,
 * the satellite's clips and the panda. The minigame object then gets the rocket and pig scripts,
 * and the UI is added last.
 */
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Adds one Animation and, for each name, a clip from Player.Clip stored under that same name.
	/// </summary>
	static Animation Clips(GameObject go, params string[] names)
	{
		Animation animation = go.Add<Animation>();
		foreach (string name in names) animation.AddClip(Player.Clip(name, 1), name);
		return animation;
	}

	/// <summary>
	/// The pig's TV: the rocket that launches at the satellite, the satellite's dish (left on the
	/// action channel), the pig with its animation events, its sofa and TV, the panda, and the
	/// in-game UI.
	/// </summary>
	public static void PigTV()
	{
		MainCamera(8);
		Ships.ShipLevel(SpaceshipParticleType.Particle03);
		Make("Sounds").Add<PigTVSoundsManager>().gameObject.Wake();

		GameObject satellite = Make("Satellite", null, new Vector3(4, 3, 0));
		GameObject dish = Make("Dish", satellite.transform);
		// The dish starts turned 135° about z.
		dish.transform.localEulerAngles = new Vector3(0, 0, 135);
		Satellite satelliteScript = satellite.Add<Satellite>("dish", dish.transform);
		dish.Add<BoxCollider>("size", new Vector3(2, 2, 1));
		DragSatellite drag = dish.Add<DragSatellite>("satellite", satelliteScript);
		Woken(satellite);

		GameObject pig = Make("Pig", null, new Vector3(-3, -2, 0));
		pig.Add<PigAnimationEvents>();
		Pig pigScript = pig.Add<Pig>("pigAnimator", pig.Add<Animator>(), "sofaAnimator", Make("Sofa", pig.transform).Add<Animator>(),
			"TVAnimator", Make("TV", pig.transform).Add<Animator>());
		Woken(pig);

		GameObject panda = Make("Panda");
		panda.Add<PandaPigTV>("animator", panda.Add<Animator>(), "animation",
			Clips(panda, "PandaGoOutOfTheSpaceship", "PandaFloatingAround", "PandaGoBackToTheShip"), "pandaModel", Make("PandaModel", panda.transform));
		GameObject rocket = Make("Rocket", null, new Vector3(0, -5, 0));
		rocket.Add<BoxCollider>();
		// Spaceship.spaceship is read after ShipLevel has built the ship. The satellite's hit and
		// floating clips go on the satellite root, not on the dish.
		PigTVRocket rocketScript = rocket.Add<PigTVRocket>("animator", rocket.Add<Animator>(), "spaceship", Spaceship.spaceship, "satellite", drag,
			"particlesTransform", Make("HitParticles", rocket.transform).transform, "satelliteAnimation", Clips(satellite, "SatelliteHit", "SatelliteFloating"),
			"panda", panda.GetComponent<PandaPigTV>());
		Woken(panda);
		Woken(rocket);

		// Made after the rocket and pig scripts exist, since it takes both.
		Make("PigTv").Add<PigTVMinigame>("_sceneType", SceneType.PigTv, "rocket", rocketScript, "pig", pigScript, "delayBeforeStart", 1f).gameObject.Wake();
		UI();
	}
}
