/*
 * Coordinates the UFO repair scene. Start hooks the ET controller and each BrokenPart, marks 3
 * random parts broken (5 with showAllBrokenPart), flags their tools as needed and initializes the
 * tool box. Each fix report counts down and drives the ET animator. At zero the UFO rotates back
 * and the fly-away particles start. ET events open the window, cue the panda and play the exit,
 * and gift collection closes the window.
 */
using UnityEngine;
using System.Collections.Generic;

public class UFOController : MonoBehaviour {

	[SerializeField]
	Animator etAnimator;
	[SerializeField]
	Animator pandaAnimator;
	[SerializeField]
	private ParticleSystem flyAwayParticle;
	Quaternion startRotation;
	WindowOnUFO window;
	GiftControllInFixUFO gift;
	ETControllInFixUFO etControll;
	/// <summary>
	/// Counts parts still broken. SetETAnimation reads 2, 1 and 0 as the first, second and final
	/// fix reactions.
	/// </summary>
	private int brokenPartsNumber = 3;

	private List<BrokenPart> brokenParts = new List<BrokenPart>();

	[SerializeField]
	private ToolBox toolBox;

	private EvsaTecSoundsGroup etSoundGroup = new EvsaTecSoundsGroup();

	public bool showAllBrokenPart;

	// Use this for initialization
	void Start () {
		BrokenPart[] allParts = GetComponentsInChildren<BrokenPart>();
		etControll = GetComponentInChildren<ETControllInFixUFO>();
		etControll.OnOpenRoof += HandleOnOpenRoof;
		etControll.OnSaidGoodBye += ETSaidGoodBye;
		etControll.OnSayingGoodBye += EtControll_OnSayingGoodBye;
		etControll.OnTakeOutOfGift += HandleOnTakeOutOfGift;

		for(int i = 0 ; i < allParts.Length ; i++)
		{
			brokenParts.Add(allParts[i]);
			allParts[i].StartToFix += UFOController_StartToFix;
			allParts[i].IsBrokenPartFixed += HandleIsBrokenPartFixFinished;
		}

		gift = GetComponentInChildren<GiftControllInFixUFO>();
		((InGameUISpace)InGameUI.inGameUI).MoveRewardsToContainerComplete += GiftCollected;

		if(showAllBrokenPart)
		{
			brokenPartsNumber = 5;
			GenerateBrokenPartsRandomly(5);
		}
		else
		{
			GenerateBrokenPartsRandomly(brokenPartsNumber);
		}
	}

	void HandleIsBrokenPartFixFinished (bool isFixed)
	{
		Debug.Log("brokenPartsNumber:" + brokenPartsNumber);

		// A false report leaves the count unchanged but still reaches SetETAnimation, which can
		// play the sigh.
		if(isFixed)
		{
			brokenPartsNumber--;
		}
		SetETAnimation(isFixed);

		// Reaching zero rotates the UFO back to its start and turns off its collider.
		if(brokenPartsNumber == 0)
		{
			GetComponent<DragRotateUFO>().RotateBackToInitialRotation(isFixed);
			collider.enabled = false;
		}
	}

	void UFOController_StartToFix (bool isFixed)
	{
		GetComponent<DragRotateUFO>().EnableRotate(false);
	}

	void EtControll_OnSayingGoodBye ()
	{
		pandaAnimator.SetTrigger("SayGoodbye");
		// Each of these cue handlers unsubscribes itself, so its cue plays at most once.
		etControll.OnSayingGoodBye -= EtControll_OnSayingGoodBye;
	}

	void HandleOnTakeOutOfGift ()
	{
		pandaAnimator.SetTrigger("LookAtGift");
		etControll.OnTakeOutOfGift -= HandleOnTakeOutOfGift;
	}

	void HandleOnOpenRoof ()
	{
		// The window is found lazily here, and GiftCollected needs it to be set by the time it
		// runs.
		if(window == null)
		{
			window = GetComponentInChildren<WindowOnUFO>();
			window.Open();
		}

		etControll.OnOpenRoof -= HandleOnOpenRoof;
	}

	void ETSaidGoodBye ()
	{
		animation.Play("UFOFliesAway");
		etSoundGroup.PlaySoundEvent ("event:/SFX/ufo/ufoExits");

	}

	void UFOFliesOutOfScreen ()
	{
		SpaceLoader.LoadScene(SceneType.Hub);
	}

