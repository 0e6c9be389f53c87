/*
 * Passes a slowly growing rotation angle to the background material as the _cosAngle and _sinAngle
 * shader values.
 */
using UnityEngine;

public class RotatingBackground : MonoBehaviour {
	public float speed = 0.005f;

	Material backgroundMaterial;	
	private float clampAngle = 0;
	private float precision = 6;
	
	void Start () {	
		backgroundMaterial = renderer.material;
	}
	
	void Update () {
		clampAngle += Time.deltaTime;
		// Wraps after a full turn: with speed 0.005 that takes 2π/0.005, about 1257 seconds.
		if ( clampAngle * speed > Mathf.PI * 2) clampAngle = 0;
		
		float cosAngle = Mathf.Cos(clampAngle * speed);
		float sinAngle = Mathf.Sin(clampAngle * speed);

		// Rounds down to six decimals, e.g. 0.12345678 becomes 0.123456.
		cosAngle = Mathf.Floor(cosAngle*Mathf.Pow(10,precision))/Mathf.Pow(10,precision);
		sinAngle = Mathf.Floor(sinAngle*Mathf.Pow(10,precision))/Mathf.Pow(10,precision);

		backgroundMaterial.SetFloat ("_cosAngle", cosAngle);	
		backgroundMaterial.SetFloat ("_sinAngle", sinAngle);			
	}			
}
