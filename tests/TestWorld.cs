using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Each test starts as a fresh launch of the app: no objects, the game's static fields back at their
/// first values, a save folder of its own, and the scenes of player/ registered.
/// </summary>
public static class TestWorld
{
	static readonly List<(FieldInfo field, object value)> statics = Snapshot();

	static List<(FieldInfo, object)> Snapshot()
	{
		var list = new List<(FieldInfo, object)>();
		foreach (Assembly asm in new[] { typeof(StateSystem).Assembly, typeof(GoogleIAB).Assembly })
			foreach (Type t in asm.GetTypes())
			{
				if (t.ContainsGenericParameters) continue;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsLiteral && !f.IsInitOnly) list.Add((f, Copy(f.GetValue(null))));
			}
		return list;
	}

	static object Copy(object value)
	{
		if (value is Array a) return a.Clone();
		if (value is IList l && value.GetType().IsGenericType) return Activator.CreateInstance(value.GetType(), l);
		return value;
	}

	public static string TempFolder()
	{
		string dir = Path.Combine(Path.GetTempPath(), "medal-tests-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		return dir;
	}

	public static void Fresh()
	{
		PlayerLoop.Reset();
		foreach (var (field, value) in statics) field.SetValue(null, Copy(value));
		Screen.width = 640;
		Screen.height = 960;
		Application.persistentDataPath = TempFolder();
		Scenes.Register();
	}

	/// <summary>A fresh launch straight into the named scene, run for a few frames.</summary>
	public static void Start(string scene, int frames = 3)
	{
		Fresh();
		PlayerLoop.LoadScene(scene);
		Frames(frames);
	}

	/// <summary>Loads the scene again over the same save folder, as a second launch does.</summary>
	public static void Relaunch(string scene, int frames = 3)
	{
		string save = Application.persistentDataPath;
		Fresh();
		Application.persistentDataPath = save;
		PlayerLoop.LoadScene(scene);
		Frames(frames);
	}

	/// <summary>A new game with the welcome screen's help closed by two taps, so the board takes input.</summary>
	public static void NewGame(bool bot = false)
	{
		Fresh();
		PlayerLoop.LoadScene("TestModel");
		Find<BOT>().use_bot = bot;
		Frames(3);
		Tap(320, 480);
		Tap(320, 480);
		Xunit.Assert.Equal(1, ProjManage.CheckMainGameInput());
		AudioSource.played.Clear();
	}

	public static void Frames(int n)
	{
		for (int i = 0; i < n; i++) PlayerLoop.Frame();
	}

	/// <summary>A tap at a screen point from the top left, then a few frames.</summary>
	public static void Tap(float x, float y, int frames = 3)
	{
		Input.Tap(x, y);
		Frames(frames);
	}

	/// <summary>Whether the last repaint drew something whose line contains the text.</summary>
	public static bool Drawn(string text)
	{
		return GUI.drawn.Exists(d => d.Contains(text));
	}

	/// <summary>The medals on the board.</summary>
	public static List<Item_Medal> Medals()
	{
		return new List<Item_Medal>((Item_Medal[])UnityEngine.Object.FindObjectsOfType(typeof(Item_Medal)));
	}

	public static T Find<T>() where T : UnityEngine.Object
	{
		return (T)UnityEngine.Object.FindObjectOfType(typeof(T));
	}
}
