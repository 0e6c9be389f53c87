/*
 * Ties the alien's animation to its sounds, tear particles and scene events in the repair
 * minigame. Start fetches four looping sound events and subscribes to the child gift. TakeOutGift
 * enlarges the gift, reveals its random reward and starts listening for touches on it. When the
 * gift reports collection, the give-object loop stops and the animator receives "getTheGift". The
 * remaining methods start or stop sounds and forward named moments as events.
 */
using UnityEngine;

public class ETControllInFixUFO : MonoBehaviour
{
	[SerializeField]
	private ParticleSystem leftTear;
	[SerializeField]
	private ParticleSystem rightTear;
	public delegate void ETControllHandler ();
	public event ETControllHandler OnSaidGoodBye;
	public event ETControllHandler OnOpenRoof;
	public event ETControllHandler OnTakeOutOfGift;
	public event ETControllHandler OnSayingGoodBye;
	
	private GiftControllInFixUFO gift;
	private EvsaTecEvent alienIdleEvent;
	private EvsaTecEvent alienDizzyEvent;
	private EvsaTecEvent alienDriveIdleEvent;
	private EvsaTecEvent alienGiveObjIdleEvent;
	private bool isETCrying;
	
	void Start ()
	{
		gift = GetComponentInChildren <GiftControllInFixUFO> ();
		gift.OnCollected += OnGiftCollected;
		alienIdleEvent = EvsaTecHelper.GetEvent ("event:/VO/ufoRepairVO/3D_animal_et_cryIdle01", true);
		alienDizzyEvent = EvsaTecHelper.GetEvent ("event:/VO/ufoRepairVO/3D_animal_et_dizzy", true);
		
		alienDriveIdleEvent = EvsaTecHelper.GetEvent ("event:/VO/ufoRepairVO/3D_animal_et_driveIdle", true);
		
		alienGiveObjIdleEvent = EvsaTecHelper.GetEvent ("event:/VO/ufoRepairVO/3D_animal_et_giveObjectIdle", true);
		
	}
	
	
	void Update ()
	{
	
	}
	
	private void TakeOutGift ()
	{
		alienGiveObjIdleEvent.Start ();
		gift.transform.localScale = new Vector3 (3, 3, 3);
		// The reward must be active before ListenToReward looks it up, because
		// GetComponentInChildren skips inactive objects by default.
		gift.GetComponent <RewardGenerator> ().RandomReward.gameObject.SetActive (true);
		gift.ListenToReward ();
		if (OnTakeOutOfGift != null) {
			OnTakeOutOfGift ();
		}
	}
	
	private void OnGiftCollected ()
	{
		alienGiveObjIdleEvent.StopAndReleaseEvent (FMOD.Studio.STOP_MODE.IMMEDIATE);
		GetComponent <Animator> ().SetTrigger ("getTheGift");
	}
	
	private void SaidGoodBye ()
	{
		if (OnSaidGoodBye != null) {
			OnSaidGoodBye ();
		}
	}
	
	private void PlayByeByeSoundOfET ()
	{
		EvsaTecHelper.PlayOneShot ("event:/VO/ufoRepairVO/3D_animal_et_byebyewave");
		if (OnSayingGoodBye != null) {
			OnSayingGoodBye ();
		}
	}
	
	private void OpenRoof ()
	{
		if (OnOpenRoof != null) {
			OnOpenRoof ();
		}
	}
	
	private void ETHappySound ()
	{
		
	}
	
	private void PlaySighSound ()
	{
		EvsaTecHelper.PlayOneShot ("event:/VO/ufoRepairVO/3D_animal_et_sigh");
	}
	
	private void PlayIdleSound ()
	{
		// The IsPlaying check stops a repeat call from restarting the cry loop and the tears.
		if (!alienIdleEvent.IsPlaying ()) {
			alienIdleEvent.Start ();
			leftTear.Play ();
			rightTear.Play ();
		}
		
	}
	
	public void StopIdleSound ()
	{
		if (alienIdleEvent.IsPlaying ()) {
			alienIdleEvent.Stop (FMOD.Studio.STOP_MODE.IMMEDIATE);
		}
		// The tears stop even when the sound was not playing.
		leftTear.Stop ();
		rightTear.Stop ();
	}
	
	private void PlayDizzySound ()
	{
		if (!alienDizzyEvent.IsPlaying ()) {
			alienDizzyEvent.Start ();
		}
	}
	
	public void StopDizzySound ()
	{
		if (alienDizzyEvent.IsPlaying ()) {
			alienDizzyEvent.Stop (FMOD.Studio.STOP_MODE.IMMEDIATE);
		}
	}
	
	private void PlayDriveIdleSound ()
	{
		alienDriveIdleEvent.Start ();
	}
	
	private void OnDestroy ()
	{
		// Removes the subscription made in Start, so the gift no longer calls back into this
		// destroyed object.
		gift.OnCollected -= OnGiftCollected;
		alienIdleEvent.StopAndReleaseEvent ();
		alienDizzyEvent.StopAndReleaseEvent ();
		alienGiveObjIdleEvent.StopAndReleaseEvent ();
		// Only the drive loop fades out; the others stop at once.
		alienDriveIdleEvent.StopAndReleaseEvent (FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
	}
	
}
