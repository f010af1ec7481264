using System;
using System.IO;
using UnityEngine;

/// <summary>A fresh engine world for each test, with its own save folder.</summary>
public static class TestWorld
{
	public static string TempFolder()
	{
		string dir = Path.Combine(Path.GetTempPath(), "medal-tests-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		return dir;
	}

	public static void Fresh()
	{
		PlayerLoop.Reset();
		Application.persistentDataPath = TempFolder();
	}

	public static void Frames(int n)
	{
		for (int i = 0; i < n; i++) PlayerLoop.Frame();
	}
}
