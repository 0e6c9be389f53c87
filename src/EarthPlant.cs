/*
 * Fires the Sway trigger on the Animator fetched once in Start.
 */
using UnityEngine;

public class EarthPlant : MonoBehaviour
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
