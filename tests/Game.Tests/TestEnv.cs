using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Every test runs on the stand-in engine with its own empty prefs folder and the game's static data
// as the game starts with it.
public static class TestEnv
{
	static List<KeyValuePair<FieldInfo, object>> snapshot;

	[ModuleInitializer]
	public static void Init()
	{
		string dir = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId);
		Directory.CreateDirectory(dir);
		Environment.SetEnvironmentVariable("GAME_PREFS_DIR", dir);
	}

	// A fresh start: no objects, no prefs, every static field of the game back to its first value.
	public static void Fresh()
	{
		EngineHost.Reset();
		PlayerPrefs.DeleteAll();
		if (snapshot == null)
		{
			snapshot = new List<KeyValuePair<FieldInfo, object>>();
			foreach (Type t in typeof(GlobalGameDate).Assembly.GetTypes())
			{
				if (t.IsGenericTypeDefinition) continue;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
					if (!f.IsLiteral && !(f.IsInitOnly && f.FieldType.IsValueType))
						snapshot.Add(new KeyValuePair<FieldInfo, object>(f, Copy(f.GetValue(null))));
			}
		}
		foreach (var s in snapshot)
			if (!s.Key.IsInitOnly) s.Key.SetValue(null, Copy(s.Value));
	}

	static object Copy(object v)
	{
		if (v is Array a) return a.Clone();
		if (v is IList l && v.GetType().IsGenericType)
		{
			IList c = (IList)Activator.CreateInstance(v.GetType());
			foreach (object o in l) c.Add(o);
			return c;
		}
		return v;
	}
}
