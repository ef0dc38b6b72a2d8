// Stand-in for Code Stage Anti-Cheat Toolkit's ObscuredPrefs (PlayerPrefs with obscured keys and values).
using System;
using System.Globalization;
using System.Text;
using CodeStage.AntiCheat.Common;
using UnityEngine;

namespace CodeStage.AntiCheat.Storage
{
	/// <summary>
	/// Unlike the toolkit's ObscuredPrefs, this stub stores no integrity hash, has no device lock
	/// and never raises an alteration event; a value that fails Base64 decoding only logs a warning
	/// and reads as missing.
	/// </summary>
	public static class ObscuredPrefs
	{
		static string cryptoKey = "e806f6";

		static string Xor(string value, string key)
		{
			char[] chars = value.ToCharArray();
			for (int i = 0; i < chars.Length; i++) chars[i] = (char)(chars[i] ^ key[i % key.Length]);
			return new string(chars);
		}

		static string EncryptKey(string key) { return Convert.ToBase64String(Encoding.UTF8.GetBytes(Xor(key, cryptoKey))); }

		static void SetRaw(string key, string value)
		{
			PlayerPrefs.SetString(EncryptKey(key), Convert.ToBase64String(Encoding.UTF8.GetBytes(Xor(value, key + cryptoKey))));
		}

		static string GetRaw(string key)
		{
			string stored = PlayerPrefs.GetString(EncryptKey(key), null);
			if (string.IsNullOrEmpty(stored)) return null;
			try
			{
				return Xor(Encoding.UTF8.GetString(Convert.FromBase64String(stored)), key + cryptoKey);
			}
			catch (FormatException)
			{
				Debug.LogWarning(ACTkConstants.LOG_PREFIX + "Couldn't decrypt value of key " + key);
				return null;
			}
		}

		public static bool HasKey(string key) { return PlayerPrefs.HasKey(EncryptKey(key)); }
		public static void DeleteKey(string key) { PlayerPrefs.DeleteKey(EncryptKey(key)); }
		public static void Save() { PlayerPrefs.Save(); }

		public static void SetString(string key, string value) { SetRaw(key, value ?? ""); }
		public static string GetString(string key, string defaultValue = "") { return GetRaw(key) ?? defaultValue; }

		public static void SetInt(string key, int value) { SetRaw(key, value.ToString(CultureInfo.InvariantCulture)); }
		public static int GetInt(string key, int defaultValue = 0)
		{
			int result;
			return int.TryParse(GetRaw(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out result) ? result : defaultValue;
		}

		public static void SetFloat(string key, float value) { SetRaw(key, value.ToString("R", CultureInfo.InvariantCulture)); }
		public static float GetFloat(string key, float defaultValue = 0f)
		{
			float result;
			return float.TryParse(GetRaw(key), NumberStyles.Float, CultureInfo.InvariantCulture, out result) ? result : defaultValue;
		}

		public static void SetBool(string key, bool value) { SetRaw(key, value ? "1" : "0"); }
		public static bool GetBool(string key, bool defaultValue = false)
		{
			string raw = GetRaw(key);
			return raw == null ? defaultValue : raw == "1";
		}
	}
}
