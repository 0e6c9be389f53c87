using UnityEngine;

/// <summary>
/// Steers toward the cursor's point on the horizontal plane through the head.
/// </summary>
public class WormHead22 : MonoBehaviour {

    public float rotationSpeed = 180f;  // How fast to turn in degrees
    public float moveSpeed = 1f;        // How fast to move forward in world units per second

    void Start() {
        Invoke("DisableGravity", 1f);
    }

    /// <summary>
    /// Run after one second and applies to every Rigidbody in the scene, not just this worm.
    /// </summary>
    void DisableGravity() {
        Rigidbody[] rigidbodies = FindObjectsOfType<Rigidbody>();
        foreach (Rigidbody rigidbody in rigidbodies)
            rigidbody.useGravity = false;
    }
    
    void Update() {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        Plane plane = new Plane(Vector3.up, transform.position);
        float hitDist = 0f;

        // Fails when the ray is parallel to or points away from the plane; the head then stays
        // still.
        if (plane.Raycast(ray, out hitDist)) {
            Vector3 hitPoint = ray.GetPoint(hitDist);   // Get the point in the plane that the mouse ray hits.
            Vector3 targetDir = hitPoint - transform.position;
            targetDir.Normalize();
            // Turn the head toward the target point.
            transform.forward = Vector3.RotateTowards(transform.forward, targetDir, Time.deltaTime * rotationSpeed * Mathf.Deg2Rad, float.MaxValue);
            // Move the head toward the target point at constant speed.
            transform.position = Vector3.MoveTowards(transform.position, hitPoint, moveSpeed * Time.deltaTime);
        }
    }
}
