using UnityEngine;

/// <summary>
/// Base class for pooled objects. Subclasses override Activate and Deactivate to show or hide
/// themselves.
/// </summary>
public class ObjectSpawnerObject : MonoBehaviour
{
	[SerializeField]
	private bool isActive;

	public virtual void Activate()
	{
		isActive = true;
		//inheritence method for instatiating particle system, or other stuffs.
	}

	public virtual void Deactivate()
	{
		isActive = false;
		//inheritence method for instatiating particle system, or other stuffs.
	}
}
