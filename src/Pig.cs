/*
 * Maps the satellite's tuned channel to a mood on three Animators and times how long the good
 * channel is watched. Start subscribes to the satellite's OnHit, which switches to Tuning and
 * clears every mood bool. Update does work only in Tuning, when it polls the channel each frame. A
 * channel change clears all bools and sets the matching one. Channel 0 builds up watching time,
 * and once that reaches secondsGoodwatchBeforeEnd the state becomes End, satellite input is
 * disabled and OnWatchedGoodChannel is raised.
 */
using System;
using UnityEngine;

/// <summary>
/// Represents the internal state of the pig. Handles the input received from the satellite.
/// </summary>
public class Pig : MonoBehaviour 
{    
	#region Time And State

	/// <summary>
	/// Start holds until the satellite is hit; End stops all per-frame work because Update handles
	/// only Tuning.
	/// </summary>
	private enum State 
	{
		Start,
		Tuning,
		End
	}
    
    private State state;
    
	#endregion
	
	#region References

	[SerializeField]
	private Animator pigAnimator;
	
	[SerializeField]
	private Animator sofaAnimator;
	
	[SerializeField]
	private Animator TVAnimator;

	private Satellite satellite;

	#endregion

	#region Logic
	
     [Tooltip("Minimum required signal strength before reacting to the TV")]
     public float minSignalStrengthToReact = 0.7f;
	
	/// <summary>
	/// Starts at 0, so a first reading of 0 counts as no change and sets no bool.
	/// </summary>
	private int channel = 0;

	/// <summary>
	/// Last frame's channel, compared so the animators are touched only when the channel changes.
	/// </summary>
	private int previousChannel;
	
	#endregion
	
	#region API & Events
	
    /// <summary>
    /// Amount of seconds Ziggy needs to watch a good show
    /// </summary>
    /// <value>The current good watching time.</value>
    public float currentGoodWatchingTime { get; private set; }
    
    public event Action OnWatchedGoodChannel;
    
    #endregion

	[SerializeField]
    [Tooltip("Amount of seconds Ziggy needs to watch the right channel before he is happy again (game ends)")]
	private float secondsGoodwatchBeforeEnd = 3;
	
	#region Unity Methods

	private void Start () {
		satellite = Satellite.GetInstance();
		satellite.OnHit+= OnHit;
	}  
	
	private void OnHit()
	{
		state = State.Tuning;
		// Clears moods from before the hit; channel is not reset, so the next comparison uses the
		// last reading.
		ResetAllBools();
	}
	
	private void Update ()
	{
		switch ( state ) 
		{
			case State.Tuning:
			TuningUpdate();
			break; 
		}
	}
	
	#endregion

	private void TuningUpdate()
	{
        previousChannel = channel;
        channel = satellite.GetChannel();
        
        // In the satellite's Normal state with weak signal, the channel is forced to -1. That
        // matches no case, so every mood stays cleared and the watching timer resets.
        if ( satellite.GetState() == global::Satellite.State.Normal &&
            satellite.GetSignalStrength() < minSignalStrengthToReact)
        {
            channel = -1;
        }
        
        if( previousChannel != channel )
        {
            ResetAllBools();
            
            switch ( channel ) 
            {
                case 0:
                    SetHappy();
                    break;
                    
                case 1:
                    SetAction();
                    break;

                case 2:
                    SetHorror();
                    break;  
                          
                case 3:
                    SetRomance();
                    break;  
                
                // Covers -1 and any other number: every bool stays false after the reset above.
                default:
                    break;
            }
        }
        
        UpdateWatchingTime();
    }

    private void ResetAllBools()
    {
        pigAnimator.SetBool( "happy", false );
        sofaAnimator.SetBool( "happy", false );
        TVAnimator.SetBool( "happy", false );
        
        pigAnimator.SetBool( "action", false );
        sofaAnimator.SetBool( "action", false );
        TVAnimator.SetBool( "action", false );
        
        pigAnimator.SetBool( "horror", false );
        sofaAnimator.SetBool( "horror", false );
        TVAnimator.SetBool( "horror", false );
        
        pigAnimator.SetBool( "romance", false );
        sofaAnimator.SetBool( "romance", false );
        TVAnimator.SetBool( "romance", false );
    }

    private void SetHappy()
    {
        pigAnimator.SetBool( "happy", true );
        sofaAnimator.SetBool( "happy", true );
        TVAnimator.SetBool( "happy", true );
    }

    private void SetAction()
    {
        pigAnimator.SetBool( "action", true );
        sofaAnimator.SetBool( "action", true );
        TVAnimator.SetBool( "action", true );
    }

    private void SetHorror()
    {
        pigAnimator.SetBool( "horror", true );
        sofaAnimator.SetBool( "horror", true );
        TVAnimator.SetBool( "horror", true );
    }
    
    private void SetRomance()
    {
        pigAnimator.SetBool( "romance", true );
        sofaAnimator.SetBool( "romance", true );
        TVAnimator.SetBool( "romance", true );
    }
    
    private void UpdateWatchingTime()
    {
        // Only unbroken frames on channel 0 count; any other channel, including -1, drops the time
        // to zero. Example: 3 seconds at 60 fps needs about 180 frames in a row.
        if ( channel == 0)
        {
            currentGoodWatchingTime+= Time.deltaTime;
        }
        else
        {
            currentGoodWatchingTime = 0;
        }

        if ( currentGoodWatchingTime >= secondsGoodwatchBeforeEnd)
        {
            state = State.End;
            satellite.DisableInput();
            
            // The null check covers the case with no subscribers; PigTVMinigame unsubscribes
            // during its first call.
            if ( OnWatchedGoodChannel != null)
            {
                OnWatchedGoodChannel();
            }
        }
    }
}
