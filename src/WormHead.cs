using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The worm head pops out of basePoint when the player comes near, follows the player while
/// recording points, snaps, and then retracts along those points. The body is drawn as one WormLine
/// per hub tile it crosses.
/// </summary>
[SelectionBase]
public class WormHead : MonoBehaviour
{
	/** Point falt sqrDistance cache for attack*/
	private float attackDistanceSqr;

	/** Point falt sqrDistance cache for popOut*/
	private float popOutDistanceSqr;

	/** Point falt sqrDistance cache for target*/
	private float targetDistanceSqr;
	
	/** Object to follow*/
	[Tooltip("Object to follow")]
	public ShipPhysics target;
	
	/** Line width value in world coordinates*/
	[Tooltip("Width of the line to draw")]
	[SerializeField]
	public float width = 1;
	
	/** Distance to attack */
	[Tooltip("Distance before start following")]
	public float attackDistance = 3;
	
	/** Distance to pop ought*/
	[Tooltip("Distance before popping out")]
	public float popoutDistance = 6;
	
	/** How far to pop out when player gets close before attacking*/
	[Tooltip("How far to pop out when player gets close before attacking")]
	public float popoutLength;
	
	/** Distance to target to hit*/
	[Tooltip("Distance to target to consider it hit")]
	public float targetDistance = 0.5f;

	/**Duration to move back*/
	[Tooltip("How long in seconds to keep moving backward before checking if player is near")]
	public float backMovingDuration = 2;

	/**How fast to pop out*/
	[Tooltip("How long in seconds to keep moving backward before checking if player is near")]
	public float popoutSpeed = 2;

	/** How fast to turn in degrees*/
	[Tooltip("How fast to turn in degrees")]
	public float rotationSpeed = 180;

	/** How fast to move*/
	[Tooltip("How fast to move forward in world units per second")]
	public float moveForwardSpeed = 1;
	
	/** How fast to move*/
	[Tooltip("How fast to move backward in world units per second")]
	public float moveBackSpeed = 1;
	
	/** Duration to stay snapping before moving back*/
	[Tooltip("How long to keep snapping before moving back")]
	public float snappingDuration = 3;
	
	/** Interval in world units at which to create points*/
	[Tooltip("Interval in world units at which to create points")]
	public float pointInterval = 0.1f;
	
	/** Maximum distance to travel before moving back*/
	[Tooltip("How long to keep snapping before moving back")]
	public float maxDistance = 20;

	/**Weld distance for the line graphic*/
	[Tooltip("Weld distance for the line graphic, too high will cause glitches")]
	public float maxWeldDistance = 0.4f;

	/** Transform to popout from, forward of the point will be used as direction*/
	[Tooltip("Transform to popout from, forward of the point will be used as direction")]
	[SerializeField]
	private Transform basePoint;

	/** Material to use for the line to draw*/
	[Tooltip("Material to use for the line to draw")]
	public Material material;

	/** force to punch the player at*/
	[Tooltip("Force to punch the rocket with when hitting the player")]
	public float punchForce = 100;

	/** Behavior states of the worm*/
	enum State
	{
		Deactivated,
		Hidden,
		PoppingOut,
		Following,
		Snapping,
		MovingBack
	}
	
	/** Logical representation of the position on the spaceship*/
	[SerializeField]
	private HubTileSystem tileSystem;

	/** Hideout position*/
	private Vector3 basePosition;

	/** current state of the worm*/
	private State state;

	/** Current travelled distance, reaches limit at which to back up*/
	private float travelledDistance;

	/** travelled distances history*/
	private List<float> travelledDistances;
	
	/** Used in case of multiple MVs and to get the distance moved between calculations*/
	private float distanceFromLastPoint; // used for calculating remaining distance

	/** Last Point position*/
	private Vector3 lastPoint; // used for calculating points added

	/** Calculated line width based on the screen aspect ratio and given width*/
	private float lineWidth;

