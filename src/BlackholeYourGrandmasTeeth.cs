/*
 * Plays the animation on start, then on contact with a HubShipManager body replays it ten times
 * back to back, ignoring contacts until the cycle ends.
 */
using UnityEngine;

public class BlackholeYourGrandmasTeeth : MonoBehaviour
{
    [SerializeField] private new Animation animation;

    private float delay;
    private int animationCounter;
    private bool canPlay = true;

    private void Start()
    {
        animation.Play();
    }

    private void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.GetComponent<HubShipManager>() != null && canPlay)
        {
            PlayAnimation();
        }
    }

    private void PlayAnimation()
    {
        if (animationCounter < 10)
        {
            animation.Play();
            delay = animation["teethIdle"].clip.length;
            // Each replay waits one teethIdle clip length.
            Invoke("PlayAnimation", delay);
            canPlay = false;
            animationCounter++;
        }
        else
        {
            // After ten plays, waits one more clip length before resetting.
            Invoke("EnableAnimation", delay);
        }

    }

    private void EnableAnimation()
    {
        animationCounter = 0;
        canPlay = true;
    }
}
