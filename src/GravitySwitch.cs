/*
 * A touch lever that toggles zero gravity. A tap disables the collider, plays a sound and tweens
 * the button for one second. The tween's completion callback then applies the change to the
 * interactive objects and animals returned by the RoomController managers. isGravityOn flips only
 * on completion, and Awake forces gravity on at start.
 */
using UnityEngine;
using System.Collections.Generic;


[RequireComponent(typeof(UnityInputDetectorBehaviour))]
public class GravitySwitch : MonoBehaviour
{
    [SerializeField]
    private bool isGravityOn;
    [SerializeField]
    private ParticleSystem particleSystemGravityOn;
    [SerializeField]
    private GameObject button;
    [SerializeField]
    private float rotXleverUP;
    [SerializeField]
    private float rotXleverDOWN;
    [SerializeField]
    private Transform pointON;
    [SerializeField]
    private Transform pointOFF;

    /// <summary>
    /// Filled once in Awake; LeverDOWNAnimationCompleted fetches a fresh list into a local of the
    /// same name instead of using this one.
    /// </summary>
    List<Animal> animals;

    private void Awake()
    {
        UnityInputDetectorBehaviour tempTouchInputDetectorBehaviour = gameObject.GetComponent<UnityInputDetectorBehaviour>();
        tempTouchInputDetectorBehaviour.OnTouchAndRelease += new UnityInputDetectorBehaviour.TouchHandler(OnTouchGravitySwitch);

        animals = RoomController.Instance.AnimalsManager.GetAllAnimals();

        RoomController.Instance.GravityController.GravitySwitch(true);
        isGravityOn = true;
    }

    /// <summary>
    /// CancelInvoke drops any pending collider re-enable before SwitchGravity schedules a new one.
    /// </summary>
    private void OnTouchGravitySwitch(UnityInputDetectorTouch touch)
    {
        CancelInvoke();
        SwitchGravity();
    }

    private void LeverUPAnimation()
    {
        LeanTweenParams tweenParams = new LeanTweenParams();
        tweenParams.easeType = LeanTweenType.easeOutCubic;
        // LeanTween calls this method by name on gameObject when the move ends, so the string must
        // match the method name.
        tweenParams.onComplete = "LeverUPAnimationCompleted";
        tweenParams.onCompleteTarget = gameObject;
        LeanTween.move(button, pointOFF.position, 1f, tweenParams.ToHash());
    }

    /// <summary>
    /// Turns global gravity on, then calls OrignalRigidbody on each interactive object so it can
    /// reset its body.
    /// </summary>
    public void LeverUPAnimationCompleted()
    {
        RoomController.Instance.GravityController.GravitySwitch(true);

        List<InteractiveObject> interactiveObjects = RoomController.Instance.InteractiveObjectManager.GetAllInteractiveObjects();
        foreach (InteractiveObject item in interactiveObjects)
        {
            item.OrignalRigidbody();
        }

        isGravityOn = true;
    }

    private void LeverDOWNAnimation()
    {
        particleSystemGravityOn.Play();

        LeanTweenParams tweenParams = new LeanTweenParams();
        tweenParams.easeType = LeanTweenType.easeOutCubic;
        tweenParams.onComplete = "LeverDOWNAnimationCompleted";
        tweenParams.onCompleteTarget = gameObject;
        LeanTween.move(button, pointON.position, 1f, tweenParams.ToHash());
    }

    /// <summary>
    /// Interactive objects and animals get mass 50 and drag 1.5, so they slow quickly while
    /// weightless.
    /// </summary>
    public void LeverDOWNAnimationCompleted()
    {
        List<InteractiveObject> interactiveObjects = RoomController.Instance.InteractiveObjectManager.GetAllInteractiveObjects();
        foreach (InteractiveObject item in interactiveObjects)
        {
            item.rigidbody.mass = 50;
            item.rigidbody.drag = 1.5f;
            RoomController.Instance.GravityController.GravitySwitch(item.gameObject, false);
        }

        List<Animal> animals = RoomController.Instance.AnimalsManager.GetAllAnimals();
        foreach (Animal item in animals)
        {
            item.rigidbody.mass = 50;
            item.rigidbody.drag = 1.5f;
        }

        for (int i = 0; i < animals.Count; i++)
        {
            StateEnum state = animals[i].StateMachine.GetCurrentStateName();
            // Animals in the sleeping bag or sitting keep gravity, and all other animals lose it.
            // Animals on the ground or eating also switch to AnimalGravityStage; animals in other
            // states keep their current state.
            if(state != StateEnum.InSleepingBagState && state != StateEnum.SittingState)
            {
                RoomController.Instance.GravityController.GravitySwitch(animals[i].gameObject, false);
            }
            if(state == StateEnum.OnGround || state == StateEnum.EatState)
            {
                animals[i].StateMachine.StartState(new AnimalGravityStage());
            }
        }

        isGravityOn = false;
    }

    /// <summary>
    /// The collider stays off until EnableGravitySwitch runs one second later, matching the tween
    /// length, so taps during the lever move are ignored while isGravityOn still holds the old
    /// value.
    /// </summary>
    private void SwitchGravity()
    {
        collider.enabled = false;
        if (!isGravityOn)
        {
            EvsaTecHelper.PlayOneShot("event:/SFX/spaceship/spaceshipGravityON");
            LeverUPAnimation();
        }
        else
        {
            EvsaTecHelper.PlayOneShot("event:/SFX/spaceship/spaceshipGravityOFF");
            LeverDOWNAnimation();
        }

        CancelInvoke();
        Invoke("EnableGravitySwitch", 1f);
    }

    private void EnableGravitySwitch()
    {
        collider.enabled = true;
    }

}
