/*
 * Publishes a shared instance and the ship transform whose collider other maze scripts compare
 * hits against; if none is assigned, it falls back to its own transform, whether read before or
 * after Awake.
 */
using UnityEngine;

public class MazePandaController : MonoBehaviour
{
    public static MazePandaController instance;

    [SerializeField]
    private Transform shipTransform;

    public Transform GetShipTransform
    {
        get
        {
            if (shipTransform == null)
            {
                shipTransform = GetComponent<Transform>();
            }
            return shipTransform;
        }
    }

    private void Awake()
    {
        instance = this;
        if (shipTransform == null)
        {
            shipTransform = GetComponent<Transform>();
        }
    }
}
