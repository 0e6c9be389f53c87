using UnityEngine;

/// <summary>
/// A place in the hub where a swallowed star ball comes back.
/// </summary>
public class HubSpawnPoint : MonoBehaviour {
	public static HubSpawnPoint GetRandom() {
		HubSpawnPoint[] spawnPoints = FindObjectsOfType<HubSpawnPoint>();
		return spawnPoints[Random.Range(0, spawnPoints.Length)];
	}
}
