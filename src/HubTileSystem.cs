/*
 * Builds and runs an endless tiled space around the ship. GenerateTiles lays out a grid of tile
 * prefabs row by row from the bottom left into hubTiles and links the tiles so that the grid edges
 * wrap. Each Update finds the tile nearest the ship and moves its neighbours into the slots around
 * it, then switches tiles on or off by distance. Balls and tiles use the lookup methods to find
 * tiles by position.
 */
using UnityEngine;
using System.Collections.Generic;

public class HubTileSystem : MonoBehaviour 
{
	public int numberOfTilesHorizontal;
	public int numberOfTilesVertical;
	public int tileDefaultSize;
	private float minSquareDistanceForVisibility;

	public Transform shipTarget;
	public float minDistanceForVisibility = 80f;

	[Range(0, 1)]
	public float paralaxRatio = 0.5f;
	
	private GameObject hubTilePrefab;
	private Vector3 shipPos;

	[SerializeField]
	private List<HubTile> hubTiles = new List<HubTile>();

	private int currentTileIndex;
	private List<HubTile> closestTiles = new List<HubTile>();
	private Vector3 tempPos;
	private float delta;
	private float closest = float.MaxValue;

	void Awake()
	{
		// Squared once so visibility checks skip the square root; 80 gives 6400.
		minSquareDistanceForVisibility = minDistanceForVisibility * minDistanceForVisibility;
	}
	
	void Start()
	{
		// Compiles all shaders up front so their first use does not stall a frame.
		Shader.WarmupAllShaders();
	}
	
	public void Update()
	{
		// Position runs before visibility, so distances are measured against tiles already moved
		// this frame.
		shipPos = shipTarget.position;
		
		ProcessTilesPosition();
		ProcessTilesVisibility();
	}

	public void OnValidate()
	{
		// Keeps the column count even and at least 4: 3 becomes 4 and 7 becomes 6. The row count
		// is not clamped.
		if (numberOfTilesHorizontal < 4) {
			numberOfTilesHorizontal = 4;
		} else if (numberOfTilesHorizontal % 2 != 0) {
			numberOfTilesHorizontal -= 1;
		}
	}

	public void GenerateTiles()
	{
		// Builds only into an empty list; DetachHubObjects clears the list when a rebuild is
		// wanted.
		if (hubTiles.Count > 0) {
			return;
		}

		float horizontalSize = numberOfTilesHorizontal * tileDefaultSize;
		tileDefaultSize = (int)(horizontalSize / numberOfTilesHorizontal);
		hubTilePrefab = Resources.Load<GameObject>("HubTile");
		int horizontalTileCount = 0;
		int verticalTileCount = 0;

		float halfTileSize = tileDefaultSize / 2f;
		float systemHorizontalSizeHalf = tileDefaultSize * numberOfTilesHorizontal / 2f;
		float systemVerticalSizeHalf = tileDefaultSize * numberOfTilesVertical / 2f;

		for (int tileIndex = 0; tileIndex < numberOfTilesHorizontal * numberOfTilesVertical; tileIndex++) {
			GameObject newTile = Instantiate(hubTilePrefab) as GameObject;
			newTile.name = "HubTile" + tileIndex;
			Transform tileTransform = newTile.GetComponent<Transform>();
			HubTile hubTile = newTile.GetComponent<HubTile>();

			// Centres the grid on the world origin. With 4 columns of size 100, the half width is
			// 200, so column centres fall at -150, -50, 50 and 150; rows follow the same rule.
			Vector3 position = new Vector3(-systemHorizontalSizeHalf + halfTileSize + tileDefaultSize * horizontalTileCount, -systemVerticalSizeHalf + halfTileSize + tileDefaultSize * verticalTileCount);

			Transform[] insideObjects = GetAllSceneObjectsInsideTile(position, tileDefaultSize);

			newTile.GetComponent<Transform>().parent = GetComponent<Transform>();
			tileTransform.position = position;
			hubTile.Setup(gameObject.GetComponent<HubTileSystem>(), insideObjects);

			// Tiles are stored row-major, so the tile at column h and row v sits at index v *
			// columns + h.
			hubTiles.Add(hubTile);

			horizontalTileCount++;
			if (horizontalTileCount == numberOfTilesHorizontal) {
				horizontalTileCount = 0;
				verticalTileCount++;
			}
		}

		int index;
		HubTile hubTileComponent;

		int horizontalD = numberOfTilesHorizontal;
		int verticalD = numberOfTilesVertical;

		// get side neightbours
		for (int vIndex = 0; vIndex < verticalD; vIndex++)
		{
			for (int hIndex = 0; hIndex < horizontalD; hIndex++) {
				index = (vIndex * horizontalD) + hIndex;
				hubTileComponent = hubTiles[index];
										//wrap horizontal
				hubTileComponent.w = (hIndex % numberOfTilesHorizontal == 0 ? hubTiles[index + horizontalD - 1] : hubTiles[index - 1]);
				hubTileComponent.w.e = hubTileComponent;
										//wrap vertical
				hubTileComponent.s = (vIndex > 0 ? hubTiles[index - horizontalD] : hubTiles[hIndex + horizontalD * (verticalD - 1)]);
				hubTileComponent.s.n = hubTileComponent;
			}
		}
		// get corners cell
		for (int vIndex = 0; vIndex < verticalD; vIndex++) {
			for (int hIndex = 0; hIndex < horizontalD; hIndex++)
			{
				index = (vIndex * horizontalD) + hIndex;
				hubTileComponent = hubTiles[index];
					//wrap north and south
				hubTileComponent.nw = hubTileComponent.n.w;
				hubTileComponent.ne = hubTileComponent.n.e;
				hubTileComponent.sw = hubTileComponent.s.w;
				hubTileComponent.se = hubTileComponent.s.e;
			}
		}		
	}

