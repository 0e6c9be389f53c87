/*
 * Represents one tile of a wrapping grid: it links to eight neighbours and owns a list of hub
 * objects placed inside it. HubTileSystem calls Setup to fill the list and parent the objects,
 * then moves the tile with MoveToThePosition, which tells each object it was copied. Activation
 * and deactivation pass down to every listed object. Each physics step places the active parallax
 * objects by the ship's offset from the tile centre.
 */
using UnityEngine;
using System.Collections.Generic;

public class HubTile : HubObject 
{
	[Tooltip("north west neightbour")]
	public HubTile nw;
	[Tooltip("north neightbour")]
	public HubTile n;
	[Tooltip("north east neightbour")]
	public HubTile ne;
	[Tooltip("west neightbour")]
	public HubTile w;
	[Tooltip("east neightbour")]
	public HubTile e;
	[Tooltip("south west neightbour")]
	public HubTile sw;
	[Tooltip("south neightbour")]
	public HubTile s;
	[Tooltip("south east neightbour")]
	public HubTile se;

	[SerializeField]
	private HubTileSystem hubTileSystem;
	[SerializeField]
	private List<HubObject> objectsIncludedInThisTileClass;

	private Color32 gizmoColor;

	public Vector3 TilePos{
		get{
			return MyTransform.position;
		}
	}

	/// <summary>
	/// Moves the tile, and with it the objects Setup parented to it, then lets each listed object
	/// react through ObjectCoppied.
	/// </summary>
	public void MoveToThePosition(Vector3 newPosition)
	{
		MyTransform.position = newPosition;
		for (int index = 0; index < objectsIncludedInThisTileClass.Count; index++) {
			objectsIncludedInThisTileClass[index].ObjectCoppied();
		}
	}

	public override void ActivateObject ()
	{
		// The guard keeps the cascade from running again every frame, because the tile system
		// activates or deactivates every tile on each Update.
		if (IsActive == false) {
			base.ActivateObject ();

			for (byte index = 0; index < objectsIncludedInThisTileClass.Count; index++) {
				objectsIncludedInThisTileClass[index].ActivateObject();
			}
		}
	}

	public override void DeactivateObject ()
	{
		if (IsActive) {
			base.DeactivateObject ();

			for (byte index = 0; index < objectsIncludedInThisTileClass.Count; index++) {
				objectsIncludedInThisTileClass[index].DeactivateObject();
			}
		}
	}

	/// <summary>
	/// Each transform must carry a HubObject; it is parented to this tile so that moving the tile
	/// carries it along. The new list replaces any earlier one.
	/// </summary>
	public void Setup(HubTileSystem tileSystem, Transform[] objectsInside)
	{
		hubTileSystem = tileSystem;
		
		List<HubObject> _objects = new List<HubObject>();
		
		for (byte objIndex = 0; objIndex < objectsInside.Length; objIndex++) {
			_objects.Add(objectsInside[objIndex].GetComponent<HubObject>());
			_objects[_objects.Count - 1].MyTransform.parent = MyTransform;
		}
		
		objectsIncludedInThisTileClass = _objects;
	}

	public void AddHubObject(HubObject hubObject)
	{
		objectsIncludedInThisTileClass.Add(hubObject);
	}

	public void RemoveHubObject(HubObject hubObject)
	{
		objectsIncludedInThisTileClass.Remove(hubObject);
	}

	/// <summary>
	/// Always detaches child 0: unparenting shrinks childCount, so the loop ends once no children
	/// remain. The object list itself is kept.
	/// </summary>
	public void DetachHubObjects()
	{
		while (transform.childCount > 0) {
			transform.GetChild(0).parent = null;
		}
	}

	public void OnDrawGizmosSelected()
	{
		// A zero alpha marks a colour not yet picked, so each tile draws with one random colour
		// chosen once; alpha 150 keeps it see-through.
		if (gizmoColor.a == 0) { 
			gizmoColor = new Color32(
				(byte)UnityEngine.Random.Range(0, 255),
				(byte)UnityEngine.Random.Range(0, 255),
				(byte)UnityEngine.Random.Range(0, 255),
				150
			);
		}

		Gizmos.color = gizmoColor;
		Gizmos.DrawCube(
			MyTransform.position, 
			new Vector3(
				hubTileSystem.tileDefaultSize,
				hubTileSystem.tileDefaultSize,
				hubTileSystem.tileDefaultSize
			)
		);

		if (IsActive) {
			Gizmos.color = Color.white;
			Gizmos.DrawWireCube(
				MyTransform.position, 
				new Vector3(
					hubTileSystem.tileDefaultSize,
					hubTileSystem.tileDefaultSize,
					hubTileSystem.tileDefaultSize
				)
			);
		}
	}

