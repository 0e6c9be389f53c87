/*
 * Reveals reward collectables that already exist in the scene by switching them on rather than
 * instantiating them. GenerateRandomCollectable asks RewardLoaderSaver which CollectableType names
 * are not yet saved and shows one of them. GenerateCollectableFistTime adds the collectable to a
 * list that is never cleared, spawns a one-off particle for its type and sets it to zero scale.
 * After 1.4 s, every listed collectable is scaled to one. SetFirstTimeParticle then hands each
 * stored particle to the collectable of matching type. One instance is kept in the static
 * rewardGenerator.
 */
using System.Collections.Generic;
using UnityEngine;

public class RewardGeneratorInSpaceship : MonoBehaviour {

    [SerializeField]
    private Collectable[] collectablePrefabs;

    [SerializeField]
    private GameObject bagpackPos;

    [SerializeField]
    private ParticleSystem particleBagpackEffect;



    private List<Collectable> collectablesToChange = new List<Collectable>();
    private LeanTweenParams ltParam = new LeanTweenParams();

    public static RewardGeneratorInSpaceship rewardGenerator { get; private set; }

    //the bolleans for the first time collectables
    private bool effectofBallWasAdd = false;
    private bool effectofBalloonWasAdd = false;
    private bool effectofTrophyWasAdd = false;
    private bool effectofPyramidWasAdd = false;
    private bool effectofFlower_vaseWasAdd = false;

    //the particles of the collectables
    private ParticleSystem particleOnItemEffectBall;
    private ParticleSystem particleOnItemEffectBalloon;
    private ParticleSystem particleOnItemEffectTrophy;
    private ParticleSystem particleOnItemEffectPyramid;
    private ParticleSystem particleOnItemEffectFlower_vase;

    /// <summary>
    /// A second instance removes only this component, not its GameObject, so the first one stays
    /// registered as rewardGenerator.
    /// </summary>
    private void Awake() {
        if (rewardGenerator == null) {
            rewardGenerator = this;
        } else {
            Destroy(this);
        }
    }

    /// <summary>
    /// Only the registered instance clears the static reference, so destroying a duplicate leaves
    /// it in place.
    /// </summary>
    private void OnDestroy() {
        if (this == rewardGenerator) {
            rewardGenerator = null;
        }
    }


    /// <summary>
    /// Returns null after a warning once every enum value is saved; otherwise picks an index from 0
    /// to Count - 1 through Mathf2.BetterRandomInt.
    /// </summary>
    public Collectable GenerateRandomCollectable() {
        List<CollectableType> remaining = GetRemainingCollectable();

        Collectable result = null;
        if (remaining.Count > 0) {
            result = GenerateCollectable(remaining[Mathf2.BetterRandomInt(0, remaining.Count - 1)]);
        } else {
            Debug.LogWarning("Every collectable have been collected");
        }

        return result;
    }

    //just show the already existent collectable
    public Collectable GenerateCollectable(CollectableType aCollectableType) {
        Collectable collectable = GetCollectablePrefab(aCollectableType);
        collectable.gameObject.SetActive(true);

        return collectable;
    }

    //called to generate an collectable for the first time and make the ilumination in it
    public Collectable GenerateCollectableFistTime(CollectableType aCollectableType) {
        Collectable collectable = GetCollectablePrefab(aCollectableType);
        // An entry is added on every call, so a type requested twice appears twice in the list.
        collectablesToChange.Add(collectable);


        LoadCollectableForFirstTime(collectable);
        return collectable;
    }


