/*
 * Each frame while following is on, this points a NavMeshAgent at the target object and limits it
 * to one walkable area, picked by the maze manager's random maze number; when following is off,
 * the agent is disabled. Start fills the area-mask table and publishes the instance, so Update
 * depends on Start having run.
 */
using UnityEngine;
using System.Collections.Generic;

public class MazeAvoidWallController : MonoBehaviour {


	public static MazeAvoidWallController instance;
	[SerializeField]
	private GameObject		objToFollow;
	[SerializeField]
	private bool			followObject;
	[SerializeField]
	private NavMeshAgent 	navMeshAgent;
    private List<int> mazesLayers=new List<int>();



	public bool FollowObject
	{
		get{return followObject;}
		set{followObject=value;}
	}

	// Use this for initialization
	void Start () {
		navMeshAgent.updateRotation = false;
		// Each entry is a single-bit area mask, from bit 3 (8) up to bit 14 (16384), which makes
		// twelve entries; the maze number indexes this list, so it must be 0 to 11.
		mazesLayers.Add(8);
		mazesLayers.Add(16);
		mazesLayers.Add(32);
		mazesLayers.Add(64);
		mazesLayers.Add(128);
		mazesLayers.Add(256);
		mazesLayers.Add(512);
		mazesLayers.Add(1024);
		mazesLayers.Add(2048);
		mazesLayers.Add(4096);
		mazesLayers.Add(8192);
		mazesLayers.Add(16384);
		instance = this;
	}


	// Update is called once per frame
	void Update () {

		if(navMeshAgent != null && followObject)
        {
            int i = MazeMinigameManager.instance.RandomeMazeNumber;
            navMeshAgent.walkableMask = mazesLayers[i];
			navMeshAgent.enabled =  true;
			navMeshAgent.updateRotation = false;
			navMeshAgent.destination = objToFollow.transform.position;
		}
		else if(navMeshAgent != null)
		{
			navMeshAgent.enabled = false;
		}
	}

}
