/*
 * Reward whose subtype is its serialized collectable type; if a first-time particle is assigned,
 * it plays 1.5 seconds after Start, then a check runs 4.5 seconds later and reschedules itself
 * every 3.5 seconds.
 */
using UnityEngine;

public class Collectable : Reward {
	public ParticleSystem firstTimeParticle;

	[SerializeField]
	private CollectableType _collectableType;
	public CollectableType collectableType
	{
		get{ return _collectableType; }
		private set{ _collectableType = value; }
	}
	
	public override string GetRewardSubtypeString ()
	{
		return collectableType.ToString();
	}


	void Start()
	{
		if (firstTimeParticle) {
			Invoke ("PlayEffect", 1.5f);		}
	}
	void PlayEffect()
	{		
		firstTimeParticle.Play ();
		Invoke("PlayParticleforNuberOfTimes",4.5f);
	}
	
	private float maxPlayTime;
	void PlayParticleforNuberOfTimes()
	{
		if (firstTimeParticle != null) {
			// The first two checks only count; from the third on (counter at 2 or more), looping
			// is turned off and both systems are stopped, while counting and rescheduling go on.
			if (maxPlayTime >= 2.0) {
				firstTimeParticle.loop = false;
				firstTimeParticle.GetComponentInChildren<ParticleSystem>().loop = false;
				firstTimeParticle.Stop ();
				firstTimeParticle.GetComponentInChildren<ParticleSystem> ().Stop ();
				maxPlayTime++;
				Invoke ("PlayParticleforNuberOfTimes", 3.5f);
			} else {
				maxPlayTime++;
				Invoke ("PlayParticleforNuberOfTimes", 3.5f);
			}
		}
	}
}
