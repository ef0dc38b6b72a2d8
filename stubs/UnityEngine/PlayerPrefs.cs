// Stand-in for UnityEngine.PlayerPrefs: one JSON file in $GAME_PREFS_DIR (default ./prefs), written on every change.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, object> data;
		static string loadedFrom;

		internal static string Folder
		{
			get
			{
				string d = Environment.GetEnvironmentVariable("GAME_PREFS_DIR");
				return string.IsNullOrEmpty(d) ? Path.Combine(Directory.GetCurrentDirectory(), "prefs") : d;
			}
		}
		static string FilePath { get { return Path.Combine(Folder, "playerprefs.json"); } }

		static Dictionary<string, object> Data
		{
			get
			{
				string f = FilePath;
				if (data != null && loadedFrom == f) return data;
				data = new Dictionary<string, object>();
				loadedFrom = f;
				if (File.Exists(f))
					using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(f)))
						foreach (JsonProperty p in doc.RootElement.EnumerateObject())
						{
							JsonElement v = p.Value.GetProperty("v");
							string t = p.Value.GetProperty("t").GetString();
							data[p.Name] = t == "i" ? v.GetInt32() : t == "f" ? (object)(float)v.GetDouble() : v.GetString();
						}
				return data;
			}
		}

		public static void Save()
		{
			Dictionary<string, object> d = Data;
			Directory.CreateDirectory(Folder);
			using (var s = new MemoryStream())
			{
				using (var w = new Utf8JsonWriter(s, new JsonWriterOptions { Indented = true }))
				{
					w.WriteStartObject();
					foreach (var kv in d)
					{
						w.WriteStartObject(kv.Key);
						if (kv.Value is int) { w.WriteString("t", "i"); w.WriteNumber("v", (int)kv.Value); }
						else if (kv.Value is float) { w.WriteString("t", "f"); w.WriteNumber("v", (double)(float)kv.Value); }
						else { w.WriteString("t", "s"); w.WriteString("v", (string)kv.Value); }
						w.WriteEndObject();
					}
					w.WriteEndObject();
				}
				string tmp = FilePath + ".tmp";
				File.WriteAllBytes(tmp, s.ToArray());
				File.Move(tmp, FilePath, true);
			}
		}

		static void Set(string key, object value) { Data[key] = value; Save(); }
		static T Get<T>(string key, T defaultValue) { object v; return Data.TryGetValue(key, out v) && v is T ? (T)v : defaultValue; }

		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }
		public static int GetInt(string key) { return Get(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
		public static float GetFloat(string key) { return Get(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
		public static string GetString(string key) { return Get(key, ""); }
		public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
		public static bool HasKey(string key) { return Data.ContainsKey(key); }
		public static void DeleteKey(string key) { if (Data.Remove(key)) Save(); }
		public static void DeleteAll() { Data.Clear(); Save(); }
	}
}
