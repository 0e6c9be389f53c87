using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// All spawners in a scene share one static list; only the first Start spawns plants, three times,
/// at random spawners.
/// </summary>
public class PlantSpawner : MonoBehaviour {

	Plant plant;
	Transform plantTransform;
	 /// <summary>
	 /// Static, so it is shared across instances and survives until some spawner is destroyed.
	 /// </summary>
	 static List<PlantSpawner> spawnerList = null;
	static bool isSpawned = false;
	[SerializeField]
	GameObject plantType;
	 static void  SpawnerRandomThree()
	{
		// GetAny may return the same spawner more than once; that spawner then keeps only the last
		// plant in its field.
		RandomList<PlantSpawner> randomSpawner = new RandomList<PlantSpawner>(spawnerList);
		
		for (int count = 0; count < 3; count++) {
			randomSpawner.GetAny().GenerateAndLoacatePlant();
		}
	}

	public void GenerateAndLoacatePlant()
	{
		plant = GeneratePlant ();
		LocatePlant (plant);
		ListenToThePlant (plant);
	}


	public GameObject GetActiveModel()
	{
		GameObject activeModel = null;
		if (plant != null) {
			activeModel = plant.GetPlantModel ();
		}
		return activeModel;

	}

	// Use this for initialization
	void Awake () {
		// Each Awake adds itself, so every spawner is registered before any Start runs the draw.
		if (spawnerList == null) {
			spawnerList = new List<PlantSpawner>();
		}
		spawnerList.Add (this);
	}
	void Start()
	{
		// The flag ensures that only the first spawner to start triggers the three spawns.
		if (!isSpawned) {
			SpawnerRandomThree();
			isSpawned = true;
		}

	}
	void OnDestroy()
	{
		// Destroying any spawner resets the shared state, so the next scene builds a new list and
		// spawns again.
		spawnerList = null;
		isSpawned = false;
	}

	Plant GeneratePlant()
	{
		// plantType is the prefab to clone and must carry a Plant component.
		GameObject plantInstance = (GameObject)Instantiate (plantType);
		Plant plantInstance1 = plantInstance.GetComponent<Plant> ();
		plantInstance1.SetModel (Mathf2.BetterRandomInt (0, plantInstance1.Models.Length  - 1));
		return plantInstance1;
	}

	void LocatePlant(Plant plant)
	{
		plantTransform = plant.GetComponent<Transform> ();
		plantTransform.parent = GetComponent<Transform> ();
		plantTransform.localPosition = Vector3.zero;
		plantTransform.localRotation = Quaternion.Euler (Vector3.zero);

		//make plant's boxcollider size are the same as its model

			BoxCollider plantBoxCollider = plant.GetComponent<BoxCollider> ();
			if (plantBoxCollider == null) {
				plantBoxCollider = plant.gameObject.AddComponent<BoxCollider> ();
			}

			BoxCollider plantModelCollider = plant.GetPlantModel ().GetComponent<BoxCollider> ();

			// Shifts the model collider's centre by the model's local offset from the root. For
			// example, a model centre (0,1,0) and a model sitting 2 units right of the root gives
			// (2,1,0).
			plantBoxCollider.center = plantModelCollider.center+ plantBoxCollider.transform.InverseTransformPoint(plant.GetPlantModel().transform.position);
			plantBoxCollider.size = plantModelCollider.size;
			plantBoxCollider.enabled = true;
	}

	public void ListenToThePlant(Plant plant)
	{
		// Subscribes the spawner, not the plant; PlantOnTouched takes the plant from the touch.
		plant.GetComponent< UnityInputDetectorBehaviour>().OnTouch += PlantOnTouched;
	}
	void PlantOnTouched (UnityInputDetectorTouch touch)
	{
		// The touched plant, which need not be the spawner's latest one.
		Plant plant = touch.detector.GetComponent<Plant>();
		// Unsubscribing first makes the handler run once for each plant.
		plant.GetComponent< UnityInputDetectorBehaviour>().OnTouch -= PlantOnTouched;
		// Both branches save the plant; only the UI reaction differs in the FeedAlien scene.
		if (IScene.currentScene.sceneType != SceneType.FeedAlien) {
			RewardLoaderSaver.GetInstance().SaveReward(plant , RewardCollectStatus.FirstTimeInBag);	
			(InGameUI.inGameUI as InGameUISpace).ShowCollectHide(plant);

		} else {
			RewardLoaderSaver.GetInstance().SaveReward(plant , RewardCollectStatus.FirstTimeInBag);	
			(InGameUI.inGameUI as InGameUISpace).MoveObjectToContainer(plant);
		}
	}
}
