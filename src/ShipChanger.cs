/*
 * Draws two GUI buttons that switch between the maths and physics GameObjects, turning one on and
 * the other off.
 */
using UnityEngine;

public class ShipChanger : MonoBehaviour
{
	public GameObject mathsGameObject;
	public GameObject physicsGameObject;

	public void OnGUI ()
	{
		if(GUILayout.Button(new GUIContent("Activate physics")))
		{
			mathsGameObject.SetActive(false);
			physicsGameObject.SetActive(true);
		}

		if(GUILayout.Button(new GUIContent("Activate maths")))
		{
			mathsGameObject.SetActive(true);
			physicsGameObject.SetActive(false);
		}
	}
}
