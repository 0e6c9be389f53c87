/*
 * Toggles a pump on and off by touch, but only while its nozzle is off the pump. It shows the
 * on-signal object and raises SwitchState for Pump.
 */
using UnityEngine;

public class PumpSwitch : MonoBehaviour {

	public delegate void SwitchHandler (bool isOn);

	public event SwitchHandler SwitchState;

	private UnityInputDetectorBehaviour input;

	private bool  isOn = false;
	[SerializeField]
	private GameObject onSignal;
	[SerializeField]
	private Nozzle nozzle;

	void Start () {
		input = GetComponent<UnityInputDetectorBehaviour>();
		input.OnTouch += OnTouch;
	}

    void OnDestroy()
    {

    }

	public void OnTouch(UnityInputDetectorTouch touch){
		if (!nozzle.GetIsOnPump()) {
			if(isOn){
				TurnOnPump(false);
			}else{
				TurnOnPump();
			}
		}

	}

	/// <summary>
	/// Called with no argument to switch on and with false to switch off. SwitchState is raised
	/// even when the state does not change.
	/// </summary>
	public void TurnOnPump(bool flag = true){
		isOn = flag;
		onSignal.SetActive(flag);
		if (SwitchState!=null) {
			SwitchState(isOn);
		}
	}
}
