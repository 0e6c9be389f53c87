/*
 * Projects the bounds' min-x/max-y and max-x/min-y corners to screen pixels at z 0, then builds a
 * Rect whose y is measured down from the screen's top edge.
 */
using UnityEngine;

public static class BoundsExtensions
{
    public static Rect ToScreenSpace(this Bounds bounds, Camera camera)
    {
        Vector3 topLeft = camera.WorldToScreenPoint(new Vector3(bounds.min.x, bounds.max.y, 0)); // top left
        Vector3 topRight = camera.WorldToScreenPoint(new Vector3(bounds.max.x, bounds.min.y, 0)); // bottom right

        return new Rect(topLeft.x, Screen.height - topLeft.y, topRight.x - topLeft.x, topLeft.y - topRight.y);
    }
}
