/*
 * Keeps two parallel lists, the offset and the squared distance to each other bubble, which
 * outside callers fill and update by index. ApplyForce adds up a falloff push from the neighbours
 * that are within the parent WaterTest's range. GetForce also times how long the body has been
 * nearly still, and destroys the Rigidbody2D after 2 seconds at rest. Start schedules the same
 * Freeze at 10 seconds. The child plane pops up to full size and then keeps swinging its scale
 * between 0.9 and 1.1.
 */
using UnityEngine;
using System.Collections.Generic;

public class Bubble: MonoBehaviour 
{
    Vector2 additionalForce = Vector2.zero;
    Vector2 newForce = Vector2.zero;

    List<float> bubblesSqrDistance = new List<float>();
    List<Vector2> bubblesDistance = new List<Vector2>();

    WaterTest water;

    float force;

    Rigidbody2D physics;

    float timer;

    bool isActive = true;

    int numberOfNeighbours;

    MeshRenderer plane;

    void Start() 
    {
        water = GetComponentInParent<WaterTest>();

        physics = GetComponent<Rigidbody2D>();

        plane = GetComponentInChildren<MeshRenderer>();

        Invoke("Freeze", 10f);

        plane.transform.localScale = Vector3.zero;
        Appear();
    }

    public void SetRenderOrder(int renderOrder)
    {
        GetComponentInChildren<Renderer>().material.renderQueue = renderOrder;
    }

    public void ApplyForce()
    {
        if (physics != null && !physics.isKinematic)
        {
            physics.AddForce(GetForce());
        }
    }

    Vector2 GetForce()
    {
        newForce = Vector2.zero;

        // With only one recorded neighbour, no push is computed.
        if (bubblesSqrDistance.Count > 1)
        {
            for (int i = 0; i < bubblesSqrDistance.Count; i++)
            {
                numberOfNeighbours = 0;
                if (bubblesSqrDistance[i] < water.GetForceRange())
                {
                    numberOfNeighbours++;
                    // The push weakens as distance grows. For example, a squared distance of 4.5
                    // gives a factor of 1 - 4.5/9 = 0.5 of the WaterTest force.
                    additionalForce = bubblesDistance[i].normalized * (1f - bubblesSqrDistance[i] / 9f) * water.GetForce();
                    newForce += additionalForce;
                }
            }
        }

        if (physics.velocity.sqrMagnitude < 0.001f)
        {
            // A timer of 0 means no rest period is being timed, so the first slow step records
            // when the rest began.
            if (timer == 0)
            {
                timer = Time.time;
            }
            else
            {
                if (Time.time - timer > 2f)
                {
                    Freeze();
                    timer = 0;
                }
            }
        }
        else
        {
            // Moving again starts the rest over.
            timer = 0;
        }

        return newForce;
    }

    /// <summary>
    /// The two lists must stay index-aligned. AddBubble, RemoveBubbleAt and SetDistanceToBubble
    /// always change both together.
    /// </summary>
    public void AddBubble(Vector2 withDistance, float withSquareDistance)
    {
        bubblesDistance.Add(withDistance);
        bubblesSqrDistance.Add(withSquareDistance);
    }

    public void RemoveBubbleAt(int position)
    {
        bubblesDistance.RemoveAt(position);
        bubblesSqrDistance.RemoveAt(position);
    }

    public void SetDistanceToBubble(int position, Vector2 distnace, float squareDistance)
    {
        bubblesDistance[position] = distnace;
        bubblesSqrDistance[position] = squareDistance;
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.rigidbody2D != null)
        {
            if (col.gameObject.rigidbody2D.velocity.sqrMagnitude > 0.001f)
            {
                Unfreeze();
            }
        }
    }

    void Appear()
    {
        LeanTween.scale(plane.gameObject, Vector2.one, 0.3f);
        // MakeSmaller starts once the 0.3-second pop-in ends. From then on, MakeSmaller and
        // MakeLarger schedule each other without end.
        Invoke("MakeSmaller", 0.3f);
    }

    void Freeze()
    {
        CancelInvoke("Unfreeze");

        // After the component is gone, the null check in ApplyForce stops any further force.
        Destroy(physics);
    }

    void Unfreeze()
    {
    }

    void MakeLarger()
    {
        var time = Random.Range(2f, 3f);
        LeanTween.scale(plane.gameObject, Vector2.one * 0.9f, time);
        Invoke("MakeSmaller", time);
    }

    void MakeSmaller()
    {
        var time = Random.Range(2f, 3f);
        LeanTween.scale(plane.gameObject, Vector2.one * 1.1f, time);
        Invoke("MakeLarger", time);
    }

    public void Deactivate()
    {
        isActive = false;
    }

    public bool IsActive()
    {
        return isActive;
    }
}
