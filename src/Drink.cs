/*
 * A Food that can be dragged onto the robot to be eaten and then regrown in place. Dragging arms
 * canStopRobot. Touching the robot while armed, and while the robot accepts food, stops the robot
 * and marks the drink as addable; leaving clears the mark and lets the robot resume. Releasing
 * while marked runs EatingByRobot, which parks and shrinks the drink at rebuildSpawnPoint and
 * plays the robot's eat clip, after which RespawnFood and FoodScaleUp tween it back to its saved
 * scale. Picking it up from the robot reparents it and lets the robot accept food again.
 */
using UnityEngine;

public class Drink : Food
{
    [SerializeField]
    private GameObject foodModel;
    [SerializeField]
    private Animator foodAnimator;
    [SerializeField]
    private Transform rebuildSpawnPoint;
    [SerializeField]
    private Transform paretElementsToObject;

    private bool canStopRobot = false;
    private bool canBeAddToAnimal = false;
    private bool canBeAddToTheRobot = false;
    private bool isOnRobot = false;

    private Vector3 OrgDrinkScale;
    private Drag dragFood;

    public GameObject FoodModel
    {
        get
        {
            return foodModel;
        }
        set
        {
            foodModel = value;
        }
    }

    public Animator FoodAnimator
    {
        get
        {
            return foodAnimator;
        }
    }

    public bool CanBeAddToAnimal
    {
        get 
        {
            return canBeAddToAnimal;
        }
        set
        {
            canBeAddToAnimal = value;
        }
    }
    /// <summary>
    /// <para> Check if its touch the robot, then it will setup it as True to be added to the Robot</para>
    /// e.g at End drag checks if this is true then adds it to the robot.
    /// </summary>
    public bool CanBeAddToTheRobot
    {
        get
        {
            return canBeAddToTheRobot;
        }
        set
        {
            canBeAddToTheRobot = value;
        }
    }

    public override void Start()
    {
        base.Start();
        dragFood = gameObject.GetComponent<Drag>();
        FoodDragStart += new FoodHandler(DrinkDragStart);
        FoodDragEnd += new FoodHandler(DrinkDragEnd);
        rigidbody.AddForce(new Vector3(1, 0.2f, 0));
    }

    private void DrinkDragStart(Food food)
    {
        EvsaTecHelper.PlayOneShot("event:/SFX/spaceship/spaceshipSelectFood");
        if (isOnRobot)
        {

            // EatingByRobot cleared this flag, so taking the drink back reopens the robot to other
            // food.
            Robot.instance.CanAddFoodTotheRobot = true;
            transform.parent = paretElementsToObject;
            foodModel.collider.isTrigger = false;
            isOnRobot = false;
            canStopRobot = true;
            canBeAddToTheRobot = false;
        }
        else
        {
            canStopRobot = true;
            canBeAddToTheRobot = false;
        }
    }

    private void DrinkDragEnd(Food food)
    {
        canStopRobot = false;
        if (canBeAddToTheRobot)
        {
            EatingByRobot();

        }

    }

    private void OnTriggerEnter(Collider colli)
    {
        // The single & evaluates both comparisons but gives the same bool result as &&.
        if (colli.transform == Robot.instance.transform & canStopRobot &&
            Robot.instance.CanAddFoodTotheRobot)
        {
            EvsaTecHelper.PlayOneShot("event:/SFX/spaceship/spaceshipRobot");
            canBeAddToTheRobot = true;
            Robot.instance.StopRobot();
        }
    }

    private void OnTriggerExit(Collider colli)
    {
        if (colli.transform == Robot.instance.transform & canStopRobot &&
            Robot.instance.CanAddFoodTotheRobot)
        {
            canBeAddToTheRobot = false;
            // Stops earlier resume checks started by this component, so only the latest one runs.
            StopAllCoroutines();
            StartCoroutine(Robot.instance.CheckIfRobotMoveCanBeResume(1f));
        }
    }

    private void EatingByRobot()
    {
        collider.enabled = false;
        Robot.instance.CanAddFoodTotheRobot = false;
        isOnRobot = true;
        transform.parent = rebuildSpawnPoint;
        foodModel.collider.isTrigger = true;
        collider.isTrigger = true;
        // Saved before the scale drops to 0.01 so FoodScaleUp can tween back to it.
        OrgDrinkScale = transform.localScale;
        dragFood.idleVelocity = Vector3.zero;
        rigidbody.isKinematic = true;
        transform.localPosition = new Vector3(0, 0f, 0f);
        transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
        Robot.instance.RobotAnimator.CrossFade("eat",0.2f);
        // The respawn delay is the length of whatever state layer 0 reports as current at this
        // moment.
        float lenght = Robot.instance.RobotAnimator.GetCurrentAnimatorStateInfo(0).length;
        Invoke("RespawnFood", lenght);
    }
    
    private void RespawnFood()
    {
        transform.localRotation = Quaternion.Euler(Vector3.zero);
        Robot.instance.StopRobot();
        Invoke("FoodScaleUp", 0.6f);
    }
    private void FoodScaleUp()
    {
        LeanTweenParams p = new LeanTweenParams();
        p.easeType = LeanTweenType.easeOutCubic;
        // LeanTween calls the completion by name, so FoodScaleUpCompleted must keep that name and
        // stay public.
        p.onComplete = "FoodScaleUpCompleted";
        LeanTween.cancel(gameObject);
        LeanTween.scale(gameObject, OrgDrinkScale, 0.5f,p.ToHash());
        
    }

    public void FoodScaleUpCompleted()
    {
        // The collider disabled in EatingByRobot comes back only here, after the scale-up
        // finishes.
        collider.enabled = true;
    }
}
