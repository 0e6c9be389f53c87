/*
 * On scene load, makes input consider only colliders with scripts attached, plays the spaceship's
 * fly-in and enables multi-touch. OnDestroy restores both global settings.
 */
using UnityEngine;

public class FixUFOMinigame : IScene
{
	public override void SceneLoaded ()
	{
		UnityInputDetectorBehaviour.considerOnlyColliderWithScriptAttached = true;
		Spaceship.spaceship.animation.Play ("RocFliesIn");
		Input.multiTouchEnabled = true;
	}
	
	void OnDestroy ()
	{
		UnityInputDetectorBehaviour.considerOnlyColliderWithScriptAttached = false;
		Input.multiTouchEnabled = false;
	}
}
