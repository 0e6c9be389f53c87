/*
 * Drives a UFO around a loop of waypoints through UFOPhysics and decides when it breaks down.
 * Arrival events from the physics advance it to the next waypoint. Update switches between travel
 * and travelNotVisible based on whether the physics reports the UFO in view. While out of view, it
 * is frozen and hops from waypoint to waypoint on a timer. While in view, it may break, freezing
 * in place and looping cry animations. A coroutine plays a fly-by sound when the hub ship is near.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UFOManager : MonoBehaviour
{
	[SerializeField]
	private UFOWaypoint[] waypoints;
	[SerializeField]
	private float speed = 5f;
	[SerializeField]
	private HubTileSystem tileSystem;
	[SerializeField]
	private float chanceOfBreakingWhenCloseToHubShip = 60f;
	[SerializeField]
	private float goToNextWaypointTime = 1f;
	[SerializeField]
	private float distanceForVisibility = 80f;
	[SerializeField]
	private Animation etAnimation;
	
	private float squareDistanceForVisibility;
	
	private int targetNumber;
	
	public enum State
	{
		travel,
		travelNotVisible,
		broken
	}
	
	/// <summary>
	/// This field is static, so all UFOManager instances share one state, and Fixed sets it back to
	/// travel.
	/// </summary>
	private static State state ;
	
	private UFOPhysics physics;
	private Bounds relativeBounds;
	private Bounds currentBounds;
	
	private bool spotted;

	private EvsaTecEvent crashedWithSpaceshipSoundEvent;
	private EvsaTecEvent ufoFlyBySoundEvent;

	// Use this for initialization
	void Awake () 
	{
		squareDistanceForVisibility = distanceForVisibility * distanceForVisibility;
		
		state = State.travel;
		transform.position = waypoints[targetNumber].MyTransform.position;
		physics = GetComponent<UFOPhysics>();
		physics.OnTargetReached += OnReachedTarget;
	}
	
	void Start()
	{
		crashedWithSpaceshipSoundEvent = EvsaTecHelper.GetEvent("event:/SFX/hub/hubUFORocketCollide",false);
		ufoFlyBySoundEvent = EvsaTecHelper.GetEvent("event:/SFX/hub/hubUFOFlyby",false);

		// Aims the physics at waypoint 0, where Awake placed the UFO, and advances targetNumber to
		// 1.
		GoToTheNextTarget();
		StartCoroutine(CheckDistanceWithSpaceship());

		etAnimation.Play("driveIdle");
	}
	
	IEnumerator CheckDistanceWithSpaceship()
	{
		while(true)
		{
			float squareMagnitude = (HubShipManager.GetInstance().transform.position - this.transform.position).sqrMagnitude;
			if(squareMagnitude < squareDistanceForVisibility && state != State.broken)
			{
				ufoFlyBySoundEvent.Start();

				// After the sound starts, the loop waits 5 seconds plus the usual 0.2 before
				// checking again, so the sound is not restarted on every poll.
				yield return new WaitForSeconds(5);
			}

			yield return new WaitForSeconds(0.2f);
		}
	}
	
	void OnDestroy()
	{
		StopCoroutine(CheckDistanceWithSpaceship());

		physics.OnTargetReached -= OnReachedTarget;

		ReleaseSoundsEvents();
	}

	void ReleaseSoundsEvents()
	{
		crashedWithSpaceshipSoundEvent.StopAndReleaseEvent();
		ufoFlyBySoundEvent.StopAndReleaseEvent();
	}

	// Update is called once per frame
	void Update () 
	{
		if(state == State.travel)
		{
			CheckIfCanBreak();

			if(!physics.IsVisible())
			{
				state = State.travelNotVisible;
				NotVisible();
			}
		}
		else if(state == State.travelNotVisible)
		{
			if(physics.IsVisible())
			{
				state = State.travel;
				StartMoving();
			}
		} 
		else if(state == State.broken)
		{
		}
	}
	
	private void OnReachedTarget()
	{
		if(state == State.travel)
		{
			GoToTheNextTarget();
		}
		CheckIfCanBreak();
	}
	
	private void Break()
	{
		state = State.broken;
		physics.Freeze(); 
		PlayCryAnimation ();
	}
	
	void PlayCryAnimation()
	{
		// Integer Range(0, 10) gives 0 to 9. So the cry clip plays 8 times in 10 and the react
		// clip 2 times in 10. Both reschedule PlayCryAnimation after their clip's length, so the
		// loop continues.
		int pickedAnimation = Random.Range (0, 10);
		if (pickedAnimation < 8) 
		{
			etAnimation.Play("cryIdle01");
			float time = etAnimation["cryIdle01"].clip.length;
			Invoke("PlayCryAnimation", time);
		} 
		else 
		{
			PlayReactAnimation ();
		}
	}
	
	void PlayReactAnimation()
	{
		etAnimation.Play("react01");
		float time = etAnimation.GetComponent<Animation> () ["react01"].clip.length;
		Invoke("PlayCryAnimation", time);
	}
	
	private void NotVisible()
	{
		physics.Freeze();
		
		// targetNumber already points one past the last target set, so stepping back reuses that
		// waypoint. For example, 3 becomes 2, the UFO is placed on waypoint 2 and aimed at it, and
		// targetNumber returns to 3.
		targetNumber--;
		if(targetNumber >= waypoints.Length)
		{
			targetNumber = 0;
		}
		else if(targetNumber < 0)
		{
			targetNumber = waypoints.Length - 1;
		}
		GoToNextWaipoint();
	}
	
	private void GoToNextWaipoint()
	{
		transform.position = waypoints[targetNumber].MyTransform.position;
		GoToTheNextTarget();
		// While the UFO is hidden, this repeats every goToNextWaypointTime, placing it on each
		// next waypoint in turn. StartMoving cancels it.
		Invoke("GoToNextWaipoint", goToNextWaypointTime);
	}
	
	private void StartMoving()
	{
		physics.Unfreeze();
		CancelInvoke ("GoToNextWaipoint");
		GoToTheNextTarget();
		
	}
	
	private void GoToTheNextTarget()
	{
		physics.SetTarget(waypoints[targetNumber].MyTransform);
		targetNumber++;
		if(targetNumber >= waypoints.Length)
		{
			targetNumber = 0;
		}
		else if(targetNumber < 0)
		{
			targetNumber = waypoints.Length - 1;
		}
	}
	
	private void CheckIfCanBreak()
	{
		if(physics.IsVisible())
		{
			if(!spotted)
			{
				// Integer Range(0, 100) gives 0 to 99. With the default of 60, a UFO coming into
				// view breaks 60 times in 100. Otherwise spotted blocks further rolls until it
				// leaves view.
				if(Random.Range(0, 100) < chanceOfBreakingWhenCloseToHubShip)
				{
					Break();
				} 
				else 
				{
					spotted = true;
				}
			}
		}
		else
		{
			if(spotted)
			{
				spotted = false;
			}
		}
	}

	void OnCollisionEnter2D(Collision2D col)
	{
		if (col.gameObject.GetComponent<HubShipManager>() != null) 
		{
			// The crash sound plays on every contact with the hub ship, even when the UFO is
			// already broken.
			if (state != State.broken) Break();
			crashedWithSpaceshipSoundEvent.Start();
			
		}	
	}

	public static void Fixed()
	{
		state = State.travel;
	}
}
