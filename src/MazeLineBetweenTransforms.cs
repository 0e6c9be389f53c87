/*
 * Stretches this two-point LineRenderer from a fixed start transform to the first pending point of
 * the move manager's drawn path. While the path is empty or its first point is the zero vector,
 * the line stays where it was last set.
 */
using UnityEngine;

public class MazeLineBetweenTransforms : MonoBehaviour
{
    [SerializeField]
    private MazeMoveManager mazeMoveManager;
    [SerializeField]
    private Transform startlinePoint;
    [SerializeField]
    private LineRenderer endlinePoint;
    private LineRenderer thisLineRenderer;

    // Use this for initialization
    private void Start()
    {
        thisLineRenderer = GetComponent<LineRenderer>();
    }

    // Update is called once per frame
    private void Update()
    {
        if (mazeMoveManager.LinePoints.Count > 0 && mazeMoveManager.LinePoints[0] != Vector3.zero)
        {
            thisLineRenderer.SetPosition(0, startlinePoint.position);
            thisLineRenderer.SetPosition(1, mazeMoveManager.LinePoints[0]);
        }
        else
        {
        }
    }
}
