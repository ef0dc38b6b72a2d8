using System;
using System.IO;
using System.Runtime.CompilerServices;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Every test runs on the stand-in engine with its own empty prefs folder.
public static class TestEnv
{
	[ModuleInitializer]
	public static void Init()
	{
		string dir = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId);
		Directory.CreateDirectory(dir);
		Environment.SetEnvironmentVariable("GAME_PREFS_DIR", dir);
	}
}
