// Not part of Unity: the host's handle on the engine stand-in, for the example and the tests. It loads
// a scene built in code, registers prefabs, runs frames and queues the player's input.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Host
	{
		public static readonly List<string> Log = new List<string>();
		public static bool quit;

		internal static void Write(object message)
		{
			Log.Add("" + message);
			Console.WriteLine(message);
		}

		// Builds a scene as Unity loads one: every object is set up before any of them wakes.
		public static void Load(Action build)
		{
			Engine.loading = true;
			try { build(); }
			finally { Engine.loading = false; }
			foreach (var go in Engine.Roots()) Engine.Activate(go, true);
		}

		// Makes an object and its children a prefab asset, outside the scene, listed under a
		// Resources folder when one is given.
		public static GameObject Prefab(string folder, GameObject prefab)
		{
			foreach (var o in prefab.GetComponentsInChildren<Transform>(true)) o.gameObject.asset = true;
			if (folder != null)
			{
				if (!Resources.folders.ContainsKey(folder)) Resources.folders[folder] = new List<Object>();
				Resources.folders[folder].Add(prefab);
			}
			return prefab;
		}

		// The objects of that name in the scene, active or not, oldest first.
		public static GameObject[] Find(string name) { return Engine.objects.Where(o => !o.asset && o.name == name).ToArray(); }

		public static GameObject[] Roots() { return Engine.Roots(); }

		public static void Frame() { Engine.Frame(); }
		public static void Run(float seconds) { for (int i = 0; i < Math.Round(seconds / Time.fixedDeltaTime); i++) Engine.Frame(); }

		public static void Tap(float x, float y) { Input.nextTouches.Add(new Touch { position = new Vector2(x, y), phase = TouchPhase.Ended }); }
		public static void Key(KeyCode key) { Input.nextKeys.Add(key); }

		// Presses the mouse at one point, moves it to the other over the given frames, then releases it.
		public static void Drag(Vector3 from, Vector3 to, int frames)
		{
			for (int i = 0; i <= frames; i++) Input.mouse.Enqueue(Vector3.Lerp(from, to, (float)i / frames));
			Input.mouse.Enqueue(null);
		}

		// Unloads the scene as Unity does, drops prefabs, timers and input, and starts again with the
		// saved data in dataPath.
		public static void Reset(string dataPath)
		{
			foreach (var o in Engine.objects.ToArray()) Engine.DestroyNow(o);
			Engine.doomed.Clear();
			Engine.invokes.Clear();
			Engine.coroutines.Clear();
			Resources.folders.Clear();
			Input.nextTouches.Clear();
			Input.nextKeys.Clear();
			Input.mouse.Clear();
			Time.time = Time.frameCount = 0;
			Time.timeScale = 1;
			Application.dataPath = dataPath;
			PlayerPrefs.Reload();
			Log.Clear();
			quit = false;
		}
	}
}
