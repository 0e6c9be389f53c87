/*
 * Fires a Push animation trigger and a press sound through the Animator cached in Start.
 */
using UnityEngine;

public class EarthButton : MonoBehaviour
{
    private Animator animator;

    void Start()
    {
        animator = GetComponent<Animator>();
    }

    public void PlayPush()
    {
        animator.SetTrigger("Push");
        EvsaTecHelper.PlayOneShot("event:/SFX/earth/earthButtonPress");
    }
}
