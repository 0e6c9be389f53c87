using UnityEngine;

/// <summary>
/// A zone that starts an activity when its animal walks into it.
/// </summary>
public class ActivityCollidersTriggers : MonoBehaviour {
	public delegate void TriggerHandler(ActivityCollidersTriggers trigger);
	public event TriggerHandler onTriggerEvent;

	[SerializeField]
	private ActivityEnum activityType;
	[SerializeField]
	private ActivityTriggerData triggerData;

	public ActivityEnum ActivityType { get { return activityType; } }
	public ActivityTriggerData TriggerData { get { return triggerData; } }

	void OnTriggerEnter(Collider other)
	{
		Animal animal = other.GetComponent<Animal>();
		if (animal != null && animal.AnimalType == triggerData.animalType && onTriggerEvent != null) {
			onTriggerEvent(this);
		}
	}
}
