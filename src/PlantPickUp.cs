/*
 * Lets a plant be picked up by touch: Start shows a random model, and a touch shrinks the object
 * to zero scale over half a second, saves the plant as a first-time reward and disables its box
 * collider.
 */
using UnityEngine;

public class PlantPickUp : MonoBehaviour {
	Plant plant;
	BoxCollider boxCollider;
	// Use this for initialization
	void Awake () {
		plant = GetComponent<Plant>();
		GetComponent<UnityInputDetectorBehaviour>().OnTouch += OnTouch;
		EnableCollider (true);
	}
	void Start()
	{
		plant.SetModel(Mathf2.BetterRandomInt(0, plant.Models.Length-1));
	}

	void OnTouch (UnityInputDetectorTouch touch)
	{
		LeanTween.scale (gameObject, Vector3.zero, 0.5f);
		RewardLoaderSaver.GetInstance().SaveReward(plant , RewardCollectStatus.FirstTimeInBag);

		EnableCollider (false);
	}
	void EnableCollider(bool enable)
	{
		if (!boxCollider) {
			boxCollider = GetComponent<BoxCollider> ();
		}
		boxCollider.enabled = enable;
	}
}
