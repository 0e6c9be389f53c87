/*
 * Runs a maze minigame. Start shows one maze from a list, picked at random or set in the
 * inspector, and counts stars toward a target. On exit it plays a sound, tweens the camera's local
 * y while fading objects in and moving the spaceship back to where it started. When the zoom tween
 * ends, it stops the looping sound and hands off to the way-out object.
 */
using System.Collections.Generic;
using UnityEngine;
 
public class MazeMinigameManager : MonoBehaviour
{
    /// <summary>
    /// Set at the end of Start and cleared in OnDestroy only while it still points here, so a newer
    /// manager isn't wiped by an older one.
    /// </summary>
    public static MazeMinigameManager instance;
    
    [SerializeField] RewardGenerator rewardGenerator;
    [SerializeField] RewardController mazeRewardController;

    [SerializeField] MazeMoveManager mazeMoveManager;
    [SerializeField] MazeWayOut mazeWayOut;

    [SerializeField] Camera cameraToZoom;
    [SerializeField] float cameraZoomFrom;
    [SerializeField] float cameraZoomTo;
    [SerializeField] float cameraZoomTime = 2f;

    [SerializeField] GameObject gameObjectsToMoveToMaze;
    [SerializeField] GameObject spaceship;
    [SerializeField] Transform spaceshipPointToMove;

    [SerializeField] List<GameObject> objectsToFade;
    [SerializeField] GameObject planetToRotate;
    [SerializeField] float planetFadeTime = 2f;
    [SerializeField] float rotateMazeAngle;

    [SerializeField] bool enableOnStart;
    [SerializeField] bool enableMazeSelection;
    [SerializeField] int SelectMazeToGenerate;
    [SerializeField] GameObject[] mazeStars;
    [SerializeField] GameObject[] scoreStars;
    [SerializeField] List<GameObject> mazes;
    [SerializeField] List<GameObject> wayPoints;

    /// <summary>
    /// Candidate indices into mazes; a random pick only works if mazes holds at least twelve
    /// entries.
    /// </summary>
    List<int> mazeNumList = new List<int> { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11};
    public RewardGenerator RewardGenerator { get { return rewardGenerator; } set { rewardGenerator = value; } }
    public List<GameObject> ObjectsToFade { get { return objectsToFade; } set { objectsToFade = value; } }
    public List<GameObject> WayPoints { get { return wayPoints; } set { wayPoints = value; } }
    public int RandomeMazeNumber { get { return randomeMazeNumber; } set { randomeMazeNumber = value; } }
    public int CollectedStars { get { return collectedStars; } set { collectedStars = value; } }
    int randomeMazeNumber;

    Vector3 spaceshipOrginalPos;

    public int starsToCollect;
    int collectedStars;

    public void Start()
    {
        GenerateRandomMaze();
        mazeMoveManager.EnabelLineDrawing = enableOnStart;

        // Recorded after GenerateRandomMaze has moved things, so the exit tween returns the
        // spaceship to this spot.
        spaceshipOrginalPos = spaceship.transform.position;

        Application.targetFrameRate = 60;

        instance = this;
        collectedStars = 0;
        DeactivateStarsScore();
    }

    void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }

    void DeactivateStarsScore()
    {
        for (int i = 0; i < scoreStars.Length; i++)
        {
            scoreStars[i].SetActive(false);
        }
    }

    public void StarCollected()
    {
        collectedStars++;
        MazeStarsController.instance.EnableRandomStar();
    }

    public bool CheckIfRequiredAmountIsCollected()
    {
        // Exact match: with starsToCollect 3, a count of 4 returns false.
        if (collectedStars == starsToCollect)
        {
            return true;
        }
        return false;
    }

    public void MazeExitTriggered()
    {
        if(mazeMoveManager != null)
            mazeMoveManager.ResetMovement();

        EvsaTecHelper.PlayOneShot("event:/SFX/maze/mazeZenleTixPopsOut", Camera.main.transform.position);

        // The completion callback is named by string, so renaming MazeZoomOutCompleted would
        // silently stop the hand-off to mazeWayOut.
        LeanTweenParams args = new LeanTweenParams();
        args.easeType = LeanTweenType.easeOutCubic;
        args.onComplete = "MazeZoomOutCompleted";
        args.onCompleteTarget = this.gameObject;

        // The eased value runs from cameraZoomFrom to cameraZoomTo over cameraZoomTime and is fed
        // to UpdateCameraZoomValue on each step.
        LeanTween.value(gameObject, UpdateCameraZoomValue, cameraZoomFrom, cameraZoomTo, cameraZoomTime, args.ToHash());

        foreach(GameObject obj in objectsToFade)
        {
            obj.SetActive(true);
            // Objects are activated first, since an inactive object would not show the fade.
            LeanTween.alpha(obj, 1, planetFadeTime);
        }

        LeanTween.move(spaceship, spaceshipOrginalPos, 2.2f);
    }

    public void UpdateCameraZoomValue(float zoomValue)
    {
        cameraToZoom.transform.localPosition = cameraToZoom.transform.localPosition.CopyChangeY(zoomValue);
    }

    public void MazeZoomOutCompleted()
    {
        MazeMinigame.instance.loop.Stop(FMOD.Studio.STOP_MODE.IMMEDIATE);

        mazeWayOut.MoveOutOfThePlanet();
    }

    public void GenerateRandomMaze()
    {
        foreach(GameObject _maze in mazes)
        {
            _maze.SetActive(false);
        }

        RandomList<int> rndList = new RandomList<int>(mazeNumList);

        if(enableMazeSelection)
        {
            // The inspector value is 1-based: 3 selects mazes[2], while 0 would give index -1.
            randomeMazeNumber = SelectMazeToGenerate-1;
        }
        else
        {
            randomeMazeNumber = rndList.GetAny();
        }

        // Only x follows the chosen maze; y and z keep their current values.
        gameObjectsToMoveToMaze.transform.position = gameObjectsToMoveToMaze.transform.position.CopyChangeX(mazes[randomeMazeNumber].transform.position.x);
        mazes[randomeMazeNumber].SetActive(true);
        // True from index 6 (the seventh maze) upward: 6 + 1 = 7 > 6. Those mazes pull the main
        // camera to local z -0.4 and turn the planet 180 degrees about y.
        if(randomeMazeNumber + 1 > 6)
        {
            Camera.main.transform.localPosition = new Vector3(Camera.main.transform.localPosition.x, Camera.main.transform.localPosition.y, -0.4f);
            planetToRotate.transform.eulerAngles = new Vector3(0f, 180f, 0f);
        }
    }

    void AudioOnTVchannels()
    {
    }
}
