// Stand-in for NGUI's Localization (key -> text from Resources/Localization.txt, "KEY,Text" lines; else the key).
using System.Collections.Generic;
using System.IO;

public static class Localization
{
	static Dictionary<string, string> mDictionary;

	public static string Get(string key)
	{
		if (mDictionary == null)
		{
			mDictionary = new Dictionary<string, string>();
			// Read once from disk; NGUI loads its Localization text asset through Unity's
			// Resources.
			string path = Path.Combine(UnityEngine.EngineHost.ResourcesRoot, "Localization.txt");
			if (File.Exists(path))
			{
				foreach (string line in File.ReadAllLines(path))
				{
					int comma = line.IndexOf(',');
					if (comma > 0) mDictionary[line.Substring(0, comma)] = line.Substring(comma + 1).Replace("\\n", "\n");
				}
			}
		}
		string val;
		return key != null && mDictionary.TryGetValue(key, out val) ? val : key;
	}
}
