/*
 * Animates a worm that pops out of basePoint, chases the target and retracts along its own path,
 * drawn as a Vectrosity line through recorded points. It stays Deactivated until Activate, then
 * waits Hidden until the target is within popoutDistance. It pops out along basePoint.forward,
 * follows once the target is within attackDistance, and snaps after a hit or maxDistance of
 * travel. MovingBack then retraces the points until Reset returns it to Hidden, or to Deactivated
 * if requested. Update handles Hidden and redraws; FixedUpdate moves the head in the other states.
 */
using UnityEngine;
using System.Collections.Generic;
using Vectrosity;

[SelectionBase]
public class WormHead23 : MonoBehaviour {
    [Tooltip("How long in seconds to keep moving backward before checking if player is near")]
    public float backMovingDuration = 2f;
    [Tooltip("How long in seconds to keep moving backward before checking if player is near")]
    public float popoutSpeed = 2f;
    [Tooltip("How fast to turn in degrees")]
    public float rotationSpeed = 180f;
    [Tooltip("How fast to move forward in world units per second")]
    public float moveForwardSpeed = 1f;
    [Tooltip("How fast to move backward in world units per second")]
    public float moveBackSpeed = 1f;
    [Tooltip("How fast to change speed in percentage of target speed(forward/backspeed) per second")]
    public float acceleration = 1f;
    [Tooltip("How long to keep snapping before moving back")]
    public float snappingDuration = 3f;
    [Tooltip("Interval in world units at which to create points")]
    public float pointInterval = 0.1f;
    [Tooltip("How long to keep snapping before moving back")]
    public float maxDistance = 20f;
    [Tooltip("How much to move the UV of the line related to movement")]
    public float movement2TextureOffset = 1f;
    [SerializeField]
    [Tooltip("Width of the line to draw")]
    public float width = 1f;
    [Tooltip("Distance before start following")]
    public float attackDistance = 3f;
    [Tooltip("Distance before popping out")]
    public float popoutDistance = 6f;
    [Tooltip("Distance to target to consider it hit")]
    public float targetDistance = 0.5f;
    [Tooltip("Weld distance for the line graphic, too high will cause glitches")]
    public float maxWeldDistance = 0.4f;
    [Tooltip("Force to punch the rocket with when hitting the player")]
    public float punchForce = 100;
    [Tooltip("Object to follow")]
    public ShipPhysics target;
    [Tooltip("Material to use for the line to draw")]
    public Material material;
    [Tooltip("How far to pop out when player gets close before attacking")]
    public float popoutLength;
    [SerializeField]
    [Tooltip("Transform to popout from, forward of the point will be used as direction")]
    private Transform basePoint;

    /// <summary>
    /// Captured from basePoint only at Reset; the popout tip and the retreat check measure from it,
    /// while the popout direction reads basePoint.forward each step.
    /// </summary>
    private Vector3 basePosition;
    private State state;
    private float travelledDistance;
    /// <summary>
    /// Head positions along the path; travelledDistances holds the path length at each, so both
    /// lists must grow and shrink together.
    /// </summary>
    private List<Vector3> points;
    private List<float> travelledDistances;
    private Vector3 lastPoint;
    private VectorLine vectorLine;

    private float currentSpeed;
    private float currentRotationSpeed;
    /// <summary>
    /// Set by Deactivate while the worm is out; Reset then ends in Deactivated instead of Hidden.
    /// </summary>
    private bool deactivateOnBack;
    
    void Start() {

        points = new List<Vector3>();
        travelledDistances = new List<float>();
        Texture texture = material.mainTexture;

        vectorLine = new VectorLine("WormVectorLine", new Vector3[] { Vector3.zero, Vector3.zero }, material, width, LineType.Continuous, Joins.Weld);
        // Scales the texture by its aspect ratio, e.g. a 256 by 64 texture gives 4.
        vectorLine.textureScale = (float)texture.width / texture.height;

        transform.parent = null; // Need to make sure this doesn't move with the camera

        state = State.Deactivated;
    }

    public void Activate() {
        // Only a deactivated worm can be activated; clearing the flag discards a request made
        // while it was already deactivated.
        if (state == State.Deactivated) {
            deactivateOnBack = false;
            Reset();
        }
    }

