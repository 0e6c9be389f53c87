/*
 * Toggles a hyperjump effect on each touch-and-release. The first toggle shakes a transform and
 * plays the warp sound and the panel and window animations; the next plays the return animation
 * and sets the panel back to idle 1.5 s later. Each toggle disables the collider and re-enables it
 * 2 s later, so touches during the effect are ignored.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(UnityInputDetectorBehaviour))]

public class ControlPanelSwitch : MonoBehaviour
{
   
    [SerializeField]
    private Animator contorlPanelAnimator;
    [SerializeField]
    private Animator wrapWindowAnimator;
    [SerializeField]
    private Transform transfromToShake;
    [SerializeField]
    private List<PlanetInSpaceShip> planets;
    [SerializeField]
    private List<ParticleSystem> lightSpeedParticles;

    /// <summary>
    /// False at start, so the first touch starts the jump; each toggle flips it.
    /// </summary>
    private bool lightSpeedisOn;

    void Awake()
    {
        UnityInputDetectorBehaviour inputDetector =
            gameObject.GetComponent<UnityInputDetectorBehaviour>();
        inputDetector.OnTouchAndRelease += new UnityInputDetectorBehaviour.TouchHandler(OnTouchControlPanelSwitch);

        if (transfromToShake == null)
        {
            Debug.Log("ControlPanelSwitch in:" + gameObject.name + " : transfromToShake is NULL"); 
        }
    }

    void OnTouchControlPanelSwitch(UnityInputDetectorTouch touch)
    {
        // Drops any delayed calls still queued on this component before toggling.
        CancelInvoke();
        SwitchControlPanel();
    }
    
    
    private void SwitchControlPanel()
    {
        collider.enabled = false;
        if (!lightSpeedisOn)
        {

            Hashtable args = new Hashtable();
            // iTween shake amplitude of 0.1 on x and y, lasting 4 seconds.
            args.Add("x",0.1f);
            args.Add("y",0.1f);
            args.Add("time",4f);
            iTween.ShakePosition(transfromToShake.gameObject, args);

            EvsaTecHelper.PlayOneShot("event:/SFX/spaceship/spaceshipWarpNew", Camera.main.transform.position);
            contorlPanelAnimator.CrossFade("HyperJumpButton", 0.1f);
            wrapWindowAnimator.Play("CameraFlyThrough");
            lightSpeedisOn = true;
        }
        else
        {
            
            
            CancelInvoke();
            Invoke("TurnOffHyperJumpAnimation", 1.5f);
        
            wrapWindowAnimator.Play("CameraComingBack");
            lightSpeedisOn = false;
        }
        Invoke("EnableControlPanelSwitch", 2f);
    }

    private void EnableControlPanelSwitch()
    {
        collider.enabled = true;
    }

    private void TurnOffHyperJumpAnimation()
    {
        contorlPanelAnimator.CrossFade("idle", 0.1f);
    }
}
