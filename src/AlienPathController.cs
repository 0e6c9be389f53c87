/*
 * Resets the local scale of the first NormalETController found on this object or its children to
 * one.
 */
using UnityEngine;

public class AlienPathController : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {

    }

    void ResizeTheET()
    {
        GetComponentInChildren<NormalETController>().GetComponent<Transform>().localScale = Vector3.one;
    }
}
