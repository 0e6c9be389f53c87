/*
 * Lets the player draw a path by dragging from this object, then moves a logic transform along
 * that path one point at a time. OnTouch clears any old path and starts point collection. While
 * collecting, Update adds the projected pointer position at height 1.5 whenever the input position
 * changes and no collider blocks the segment from the last point. Releasing anywhere stops
 * collection and, if the path has points, starts movement, which removes points from the front as
 * each is reached. The point list is public and is read by other scripts; the drag sound loop runs
 * while points are added.
 */
using UnityEngine;
using System.Collections.Generic;
using FMOD.Studio;

public class MazeMoveManager : MonoBehaviour {

	public float shipSpeed;
	private MazeUnityInputDetectorBehaviour thisTouchDetector;
	[SerializeField]
	private GameObject touchDetectorObj;
	[SerializeField]
    private UnityInputDetectorBehaviour UIBACK;
    [SerializeField]
    private MouseProjection mouseProjection;
	private List<Vector3> linePoints=new List<Vector3>();
	[SerializeField]
	private Transform myTransform;
	[SerializeField]
	private float rangeOfMovingtoPoint;
	[SerializeField]
	private float distFromLogicObjToMoveModel;
	[SerializeField]
	private Transform myModelToMove;
	private bool detectPoints;
	private LineRenderer thisLineRenderer;
	private Vector3 lastMousePos;
    [SerializeField]
    private LayerMask mask;
    private bool canDrawLine=true;
	private bool movingAlongLine;
	private bool stopLogicObject;
	private int  currentTargetPointIndex;
	private MazeStarManager[] 	mazeStarManagers;
	private bool enabelLineDrawing;
	private Vector3 myModelToMoveXY;
	private float dist;
	[SerializeField]
	private ParticleSystem particleEndTheline;
	private Vector3 moveToPos;
	private bool isParticleBool;
	private float JetpackSpeed=2;
	private int lastFingerID;

	public List<Vector3> LinePoints
    {
		get{return linePoints;}
		set{linePoints=value;}
	}


	public bool EnabelLineDrawing
	{
		get{return enabelLineDrawing;}
		set{ enabelLineDrawing = value;}
	}


    /// <summary>
    /// Returns false when a collider lies on the segment from the last path point to the pointer,
    /// so that point would be rejected; with no points yet, there is nothing to test and it returns
    /// true.
    /// </summary>
    bool FireRay()
    {
        if (linePoints.Count > 0)
        {
            Vector3 mouse = mouseProjection.MouseProjection1;
            // All path points are stored at y = 1.5, so the test segment uses the same height.
            mouse.y = 1.5f;
            if (Physics.Linecast(linePoints[linePoints.Count-1], mouse))
            {
                return false;
            }
        }
        return true;

    }
	void Awake()
	{
		thisTouchDetector 	= touchDetectorObj.GetComponent<MazeUnityInputDetectorBehaviour>();
		// This is a static setting, so it applies to every MazeUnityInputDetectorBehaviour, not
		// only this object's detector.
		MazeUnityInputDetectorBehaviour.considerOnlyColliderWithScriptAttached = true;
		thisLineRenderer  = GetComponent<LineRenderer>();
		mazeStarManagers = FindObjectsOfType<MazeStarManager>();
		// Subscribed here and unsubscribed in OnDestroy; the release event is static, so it would
		// keep this object alive if it were not removed.
		RegisterTouchEvents();

	}

	private EvsaTecEvent loop;
	///////////////////////////////////////sound jetback
	private EvsaTecEvent loopJetPack;
	FMOD.Studio.PLAYBACK_STATE state;
	FMOD.Studio.PLAYBACK_STATE stateJetPack;
	void Start () 
	{
		loop = EvsaTecHelper.GetEvent("event:/SFX/maze/mazeDrawDrag", false);
	}


	void OnDestroy ()
	{
		DeregisterTouchEvents();
		loop.StopAndReleaseEvent(STOP_MODE.IMMEDIATE);
	}

