/*
 * Cycles one dust particle through gleaming, disappearing and appearing states as the object named
 * HubShip enters and leaves its 2D trigger. Each change plays the matching animation and raises an
 * event. Five seconds after the ship leaves, the particle starts to reappear, and it gleams again
 * once the appear clip has played.
 */
using UnityEngine;

public class StarDustParticle : MonoBehaviour {

    private enum State { gleaming, disappearing, appearing }

    [SerializeField]
    private Animation anim;

    private State state;

    public event System.Action OnStarDisappear;
    public event System.Action OnStarAppear;
    public event System.Action OnStarStartedGleaming;

    private void Start() {
        StartGleaming();
    }

    private void OnTriggerEnter2D(Collider2D col) {
        if (col.gameObject.name == "HubShip") {
            // Cancelling pending Appear and StartGleaming keeps the particle gone if the ship
            // re-enters before it has fully returned.
            CancelInvoke("Appear");
            CancelInvoke("StartGleaming");
            Disappear();
        }
    }

    private void OnTriggerExit2D(Collider2D col) {
        if (col.gameObject.name == "HubShip") {
            Invoke("Appear", 5.0f);
        }
    }

    private void Disappear() {
        // A re-entry while already gone raises OnStarDisappear only once.
        if (state != State.disappearing) {
            if (OnStarDisappear != null) {
                OnStarDisappear();
            }
            anim.CrossFade("stardustDisappear");
            state = State.disappearing;
        }
    }

    private void Appear() {
        if (state == State.disappearing) {
            state = State.appearing;
            if(OnStarAppear != null) {
                OnStarAppear();
            }
            anim.CrossFade("stardustAppear");

            // Gleaming starts when the appear clip ends.
            float waitTime = anim["stardustAppear"].clip.length;
            Invoke("StartGleaming", waitTime);
        }
    }

    private void StartGleaming() {
        if (OnStarStartedGleaming != null) {
            OnStarStartedGleaming();
        }

        anim.CrossFade("stardustPulse");
        state = State.gleaming;
    }

    public bool IsAppearing() {
        if (state == State.appearing)
            return true;

        return false;
    }
}
