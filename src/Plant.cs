/*
 * Reward whose subtype is its plant type and which holds alternative models: Awake hides them all,
 * and SetModel shows the chosen one and keeps its index for GetPlantModel.
 */
using UnityEngine;

[RequireComponent(typeof(UnityInputDetectorBehaviour))]
public class Plant : Reward {
	[SerializeField]
	private PlantType _plantType;
	public PlantType plantType
	{
		get{ return _plantType; }
		private set{ _plantType = value; }
	}

	//all of the models of plant
	public GameObject[] Models;
	private int modelID ;

	public override string GetRewardSubtypeString ()
	{
		return plantType.ToString();
	}
	void Awake()
	{
		foreach (GameObject plantModel in Models) {
			plantModel.SetActive (false);
		}
	}
	public void SetModel(int modelId)
	{
		modelID = modelId;
		Models [modelId].SetActive (true);
	}
	public GameObject GetPlantModel()
	{
		return Models [modelID];
	}
}
