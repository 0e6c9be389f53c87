/*
 * Hub object whose activation also activates its worm head; deactivation runs only the base
 * behaviour.
 */
using UnityEngine;

public class Worm : HubObject
{
	[SerializeField]
	private WormHead wormHead;

	public override void ActivateObject ()
	{
		base.ActivateObject ();
		wormHead.Activate ();
	}

	public override void DeactivateObject ()
	{
		base.DeactivateObject ();
	}
}
