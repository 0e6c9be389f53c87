using UnityEngine;

public static partial class Scenes
{
	/// <summary>A part of the UFO that can break, with the tool that fixes it waiting in the box.</summary>
	static BrokenPart UFOPart(string name, Transform ufo, Vector3 position, Transform center, Tool tool)
	{
		GameObject part = Make(name, ufo, position);
		part.Add<BoxCollider>();
		GameObject broken = Make("Broken" + name, part.transform);
		broken.Add<Animator>();
		Make("Fix", part.transform).Add<FixControll>();
		tool.brokenPart = part.Add<BrokenPart>("UFOCenter", center, "brokenParts", broken, "repairedParts", Make("Repaired" + name, part.transform),
			"hintUI", Make("Hint" + name, part.transform).transform, "fixTool", tool);
		return tool.brokenPart;
	}

	static Tool UFOTool(string name, Transform box)
	{
		GameObject tool = Make(name, box);
		tool.Add<BoxCollider>("enabled", false);
		tool.Add<Rigidbody>("isKinematic", true, "useGravity", false);
		tool.Add<Drag>();
		GameObject model = Make("Model", tool.transform);
		model.Add<BoxCollider>("enabled", false);
		model.Add<Animation>("clip", Player.Clip("WrongPart", 0.5f));
		return tool.Add<Tool>("model", model);
	}

	/// <summary>
	/// Fix the UFO: the UFO with five parts that can break, the alien holding a gift (a random
	/// reward), the roof window, and the toolbox with a tool for each part.
	/// </summary>
	public static void FixUFO()
	{
		SceneWithUI<FixUFOMinigame>(SceneType.FixUFO);
		Ships.ShipLevel(SpaceshipParticleType.Particle02, ship => Clips(ship, "RocFliesIn"));
		GameObject box = Make("ToolBox", null, new Vector3(-6, -4, -1));
		ToolBox toolBox = box.Add<ToolBox>();
		GameObject ufo = Make("UFO", null, new Vector3(0, 1, 2));
		ufo.Add<BoxCollider>("size", new Vector3(8, 4, 1));
		ufo.Add<Animation>().AddClip(Player.Clip("UFOFliesAway", 2), "UFOFliesAway");
		ufo.Add<DragRotateUFO>("UFO", ufo.transform);
		GameObject et = Make("Alien", ufo.transform, new Vector3(0, 1, 0));
		GameObject gift = Make("Gift", et.transform);
		gift.Add<GiftControllInFixUFO>();
		gift.Add<RewardGenerator>("rewardEffect", Make("RewardEffect", gift.transform).Add<ParticleSystem>());
		et.Add<Animator>();
		et.Add<ETControllInFixUFO>("leftTear", Make("LeftTear", et.transform).Add<ParticleSystem>(), "rightTear", Make("RightTear", et.transform).Add<ParticleSystem>());
		Make("Roof", ufo.transform).Add<WindowOnUFO>();
		for (int i = 0; i < 5; i++)
		{
			UFOPart("Part" + i, ufo.transform, new Vector3(i * 1.5f - 3, -1, -1), ufo.transform, UFOTool("Tool" + i, box.transform));
		}
		ufo.Add<UFOController>("etAnimator", et.GetComponent<Animator>(), "pandaAnimator", Make("Panda").Add<Animator>(),
			"flyAwayParticle", Make("FlyAway", ufo.transform).Add<ParticleSystem>(), "toolBox", toolBox);
		Woken(box);
		Woken(ufo);
	}
}
