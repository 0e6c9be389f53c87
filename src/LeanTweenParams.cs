using UnityEngine;
using System.Collections;

/// <summary>
/// The options of a LeanTween call, gathered in one object and handed over as LeanTween's Hashtable.
/// </summary>
public class LeanTweenParams {
	public LeanTweenType easeType = LeanTweenType.linear;
	/// <summary>When set, eases by this curve instead of easeType.</summary>
	public AnimationCurve animationCurve;
	/// <summary>Name of the method called on onCompleteTarget (or the tweened object) at the end.</summary>
	public string onComplete;
	public GameObject onCompleteTarget;
	public object onCompleteParams;

	public Hashtable ToHash(){
		Hashtable hash = new Hashtable();
		hash["ease"] = animationCurve != null ? (object)animationCurve : easeType;
		if (onComplete != null) hash["onComplete"] = onComplete;
		if (onCompleteTarget != null) hash["onCompleteTarget"] = onCompleteTarget;
		if (onCompleteParams != null) hash["onCompleteParam"] = onCompleteParams;
		return hash;
	}
}