	void Update()
	{
		float modelDist = Vector3.Distance(myTransform.position,myModelToMove.transform.position);

		// The logic transform pauses while it is farther than distFromLogicObjToMoveModel from the
		// visible model. For example, with a limit of 2 and a gap of 2.5, it does not advance this
		// frame and no point is removed.
		if(distFromLogicObjToMoveModel < modelDist)
		{
			stopLogicObject=true;

		}
		else
		{
			stopLogicObject=false;
		}


		if(movingAlongLine && linePoints.Count>0)
		{
			if(!stopLogicObject)
			{
				myTransform.position = Vector3.MoveTowards(myTransform.position,linePoints[0],shipSpeed*Time.deltaTime);
				// The reach test ignores height because the target is taken at the transform's own
				// y; a point counts as reached within 1 unit horizontally.
				moveToPos =new Vector3(LinePoints[0].x,myTransform.position.y,LinePoints[0].z) ;
				dist = Vector3.Distance(myTransform.position,moveToPos);
			}

			if(!stopLogicObject && (myTransform.position==linePoints[0] || dist<=1))
			{
				// Removing index 0 moves the next point to the front, and the renderer is rebuilt
				// so the line shrinks behind the mover.
				linePoints.RemoveAt(0);
				ReloadLineRenderer();
			}

		}
		else if(movingAlongLine && linePoints.Count==0)
		{
			// An empty path while moving means the route is done; ResetMovement clears
			// movingAlongLine, so the particle plays once rather than every frame.
			particleEndTheline.Play();
			ResetMovement();
		}
		else if(!movingAlongLine)
		{

		}




		// Point collection happens only between OnTouch and the release.
		if(!detectPoints)
			return;

        canDrawLine = FireRay();
        Vector3 mouse = mouseProjection.MouseProjection1;
        mouse.y = 1.5f;

        // A point is added only when the raw input position has changed since the last added
        // point. When the segment is blocked, lastMousePos is not updated, so the check repeats
        // every frame until the pointer reaches a clear spot.
        if ((GetInputPosition() != lastMousePos) )
	    {
            
            if (linePoints.Count > 0)
            {

                Debug.DrawLine(linePoints[linePoints.Count-1], mouse, Color.red);
                RaycastHit2D checkHit = Physics2D.Linecast(linePoints[linePoints.Count - 1], mouse);
                if (canDrawLine)
                {
                    isParticleBool = true;
                    OnTouchMoveAnywhere(mouse);
                    lastMousePos = GetInputPosition();
                }
            }
           else if(linePoints.Count ==0)
            {
                OnTouchMoveAnywhere(mouse);
                lastMousePos = GetInputPosition();
            }



		}
	}

	/// <summary>
	/// In the editor this returns the mouse position. On a device it returns the position of the
	/// touch whose fingerId equals lastFingerID, or zero when that finger is not down.
	/// </summary>
	private Vector3 GetInputPosition() 
	{
		
		if (Application.isEditor) 
		{
			return Input.mousePosition;
		}
		foreach (Touch t in Input.touches)
		{
			if (t.fingerId == lastFingerID)
			return t.position;
		}
		return Vector3.zero;
	}
	
	public void OnTouchMoveAnywhere(Vector3 touch)
	{ 
		if(!detectPoints)
			return;

		// Restarts the drag sound only if it has stopped, so adding points every frame does not
		// retrigger it.
		UpdateStateOfSound();
		linePoints.Add(touch);
		ReloadLineRenderer();
	}
	private void UpdateStateOfSound()
	{
		loop.GetPlaybackState(out state);
		if(state == FMOD.Studio.PLAYBACK_STATE.STOPPED)
		{
			loop.Start();
		}
	}
	private void ReloadLineRenderer()
	{
		// The vertex count is set first so the renderer has exactly one vertex per path point
		// before any position is written.
		thisLineRenderer.SetVertexCount(linePoints.Count);
		for(int i=0;i<linePoints.Count;i++)
		{
			thisLineRenderer.SetPosition(i,linePoints[i]);
		}
	}

	/// <summary>
	/// A new drag disables the back-button input and this object's collider, stops the followers'
	/// path following, clears the old path and turns off the star colliders while drawing.
	/// </summary>
	public void OnTouch(MazeUnityInputDetectorTouch touch)
	{
		UIBACK.enabled = false;
		detectPoints = true;
		GetComponent<Collider>().enabled = false;
		stopLogicObject=false;
		MazeAvoidWallController.instance.FollowObject = false;
		ResetMovement();
		DisableStarColliders();
	}

	public void ResetMovement()
	{
		movingAlongLine = false;
		linePoints.Clear();
		thisLineRenderer.SetVertexCount(linePoints.Count);
	}

	/// <summary>
	/// Release is a static event, so it fires even when the touch ends away from this object. The
	/// sound stop, the follow resume and the collider re-enable happen only when line drawing is
	/// enabled, but the star colliders are re-enabled in every case.
	/// </summary>
	public void OnTouchReleaseAnywhere(MazeUnityInputDetectorTouch touch)
	{
		UIBACK.enabled = true;
		detectPoints = false;
		if(enabelLineDrawing)
		{
            
            loop.Stop(STOP_MODE.IMMEDIATE);
            
            MazeAvoidWallController.instance.FollowObject = true;
			GetComponent<Collider>().enabled = true;
		}
		EnableStarColliders();

		if(linePoints.Count>0)
		{
			movingAlongLine = true;
			currentTargetPointIndex = 0;
		}
	}

	private void RegisterTouchEvents()
	{
		thisTouchDetector.OnTouch += OnTouch;
        MazeUnityInputDetectorBehaviour.OnTouchReleaseAnywhere += OnTouchReleaseAnywhere;
	}

	private void DeregisterTouchEvents()
	{
		thisTouchDetector.OnTouch -= OnTouch;
        MazeUnityInputDetectorBehaviour.OnTouchReleaseAnywhere -= OnTouchReleaseAnywhere;
	}

	private void DisableStarColliders()
	{
		for(int i=0;i<mazeStarManagers.Length;i++)
		{
			mazeStarManagers[i].DisableCollider();
		}

	}

	private void EnableStarColliders()
	{
		for(int i=0;i<mazeStarManagers.Length;i++)
		{
			mazeStarManagers[i].EnableCollider();
		}
		

	}





}