	/// <summary>
	/// Finds neighbours by tile centres exactly one tile away. Orthogonal links that find nothing
	/// wrap across the grid: with 4 rows of size 100, a top tile at y = 150 looks for y = 250, then
	/// for 150 - 300 = -150 in the bottom row. Diagonals have no wrap and stay null when missing.
	/// </summary>
	public void GetTileNeighbours()
	{
		nw = hubTileSystem.GetHubTileFromPos(new Vector3(
			MyTransform.position.x - hubTileSystem.tileDefaultSize,
			MyTransform.position.y + hubTileSystem.tileDefaultSize));
		n = hubTileSystem.GetHubTileFromPos(new Vector3(
			MyTransform.position.x,
			MyTransform.position.y + hubTileSystem.tileDefaultSize));
		if (n == null) {
			n = hubTileSystem.GetHubTileFromPos(new Vector3(
				MyTransform.position.x,
				MyTransform.position.y - hubTileSystem.tileDefaultSize * (hubTileSystem.numberOfTilesVertical - 1)));
		}
		ne = hubTileSystem.GetHubTileFromPos(new Vector3(
			MyTransform.position.x + hubTileSystem.tileDefaultSize,
			MyTransform.position.y + hubTileSystem.tileDefaultSize));
		w = hubTileSystem.GetHubTileFromPos(new Vector3(
			MyTransform.position.x - hubTileSystem.tileDefaultSize,
			MyTransform.position.y));
		if (w == null) {
			w = hubTileSystem.GetHubTileFromPos(new Vector3(
				MyTransform.position.x + hubTileSystem.tileDefaultSize * (hubTileSystem.numberOfTilesHorizontal - 1),
				MyTransform.position.y));
		}
		e = hubTileSystem.GetHubTileFromPos(new Vector3(
			MyTransform.position.x + hubTileSystem.tileDefaultSize,
			MyTransform.position.y));
		if (e == null) {
			e = hubTileSystem.GetHubTileFromPos(new Vector3(
				MyTransform.position.x - hubTileSystem.tileDefaultSize * (hubTileSystem.numberOfTilesHorizontal - 1),
				MyTransform.position.y));
		}
		sw = hubTileSystem.GetHubTileFromPos(new Vector3(
			MyTransform.position.x - hubTileSystem.tileDefaultSize,
			MyTransform.position.y - hubTileSystem.tileDefaultSize));
		s = hubTileSystem.GetHubTileFromPos(new Vector3(
			MyTransform.position.x,
			MyTransform.position.y - hubTileSystem.tileDefaultSize));
		if (s == null) {
			s = hubTileSystem.GetHubTileFromPos(new Vector3(
				MyTransform.position.x,
				MyTransform.position.y + hubTileSystem.tileDefaultSize * (hubTileSystem.numberOfTilesVertical - 1)));
		}
		se = hubTileSystem.GetHubTileFromPos(new Vector3(
			MyTransform.position.x + hubTileSystem.tileDefaultSize,
			MyTransform.position.y - hubTileSystem.tileDefaultSize));
	}

	/// <summary>
	/// Picks out the listed objects that are UFO waypoints, in list order.
	/// </summary>
	public List<UFOWaypoint> GetUFOWaypoints()
	{
		List<UFOWaypoint> waypoints = new List<UFOWaypoint>();
		
		foreach(HubObject hubObject in objectsIncludedInThisTileClass)
		{
			if (hubObject is UFOWaypoint) {
				waypoints.Add(hubObject as UFOWaypoint);
			}
		}
		
		return waypoints;
	}

	void FixedUpdate()
	{
		ProcessParalaxedElemnts();
	}
	
	/// <summary>
	/// Places each active parallax object at its GetStartPosition value plus the ship's offset from
	/// the tile centre times paralaxRatio. With a ratio of 0.5 and the ship 20 units to the right,
	/// the object sits 10 units right of that point. MovePosition needs a Rigidbody2D on the
	/// object.
	/// </summary>
	private void ProcessParalaxedElemnts()
	{
		foreach (HubObject hubObject in objectsIncludedInThisTileClass) {
			if (hubObject.IsActive && hubObject.GetObjectType() == HubObjectType.paralaxedObject) {
				hubObject.GetComponent<Rigidbody2D>().MovePosition(hubObject.GetStartPosition() + (HubShipManager.GetInstance().GetShipTransform.position - MyTransform.position) * hubTileSystem.paralaxRatio);
			}
		}
	}
}
