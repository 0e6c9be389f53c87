// Stand-in for LeanTween 1.x (not LeanTween): real tweens of position, rotation, scale, alpha and
// values, advanced by the player loop each frame, eased, and calling onComplete by method name on
// onCompleteTarget (or the tweened object) with onCompleteParam.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public enum LeanTweenType
{
	notUsed, linear, easeInQuad, easeOutQuad, easeInOutQuad, easeInCubic, easeOutCubic, easeOutQuart,
	easeInSine, easeOutExpo, easeOutBack, easeOutBounce, easeInElastic, easeOutElastic, animationCurve
}

public class LeanTween : MonoBehaviour
{
	class Tween
	{
		public int id;
		public GameObject target;
		public float time, elapsed;
		public Vector3 from, to;
		public Action<Vector3> apply;
		public Hashtable options;
	}

	static List<Tween> tweens = new List<Tween>();
	static int lastId;

	static LeanTween()
	{
		Player.tickers.Add(Tick);
		Player.resetters.Add(() => tweens.Clear());
	}

	/// <summary>
	/// Only the ease, onComplete, onCompleteTarget and onCompleteParam keys of options are ever
	/// read. Other keys such as delay, which LeanTween honours, have no effect in this stub.
	/// </summary>
	static int Add(GameObject go, Vector3 from, Vector3 to, float time, Hashtable options, Action<Vector3> apply)
	{
		Tween t = new Tween { id = ++lastId, target = go, from = from, to = to, time = time, options = options ?? new Hashtable(), apply = apply };
		tweens.Add(t);
		return t.id;
	}

	static void Tick()
	{
		foreach (Tween t in tweens.ToArray())
		{
			if (!tweens.Contains(t)) continue;
			if (t.target == null) { tweens.Remove(t); continue; }
			t.elapsed += Time.deltaTime;
			float k = t.time <= 0 ? 1 : Mathf.Clamp01(t.elapsed / t.time);
			float e = Ease(t.options, k);
			t.apply(t.from + (t.to - t.from) * e);
			if (k < 1) continue;
			tweens.Remove(t);
			Complete(t);
		}
	}

	static void Complete(Tween t)
	{
		object onComplete = t.options["onComplete"];
		if (onComplete is Action) { ((Action)onComplete)(); return; }
		if (!(onComplete is string)) return;
		GameObject receiver = t.options["onCompleteTarget"] as GameObject ?? t.target;
		if (receiver == null) return;
		object param = t.options["onCompleteParam"];
		foreach (MonoBehaviour mb in receiver.GetComponents<MonoBehaviour>())
		{
			if (param == null) Player.Send(mb, (string)onComplete); else Player.Send(mb, (string)onComplete, param);
		}
	}

	static float Ease(Hashtable options, float k)
	{
		object ease = options["ease"];
		if (ease is AnimationCurve) return ((AnimationCurve)ease).Evaluate(k);
		LeanTweenType type = ease is LeanTweenType ? (LeanTweenType)ease : LeanTweenType.linear;
		const float p = 0.3f;
		switch (type)
		{
			case LeanTweenType.easeInQuad: return k * k;
			case LeanTweenType.easeOutQuad: return k * (2 - k);
			case LeanTweenType.easeInOutQuad: return k < 0.5f ? 2 * k * k : -1 + (4 - 2 * k) * k;
			case LeanTweenType.easeInCubic: return k * k * k;
			case LeanTweenType.easeOutCubic: return 1 + (k - 1) * (k - 1) * (k - 1);
			case LeanTweenType.easeOutQuart: return 1 - Mathf.Pow(1 - k, 4);
			case LeanTweenType.easeInSine: return 1 - Mathf.Cos(k * Mathf.PI / 2);
			case LeanTweenType.easeOutExpo: return k >= 1 ? 1 : 1 - Mathf.Pow(2, -10 * k);
			case LeanTweenType.easeOutBack: return 1 + 2.70158f * Mathf.Pow(k - 1, 3) + 1.70158f * Mathf.Pow(k - 1, 2);
			case LeanTweenType.easeOutBounce:
				if (k < 1 / 2.75f) return 7.5625f * k * k;
				if (k < 2 / 2.75f) { k -= 1.5f / 2.75f; return 7.5625f * k * k + 0.75f; }
				if (k < 2.5f / 2.75f) { k -= 2.25f / 2.75f; return 7.5625f * k * k + 0.9375f; }
				k -= 2.625f / 2.75f; return 7.5625f * k * k + 0.984375f;
			case LeanTweenType.easeInElastic: return k <= 0 || k >= 1 ? k : -Mathf.Pow(2, 10 * (k - 1)) * Mathf.Sin((k - 1 - p / 4) * 2 * Mathf.PI / p);
			case LeanTweenType.easeOutElastic: return k <= 0 || k >= 1 ? k : Mathf.Pow(2, -10 * k) * Mathf.Sin((k - p / 4) * 2 * Mathf.PI / p) + 1;
			default: return k;
		}
	}

	public static float easeInSine(float start, float end, float val) { return start + (end - start) * (1 - Mathf.Cos(val * Mathf.PI / 2)); }

	public static void cancel(GameObject go) { tweens.RemoveAll(t => t.target == go); }

	public static int move(GameObject go, Vector3 to, float time) { return move(go, to, time, null); }
	public static int move(GameObject go, Vector3 to, float time, Hashtable options)
	{
		return Add(go, go.transform.position, to, time, options, v => go.transform.position = v);
	}
	public static int moveLocal(GameObject go, Vector3 to, float time)
	{
		return Add(go, go.transform.localPosition, to, time, null, v => go.transform.localPosition = v);
	}
	public static int scale(GameObject go, Vector3 to, float time) { return scale(go, to, time, null); }
	public static int scale(GameObject go, Vector3 to, float time, Hashtable options)
	{
		return Add(go, go.transform.localScale, to, time, options, v => go.transform.localScale = v);
	}
	public static int rotate(GameObject go, Vector3 to, float time)
	{
		return Add(go, go.transform.eulerAngles, to, time, null, v => go.transform.eulerAngles = v);
	}
	public static int rotateLocal(GameObject go, Vector3 to, float time, Hashtable options)
	{
		return Add(go, go.transform.localEulerAngles, to, time, options, v => go.transform.localEulerAngles = v);
	}
	public static int alpha(GameObject go, float to, float time) { return alpha(go, to, time, null); }
	public static int alpha(GameObject go, float to, float time, Hashtable options)
	{
		Renderer r = go.GetComponent<Renderer>();
		float from = r == null ? 1 : r.material.color.a;
		return Add(go, new Vector3(from, 0, 0), new Vector3(to, 0, 0), time, options, v =>
		{
			if (r == null) return;
			Color c = r.material.color;
			c.a = v.x;
			r.material.color = c;
		});
	}
	public static int value(GameObject go, Action<float> onUpdate, float from, float to, float time) { return value(go, onUpdate, from, to, time, null); }
	public static int value(GameObject go, Action<float> onUpdate, float from, float to, float time, Hashtable options)
	{
		return Add(go, new Vector3(from, 0, 0), new Vector3(to, 0, 0), time, options, v => onUpdate(v.x));
	}
	/// <summary>Calls the method of that name on the object's scripts with each value.</summary>
	public static int value(GameObject go, string method, float from, float to, float time)
	{
		return Add(go, new Vector3(from, 0, 0), new Vector3(to, 0, 0), time, null, v =>
		{
			foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>()) Player.Send(mb, method, v.x);
		});
	}
}
