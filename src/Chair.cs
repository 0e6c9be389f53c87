/*
 * Stores which animal sits on a chair and whether the chair is taken, and exposes the chair's
 * animator, attach point, rotation value and touch-animation transform to other code;
 * BabyAnimalsType holds animal-name strings.
 */
using UnityEngine;

/// <summary>
/// These fields are static but not const, so any code can reassign the names at runtime.
/// </summary>
public static class BabyAnimalsType
{
    public static string Cat = "Cat";
    public static string Cow = "Cow";
    public static string Dog = "Dog";
    public static string Monkey = "Monkey";
    public static string Panda = "Panda";
}

public class Chair : MonoBehaviour
{
    [SerializeField]
    private Animator chairAnimator;
    [SerializeField]
    private Animal animalOnChair;
    [SerializeField]
    private bool inUse;
    [SerializeField]
    private float rotationValue;
    [SerializeField]
    private Transform attachPoint;
    [SerializeField]
    private Transform onTouchAnimation;

    public Transform OnTouchAnimation
    {
        get { return onTouchAnimation; }
        set { onTouchAnimation = value; }
    } 
    
    public Transform AttachPoint
    {
        get { return attachPoint; }
    }

    public float RotationValue
    {
        get { return rotationValue; }
        set { rotationValue = value; }
    }

    public Animal AnimalOnChair
    {
        get { return animalOnChair; }
        set { animalOnChair = value; }
    }

    public bool InUse
    {
        get { return inUse; }
        set { inUse = value; }
    }

    /// <summary>
    /// Sets both values in one call; SetUnderUsing(false) with no animal also clears the occupant
    /// to null.
    /// </summary>
    public void SetUnderUsing(bool beingUsed, Animal animal = null)
    {
        inUse = beingUsed;
        animalOnChair = animal;
    }

    public Animator GetAnimator
    {
        get { return chairAnimator; }
        set { chairAnimator = value; }
    }
}
