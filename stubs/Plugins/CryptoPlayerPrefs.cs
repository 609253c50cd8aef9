// Stand-in for the CryptoPlayerPrefs plugin: stores through PlayerPrefs, unencrypted.
using UnityEngine;

public static class CryptoPlayerPrefs
{
	public static int GetInt(string key) { return PlayerPrefs.GetInt(key); }
	public static void SetInt(string key, int v) { PlayerPrefs.SetInt(key, v); }
	public static string GetString(string key, string def) { return PlayerPrefs.GetString(key, def); }
	public static void SetString(string key, string v) { PlayerPrefs.SetString(key, v); }
}
