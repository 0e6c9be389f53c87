using System;
using System.Collections.Generic;
using UnityEngine;
using Vectrosity;

/// <summary>
/// This is one Vectrosity line parented to a hub tile, with points kept relative to the line
/// object.
/// </summary>
public class WormLine
{
	/** list of points that make up the line as of now*/
	private List<Vector3> points;

	/** VectrosityLine that creates the final line graphics for rendering*/
	private VectorLine line;

	/** The vectorline parent transform (of the spaceship tile)*/
	private Transform lineParent;

	/** Constructor for the Worm Line class
	 * 
	 * 	@params		material			The material to use for the line graphic
	 * 				width				Line wifth
	 * 				maxWeldDistance		Distance for the parts of the line not covered to be covered
	 * 				parent				Parent {Tile} transform
	 */
	public WormLine(Material material,float lineWidth, float maxWeldDistance, Transform parent)
	{
		// create and setup line using given and defualt parameters
		line = new VectorLine ("WormVectorLine",
		                       new Vector3[]
		                       {
									Vector3.zero,
									Vector3.zero
								},
								material,
								lineWidth,
								LineType.Continuous,
								Joins.Weld);

		// set and calculate texture scale for uv purposes
		line.textureScale = (float)material.mainTexture.width / material.mainTexture.height;

		// set the weld distance
		line.maxWeldDistance = maxWeldDistance;

		// set the parent and initialize position and offsets for the graphics to be on the correct depth place of the wm
		line.vectorObject.transform.parent = parent;
		lineParent = parent;
		line.vectorObject.transform.localPosition = Vector3.zero;
		// The line is pushed 0.1 along Z, which places it behind the head.
		line.vectorObject.transform.position += new Vector3 (0, 0, 0.1f);

		// create the points list
		points = new List<Vector3> ();
	}

	/** Adds a point to the worm line
	 * 
	 * 	@params		newPoint		the new point to be added to the line in local space
	 */
	public void AddPoint(Vector3 newPoint)
	{
		// add point and update line
		points.Add (newPoint);
		SetGraphicPoints ();
	}

	/** Removes a point from the worm line
	 * 
	 * 	@return		the removed point in world space (for dynamic transation between limbs)		
	 */
	public Vector3 RemovePoint()
	{
		// if atleast one point is there then return its worldspace position and update the line
		if(points.Count > 0)
		{
			// Points are local offsets, so adding the line's world position turns them back into
			// world space.
			Vector3 lastPoint = points[points.Count - 1] + line.vectorObject.transform.position;
			points.RemoveAt(points.Count - 1);
			SetGraphicPoints ();
			return lastPoint;
		}
		// Vector3.zero is the empty signal, so a real point exactly at the world origin would be
		// read as empty.
		return Vector3.zero;
	}

	/** returns the position of the line itself in WS*/
	public Vector3 GetPositionOfTheLine()
	{
		return line.vectorObject.transform.position;
	}

	public Transform GetParentTileTransform()
	{
		return lineParent;
	}

	/** Destroy and cleans up the line and the game objects*/
	public void Destroy()
	{
		points = null;
		UnityEngine.Object.Destroy (line.vectorObject);
		line = null;
	}

	/** Updates the resizing and the points for the line using the current points list*/
	private void SetGraphicPoints()
	{
		// Fewer than two points cannot form a segment, so the line is zeroed instead.
		if(points.Count > 1)
		{
			line.Resize(points.Count);
			
			Vector3[] pointsArray = points.ToArray();
			
			line.points3 = pointsArray;
		}
		else
		{
			line.ZeroPoints();
		}
		
		line.Draw3D ();
	}
}