	/** How fast it is moving*/
	private float currentSpeed;

	/** How fast it is turning*/
	private float currentRotationSpeed;

	/** If the object should deactivate or not on Back() call*/
	private bool deactivateOnBack;

	private EvsaTecEvent hubWormExtendSound;
	
	private EvsaTecEvent hubHitTheSpaceshipSound;
	
	/** The current tile with which the last point is associated*/
	private HubTile parentTile;

	/** List of all the lines for cleaning*/
	private List<WormLine> lines;

	/** The current VectrosityLine being displayed*/
	private WormLine currentLine;

	/** Remaining worldunit between MV*/
	private float remainingDistanceToNextPoint = 0; // used for mulitple MV reaching the same points

	/** Current target to move back to, if near the player it is the player otherwise it is the last LS*/
	private Vector3 currentTarget;
	
	void Start ()
	{
		// The width is scaled by Screen.width squared over Screen.height. For example 1 * 1920 *
		// 1920 / (1080 * 100) gives about 34.1.
		lineWidth = width * Screen.width * Screen.width / (Screen.height * 100);
		hubWormExtendSound = EvsaTecHelper.GetEvent ("event:/SFX/hub/Worm/hubWormExtend", false);
		hubHitTheSpaceshipSound = EvsaTecHelper.GetEvent ("event:/SFX/hub/Worm/hubWormPunchImpact", false);
		// Start runs before Activate's Reset, so the first line must already have a parent tile
		// here.
		parentTile = tileSystem.GetTileClosesToPosition (basePoint.position);
		InitializeLists ();
		CalculateSqrDistances ();
		CreateNewLine ();
		state = State.Deactivated;
	}

	/** On Destroy, stop all playing sounds*/
	void OnDestroy ()
	{
		hubWormExtendSound.StopAndReleaseEvent ();
		hubHitTheSpaceshipSound.StopAndReleaseEvent ();
	}

	/** Initialize the lists travelledDistances and lines*/
	private void InitializeLists ()
	{
		travelledDistances = new List<float> ();
		lines = new List<WormLine> ();
	}

	/** Pre-calculate the sqr distances of the attack, pop out and target distance */
	private void CalculateSqrDistances()
	{
		attackDistanceSqr = attackDistance * attackDistance;
		popOutDistanceSqr = popoutDistance * popoutDistance;
		targetDistanceSqr = targetDistance * targetDistance;
	}

	/** Creates a new Line object to draw the line in 3d space */
	private void CreateNewLine()
	{
		currentLine = new WormLine(material, lineWidth, maxWeldDistance, parentTile.MyTransform);
		lines.Add(currentLine);
	}
	
	/** Activates the worm*/
	public void Activate()
	{
		deactivateOnBack = false;
		if(state == State.Deactivated)
		{
			// Activate only resets from Deactivated. If the worm is out, this just cancels a
			// pending deactivation.
			Reset ();
		}
	}

	/** Reset to enable usage later if needed*/
	private void Reset()
	{
		// update state and all relevant variables
		state = State.Hidden;
		// The repeating MovingBackCheck ends with the retraction.
		CancelInvoke();
		// The head is parented back under basePoint so the hideout moves with the ship.
		transform.parent = basePoint;
		travelledDistance = 0;
		basePosition = basePoint.position;
		transform.position = basePosition;
		transform.forward = basePoint.forward;
		travelledDistances.Clear();
		parentTile = tileSystem.GetTileClosesToPosition (transform.position);

		// destroy old line objects
		foreach(WormLine line in lines)
		{
			line.Destroy();
		}

		// create and initialize new lists and line
		InitializeLists();
		CreateNewLine ();

		// A deactivation requested while the worm was out is applied only once it has fully
		// retracted.
		if(deactivateOnBack)
		{
			deactivateOnBack = false;
			state = State.Deactivated;
		}
	}
	
