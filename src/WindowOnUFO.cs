/*
 * Rotates the UFO window between its starting local rotation and the same rotation with Z set to
 * 90 degrees. Each move takes one second and plays a sound. Start must run first so both targets
 * are captured.
 */
using UnityEngine;

public class WindowOnUFO : MonoBehaviour {
	Vector3 closedRotation;
	Vector3 openRotation;

	// Use this for initialization
	void Start () {
		closedRotation = GetComponent<Transform>().localRotation.eulerAngles;
		openRotation = closedRotation;
		openRotation.z = 90.0f;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Open()
	{
		LeanTweenParams tweenParams = new LeanTweenParams();
		LeanTween.rotateLocal(gameObject ,openRotation , 1 , tweenParams.ToHash());
		EvsaTecHelper.PlayOneShot("event:/SFX/ufo/ufoopen");
	}

	public void Close(UFOController controller)
	{
		LeanTweenParams tweenParams = new LeanTweenParams();
		LeanTween.rotateLocal(gameObject ,closedRotation , 1 , tweenParams.ToHash());
		EvsaTecHelper.PlayOneShot("event:/SFX/ufo/ufoclose");
	}
}
