/*
 * Presses the springboard when tapped, but only while its animator's layer 0 is in accordionLoop;
 * taps in any other state do nothing.
 */
using UnityEngine;

public class SpringboardControll : MonoBehaviour
{
    private UnityInputDetectorBehaviour   input;
    private Animator                   springboardAnimator;

	// Use this for initialization
	void Start ()
	{
	    input = GetComponent<UnityInputDetectorBehaviour>();
        input.OnTouch += OnSpringBoardOnTouched;

	    // GetComponentInChildren checks this object before its children, so an Animator here takes
	    // precedence.
	    springboardAnimator = GetComponentInChildren<Animator>();
	}

    void OnSpringBoardOnTouched(UnityInputDetectorTouch touch)
    {
        if (springboardAnimator.GetCurrentAnimatorStateInfo(0).IsName("accordionLoop"))
        {
            springboardAnimator.SetTrigger("Press");
        }
    }

    // Update is called once per frame
    void Update ()
    {
        
    }

    void OnDestroy()
    {
        input.OnTouch -= OnSpringBoardOnTouched;
    }
}
