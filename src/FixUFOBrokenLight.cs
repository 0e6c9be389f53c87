/*
 * Feeds a repeating 0-to-1 time value to the broken light's material so its shader can flicker.
 */
using UnityEngine;

public class FixUFOBrokenLight : MonoBehaviour
{
	[SerializeField]
	private Renderer brokenLight;
	[SerializeField] private float lightFlickeringSpeed = 1.0f;
	
	private Material brokenLightMaterial;
	
	private float timeFactor;

	
	void Awake ()
	{
		// Renderer.material gives this renderer its own material instance.
		brokenLightMaterial = brokenLight.material;
	}
	
	void Update ()
	{
		UpdateTimeFactor ();
		UpdateShaderValue ();
	}

	private void UpdateTimeFactor ()
	{
		timeFactor += Time.deltaTime * lightFlickeringSpeed;

		// With speed 1 the value climbs from 0 to 1 once per second and then drops to 0. A speed
		// of 2 halves the period.
		if (timeFactor > 1.0f) 
		{
			timeFactor = 0;
		}
	}

	private void UpdateShaderValue ()
	{
		brokenLightMaterial.SetFloat ("_timeFactor", timeFactor);
	}
}
