/*
 * Moves this object along its local x with the scroll wheel, easing toward a target clamped
 * between min and max.
 */
using UnityEngine;

public class ZoomOut : MonoBehaviour {


    [SerializeField]
    private float currentPosition;
    Vector3 xdistance;

    
    [SerializeField]
    private float min = -15.0f;
    [SerializeField]
    private float max = -2.0f;
    [SerializeField]
    private float sensitivityCurrentPosition = -7.5f;
    [SerializeField]
    private float damping = 2.5f;



	void Start () {
        currentPosition = -10.0f;

        currentPosition = transform.localPosition.x;
    }
	
	
	void Update () {

        // Because sensitivity is negative, a scroll of +0.1 raises the target by 0.75, toward max.
        currentPosition -= Input.GetAxis("Mouse ScrollWheel") * sensitivityCurrentPosition;
        currentPosition = Mathf.Clamp(currentPosition, min, max);

        // Only x changes; local y and z are kept.
        xdistance = transform.localPosition;
        // Each frame closes a fraction deltaTime × damping of the gap, which is about 4 % at 60
        // fps.
        xdistance.x = Mathf.Lerp(transform.localPosition.x, currentPosition, Time.deltaTime * damping);

        transform.localPosition = xdistance;

    }
}
