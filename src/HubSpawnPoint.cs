using UnityEngine;

/// <summary>
/// A place on a hub tile where a swallowed star ball comes back.
/// </summary>
public class HubSpawnPoint : HubObject {
	public static HubSpawnPoint GetRandom() {
		HubSpawnPoint[] spawnPoints = FindObjectsOfType<HubSpawnPoint>();
		return spawnPoints[Random.Range(0, spawnPoints.Length)];
	}
}
