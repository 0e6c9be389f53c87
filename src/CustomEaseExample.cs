using UnityEngine;

public class CustomEaseExample : MonoBehaviour {

	public AnimationCurve curve;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0)){
			Vector3 v = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			// Keep the object's own z so the move stays in its plane instead of taking the
			// camera's depth.
			v.z = transform.localPosition.z;

			LeanTweenParams tweenPrams = new LeanTweenParams ();
			tweenPrams.animationCurve = curve;

			LeanTween.move( this.gameObject , v , 1f, tweenPrams.ToHash() );
		}
	}
}
