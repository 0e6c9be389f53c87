/*
 * Records the head texture and sets it on each listed renderer's shared material.
 */
using UnityEngine;

public class SpaceshipHeadPart : MonoBehaviour {

    [SerializeField] Renderer[] renderers;

    public HeadTexture currentHeadTexture { get; private set; }

    public void ChangeHead(HeadTexture headTexture) {
        currentHeadTexture = headTexture;
        foreach(Renderer renderer in renderers) {
            renderer.sharedMaterial.mainTexture = headTexture.texture;
        }
    }

    public Texture2D GetTexture() {
        Texture2D texture = null;
        if(renderers.Length > 0) {
            // Reading .material gives the first renderer its own material instance; the cast
            // expects a Texture2D, and no renderers yields null.
            texture = (Texture2D)renderers[0].material.mainTexture;
        }
        return texture;
    }
}
