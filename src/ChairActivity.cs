/*
 * Seats an animal on one of several chairs when a sit trigger fires, and frees the chair when the
 * animal is dragged away. StartActivity picks the chair by the trigger's targetID and plays the
 * sit voice line for the animal's type. If the chair is free, it plays the chair animation, puts
 * the animal in an on-chair state, parents it to the chair and subscribes to its drag start.
 * OnAnimalDragStart then finds the chair holding that animal, stops its voice line, reparents it
 * and releases the chair.
 */
using UnityEngine;

public class ChairActivity : Activity
{
	AnimalOnChairState OnChairState;
	[SerializeField]
	private Chair[] chairs;
	[SerializeField]
	private int chairID;
	[SerializeField]
	private Animal animal;
	[SerializeField]
	private Transform attachBackPoint;
	
	private Animator animatorChair;
	private Animal animalVO;
	private EvsaTecSoundsGroup pandaSoundGroup = new EvsaTecSoundsGroup();
	private EvsaTecSoundsGroup dogSoundGroup = new EvsaTecSoundsGroup();
	private EvsaTecSoundsGroup monkaySoundGroup = new EvsaTecSoundsGroup();

	void Awake()
	{
		type = ActivityEnum.Sit;
	}
	
	public override void Init()
	{
        base.Init();
	}

	public override bool StartActivity (Animal animal, ActivityTriggerData triggerData)
	{
		animalVO = animal;
		// The voice line plays before the occupancy check, so it is heard even when the chair is
		// taken.
		PlayVOanimals();
		// The serialized chairID is overwritten on every start; the trigger's targetID indexes the
		// chairs array.
		chairID = triggerData.targetID;
		if(!chairs[chairID].InUse)
		{
			chairs[chairID].GetAnimator.Play("InitialSitDown");
			animal.StateMachine.StartState(new AnimalOnChairState(chairs[chairID].transform.position,chairs[chairID].transform.rotation.eulerAngles));		
			// Marking the chair in use sends a second animal triggering the same chair into the
			// else branch.
			chairs[chairID].SetUnderUsing(true);
			chairs[chairID].AnimalOnChair = animal;
			// Removed again in OnAnimalDragStart when the chair is freed, so each seating adds
			// exactly one subscription.
			animal.AddDragBeginEvent(OnAnimalDragStart);
			animal.transform.parent = chairs[chairID].AttachPoint;
		  
			
			return true;
		}
		else
		{
			// The animal is made non-kinematic so physics acts on it again, and false tells the
			// caller nothing started.
			animal.SetIsKinematic(false);
		    Debug.Log("occupied! cant start activity");
			return false;
		}
	}
	private void OnAnimalDragStart(Drag drag)
	{
			animal = drag.gameObject.GetComponent<Animal>();
			animal.transform.parent = attachBackPoint;
			// If no chair holds this animal, it is still reparented, but no chair is freed and the
			// handler stays subscribed.
			for(int i =0; i< chairs.Length; i ++)
			{
				if(chairs[i].AnimalOnChair == animal)
				{
					// animalVO is set before StopVOanimals so the dragged animal's type picks
					// which sound group stops.
					animalVO = animal;
					StopVOanimals();
					animal.transform.parent = attachBackPoint;
					chairs[i].SetUnderUsing(false);
					animal.RemoveDragBeginEvent(OnAnimalDragStart);
					break;
				}
			}
	}
	
	void OnExit()
	{
		StopVOanimals();
	}

	public override bool StartActivity (InteractiveObject interactiveObject, ActivityTriggerData triggerData)
	{
		return false;
	}
	/// <summary>
	/// Each animal type has its own sound group, so stopping one type's line leaves the others
	/// playing; other types play nothing.
	/// </summary>
	private void PlayVOanimals()
	{
		if(animalVO.AnimalType == AnimalType.Panda)
		{
			pandaSoundGroup.PlaySoundEvent("event:/VO/spaceshipVO/ZenleTix/pandaSit");
		}
		else  if(animalVO.AnimalType == AnimalType.Dog)
		{
			dogSoundGroup.PlaySoundEvent("event:/VO/spaceshipVO/Tao/dogSit");
		}
		else if(animalVO.AnimalType == AnimalType.Monkey)
		{
			monkaySoundGroup.PlaySoundEvent("event:/VO/spaceshipVO/Bip/monkeySit");
		}
	}
	private void StopVOanimals()
	{
		// This stops the group of animalVO: the animal dragged off, or the last to start the
		// activity.
		if(animalVO.AnimalType == AnimalType.Panda)
		{
			pandaSoundGroup.StopCurrentSoundEvent();
		}
		else  if(animalVO.AnimalType == AnimalType.Dog)
		{
			dogSoundGroup.StopCurrentSoundEvent();
		}
		else if(animalVO.AnimalType == AnimalType.Monkey)
		{
			monkaySoundGroup.StopCurrentSoundEvent();
		}
	}

	#region OnDestroy
	/// <summary>
	/// Called when the object is destroyed
	/// </summary>
	void OnDestroy()
	{
		// All three groups are stopped, whichever one is playing.
		pandaSoundGroup.StopCurrentSoundEvent();
		dogSoundGroup.StopCurrentSoundEvent();
		monkaySoundGroup.StopCurrentSoundEvent();
	}
	#endregion
}
