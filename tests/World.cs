using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>What the Unity player does for a test: a fresh world, and the player's input.</summary>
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

	/// <summary>A new world begun as the start begins it: the build, and the garage whose editor loader
	/// customizes the ship.</summary>
	public static void Start()
	{
		Reset();
		Scenes.Build();
		Player.AddLevel("garage", () => Ships.ShipLevel(SpaceshipParticleType.Particle02));
		Player.StartLevel("garage");
		Player.Step();
	}

	/// <summary>Begun as the start begins, the Hub loaded, then the minigame loaded from the Hub
	/// through SpaceLoader, as a hub planet loads it.</summary>
	public static void FromHub(SceneType minigame)
	{
		Start();
		Load(SceneType.Hub);
		Load(minigame);
	}

	/// <summary>Loads the scene through SpaceLoader and the whole loading sequence.</summary>
	public static void Load(SceneType scene)
	{
		SpaceLoader.LoadScene(scene);
		Assert.True(Player.RunUntil(() => !Loader.IsLoading()), scene + " loaded");
	}

	static object Copy(object value)
	{
		if (value is Array) return ((Array)value).Clone();
		if (value is ICollection && value.GetType().IsGenericType) return Activator.CreateInstance(value.GetType(), value);
		return value;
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

	/// <summary>A finger held at the screen point for the frames, lifted on the last.</summary>
	public static void Hold(System.Func<Vector2> screen, int frames)
	{
		for (int i = 0; i < frames; i++)
		{
			Player.SetTouches(Player.Finger(1, screen(), i == 0 ? TouchPhase.Began : i == frames - 1 ? TouchPhase.Ended : TouchPhase.Stationary));
			Player.Step();
		}
		Player.SetTouches();
	}

	public static Vector2 OnScreen(Component c) { return Camera.main.WorldToScreenPoint(c.transform.position); }

	/// <summary>A drag by the mouse, or by a finger: press, ten frames moving to where the target then
	/// is on screen, release.</summary>
	public static void Drag(Vector2 from, System.Func<Vector2> to, bool byTouch = false)
	{
		if (byTouch) Player.SetTouches(Player.Finger(2, from, TouchPhase.Began)); else Press(from);
		if (byTouch) Player.Step();
		for (int i = 1; i <= 10; i++)
		{
			Vector2 at = Vector3.Lerp(from, to(), i / 10f);
			if (byTouch) Player.SetTouches(Player.Finger(2, at, TouchPhase.Moved)); else Player.mousePosition = at;
			Player.Step();
		}
		if (!byTouch) { Release(to()); return; }
		Player.SetTouches(Player.Finger(2, to(), TouchPhase.Ended));
		Player.Step();
		Player.SetTouches();
	}

	public static void NoErrors()
	{
		Assert.True(Player.exceptions.Count == 0, string.Join("\n", Player.exceptions.Select(e => e.ToString())));
	}
}
