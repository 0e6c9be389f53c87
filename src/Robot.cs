/*
 * Drives the robot back and forth between two points, timing each leg from its distance and
 * playing a looping motor sound. Other code pauses it with StopRobot and feeds it broken parts
 * through AddElement. Enough parts trigger a processing animation and a rebuilt pyramid or flower
 * vase, which is registered with the room's managers; otherwise the robot resumes driving after
 * two seconds. Start must run first, because it sets instance, robot and the loop event that the
 * other methods use.
 */
using UnityEngine;
using System.Collections;

public class Robot : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start, so it is null until this component has started.
    /// </summary>
    static public Robot instance;

    [SerializeField]
    private GameObject robotModel;
    [SerializeField]
    private Animator robotAnimator;
    [SerializeField]
    private GameObject pyramidPrefab;
    [SerializeField]
    private GameObject flowersPrefab;
    [SerializeField]
    private GameObject parentInteractiveObjectPoint;
    [SerializeField]
    private Transform leftPoint;
    [SerializeField]
    private Transform rightPoint;
    [SerializeField]
    private Transform rebuildSpawnPoint;

    private EvsaTecEvent loop;
    private FMOD.Studio.PLAYBACK_STATE state;

    private Transform pointToFollow;
    private DefaultActivity activityController;
    private GameObject robot;
    /// <summary>
    /// Set once StopRobot cancels the drive tween, and cleared when CheckIfRobotMoveCanBeResume
    /// resumes, so repeated stops cancel only once.
    /// </summary>
    private bool blockPauseAgain = false;

    private Vector3 rotateToVector;
    private int pyramid = 0;
    private int flowers = 0;
    private float currentDistancefromRobotToFollowPoint;
    /// <summary>
    /// Leg length that maps to the full 100 percent of move time in
    /// CalculateRobotTimeToMoveBaseOnDistance.
    /// </summary>
    private float maxDistancefromRobotToFollowPoint = 17f;
    private float distanceLeftPrecent;
    private float robotMoveTimePrecent;
    /// <summary>
    /// currentRobotMoveTime starts equal to maxRobotMoveTime and neither is reassigned in this
    /// class, so the time percentage is always 100.
    /// </summary>
    private float maxRobotMoveTime = 15f;
    private float currentRobotMoveTime = 15f;
    private float robotTimeToMove;

    private bool canAddFoodTotheRobot = true;
    private GameObject instantiateReBuildObjectToPickUp;

    #region Getter & Setters

    public Animator RobotAnimator
    {
        get { return robotAnimator; }
        set { robotAnimator = value; }
    }

    public Transform RebuildSpawnPoint
    {
        get { return rebuildSpawnPoint; }
        set { rebuildSpawnPoint = value; }
    }

    public bool CanAddFoodTotheRobot
    {
        get { return canAddFoodTotheRobot; }
        set { canAddFoodTotheRobot = value; }
    }

    #endregion


    private void Start()
    {
        instance = this;

        activityController = RoomController.Instance.FindActivity(ActivityEnum.Default).GetComponent<DefaultActivity>();
        robot = gameObject;

        // The first leg heads for rightPoint; OnMoveComplete alternates the target after that.
        pointToFollow = rightPoint;

        CalculateRobotTimeToMoveBaseOnDistance();

        loop = EvsaTecHelper.GetEvent("event:/SFX/spaceship/spaceshipRobotMoveIndividual", false);
        loop.Start();

        OnRobotPath();
    }

    private void OnBecameVisible()
    {
        EvsaTecHelper.PlayOneShot("event:/SFX/spaceship/spaceshipRobotHello");      
    }

    /// <summary>
    /// Stops the motor loop and coroutines, opens the door, and cancels the drive tween only on the
    /// first call after a resume. StopAllCoroutines also ends any pending resume or rebuild
    /// sequence.
    /// </summary>
    public void StopRobot()
    {
        loop.Stop(FMOD.Studio.STOP_MODE.IMMEDIATE);

        robotAnimator.CrossFade("open", 0.1f);
        EvsaTecHelper.PlayOneShot("event:/SFX/spaceship/spaceshipRobotDoorOpen");

        StopAllCoroutines();
        if (!blockPauseAgain)
        {
            LeanTween.cancel(robot);
            blockPauseAgain = true;
        } 
    }

    public void StartRobot()
    {
        OnRobotPath();
    }

    /// <summary>
    /// Resets local Y and Z to fixed values and cancels running tweens, then measures the distance
    /// to pointToFollow. Because the time percentage is 100, the duration reduces to distance / 17
    /// * 100 / 5.5 seconds: 17 units gives about 18.2 s, and 8.5 units gives about 9.1 s.
    /// </summary>
    private void CalculateRobotTimeToMoveBaseOnDistance()
    {
        LeanTween.cancel(gameObject);
        transform.localPosition = new Vector3(transform.localPosition.x, -0.95f, 1.28f);
        currentDistancefromRobotToFollowPoint = Vector3.Distance(robot.transform.position, pointToFollow.position);
        distanceLeftPrecent = 100 - (currentDistancefromRobotToFollowPoint / maxDistancefromRobotToFollowPoint) * 100;
        robotMoveTimePrecent = (currentRobotMoveTime / maxRobotMoveTime) * 100;
        robotTimeToMove = robotMoveTimePrecent - distanceLeftPrecent;
        robotTimeToMove = robotTimeToMove / 5.5f;
    }

    /// <summary>
    /// Cancels the drive, waits time seconds, unblocks pausing and restarts the leg toward
    /// pointToFollow, then plays the door-close sound 0.2 s later.
    /// </summary>
    public IEnumerator CheckIfRobotMoveCanBeResume(float time)
    {
        LeanTween.cancel(robot);
        yield return new WaitForSeconds(time);
        blockPauseAgain = false;
        OnRobotPath();

        yield return new WaitForSeconds(0.2f);
        EvsaTecHelper.PlayOneShot("event:/SFX/spaceship/spaceshipRobotDoorClose");
    }

    /// <summary>
    /// Recomputes the duration each time, so any leg, including a resumed one, moves at a constant
    /// speed of about 0.94 units per second.
    /// </summary>
    private void OnRobotPath()
    {
        robotAnimator.CrossFade("robotDrive", 0.2f);
        loop.Start();

        LeanTweenParams tweenParams = new LeanTweenParams();
        tweenParams.easeType = LeanTweenType.linear;
        // OnMoveComplete is named here as the completion callback; renaming that method requires
        // updating this string.
        tweenParams.onComplete = "OnMoveComplete";
        CalculateRobotTimeToMoveBaseOnDistance();
        LeanTween.move(robot, pointToFollow.position, robotTimeToMove, tweenParams.ToHash());
    }

    /// <summary>
    /// Flips the target and turns the model over 0.5 s to yaw 200 when heading left or 150 when
    /// heading right, while the next leg starts at once.
    /// </summary>
    public void OnMoveComplete()
    {
        if (pointToFollow == rightPoint)
        {
            pointToFollow = leftPoint;
            rotateToVector = new Vector3(0, 200, 0);
            LeanTween.rotate(robotModel, rotateToVector, 0.5f);
            OnRobotPath();
        }
        else
        {
            pointToFollow = rightPoint;
            rotateToVector = new Vector3(0, 150, 0);
            LeanTween.rotate(robotModel, rotateToVector, 0.5f);
            OnRobotPath();
        }
    }

    #region Rebuild Broken Object

    /// <summary>
    /// Pyramid pieces also play a dance animation; types not listed in the switch are ignored.
    /// </summary>
    public void AddElement(BreakObjectType breakObjectType)
    {
        switch (breakObjectType)
        {
            case BreakObjectType.Pyramid:
                robotAnimator.CrossFade("robotDance1", 0.2f);
                pyramid++;
                RebuildBrokenObject();
                break;
            case BreakObjectType.Flowers:
                flowers++;
                RebuildBrokenObject();
                break;
        }

    }

    /// <summary>
    /// The pyramid count is checked first. Pieces 1 and 2 resume driving after 2 s, and the third
    /// starts a 3 s rebuild and resets the count. A single flower piece rebuilds the vase. If both
    /// counts are ready, the pyramid wins and the flower count waits for the next call.
    /// </summary>
    public void RebuildBrokenObject()
    {
        if (pyramid == 3)
        {
            StopAllCoroutines();
            StartCoroutine(RespawnRebuildObjectAnimation(3f, BreakObjectType.Pyramid));
            pyramid = 0;
        }
        else if (flowers == 1)
        {
            StopAllCoroutines();
            StartCoroutine(RespawnRebuildObjectAnimation(3f, BreakObjectType.Flowers));
            flowers = 0;
        }
        else
        {
            StopAllCoroutines();
            StartCoroutine(CheckIfRobotMoveCanBeResume(2f));
        }

    }

    /// <summary>
    /// Clears CanAddFoodTotheRobot, shows the processing animation for time seconds, opens the
    /// door, and spawns the object 0.5 s later; this coroutine itself does not restart driving.
    /// </summary>
    IEnumerator RespawnRebuildObjectAnimation(float time, BreakObjectType breakObjectType)
    {
        CanAddFoodTotheRobot = false;
        robotAnimator.CrossFade("robot_processing", 0.2f);
        yield return new WaitForSeconds(time);
        robotAnimator.CrossFade("open", 0.1f);

        EvsaTecHelper.PlayOneShot("event:/SFX/spaceship/spaceshipRobotDoorOpen");

        EvsaTecHelper.PlayOneShot("event:/SFX/spaceship/spaceshipRobotHappyBeepsIndividual\u200F");
        yield return new WaitForSeconds(.5f);
        RespawnRebuildObject(breakObjectType);
    }

    /// <summary>
    /// Parents the object to the spawn point, placing a flower vase 0.2 lower. The object starts at
    /// 0.1 scale and grows back to its original scale over 0.8 s. When room gravity is off, the new
    /// body has gravity disabled too. LeanTween.cancel here targets the robot, not the new object.
    /// </summary>
    void InstanteReBuildObject(GameObject instantiateReBuildObject)
    {
        instantiateReBuildObject.SetActive(true);
        instantiateReBuildObject.GetComponent<ObjectToBreak>().TakeFromRobot = false;
        instantiateReBuildObject.transform.parent = rebuildSpawnPoint.transform;

        instantiateReBuildObject.transform.position = rebuildSpawnPoint.position;
        if (instantiateReBuildObject.GetComponent<InteractiveObject>().type == InteractiveObjectType.Flower_vase)
        {
            instantiateReBuildObject.transform.position = new Vector3(rebuildSpawnPoint.position.x, rebuildSpawnPoint.position.y - 0.2f, rebuildSpawnPoint.position.z);
        }
        Vector3 scale = instantiateReBuildObject.transform.localScale;
        instantiateReBuildObject.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        LeanTween.cancel(gameObject);
        LeanTween.scale(instantiateReBuildObject, scale, 0.8f);

        if (RoomController.Instance.GravityController.GravityIsOn == false)
        {
            instantiateReBuildObject.rigidbody.useGravity = false;
        }
    }

    /// <summary>
    /// Runs one second after a spawn through Invoke by name, and enables the collider of whichever
    /// object instantiateReBuildObjectToPickUp holds at that moment.
    /// </summary>
    private void EnableCollider()
    {
        instantiateReBuildObjectToPickUp.collider.enabled = true;
    }

    /// <summary>
    /// The pyramid registers its root and children 1 to 3 with both the interactive-object and
    /// gravity managers; the flower registers only child 1. Each rebuilt object also gets
    /// DefaultActivity drag-begin and drag-end handlers, so DefaultActivity.instance must exist.
    /// </summary>
    private void RespawnRebuildObject(BreakObjectType breakObjectType)
    {
        switch (breakObjectType)
        {
            case BreakObjectType.Pyramid:
                GameObject tempInstantiateReBuildPyramid = (GameObject)Instantiate(pyramidPrefab);
                EvsaTecHelper.PlayOneShot("event:/SFX/spaceship/spaceshipRobotHappyBeepsIndividual\u200F");

                InstanteReBuildObject(tempInstantiateReBuildPyramid);

                instantiateReBuildObjectToPickUp = tempInstantiateReBuildPyramid;

                Invoke("EnableCollider", 1f);

                InteractiveObject pyramidInteractiveObject = tempInstantiateReBuildPyramid.GetComponent<InteractiveObject>();
                RoomController.Instance.InteractiveObjectManager.AddInteractiveObject(pyramidInteractiveObject);
                RoomController.Instance.InteractiveObjectManager.AddInteractiveObjectChild(pyramidInteractiveObject, 1);
                RoomController.Instance.InteractiveObjectManager.AddInteractiveObjectChild(pyramidInteractiveObject, 2);
                RoomController.Instance.InteractiveObjectManager.AddInteractiveObjectChild(pyramidInteractiveObject, 3);

                RoomController.Instance.GravityController.AddObjectToControleByGravityManager(tempInstantiateReBuildPyramid.rigidbody);
                RoomController.Instance.GravityController.AddObjectToControleByGravityManagerObjectChild(tempInstantiateReBuildPyramid.rigidbody, 1);
                RoomController.Instance.GravityController.AddObjectToControleByGravityManagerObjectChild(tempInstantiateReBuildPyramid.rigidbody, 2);
                RoomController.Instance.GravityController.AddObjectToControleByGravityManagerObjectChild(tempInstantiateReBuildPyramid.rigidbody, 3);

                pyramidInteractiveObject.AddDragEndEvent(DefaultActivity.instance.OnReleaseAnimal);
                pyramidInteractiveObject.AddDragBeginEvent(DefaultActivity.instance.OnDragBegin);
                break;

            case BreakObjectType.Flowers:
                GameObject tempInstantiateReBuildFlower = (GameObject)Instantiate(flowersPrefab);

                EvsaTecHelper.PlayOneShot("event:/SFX/spaceship/spaceshipRobotHappyBeepsIndividual\u200F");

                InstanteReBuildObject(tempInstantiateReBuildFlower);

                instantiateReBuildObjectToPickUp = tempInstantiateReBuildFlower;

                Invoke("EnableCollider", 1f);

                InteractiveObject flowerInteractiveObject = tempInstantiateReBuildFlower.GetComponent<InteractiveObject>();
                RoomController.Instance.InteractiveObjectManager.AddInteractiveObject(flowerInteractiveObject);
                RoomController.Instance.InteractiveObjectManager.AddInteractiveObjectChild(flowerInteractiveObject, 1);

                RoomController.Instance.GravityController.AddObjectToControleByGravityManager(tempInstantiateReBuildFlower.rigidbody);
                RoomController.Instance.GravityController.AddObjectToControleByGravityManagerObjectChild(tempInstantiateReBuildFlower.rigidbody, 1);

                flowerInteractiveObject.AddDragEndEvent(DefaultActivity.instance.OnReleaseAnimal);
                flowerInteractiveObject.AddDragBeginEvent(DefaultActivity.instance.OnDragBegin);
                break;
        }

    }
    #endregion

    /// <summary>
    /// Stops and releases the motor loop event started in Start.
    /// </summary>
    private void OnDestroy()
    {
        loop.StopAndReleaseEvent(FMOD.Studio.STOP_MODE.IMMEDIATE);
    }
}
