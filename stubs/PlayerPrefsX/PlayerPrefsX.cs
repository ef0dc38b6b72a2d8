// Stand-in for the Unity-wiki PlayerPrefsX helper (arrays and values over UnityEngine.PlayerPrefs).
using System;
using System.Globalization;
using System.Text.Json;
using UnityEngine;

public static class PlayerPrefsX
{
	public static bool HasKey(string key) { return PlayerPrefs.HasKey(key); }
	public static int GetInt(string key) { return PlayerPrefs.GetInt(key); }
	public static void SetInt(string key, int value) { PlayerPrefs.SetInt(key, value); }
	public static string GetString(string key) { return PlayerPrefs.GetString(key); }
	public static void SetString(string key, string value) { PlayerPrefs.SetString(key, value); }

	// Stored as "1,2,3".
	public static void SetIntArray(string key, int[] values)
	{
		// PlayerPrefsX packs int arrays into Base64-encoded bytes and returns a bool; this stub
		// stores comma-separated digits and returns nothing.
		PlayerPrefs.SetString(key, string.Join(",", Array.ConvertAll(values, v => v.ToString(CultureInfo.InvariantCulture))));
	}

	public static int[] GetIntArray(string key)
	{
		string stored = PlayerPrefs.GetString(key);
		if (string.IsNullOrEmpty(stored)) return new int[0];
		return Array.ConvertAll(stored.Split(','), s => int.Parse(s, CultureInfo.InvariantCulture));
	}

	// Stored as a JSON array, so any text (Chinese names, commas) survives.
	public static void SetChineseStringArray(string key, string[] values)
	{
		PlayerPrefs.SetString(key, JsonSerializer.Serialize(values));
	}

	public static string[] GetChineseStringArray(string key)
	{
		string stored = PlayerPrefs.GetString(key);
		if (string.IsNullOrEmpty(stored)) return new string[0];
		return JsonSerializer.Deserialize<string[]>(stored);
	}
}
