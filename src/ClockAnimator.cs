/*
 * Turns three clock hands from the system clock every frame, playing a chime when the hour changes
 * and a tick when the second changes. analogMode chooses between hands driven by fractional
 * totals, which sweep smoothly, and hands driven by whole clock fields, which step.
 */
using UnityEngine;
using System;

public class ClockAnimator : MonoBehaviour {

	/// <summary>
	/// Degrees per unit: 30 per hour on a 12-hour face, and 6 per minute and per second.
	/// </summary>
	private const float hoursToDegrees = 360f/12;
	private const float minutesToDegrees = 360f/60;
	private const float secondsToDegrees = 360f/60;

	[SerializeField]
	private Transform hours;
	[SerializeField]
	private Transform minutes;
	[SerializeField]
	private Transform seconds;
    [SerializeField]
    private bool analogMode;

    private bool soundIsPlaying;
    private float currentH;
    private float currentS;

    private EvsaTecEvent loop;
    private FMOD.Studio.PLAYBACK_STATE state;


	/// <summary>
	/// Seeds the last hour and second from the current time so that the first Update plays no chime
	/// or tick.
	/// </summary>
	void Start () 
    {
        TimeSpan tsCurrntTime = DateTime.Now.TimeOfDay;
        currentH = tsCurrntTime.Hours;
        currentS = tsCurrntTime.Seconds;
	}
	void Update () 
    {
        if (analogMode)
        {
            // Analog Clock
            TimeSpan tsCurrntTime = DateTime.Now.TimeOfDay;

            if (currentH != tsCurrntTime.Hours)
            {
                EvsaTecHelper.PlayOneShot("event:/SFX/spaceship/spaceshipClockChime");
                currentH = tsCurrntTime.Hours;
            }

            if (currentS != tsCurrntTime.Seconds)
            {
                EvsaTecHelper.PlayOneShot("event:/SFX/spaceship/spaceshipClockSingleTick");
                currentS = tsCurrntTime.Seconds;
            }

            // The Total values include fractions, so the hands sweep smoothly. At 3:30, TotalHours
            // is 3.5, giving -105 degrees, and TotalMinutes is 210, giving -1260 degrees, which is
            // the same pose as -180.
            hours.localRotation = Quaternion.Euler(0f, 0f, (float)tsCurrntTime.TotalHours * -hoursToDegrees);
            minutes.localRotation = Quaternion.Euler(0f, 0f, (float)tsCurrntTime.TotalMinutes * -minutesToDegrees);
            seconds.localRotation = Quaternion.Euler(0f, 0f, (float)tsCurrntTime.TotalSeconds * -secondsToDegrees);
        }
        else
        {
            // Digital Clock
            DateTime tsCurrntTime = DateTime.Now;

            if (currentH != tsCurrntTime.Hour)
            {
                EvsaTecHelper.PlayOneShot("event:/SFX/spaceship/spaceshipClockChime");
                currentH = tsCurrntTime.Hour;
            }

            if (currentS != tsCurrntTime.Second)
            {
                EvsaTecHelper.PlayOneShot("event:/SFX/spaceship/spaceshipClockSingleTick");
                currentS = tsCurrntTime.Second;
            }

            // Whole fields make each hand jump once per unit; at 3:30 the hour hand stays at -90
            // degrees until 4:00.
            hours.localRotation = Quaternion.Euler(0f, 0f, tsCurrntTime.Hour * -hoursToDegrees);
            minutes.localRotation = Quaternion.Euler(0f, 0f, tsCurrntTime.Minute * -minutesToDegrees);
            seconds.localRotation = Quaternion.Euler(0f, 0f, tsCurrntTime.Second * -secondsToDegrees);
        }

	}


    private void OnDestroy()
    {

    }
}
