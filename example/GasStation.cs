/*
 * Builds the gas station scene and holds helpers that the other scene builders share: Woken
 * switches on a whole hierarchy, Looker makes a head bound to a touch panel, and Tappable makes a
 * collider with input detection. The gauge, panda, raccoon and extinguisher are made before the
 * station's flight script and the pump, because those are handed their scripts. Links that run
 * both ways, such as panda and flight, are filled in with Set afterwards, and every root is
 * switched on last.
 */
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Switches on the object and every descendant, because GetComponentsInChildren with true also
	/// returns inactive children; it returns the same object so calls can be chained.
	/// </summary>
	static GameObject Woken(GameObject go)
	{
		foreach (Transform t in go.GetComponentsInChildren<Transform>(true)) t.gameObject.SetActive(true);
		return go;
	}

	/// <summary>A head that looks at the finger on the touch panel, seen through the main camera.</summary>
	static LookController Looker(Transform parent, Collider touchPanel)
	{
		GameObject head = Make("Head", parent);
		// A bitmask of −1 has every bit set, so no layer is excluded. The head's own transform is
		// the head bone, and two new children serve as the eyes.
		return head.Add<LookController>("overrideCamera", Camera.main, "touchPanel", touchPanel, "bitmask", (LayerMask)(-1), "headBone", head.transform,
			"leftEyeBone", Make("LeftEye", head.transform).transform, "rightEyeBone", Make("RightEye", head.transform).transform);
	}

	/// <summary>A collider tapped through its UnityInputDetectorBehaviour.</summary>
	static GameObject Tappable(string name, Transform parent, Vector3 position)
	{
		GameObject go = Make(name, parent, position);
		go.Add<BoxCollider>();
		go.Add<UnityInputDetectorBehaviour>();
		return go;
	}

	/// <summary>
	/// The gas station: the ship (with its gas hole) flies in under the station, the panda flies out
	/// and looks at the finger; the red pump's nozzle hangs on its hose and its counter scrolls; the
	/// tank gauge fills with the pump's colour; the raccoon and the fire extinguisher react to taps.
	/// </summary>
	public static void GasStation()
	{
		SceneWithUI<GasstationScene>(SceneType.GasStation);
		Camera.main.orthographicSize = 8;
		// A 40×30 collider at z 5, behind the scene objects, which both lookers get as their touch
		// panel.
		GameObject lookPanel = Make("LookPanel", null, new Vector3(0, 0, 5));
		BoxCollider panel = lookPanel.Add<BoxCollider>("size", new Vector3(40, 30, 1));

		GameObject gauge = Make("TankGauge", null, new Vector3(-6, 4, 0));
		// A new material with an 8×12 texture, used by no other renderer.
		gauge.Add<MeshRenderer>().sharedMaterial = new Material { mainTexture = new Texture2D(8, 12) };
		ChangeTextureColor gaugeScript = gauge.Add<ChangeTextureColor>();

		GameObject station = Make("Station");
		// The lambda runs inside Ship before its standard parts, so the gas hole and its door
		// become children of the ship, which is itself under the station.
		Ships.ShipLevel(SpaceshipParticleType.Particle02, ship =>
		{
			GameObject hole = Make("GasHole", ship.transform, new Vector3(2, 0, 0));
			// The gas hole starts with its collider disabled.
			hole.Add<BoxCollider>("enabled", false);
			hole.Add<GasHole>("gasUI", gaugeScript);
			hole.Wake();
			Make("GasHoleDoor", ship.transform).Add<GasHoleDoor>().gameObject.Wake();
		}, station.transform);

		GameObject panda = Make("Zenletix", null, new Vector3(0, -2, 0));
		panda.Add<Animation>().AddClip(Player.Clip("PandaFliesOut", 1), "PandaFliesOut");
		Animator pandaAnimator = panda.Add<Animator>();
		Looker(panda.transform, panel);
		GameObject raccoon = Tappable("Raccoon", null, new Vector3(5, -2, 0));
		Animator raccoonAnimator = raccoon.Add<Animator>();
		raccoonAnimator.Play("standIdle");
		RacoonInGasstation raccoonScript = raccoon.Add<RacoonInGasstation>();
		Looker(raccoon.transform, panel);
		GameObject extinguisher = Tappable("FireExtinguisher", null, new Vector3(6, 2, 0));
		extinguisher.Add<Animator>().Play("Empty");
		extinguisher.Add<Fireextinguisher>("racoon", raccoonScript, "smoke", Make("Smoke", extinguisher.transform).Add<ParticleSystem>("playOnAwake", false));
		GameObject hose = Make("HoseEnd", panda.transform);
		// HoseEnd is a child of the panda, so the hose end moves with it.
		PandaInStation pandaScript = panda.Add<PandaInStation>("ropeEnd", hose, "panda", pandaAnimator, "racoon", raccoonAnimator);
		GameObject pandaTouch = Make("PandaTouch", panda.transform);
		pandaTouch.Add<BoxCollider>();
		GameObject rope = Make("Rope");
		SpaceshipInGasStation flight = station.Add<SpaceshipInGasStation>("FlyInAni", Player.Clip("FlyIn", 2), "FloatingAni", Player.Clip("Floating", 1),
			"FlyOutAni", Player.Clip("FlyOut", 2), "zenletix", pandaScript, "ropeRender", rope.Add<MeshRenderer>());
		// The panda and flight scripts refer to each other: the flight is built with the panda,
		// and the panda gets the flight afterwards.
		pandaScript.Set("spaceShip", flight);
		// The gauge also needs the flight. Its drops use a ParticleSystem on the gauge itself that
		// does not play on awake, and the panda touch detector goes on the PandaTouch child.
		gaugeScript.Set("spaceShip", flight).Set("dropPart", Make("Drops", gauge.transform).Add<DroppingPart>("drops", gauge.Add<ParticleSystem>("playOnAwake", false)))
			.Set("pandaUnityInputDetectorBehaviour", pandaTouch.Add<UnityInputDetectorBehaviour>());

		GameObject pump = Make("RedPump", null, new Vector3(-4, -3, 0));
		Pump pumpScript = pump.Add<Pump>("pumpColor", Color.red);
		GameObject counter = Make("Counter", pump.transform, new Vector3(0, 2, 0));
		Renderer[] digits = new Renderer[3];
		// Digits are placed 0.5 apart toward the left: Digit0 at x 0, Digit1 at −0.5 and Digit2 at
		// −1, so Digit0 is the rightmost.
		for (int i = 0; i < digits.Length; i++) digits[i] = Make("Digit" + i, counter.transform, new Vector3(-i * 0.5f, 0, 0)).Add<MeshRenderer>();
		counter.Add<NumberManager>("digits", digits);
		GameObject tube = Make("Tube", pump.transform);
		GameObject ropeStart = Make("RopeStart", tube.transform);
		GameObject nozzle = Make("Nozzle", tube.transform, new Vector3(0, 1, 0));
		nozzle.Add<BoxCollider>();
		nozzle.Add<Drag>();
		GameObject fireMaterialHolder = Make("Fire", pump.transform);
		// colorType 1 goes with this red pump and its RedFireIcon; the bloom plane list starts
		// empty.
		Nozzle nozzleScript = nozzle.Add<Nozzle>("colorType", 1, "pump", pumpScript, "nozzle", Make("NozzleModel", nozzle.transform),
			"light", fireMaterialHolder.Add<LightManager>("fireMaterial", new Material()), "fireIconBloomPlanes", new List<GameObject>(),
			"fireIconBloomPlaneToTurnON", Make("RedFireIcon", pump.transform));
		// RopeStart is the rope's start and also the tube's extend position and rope end; the
		// nozzle's transform is passed with them.
		tube.Add<TubeExtenceManager>("rope", rope.Add<UltimateRope>("RopeStart", ropeStart), "extendPosition", ropeStart.transform,
			"ropeEnd", ropeStart.transform, "nozzle", nozzle.transform);
		GameObject pumpSwitch = Tappable("Switch", pump.transform, new Vector3(0, -1, 0));
		pumpSwitch.Add<PumpSwitch>("onSignal", Make("OnLight", pumpSwitch.transform), "nozzle", nozzleScript);

		// The roots are switched on last; the ship comes in through the station, and the panda
		// brings its head, hose end and touch child.
		foreach (GameObject go in new[] { lookPanel, gauge, panda, raccoon, extinguisher, rope, station, pump }) Woken(go);
	}
}
