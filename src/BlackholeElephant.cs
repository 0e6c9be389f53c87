using UnityEngine;

public class BlackholeElephant : MonoBehaviour {

	[SerializeField] Animation elephantAnimation;

	[SerializeField] [Range(0,100)] float chanceOfBlowingAnimation;
	[SerializeField] float blowingForce;
	bool canBeHit = true;

	void Start(){
		PlayIdle();
	}

	void OnCollisionEnter2D(Collision2D col){
		// canBeHit stops repeated hits from restarting the animation while the ship is still
		// touching.
		if(col.gameObject == HubShipManager.GetInstance().gameObject && canBeHit){
			// Cancels the pending idle cycle so it cannot cut the hit animation short.
			CancelInvoke("PlayIdle");
			elephantAnimation.Play("elebeingHit");

			//Get the length of the animation and schedule it for playing the next animation
			float waitTime = elephantAnimation["elebeingHit"].clip.length;
			Invoke("PlayIdle",waitTime);
			canBeHit = false;
		}
	}

	void OnCollisionExit2D(Collision2D col){
		if(col.gameObject == HubShipManager.GetInstance().gameObject){
			// Hits are allowed again half a second after the ship leaves.
			Invoke("EnableHit",0.5f);
		}
	}

	void EnableHit(){
		canBeHit = true;
	}


	/// <summary>
	/// Picks the next idle animation, then schedules itself again when that clip ends, so the cycle
	/// runs for the object's lifetime.
	/// </summary>
	void PlayIdle(){
		float rand = Random.Range(0f,100f);
		// chanceOfBlowingAnimation is a percentage: 30 means about 30 in 100 cycles blow.
		if(rand < chanceOfBlowingAnimation){
			PlayBlowingAnimation();
		}else{
			PlayFloatingAnimation();
		}
	}

	void PlayBlowingAnimation(){
		elephantAnimation.Play("eleFlyingAround");

		//Get the length of the animation and schedule it for playing the next animation
		float waitTime = elephantAnimation["eleFlyingAround"].clip.length;
		Invoke("PlayIdle",waitTime);
		// The push comes one second into the blowing clip.
		Invoke("AddForce",1);
	}

	void PlayFloatingAnimation(){
		elephantAnimation.Play("eleFloatIdle");

		//Get the length of the animation and schedule it for playing the next animation
		float waitTime = elephantAnimation["eleFloatIdle"].clip.length;
		Invoke("PlayIdle",waitTime);
	}

	void AddForce(){
		rigidbody2D.AddForce(transform.up * blowingForce, ForceMode2D.Impulse);
	}
}