	/** Deactivates the worm*/
	public void Deactivate()
	{
		if(state == State.Hidden)
		{
			state = State.Deactivated;
		}
		else
		{
			// The worm is not out of sight, so the deactivation waits until Reset finishes the
			// retraction.
			deactivateOnBack = true;
		}
	}

	void Update ()
	{
		hubWormExtendSound.Set3DPosition (transform.position);

		switch (state) 
		{
			case State.Hidden:
				HiddenUpdate ();
				break;
		}
	}

	/** Handles the behavior while hidden in the spaceship*/
	private void HiddenUpdate()
	{
		if(IsPlayerNear(popOutDistanceSqr))
		{
			StartPopout ();
		}
	}

	void FixedUpdate ()
	{
		switch (state) 
		{
		case State.PoppingOut:
			PoppingOutUpdate();
			break;

		case State.Following:
			FollowingUpdate();
			// This maps the body length to a 0 to 100 sound parameter. Half of maxDistance gives
			// 50.
			hubWormExtendSound.SetValue(travelledDistance / maxDistance * 100);
			break;
		case State.MovingBack:
			MovingBackUpdate();
			hubWormExtendSound.SetValue(travelledDistance / maxDistance * 100);
			break;
		}
	}

	/** Changes the object state to popping out*/
	private void StartPopout()
	{
		state = State.PoppingOut;
		lastPoint = basePosition;
		// Points are stored relative to the parent tile so the line stays put when the tile moves.
		currentLine.AddPoint (basePosition - parentTile.TilePos);
		// log zero distance for first point created
		travelledDistances.Add (0);
	}
	
	/** Moves and rotates the head during the popping out phase*/
	private void PoppingOutUpdate ()
	{
		if(IsPlayerNear(attackDistanceSqr))
		{
			StartFollowing();
		}
		else if((basePosition - GetFlatTarget()).sqrMagnitude <= popOutDistanceSqr)
		{
			Vector3 startPosition = transform.position;

			Vector3 endPosition = basePosition + (basePoint.forward * popoutLength);
			
			// The head stops one step short of the end position and waits there without
			// overshooting.
			if (Vector3.Distance (endPosition, startPosition) > popoutSpeed * Time.fixedDeltaTime)
			{
				transform.position = Vector3.MoveTowards (startPosition, endPosition, Time.fixedDeltaTime * popoutSpeed);

				// add new points and update the travelledDistance variable
				AddIntervalPoints();
			}
		}
		else
		{
			StartMovingBack();
		}
	}
	
	/** Changes the object state to following the target and deactivating the popping out graphic*/
	private void StartFollowing()
	{
		state = State.Following;
		hubWormExtendSound.Start ();
		// This cancels any pending StartMovingBack or MovingBackCheck, so an earlier timer cannot
		// pull the worm back while it is following.
		CancelInvoke();
		currentSpeed = 0;
		currentRotationSpeed = 0;
		state = State.Following;
	}
	
