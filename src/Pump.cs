/*
 * Ties one pump's switch to its price counter and to the liquid flow. The PumpSwitch event arrives
 * in SwitchState, which starts or stops the NumberManager scroll. Listeners are told through
 * PumpOn and PumpOff when liquid should flow, and the nozzle reports entering or leaving the hole
 * through IsNozzleInTheHole.
 */
using UnityEngine;


public class Pump : MonoBehaviour {

	public delegate void PumpStateEvent ();
	public event PumpStateEvent PumpOn;
	public event PumpStateEvent PumpOff;
	private float NumberIncreaseSpeed = 0.2f;
	private PumpSwitch pumpSwitch;
	private bool isPumpTurnedOn = false;
	private float lastIncreaseTime = 0;
	private TextMesh text;
	private int GasAmount ;
	private NumberManager numberManager;
	private Nozzle nozzle;
	public Color pumpColor; 




	void Start () {
		pumpSwitch = GetComponentInChildren<PumpSwitch>();
		
		pumpSwitch.SwitchState += SwitchState;
		text = GetComponentInChildren<TextMesh>();
		numberManager = GetComponentInChildren<NumberManager>();
		nozzle = GetComponentInChildren<Nozzle>();

	}

    void OnDestroy()
    {
        pumpSwitch.SwitchState -= SwitchState;
    }
		
	/// <summary>
	/// Turning on raises PumpOn only while the nozzle is not locked in the hole. Turning off raises
	/// nothing, so liquid is stopped separately through TurnLiquidOff.
	/// </summary>
	public void SwitchState(bool isOn){
		isPumpTurnedOn = isOn;
		if (isOn) {
			numberManager.startScroll = true;
			if (!nozzle.GetIsNozzleLocked() && PumpOn!=null) {

				PumpOn.Invoke();
			}
		}else{

			numberManager.startScroll = false;
			numberManager.AdjustUnitWhenStop();

		}
	}


	/// <summary>
	/// Has no effect while the pump is off. While it is on, a nozzle entering the hole stops the
	/// liquid and one leaving restarts it.
	/// </summary>
	public void IsNozzleInTheHole(bool flag){

		if (isPumpTurnedOn) {
			if (flag) {
				if(PumpOff!=null){
					PumpOff.Invoke();
				}
			}else{
				if(PumpOn!=null){
					PumpOn.Invoke();
				}
			}			
		}
	}

	public void TurnLiquidOff(){
		if(PumpOff!=null){
			PumpOff.Invoke();
		}
	}

	public bool GetIsPumpOn(){
		return isPumpTurnedOn;
	}

	void Update () {
		
	}
}
