/*
 * Starts the SlideIn animation through the Animator that Start fetches from this object.
 */
using UnityEngine;

public class EarthPlatformSlide : MonoBehaviour
{
    private Animator animator;

    void Start()
    {
        animator = GetComponent<Animator>();
    }

    public void PlaySlideIn()
    {
        animator.SetTrigger("SlideIn");
    }
}
