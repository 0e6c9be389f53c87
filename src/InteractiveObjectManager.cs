using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The objects of the spaceship room that the player can drag.
/// </summary>
public class InteractiveObjectManager {
	private List<InteractiveObject> interactiveObjects;

	public InteractiveObjectManager(List<InteractiveObject> interactiveObjects)
	{
		this.interactiveObjects = interactiveObjects;
	}

	public List<InteractiveObject> GetAllInteractiveObjects()
	{
		return interactiveObjects;
	}

	public void AddInteractiveObject(InteractiveObject interactiveObject)
	{
		interactiveObjects.Add(interactiveObject);
	}

	/// <summary>
	/// Adds the object's child at that index, a part of a rebuilt object, when it is one too.
	/// </summary>
	public void AddInteractiveObjectChild(InteractiveObject interactiveObject, int childIndex)
	{
		InteractiveObject child = interactiveObject.transform.GetChild(childIndex).GetComponent<InteractiveObject>();
		if (child != null)
		{
			interactiveObjects.Add(child);
		}
	}

	/// <summary>
	/// Drops destroyed objects and those of the given object (a broken one).
	/// </summary>
	public void RemoveNullAndTheInteractiveObjects(GameObject removedObject)
	{
		interactiveObjects.RemoveAll(interactiveObject => interactiveObject == null || interactiveObject.gameObject == removedObject);
	}
}
