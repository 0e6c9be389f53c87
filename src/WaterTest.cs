/*
 * Places colored bubble prefabs where a held mouse ray hits a 2D collider, at most one per
 * drawingTimeDelta, scattered wider the longer the press stays put. bubbles and transformList are
 * parallel lists, and each bubble keeps one entry per list index. Every add and removal is
 * therefore mirrored across both lists and all bubbles' entries. Static, active bubbles under the
 * ray are popped, and past 500 the oldest is dropped. The Calculation coroutine repeatedly gives
 * each bubble its offsets to the others and calls ApplyForce, while OnGUI shows counts and picks
 * the color.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class WaterTest : MonoBehaviour {
    [SerializeField]
    float force = 10.0f;
    [SerializeField]
    private float drawingTimeDelta = 0.1f;
    [SerializeField]
    private float attractionForceRange = 3.0f;
    [SerializeField]
    private GameObject red, green, blue;
    /// <summary>
    /// Set by the OnGUI buttons; any value other than red or green spawns the blue prefab.
    /// </summary>
    private Col color;

    private List<Bubble> bubbles = new List<Bubble>();
    private List<Transform> transformList = new List<Transform>();

    private bool isButtonDown;
    private bool isDrawing;

    private int frameCount;
    private float timeCounter;
    private float lastCall;

    private int FPS;
    /// <summary>
    /// Passed to each new bubble's SetRenderOrder; each color button press raises it by one, so
    /// bubbles placed after a later press get a higher value.
    /// </summary>
    private int currentRenderOrder = 2000;
    public static bool changeScale = false;

    private bool on;

    private Vector3 touchStartPosition;
    private float touchStartTime;
    private Vector2 tempDistance;
    private float tempSqrDistnace;

    void Start() {
        on = true;
        SlowUpdate();
    }

    /// <summary>
    /// Counts FixedUpdate calls until more than one second of Time.time has accumulated, then
    /// stores the count in FPS for OnGUI and starts a new window; it counts physics steps, not
    /// rendered frames.
    /// </summary>
    void FixedUpdate() {
        if (timeCounter <= 1.0f) {
            frameCount++;
            timeCounter += Time.time - lastCall;
            lastCall = Time.time;
        }
        else {
            FPS = frameCount;
            frameCount = 0;
            timeCounter = 0;
            lastCall = Time.time;
        }
    }

    void Update() {

        // A new press re-arms drawing at once and restarts the long-press timer read by
        // GetDrawPoint; releasing only stops drawing.
        if (Input.GetMouseButtonDown(0)) {
            isButtonDown = true;
            isDrawing = true;

            touchStartPosition = Input.mousePosition;
            touchStartTime = Time.time;
        } else if (Input.GetMouseButtonUp(0)) {
            isButtonDown = false;
        }

        if (isButtonDown && isDrawing) {
            Ray ray = Camera.main.ScreenPointToRay(GetDrawPoint(Input.mousePosition));

            RaycastHit2D[] hits = Physics2D.RaycastAll(ray.origin, ray.direction);
            if (hits.Length > 0) { 
                Vector3 hitPosition = hits[0].point;
                // Every bubble is spawned at z 10 whatever the hit depth.
                hitPosition.z = 10.0f;
                GameObject clone;
                
                switch (color) {
                    case Col.red: clone = red;
                        break;
                    case Col.green: clone = green;
                        break;
                    case Col.blue: clone = blue;
                        break;
                    default: clone = blue;
                        break;
                }

                GameObject goBubble = Instantiate(clone, hitPosition, Quaternion.identity) as GameObject;
                Bubble bubble = goBubble.GetComponent<Bubble>();

                bubble.SetRenderOrder(currentRenderOrder);

                goBubble.transform.parent = transform;
                
                bubbles.Add(bubble);
                transformList.Add(goBubble.transform);

                // The new bubble gets one AddBubble call per other bubble, then the loop below
                // gives every bubble, the new one included, one more, so each ends with as many
                // entries as there are bubbles.
                for (int i = 0; i < bubbles.Count - 1; i++) {
                    bubble.AddBubble(Vector2.zero, 0.0f);
                }
                
                for (int i = 0; i < bubbles.Count; i++) {
                    bubbles[i].AddBubble(Vector2.zero, 0.0f);
                }

                // Static bubbles (no Rigidbody2D) under the ray are popped; the list lookup keeps
                // bubbles and transformList aligned by index, and each survivor drops the slot.
                for (int i = 0; i < hits.Length; i++) {
                    if (hits[i].collider.gameObject.GetComponent<Bubble>() != null) {
                        Bubble tempBubble = hits[i].collider.gameObject.GetComponent<Bubble>();
                        if (hits[i].collider.gameObject.GetComponent<Rigidbody2D>() == null && tempBubble.IsActive()) {
                            int index = bubbles.IndexOf(tempBubble);
                            Disappear(tempBubble);
                            bubbles.RemoveAt(index);
                            transformList.RemoveAt(index);
                            foreach (Bubble survivor in bubbles) {
                                survivor.RemoveBubbleAt(index);
                            }
                        }
                    }
                }

                // Past 500 bubbles the oldest, at index 0, is popped and its entry removed from
                // every remaining bubble.
                if (bubbles.Count > 500) {
                    Disappear(bubbles[0]);
                    bubbles.RemoveAt(0);
                    transformList.RemoveAt(0);

                    foreach (Bubble star in bubbles) {
                        star.RemoveBubbleAt(0);
                    }
                }
            }

            // Drawing pauses until EnableDrawing runs after drawingTimeDelta, throttling placement
            // while the button is held, even when nothing was hit.
            isDrawing = false;
            Invoke("EnableDrawing", drawingTimeDelta);
        }
    }

    Vector3 GetDrawPoint(Vector3 mousePosition) {

        // Moving more than 20 pixels from the press start restarts the long-press timer, so
        // scatter only grows while the pointer stays roughly still.
        if ((mousePosition - touchStartPosition).sqrMagnitude > 20 * 20) {
            touchStartPosition = Input.mousePosition;
            touchStartTime = Time.time;
        }

        float longPress = Mathf.Clamp(Time.time - touchStartTime, 0, 10);
        Vector2 randomDir = new Vector2(UnityEngine.Random.Range(-1.0f, 1.0f), UnityEngine.Random.Range(-1.0f, 1.0f)).normalized;
        // Offset is hold time over 10 times a fifth of the screen height in a random direction:
        // held 5 s on a 1000-pixel screen gives 5 / 10 * 1000 / 5 = 100 pixels, at most 200.
        return mousePosition + (Vector3)randomDir * longPress / 10 * Screen.height / 5;
    }

    /// <summary>
    /// Pops a bubble in chained tweens: a 0.3 s grow to 1.1, then ScaleDown's 1 s shrink to zero,
    /// then DestroyGameObject, each reached through LeanTween's onComplete message on this object.
    /// Deactivate runs at once, so the bubble already fails IsActive.
    /// </summary>
    void Disappear(Bubble bubble) {
        LeanTweenParams lp = new LeanTweenParams();

        lp.onComplete = "ScaleDown";
        lp.onCompleteTarget = this.gameObject;
        lp.onCompleteParams = bubble.gameObject;

        LeanTween.scale(bubble.gameObject, Vector2.one * 1.1f, 0.3f, lp.ToHash());

        bubble.Deactivate();
    }

    void ScaleDown(GameObject bubble) {
        LeanTweenParams lp = new LeanTweenParams();
        lp.onComplete = "DestroyGameObject";
        lp.onCompleteTarget = this.gameObject;
        lp.onCompleteParams = bubble;

        LeanTween.scale(bubble, Vector2.zero, 1.0f, lp.ToHash());
    }

    void DestroyGameObject(GameObject clickedStar) {
        Destroy(clickedStar);
    }

    void SlowUpdate() {
        StartCoroutine(Calculation());
    }

    /// <summary>
    /// Each pass handles every pair once, storing the offset both ways with opposite signs, and
    /// calls ApplyForce on a bubble once its row is filled. Waiting 1 / count seconds per row
    /// spreads a pass over about a second, e.g. nine 0.1 s waits for 10 bubbles. The loops re-read
    /// bubbles.Count because Update can change the list during the waits.
    /// </summary>
    IEnumerator Calculation() {
        while (on) {
            int numOfBubbles = bubbles.Count;
            float delay = 1.0f/numOfBubbles;

            if (numOfBubbles > 0) {
                for (int i = 0; i < bubbles.Count - 1; i++) {
                    bubbles[i].SetDistanceToBubble(i, Vector2.zero, 0.0f);

                    for (int j = i + 1; j < bubbles.Count; j++) {
                        tempDistance = transformList[j].position - transformList[i].position;
                        tempSqrDistnace = tempDistance.sqrMagnitude;
                        bubbles[i].SetDistanceToBubble(j, tempDistance, tempSqrDistnace);
                        bubbles[j].SetDistanceToBubble(i, -tempDistance, tempSqrDistnace);
                    }

                    bubbles[i].ApplyForce();

                    yield return new WaitForSeconds(delay);
                }

                if (bubbles.Count > 1) {
                    // The last bubble has no row of its own; its entries were all written by
                    // earlier rows, so its ApplyForce is called after the loop.
                    bubbles[bubbles.Count - 1].ApplyForce();
                }
            }

            // Passes are at least a frame apart, which also keeps the loop from spinning while the
            // list is empty.
            yield return new WaitForEndOfFrame();
        }
        yield return null;
    }

    void OnGUI() {
        // This button has no action; it only displays the bubble count and FPS.
        if (GUI.Button(new Rect(0, 0, 200, 100), "NumOfObj: " + bubbles.Count.ToString() + "   FPS: " + FPS.ToString())) { }
        
        if (GUI.Button(new Rect(Screen.width - 300, 0, 100, 50), "RED")) {
            color = Col.red;
            currentRenderOrder++;
        }
        
        if (GUI.Button(new Rect(Screen.width - 200, 0, 100, 50), "GREEN")) {
            color = Col.green;
            currentRenderOrder++;
        }
        
        if (GUI.Button(new Rect(Screen.width - 100, 0, 100, 50), "BLUE")) {
            color = Col.blue;
            currentRenderOrder++;
        }
    }

    void EnableDrawing() {
        // Cancelling first drops any other pending EnableDrawing call.
        CancelInvoke("EnableDrawing");
        isDrawing = true;
    }

    /// <summary>
    /// Exposes the serialized force and attractionForceRange values to other components.
    /// </summary>
    public float GetForce() {
        return force;
    }

    public float GetForceRange() {
        return attractionForceRange;
    }
}
