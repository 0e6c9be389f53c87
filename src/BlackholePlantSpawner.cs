/*
 * Creates a plant from the rewards resources under this spawner and converts its model to 2D
 * physics; a hit on it saves that plant as a reward.
 */
using UnityEngine;

public class BlackholePlantSpawner : MonoBehaviour {

	Transform myTransform;
	
	Plant currentPlant;
	Transform plantTrans;

	public void SpawnPlant (PlantType type) {

		myTransform = GetComponent<Transform>();
		CreatePlant(type);
	}

	void CreatePlant(PlantType typeOfPlant){
		currentPlant = ((GameObject)Instantiate(Resources.Load("rewards/" + typeOfPlant))).GetComponent<Plant>();
		currentPlant.SetModel(Mathf2.BetterRandomInt(0, currentPlant.Models.Length - 1));
		plantTrans = currentPlant.GetComponent<Transform>();
		plantTrans.parent = myTransform;
		plantTrans.localPosition = Vector3.zero;
		plantTrans.localScale = Vector3.one;
		PreparePlantFor2D();
	}

	void PreparePlantFor2D(){
		GameObject model = currentPlant.GetPlantModel();
		// The 3D box size is read first; DestroyImmediate removes that collider at once, before
		// the 2D one is added to the same object.
		Vector3 size = model.GetComponent<BoxCollider>().size;
		DestroyImmediate(model.GetComponent<BoxCollider>());
		model.AddComponent<BoxCollider2D>().size = size;
		Rigidbody2D body = model.AddComponent<Rigidbody2D>();
		BlackholePlant plant = model.AddComponent<BlackholePlant>();
		plant.Setup(this);
		// Zero gravity keeps the plant hanging in place.
		body.gravityScale = 0;
	}

	public void PlantHit(){
		RewardLoaderSaver.GetInstance().SaveReward(currentPlant, RewardCollectStatus.FirstTimeInBag);
	}
}
