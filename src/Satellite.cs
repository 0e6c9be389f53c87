using UnityEngine;

/// <summary>
/// The pig's satellite dish. Once the rocket has hit it, the player turns it: each quarter turn is
/// one of four channels, with the strongest signal at the middle of the quarter.
/// </summary>
public class Satellite : MonoBehaviour {
	/// <summary>Normal when left alone; Tuning while the player turns it.</summary>
	public enum State { Normal, Tuning }

	public delegate void HitHandler();
	public event HitHandler OnHit;

	const int channelCount = 4;

	static Satellite instance;

	[SerializeField]
	private Transform dish;

	private State state = State.Normal;
	private bool inputEnabled;

	public static Satellite GetInstance() {
		return instance;
	}

	void Awake() {
		instance = this;
	}

	void OnDestroy() {
		if (instance == this) {
			instance = null;
		}
	}

	public void Hit() {
		inputEnabled = true;
		if (OnHit != null) {
			OnHit();
		}
	}

	public bool IsInputEnabled() {
		return inputEnabled;
	}

	public void DisableInput() {
		inputEnabled = false;
		state = State.Normal;
	}

	public void Turn(float degrees) {
		if (inputEnabled) {
			state = State.Tuning;
			dish.Rotate(0, 0, degrees);
		}
	}

	public void StopTurning() {
		state = State.Normal;
	}

	public State GetState() {
		return state;
	}

	/// <summary>0 to 3, by the quarter the dish points into.</summary>
	public int GetChannel() {
		return (int)(dish.localEulerAngles.z / (360f / channelCount)) % channelCount;
	}

	/// <summary>1 at the middle of a channel's quarter, falling to 0 at its edges.</summary>
	public float GetSignalStrength() {
		float positionInChannel = dish.localEulerAngles.z / (360f / channelCount) % 1f;
		return 1f - Mathf.Abs(positionInChannel - 0.5f) * 2f;
	}
}
