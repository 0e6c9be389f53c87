using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	static GameObject Woken(GameObject go)
	{
		foreach (Transform t in go.GetComponentsInChildren<Transform>(true)) t.gameObject.SetActive(true);
		return go;
	}

	/// <summary>
	/// The gas station: the ship (with its gas hole) flies in, the panda flies out; the red pump's
	/// nozzle hangs on its hose; the tank gauge fills with the pump's colour.
	/// </summary>
	public static void GasStation()
	{
		MainCamera(8);
		Make("GasStation").Add<GasstationScene>("_sceneType", SceneType.GasStation).gameObject.Wake();

		GameObject gauge = Make("TankGauge", null, new Vector3(-6, 4, 0));
		gauge.Add<MeshRenderer>().sharedMaterial = new Material { mainTexture = new Texture2D(8, 12) };
		ChangeTextureColor gaugeScript = gauge.Add<ChangeTextureColor>();

		Ships.ShipLevel(SpaceshipParticleType.Particle02, ship =>
		{
			GameObject hole = Make("GasHole", ship.transform, new Vector3(2, 0, 0));
			hole.Add<BoxCollider>("enabled", false);
			hole.Add<GasHole>("gasUI", gaugeScript);
			hole.Wake();
			Make("GasHoleDoor", ship.transform).Add<GasHoleDoor>().gameObject.Wake();
		});

		GameObject panda = Make("Zenletix", null, new Vector3(0, -2, 0));
		panda.Add<Animation>().AddClip(Player.Clip("PandaFliesOut", 1), "PandaFliesOut");
		Animator pandaAnimator = panda.Add<Animator>();
		GameObject raccoon = Make("Raccoon", null, new Vector3(5, -2, 0));
		GameObject hose = Make("HoseEnd", panda.transform);
		PandaInStation pandaScript = panda.Add<PandaInStation>("ropeEnd", hose, "panda", pandaAnimator, "racoon", raccoon.Add<Animator>());
		GameObject pandaTouch = Make("PandaTouch", panda.transform);
		pandaTouch.Add<BoxCollider>();
		GameObject rope = Make("Rope");
		GameObject station = Make("Station");
		SpaceshipInGasStation flight = station.Add<SpaceshipInGasStation>("FlyInAni", Player.Clip("FlyIn", 2), "FloatingAni", Player.Clip("Floating", 1),
			"FlyOutAni", Player.Clip("FlyOut", 2), "zenletix", pandaScript, "ropeRender", rope.Add<MeshRenderer>());
		pandaScript.Set("spaceShip", flight);
		gaugeScript.Set("spaceShip", flight).Set("dropPart", Make("Drops", gauge.transform).Add<DroppingPart>("drops", gauge.Add<ParticleSystem>("playOnAwake", false)))
			.Set("pandaUnityInputDetectorBehaviour", pandaTouch.Add<UnityInputDetectorBehaviour>());

		GameObject pump = Make("RedPump", station.transform, new Vector3(-4, -3, 0));
		Pump pumpScript = pump.Add<Pump>("pumpColor", Color.red);
		Make("Counter", pump.transform).Add<NumberManager>("digits", new Renderer[0]);
		GameObject tube = Make("Tube", pump.transform);
		GameObject ropeStart = Make("RopeStart", tube.transform);
		GameObject nozzle = Make("Nozzle", tube.transform, new Vector3(0, 1, 0));
		nozzle.Add<BoxCollider>();
		nozzle.Add<Drag>();
		GameObject fireMaterialHolder = Make("Fire", pump.transform);
		Nozzle nozzleScript = nozzle.Add<Nozzle>("colorType", 1, "pump", pumpScript, "nozzle", Make("NozzleModel", nozzle.transform),
			"light", fireMaterialHolder.Add<LightManager>("fireMaterial", new Material()), "fireIconBloomPlanes", new List<GameObject>(),
			"fireIconBloomPlaneToTurnON", Make("RedFireIcon", pump.transform));
		tube.Add<TubeExtenceManager>("rope", rope.Add<UltimateRope>("RopeStart", ropeStart), "extendPosition", ropeStart.transform,
			"ropeEnd", ropeStart.transform, "nozzle", nozzle.transform);
		GameObject pumpSwitch = Make("Switch", pump.transform, new Vector3(0, -1, 0));
		pumpSwitch.Add<BoxCollider>();
		pumpSwitch.Add<UnityInputDetectorBehaviour>();
		pumpSwitch.Add<PumpSwitch>("onSignal", Make("OnLight", pumpSwitch.transform), "nozzle", nozzleScript);

		foreach (GameObject go in new[] { gauge, panda, raccoon, rope, station }) Woken(go);
	}
}
