using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Switches the room's gravity on and off for the rigidbodies it controls (the animals and the
/// objects), and sets their drag and mass.
/// </summary>
public class GravityManager {
	private List<Rigidbody> controlledRigidbodies;

	public bool GravityIsOn { get; private set; }

	public GravityManager(List<Rigidbody> controlledRigidbodies)
	{
		this.controlledRigidbodies = controlledRigidbodies;
		GravityIsOn = true;
	}

	public void GravitySwitch(bool gravityOn)
	{
		GravityIsOn = gravityOn;
		controlledRigidbodies.RemoveAll(body => body == null);
		foreach (Rigidbody body in controlledRigidbodies)
		{
			body.useGravity = gravityOn;
		}
	}

	/// <summary>
	/// Gravity for one object only; with it off, the room's gravity counts as off.
	/// </summary>
	public void GravitySwitch(GameObject gameObject, bool gravityOn)
	{
		if (!gravityOn)
		{
			GravityIsOn = false;
		}
		gameObject.rigidbody.useGravity = gravityOn;
	}

	public void AddObjectToControleByGravityManager(Rigidbody body)
	{
		body.useGravity = GravityIsOn;
		controlledRigidbodies.Add(body);
	}

	public void AddObjectToControleByGravityManagerObjectChild(Rigidbody body, int childIndex)
	{
		Rigidbody child = body.transform.GetChild(childIndex).rigidbody;
		if (child != null)
		{
			AddObjectToControleByGravityManager(child);
		}
	}

	public void RemoveFromListObjectToControleByGravityManager(GameObject gameObject)
	{
		controlledRigidbodies.RemoveAll(body => body == null || body.gameObject == gameObject);
	}

	public void ChangeRigidbodyDragValue(float drag)
	{
		foreach (Rigidbody body in controlledRigidbodies)
		{
			if (body != null) body.drag = drag;
		}
	}

	public void ChangeRigidbodyMassValue(float mass)
	{
		foreach (Rigidbody body in controlledRigidbodies)
		{
			if (body != null) body.mass = mass;
		}
	}
}