	/** moving and rotating state, will check for max distance for turnign back, passing tile for disconnecting line and worm hiting target*/
	private void FollowingUpdate ()
	{
		// check if our parent tile is different from the one the last point is on
		// if it is then create a new line and connect it to its proper parent tile.
		// this is becasue vectrosity has a small problem with parenting, we can parent the object, but not the individual lines
		// therfore if our orgin tile (parent) is in motion, the lines will not update with it and will give the appearance of 
		// teleporting to the origional position. I kept the parenting for ease of use and keeping the lines in the
		// renderQueue and camera system of unity 3d 
		if(IsInDifferentTile())
		{
			Vector3 lastPointLocalPosition = lastPoint;
			CreateNewLine();
			// The joint point is re-expressed relative to the new line's position, so the new
			// segment starts where the old one ended.
			lastPointLocalPosition -= currentLine.GetPositionOfTheLine ();
			currentLine.AddPoint (lastPointLocalPosition);
			// The duplicated joint point needs its own distance entry to keep the lists aligned
			// one to one.
			travelledDistances.Add(travelledDistance);
			// After a tile change the head follows the new tile, matching the line it is drawing.
			transform.parent = parentTile.MyTransform;
		}
		UpdateCurrentSpeeds(moveForwardSpeed);

		// turn the object to the target slowly
		Vector3 targetDirection = GetFlatTarget() - transform.position;
		targetDirection.Normalize ();

		// Time.fixedDeltaTime * rotationSpeed in degrees is converted to radians. At 180 deg/s and
		// 0.02 s that is about 0.063 rad per step.
		transform.forward =  Vector3.RotateTowards (transform.forward, targetDirection, Time.fixedDeltaTime * currentRotationSpeed * Mathf.Deg2Rad, float.MaxValue);
		
		// move the object towards the target
		float distanceMoved = Time.fixedDeltaTime * currentSpeed;
		transform.Translate(0, 0, distanceMoved);

		// add new points and update the travelledDistance variable
		AddIntervalPoints();
		
		// check if the object has reached its max allowed distance
		if(travelledDistance >= maxDistance)
		{
			// Snapping has no FixedUpdate branch, so the worm stays still until the invoked
			// StartMovingBack runs.
			state = State.Snapping;

			// what to do after finishing the snapping
			Invoke ("StartMovingBack", snappingDuration);
		}
		else if(IsPlayerNear(targetDistanceSqr))
		{
			// stop snap sound
			state = State.Snapping;
			
			// punch the target
			target.Punch (transform.forward * punchForce);
			hubWormExtendSound.Stop (FMOD.Studio.STOP_MODE.IMMEDIATE);
			hubHitTheSpaceshipSound.Start ();
			
			// what to do after finishing the snapping
			Invoke ("StartMovingBack", snappingDuration);
		}
	}
	
	/** Changes state to "moving back" and resets speed values*/
	private void StartMovingBack()
	{
		state = State.MovingBack;
		currentSpeed = 0;
		currentRotationSpeed = 0;

		// While the worm moves back, this check repeats every backMovingDuration seconds until the
		// player comes within attack range again.
		Invoke ("MovingBackCheck", backMovingDuration);
		hubWormExtendSound.Start ();
	}
	
	/** MovingBackUpdate behavior to move back to the last recorded point or the player*/
	private void MovingBackUpdate ()
	{
		// update speed
		UpdateCurrentSpeeds(moveBackSpeed);
		
		// while there is a distance to move
		for(float horizantalMove = Time.fixedDeltaTime * currentSpeed; horizantalMove > 0; horizantalMove = MoveBackToTarget(horizantalMove));
	}
	
	/** checks if a new point should be added*/
	private void AddIntervalPoints ()
	{
		distanceFromLastPoint = Vector3.Distance (transform.position, lastPoint);
		
		// check if our movement from the last point exceeds the point interval
		if(distanceFromLastPoint >= pointInterval)
		{
			currentLine.AddPoint (transform.position - parentTile.TilePos);
			
			lastPoint = transform.position;
			
			// update used distance
			travelledDistance += distanceFromLastPoint;

			// log used distance
			travelledDistances.Add(travelledDistance);
		}
	}
	
	/** Will loop the "moving back" state until the player is reached*/
	private void MovingBackCheck()
	{
		if(IsPlayerNear(attackDistanceSqr))
		{
			StartFollowing();
		}
		else
		{
			// repeat the check
			Invoke ("MovingBackCheck", backMovingDuration);
		}
	}

