/*
 * Runs a plate timer for a seated animal. Once the plate is in use, its chair has an occupant and
 * checking is enabled, Update counts down and then raises PlateEat every frame until a handler
 * sets StartedPlateEating or the food becomes eatable. The plate also subscribes to its food's
 * drag start and re-subscribes after each drag. FinishEating resets all of this for the next meal.
 */
using UnityEngine;

public class FoodDetection : MonoBehaviour
{
    /// <summary>
    /// These are public delegate fields rather than events, so outside code can also invoke or
    /// overwrite them.
    /// </summary>
    public delegate void ChairEatingHandler(FoodDetection plate);
    public ChairEatingHandler PlateEat;
    public ChairEatingHandler StopPlateEat;

    [SerializeField]
    private Food foodOnPLate;
    [SerializeField]
    private GameObject plateToMoveTo;
    private bool plateIsEmpty;
    [SerializeField]
    private Chair chair;

    private bool startedPlateEating = false;
    private bool canStartChecking = false;
    private bool checkedFoodOnPlate = false;

    [SerializeField]
    private float timer;

    [SerializeField]
    private bool inUse;


    public bool CanStartChecking
    {
        get { return canStartChecking; }
        set { canStartChecking = value; }
    }

    public float Timer
    {
        get { return timer; }
        set { timer = value; }
    }

    public GameObject PlateToMoveTo
    {
        get { return plateToMoveTo; }
    }

    public bool StartedPlateEating
    {
        get { return startedPlateEating; }
        set { startedPlateEating = value; }
    }

    public GameObject Plate
    {
        get { return plateToMoveTo; }
    }

    public Food FoodOnPLate
    {
        get { return foodOnPLate; }
        set { foodOnPLate = value; }
    }

    public bool PlateIsEmpty
    {
        get { return plateIsEmpty; }
        set { plateIsEmpty = value; }
    }

    public Chair Chair
    {
        get { return chair; }
    }

    public bool InUse
    {
        get { return inUse; }
        set { inUse = value; }
    }

    public void SetUnderUsing(bool beingUsed, Food food = null)
    {
        foodOnPLate = food;
        inUse = beingUsed;
    }

    private void Update()
    {
        if (chair.AnimalOnChair != null && inUse && canStartChecking)
        {
            if (!startedPlateEating)
            {
                timer -= Time.deltaTime;
            }
            // Example: checking starts with timer at 2; about two seconds of frames later the
            // timer drops below 0 and PlateEat fires.
            if (timer < 0 && !startedPlateEating && foodOnPLate.CanBeEaten == false)
            {
                if (PlateEat != null)
                {
                    PlateEat(this);
                }
            }
        }

        // While checking is off, the countdown is held at 2 seconds, so each meal starts with a
        // fresh two-second wait.
        if (!canStartChecking)
        {
            startedPlateEating = false;
            timer = 2f;
        }

        // Requires SetUnderUsing(true, food) with a non-null food. The flag stops the handler from
        // being added twice.
        if (inUse && !checkedFoodOnPlate)
        {
            foodOnPLate.AddDragStartHandler(FoodOnPlateDragStart);
            checkedFoodOnPlate = true;
        }
    }

    void FoodOnPlateDragStart(Food food)
    {
        checkedFoodOnPlate = false;
        food.RemoveDragStartHandler(FoodOnPlateDragStart);
    }

    /// <summary>
    /// foodOnPLate must be set when this is called, because it is used before being nulled.
    /// </summary>
    public void FinishEating()
    {
        canStartChecking = false;
        foodOnPLate.CanBeEaten = false;
        foodOnPLate.RemoveDragStartHandler(FoodOnPlateDragStart);
        checkedFoodOnPlate = false;
        startedPlateEating = false;
        foodOnPLate = null;
        timer = 2f;
        SetUnderUsing(false);
    }


}
