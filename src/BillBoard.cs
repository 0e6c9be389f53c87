/*
 * Each frame, also in edit mode, sets this object's forward to the reverse of the target's
 * forward, or to the same direction when revert is set.
 */
using UnityEngine;

[ExecuteInEditMode]
public class BillBoard : MonoBehaviour 
{
    public bool revert = false;
    public Transform objectToFace;

    private Transform ownTransform;

    Material material;

	void Awake () 
	{
	}
    void Start()
    {
        ownTransform = transform;
    }
    void Update()
    {
        if (objectToFace != null)
        {
            ownTransform.forward = revert ? objectToFace.forward : -objectToFace.forward;
        }
    }
}
