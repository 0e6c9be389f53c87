// Stand-in for Ultimate Rope Editor (not the library): a rope keeps its start and its extension;
// nothing is simulated or drawn.
using UnityEngine;

public class UltimateRope : MonoBehaviour
{
	public enum ERopeExtensionMode { CoilRotationIncrement, LinearExtensionIncrement }
	public GameObject RopeStart;
	internal float extension;
	public bool ExtendRope(ERopeExtensionMode mode, float increment)
	{
		extension = Mathf.Max(0, extension + increment);
		return true;
	}
}

public class UltimateRopeLink : MonoBehaviour { }
