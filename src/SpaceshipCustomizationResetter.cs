/*
 * Holds a default customization set on an object kept alive across scene loads.
 */
using UnityEngine;

public class SpaceshipCustomizationResetter : MonoBehaviour {

    public CustomizationSet defaultCustomization;
   
    void Start() {
        DontDestroyOnLoad(gameObject);
    }
    
    void OnDestroy() {
    }
}
