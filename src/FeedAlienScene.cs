/*
 * Sets up the feed scene on load by enabling multi-touch, showing the UI container, playing the
 * spaceship animation and landing sound, and subscribing to its spaceship, aliens and panda
 * children. When the ship flies in, the panda is moved under the scene at local zero. When the
 * panda's walk-out finishes, the aliens are started unless skipPandaWalkingOut is set. An alien
 * wave is answered by the panda waving back.
 */
using UnityEngine;

public class FeedAlienScene : IScene
{
    private SpaceShipInFeedAlien    spaceShip;
    private Aliens                  aliens;
    private PandaControllInFeedAlien panda;

    /// <summary>
    /// Read by each AlienController in Start; when true the aliens start walking themselves and
    /// this scene does not start them.
    /// </summary>
    public  bool                    skipPandaWalkingOut;

    // Update is called once per frame
    void Update ()
    {
        
    }

    public override void SceneLoaded ()
    {
        Input.multiTouchEnabled = true;
        InGameUI.inGameUI.ShowUIElement ("Container");

        Spaceship.spaceship.animation.Play ();
        EvsaTecHelper.PlayOneShot ("event:/SFX/feed/feedRocketLand");

        spaceShip = GetComponentInChildren<SpaceShipInFeedAlien>();
        spaceShip.spaceShipFliesIn += HandlespaceShipFliesIn;

        aliens = GetComponentInChildren<Aliens>();
        aliens.OnETWave += HandleOnETWave;

        panda = GetComponentInChildren<PandaControllInFeedAlien>();
        panda.pandaWalksOutFinished += HandlepandaWalksOutFinished;
    }

    void HandleOnETWave()
    {
        panda.PandaWaveBack();
    }

    void HandlepandaWalksOutFinished()
    {
        if(skipPandaWalkingOut == false)
        {
            aliens.AliensWalksOutOfHouse();
        }

        // One-shot handler: it detaches after the first call, as does HandlespaceShipFliesIn.
        panda.pandaWalksOutFinished -= HandlepandaWalksOutFinished;
    }

    void HandlespaceShipFliesIn()
    {
        // Reparenting keeps the panda with the scene, placed at its origin, once the ship has
        // landed.
        panda.GetComponent<Transform>().parent        = GetComponent<Transform>();
        panda.GetComponent<Transform>().localPosition = Vector3.zero;
        spaceShip.spaceShipFliesIn -= HandlespaceShipFliesIn;
    }

    void OnDestroy()
    {
       
    }
       
    
}
