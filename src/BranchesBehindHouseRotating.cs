/*
 * While enabled, rotates this object about its local up axis by rotateSpeed every frame, starting
 * in Start. The step is in degrees per frame, not per second.
 */
using UnityEngine;

public class BranchesBehindHouseRotating : MonoBehaviour
{
    private bool    enableRotate;
    public  float   rotateSpeed = 1;

    void Start()
    {
        StartRotating();
    }

    void Update()
    {
        if(enableRotate)
        {
            transform.Rotate(Vector3.up, rotateSpeed);
        }

    }

    public void StartRotating()
    {
        enableRotate = true;
    }

    public void StopRotating()
    {
        enableRotate = false;
    }
}
