// Stand-in for the game's server: starts GameServerHost on 127.0.0.1, port from the first argument (default 8080),
// the players' data kept in the file the second argument names (none: in memory only).
using System;
using System.Threading;

static class Program
{
	public static void Main(string[] args)
	{
		var host = new GameServerHost(args.Length > 0 ? int.Parse(args[0]) : 8080, args.Length > 1 ? args[1] : null);
		host.Start();
		Console.WriteLine("GameServer listening on " + host.BaseUrl);
		var end = new ManualResetEventSlim();
		Console.CancelKeyPress += (s, e) => { e.Cancel = true; end.Set(); };
		AppDomain.CurrentDomain.ProcessExit += (s, e) => end.Set();
		end.Wait();
		host.Stop();
	}
}
