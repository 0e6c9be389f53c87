/// <summary>
/// What a trigger hands to its activity: which animal it is for, and which target (a chair's index).
/// </summary>
[System.Serializable]
public class ActivityTriggerData {
	public AnimalType animalType;
	public int targetID;
}
