// Stand-in for UnityEngine.Debug: collects the log in EngineHost.Log / EngineHost.LoggedExceptions.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		static void Add(string line)
		{
			EngineHost.Log.Add(line);
			if (EngineHost.Echo) Console.Error.WriteLine(line);
		}
		public static void Log(object message) { Add(message == null ? "Null" : message.ToString()); }
		public static void LogWarning(object message) { Add("Warning: " + message); }
		public static void LogError(object message) { Add("Error: " + message); }
		public static void LogException(Exception exception)
		{
			EngineHost.LoggedExceptions.Add(exception);
			Add("Exception: " + exception);
		}
	}
}
