using UnityEngine;

/// <summary>
/// Marks the hub's black hole: a star ball that hits it is swallowed and comes back at a spawn point.
/// </summary>
public class HubBlackHole : MonoBehaviour {
}
