/*
 * When the hub ship hits it, flickers the lights for three seconds. ChangeLights relights
 * everything, switches off a random subset and reschedules itself every speed seconds.
 * DisableEffect then cancels it and relights all lights.
 */
using UnityEngine;

public class BlackholeDiscoball : MonoBehaviour {

	[SerializeField] GameObject[] lights;
	[TooltipAttribute("Time need to change the lights")]
	[SerializeField] float speed;
	int rand;
	bool isPlayingEffect;
	[SerializeField] int numberOfLightsBeingChangeAtOneMoment = 5;

	void OnValidate(){
		// Keeps the count at most the number of lights; with more, the pick loop in ChangeLights
		// could never find an unchosen light.
		if(lights != null && numberOfLightsBeingChangeAtOneMoment > lights.Length){
			numberOfLightsBeingChangeAtOneMoment = lights.Length;
		}
	}

	void OnCollisionEnter2D(Collision2D col){
		if(col.collider.GetComponent<HubShipManager>() != null && !isPlayingEffect){
			OnHit();
		}
	}

	public void OnHit(){
		ChangeLights();
		isPlayingEffect = true;
		Invoke("DisableEffect",3);
	}

	void ChangeLights(){
		foreach(GameObject light in lights){
			light.SetActive(true);
		}
		for(int i = 0; i<numberOfLightsBeingChangeAtOneMoment; i++){
			// Redraws until it lands on a still-lit light, so each pass turns off that many
			// distinct lights.
			do{
				rand = Random.Range(0,lights.Length);
			}while(IsAlreadyChoosen(rand));

			lights[rand].SetActive(false);
		}

		Invoke("ChangeLights",speed);
	}

	void DisableEffect(){
		CancelInvoke("ChangeLights");
		TurnOnAllTheLights();
		isPlayingEffect = false;
	}

	void TurnOnAllTheLights(){
		foreach(GameObject light in lights){
			light.SetActive(true);
		}
	}

	bool IsAlreadyChoosen(int num){
		if(!lights[num].activeSelf){
			return true;
		}
		return false;
	}
}
