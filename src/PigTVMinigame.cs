/*
 * Runs the pig TV scene. Awake subscribes to the pig's good-channel event and launches the rocket
 * after delayBeforeStart seconds. On that event it plays the win and lock-in sounds, tells the
 * rocket, and schedules another win sound after delayBeforeEnd.
 */
using UnityEngine;

public class PigTVMinigame : IScene {

	[SerializeField]
	private float delayBeforeStart = 6;
	
	[SerializeField]
	private float delayBeforeEnd = 2;

	[SerializeField]
	private PigTVRocket rocket;
	
	[SerializeField]
	private Pig pig;
		
	private bool ended;
	
	private EvsaTecEvent tvTunerLockedInOnGoodChannelEvent;
	
	protected override void Awake()
	{
		base.Awake();
		pig.OnWatchedGoodChannel+=OnPigWatchedGoodChannel;
		// Invoke looks up StartSequence by name, so renaming that method needs this string changed
		// too.
		Invoke( "StartSequence", delayBeforeStart );
	}
	
	private void StartSequence()
	{	
		rocket.Go();
	}
	
	private void OnPigWatchedGoodChannel()
	{
		PigTVSoundsManager.instance.PlayWinSound();
		PigTVSoundsManager.instance.PlayLockedInOnGoodChannel();
		this.rocket.LockedOnAGoodChannel();
		Invoke( "RocketGoBackToTheHub", delayBeforeEnd );
		// Unsubscribing makes this handler run only once.
		pig.OnWatchedGoodChannel-=OnPigWatchedGoodChannel;
	}

	private void OnBackButton()
	{
		End();
	}
	
    private void RocketGoBackToTheHub()
    {
        PigTVSoundsManager.instance.PlayWinSound();
    }
	
	private void End()
	{
		SpaceLoader.LoadScene(SceneType.Hub);
	}
}
