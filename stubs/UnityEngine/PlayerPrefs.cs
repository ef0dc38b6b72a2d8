// Stand-in for UnityEngine.PlayerPrefs: one JSON file in $GAME_PREFS_DIR (default ./prefs), written on every change
// (changes made inside a frame are written once at the end of that frame).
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
		static bool dirty;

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
				if (dirty) Write();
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
			if (Data != null) Write();
		}
		internal static void Flush() { if (dirty) Write(); }
		static void Write()
		{
			dirty = false;
			Directory.CreateDirectory(Path.GetDirectoryName(loadedFrom));
			using (var s = new MemoryStream())
			{
				using (var w = new Utf8JsonWriter(s))
				{
					w.WriteStartObject();
					foreach (var kv in data)
					{
						w.WriteStartObject(kv.Key);
						if (kv.Value is int) { w.WriteString("t", "i"); w.WriteNumber("v", (int)kv.Value); }
						else if (kv.Value is float) { w.WriteString("t", "f"); w.WriteNumber("v", (double)(float)kv.Value); }
						else { w.WriteString("t", "s"); w.WriteString("v", (string)kv.Value); }
						w.WriteEndObject();
					}
					w.WriteEndObject();
				}
				File.WriteAllBytes(loadedFrom + ".tmp", s.ToArray());
				File.Move(loadedFrom + ".tmp", loadedFrom, true);
			}
		}

		static void Changed() { if (EngineHost.inFrame) dirty = true; else Write(); }
		static void Set(string key, object value) { Data[key] = value; Changed(); }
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
		public static void DeleteKey(string key) { if (Data.Remove(key)) Changed(); }
		public static void DeleteAll() { Data.Clear(); Changed(); }
	}
}
