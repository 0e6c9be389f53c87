/*
 * Makes the floating panda react to taps. A tap counts only in FloatIdle while the panda is
 * looking at the mouse; it stops looking, and 0.2 seconds later the tap animation and excited
 * voice play. ClickAniFinished resumes looking through two chained delays, 0.1 then 0.2 seconds.
 */
using UnityEngine;

public class pandaModel : MonoBehaviour {

	[SerializeField]
	private PandaInStation panda;
	private UnityInputDetectorBehaviour input;

	void Start () {
		input = GetComponent<UnityInputDetectorBehaviour>();
		input.OnTouch += HandleOnTouch;
	}

	void HandleOnTouch (UnityInputDetectorTouch touch)
	{
		if (GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("FloatIdle") && GetComponent<LookController>().isLooking) {
			GetComponent<LookController>().StopLooking();
			Invoke("PlayPandaAnimation",0.2f);
		}
	}

	void PlayPandaAnimation(){
		GetComponent<Animator>().Play("FloatIdleTap");
		EvsaTecHelper.PlayOneShot("event:/VO/globalVO/zenletix/drpExcited");
	}

    void OnDestroy()
    {
        input.OnTouch -= HandleOnTouch;
    }

	void ClickAniFinished(){
		Invoke("StartToLookAt",0.1f);
	}

	void StartToLookAt(){
		Invoke("TurnOnLookControllerOn",0.2f);
	}

	void TurnOnLookControllerOn(){
		GetComponent<LookController>().StartLookAtMouse();
	}

	void FlyOutOfRocket(){
		panda.animation.Play("PandaFliesInRocket");
	}
}
