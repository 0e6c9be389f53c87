using UnityEngine;

/// <summary>
/// The drip of gas from the nozzle, in the colour of the pump's gas.
/// </summary>
public class DroppingPart : MonoBehaviour {
	[SerializeField]
	ParticleSystem drops;

	public void Start(Color color){
		drops.startColor = color;
		drops.Play();
	}

	public void Stop(){
		drops.Stop();
	}
}
