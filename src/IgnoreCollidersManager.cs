using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Colliders of the room that the animals pass through.
/// </summary>
public class IgnoreCollidersManager {
	private List<Collider> collidersToIgnore;

	public IgnoreCollidersManager(List<Collider> collidersToIgnore)
	{
		this.collidersToIgnore = collidersToIgnore;
	}

	public void IgnoreColliders(Collider collider)
	{
		foreach (Collider ignored in collidersToIgnore)
		{
			Physics.IgnoreCollision(collider, ignored, true);
		}
	}
}
