/*
 * Runs a ball that drifts across a wrapping tile grid and can be locked into a goal or a black
 * hole. Every instance joins a static list in Awake and leaves it in OnDestroy, and goals read
 * that list to pull balls in. While free, each Update moves the ball under the neighbouring tile
 * once it strays more than half a tile from its current tile's centre. A hit on a goal or a black
 * hole makes the ball kinematic, tweens it onto the target and shrinks it. A black hole also
 * schedules Respawn, while KickOut frees a ball held by a goal.
 */
using UnityEngine;
using System.Collections.Generic;

public class HubStarBall : MonoBehaviour 
{

	[SerializeField]
	private HubTileSystem tileSystem;

	[SerializeField]
	private float lockingSpeed = 1;

	[SerializeField]
	private LeanTweenType lockingEaseType = LeanTweenType.easeInElastic;

	[SerializeField]
	private float kickOutForce = 10f;

	private bool isFree = true;
	private bool canBeAttracted = true;
	/// <summary>
	/// Shared by all balls; stays null until the first ball wakes.
	/// </summary>
	private static List<HubStarBall> balls;
	
	private HubTile previousTile;
	private HubTile currentTile;
	private Vector3 originalScale;

	private Transform myTransform;
	public Transform MyTransform{ 
		get{
			if (myTransform == null) {
				myTransform = GetComponent<Transform>();
			}
			
			return myTransform;
		}
	}

	public static List<HubStarBall> GetAllBalls()
	{
		return balls;
	}

	public bool IsFree()
	{
		return isFree;
	}

	public bool CanBeAttracted()
	{
		return canBeAttracted;
	}

	/// <summary>
	/// Applies a one-off impulse along the unit direction to position, so the push has size
	/// strength at any distance. Reads the myTransform field, which Awake fills through
	/// MyTransform.
	/// </summary>
	public void AddForceTowards(float strength, Vector3 position)
	{
		GetComponent<Rigidbody2D>().AddForce((position - myTransform.position).normalized * strength, ForceMode2D.Impulse);
	}

	/// <summary>
	/// Returns a locked ball to play by growing it, making it dynamic and pushing it with force
	/// times kickOutForce. Goals cannot pull it again until it touches the ship, and its collider
	/// comes back after two seconds.
	/// </summary>
	public void KickOut(Vector2 force)
	{
		ScaleUp();
		GetComponent<Rigidbody2D>().isKinematic = false;
		GetComponent<Rigidbody2D>().AddForce(force * kickOutForce);
		isFree = true;
		canBeAttracted = false;
		Invoke("EnableCollider", 2);
	}

	void Awake()
	{
		if (balls == null) {
			balls = new List<HubStarBall>();
		}

		balls.Add(this);

		originalScale = MyTransform.localScale;

		currentTile = tileSystem.GetHubTileContainingPosition(MyTransform.position);
		previousTile = currentTile;
	}

	// Use this for initialization
	void Start () 
	{
		
	}

	void OnDestroy()
	{
		balls.Remove(this);
	}	
	
	// Update is called once per frame
	void Update () 
	{
		if (isFree) {
			FreeUpdate();
		}
		else
		{
			LockedInsideUpdate();
		}
	}

	void FreeUpdate()
	{
		if (IsInDifferentTile()) {
			UpdateParentTile();
		}
	}

	void LockedInsideUpdate()
	{

	}

	/// <summary>
	/// Relies on IsInDifferentTile having already switched currentTile to the new tile; the local
	/// position is set to the ball's world offset from that tile's centre.
	/// </summary>
	void UpdateParentTile()
	{
		MyTransform.parent = currentTile.MyTransform;
		MyTransform.localPosition = MyTransform.position - currentTile.TilePos;
	}

