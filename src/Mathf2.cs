using UnityEngine;

public static class Mathf2 {
	/// <summary>
	/// A random int from min to max, both included (Random.Range leaves max out).
	/// </summary>
	public static int BetterRandomInt(int min, int max){
		return Random.Range(min, max + 1);
	}
}
