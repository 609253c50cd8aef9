// Starts the game in the example's scene and takes the player's input as typed commands, one a line
// (see README): taps, keys, drags, button presses, typing, alert answers and waits.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		// The Data path is resolved against the current working directory, not the program's
		// folder.
		Scene.Build(Path.GetFullPath("Data"));
		Console.WriteLine("Ready. Commands: tap X Y, key NAME, drag X1 Y1 X2 Y2, click OBJECT [MESSAGE [ARG]], text OBJECT TEXT, alert BUTTON, wait SECONDS, status, show OBJECT");
		string line;
		while (!Host.quit && (line = Console.ReadLine()) != null) Run(line);
		// This is reached when input runs out. The check skips Application.Quit when Host.quit is
		// already set, for example by a command during the loop.
		if (!Host.quit) Application.Quit();
	}

	/// <summary>
	/// This parses with the invariant culture, so "1.5" reads the same on any machine locale.
	/// </summary>
	static float F(string s) { return float.Parse(s, System.Globalization.CultureInfo.InvariantCulture); }

	// Carries out one command, then runs a few frames.
	public static void Run(string line)
	{
		var a = line.Trim().Split(' ');
		// When several objects share the name, the last one Host.Find returns is used. With no
		// match, go is null.
		var go = a.Length > 1 ? Host.Find(a[1]).LastOrDefault() : null;
		switch (a[0])
		{
			case "tap": Host.Tap(F(a[1]), F(a[2])); break;
			case "key": Host.Key((KeyCode)Enum.Parse(typeof(KeyCode), a[1], true)); break;
			// After the drag, the game runs 0.4 s more, on top of the 0.1 s that every command
			// gets below.
			case "drag": Host.Drag(new Vector3(F(a[1]), F(a[2])), new Vector3(F(a[3]), F(a[4])), 10); Host.Run(0.4f); break;
			// Without a message name the object is sent "Clicked", the method
			// ResetTransformOnClick handles. The optional fourth word goes along as a string
			// argument.
			case "click": go.SendMessage(a.Length > 2 ? a[2] : "Clicked", a.Length > 3 ? a[3] : null); break;
			// Split and Join with single spaces give back the typed text after the object name,
			// minus leading and trailing spaces.
			case "text": go.GetComponent<UILabel>().text = string.Join(" ", a.Skip(2)); break;
			case "alert": EtceteraAndroidManager.AlertButtonClicked(a[1]); break;
			case "wait": Host.Run(F(a[1])); break;
			case "status": Status(); break;
			case "show": Show(string.Join(" ", a.Skip(1))); break;
			case "": break;
			default: Console.WriteLine("Unknown command: " + a[0]); break;
		}
		// Every line, even a blank or unknown one, advances 0.1 s of game time.
		Host.Run(0.1f);
	}

	static void Status()
	{
		Console.WriteLine("Cash: $" + UpdateCash.GetCash() + ", equipped: " + (SceneManager.objectToSpawn ? SceneManager.objectToSpawn.name : "none"));
		foreach (var go in Host.Roots()) Console.WriteLine("  " + go.name + " at " + go.transform.position);
	}

	static void Show(string name)
	{
		var found = Host.Find(name);
		if (found.Length == 0) Console.WriteLine("No object " + name);
		foreach (var go in found) Describe(go);
	}

	static void Describe(GameObject go)
	{
		// GetComponentsInChildren(true) also returns components of inactive children, so the
		// filter keeps only those on this object itself.
		Console.WriteLine(go.name + (go.activeInHierarchy ? " active" : " inactive") + " at " + go.transform.position + ": " + string.Join(", ", go.GetComponentsInChildren<Component>(true).Where(c => c.gameObject == go).Select(c => c.GetType().Name)));
		var label = go.GetComponent<UILabel>();
		if (label) Console.WriteLine("  text: " + label.text);
		// Each child renderer prints every material's main texture name and size, and it is
		// flagged when it has no MeshFilter.
		foreach (var r in go.GetComponentsInChildren<Renderer>(true))
			Console.WriteLine("  " + r.name + " texture: " + string.Join(", ", r.sharedMaterials.Select(m => m.mainTexture == null ? "none" : m.mainTexture.name + " " + m.mainTexture.width + "x" + m.mainTexture.height)) + (r.GetComponent<MeshFilter>() ? "" : ", no mesh"));
	}
}
