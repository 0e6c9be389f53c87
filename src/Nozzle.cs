/*
 * Controls a drag-and-drop fuel nozzle that moves between its pump and the ship's gas hole.
 * Lifting it off the pump enlarges it, plays the select sound and switches the pump on. Releasing
 * it over an unlocked gas hole, while the gas is not full, locks it there under the spaceship and
 * tells the pump. Releasing it over its own pump's switch puts it back, shrinks it, and turns the
 * pump and liquid off. Dragging a locked nozzle away stops the gas effects and unlocks it 1.4
 * seconds later. Where it lands is judged by 3D raycasts from the mouse position at release.
 */
using UnityEngine;
using System.Collections.Generic;

public class Nozzle : MonoBehaviour {

	public int colorType;	// 1.red 2.green 3.blue
	private Drag drag;
	private bool isLocked = false;
	private GasHole gasHole;
	/// <summary>
	/// Local resting position captured at Start; it is restored whenever the nozzle is dropped back
	/// on the pump.
	/// </summary>
	private Vector3 onPumpPosition;
	public Pump pump;
	private bool isOnPump = true;
	[SerializeField]
	private GameObject nozzle;
	/// <summary>
	/// Blocks a second unlock from being scheduled while one is still pending.
	/// </summary>
	private bool isInvokeOver =true;
	[SerializeField]
	private LightManager light;
	[SerializeField]
	private List<GameObject> fireIconBloomPlanes;
	[SerializeField]
	private GameObject fireIconBloomPlaneToTurnON;
	private EvsaTecEvent gasPouringOutOfNozzleLoop;


	void Start () {
		UnityInputDetectorBehaviour.considerOnlyColliderWithScriptAttached = true;

		onPumpPosition = transform.localPosition;
		drag = GetComponent<Drag>();
		drag.OnDragStart += OnDragStart;
		drag.OnDragEnd += OnDragEnd;
		// The spaceship singleton must already provide its gas hole by the time Start runs.
		gasHole = Spaceship.spaceship.GetGasHole();
		gasPouringOutOfNozzleLoop = EvsaTecHelper.GetEvent("event:/SFX/gasStation/gasPouringOutOfNozzleLoop");
	}

    void OnDestroy()
    {
        drag.OnDragStart -= OnDragStart;
        drag.OnDragEnd -= OnDragEnd;
       
        gasPouringOutOfNozzleLoop.StopAndReleaseEvent(FMOD.Studio.STOP_MODE.IMMEDIATE);
    }

	/// <summary>
	/// Sends colorType to the flame light, then switches every bloom plane off before turning this
	/// nozzle's plane on, so only one stays lit.
	/// </summary>
	private void ChangeFlameLightColor(){
                light.ChangeTargetColor(colorType);
                foreach (GameObject go in fireIconBloomPlanes) {
                        go.SetActive(false);
                }
                fireIconBloomPlaneToTurnON.SetActive(true);
	}

	public void OnDragStart(Drag drag)
	{
		// SpaceshipInGasStation calls this with null when the ship leaves, which skips the flame
		// colour change.
		if(drag != null){
			Invoke("ChangeFlameLightColor",0.2f);
	    }

		if (isOnPump) {  // pupmp off,will turn on
			EvsaTecHelper.PlayOneShot("event:/SFX/gasStation/gasSelectPump", "PumpNumber", colorType);
            ScaleNozzle(true);
			isOnPump = false;
			// TurnOnPump is only called while the pump is off, so an already running pump does not
			// fire its switch event again.
			if (!pump.GetIsPumpOn()) {
				pump.GetComponentInChildren<PumpSwitch>().TurnOnPump();
			}
		}else{//pump is on, will switch state
		  	// The nozzle rides on the tube while in transit, whichever end it came from.
		  	transform.parent = pump.GetComponentInChildren<TubeExtenceManager>().GetComponent<Transform>();	// will transition between pump and gasHole
		  	if (isLocked && isInvokeOver) {
				ChangeTextureColor.instance.StopDropPS();
				ChangeTextureColor.instance.StopGas();
				isInvokeOver = false;
				// The lock on the nozzle and the gas hole stays in place for 1.4 seconds after the
				// effects stop.
				Invoke("UnlockNazzle",1.4f);
			}
		}
	}

