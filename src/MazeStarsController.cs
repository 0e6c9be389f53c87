using UnityEngine;
using System.Collections.Generic;

public class MazeStarsController : MonoBehaviour {

	public 	static 		MazeStarsController instance;
	[SerializeField]
	private 			List<GameObject> 	stars;
	[SerializeField]
	private 			List<string>		starsMaxNumber; 
	private 			List<string>		starsCurList;
	private 			int 				randomNumber;
	// Use this for initialization
	void Start () 
	{
		// Same list object, not a copy, so removals also shrink starsMaxNumber.
		starsCurList = starsMaxNumber;
		foreach(GameObject go in stars)
		{
			go.SetActive(false);
		}
		instance = this;
		// The first star shows at the start; each collected star shows the next.
		EnableRandomStar();
	}
	
	public void EnableRandomStar () 
	{

		if(starsCurList.Count>0)
		{
		// The index comes from starsCurList but is applied to stars; both drop one entry per call,
		// so they must start equally long.
		randomNumber=Random.Range(0,starsCurList.Count); 
		stars[randomNumber].SetActive(true);
		stars[randomNumber].GetComponent<MazeStarManager>().ScaleUpStar();
		stars.RemoveAt(randomNumber);
		starsCurList.RemoveAt(randomNumber);
		}
	}
}
