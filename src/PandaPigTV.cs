/*
 * Chains the panda's exit from and return to the ship through Invoke timers. GetOutOfTheShip waits
 * three seconds, then shows the model and plays the exit clip. OnLockedOnTheGoodChannel sets the
 * Animator trigger and, 0.3 seconds later, crossfades back and hides the model.
 */
using UnityEngine;

public class PandaPigTV : MonoBehaviour {

	[SerializeField]
	private Animator animator;
	
	[SerializeField]
	private new Animation animation;
	
	[SerializeField]
	private GameObject pandaModel;
	
	public void GetOutOfTheShip()
	{
		Invoke( "GoOut", 3 );
	}

	private void GoOut()
	{
		PlayGetOutAnimation();
		EnableModel( true );
	}

    private void EnableModel(bool enabled)
    {
		pandaModel.SetActive( enabled );
	}
	
    private void PlayGetOutAnimation()
    {
    	animation.Play( "PandaGoOutOfTheSpaceship" );	
    	var duration = animation[ "PandaGoOutOfTheSpaceship" ].clip.length;
    	// The floating loop is timed to start as the exit clip ends, so the two clips play back to
    	// back.
    	Invoke( "PlayStartFloating", duration );
    }
    
    private void PlayStartFloating()
    {
    	animation.Play( "PandaFloatingAround" );	
    }
    
    public void OnLockedOnTheGoodChannel()
    {
    	animator.SetTrigger( "finished" );
    	Invoke( "PlayGoBackToTheShip", 0.3f);
    }

    private void PlayGoBackToTheShip()
    {
    	animation.CrossFade( "PandaGoBackToTheShip" );
    	var duration = animation[ "PandaGoBackToTheShip" ].clip.length;
    	// The model is hidden only once the return clip has fully played.
    	Invoke( "InsideSpaceShip", duration );
    }
    
    private void InsideSpaceShip()
    {
    	EnableModel( false );
    }
       	
	// Update is called once per frame
	void Update () {
	
	}
}
