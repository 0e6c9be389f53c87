/*
 * Pops the bubble once: Disappear removes it from the edge spawner, fades the background, plays a
 * detached particle burst and tweens the bubble to zero scale.
 */
using UnityEngine;

public class BlackholeBubble : MonoBehaviour {
	[SerializeField] ParticleSystem particles;
	[SerializeField] Animator backgroundAnimator;
	[SerializeField] BlackholeParticleManager particleManager;
	bool disappeared;

	public void Disappear(){
		if(!disappeared){
			collider2D.enabled = false;

			EdgeObjectSpawner.instance.RemoveFromInstances(particleManager);
			backgroundAnimator.SetTrigger("disappear");
			// Unparented so the burst outlives the shrinking bubble; RemoveParticles destroys it
			// after three seconds.
			particles.transform.parent = null;
			Invoke("RemoveParticles",3);
			particles.Play();
			ScaleDown();
			disappeared = true;
		}
	}

	void ScaleDown(){
		LeanTween.scale(gameObject,Vector3.zero,0.5f);
	}

	void RemoveParticles(){
		Destroy(particles.gameObject);
	}
}
