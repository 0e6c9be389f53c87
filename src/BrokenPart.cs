/*
 * One repairable part of the UFO. While it is broken and on the front side, it casts a ray from
 * the camera through itself. If a dragged Tool lies on that ray, the matching fixTool counts as a
 * repair and any other tool plays its animation as a miss. If hints are enabled and no repair
 * comes within ten seconds, it scales up a hint. A static flag allows only one part's hint at a
 * time. SetIsBroken must run first, because it sets the broken state and finds the child
 * FixControll that Fix later unsubscribes from.
 */
using UnityEngine;

public class BrokenPart : MonoBehaviour
{
	[SerializeField]
	private Transform UFOCenter;
	[SerializeField]
	private GameObject brokenParts;
	[SerializeField]
	private GameObject repairedParts;
	[SerializeField]
	private Transform hintUI;
	public Tool fixTool;
	public Transform uiTran;
	public string soundPath;

	private bool isBroken;
	private bool startDetect;
	private bool startCountingTime;
	private float startTime;
	private FixControll fixControll;
	private bool enableShowUI;

	private bool isUIShowed;
	private bool startCountUITime;
	private float startCountTime;

	/// <summary>
	/// Shared by every BrokenPart instance, so a part will not show its hint while another part's
	/// hint is up.
	/// </summary>
	private static bool isAnyUIShowed;
	
	private LeanTweenParams para = new LeanTweenParams ();
	
	void DoRayCast ()
	{
		Ray toolRay = Camera.main.ScreenPointToRay (Camera.main.WorldToScreenPoint (GetComponent <Transform> ().position));
		// Every hit is checked, so a tool still counts when another collider lies in front of it.
		RaycastHit[] rayCastHits = Physics.RaycastAll (toolRay, float.MaxValue);
		Debug.DrawLine (Camera.main.GetComponent <Transform> ().position, GetComponent <Transform> ().position);
		for (int i = 0; i < rayCastHits.Length; i++) {
			Tool tool = rayCastHits [i].collider.GetComponent <Tool> ();
			if (tool != null)
			if (tool.GetIsDragging ()) {
				// The first frame a dragged tool is found only starts the timer. The verdict comes
				// on a later FixedUpdate, once more than 0.01 s has passed.
				if (!startCountingTime) {
					startCountingTime = true;
					startTime = Time.time;
				} else {
					if (Time.time - startTime > 0.01f) {
						if (rayCastHits [i].collider == fixTool.collider) {
							Fix (true);
						} else {
							tool.GetComponentInChildren <Animation> ().Play ();
							Fix (false);
						}
						startCountingTime = false;
						startTime = Time.time;
					}
				}
				// Only the first dragged tool on the ray is handled. Reaching the end of the loop
				// means none was found, so the timer resets.
				return;
			}
		}
		startCountingTime = false;
	}
	
	void Start ()
	{
		uiTran = GetComponent <Transform> ();
		para.easeType = LeanTweenType.easeOutExpo;
	}
	
	public event BrokenPartHandler IsBrokenPartFixed;
	
	public delegate void BrokenPartHandler (bool isFixed);
	
	public event BrokenPartHandler StartToFix;
	
	void HandlefixFinishedEvent ()
	{

	}

	void HandleToolDragStart (Tool tool)
	{

	}

	void Update ()
	{

	}
	
	void FixedUpdate ()
	{
		if (isBroken) {
			if (GetIsOnFront ()) {
				DoRayCast ();
				if (!isUIShowed && enableShowUI && !isAnyUIShowed) {
					if (!startCountUITime) {
						startCountUITime = true;
						startCountTime = Time.time;
					} else {
						// The hint appears after ten seconds of the part being broken and on the
						// front with hints allowed. Moving the part to the back hides the hint and
						// restarts this count.
						if (Time.time - startCountTime > 10.0f) {
							ShowHintUI ();
						}
					}
				}
				if (enableShowUI && isUIShowed) {
					UpdateUIPos ();
				}
			} else {
				if (isUIShowed) {
					HideUI ();
					startCountUITime = false;
				}
			}
		}
	}
	
	
	
	public void ShowHintUI ()
	{
		if (isBroken) {

			LeanTween.cancel (hintUI.gameObject);
			hintUI.localScale = Vector3.zero;
			ScaleUpTool ();
			isUIShowed = true;
			isAnyUIShowed = true;
		}
	}
	
	public void HideUI ()
	{
		LeanTween.cancel (hintUI.gameObject);
		// Only the part that shows the hint frees the shared flag.
		if (isUIShowed) {
			isAnyUIShowed = false;
		}
		ScaleDownTool ();
		startCountUITime = false;
	}
	
	public void EnableShowUI (bool flag)
	{
		enableShowUI = flag;
	}
	
	private void UpdateUIPos ()
	{
		Vector3 pos = Camera.main.WorldToScreenPoint (uiTran.position);
		// Chooses a depth that puts the hint at world z -8.5 when the camera faces along +z. For
		// example, a camera at z -10 gives a depth of 1.5.
		pos.z = -8.5f - Camera.main.transform.position.z;
		hintUI.position = Camera.main.ScreenToWorldPoint (pos);
	}
	
	private void ScaleUpTool ()
	{
		LeanTween.scale (hintUI.gameObject, Vector3.one, 0.3f);
	}
	
	private void ScaleDownTool ()
	{
		LeanTween.scale (hintUI.gameObject, Vector3.zero, 0.3f);
		isUIShowed = false;
	}
	
	public bool GetIsOnFront ()
	{
		// A smaller z than the UFO centre counts as the front side.
		if (GetComponent <Transform> ().position.z < UFOCenter.position.z) {
			return true;
		}
		return false;
	}
	
	public void Fix (bool rightTool)
	{
		// A wrong tool passes false and changes nothing here.
		if (isBroken && rightTool) {
			fixTool.gameObject.SetActive (false);
			if (IsBrokenPartFixed != null) {
				IsBrokenPartFixed (true);
			}
			fixControll.fixFinishedEvent -= HandlefixFinishedEvent;
			brokenParts.GetComponentInChildren <Animator> ().SetTrigger ("Fix");
			if (soundPath != null) {
				EvsaTecHelper.PlayOneShot (soundPath);
			}
			if (brokenParts.GetComponentInChildren <ParticleSystem> () != null) {
				brokenParts.GetComponentInChildren <ParticleSystem> ().Stop ();
			}
			isBroken = false;
			HideUI ();
		}
	}
	
	public void SetIsBroken (bool flag)
	{
		brokenParts.SetActive (flag);
		repairedParts.SetActive (!flag);
		isBroken = flag;
		if (flag == true && brokenParts.name == "BrokenLeg") {
			EvsaTecHelper.PlayOneShot ("event:/SFX/ufo/ufoedm");
		}
		if (flag) {
			fixControll = GetComponentInChildren <FixControll> ();
			fixControll.fixFinishedEvent += HandlefixFinishedEvent;
		}
	}
}