    void Reset() {
        Debug.Log("WormHead2.Reset()");
        state = State.Hidden;
        // The repeating MovingBackCheck ends with the retraction.
        CancelInvoke();
        travelledDistance = 0;
        basePosition = basePoint.position;

        transform.position = basePosition;
        transform.forward = basePoint.forward;

        points.Clear();
        travelledDistances.Clear();

        vectorLine.ZeroPoints();
        vectorLine.Draw3D();

        if (deactivateOnBack) {
            deactivateOnBack = false;
            state = State.Deactivated;
        }
    }

    public void Deactivate() {
        // From Hidden it deactivates at once; in any other state the request waits until
        // retraction reaches Reset.
        if (state == State.Hidden) {
            state = State.Deactivated;
        } else {
            deactivateOnBack = true;
        }
    }
    
    void Update() {
        vectorLine.maxWeldDistance = maxWeldDistance;

        switch (state) {
            case State.Hidden: HiddenUpdate(); break;
            case State.PoppingOut: break;
            case State.Following: break;
            case State.Snapping: break;
            case State.MovingBack: break;
            // Deactivated returns before drawing; every other state redraws the line each frame.
            case State.Deactivated: return;
        }

        DrawDebug();

        vectorLine.Draw3D();
    }
    
    void FixedUpdate() {
        // Hidden, Snapping and Deactivated do nothing here; Snapping just waits for the invoked
        // StartMovingBack.
        switch (state) {
            case State.PoppingOut: PoppingOutUpdate(); break;
            case State.Following: FollowingUpdate(); break;
            case State.MovingBack: MovingBackUpdate(); break;
        }
    }

    void SetGraphicPoints() {
        if (points.Count > 1) {
            vectorLine.Resize(points.Count);
            vectorLine.points3 = points.ToArray();
        } else {
            vectorLine.ZeroPoints();
        }
    }

    void SetTextureOffset(float offset) {
        // The offset falls with forward travel and rises with backward travel, by distance times
        // movement2TextureOffset, but only while the line has two or more points.
        if (points.Count > 1) {
            vectorLine.textureOffset = offset;
        }
    }

    void HiddenUpdate() {
        if (IsPlayerNear(popoutDistance)) {
            StartPopout();
        }
    }

    void StartPopout() {
        state = State.PoppingOut;

        // The base becomes the first point, with length 0, so the two lists start in step.
        lastPoint = basePosition;
        points.Add(lastPoint);
        SetGraphicPoints();

        travelledDistances.Add(0);
    }

    void PoppingOutUpdate() {
        if (IsPlayerNear(attackDistance)) {
            StartFollowing();
        } else if (Vector3.Distance(basePosition, GetFlatTarget()) <= popoutDistance) {
            Vector3 currentPos = transform.position;
            Vector3 targetPos = basePosition + basePoint.forward * popoutLength;

            // Moving only while more than one step away stops the head short of the tip by under a
            // step; with popoutSpeed 2 and a 0.02 s fixed step, a step is 0.04 units.
            if (Vector3.Distance(targetPos, currentPos) > popoutSpeed * Time.fixedDeltaTime) {
                transform.position = Vector3.MoveTowards(transform.position, targetPos, Time.fixedDeltaTime * popoutSpeed);

                float travelDist = (transform.position - currentPos).magnitude;
                SetTextureOffset(vectorLine.textureOffset - travelDist * movement2TextureOffset);

                AddIntervalPoints();
            }
        } else {
            StartMovingBack();
        }
    }
    
    void StartFollowing() {
        state = State.Following;

        Debug.Log("StartFollowing " + travelledDistance + " " + points.Count);

        // Drops any pending MovingBackCheck or StartMovingBack so the chase is not cut short.
        CancelInvoke();

        if (points.Count == 0) {
            lastPoint = basePosition;
            points.Add(lastPoint);
            SetGraphicPoints();
            travelledDistances.Add(0);
        } else {
            lastPoint = points[points.Count - 1];
        }

        // Resuming from the stored length makes maxDistance limit the whole path, popout and
        // earlier chases included.
        travelledDistance = travelledDistances[travelledDistances.Count - 1];

        currentSpeed = 0;
        currentRotationSpeed = 0;
        state = State.Following;
    }

