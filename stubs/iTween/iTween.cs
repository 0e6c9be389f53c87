// Stand-in for iTween (not iTween): ShakePosition, a real shake advanced by the player loop.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	class Shake { public GameObject target; public Vector3 home, amount; public float time, elapsed; }
	static List<Shake> shakes = new List<Shake>();

	static iTween()
	{
		Player.tickers.Add(Tick);
		Player.resetters.Add(() => shakes.Clear());
	}

	/// <summary>Options: "amount" (Vector3, the largest offset) or "x", "y", "z" (each axis's, default 0),
	/// "time" (seconds, default 1).</summary>
	public static void ShakePosition(GameObject target, Hashtable args)
	{
		shakes.Add(new Shake
		{
			target = target,
			home = target.transform.localPosition,
			amount = args["amount"] is Vector3 ? (Vector3)args["amount"] : new Vector3(Axis(args, "x"), Axis(args, "y"), Axis(args, "z")),
			time = args["time"] is float ? (float)args["time"] : 1
		});
	}

	static float Axis(Hashtable args, string name) { return args[name] is float ? (float)args[name] : 0; }

	static void Tick()
	{
		foreach (Shake s in shakes.ToArray())
		{
			if (s.target == null) { shakes.Remove(s); continue; }
			s.elapsed += Time.deltaTime;
			float left = 1 - Mathf.Clamp01(s.elapsed / s.time);
			Vector3 a = s.amount * left;
			s.target.transform.localPosition = s.home + new Vector3(Random.Range(-a.x, a.x), Random.Range(-a.y, a.y), Random.Range(-a.z, a.z));
			if (left <= 0) { s.target.transform.localPosition = s.home; shakes.Remove(s); }
		}
	}
}
