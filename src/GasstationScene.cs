using UnityEngine;

/// <summary>
/// Gas station scene type. Both hooks have empty bodies.
/// </summary>
public class GasstationScene : IScene 
{
	// Update is called once per frame
	void Update () 
	{

	}

	void OnDestroy()
	{

	}
}