	/// <summary>
	/// Unparents each tile's children so the scene objects survive, destroys the tile objects at
	/// once and empties the list.
	/// </summary>
	public void DetachHubObjects()
	{
		for (int index = 0; index < hubTiles.Count; index++) {
			hubTiles[index].DetachHubObjects();
			DestroyImmediate(hubTiles[index].gameObject);
		}

		hubTiles.Clear();
	}

	public void FindTilesInChildren()
	{
		// Appends without clearing, so calling it on a filled list adds the tiles again.
		HubTile[] tiles = GetComponentsInChildren<HubTile>();
		for (int index = 0; index < tiles.Length; index++) {
			hubTiles.Add(tiles[index]);
		}
	}

	private void ProcessTilesVisibility()
	{
		for (int index = 0; index < hubTiles.Count; index++) {
			if ((hubTiles[index].TilePos - shipPos).sqrMagnitude < minSquareDistanceForVisibility) {
				hubTiles[index].ActivateObject();
			}
			else {
				hubTiles[index].DeactivateObject();
			}
		}
	}

	private void ProcessTilesPosition()
	{
		// GetClosestTiles returns a one-element array, so this block runs whenever a nearest tile
		// is found; each of the three calls rescans all tiles.
		if (GetClosestTiles().Length < 3 && GetClosestTiles().Length > 0)
		{
			currentTileIndex = hubTiles.IndexOf(GetClosestTiles()[0]);
			
			/*      NW */tempPos = new Vector3(hubTiles[currentTileIndex].MyTransform.position.x - tileDefaultSize, hubTiles[currentTileIndex].MyTransform.position.y + tileDefaultSize, 0);
			// Each neighbour is moved only when it is not already in its slot, so its objects hear
			// of a copy only after a real move.
			if (hubTiles[currentTileIndex].nw.MyTransform.position != tempPos)
			{
				hubTiles[currentTileIndex].nw.MoveToThePosition(tempPos);
			}
			
			/*      N  */tempPos = new Vector3(hubTiles[currentTileIndex].MyTransform.position.x, hubTiles[currentTileIndex].MyTransform.position.y + tileDefaultSize, 0);
			if (hubTiles[currentTileIndex].n.MyTransform.position != tempPos)
			{
				hubTiles[currentTileIndex].n.MoveToThePosition(tempPos);
			}		
			
			/*      NE */tempPos = new Vector3(hubTiles[currentTileIndex].MyTransform.position.x + tileDefaultSize, hubTiles[currentTileIndex].MyTransform.position.y + tileDefaultSize, 0);
			if (hubTiles[currentTileIndex].ne.MyTransform.position != tempPos)
			{
				hubTiles[currentTileIndex].ne.MoveToThePosition(tempPos);
			}		
			
			/*      W  */tempPos = new Vector3(hubTiles[currentTileIndex].MyTransform.position.x - tileDefaultSize, hubTiles[currentTileIndex].MyTransform.position.y, 0);
			if (hubTiles[currentTileIndex].w.MyTransform.position != tempPos)
			{
				hubTiles[currentTileIndex].w.MoveToThePosition(tempPos);
			}
			// Second step west: w.w goes two tiles from the centre. The same is done for e.e
			// below. With four columns w.w is e.e, and it goes to the side the ship is on.
			bool shipOnWestSide = shipPos.x < hubTiles[currentTileIndex].MyTransform.position.x;
			bool sharedFarTile = hubTiles[currentTileIndex].w.w == hubTiles[currentTileIndex].e.e;
			// tempPos still holds the west slot here, so one more step gives the far west slot.
			// With size 100 and the centre tile at x = 0, that slot is x = -200, and e.e below
			// uses x = 200.
			tempPos.x -= tileDefaultSize;
			if (hubTiles[currentTileIndex].w.w.MyTransform.position != tempPos && (!sharedFarTile || shipOnWestSide)) {
				hubTiles[currentTileIndex].w.w.MoveToThePosition(tempPos);
			}

			/*      E  */tempPos = new Vector3(hubTiles[currentTileIndex].MyTransform.position.x + tileDefaultSize, hubTiles[currentTileIndex].MyTransform.position.y, 0);
			if (hubTiles[currentTileIndex].e.MyTransform.position != tempPos)
			{
				hubTiles[currentTileIndex].e.MoveToThePosition(tempPos);
			}
			tempPos.x += tileDefaultSize;
			if (hubTiles[currentTileIndex].e.e.MyTransform.position != tempPos && (!sharedFarTile || !shipOnWestSide)) {
				hubTiles[currentTileIndex].e.e.MoveToThePosition(tempPos);
			}
			
			/*      SW */tempPos = new Vector3(hubTiles[currentTileIndex].MyTransform.position.x - tileDefaultSize, hubTiles[currentTileIndex].MyTransform.position.y - tileDefaultSize, 0);
			if (hubTiles[currentTileIndex].sw.MyTransform.position != tempPos)
			{
				hubTiles[currentTileIndex].sw.MoveToThePosition(tempPos);
			}
			
			/*      S  */tempPos = new Vector3(hubTiles[currentTileIndex].MyTransform.position.x, hubTiles[currentTileIndex].MyTransform.position.y - tileDefaultSize, 0);
			// Only one row above and one row below are placed; rows get no second step like w.w
			// and e.e.
			if (hubTiles[currentTileIndex].s.MyTransform.position != tempPos)
			{
				hubTiles[currentTileIndex].s.MoveToThePosition(tempPos);
			}
			
			/*      SE */tempPos = new Vector3(hubTiles[currentTileIndex].MyTransform.position.x + tileDefaultSize, hubTiles[currentTileIndex].MyTransform.position.y - tileDefaultSize, 0);
			if (hubTiles[currentTileIndex].se.MyTransform.position != tempPos)
			{
				hubTiles[currentTileIndex].se.MoveToThePosition(tempPos);
			}
		}
	}

