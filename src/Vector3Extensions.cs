using UnityEngine;

/// <summary>
/// Copies of a vector with one axis replaced.
/// </summary>
public static class Vector3Extensions {
	public static Vector3 CopyChangeX(this Vector3 vector, float x){
		return new Vector3(x, vector.y, vector.z);
	}

	public static Vector3 CopyChangeY(this Vector3 vector, float y){
		return new Vector3(vector.x, y, vector.z);
	}

	public static Vector3 CopyChangeZ(this Vector3 vector, float z){
		return new Vector3(vector.x, vector.y, z);
	}
}
