/*
 * Offers three one-shot door sounds, two for the doors opening and one for closing, each played by
 * its own parameterless method.
 */
using UnityEngine;

public class DoorSoundManager : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void PlayFirstDoorOpenSound()
    {
        EvsaTecHelper.PlayOneShot( "event:/SFX/feed/feedAlienDoor1Open" );
    }

    void PlaySecondDoorOpenSound()
    {
        EvsaTecHelper.PlayOneShot("event:/SFX/feed/feedAlienDoor2Open");
    }


    void PlayDoorCloseSound()
    {
        EvsaTecHelper.PlayOneShot("event:/SFX/feed/feedALienDoorClose");
    }

}