	/// <summary>
	/// Gets all scene objects inside tile.
	/// </summary>
	/// <returns>The all scene objects inside tile.</returns>
	/// <param name="tilePos">Tile position.</param>
	/// <param name="tileSize">Tile size.</param>
	private Transform[] GetAllSceneObjectsInsideTile(Vector3 tilePos, float tileSize)
	{
		List<Transform> insideSceneObjects = new List<Transform>(); 

		Transform[] transforms = FindObjectsOfType<Transform>();

		for (int index = 0; index < transforms.Length; index++) {
			if (transforms[index].GetComponent<HubObject>()) {
				// The x bounds are inclusive and the y bounds strict. An object exactly on a
				// shared vertical edge joins both tiles, and one on a shared horizontal edge joins
				// neither. Objects named UFO are skipped.
				if  (transforms[index].position.x <= tilePos.x + tileSize / 2 &&
				     transforms[index].position.x >= tilePos.x - tileSize / 2 &&
				     transforms[index].position.y < tilePos.y + tileSize / 2 &&
				     transforms[index].position.y > tilePos.y - tileSize / 2 &&
				     transforms[index].name != "UFO"
			     	) {
						insideSceneObjects.Add(transforms[index]); 
				}
			}
		}

		return insideSceneObjects.ToArray();
	}

