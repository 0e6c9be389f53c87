/*
 * After a random wait of up to delay seconds, tweens alternately to the original scale and to a
 * third of it every delay seconds, each tween lasting delay plus or minus up to 0.1 seconds.
 */
using UnityEngine;

public class SpaceShiplight : MonoBehaviour {

	[SerializeField]
	private Material material;

	[SerializeField]
	private float delay;
	
	private Vector3 originalScale;

	void Start() {
		originalScale = transform.localScale;

		float flickerInDelay = UnityEngine.Random.Range(0.0f, delay);
		Invoke("LightOn", flickerInDelay);
	}

	void LightOn() {
		float randomDelay = UnityEngine.Random.Range(-0.1f, 0.1f);
		LeanTween.scale(this.gameObject, originalScale, delay + randomDelay);
		
		Invoke("LightOff", delay);
	}

	void LightOff() {
		float randomDelay = UnityEngine.Random.Range(-0.1f, 0.1f);
		LeanTween.scale(this.gameObject, originalScale/3, delay + randomDelay);
		
		Invoke("LightOn", delay);
	}
}
