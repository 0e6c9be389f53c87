using UnityEngine;

public class CubemovementTest : MonoBehaviour {

	public float smoothingSpeed;
	public Transform target;

	private Transform myTransform;

	// Use this for initialization
	void Start () {
		//Get reference to transform component so we don't have to use GetComponent every frame
		myTransform = GetComponent<Transform> ();

	}
	
	// Update is called once per frame
	void Update () {
		// Moves at most smoothingSpeed * deltaTime per frame and never overshoots; 2 at 0.02 s
		// moves 0.04 units.
		myTransform.position = Vector3.MoveTowards(myTransform.position, target.position, smoothingSpeed * Time.deltaTime);

	}
}
