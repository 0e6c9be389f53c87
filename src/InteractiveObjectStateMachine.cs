using UnityEngine;

/// <summary>
/// Declared by InteractiveObject, which does not use it yet.
/// </summary>
public class InteractiveObjectStateMachine : MonoBehaviour {
}