    void FollowingUpdate() {
        // Set movement speeds
        UpdateCurrentSpeeds(moveForwardSpeed);

        // Rotate
        Vector3 targetDir = GetFlatTarget() - transform.position;
        targetDir.Normalize();

        // rotationSpeed is degrees per second, e.g. 180 at a 0.02 s step allows 3.6 degrees of
        // turn.
        transform.forward = Vector3.RotateTowards(transform.forward, targetDir, Time.fixedDeltaTime * currentRotationSpeed * Mathf.Deg2Rad, float.MaxValue);

        // Move forward
        float moveDist = Time.fixedDeltaTime * currentSpeed;
        transform.Translate(0, 0, moveDist);

        SetTextureOffset(vectorLine.textureOffset - moveDist * movement2TextureOffset);

        // Create points along the way
        AddIntervalPoints();

        // Check if state should be changed
        if (travelledDistance >= maxDistance) {
            state = State.Snapping;
            Invoke("StartMovingBack", snappingDuration);
        } else if (IsPlayerNear(targetDistance)) {
            state = State.Snapping;
            target.Punch(transform.forward * punchForce);
            Invoke("StartMovingBack", snappingDuration);
        }
    }

    void StartMovingBack() {
        state = State.MovingBack;
        currentSpeed = 0;
        currentRotationSpeed = 0;

        // MovingBackCheck re-invokes itself every backMovingDuration, so the chase resumes if the
        // target comes within attackDistance during retraction.
        Invoke("MovingBackCheck", backMovingDuration);
    }

    void MovingBackUpdate() {
        // Set movement speeds
        UpdateCurrentSpeeds(moveBackSpeed);

        // Move backward
        float amount = Time.fixedDeltaTime * currentSpeed;

        SetTextureOffset(vectorLine.textureOffset + amount * movement2TextureOffset);

        // Ends when MoveBackToTarget reports nothing left, including when the points run out and
        // Reset is called.
        while (amount > 0) {
            amount = MoveBackToTarget(amount);
        }
    }

    void AddIntervalPoints() {
        float distance = Vector3.Distance(transform.position, lastPoint);
        // At most one point per step, and only after pointInterval of travel; the length grows by
        // the actual distance, e.g. 0.13 for an interval of 0.1.
        if (distance >= pointInterval) {
            points.Add(transform.position);
            SetGraphicPoints();

            lastPoint = transform.position;
            travelledDistance += distance;
            travelledDistances.Add(travelledDistance);
        }
    }

    void MovingBackCheck() {
        if (IsPlayerNear(attackDistance)) {
            StartFollowing();
        } else {
            Invoke("MovingBackCheck", backMovingDuration);
        }
    }

    float MoveBackToTarget(float amount) {
        float amountLeft = 0;

        // Once the base point itself has been consumed, the retraction is complete.
        if (points.Count == 0) {
            Reset();
            return 0;
        }

        Vector3 targetPoint = points[points.Count - 1];

        Vector3 targetDiff = targetPoint - transform.position;
        // Reaching the point restores its stored length, removes it from both lists and returns
        // the leftover: 0.1 of travel with the point 0.04 away leaves 0.06.
        if (targetDiff.magnitude <= amount) {
            transform.position = targetPoint;
            amountLeft = amount - targetDiff.magnitude;
            travelledDistance = travelledDistances[points.Count - 1];

            travelledDistances.RemoveAt(points.Count - 1);
            points.RemoveAt(points.Count - 1);
            SetGraphicPoints();
        } else {
            // Faces away from the point it moves toward, so the head backs along the path.
            transform.forward = -targetDiff.normalized;
            transform.position += targetDiff.normalized * amount;
            amountLeft = 0;
        }

        return amountLeft;
    }

    private void DrawDebug() {
    }

    bool IsPlayerNear(float distance) {
        // Measured from the head, with the limit inclusive.
        return (GetFlatTarget() - transform.position).magnitude <= distance;
    }

    void UpdateCurrentSpeeds(float targetMoveSpeed) {
        currentSpeed = targetMoveSpeed;
        currentRotationSpeed = rotationSpeed;
    }

    Vector3 GetFlatTarget() {
        // Every distance check and the steering use this result, built by passing basePoint's z to
        // CopyChangeZ on the target's world position.
        return target.GetWorldPosition().CopyChangeZ(basePoint.position.z);
    }

    enum State {
        Deactivated,
        Hidden,
        PoppingOut,
        Following,
        Snapping,
        MovingBack
    }
}
