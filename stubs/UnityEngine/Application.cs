// Stand-in for the Unity engine: levels, saved settings, input, time and the log.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Application
	{
		public static string loadedLevelName;
		public static int loadedLevel;
		/// <summary>Host side: Quit was asked for.</summary>
		public static bool quit;

		/// <summary>
		/// The level loads at the end of the frame.
		/// </summary>
		public static void LoadLevel(string name) { Engine.pending = name; }
		public static void LoadLevel(int index) { LoadLevel(Engine.levels[index]); }
		public static void Quit() { quit = true; }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, int> ints = new Dictionary<string, int>();

		public static bool HasKey(string key) { return ints.ContainsKey(key); }
		public static int GetInt(string key) { return HasKey(key) ? ints[key] : 0; }
		public static void SetInt(string key, int value) { ints[key] = value; }
		public static void DeleteAll() { ints.Clear(); }
	}

	public enum KeyCode { Backspace, A, D, S, W }

	/// <summary>
	/// Host side: set what is held, what went down this frame and the mouse; the frame clears what
	/// went down.
	/// </summary>
	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool mouseDown;
		public static HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
	}

	public static class Time
	{
		public static float deltaTime, time;
	}

	public static class Debug
	{
		public static void Log(object message) { }
		public static void DrawRay(Vector3 start, Vector3 dir) { }
	}
}
