/*
 * One transformation of the alien, shown for a given flower type. TransferDone and BreathFire
 * raise the events that TransferETControll subscribes to. The other methods play sounds and fire
 * particles, hide the body except the scarf, and tween the shadow projector's field of view. Show
 * activates the model and every child, undoing HideBody.
 */
using UnityEngine;

public class TransferET : MonoBehaviour
{
    [SerializeField]
    private Transform           model;
    [SerializeField]
    private Transform           scarf;
    [SerializeField]
    private Projector           shadowAni;

    public delegate void TransferEvent();
    public event TransferEvent  TransferDoneEvent;
    public event TransferEvent  BreathFireEvent;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

    void HideBody()
    {
        for(int i = 0; i < model.childCount; ++i)
        {
            // Only the scarf child stays active; with scarf null, every child is hidden.
            model.GetChild(i).gameObject.SetActive(model.GetChild(i) == scarf);
        }
    }

    void TransferDone()
    {
        if(TransferDoneEvent != null)
        {
            TransferDoneEvent();
        }
    }

    void BreathFire()
    {
        if(BreathFireEvent != null)
        {
            BreathFireEvent();
        }
    }

    void PlayFireParticle()
    {
        EvsaTecHelper.PlayOneShot( "event:/SFX/feed/feedAlienFireBreath" );
        // Plays the first ParticleSystem found on this object or its children.
        GetComponentInChildren<ParticleSystem>().Play();
    }

    void PlayLandSound()
    {
        EvsaTecHelper.PlayOneShot("event:/SFX/feed/feedFootstepsIndividualNoLoop");
    }

    void PlayLeftLaugh()
    {
        EvsaTecHelper.PlayOneShot("event:/VO/feedAliensVO/LeftAlienLaugh");
    }

    void PlayShadowAni()
    {
        if(scarf == null)
        {
            // LeanTween calls ChangeTheFieldOfView by name with values from 90 down to 70 over 2
            // seconds, or down to 45 when a scarf is assigned.
            LeanTween.value(gameObject, "ChangeTheFieldOfView", 90f, 70f, 2f);
        }
        else
        {
            LeanTween.value(gameObject, "ChangeTheFieldOfView", 90f, 45f, 2f);
        }
    }

    void ChangeTheFieldOfView( float value )
    {
        shadowAni.fieldOfView = value;
    }

    public void Hide()
    {
        model.gameObject.SetActive(false);
    }

    public void Show()
    {
        model.gameObject.SetActive(true);
        for(int i = 0; i < model.childCount; ++i)
        {
            model.GetChild(i).gameObject.SetActive(true);
        }
    }
}
