/*
 * Picks which TransferET plays from the flower type set by AlienController, using
 * transferET[flowerType - 1], so type 1 is element 0 and type 5 is element 4. StartTransform
 * subscribes to that element, shows it and fires Start. Its done event is relayed as TransferDone
 * and then unsubscribed, while fire breaths are relayed as BreathFireHandler. StartChangeBack and
 * Hide act on the same element, so flowerType must stay unchanged between them.
 */
using UnityEngine;

public class TransferETControll : MonoBehaviour
{
    [SerializeField]
    private TransferET[]        transferET;

    public delegate void TransferHandler();
    public event TransferHandler TransferDone;
    public event TransferHandler BreathFireHandler;
    
    private int flowerType;

	// Use this for initialization
    void Start ()
    {
       
    }
	
	// Update is called once per frame
	void Update ()
	{
	
	}

    public void SetFlowerType(int flower)
    {
        flowerType = flower;
    }

    public void StartTransform()
    {
        // Subscribing before Show and Start means the element's events are relayed from its first
        // frame.
        transferET[flowerType - 1].TransferDoneEvent += HandleTransferDoneEvent;
        transferET[flowerType - 1].BreathFireEvent   += HandleBreathFireEvent;
        transferET[flowerType - 1].Show();
        transferET[flowerType - 1].GetComponent<Animator>().SetTrigger("Start");
    }

    void HandleBreathFireEvent()
    {
        if(BreathFireHandler != null)
        {
            BreathFireHandler();
        }
    }

    void HandleTransferDoneEvent()
    {
        if(TransferDone != null)
        {
            TransferDone();
        }

        // Removed here so the next StartTransform, possibly on another element, does not stack
        // duplicate handlers.
        transferET[flowerType - 1].TransferDoneEvent -= HandleTransferDoneEvent;
        transferET[flowerType - 1].BreathFireEvent   -= HandleBreathFireEvent;
    }

    public void StartChangeBack()
    {
        transferET[flowerType - 1].GetComponent<Animator>().SetTrigger("End");
    }

    public void Hide()
    {
        transferET[flowerType - 1].Hide();
    }

}
