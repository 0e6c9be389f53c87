/*
 * Records whether the asteroid under this hub object has been broken by the ship. When the object
 * is copied and a break was recorded, it swaps the broken pieces for a fresh asteroid.
 * HubAsteroidPart reports the break through Crashed, and ObjectCoppied reads the flag after the
 * base class has handled the copy.
 */
using UnityEngine;

public class HubAsteroidManager : HubObject
{
    [SerializeField]
    private HubAsteroidPart wholeAsteroid;

    private bool isCrashed = false;

    private HubTile hubTile;
    // transform information
    private Vector3 startScale;
    private Quaternion startRotation;

    void Start ()
    {
        Awake();
    }

    public void Crashed()
    {
        isCrashed = true;
    }

    public override void ObjectCoppied()
    {
        base.ObjectCoppied();

        if(isCrashed)
            RestoreAsteroid();
    }

    /// <summary>
    /// Loads the "Asteroid" resource as a child with identity local transform and the same name,
    /// destroys the old part, and turns on ship collisions at once rather than after the delay
    /// Scatter uses.
    /// </summary>
    void RestoreAsteroid()
    {
        Vector3 position = GetStartPosition() - transform.parent.position;

        GameObject newAsteroid =  (GameObject)Instantiate(Resources.Load("Asteroid"));
        newAsteroid.transform.parent = transform;
        newAsteroid.name = gameObject.name;
        newAsteroid.transform.localPosition = Vector3.zero;
        newAsteroid.transform.localScale = Vector3.one;
        newAsteroid.transform.localRotation = Quaternion.identity;

        isCrashed = false;

        Destroy(wholeAsteroid.gameObject);
        wholeAsteroid = newAsteroid.GetComponent<HubAsteroidPart>();
        wholeAsteroid.EnableCollision();
    }
}
