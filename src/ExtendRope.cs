using UnityEngine;

public class ExtendRope : MonoBehaviour {

public float length;

	[SerializeField]
	private UltimateRope rope;
	
	private float maxLength;
	
	// Use this for initialization
	void Start () 
	{
		// Input detection is switched to consider only colliders with a script attached; this is a
		// static setting, so it affects every detector.
		UnityInputDetectorBehaviour.considerOnlyColliderWithScriptAttached = true;
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
}
