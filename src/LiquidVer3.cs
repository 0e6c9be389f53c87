/*
 * LiquidVer3 keeps a pool of bubble objects and reuses the first one in the pool. SpawnBubble
 * moves each new bubble to a slightly lower z, then PutBubble places bubbles[0], gives it a colour
 * and moves it to the active list. If fewer than 10 bubbles are pooled, a new one is created and
 * the oldest active bubble's tween is cancelled. BubbleVer3 tweens its plane up to a capped scale.
 * After Disappear, it shrinks and puts itself back at the front of the pool.
 */
using UnityEngine;
using System.Collections.Generic;

public class BubbleVer3 : MonoBehaviour
{
    [SerializeField]
    private LiquidVer3 liquid;

    [SerializeField]
    private Material red;
    [SerializeField]
    private Material green;
    [SerializeField]
    private Material blue;

    [SerializeField]
    private MeshRenderer plane;

    private bool isActive;

    private Col col;

    private Vector3 startScale;

    void Start()
    {
        plane.transform.localScale = Vector3.zero;
    }

    public void AppearWithColor(Col newCol, Vector3 size)
    {
        // An unknown colour leaves the previous colour and material in place.
        switch (newCol)
        {
            case Col.blue:
                col = Col.blue;
                plane.material = blue;
                break;
            case Col.green:
                col = Col.green;
                plane.material = green;
                break;
            case Col.red:
                col = Col.red;
                plane.material = red;
                break;
            default:
                break;
        }
        Appear(size);
    }

    public void Enlarge(Vector3 scale)
    {
        LeanTween.cancel(plane.gameObject);
        Appear(scale);
    }

    void Appear(Vector3 scale)
    {
        startScale = scale;
        // Only x is checked against the cap. (5,1,1) becomes (4,4,4), while (3,6,1) is kept as
        // given.
        if (startScale.x > 4f)
        {
            startScale = Vector3.one * 4f;
        }
        LeanTween.scale(plane.gameObject, startScale, 1f);
        // The bubble only counts as active from the next short delay on, not in the same call.
        Invoke("Activate", 0.01f);

        StartAnimation();
    }

    void StartAnimation()
    {
        GetComponentInChildren<Animation>().Play();
    }

    void Activate()
    {
        isActive = true;
    }

    public void Disappear()
    {
        isActive = false;
        // Between this wait and the 3-second shrink, the bubble returns to the pool about 5
        // seconds after Disappear.
        Invoke("ScaleDown", 2f);
    }

    public void Disable()
    {
        LeanTween.cancel(plane.gameObject);
    }

    void ScaleDown()
    {
        LeanTween.scale(plane.gameObject, Vector2.zero, 3f);
        Invoke("DestroyGameObject", 3f);
    }

    void DestroyGameObject()
    {
        GetComponentInChildren<Animation>().Stop();
        // Passing true puts this bubble at index 0, so it is the next one Recycle reuses.
        liquid.AddBubbleToPool(this, true);
    }

    public bool IsActive()
    {
        return isActive;
    }

    public Vector3 GetStartSize()
    {
        return startScale;
    }

    public Col GetColor()
    {
        return col;
    }
}

public class LiquidVer3 : MonoBehaviour
{
    [SerializeField]
    private int initialNumberOfBubbles = 10;

    [SerializeField]
    private Transform bubblesPool;

    [SerializeField]
    private GameObject bubble;

    private List<BubbleVer3> bubbles = new List<BubbleVer3>();

    private List<BubbleVer3> activeBubbles = new List<BubbleVer3>();

    [SerializeField]
    private Material red;
    [SerializeField]
    private Material green;
    [SerializeField]
    private Material blue;

    private float offsetStep = 0.01f;

    [SerializeField]
    private float drawingTimeDelta = 0.1f;

    private Vector3 bubbleSize = Vector3.one;

    private bool isButtonDown;

    private bool isDrawing;

    private float zOffset;

    [SerializeField]
    private Transform plane;

    void Start()
    {
        for (int i = 0; i < initialNumberOfBubbles; i++)
        {
            InstantiateBubble(bubblesPool.position);
        }
    }

    void InstantiateBubble(Vector3 position)
    {
        var obj = Instantiate(bubble, position, Quaternion.identity) as GameObject;
        bubbles.Add(obj.GetComponent<BubbleVer3>());
        obj.transform.parent = bubblesPool;
    }

    public void AddBubbleToPool(BubbleVer3 bubbleToAdd, bool atZero = false)
    {
        bubbles.Add(bubbleToAdd);
        // The new bubble is swapped to the front. For example, [A,B] plus C becomes [A,B,C] and
        // then [C,B,A].
        if (atZero && bubbles.Count > 1)
        {
            var tmp = bubbles[0];
            bubbles[0] = bubbleToAdd;
            bubbles[bubbles.Count - 1] = tmp;
        }
    }

    void PutBubble(Vector3 atPosition, Col withColor)
    {
        // Topping up here means bubbles[0] always exists when Recycle reads it.
        if (bubbles.Count < 10)
        {
            PutNewBubbleToThePool();
        }

        bubbleSize = Vector3.one;
        if (CheckIfNeedToRecycle(Camera.main.WorldToScreenPoint(atPosition), withColor))
        {
            Recycle(atPosition, withColor);
        }
    }

    void PutNewBubbleToThePool()
    {
        InstantiateBubble(bubblesPool.position);

        // With no active bubble yet there is none to drop.
        if (activeBubbles.Count > 0)
        {
            // Disable only cancels the tween. The bubble leaves the active list but does not go
            // back into the pool.
            activeBubbles[0].Disable();
            activeBubbles.RemoveAt(0);
        }
    }

    void Recycle(Vector3 atPosition, Col withColor)
    {
        bubbles[0].transform.position = atPosition;
        bubbles[0].GetComponent<BubbleVer3>().AppearWithColor(withColor, bubbleSize);

        activeBubbles.Add(bubbles[0]);
        bubbles.RemoveAt(0);
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            isButtonDown = true;
            isDrawing = true;
        }
        else if (Input.GetMouseButtonUp(0))
        {
            isButtonDown = false;
        }

        // isDrawing is cleared on the first frame the button is held and set again
        // drawingTimeDelta seconds later, so it turns on at most once per interval.
        if (isButtonDown && isDrawing)
        {
            isDrawing = false;
            Invoke("EnableDrawing", drawingTimeDelta);
        }

    }

    bool CheckIfNeedToRecycle(Vector3 screenPosition, Col col)
    {
        // This always returns true, so every PutBubble call recycles a bubble.
        return true;
    }

    public void SpawnBubble(Vector3 position, Col bubbleColor)
    {
        // The plane's z and a shrinking offset are added to the z passed in. With z 0 and plane z
        // 5, the spawns land at 5, then 4.99, then 4.98.
        position.z += plane.transform.position.z + zOffset;
        zOffset -= offsetStep;
        PutBubble(position, bubbleColor);
    }

    void EnableDrawing()
    {
        // Drops any other EnableDrawing calls still pending, so only one runs.
        CancelInvoke("EnableDrawing");
        isDrawing = true;
    }
}
