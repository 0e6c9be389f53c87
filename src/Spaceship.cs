/*
 * Singleton root of the player's ship: the first instance claims Spaceship.spaceship and caches
 * its child parts, while later instances destroy themselves. Customization calls pass through it
 * to the top, body, head and particle parts, keeping the top's texture matched to the head. It
 * also switches between high- and low-poly models and plays the door and gas hatch animations with
 * their sounds.
 */
using UnityEngine;

public class Spaceship : MonoBehaviour {

    /// <summary>
    /// Set by the first instance to wake, and cleared in OnDestroy only when that same instance is
    /// destroyed.
    /// </summary>
    public static Spaceship spaceship { get; private set; }

    [SerializeField] GameObject highPolyModel;
    [SerializeField] GameObject lowPolyModel;
    SpaceshipTopPart spaceshipTopPart;
    SpaceshipBodyPart spaceshipBodyPart;
    SpaceshipParticlePart spaceshipParticlePart;
    SpaceshipHeadPart spaceshipHeadPart;
    GasHoleDoor gasHoleDoor;
    GasHole gasHole;

    Animator spaceshipAnimator;

    bool closeDoorPlaying = false;

    private void Awake() {
        if(spaceship == null) {
            spaceship = this;
            // Child parts are looked up once here; every forwarding method below relies on these
            // cached fields.
            Initialize();
        }
        else {
            // A duplicate destroys its whole GameObject, and Initialize never runs for it.
            Destroy(gameObject);
        }
    }

    void Initialize() {
        spaceshipTopPart = GetComponentInChildren<SpaceshipTopPart>();
        spaceshipBodyPart = GetComponentInChildren<SpaceshipBodyPart>();
        spaceshipParticlePart = GetComponentInChildren<SpaceshipParticlePart>();
        spaceshipHeadPart = GetComponentInChildren<SpaceshipHeadPart>();
        gasHoleDoor = GetComponentInChildren<GasHoleDoor>();
        gasHole = GetComponentInChildren<GasHole>();

        spaceshipAnimator = GetComponent<Animator>();
    }

    private void ChangeParticleVersion() {
        spaceship.SwitchParticleVersion(ParticleVersionType.Hub);
    }

    void OnDestroy() {
        if(this == spaceship) {
            spaceship = null;
        }
    }

    /// <summary>
    /// Moves the singleton ship into this object's position, rotation and parent, then destroys
    /// this object, so the persistent ship stands where this copy was.
    /// </summary>
    void ReplaceSpaceshipWithRealOne() {
        spaceship.transform.position = transform.position;
        spaceship.transform.rotation = transform.rotation;
        spaceship.transform.parent = transform.parent;
        Destroy(gameObject);
    }

    public void SetParticlePower(float power) {
        spaceshipParticlePart.SetParticlePower(power);
    }

    public void SwitchParticleVersion(ParticleVersionType particleVersionType) {
        spaceshipParticlePart.SwitchParticleVersion(particleVersionType);
    }

    public void ChangeTop(SpaceshipTop spaceshipTop) {
        spaceshipTopPart.ChangeTop(spaceshipTop);
        // The new top takes its texture from the head's renderer, so top and head stay matched.
        spaceshipTopPart.ChangeTopTexture(spaceshipHeadPart.GetTexture());
    }

    public void ChangePattern(Pattern pattern) {
        spaceshipBodyPart.ChangePattern(pattern);
    }

    public void ChangeHead(HeadTexture headTexture) {
        spaceshipHeadPart.ChangeHead(headTexture);
        // Head and top share a texture, so changing the head also retextures the current top.
        spaceshipTopPart.ChangeTopTexture(headTexture.texture);
    }

    public void ChangeParticle(SpaceshipParticle spaceshipParticle) {
        spaceshipParticlePart.ChangeParticle(spaceshipParticle);
    }

    public CustomizationSet GetSpaceshipCustomization() {
        // Requires all four parts to have a current selection, since each getter's result is
        // dereferenced for its type.
        CustomizationSet customizationSet = new CustomizationSet(GetSpaceshipTop().spaceshipTopType,
                                                                GetSpaceshipPattern().type,
                                                                GetSpaceshipParticle().spaceshipParticleType,
                                                                GetSpaceshipHead().type);
        return customizationSet;
    }

    public SpaceshipTop GetSpaceshipTop() {
        return spaceshipTopPart.currentTop;
    }

    public Pattern GetSpaceshipPattern() {
        return spaceshipBodyPart.currentPattern;
    }

    public HeadTexture GetSpaceshipHead() {
        return spaceshipHeadPart.currentHeadTexture;
    }

    public SpaceshipParticle GetSpaceshipParticle() {
        return spaceshipParticlePart.currentParticles;
    }

    public void ChangeToHighPolyModel() {
        highPolyModel.SetActive(true);
        lowPolyModel.SetActive(false);
    }

    public void ChangeToLowPolyModel() {
        highPolyModel.SetActive(false);
        lowPolyModel.SetActive(true);
    }

    public void FloatingInStation() {
        animation.Play("FloatingInStation");
    }

    public void StopFloating() {
    }

    public void OpenGasHoleDoor() {
        EvsaTecHelper.PlayOneShot("event:/SFX/gasStation/gasHatchOpen");
        gasHoleDoor.Open();
    }

    public void CloseGasHoleDoor() {
        EvsaTecHelper.PlayOneShot("event:/SFX/gasStation/gasHatchClose");
        gasHoleDoor.Close();
    }

    public GasHole GetGasHole() {
        return gasHole;
    }

    public void OpenDoor() {
        // Without an Animator on this object the call does nothing, sound included.
        if(spaceshipAnimator != null) {
            EvsaTecHelper.PlayOneShot("event:/SFX/earth/earthRocketDoorOpen");
            spaceshipAnimator.Play("OpenDoor");
        }
    }

    public void CloseDoor() {
        if(spaceshipAnimator != null) {
            // The flag lets OnDoorClosed play its sound only after a close started by this class.
            closeDoorPlaying = true;
            spaceshipAnimator.Play("CloseDoor");
        }
    }

    /// <summary>
    /// Plays the close sound once per CloseDoor and clears the flag, so repeated calls stay silent.
    /// </summary>
    void OnDoorClosed() {
        if(closeDoorPlaying) {
            EvsaTecHelper.PlayOneShot("event:/SFX/earth/earthRocketDoorClose");
            closeDoorPlaying = false;
        }
    }
}