	/// <summary>
	/// Compares the offset from the current tile centre with half the tile size. tileDefaultSize is
	/// an int, so the half rounds down: 101 gives 50. With size 100 and offset (60, -10), only east
	/// is set and currentTile becomes currentTile.e. previousTile and currentTile are updated even
	/// when no edge is crossed.
	/// </summary>
	bool IsInDifferentTile()
	{
		Vector3 delta = MyTransform.position - currentTile.MyTransform.position;

		bool north = false;
		bool south = false;
		bool west = false;
		bool east = false;

		if (delta.y > tileSystem.tileDefaultSize / 2) {
			north = true;
		}
		else if(delta.y < -tileSystem.tileDefaultSize / 2) {
			south = true;
		}

		if (delta.x > tileSystem.tileDefaultSize / 2) {
			east = true;
		}
		else if(delta.x < -tileSystem.tileDefaultSize / 2) {
			west = true;
		}

		previousTile = currentTile;

		currentTile = GetNextTile(north, south, east, west);

		bool crossedEdge = false;
		if (north || south || west || east) {
			crossedEdge = true;
		}

		return crossedEdge;
	}

	/// <summary>
	/// North or south picks the row first, and east or west then picks the diagonal; with no flag
	/// set, the current tile is kept.
	/// </summary>
	HubTile GetNextTile(bool n, bool s, bool e, bool w)
	{
		HubTile hubTile;
		if (n) {
			if (e) {
				hubTile = currentTile.ne;
			}
			else if(w) {
				hubTile = currentTile.nw;
			}
			else{
				hubTile = currentTile.n;
			}
		}
		else if(s) {
			if (e) {
				hubTile = currentTile.se;
			}
			else if(w) {
				hubTile = currentTile.sw;
			}
			else{
				hubTile = currentTile.s;
			}
		}
		else if(e) {
			hubTile = currentTile.e;
		}
		else if(w) {
			hubTile = currentTile.w;
		}
		else{
			hubTile = currentTile;
		}

		return hubTile;
	}

	/// <summary>
	/// Only a free ball reacts. Touching the ship only lets goals attract the ball again, which
	/// lifts the block that KickOut set.
	/// </summary>
	void OnCollisionEnter2D(Collision2D collision)
	{
		if (isFree) {
			if (collision.gameObject.GetComponent<HubStarGoal>()) {
				isFree = false;
				MoveTo(collision.transform.position);
				ScaleDown();
				collider2D.enabled = false;
			}
			else if (collision.gameObject.GetComponent<HubBlackHole>()) {
				isFree = false;
				MoveTo(collision.transform.position);
				ScaleDown();
				collider2D.enabled = false;
				// The respawn waits four times the lock tween time, so the move and shrink have
				// finished first.
				Invoke("Respawn", 4 * lockingSpeed);
			}
			else if (collision.gameObject.GetComponent<HubShipManager>())
			{
				canBeAttracted = true;
			}
		}
	}

	void MoveTo(Vector3 position)
	{
		GetComponent<Rigidbody2D>().isKinematic = true;

		LeanTweenParams ltParams = new LeanTweenParams ();
		ltParams.easeType = lockingEaseType;
		LeanTween.move (gameObject, position, lockingSpeed, ltParams.ToHash ());
	}

	void ScaleDown()
	{
		LeanTween.scale (gameObject, Vector3.zero, lockingSpeed);
	}

	void ScaleUp()
	{
		LeanTween.scale (gameObject, originalScale, lockingSpeed);
	}

	void EnableCollider()
	{
		collider2D.enabled = true;
	}

	/// <summary>
	/// The collider comes back first. The position is set before the tile lookup so that
	/// UpdateParentTile parents to the new tile. The ball is back in play as a kicked out one.
	/// </summary>
	void Respawn()
	{
		EnableCollider();
		MyTransform.position = HubSpawnPoint.GetRandom().transform.position;
		currentTile = tileSystem.GetHubTileContainingPosition(MyTransform.position);
		previousTile = currentTile;
		UpdateParentTile();
		ScaleUp();
		GetComponent<Rigidbody2D>().isKinematic = false;
		isFree = true;
	}
}
