/*
 * Groups the aliens under this object. Start collects them, AliensWalksOutOfHouse opens the door
 * and starts each one walking, and a wave from alien number 2 is re-raised as OnETWave.
 */
using UnityEngine;

public class Aliens : MonoBehaviour
{
    private AlienController[] aliens;

    [SerializeField]
    private Animator door;

    public delegate void ETEvent();
    public event ETEvent OnETWave;


    void Start()
    {
        aliens = GetComponentsInChildren<AlienController>();

        for(int i = 0; i < aliens.Length; ++i)
        {
            if(aliens[i].alienNumber == 2)
            {
                aliens[i].BigETWave += HandleBigETWave;
            }
        }  
    }

    void HandleBigETWave()
    {
        if(OnETWave != null)
        {
            OnETWave();
        }

        for(int i = 0; i < aliens.Length; ++i)
        {
            if(aliens[i].alienNumber == 2)
            {
                // Unsubscribing after the first wave means later waves are not forwarded.
                aliens[i].BigETWave -= HandleBigETWave;
            }
        }
    }

    void Update()
    {
    }

    public void AliensWalksOutOfHouse()
    {
        door.SetTrigger("Open");

        for(int i = 0; i < aliens.Length; ++i)
        {
            aliens[i].AlienWalksOutOfHouse();
        }
    }

}
