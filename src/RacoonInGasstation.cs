/*
 * Animates the station raccoon. It starts its look controller at Start and plays a touch reaction
 * only from standIdle. Once the animator has reached standIdle, it tries a random idle move every
 * 5 seconds.
 */
using UnityEngine;

public class RacoonInGasstation : MonoBehaviour {

	private UnityInputDetectorBehaviour input;
	private Animator racoonAnimator;
	private bool isRandomMoveStart = false;
	private float randomMoveStartTime = 0;
	private LookController lookController;


	public void PlaySurpriseAni(){
		racoonAnimator.CrossFade("stepBackSurprised",0.1f);
		Debug.Log("AAAAAAAAAAAAA!");
	}
		
	void Start () {
		lookController = GetComponentInChildren<LookController>();
		input = GetComponent<UnityInputDetectorBehaviour>();
		input.OnTouch += RacoonTouched;
		racoonAnimator = GetComponent<Animator>();
		StartLookingAtMouse();

	}

	void RacoonTouched(UnityInputDetectorTouch touch){
		// Touches during any other state are ignored, so a reaction cannot interrupt another
		// animation.
		if (racoonAnimator.GetCurrentAnimatorStateInfo(0).IsName("standIdle")) {
			racoonAnimator.SetTrigger("Touched");
		}
	}

	void Update () {

		// The 5 second timer only starts on the first frame the animator is in standIdle.
		if (!isRandomMoveStart) {
			if (racoonAnimator.GetCurrentAnimatorStateInfo(0).IsName("standIdle")) {
				isRandomMoveStart = true;
				randomMoveStartTime = Time.time;
			}
		}

		if (isRandomMoveStart && Time.time - randomMoveStartTime > 5) {
			// Two coin flips give FirstRandomMove 25%, SecondRandomMove 25% and nothing 50%. For
			// example, rolls 0.7 then 0.3 pick SecondRandomMove.
			if (Random.Range(0.0f,1.0f)>0.5f) {
				if(Random.Range(0.0f,1.0f)>0.5f){
		           racoonAnimator.SetTrigger("FirstRandomMove");
				}else{
				   racoonAnimator.SetTrigger("SecondRandomMove");
				}
			}

			// The timer restarts after every attempt, including ones that picked nothing.
			randomMoveStartTime = Time.time;
		}
	}

	private void PlayRacoonIdleSound(){
		EvsaTecHelper.PlayOneShot("event:/VO/gasVO/racnoonIdle");
	}

	private void RacoonLandSound(){
		EvsaTecHelper.PlayOneShot("event:/SFX/gasStation/gasRacoonLand");
	}

	private void PlayRacoonExcitedSound(){
		EvsaTecHelper.PlayOneShot("event:/VO/gasVO/racoonExcited");
	}

	void OnDestroy()
    {
        input.OnTouch -= RacoonTouched;
    }

	/// <summary>
	/// Re-arms the standIdle check so the next 5 second wait counts from the return to idle.
	/// </summary>
	void RacoonRandomMoveOver(){
		isRandomMoveStart = false;
	}

	void StartLookingAtMouse(){
		lookController.StartLookAtMouse();
	}

	void StopLookingAtMouse(){
		lookController.StopLooking();
	}
}