	/** moves back to the last recorded point in line or directly to the player if at a sqrDistance <= attackDistanceSqr
	 * 
	 * @param amount	The amount to move back in the given time, if the move is split accross multiple points the time remaining will be used for the point
	 * 
	 *  @return 		The amount to move back for the next remaining point if any, otherwise zero
	 */
	private float MoveBackToTarget (float amount)
	{
		// used for handling multiple MVs and moving back further and further until a point is hit
		// if we beed a new point to go to get it from the current line
		if(remainingDistanceToNextPoint == 0)
		{
			currentTarget = currentLine.RemovePoint ();

			// Vector3.zero means the current line is empty.
			if(currentTarget != Vector3.zero)
			{
				travelledDistance = travelledDistances[travelledDistances.Count - 1];
				travelledDistances.RemoveAt(travelledDistances.Count - 1);
			}
		}

		// if the returned point is zero then destroy the vectrosity line itself and move to the next parent
		if(currentTarget == Vector3.zero)
		{
			// When the last line runs out, the worm is fully retracted, so Reset hides it and
			// clears all lines.
			if(lines.Count > 1)
			{
				ExchangeLine ();
				// the next point is taken from the new line with the same amount
				return amount;
			}
			else
			{
				Reset ();
				return 0;
			}	
		}

		// moving back to the calculated point above
		Vector3 direction = currentTarget - transform.position;
		float amountLeft = 0;
		
		// A target more than 20 steps away, such as right after a line change, is snapped to
		// directly instead of being crossed gradually.
		if(direction.magnitude <= amount || direction.magnitude > amount * 20)
		{
			// completes the movment to the point if any
			transform.position = currentTarget;
			remainingDistanceToNextPoint = 0;
			amountLeft = Mathf.Max(0, amount - direction.magnitude);
		}
		else
		{
			// send back over duration amount given
			transform.forward = -direction.normalized;
			transform.position += (direction.normalized * amount);
			
			// retains the remaining distance to point
			remainingDistanceToNextPoint = (currentTarget - transform.position).magnitude;
		}

		// return the movement left over for the next point
		return amountLeft;
	}

	/** changes the line and removes the already retracted part (used for transition between tiles) 
	 */
	private void ExchangeLine()
	{
		currentLine.Destroy ();
		lines.RemoveAt (lines.Count - 1);
		currentLine = lines [lines.Count - 1];
		transform.parent = currentLine.GetParentTileTransform ();
	}

	/** checks if the player is within the passed(given) sqrDistance
	 * 
	 * @param 	sqrDistance		The square distance for the worm and the player
	 * @return	boolean value indicating near or not
	 */
	private bool IsPlayerNear(float sqrDistance)
	{
		// Both positions share the base Z, so this is effectively a distance in the XY plane.
		if ((GetFlatTarget() - transform.position).sqrMagnitude <= sqrDistance) 
		{
			return true;
		}
		return false;
	}
	
	/** updates the current turn rate and the move speed
	 * 
	 *  @param	targetMoveSpeed		The speed that the object should move at in WU/sec
	 */
	private void UpdateCurrentSpeeds (float targetMoveSpeed)
	{
		currentSpeed = targetMoveSpeed;
		currentRotationSpeed = rotationSpeed;
	}
	
	/** gets the flat position of the target, 
	 * 	used when the worm should only move up and down on a flat plane (two dimensional)
	 * 
	 * 	@returns	Vector3, the position of the target converted to flat position, forward will be the worm forward
	 */
	private Vector3 GetFlatTarget()
	{
		// The player is projected onto basePoint's Z plane, so all chasing happens in that plane.
		return target.GetWorldPosition().CopyChangeZ(basePoint.position.z);
	}
	
	/** Checks to see if the worm is now in a different tile 
	 * 	@return		Boolean indicating in a different tile or not
	 */
	private bool IsInDifferentTile()
	{
		HubTile closestTile = tileSystem.GetTileClosesToPosition (transform.position);
		if(closestTile == parentTile)
		{
			return false;
		}
		else
		{
			// The parent tile is updated as a side effect, so a second call in the same step
			// returns false.
			parentTile = closestTile;
			return true;
		}
	}
}
