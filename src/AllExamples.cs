/*
 * Holds empty Start and Update hooks, so it does nothing each frame.
 */
using UnityEngine;

public class AllExamples : MonoBehaviour {
	void Start () {
	}
	void Update () {
	}
}
