using UnityEngine;

public class TubeExtenceManager : MonoBehaviour 
{

	[SerializeField]
	private UltimateRope rope;
	
	[SerializeField]
	private Transform extendPosition; //물체의 움직임으로 로프가 확장되는 위치
	
	[SerializeField]
	private Transform ropeEnd; //Drag해서 늘릴수있는 Fish의 끝
	
	[SerializeField]
	private Transform nozzle; //소제통위치
	
	Transform ropeStart; //로프시작부분
	
	private float radius; //원의 반경
	private float lastTimeLength;
	
	Drag dragScript;
	
	bool isDragStart;
	
	// Use this for initialization
	void Start () 
	{
		//Finger Signal
		dragScript = GetComponentInChildren<Drag>();
		if( dragScript != null ){
			dragScript.OnDragStart += HandleOnDragStart;
			dragScript.OnDragEnd += HandleOnDragEnd;
		}
		
		// Radius is the start-to-end distance at load and seeds lastTimeLength, so the first frame
		// extends by about zero.
		ropeStart = rope.RopeStart.GetComponent<Transform> ();
		radius = (rope.RopeStart.transform.position - ropeEnd.position).magnitude;
		
		lastTimeLength = radius;
	}
	
	void HandleOnDragEnd (Drag drag)
	{
		isDragStart = false;
	}
	
	void HandleOnDragStart (Drag drag)
	{
		isDragStart = true;
	}
	
	// Update is called once per frame
	void Update () 
	{
		var currentLength = (nozzle.position - ropeEnd.position).magnitude; //길이 계산
		// Extends only by the change in nozzle-to-end distance since last frame, scaled down by
		// 1.1; a negative change shortens the rope.
		rope.ExtendRope(UltimateRope.ERopeExtensionMode.LinearExtensionIncrement , (currentLength - lastTimeLength)/1.1f);
		
		lastTimeLength = currentLength;
	}
}
