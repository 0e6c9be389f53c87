/*
 * Launches each ray's Rigidbody2D after a random delay of up to ten seconds. It moves at
 * startSpeed, perpendicular to the direction toward this object. Every physics step it bends by
 * angle degrees until it comes within distanceToCenter. There it is stopped, held two seconds, put
 * back at its start position and relaunched, so each ray loops indefinitely.
 */
using UnityEngine;
using System.Collections;

public class RayAttractor : MonoBehaviour
{	
	[SerializeField]
	private float startSpeed;
    [SerializeField]
    private GameObject[] rays;
    private Vector3[] startPositions;

    private Rigidbody2D[] physics;
	private Vector3 center;
    [SerializeField]
    private float angle;
    [SerializeField]
    private float distanceToCenter = 0.1f;

    void Awake() {
        int n = rays.Length;
        physics = new Rigidbody2D[n];
        startPositions = new Vector3[n];

        for (int i = 0; i < n; i++) {
            physics[i] = rays[i].GetComponent<Rigidbody2D>();
            startPositions[i] = physics[i].transform.position;
        }
            

        center = transform.position;
    }

	void Start() {
		for (int i = 0; i < rays.Length; i++) {
			StartCoroutine(StartMovement(i));
		}
	}

	IEnumerator StartMovement(int i) {
		float delay = UnityEngine.Random.Range(0.0f, 10.0f);
		
		yield return new WaitForSeconds(delay);
		
		// The direction to the center is turned 90 degrees about z: a ray directly right of the
		// center has direction (-1, 0), which becomes (0, -1), so it starts moving downward.
		physics[i].velocity = Quaternion.Euler(0.0f, 0.0f, 90.0f) * (center - rays[i].transform.position).normalized * startSpeed;
		
		yield return null;
	}

	void FixedUpdate() {
        for (int i = 0; i < rays.Length; i++) {
            // Only x and y are compared; the Vector2 casts drop z.
            if (((Vector2)physics[i].transform.position - (Vector2)center).magnitude > distanceToCenter) {
                physics[i].velocity = Quaternion.Euler(0.0f, 0.0f, -angle) * physics[i].velocity;
            }
            else if (physics[i].velocity != Vector2.zero) {
                // The reset stops the ray at once, so one reset coroutine starts per arrival.
                StartCoroutine(RayReachedEnd(i));
            }
        }
	}

    IEnumerator RayReachedEnd(int i) {
        physics[i].velocity = Vector2.zero;

        yield return new WaitForSeconds(2.0f);

        rays[i].SetActive(false);
        rays[i].transform.position = startPositions[i];
        rays[i].SetActive(true);

        StartCoroutine(StartMovement(i));

        yield return null;
    } 
}
