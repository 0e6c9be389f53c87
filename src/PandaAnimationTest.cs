/*
 * Each frame, a press of F1, F2, F3 or F4 sets one of four animator triggers on this object's
 * Animator.
 */
using UnityEngine;

public class PandaAnimationTest : MonoBehaviour 
{

	private Animator Anim;
	/// <summary>
	/// The trigger names are hashed once when the component is constructed, so SetTrigger gets an
	/// int instead of a string lookup.
	/// </summary>
	private int nullToMove = Animator.StringToHash("NullToMove");
	private int moveToIdle = Animator.StringToHash("MoveToIdle");
	private int idleToWave= Animator.StringToHash("IdleToWave");
	private int idleToLaugh = Animator.StringToHash("IdleToLaugh");

	void Start ()
	{
		Anim = GetComponent<Animator>();
	}
	


	void Update ()
	{
		if (Input.GetKeyDown(KeyCode.F1))
		{
			Anim.SetTrigger(nullToMove);
		}

		if (Input.GetKeyDown(KeyCode.F2))
		{
			Anim.SetTrigger(moveToIdle);
		}

		if (Input.GetKeyDown(KeyCode.F3))
		{
			Anim.SetTrigger(idleToWave);
		}

		if (Input.GetKeyDown(KeyCode.F4))
		{
			Anim.SetTrigger(idleToLaugh);
		}

	}
}
