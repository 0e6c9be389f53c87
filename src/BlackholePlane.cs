/*
 * Scrolls two shader panner values on this renderer's own material instance, each advancing by its
 * speed per second and wrapped by modulo 1.
 */
using UnityEngine;

public class BlackholePlane : MonoBehaviour {
	const string cloundPanner = "_CloudPannerSpeedMultiplier_copy";
	const string panner = "_PannerSpeedMultiplier";
	[SerializeField] float cloudPannerSpeed = 1;
	[SerializeField] float pannerSpeed = 1;
	float cloudPannerValue;
	float pannerValue;
	Material material;

	void Awake(){
		material = renderer.material;
	}

	void Update () {
		UpdateValues();
		UpdateShader();
	}

	void UpdateValues(){
		cloudPannerValue += cloudPannerSpeed * Time.deltaTime;
		pannerValue += pannerSpeed * Time.deltaTime;
		
		// E.g. 0.95 plus a 0.1 step gives 1.05, stored as 0.05.
		cloudPannerValue %= 1;
		pannerValue %= 1;
	}

	void UpdateShader(){
		material.SetFloat(cloundPanner,cloudPannerValue);
		material.SetFloat(panner,pannerValue);
	}
}
