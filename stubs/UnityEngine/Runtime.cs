// Stand-in for Unity's runtime services that the game's scripts call: time, input, logging, random
// numbers, the application, Resources, PlayerPrefs (kept in a file) and Social.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		/// <summary>
		/// fixedDeltaTime defaults to 1/30 s in this stub; Unity's default is 0.02 s.
		/// </summary>
		public static float deltaTime, time, timeScale = 1, fixedDeltaTime = 1 / 30f;
		public static int frameCount;
	}

	public static class Debug
	{
		public static void Log(object message) { Host.Write(message); }
		public static void LogWarning(object message) { Host.Write("Warning: " + message); }
		public static void LogError(object message) { Host.Write("Error: " + message); }
	}

	public static class Random
	{
		internal static System.Random rng = new System.Random();
		public static int seed { set { rng = new System.Random(value); } }
		public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
		public static int Range(int min, int max) { return max > min ? rng.Next(min, max) : min; }
	}

	public enum RuntimePlatform { Android }

	public static class Application
	{
		public static string dataPath = Path.GetFullPath("Data");
		// The game runs as on the Android phone that it was built for.
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static void Quit()
		{
			foreach (var b in Engine.Live()) Engine.Call(b, "OnApplicationQuit", null);
			Host.quit = true;
		}
	}

	public static class Resources
	{
		internal static Dictionary<string, List<Object>> folders = new Dictionary<string, List<Object>>();
		public static Object[] LoadAll(string path) { return folders.ContainsKey(path) ? folders[path].ToArray() : new Object[0]; }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, string> prefs;
		static string File_ { get { return Path.Combine(Application.dataPath, "PlayerPrefs.txt"); } }
		static Dictionary<string, string> Prefs
		{
			get
			{
				if (prefs == null)
					prefs = File.Exists(File_) ? File.ReadAllLines(File_).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
				return prefs;
			}
		}
		internal static void Reload() { prefs = null; }
		public static int GetInt(string key) { int v; int.TryParse(GetString(key, "0"), out v); return v; }
		public static void SetInt(string key, int value) { SetString(key, value.ToString()); }
		public static string GetString(string key, string defaultValue) { string v; return Prefs.TryGetValue(key, out v) ? v : defaultValue; }
		/// <summary>
		/// Every set rewrites the file at once; Unity keeps changes in memory until
		/// PlayerPrefs.Save or the application quits.
		/// </summary>
		public static void SetString(string key, string value)
		{
			Prefs[key] = value;
			Directory.CreateDirectory(Application.dataPath);
			File.WriteAllLines(File_, prefs.Select(p => p.Key + "\t" + p.Value));
		}
	}

	public static class Social
	{
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Debug.Log("Social.ReportProgress " + achievementID + " " + progress);
			callback(true);
		}
	}

	public static class Screen
	{
		public static int width = 640, height = 960;
	}

	public enum KeyCode { None, Tab, Escape, Space, Return }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public struct Touch { public Vector2 position; public TouchPhase phase; }

	public static class Input
	{
		internal static List<Touch> nextTouches = new List<Touch>();
		internal static List<KeyCode> nextKeys = new List<KeyCode>();
		internal static Queue<Vector3?> mouse = new Queue<Vector3?>();
		static Touch[] frameTouches = new Touch[0];
		static KeyCode[] frameKeys = new KeyCode[0];
		static GameObject pressed;
		public static Touch[] touches { get { return frameTouches; } }
		public static Vector3 mousePosition;
		public static bool GetKeyDown(KeyCode key) { return frameKeys.Contains(key); }

		// Takes the input queued by the host for this frame and sends the mouse messages to the
		// object whose collider is under the pointer.
		internal static void BeginFrame()
		{
			frameTouches = nextTouches.ToArray();
			frameKeys = nextKeys.ToArray();
			nextTouches.Clear();
			nextKeys.Clear();
			var held = mouse.Count > 0 ? mouse.Dequeue() : null;
			if (held != null)
			{
				mousePosition = held.Value;
				RaycastHit hit;
				if (pressed == null && Camera.main && Physics.Raycast(Camera.main.ScreenPointToRay(mousePosition), out hit))
				{
					pressed = hit.collider.gameObject;
					pressed.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
				}
				else if (pressed) pressed.SendMessage("OnMouseDrag", SendMessageOptions.DontRequireReceiver);
			}
			else if (pressed != null)
			{
				if (pressed) pressed.SendMessage("OnMouseUp", SendMessageOptions.DontRequireReceiver);
				pressed = null;
			}
		}
	}
}
