// Stand-in for UnityEngine.Application: level loading through EngineHost.SceneBuilder, paths, reachability.
using System;

namespace UnityEngine
{
	public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; } = "";
		public static bool isPlaying { get { return true; } }
		public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }
		public static string persistentDataPath { get { return PlayerPrefs.Folder; } }
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
		// loads at the end of the current frame (at once when called outside the loop)
		public static void LoadLevel(int index) { EngineHost.RequestLevel(index, null); }
		public static void LoadLevel(string name) { EngineHost.RequestLevel(-1, name); }
		public static void Quit() { Debug.Log("Application.Quit"); }
	}
}
