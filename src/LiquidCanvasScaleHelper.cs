using UnityEngine;

public class LiquidCanvasScaleHelper : MonoBehaviour {

    [SerializeField]
    private Camera renderCamera;

    void Start()
    {
        // Full vertical extent of the main orthographic camera, e.g. size 3 gives height 6 and a
        // scale of 1.
        float height = Camera.main.orthographicSize*2;
        float width = height * Screen.width / Screen.height;
        gameObject.transform.localScale =  Vector3.one*height/6;
        // Only the x axis follows the camera height; y and z stay at 1.
        gameObject.transform.localScale = new Vector3(gameObject.transform.localScale.x,1,1);
    }
}
