using UnityEngine;
using System.Collections.Generic;

public class ToolUIManager : MonoBehaviour 
{
	static List<ToolUI> toolUIList = new List<ToolUI>();
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}


	public static void AddToList (ToolUI toolUI)
	{
		toolUIList.Add (toolUI);
	}

	public static void ShowUI (Tool currentToolInBox)
	{
	}
}
