/*
 * Pulls nearby balls in, holds those that hit it, and tweens a light on while it holds any. Each
 * Update gives every attractable ball within distanceToAttractABall an impulse toward the goal. A
 * ball that collides is stored and reparented to the goal's own parent. A hit from the ship's
 * mini-game trigger collider kicks a random stored ball back out and turns the light off once none
 * are left.
 */
using UnityEngine;

public class HubStarGoal : HubObject 
{

	[SerializeField]
	private GameObject light;
		
	[SerializeField]
	private float lightTurnOnOffSpeed = 1;
	
	[SerializeField]
	private LeanTweenType easeType = LeanTweenType.easeInQuad;

	[SerializeField]
	private float attractionForce = 10f;

	[SerializeField]
	private float distanceToAttractABall = 10f;
	
	private float sqrDistanceToAttractBall;
	private Vector3 originalScale;
	private System.Collections.Generic.List<HubStarBall> ballsInside = new System.Collections.Generic.List<HubStarBall>();
	
	void Awake()
	{
		originalScale = light.transform.localScale;

		// Squared once so range tests skip the square root; the default 10 gives 100.
		sqrDistanceToAttractBall = distanceToAttractABall * distanceToAttractABall;
	}
	
	// Use this for initialization
	void Start () 
	{
		TurnLightOff();
	}
	
	// Update is called once per frame
	void Update () 
	{
		foreach(HubStarBall ball in HubStarBall.GetAllBalls())
		{
			if (IsInRange(ball.MyTransform.position)) {
				if(ball.CanBeAttracted()){
					// The cast to Vector2 drops z, so the pull aims at the goal's position on the
					// z = 0 plane.
					ball.AddForceTowards(attractionForce, (Vector2)MyTransform.position);
				}
			}
		}
	}

	bool IsInRange(Vector3 position)
	{
		if ((position - MyTransform.position).sqrMagnitude < sqrDistanceToAttractBall) {
			return true;
		}

		return false;
	}

	void TurnLightOn()
	{
		LeanTweenParams ltParams = new LeanTweenParams ();
		ltParams.easeType = easeType;
		LeanTween.scale (light, originalScale, lightTurnOnOffSpeed, ltParams.ToHash ());
	}
	
	void TurnLightOff()
	{
		LeanTweenParams ltParams = new LeanTweenParams ();
		ltParams.easeType = easeType;
		LeanTween.scale (light, Vector3.zero, lightTurnOnOffSpeed, ltParams.ToHash ());
	}
	
	void OnCollisionEnter2D(Collision2D collision)
	{
		HubShipManager ship = collision.gameObject.GetComponent<HubShipManager>();
		if (ship && ballsInside.Count > 0 && ship.GetTriggerMiniGameCollider() == collision.collider) {
			var ball = ballsInside[UnityEngine.Random.Range(0, ballsInside.Count)];
			ball.MyTransform.parent = null;
			// The kick direction is the reversed unit relative velocity of this hit.
			ball.KickOut(-collision.relativeVelocity.normalized);
			
			ballsInside.Remove(ball);
			
			if (ballsInside.Count == 0) {
				TurnLightOff();
			}
		}
		
		HubStarBall starBall = collision.gameObject.GetComponent<HubStarBall>();
		if (starBall) {
			ballsInside.Add(starBall);
			starBall.MyTransform.parent = MyTransform.parent;
			
			TurnLightOn();
		}
	}

	void OnDrawGizmos()
	{
		Gizmos.DrawWireSphere(MyTransform.position, distanceToAttractABall);
	}
}
