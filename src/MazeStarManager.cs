/*
 * Sets up one collectible star and gives its reward when the ship touches it. Start attaches a
 * reward object at the star's centre: the reward generator's random reward once two or more stars
 * are collected, otherwise the prefab loaded from rewards/ and PlantType.Plant_GasStation. It adds
 * an idle particle and shrinks the star to zero scale, and ScaleUpStar later grows it back. The
 * move manager turns the collider off and on around drawing, and the first ship contact saves the
 * reward and reports the star.
 */
using UnityEngine;

public class MazeStarManager : MonoBehaviour {

	private int 		waypointIndex ;
	private bool		startfollow;
	private Collider 	myCollider;
	private Vector3		starOrgScale;
    private GameObject objectInstanceOfReward;
    private GameObject rewardParticleIdle;
    private bool thisStartIsAdd;
    void Awake()
    {
		// The scale is captured here, before Start sets it to zero, so ScaleUpStar can restore the
		// authored size.
		starOrgScale = transform.localScale;
    }
    public void Start()
    {
        if(MazeMinigameManager.instance.CollectedStars>=2)
        {

            objectInstanceOfReward = MazeMinigameManager.instance.RewardGenerator.RandomReward.gameObject;
            objectInstanceOfReward.SetActive(true);
            objectInstanceOfReward.transform.parent = transform;
            objectInstanceOfReward.transform.localPosition = Vector3.zero;
            objectInstanceOfReward.transform.eulerAngles = new Vector3(60, 0, 0);
            objectInstanceOfReward.transform.localScale = Vector3.one ;
            // The reward's own collider is turned off, so only the star's collider reacts to the
            // ship.
            objectInstanceOfReward.collider.enabled = false;
            rewardParticleIdle = Instantiate(Resources.Load("PickedFlowerIdle")) as GameObject;
            rewardParticleIdle.transform.parent = objectInstanceOfReward.transform;
            rewardParticleIdle.transform.localPosition = Vector3.zero;
            rewardParticleIdle.transform.localScale = Vector3.one;
            rewardParticleIdle.GetComponent<ParticleSystem>().startSize = 4.5f;
            rewardParticleIdle.GetComponent<ParticleSystem>().Play();
            transform.localScale = Vector3.zero;
            myCollider = GetComponent<Collider>();
            Debug.Log("AA");
        }
        else
        {
            objectInstanceOfReward = Instantiate(Resources.Load("rewards/" + PlantType.Plant_GasStation)) as GameObject;
            // If the prefab fails to load, the star keeps its authored scale and has no reward
            // attached.
            if (objectInstanceOfReward != null)
            {
                objectInstanceOfReward.transform.parent = transform;
                objectInstanceOfReward.transform.localPosition = Vector3.zero;
                objectInstanceOfReward.transform.eulerAngles = new Vector3(60, 0, 0);
                objectInstanceOfReward.transform.localScale = Vector3.one;
                objectInstanceOfReward.collider.enabled = false;
                rewardParticleIdle = Instantiate(Resources.Load("PickedFlowerIdle")) as GameObject;
                rewardParticleIdle.transform.parent = objectInstanceOfReward.transform;
                rewardParticleIdle.transform.localPosition = Vector3.zero * .01f;
                rewardParticleIdle.transform.localScale = Vector3.one;
                rewardParticleIdle.GetComponent<ParticleSystem>().startSize = 4.5f;
                rewardParticleIdle.GetComponent<ParticleSystem>().Play();
                transform.localScale = Vector3.zero;
                myCollider = GetComponent<Collider>();
            }
        }
    }

    void OnTriggerEnter(Collider col)
    {
        if(col==MazePandaController.instance.GetShipTransform.collider)
        {
            // Collection comes first, then the collider is turned off so the same contact cannot
            // fire again.
            AddStar();
        startfollow = true;
        DisableCollider();
        }
    }
    void AddStar()
    {
        // This flag makes collection happen once: the particle is destroyed, the manager counts
        // the star, and the reward is saved as FirstTimeInBag and shown in the UI a single time,
        // even if the ship enters again.
        if (!thisStartIsAdd)
        {
        Destroy(rewardParticleIdle);
		EvsaTecHelper.PlayOneShot("event:/SFX/global/globalPickPlant", Camera.main.transform.position);
        MazeMinigameManager.instance.StarCollected();
        RewardLoaderSaver.GetInstance().SaveReward(objectInstanceOfReward.GetComponent<Reward>(), RewardCollectStatus.FirstTimeInBag);
        ((InGameUISpace)InGameUI.inGameUI).ShowCollectHide(objectInstanceOfReward.GetComponent<Reward>());
        thisStartIsAdd = true;
        }
    }

	void Disappear () 
	{
		gameObject.SetActive(false);
	}

	public void EnableCollider()
	{
		myCollider.enabled = true;
	}

	public void DisableCollider()
	{

		myCollider.enabled = false;
	}

	/// <summary>
	/// Tweens from the current scale, which is zero after Start, to the scale saved in Awake over
	/// one second with a cubic ease-out.
	/// </summary>
	public void ScaleUpStar()
	{
		LeanTweenParams ltParams = new LeanTweenParams();
		ltParams.easeType = LeanTweenType.easeOutCubic;
		LeanTween.scale(gameObject,starOrgScale,1,ltParams.ToHash());
	}

	void Update()
	{
	}

}
