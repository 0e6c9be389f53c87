using UnityEngine;

/// <summary>
/// Projects the pointer from the main camera onto the plane through this object, facing its up axis.
/// </summary>
public class MouseProjection : MonoBehaviour {
	/// <summary>The world point under the pointer, on this object's plane.</summary>
	public Vector3 MouseProjection1 {
		get {
			Ray ray = Camera.main.ScreenPointToRay(Drag.GetInputPosition());
			float distance;
			new Plane(transform.up, transform.position).Raycast(ray, out distance);
			return ray.GetPoint(distance);
		}
	}
}
