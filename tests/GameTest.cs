// Each test plays the example's scene from its start, with PlayerPrefs and screenshots in a folder of its
// own; the skin-server stand-in runs in the test process as the game's http_proxy.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	static readonly int port = SkinServer.Start(0);
	static readonly string[] players = SkinServer.Players;
	protected readonly string data = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString());

	static GameTest() { Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + port); }

	protected GameTest()
	{
		UnityEngine.Random.seed = 7;
		Scene.Build(data);
	}

	public void Dispose()
	{
		AdsManager.videoReady = true;
		AdsManager.rewardKey = "";
		SkinServer.Players = players;
		if (Directory.Exists(data)) Directory.Delete(data, true);
	}

	protected static void Run(params string[] commands) { foreach (var c in commands) Program.Run(c); }
	protected static GameObject Find(string name) { return Host.Find(name).LastOrDefault(); }
	protected static GameObject[] Spawned(string name) { return Host.Roots().Where(o => o.name == name).ToArray(); }
	protected static GameObject Player { get { return GameObject.FindGameObjectWithTag("Player"); } }
	protected static int Cash { get { return UpdateCash.GetCash(); } }
	protected static int Hits { get { return CryptoPlayerPrefs.GetInt("PlayerHitTimes"); } }
	protected static int Count(string text) { return Host.Log.Count(l => l.Contains(text)); }

	// Starts the game, then earns the weapon's price and buys it in the shop.
	protected static void Buy(string weapon)
	{
		Run("wait 2");
		UpdateCash.AddCash(5000);
		Run("click " + weapon);
	}
}