	void GiftCollected ()
	{
		window.Close (this);
	}

	void BrokenPartFixed (bool isFixed)
	{
		
	}
	
	void SetETAnimation (bool isFixed)
	{
		if(isFixed)
		{
			// With three broken parts the count is 2 after the first fix, so fixedOnePart plays.
			// With five, the counts 4 and 3 trigger no reaction.
			if(brokenPartsNumber == 2)
			{
				etAnimator.SetTrigger("fixedOnePart");
				etSoundGroup.PlaySoundEvent ("event:/VO/ufoRepairVO/3D_animal_et_react01");
				etControll.StopIdleSound();
			}

			if(brokenPartsNumber ==1)
			{
				if(etAnimator.GetCurrentAnimatorStateInfo(0).IsName("cryIdle"))
				{
					etAnimator.SetTrigger("fixedTwoPart");
					etSoundGroup.PlaySoundEvent ("event:/VO/ufoRepairVO/3D_animal_et_react02");
					etControll.StopIdleSound();
				}
			}

			if(brokenPartsNumber ==0)
			{
				// At zero the ET leaves Sigh first. It then goes straight to the final reaction
				// from middleHappy, or through fixedThreePart otherwise.
				if(etAnimator.GetCurrentAnimatorStateInfo(0).IsName("Sigh"))
				{
					etAnimator.SetTrigger("BackIdle");
				}

					if(etAnimator.GetCurrentAnimatorStateInfo(0).IsName("middleHappy"))
					{
						etAnimator.SetTrigger("directFrom2To3");
					}
					else
					{
						etAnimator.SetTrigger("fixedThreePart");
					}
					etSoundGroup.PlaySoundEvent ("event:/VO/ufoRepairVO/3D_animal_et_react03");

					flyAwayParticle.Play();

					GetComponent<DragRotateUFO>().enabled = false;
					etControll.StopIdleSound();
			}
		}
		else
		{
			// A failed fix plays the sigh only when the ET is in cryIdle.
			if(etAnimator.GetCurrentAnimatorStateInfo(0).IsName("cryIdle"))
			{
				etAnimator.SetTrigger("IdleToSigh");
				etControll.StopIdleSound();
			}
		}
	}

	// Update is called once per frame
	void Update () {

		// Catches the ET back in cryIdle after every part is fixed and pushes it on to the final
		// reaction.
		if(brokenPartsNumber == 0)
		{
			if(etAnimator.GetCurrentAnimatorStateInfo(0).IsName("cryIdle"))
			{
				etAnimator.SetTrigger("BackIdle");
				etAnimator.SetTrigger("fixedThreePart");

			}
		}
	}

	void GenerateBrokenPartsRandomly (int number)
	{
		RandomList<BrokenPart> randomBrokenParts = new RandomList<BrokenPart>(brokenParts);

		for(int i = 0 ; i < number ; i++)
		{
			BrokenPart brokenPart = randomBrokenParts.GetAny();
			brokenPart.SetIsBroken(true);
			brokenPart.fixTool.SetToolNeedToUse();
			randomBrokenParts.RemoveFromRemaining(brokenPart);
		}

		// Tools are flagged before this call because ToolBox.Initialize only collects tools
		// already marked as needed.
		InitializeToolBox();
	}

	void InitializeToolBox ()
	{
		toolBox.Initialize();
	}

	void OnDestroy ()
	{
		for(int i = 0 ; i < brokenParts.Count ; i++)
		{
			brokenParts[i].IsBrokenPartFixed -= HandleIsBrokenPartFixFinished;
		}
		etControll.OnSaidGoodBye -= ETSaidGoodBye;
		((InGameUISpace)InGameUI.inGameUI).MoveRewardsToContainerComplete -= GiftCollected;
	}

	public void PlayETBlackOutAni ()
	{
		etAnimator.SetBool("BlackOut" , true);
		etControll.StopIdleSound();
	}

	public void StopETBlackOutAni ()
	{
		etAnimator.SetBool("BlackOut" , false);
		etControll.StopDizzySound();
	}

	public bool GetIsPlayingETBlackOut()
	{
		// Checks the animator state, so this stays false until UFOshake is actually playing,
		// whatever the BlackOut flag says.
		return etAnimator.GetCurrentAnimatorStateInfo(0).IsName("UFOshake");
	}
}
