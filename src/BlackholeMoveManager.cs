/*
 * Lets the player draw a path for the ship. A touch on the ship starts recording world points
 * while the finger moves, and release switches to following them. While drawing, the ship's and
 * stars' colliders are off, and a point is kept only if a Physics2D linecast from the last point
 * hits nothing. While following, the ship moves to the first point, drops it on arrival and
 * redraws the line until the list is empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class BlackholeMoveManager : MonoBehaviour {
	public float shipSpeed;
	UnityInputDetectorBehaviour2D thisTouchDetector;
	/// <summary>
	/// Path still ahead of the ship, in order; shared by drawing and following, and mirrored in the
	/// LineRenderer.
	/// </summary>
	List<Vector3> linePoints = new List<Vector3>();
	bool detectPoints;
	LineRenderer thisLineRenderer;
	Vector3 lastMousePos;
	bool movingAlongLine;
	Transform myTransform;
	int currentTargetPointIndex;

	MazeStarManager[] mazeStarManagers;

	void Start () {
		thisTouchDetector = GetComponent<UnityInputDetectorBehaviour2D>();
		thisLineRenderer = GetComponent<LineRenderer>();
		myTransform = GetComponent<Transform>();
		mazeStarManagers = FindObjectsOfType<MazeStarManager>();
		RegisterTouchEvents();
	}

	void OnDestroy(){
		DeregisterTouchEvents();
	}
	
	// Update is called once per frame
	void Update () {
		if(movingAlongLine && linePoints.Count > 0){
			myTransform.position = Vector3.MoveTowards(myTransform.position,linePoints[0],shipSpeed * Time.deltaTime);
			// MoveTowards lands exactly on the target once the remaining distance fits in one
			// step, so this equality does become true.
			if(myTransform.position == linePoints[0]){
				linePoints.RemoveAt(0);
				ReloadLineRenderer();
			}
		}else if(movingAlongLine && linePoints.Count == 0){
			ResetMovement();
		}

		if(!detectPoints){
			return;
		}
		// Only the first touch, and only in its Moved phase, adds points.
		if (Input.touches.Length > 0 && Input.touches[0].phase == TouchPhase.Moved){

			Vector3 touch = Camera.main.ScreenToWorldPoint(Input.touches[0].position);
			touch.z = 0;
			if(linePoints.Count > 0){
				// Drops a point whose segment from the previous one would cross a collider, so the
				// drawn path never passes through one.
				if(Physics2D.Linecast(linePoints[linePoints.Count - 1],touch).collider == null){
					OnTouchMoveAnywhere(touch);
					lastMousePos = Input.touches[0].position;
				}
			}else if(linePoints.Count == 0){
				OnTouchMoveAnywhere(touch);
				lastMousePos = Input.touches[0].position;
			}
		}
	}

	public void OnTouchMoveAnywhere(Vector3 touch){	
		if(!detectPoints){
			return;
		}
		linePoints.Add(touch);
		ReloadLineRenderer();
	}

	void ReloadLineRenderer(){
		thisLineRenderer.SetVertexCount(linePoints.Count);
		for (int i = 0; i < linePoints.Count; i++) {
			thisLineRenderer.SetPosition(i, linePoints[i]);

		}
	}

	public void OnTouch(UnityInputDetectorTouch2D touch){
		detectPoints = true;
		GetComponent<Collider2D>().enabled = false;

		// Starting a new drawing discards any path still being followed.
		ResetMovement();

		DisableStarColliders();
	}


	void ResetMovement(){
		movingAlongLine = false;
		linePoints.Clear();
		thisLineRenderer.SetVertexCount(linePoints.Count);
	}

	public void OnTouchReleaseAnywhere(UnityInputDetectorTouch2D touch){
		detectPoints = false;
		GetComponent<Collider2D>().enabled = true;

		EnableStarColliders();

		// A tap without movement leaves no points, so the ship stays where it is.
		if(linePoints.Count > 0){
			movingAlongLine = true;
			currentTargetPointIndex = 0;
		}
	}

	void RegisterTouchEvents(){
		thisTouchDetector.OnTouch += OnTouch;
		UnityInputDetectorBehaviour2D.OnTouchReleaseAnywhere += OnTouchReleaseAnywhere;
	}

	void DeregisterTouchEvents(){
		thisTouchDetector.OnTouch -= OnTouch;
		UnityInputDetectorBehaviour2D.OnTouchReleaseAnywhere -= OnTouchReleaseAnywhere;
	}

	void DisableStarColliders(){
		for (int i = 0; i < mazeStarManagers.Length; i++) {
			mazeStarManagers[i].DisableCollider();
		}
	}

	void EnableStarColliders(){
		for (int i = 0; i < mazeStarManagers.Length; i++) {
			mazeStarManagers[i].EnableCollider();
		}
	}
}
