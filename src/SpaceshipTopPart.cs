/*
 * Swaps the ship's top by destroying the current instance and cloning the chosen prefab under this
 * transform, and retextures the current top's renderers.
 */
using UnityEngine;

public class SpaceshipTopPart : MonoBehaviour {
   
    public SpaceshipTop currentTop { get; private set; }
    
    public void ChangeTop(SpaceshipTop spaceshipTop) {

        if(currentTop != null) {
            Destroy(currentTop.gameObject);
        }
        InstantiateTop(spaceshipTop);
    }

    public void ChangeTopTexture(Texture2D texture) {
        if(currentTop != null) {
            Renderer[] renderers = currentTop.GetComponentsInChildren<Renderer>();
            foreach(Renderer renderer in renderers) {
                // Using .material gives each renderer its own material copy, leaving the shared
                // material untouched.
                renderer.material.mainTexture = texture;
            }
        }
    }

    void InstantiateTop(SpaceshipTop spaceshipTop) {
        currentTop = ((GameObject)Instantiate(spaceshipTop.gameObject)).GetComponent<SpaceshipTop>();      
        currentTop.gameObject.SetActive(true);
        currentTop.transform.position = transform.position;
        currentTop.transform.rotation = transform.rotation;
        currentTop.transform.parent = transform;
        // Scale is forced to one under this transform rather than kept from the prefab.
        currentTop.transform.localScale = Vector3.one;
    }
}
