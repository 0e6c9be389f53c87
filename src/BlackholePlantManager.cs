/*
 * At start, picks one random PlantType and has every BlackholePlantSpawner in the scene spawn a
 * plant of it.
 */
using UnityEngine;

public class BlackholePlantManager : MonoBehaviour {

	PlantType typeOfPlants;
	BlackholePlantSpawner[] blackholePlants;
	// Use this for initialization
	void Start () {
		RandomizePlantType();
		SetupPlants();
	}

	void SetupPlants(){
		blackholePlants = FindObjectsOfType<BlackholePlantSpawner>();
		for (int i = 0; i < blackholePlants.Length; i++) {
			blackholePlants[i].SpawnPlant(typeOfPlants);
		}
	}

	void RandomizePlantType(){
		// Int Random.Range excludes the maximum, giving an index from 0 to the name count minus
		// one.
		typeOfPlants = (PlantType)Random.Range(0,System.Enum.GetNames(typeof(PlantType)).Length);
	}
}
