using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>What the Unity player and the scene files do for a test: a fresh world, objects built
/// inactive with their serialized fields set, then woken.</summary>
static class World
{
	static Dictionary<FieldInfo, object> fresh;

	/// <summary>A new world, and the game's static state as a fresh start leaves it.</summary>
	public static void Reset()
	{
		Player.Reset();
		if (fresh == null)
		{
			fresh = new Dictionary<FieldInfo, object>();
			foreach (Type t in Assembly.Load("Game").GetTypes().Where(t => !t.ContainsGenericParameters))
			{
				RuntimeHelpers.RunClassConstructor(t.TypeHandle);
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				{
					if (!f.IsLiteral) fresh[f] = Copy(f.GetValue(null));
				}
			}
		}
		foreach (KeyValuePair<FieldInfo, object> pair in fresh)
		{
			if (!pair.Key.IsInitOnly) pair.Key.SetValue(null, Copy(pair.Value));
			else if (pair.Value is IList) { IList list = (IList)pair.Key.GetValue(null); list.Clear(); foreach (object o in (IList)pair.Value) list.Add(o); }
		}
	}

	static object Copy(object value)
	{
		if (value is Array) return ((Array)value).Clone();
		if (value is ICollection && value.GetType().IsGenericType) return Activator.CreateInstance(value.GetType(), value);
		return value;
	}

	/// <summary>An inactive object: add its scripts, set their fields, then Wake it.</summary>
	public static GameObject Make(string name, Transform parent = null, Vector3 position = default(Vector3))
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		if (parent != null) go.transform.parent = parent;
		go.transform.localPosition = position;
		return go;
	}

	public static T Add<T>(this GameObject go, params object[] fields) where T : Component
	{
		T c = go.AddComponent<T>();
		for (int i = 0; i < fields.Length; i += 2) c.Set((string)fields[i], fields[i + 1]);
		return c;
	}

	/// <summary>Sets a field as the Inspector does, private [SerializeField] ones too.</summary>
	public static T Set<T>(this T target, string field, object value)
	{
		FieldInfo f = Field(target.GetType(), field);
		if (f != null) f.SetValue(target, value);
		else target.GetType().GetProperty(field).SetValue(target, value);
		return target;
	}

	public static object Get(this object target, string field)
	{
		return Field(target.GetType(), field).GetValue(target);
	}

	static FieldInfo Field(Type t, string name)
	{
		for (; t != null; t = t.BaseType)
		{
			FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
			if (f != null) return f;
		}
		return null;
	}

	public static GameObject Wake(this GameObject go) { go.SetActive(true); return go; }

	/// <summary>A main camera looking down +z from z = -10, orthographic, as the 2D scenes have it.</summary>
	public static Camera MainCamera(float size = 5)
	{
		GameObject go = Make("Main Camera", null, new Vector3(0, 0, -10));
		go.tag = "MainCamera";
		Camera c = go.Add<Camera>();
		c.orthographic = true;
		c.orthographicSize = size;
		go.Wake();
		return c;
	}

	/// <summary>A tap (press for a frame, then release) at a screen point, by touch and by mouse.</summary>
	public static void Tap(Vector2 screen)
	{
		Press(screen);
		Release(screen);
	}

	public static void Press(Vector2 screen)
	{
		Player.mousePosition = screen;
		Player.SetMouseButton(0, true);
		Player.Step();
	}

	public static void Release(Vector2 screen)
	{
		Player.mousePosition = screen;
		Player.SetMouseButton(0, false);
		Player.Step();
	}

	public static void NoErrors()
	{
		Assert.True(Player.exceptions.Count == 0, string.Join("\n", Player.exceptions.Select(e => e.ToString())));
	}
}