	/// <summary>
	/// Clears the lock on both the nozzle and the hole. The pump then raises PumpOn if it is still
	/// switched on, so liquid flows from the free nozzle again.
	/// </summary>
	private void UnlockNazzle(){

		isLocked = false;
		gasHole.SetIsLocked(false,colorType);
		pump.IsNozzleInTheHole(false);
		isInvokeOver = true;
	}

//	 dragEnd
	private void OnDragEnd(Drag drag)
	{
		// Locking needs a free hole, a tank that is not full and a release point over the gas
		// hole.
		if (!gasHole.GetIsLocked() && !ChangeTextureColor.instance.isGasFull && IsOnTheGasHole()) {	// nozzle is on the gasHole and is on empty state

			LockTheNozzle();
			gasPouringOutOfNozzleLoop.Stop(FMOD.Studio.STOP_MODE.IMMEDIATE);
		}

		// Checked after the gas-hole test, using the same mouse position.
		if (IsOnPump()) {	// nozzle is on the pump
			transform.localPosition = onPumpPosition;
			ScaleNozzle(false);
			if (pump.GetIsPumpOn()) {
				pump.GetComponentInChildren<PumpSwitch>().TurnOnPump(false);
			}
			isOnPump = true;
			pump.TurnLiquidOff();
			gasPouringOutOfNozzleLoop.Stop(FMOD.Studio.STOP_MODE.IMMEDIATE);
		}
		// Restores the normal drag speed limit after every release; SetMaxDragSpeed lowers it to
		// 10.
		drag.maxDragVelocity = 100;
	}

	private void LockTheNozzle(){

		isLocked = true;
		MoveToTheGasHole();
		gasHole.SetIsLocked(true,colorType);
	}

	void MoveToTheGasHole(){
		// The gas hole's localPosition is copied into the nozzle's local space under the
		// spaceship.
		transform.parent = Spaceship.spaceship.GetComponent<Transform>();
		transform.localPosition = gasHole.GetComponent<Transform>().localPosition;
		ScaleNozzle(true);
		MoveFinished();
	}

	void MoveFinished(){
		pump.IsNozzleInTheHole(true);
	}

	bool IsOnTheGasHole(){
		Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
		// Every collider along the ray is checked, so other colliders in front of the hole do not
		// hide it.
		RaycastHit[] ht = Physics.RaycastAll (ray, float.MaxValue);
		for (int i = 0; i < ht.Length; i++) {

			if (ht[i].collider.GetComponent<GasHole>() != null) {
				return true;
			}
		}
		return false;
	} 

	bool IsOnPump(){

		Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
		RaycastHit[] hit = Physics.RaycastAll (ray, float.MaxValue);
		for (int i = 0; i < hit.Length; i++) {
			// Only this pump's own switch counts, so dropping on another pump's switch returns
			// false.
			if (hit[i].collider.GetComponent<PumpSwitch>() == pump.GetComponentInChildren<PumpSwitch>()) {
				return true;
			}
		}
		return false;
	}

	void ScaleNozzle(bool isBigger){
		if (isBigger) {
			// 12 is the size off the pump or in the hole; 8.48 is the resting size on the pump.
			nozzle.GetComponent<Transform>().localScale = new Vector3(12,12,12);
		}else{
			nozzle.GetComponent<Transform>().localScale = new Vector3(8.48f,8.48f,8.48f);
		}
	}

	void SetMaxDragSpeed(){
		drag.maxDragVelocity = 10.0f;
	}

	public bool GetIsNozzleLocked(){
		return isLocked;
	}

	public bool GetIsOnPump(){
		return isOnPump;
	}
		
}
