/*
 * Shows one randomly chosen planet and cycles it. MovePlanetToRandomPoint eases it out to a random
 * point. The completion callback then hides it and parks a newly picked planet at zero scale under
 * the spawn transform. MovePlanetBackToOrginalPosition reparents that planet here and tweens it
 * back. The return always uses the position and scale captured from the first planet in Awake, and
 * planetIsonComeFromPosition limits the swap to once per trip until the next return clears it.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlanetInSpaceShip : MonoBehaviour {

    [SerializeField]
    private List<Transform> pointsToMovePlanet;

    [SerializeField]
    private List<GameObject> planets;


    [SerializeField]
    private Transform transfromForPlanetsToComeFrom;

    private GameObject planet;
    private bool planetIsonComeFromPosition;
    private Vector3 planetOrginalPos;
    private Vector3 planetOrginalScale;
    private int randomPlanet;


    public void Awake() {
        // Random.Range with ints excludes the upper bound, so this is a valid index; an empty list
        // makes the indexing throw.
        randomPlanet = Random.Range(0, planets.Count);
        planet = planets[randomPlanet];
        planet.SetActive(true);

        planetOrginalPos = planet.transform.position;
        planetOrginalScale = planet.transform.localScale;
    }

    public Vector3 PlanetOrginalPos {
        get {
            return planetOrginalPos;
        }
    }

    public void MovePlanetToRandomPoint() {
        int randomPoint = Random.Range(0, pointsToMovePlanet.Count);

        LeanTween.cancel(gameObject);
        LeanTweenParams options = new LeanTweenParams();
        options.easeType = LeanTweenType.easeInCubic;
        // LeanTween calls this method by name on onCompleteTarget when the 2 second move ends.
        options.onComplete = "OnMovePlanetToRandomPointComplete";
        options.onCompleteTarget = this.gameObject;
        LeanTween.move(planet, pointsToMovePlanet[randomPoint].position, 2.0f, options.ToHash());
    }

    public void OnMovePlanetToRandomPointComplete() {
        if (!planetIsonComeFromPosition) {
            planet.transform.parent = transfromForPlanetsToComeFrom;
            planet.transform.localPosition = Vector3.zero;
            planet.transform.localScale = Vector3.zero;
            planet.SetActive(false);
            // The new pick may be the planet that was just hidden, in which case it is simply
            // shown again.
            randomPlanet = Random.Range(0, planets.Count);
            planet = planets[randomPlanet];
            planet.SetActive(true);
            planet.transform.parent = transfromForPlanetsToComeFrom;
            planet.transform.localPosition = Vector3.zero;
            planet.transform.localScale = Vector3.zero;
            planetIsonComeFromPosition = true;
            Debug.Log("OnMovePlanetToRandomPointComplete");
        }
    }

    public void MovePlanetBackToOrginalPosition() {
        // Parenting back under this object undoes the spawn parenting, and the flag reset lets the
        // next completed move swap planets again.
        planet.transform.parent = transform;
        planetIsonComeFromPosition = false;
        int randomPoint = Random.Range(0, pointsToMovePlanet.Count);

        LeanTween.cancel(gameObject);
        LeanTweenParams options = new LeanTweenParams();
        options.easeType = LeanTweenType.easeOutBack;
        options.onCompleteTarget = this.gameObject;

        // The offset is added to the first scale each return, so it does not drift; for example
        // 1.0 becomes 0.97 after an offset of -0.03.
        float scaleNumber = Random.Range(-0.05f, 0.03f);
        Vector3 returnScale = new Vector3(planetOrginalScale.x + scaleNumber, planetOrginalScale.y + scaleNumber, planetOrginalScale.z + scaleNumber);
        LeanTween.scale(planet, returnScale, 1.20f);
        // The scale and move tweens run together, so the planet finishes growing at 1.2 s and
        // arrives at 1.3 s.
        LeanTween.move(planet, planetOrginalPos, 1.30f);
    }
}
