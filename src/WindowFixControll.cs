using UnityEngine;

/// <summary>
/// Swaps the broken window for the intact one, front and back together.
/// </summary>
public class WindowFixControll : MonoBehaviour 
{
	[SerializeField]
	GameObject niceWindow;
	[SerializeField]
	GameObject niceWindowBack;
	[SerializeField]
	GameObject brokenWindow;
	[SerializeField]
	GameObject brokenWindowBack;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	void FixWindow ()
	{
		brokenWindow.SetActive(false);
		brokenWindowBack.SetActive(false);

		niceWindow.SetActive(true);
		niceWindowBack.SetActive(true);
	}
}
