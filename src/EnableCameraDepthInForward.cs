/*
 * At Start, switches the attached camera to render a depth texture, but only if its depth texture
 * mode is still None.
 */
using UnityEngine;

[RequireComponent(typeof (Camera))]
public class EnableCameraDepthInForward : MonoBehaviour
{
    void Start()
    {
        Set();
    }

    private void Set()
    {
        if (GetComponent<Camera>().depthTextureMode == DepthTextureMode.None)
            GetComponent<Camera>().depthTextureMode = DepthTextureMode.Depth;
    }
}
