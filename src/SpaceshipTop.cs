/*
 * Tags a top prefab with its SpaceshipTopType, which the holder matches on.
 */
using UnityEngine;

public class SpaceshipTop : MonoBehaviour {

    [SerializeField] private SpaceshipTopType _spaceshipTopType;

    public SpaceshipTopType spaceshipTopType { get { return _spaceshipTopType; } protected set { _spaceshipTopType = value; } }

}
