// The start: plays the engine's part. Builds the "Title" scene at 640x960 (Android, English),
// then runs frames and takes typed commands, one a line: tap X Y, wait N, pause, resume, show, quit.
using System;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		Screen.width = 640;
		Screen.height = 960;
		Application.platform = RuntimePlatform.Android;
		Application.systemLanguage = SystemLanguage.English;
		Application.persistentDataPath = args.Length > 0 ? args[0] : ".";
		Scenes.Register();
		PlayerLoop.LoadScene("Title");
		PlayerLoop.Frame();

		string line;
		while ((line = Console.ReadLine()) != null && !Application.isQuitting)
		{
			string[] word = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (word.Length == 0) continue;
			switch (word[0])
			{
				case "tap": Input.Tap(float.Parse(word[1]), float.Parse(word[2])); for (int i = 0; i < 3; i++) PlayerLoop.Frame(); break;
				case "wait": for (int i = int.Parse(word[1]); i > 0; i--) PlayerLoop.Frame(); break;
				case "pause": PlayerLoop.Broadcast("OnApplicationPause", true); break;
				case "resume": PlayerLoop.Broadcast("OnApplicationPause", false); PlayerLoop.Frame(); break;
				case "show": Show(); break;
				case "quit": Quit(); return;
				default: Console.WriteLine("commands: tap X Y, wait N, pause, resume, show, quit"); break;
			}
		}
		Quit();
	}

	static void Show()
	{
		Console.WriteLine("-- scene " + Application.loadedLevelName + ", " + Time.frameCount + " frames");
		foreach (string drawn in GUI.drawn) Console.WriteLine("   " + drawn);
		foreach (string played in AudioSource.played) Console.WriteLine("   sound " + played);
		AudioSource.played.Clear();
	}

	static void Quit()
	{
		PlayerLoop.Broadcast("OnApplicationQuit");
		Console.WriteLine("-- quit");
	}
}
