/*
 * Drives the fuel sounds and the gas gauge as a hose is locked or released. SetIsLocked starts, or
 * immediately stops, the two events created in Start. After 0.2 s it passes the stored flag and
 * colour type to the gas UI through StartAddingGas. OnDestroy releases both events.
 */
using UnityEngine;

public class GasHole : MonoBehaviour 
{
	[SerializeField]
	ChangeTextureColor gasUI;
	EvsaTecEvent gasPumpingSounds;
	EvsaTecEvent gasFillOil;
	bool flagGas;
	int colorTypeGas;
	bool isLocked;
	// Use this for initialization
	void Start () 
	{
		gasPumpingSounds = EvsaTecHelper.GetEvent("event:/SFX/gasStation/gasPumpingSounds" , false);
		gasFillOil = EvsaTecHelper.GetEvent("event:/SFX/gasStation/gasFillOil" , false);
	}

	void OnDestroy ()
	{
		gasPumpingSounds.ReleaseEvent();
		gasFillOil.ReleaseEvent();
	}

	public bool GetIsLocked ()
	{
		return isLocked;
	}

	public void SetIsLocked(bool flag , int colorType)
	{
		isLocked = flag;
		if(isLocked)
		{
			EvsaTecHelper.PlayOneShot("event:/SFX/gasStation/gasConnectHose");
			gasPumpingSounds.Start();
			gasFillOil.Start();
		}
		else 
		{
			gasPumpingSounds.Stop(FMOD.Studio.STOP_MODE.IMMEDIATE);
			gasFillOil.Stop(FMOD.Studio.STOP_MODE.IMMEDIATE);
		}

		// The flag and colour type are kept in fields because Invoke cannot pass arguments. A
		// second call within 0.2 s overwrites them before the first invoke reads them.
		flagGas = flag;
		colorTypeGas = colorType;
		Invoke("StartAddingGas" , 0.2f);

	}

	public void StartAddingGas ()
	{
		gasUI.IfStartAddingGas(flagGas,colorTypeGas);
	}

	public void ActiveCollider(bool flag)
	{
	}
}
