using UnityEngine;

/// <summary>
/// Something to do in the spaceship room (sitting on a chair, the default dragging around). The
/// RoomController initializes each one and finds them by type.
/// </summary>
public abstract class Activity : MonoBehaviour {
	public ActivityEnum type;

	public virtual void Init()
	{
	}

	public abstract bool StartActivity(Animal animal, ActivityTriggerData triggerData);

	public abstract bool StartActivity(InteractiveObject interactiveObject, ActivityTriggerData triggerData);
}
