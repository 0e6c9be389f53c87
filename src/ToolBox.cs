/*
 * Shows one needed tool in the box at a time. Initialize collects tools already marked as needed,
 * subscribes to their drag events and displays the first one not out of the box. When a boxed tool
 * is dragged, it leaves the list and the next tool is shown. A tool that ends a drag not marked
 * out of the box is re-added and shown. After EnableCurrentCollider, idle time replays the pop-in.
 */
using UnityEngine;
using System.Collections.Generic;

public class ToolBox : MonoBehaviour {

	Tool[] toolsArray;
	List<Tool> toolsNeedToUse = new List<Tool>();
	Tool currentToolInBox;
	float timeCounter;
	bool toolGuideStart;
	bool toolGuideFlag;
	// Use this for initialization
	void Start () 
	{
	}

	public void Initialize ()
	{
		toolsArray = GetComponentsInChildren<Tool>();

		for(int i = 0 ; i < toolsArray.Length ; i++)
		{
			if(toolsArray[i].GetToolNeedToUse())
			{
				toolsNeedToUse.Add(toolsArray[i]);

				toolsArray[i].ToolDragStart += ToolDragStart;
				toolsArray[i].ToolDragEnd += ToolDragEnd;
			}
		}

		DisplayTool();
	}

	public void EnableCurrentCollider ()
	{
		if(currentToolInBox != null)
		{
			currentToolInBox.collider.enabled = true;
		}
		toolGuideStart = true;
	}

	void DisplayTool () 
	{
		for(int i = 0 ; i < toolsNeedToUse.Count ; i++)
		{
			if(!toolsNeedToUse[i].GetIsOutOfBox())
			{
				toolsNeedToUse[i].DisplayInBox();
				currentToolInBox = toolsNeedToUse[i];
				return;
			}
		}

		currentToolInBox = null;
	}

	void ToolDragEnd (Tool tool)
	{
		if(!tool.GetIsOutOfBox())
		{
			toolsNeedToUse.Add(tool);
			if(currentToolInBox != null)
			{
				currentToolInBox.HideInBox();
			}
			tool.DisplayInBox();
			currentToolInBox = tool;
			EnableCurrentCollider();
		}
	}

	void ToolDragStart (Tool tool)
	{
		if(!tool.GetIsOutOfBox())
		{
			// The tool is removed before DisplayTool runs, because its out-of-box flag is still
			// false and it would otherwise be picked again.
			toolsNeedToUse.Remove(tool);
			DisplayTool();
			EnableCurrentCollider();
		}
	}

	// Update is called once per frame
	void Update () 
	{
		if(toolGuideStart && currentToolInBox != null)
		{
			// The timer starts on the first frame with no touches and resets whenever a finger is
			// down. Idle from t=3 replays the pop-in at about t=8, then every five seconds after
			// that.
			if(Input.touchCount == 0)
			{
				if(!toolGuideFlag)
				{
					toolGuideFlag = true;
					timeCounter = Time.time;
				}
			}
			else
			{
				toolGuideFlag = false;
			}

			if(toolGuideFlag && Time.time - timeCounter > 5)
			{
				currentToolInBox.DisplayInBox();
				timeCounter = Time.time;
			}
		}

		if(currentToolInBox != null)
		{
			// This is reapplied every frame while a tool is current.
			currentToolInBox.brokenPart.EnableShowUI(true);
		}
	}

	void OnDestroy ()
	{
		for(int i = 0 ; i < toolsArray.Length ; i++)
		{
			if(toolsArray[i].GetToolNeedToUse())
			{
				toolsArray[i].ToolDragStart -= ToolDragStart;
				toolsArray[i].ToolDragEnd -= ToolDragEnd;
			}
		}
	}
}
