/*
 * Relays the ship's fly-in to the scene and, two seconds later, starts the panda walking out. It
 * also plays and stops the ship's shake animation.
 */
using UnityEngine;

public class SpaceShipInFeedAlien : MonoBehaviour
{

    public delegate void SpaceLogicEvent();
    public event SpaceLogicEvent spaceShipFliesIn;

    private PandaControllInFeedAlien    panda;

    [SerializeField]
    private Animation                   spaceshipShakeAni;

    // Use this for initialization
    void Start ()
    {
        panda = GetComponentInChildren<PandaControllInFeedAlien>();
    }
    
    // Update is called once per frame
    void Update ()
    {
        
    }

    void SpaceShipFliesIn()
    {
        if(spaceShipFliesIn != null)
        {
            // Raised before the delay, so the scene reparents the panda before it starts walking.
            spaceShipFliesIn();
        }

        // Invoke finds the method by its string name, so renaming PandaWalksOutOfSpaceShip would
        // break the delayed walk without a compile error.
        Invoke("PandaWalksOutOfSpaceShip", 2f);
    }

    void PandaWalksOutOfSpaceShip()
    {
        panda.PandaWalksOutOfSpaceShip();
    }

    void ShakeSpaceship()
    {
        spaceshipShakeAni.Play();
    }

    void StopShakingSpaceship()
    {
        spaceshipShakeAni.CrossFade("SpaceshipShakeAni");
        spaceshipShakeAni.Stop();
    }
}
