/*
 * Drives the panda animator's Horizontal and Vertical blend values from this object's world
 * velocity, measured as the change in position divided by frame time. Each frame the X and Z
 * velocity are approached with a Lerp factor of deltaTime × 4; at 60 fps that is about 0.067, so
 * each frame closes roughly 6.7% of the gap and quick turns blend smoothly.
 */
using UnityEngine;

public class MazePandaBlendDirectionController : MonoBehaviour
{
    [SerializeField]
    private Vector3 startPosition;
    [SerializeField]
    private Vector3 currentPosition;
    [SerializeField]
    private GameObject panda;
    [SerializeField]
    private Animator pandaAnimator;
    [SerializeField]
    private float verticalAnimatorFloat;
    [SerializeField]
    private float horizontalAnimatorFloat;
    [SerializeField]
    private float speedUpdateValue;
    private float currentV;
    private float currentH;
    private Vector3 orignalPosition;
    private Vector3 curVel;
    private float hToReach;
    private bool isMoveingH;
    private bool isMoveingV;
    private float speed = 0.5f;
    private Vector3 prevLoc = Vector3.zero;
    private LeanTweenParams ltParam = new LeanTweenParams();

    private void Awake()
    {
        orignalPosition = transform.position;
        // Starting from the animator's current values means the first Lerp steps do not jump away
        // from the pose it already shows.
        verticalAnimatorFloat = pandaAnimator.GetFloat("Vertical");
        horizontalAnimatorFloat = pandaAnimator.GetFloat("Horizontal");
    }

    private void Update()
    {
        curVel = (transform.position - prevLoc) / Time.deltaTime;
        prevLoc = transform.position;
        horizontalAnimatorFloat = Mathf.Lerp(horizontalAnimatorFloat, curVel.x, Time.deltaTime * 4f);
        pandaAnimator.SetFloat("Horizontal", horizontalAnimatorFloat);
        verticalAnimatorFloat = Mathf.Lerp(verticalAnimatorFloat, curVel.z, Time.deltaTime * 4f);
        pandaAnimator.SetFloat("Vertical", verticalAnimatorFloat);
    }
}
