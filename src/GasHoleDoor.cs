/*
 * Opens and closes the filler door by tweening its local rotation to one of two fixed Euler angles
 * over openTime seconds.
 */
using UnityEngine;
using System.Collections;

public class GasHoleDoor : MonoBehaviour 
{
	public float openTime = 2.0f;
	public void Open ()
	{
		Hashtable ht = new Hashtable();
		LeanTween.rotateLocal(gameObject , new Vector3(-05.75f, 283.30f ,274.20f) , openTime , ht);
	}

	public void Close ()
	{
		Hashtable ht = new Hashtable();
		LeanTween.rotateLocal(gameObject , new Vector3(07.115f, 139.55f ,270.02f) , openTime , ht);
	}
}