    /// <summary>
    /// Load new reward
    /// </summary>
    /// <param name="collectable"></param>
    private void LoadCollectableForFirstTime(Collectable collectable) {
        // Only the collectable passed in is revealed; the queued others were revealed when they
        // came.
        foreach (Collectable toChange in collectablesToChange) {
            if (toChange != collectable) {
                continue;
            }

            if (toChange.collectableType == CollectableType.Ball) {
                // The per-type flag means the particle is created at most once for the lifetime of
                // this component; later calls for that type keep the stored reference.
                if (!effectofBallWasAdd) {
                    effectofBallWasAdd = true;
                    particleOnItemEffectBall = Instantiate(particleBagpackEffect) as ParticleSystem;
                    // Instantiate without a parent puts the particle at the scene root, so
                    // localPosition is a world position: a collectable at (1, 2, 3) gets its Ball
                    // particle at (1, 2.2, 2.4).
                    particleOnItemEffectBall.transform.localPosition = new Vector3(collectable.transform.position.x,
                        collectable.transform.position.y + 0.2f,
                        collectable.transform.position.z - 0.6f);
                    Debug.Log("Ball reward");
                }

            } else if (toChange.collectableType == CollectableType.Balloon) {
                if (!effectofBalloonWasAdd) {
                    effectofBalloonWasAdd = true;
                    particleOnItemEffectBalloon = Instantiate(particleBagpackEffect) as ParticleSystem;
                    particleOnItemEffectBalloon.transform.localPosition = new Vector3(collectable.transform.position.x,
                        collectable.transform.position.y + 0.2f,
                        collectable.transform.position.z - 0.6f);
                    Debug.Log("Balloon reward");
                }
            } else if (toChange.collectableType == CollectableType.Flower_vase) {
                if (!effectofFlower_vaseWasAdd) {
                    effectofFlower_vaseWasAdd = true;
                    particleOnItemEffectFlower_vase = Instantiate(particleBagpackEffect) as ParticleSystem;
                    // Flower_vase and Trophy use their own offsets, (0, 0.5, -0.4) and (0.07, 0,
                    // -0.4), where the other types use (0, 0.2, -0.6).
                    particleOnItemEffectFlower_vase.transform.localPosition = new Vector3(collectable.transform.position.x,
                        collectable.transform.position.y + 0.5f,
                        collectable.transform.position.z - 0.4f);
                }

            } else if (toChange.collectableType == CollectableType.Pyramid) {
                if (!effectofPyramidWasAdd) {
                    effectofPyramidWasAdd = true;
                    particleOnItemEffectPyramid = Instantiate(particleBagpackEffect) as ParticleSystem;
                    particleOnItemEffectPyramid.transform.localPosition = new Vector3(collectable.transform.position.x,
                        collectable.transform.position.y + 0.2f,
                        collectable.transform.position.z - 0.6f);
                }

            } else if (toChange.collectableType == CollectableType.Trophy) {
                if (!effectofTrophyWasAdd) {
                    effectofTrophyWasAdd = true;
                    particleOnItemEffectTrophy = Instantiate(particleBagpackEffect) as ParticleSystem;
                    particleOnItemEffectTrophy.transform.localPosition = new Vector3(collectable.transform.position.x + 0.07f,
                        collectable.transform.position.y,
                        collectable.transform.position.z - 0.4f);
                    Debug.Log("Trophy reward");
                }
            }


            toChange.gameObject.SetActive(true);
            toChange.gameObject.SetActive(true);
            // Zero scale hides the collectable until MakeCollectableScaleUP grows it; a duplicated
            // list entry schedules the invoke once per match.
            toChange.transform.localScale = Vector3.zero * 0.01f;
            Invoke("MakeCollectableScaleUP", 1.4f);
        }
        // This runs after the loop, so a particle created above is already stored when it is
        // handed to the collectables.
        SetFirstTimeParticle();
    }


    private void MakeCollectableScaleUP() {
        // Scales every collectable ever added to the list, so ones revealed earlier are tweened
        // toward one again as well.
        foreach (Collectable toChange in collectablesToChange) {
            LeanTween.scale(toChange.gameObject, Vector3.one, 1.0f);
        }
    }


    /// <summary>
    /// return reward Prefab type based on "aCollectableType" parameter 
    /// </summary>
    /// <param name="aCollectableType"></param>
    /// <returns></returns>
    private Collectable GetCollectablePrefab(CollectableType aCollectableType) {
        // Returns the first entry whose type matches, or null when none does.
        Collectable result = null;

        for (int i = 0; i < collectablePrefabs.Length; i++) {
            if (collectablePrefabs[i].collectableType == aCollectableType) {
                result = collectablePrefabs[i];
                break;
            }
        }

        return result;
    }

    /// <summary>
    /// Get remaining Collectables to get
    /// </summary>
    /// <returns></returns>
    private List<CollectableType> GetRemainingCollectable() {
        // A type counts as collected when its enum name is a key; with keys Ball and Trophy, for
        // example, every other CollectableType value is returned.
        var collectables = RewardLoaderSaver.GetInstance().GetRewardDictionary(typeof(Collectable));
        var remaining = new List<CollectableType>();
        foreach (var value in System.Enum.GetValues(typeof(CollectableType))) {
            if (!collectables.ContainsKey(((CollectableType)value).ToString()))
                remaining.Add((CollectableType)value);
        }
        return remaining;
    }

    /// <summary>
    /// Types whose particle has not been created yet get null, which replaces any value the
    /// collectable held before.
    /// </summary>
    public void SetFirstTimeParticle() {
        for (int i = 0; i < collectablePrefabs.Length; i++) {
            Collectable collectable = collectablePrefabs[i];
            if (collectable.collectableType == CollectableType.Ball) {
                collectable.firstTimeParticle = particleOnItemEffectBall;
            } else if (collectable.collectableType == CollectableType.Balloon) {
                collectable.firstTimeParticle = particleOnItemEffectBalloon;
            } else if (collectable.collectableType == CollectableType.Flower_vase) {
                collectable.firstTimeParticle = particleOnItemEffectFlower_vase;
            } else if (collectable.collectableType == CollectableType.Pyramid) {
                collectable.firstTimeParticle = particleOnItemEffectPyramid;
            } else if (collectable.collectableType == CollectableType.Trophy) {
                collectable.firstTimeParticle = particleOnItemEffectTrophy;
            }
        }
    }


}
