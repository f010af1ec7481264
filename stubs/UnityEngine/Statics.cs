// Stand-in for Unity's static services (Time, Input, Screen, Application, Debug) and enums:
// simulated time, host-fed input, settings the host gives.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static partial class Time
	{
		public static float timeScale = 1;
		public static float fixedDeltaTime = 0.02f;
		static float frameDelta;
		// Inside FixedUpdate Unity answers the fixed step.
		internal static bool inFixedStep;
		public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : frameDelta; } private set { frameDelta = value; } }
		public static float time { get; private set; }
		public static int frameCount { get; private set; }
		internal static void Advance() { deltaTime = timeScale / 30f; time += deltaTime; frameCount++; }
		internal static void Reset() { timeScale = 1; fixedDeltaTime = 0.02f; deltaTime = 0; time = 0; frameCount = 0; }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public partial struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static partial class Input
	{
		static bool down, held, up;
		static bool nextUp;
		static Touch[] touchList = new Touch[0];
		public static Vector3 mousePosition { get; private set; }
		public static DeviceOrientation deviceOrientation = DeviceOrientation.Portrait;
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

		/// <summary>While a plug-in's native window is open it takes the taps, as a native dialog does: the game sees none.</summary>
		public static Func<bool> nativeWindowOpen;
		static bool nativeTap;
		/// <summary>Whether a tap went to the native window since the last call.</summary>
		public static bool TakeNativeTap() { bool t = nativeTap; nativeTap = false; return t; }

		/// <summary>The host's tap at a screen point from the top left: one frame of press, then one of release.</summary>
		public static void Tap(float x, float y)
		{
			if (nativeWindowOpen != null && nativeWindowOpen()) { nativeTap = true; return; }
			Press(x, y);
			nextUp = true;
		}
		/// <summary>Presses at a screen point (from the top left) and holds until Release.</summary>
		public static void Press(float x, float y)
		{
			mousePosition = new Vector3(x, Screen.height - y, 0);
			down = held = true; up = false;
			touchList = new[] { new Touch { position = mousePosition, phase = TouchPhase.Began } };
		}
		/// <summary>Moves a held press to a screen point (from the top left).</summary>
		public static void Drag(float x, float y)
		{
			mousePosition = new Vector3(x, Screen.height - y, 0);
			touchList = new[] { new Touch { position = mousePosition, phase = TouchPhase.Moved } };
		}
		public static void Release() { down = held = false; up = true; touchList = new[] { new Touch { position = mousePosition, phase = TouchPhase.Ended } }; }
		public static void SetKey(KeyCode key, bool pressed) { if (pressed) keys.Add(key); else keys.Remove(key); }

		internal static void NextFrame()
		{
			if (nextUp) { nextUp = false; Release(); return; }
			if (up) { up = false; touchList = new Touch[0]; }
			if (down) { down = false; touchList = new[] { new Touch { position = mousePosition, phase = TouchPhase.Stationary } }; }
		}
		internal static void Reset() { down = held = up = nextUp = nativeTap = false; touchList = new Touch[0]; mousePosition = Vector3.zero; keys.Clear(); }

		public static bool GetButtonDown(string button) { return down; }
		public static bool GetButton(string button) { return held; }
		public static bool GetButtonUp(string button) { return up; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		public static Touch[] touches { get { return (Touch[])touchList.Clone(); } }
		public static int touchCount { get { return touchList.Length; } }
	}

	public static partial class Screen
	{
		public static int width = 640;
		public static int height = 960;
		public static int sleepTimeout = SleepTimeout.SystemSetting;
	}

	public static partial class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static partial class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static string persistentDataPath = ".";
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		public static int targetFrameRate = -1;
		public static string loadedLevelName { get; internal set; }
		public static bool isQuitting { get; private set; }
		public static void Quit() { isQuitting = true; }
		public static void LoadLevel(string name) { PlayerLoop.pendingLevel = name; }
	}

	public static partial class Debug
	{
		/// <summary>Where Debug.Log writes; standard output unless the host points it elsewhere.</summary>
		public static Action<string> output = Console.WriteLine;
		public static void Log(object message) { output(message == null ? "Null" : message.ToString()); }
	}

	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }
	public enum SystemLanguage { English = 10, Japanese = 22 }
	public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }
	public enum KeyCode { None = 0, Escape = 27 }
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum HideFlags { None = 0, HideInHierarchy = 1 }
	public enum EventType { MouseDown = 0, MouseUp = 1, Repaint = 7, Layout = 8 }

	public partial class Event
	{
		public EventType type;
		public static Event current { get; internal set; } = new Event { type = EventType.Layout };
	}
}
