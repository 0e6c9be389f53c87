using UnityEngine;

public class ToolUI : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public void AddToManagerList()
	{
	}
}
