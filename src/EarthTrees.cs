/*
 * Starts the Sway animation through the Animator cached from this object in Start.
 */
using UnityEngine;

public class EarthTrees : MonoBehaviour
{
    private Animator animator;

    void Start()
    {
        animator = GetComponent<Animator>();
    }

    public void PlaySway()
    {
        animator.SetTrigger("Sway");
    }
}
