/*
 * An empty HubObject subclass whose MyTransform UFOManager uses as waypoint positions.
 */
using UnityEngine;

public class UFOWaypoint : HubObject
{
}
