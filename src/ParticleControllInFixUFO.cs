using UnityEngine;

public class ParticleControllInFixUFO : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	/// <summary>
	/// ChangePower accepts a strength value and has no effect.
	/// </summary>
	void ChangePower(float strength)
	{

	}
}
