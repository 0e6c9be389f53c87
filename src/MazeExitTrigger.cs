/*
 * Tells the maze manager the first time the player enters this trigger and ignores every later
 * entry.
 */
using UnityEngine;

public class MazeExitTrigger : MonoBehaviour
{

    private bool isTrigger;

    private void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Player" & !isTrigger)
        {
            MazeMinigameManager.instance.MazeExitTriggered();
            isTrigger = true;
        }
    }
}
