/*
 * Stores the chosen pattern and sets its texture on each listed renderer's shared material, so
 * every user of that material changes too.
 */
using UnityEngine;

public class SpaceshipBodyPart : MonoBehaviour {

    [SerializeField] Renderer[] renderers;

    public Pattern currentPattern { get; private set; }

    public void ChangePattern(Pattern pattern) {
        currentPattern = pattern;
        foreach(Renderer renderer in renderers) {
            renderer.sharedMaterial.mainTexture = pattern.texture;
        }
    }
}
