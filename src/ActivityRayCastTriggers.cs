using UnityEngine;

/// <summary>
/// A place that starts an activity when something is released over it, such as a chair.
/// </summary>
public class ActivityRayCastTriggers : MonoBehaviour {
	[SerializeField]
	private ActivityEnum activityType;
	[SerializeField]
	private ActivityTriggerData triggerData;

	public ActivityEnum ActivityType { get { return activityType; } }
	public ActivityTriggerData TriggerData { get { return triggerData; } }

	/// <summary>
	/// Whether this place's collider is under the screen position, seen from the main camera.
	/// </summary>
	public bool RayCast(Vector3 screenPosition)
	{
		foreach (RaycastHit hit in Physics.RaycastAll(Camera.main.ScreenPointToRay(screenPosition))) {
			if (hit.collider == collider) {
				return true;
			}
		}
		return false;
	}
}
