using UnityEngine;

/// <summary>
/// A part of the loading screen that animates in when a load starts. The base starts it from
/// nothing; subclasses animate it from there.
/// </summary>
public class ILoaderAnimatedObject : MonoBehaviour {
	public virtual void Play(){
		transform.localScale = Vector3.zero;
	}
}
