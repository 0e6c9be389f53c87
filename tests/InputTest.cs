/*
 * Tests UnityInputDetectorBehaviour in hand-built scenes. Prop makes a named object with a box
 * collider and a detector. The first test wires a raccoon with a look controller and an
 * extinguisher that holds the raccoon script and a smoke system. It checks that one tap on the
 * extinguisher sets its Touched trigger, plays the smoke and puts the raccoon into
 * stepBackSurprised. The second test checks which collider takes a touch: a plain collider at a
 * smaller z blocks the detector behind it, unless considerOnlyColliderWithScriptAttached is set.
 */
using UnityEngine;
using Xunit;

public class InputTest
{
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
		// playOnAwake is off, so only the tap can start the smoke, which the last assertion relies
		// on.
		ParticleSystem smoke = Scenes.Make("Smoke", extinguisher.transform).Add<ParticleSystem>("playOnAwake", false);
		smoke.gameObject.SetActive(true);
		extinguisher.Add<Fireextinguisher>("racoon", racoonScript, "smoke", smoke);
		// The fields passed to Add are set before the objects are woken, and one frame runs before
		// the tap.
		raccoon.Wake();
		extinguisher.Wake();
		Player.Step();

		World.Tap(World.OnScreen(extinguisher.transform));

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
		// The detector's object sits at z 2 and the Blocker, which has a collider but no script,
		// sits at z 0 on the same line.
		GameObject back = Prop("Back", new Vector3(0, 0, 2)).Wake();
		GameObject front = Scenes.Make("Blocker", null, new Vector3(0, 0, 0));
		front.Add<BoxCollider>();
		front.Wake();
		UnityInputDetectorBehaviour detector = back.GetComponent<UnityInputDetectorBehaviour>();
		int touched = 0, touchedAndReleased = 0, releasedAnywhere = 0;
		detector.OnTouch += t => touched++;
		detector.OnTouchAndRelease += t => touchedAndReleased++;
		UnityInputDetectorBehaviour.OnTouchReleaseAnywhere += t => releasedAnywhere++;
		Vector2 screen = World.OnScreen(back.transform);

		// With the Blocker in front the detector gets no touch, but the static
		// OnTouchReleaseAnywhere still counts the release.
		World.Tap(screen);
		Assert.Equal(0, touched);
		Assert.Equal(1, releasedAnywhere);

		// With only scripted colliders counting, a press on the object and a release 400 pixels
		// away counts a touch but no touch-and-release; a tap in place counts both.
		UnityInputDetectorBehaviour.considerOnlyColliderWithScriptAttached = true;
		World.Press(screen);
		World.Release(screen + new Vector2(400, 0));
		Assert.Equal(1, touched);
		Assert.Equal(0, touchedAndReleased);
		World.Tap(screen);
		Assert.Equal(1, touchedAndReleased);

		// With the detector disabled, a began touch from finger 3 still raises OnTouch, taking the
		// count from 1 to 2.
		detector.enabled = false;
		Player.SetTouches(Player.Finger(3, screen, TouchPhase.Began));
		Player.Step();
		Player.SetTouches();
		Assert.Equal(2, touched);
	}
}
