/*
 * Applies customization choices to the ship: each choice is an enum value, resolved to a prefab or
 * texture through one of four child holder components, then handed to the Spaceship singleton.
 * Choices arrive as a full CustomizationSet, the serialized default, a single enum value, or a
 * string matched by name against all four enum types. Changing the particle also plays an optional
 * shower effect.
 */
using UnityEngine;
using System;

public class SpaceshipCustomizer : MonoBehaviour {

    [SerializeField] CustomizationSet defaultCustomization;
    [SerializeField] EarthParticleShower particleShower;

    PatternCustomizationHolder patternCustomizationHolder;
    TopCustomizationHolder topCustomizationHolder;
    ParticleCustomizationHolder particleCustomizationHolder;
    HeadCustomizationHolder headCustomizationHolder;

    /// <summary>
    /// Lets Initialize be called from outside, even before Awake, while the holder lookups run only
    /// once.
    /// </summary>
    private bool initialized = false;

    /// <summary>
    /// String lookup checks names against pattern, head, top and particle values in this order.
    /// </summary>
    Type[] customizationTypes = new Type[] { typeof(SpaceshipPatternType),
                                        typeof(SpaceshipHeadType),
                                        typeof(SpaceshipTopType),
                                        typeof(SpaceshipParticleType)};

    void Awake() {
        Initialize();
    }

    public void Initialize() {
        if (!initialized) {
            patternCustomizationHolder = GetComponentInChildren<PatternCustomizationHolder>();
            topCustomizationHolder = GetComponentInChildren<TopCustomizationHolder>();
            particleCustomizationHolder = GetComponentInChildren<ParticleCustomizationHolder>();
            headCustomizationHolder = GetComponentInChildren<HeadCustomizationHolder>();
            initialized = true;
        }
    }

    /// <summary>
    /// All four changes go to the Spaceship.spaceship singleton, whatever is passed as spaceship.
    /// </summary>
    public void CustomizeSpaceship(CustomizationSet customizationSet, Spaceship spaceship, bool withSound = false) {
        ChangeTop(Spaceship.spaceship, customizationSet.spaceshipTopType);
        ChangePattern(Spaceship.spaceship, customizationSet.spaceshipPatternType);
        ChangeParticle(Spaceship.spaceship, customizationSet.spaceshipParticleType, withSound);
        ChangeHead(Spaceship.spaceship, customizationSet.spaceshipHeadType);
    }

    /// <summary>
    /// Matching ignores case, e.g. "pattern00" matches SpaceshipPatternType.Pattern00; break leaves
    /// only the inner loop, so a name found in several enum types applies once per type, and an
    /// unmatched string changes nothing.
    /// </summary>
    public void CustomizeSpaceship(string customizationString, Spaceship spaceship) {

        foreach(Type type in customizationTypes) {
            foreach(var value in GetEnumValues(type)) {
                if(customizationString.ToLower() == value.ToString().ToLower()) {
                    CustomizeSpaceship(value, spaceship);
                    break;
                }
            }
        }
    }

    public void LoadDefaultCustomization(Spaceship spaceship) {
        ChangeTop(Spaceship.spaceship, defaultCustomization.spaceshipTopType);
        ChangePattern(Spaceship.spaceship, defaultCustomization.spaceshipPatternType);
        ChangeParticle(Spaceship.spaceship, defaultCustomization.spaceshipParticleType, false);
        ChangeHead(Spaceship.spaceship, defaultCustomization.spaceshipHeadType);
    }

    public void SetBackDefaultCustomization() {
        if(Spaceship.spaceship != null) {
            // The string form ends in the same object-based dispatch once Pattern00 is matched by
            // name.
            CustomizeSpaceship(SpaceshipPatternType.Pattern00.ToString(), Spaceship.spaceship);
            // An enum argument fits neither public overload, so this resolves to the private
            // object overload, which dispatches on the boxed value's runtime type.
            CustomizeSpaceship(SpaceshipHeadType.Head00, Spaceship.spaceship);
        }
    }

    private void ChangeTop(Spaceship spaceship, SpaceshipTopType spaceshipTopType) {
        SpaceshipTop spaceshipTop = topCustomizationHolder.GetSpaceshipTop(spaceshipTopType);
        spaceship.ChangeTop(spaceshipTop);
    }

    private void ChangePattern(Spaceship spaceship, SpaceshipPatternType spaceshipPatternType) {
        Pattern pattern = patternCustomizationHolder.GetPattern(spaceshipPatternType);
        spaceship.ChangePattern(pattern);
    }

    private void ChangeHead(Spaceship spaceship, SpaceshipHeadType spaceshipHeadType) {
        HeadTexture headTexture = headCustomizationHolder.GetHeadTexture(spaceshipHeadType);
        spaceship.ChangeHead(headTexture);
    }

    /// <summary>
    /// withSound defaults to true, so the single-value path through the object overload plays the
    /// shower with sound.
    /// </summary>
    private void ChangeParticle(Spaceship spaceship, SpaceshipParticleType spaceshipParticleType, bool withSound = true) {
        SpaceshipParticle spaceshipParticle = particleCustomizationHolder.GetSpaceshipParticle(spaceshipParticleType);
        spaceship.ChangeParticle(spaceshipParticle);
        // The shower is optional; without it only the ship changes.
        if (particleShower != null) { 
            particleShower.PlayParticle(spaceshipParticleType, withSound);
        }
    }

    private void CustomizeSpaceship(object customizationEnum, Spaceship spaceship) {
        // Dispatch uses the exact runtime type; a value of any other type changes nothing.
        Type enumType = customizationEnum.GetType();

        if(enumType == typeof(SpaceshipTopType)) {
            ChangeTop(spaceship, (SpaceshipTopType)customizationEnum);
        }
        else if(enumType == typeof(SpaceshipHeadType)) {
            ChangeHead(spaceship, (SpaceshipHeadType)customizationEnum);
        }
        else if(enumType == typeof(SpaceshipPatternType)) {
            ChangePattern(spaceship, (SpaceshipPatternType)customizationEnum);
        }
        else if(enumType == typeof(SpaceshipParticleType)) {
            ChangeParticle(spaceship, (SpaceshipParticleType)customizationEnum);
        }
    }

    private Array GetEnumValues(Type customizationSubtype) {
        return Enum.GetValues(customizationSubtype);
    }
}
