/*
 * Plays the base animation, then bounces the scale to one over 0.4 seconds, mirrored on x when
 * inversed.
 */
using UnityEngine;

public class PoppingAnimatedObject : ILoaderAnimatedObject {
	[SerializeField] private bool inversed;

	public override void Play(){
		base.Play ();

		LeanTweenParams param = new LeanTweenParams();
		param.easeType = LeanTweenType.easeOutBounce;

		Vector3 target = Vector3.one;
		if (inversed){
			target.x = -1;
		}

		LeanTween.scale(gameObject, target, 0.4f, param.ToHash());
	}
}