	/// <summary>
	/// Linear scan by squared distance to the ship. On a tie the earlier tile in hubTiles wins,
	/// because the test is strict. It also draws a magenta debug line from the chosen centre.
	/// </summary>
	private HubTile[] GetClosestTiles(){
		closestTiles = new List<HubTile>();
		closestTiles.Add(null);

		closest = float.MaxValue;
		for (int index = 0; index < hubTiles.Count; index++)
		{
			delta = (hubTiles[index].TilePos - shipPos).sqrMagnitude;
			if (delta < closest)
			{
				closest = delta;
				closestTiles[0] = hubTiles[index];
			}
		}
		Debug.DrawLine(closestTiles[0].TilePos, closestTiles[0].TilePos + Vector3.one * 20, Color.magenta);

		return closestTiles.ToArray();
	}

	/// <summary>
	/// Same scan as GetClosestTiles for any position, reusing the shared fields; it returns null
	/// when hubTiles is empty.
	/// </summary>
	public HubTile GetTileClosesToPosition(Vector3 position) {
		closestTiles = new List<HubTile>();
		closestTiles.Add(null);

		closest = float.MaxValue;
		for (int index = 0; index < hubTiles.Count; index++)
		{
			delta = (hubTiles[index].TilePos - position).sqrMagnitude;
			if (delta < closest)
			{
				closest = delta;
				closestTiles[0] = hubTiles[index];
			}
		}
		return closestTiles[0];
	}

	/// <summary>
	/// Tests each tile as a cube of tileDefaultSize around its centre. Bounds.Contains includes the
	/// faces, so a point on a shared edge goes to the tile listed first. The cube also limits z to
	/// half a tile, and the method returns null when no tile holds the point.
	/// </summary>
	public HubTile GetHubTileContainingPosition(Vector3 position)
	{
		HubTile result = null;
		Bounds rect = new Bounds();

		foreach(HubTile hubTile in hubTiles)
		{
			rect.center = hubTile.TilePos;
			rect.size = Vector3.one * tileDefaultSize;
			if (rect.Contains(position)) {
				result = hubTile;
				break;
			}
		}

		return result;
	}

	/// <summary>
	/// Matches a tile centre with Unity's Vector3 equality, which allows only tiny float
	/// differences, so only positions on the exact grid slots find a tile; any other position gives
	/// null.
	/// </summary>
	public HubTile GetHubTileFromPos(Vector3 position){
		for (int index = 0; index < hubTiles.Count; index++) {
			if (hubTiles[index].TilePos == position) {
				return hubTiles[index];
			}
		}
		return null;
	}

	void OnDrawGizmos()
	{
		float systemHorizontalSize = numberOfTilesHorizontal * tileDefaultSize;
		float systemVertialSize = numberOfTilesVertical * tileDefaultSize;
		Gizmos.DrawWireCube(transform.position, new Vector3(systemHorizontalSize, systemVertialSize, 0));
	}
}
