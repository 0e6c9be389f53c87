using UnityEngine;
using Xunit;

public class InputTest
{
	static Vector2 ScreenOf(GameObject go) { return Camera.main.WorldToScreenPoint(go.transform.position); }

	static GameObject Prop(string name, Vector3 position)
	{
		GameObject go = Scenes.Make(name, null, position);
		go.Add<BoxCollider>();
		go.Add<UnityInputDetectorBehaviour>();
		return go;
	}

	[Fact]
	public void TappingTheExtinguisherStartlesTheRaccoon()
	{
		World.Reset();
		Camera camera = Scenes.MainCamera();
		GameObject raccoon = Prop("Raccoon", new Vector3(3, 0, 0));
		Animator raccoonAnimator = raccoon.Add<Animator>();
		GameObject head = Scenes.Make("Head", raccoon.transform);
		head.Add<LookController>("headBone", head.transform, "leftEyeBone", head.transform, "rightEyeBone", head.transform, "overrideCamera", camera);
		head.Wake();
		RacoonInGasstation racoonScript = raccoon.Add<RacoonInGasstation>();
		GameObject extinguisher = Prop("Extinguisher", new Vector3(-3, 0, 0));
		Animator animator = extinguisher.Add<Animator>();
		animator.Play("Empty");
		ParticleSystem smoke = Scenes.Make("Smoke", extinguisher.transform).Add<ParticleSystem>("playOnAwake", false);
		smoke.gameObject.SetActive(true);
		extinguisher.Add<Fireextinguisher>("racoon", racoonScript, "smoke", smoke);
		raccoon.Wake();
		extinguisher.Wake();
		Player.Step();

		World.Tap(ScreenOf(extinguisher));

		Assert.True(Player.WasTriggered(animator, "Touched"));
		Assert.Equal("stepBackSurprised", Player.AnimatorState(raccoonAnimator));
		Assert.True(smoke.isPlaying);
		World.NoErrors();
	}

	[Fact]
	public void NearestColliderTakesTheTouchUnlessOnlyScriptsCount()
	{
		World.Reset();
		Scenes.MainCamera();
		GameObject back = Prop("Back", new Vector3(0, 0, 2)).Wake();
		GameObject front = Scenes.Make("Blocker", null, new Vector3(0, 0, 0));
		front.Add<BoxCollider>();
		front.Wake();
		UnityInputDetectorBehaviour detector = back.GetComponent<UnityInputDetectorBehaviour>();
		int touched = 0, touchedAndReleased = 0, releasedAnywhere = 0;
		detector.OnTouch += t => touched++;
		detector.OnTouchAndRelease += t => touchedAndReleased++;
		UnityInputDetectorBehaviour.OnTouchReleaseAnywhere += t => releasedAnywhere++;
		Vector2 screen = ScreenOf(back);

		World.Tap(screen);
		Assert.Equal(0, touched);
		Assert.Equal(1, releasedAnywhere);

		UnityInputDetectorBehaviour.considerOnlyColliderWithScriptAttached = true;
		World.Press(screen);
		World.Release(screen + new Vector2(400, 0));
		Assert.Equal(1, touched);
		Assert.Equal(0, touchedAndReleased);
		World.Tap(screen);
		Assert.Equal(1, touchedAndReleased);

		detector.enabled = false;
		Player.SetTouches(Player.Finger(3, screen, TouchPhase.Began));
		Player.Step();
		Player.SetTouches();
		Assert.Equal(2, touched);
	}

	[Fact]
	public void TheRightToolDraggedOntoItsBrokenPartFixesIt()
	{
		World.Reset();
		Scenes.MainCamera();
		GameObject center = Scenes.Make("UFOCenter", null, new Vector3(0, 0, 5));
		center.Wake();
		GameObject box = Scenes.Make("ToolBox", null, new Vector3(-3, -2, -1));
		box.Wake();
		GameObject tool = Scenes.Make("Screwdriver", box.transform);
		tool.Add<BoxCollider>();
		tool.Add<Rigidbody>("isKinematic", true, "useGravity", false);
		tool.Add<Drag>();
		GameObject model = Scenes.Make("Model", tool.transform);
		model.Add<BoxCollider>("enabled", false);
		Tool toolScript = tool.Add<Tool>("model", model);

		GameObject part = Scenes.Make("Antenna", null, new Vector3(2, 1, 0));
		part.Add<BoxCollider>();
		GameObject broken = Scenes.Make("BrokenAntenna", part.transform);
		broken.Add<Animator>();
		GameObject repaired = Scenes.Make("RepairedAntenna", part.transform);
		Scenes.Make("Fix", part.transform).Add<FixControll>();
		GameObject hint = Scenes.Make("Hint");
		BrokenPart brokenPart = part.Add<BrokenPart>("UFOCenter", center.transform, "brokenParts", broken, "repairedParts", repaired, "hintUI", hint.transform, "fixTool", toolScript);
		foreach (GameObject go in new[] { model, tool, broken, repaired, hint, part, part.transform.GetChild(2).gameObject }) go.Wake();
		Player.Step();
		brokenPart.SetIsBroken(true);
		bool fixedRight = false;
		brokenPart.IsBrokenPartFixed += f => fixedRight = f;

		World.Press(ScreenOf(tool));
		Vector2 target = ScreenOf(part);
		for (int i = 1; i <= 20; i++)
		{
			Player.mousePosition = Vector3.Lerp(ScreenOf(tool), target, i / 20f);
			Player.Step();
		}
		Player.Run(10);

		Assert.True(fixedRight);
		Assert.False(tool.activeSelf);
		Assert.False(repaired.activeSelf && broken.activeSelf);
		Assert.True(Player.WasTriggered(broken.GetComponent<Animator>(), "Fix"));
		World.NoErrors();
	}
}
