/*
 * Finds a top prefab by type with a linear scan; the first match wins, and no match returns null.
 */
using UnityEngine;

public class TopCustomizationHolder : MonoBehaviour {

    [SerializeField] private SpaceshipTop[] tops;

    public SpaceshipTop GetSpaceshipTop(SpaceshipTopType type) {
        SpaceshipTop spaceshipTop = null;
        foreach(SpaceshipTop top in tops) {
            if(top.spaceshipTopType == type) {
                spaceshipTop = top;
                break;
            }
        }

        return spaceshipTop;
    }
}
