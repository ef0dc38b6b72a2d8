// The start: Unity's part and no more. It builds the scenes the game loads, points the game at the server
// (GAME_SERVER_URL, else the server stand-in started here on a free loopback port), runs the player loop
// and reads typed device input: click NAME, press NAME, release NAME, key KEYCODE, tap [X Y], wait N, show, quit.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;

public static class Program
{
	const int IdleFrames = 300;
	static int seenExceptions;

	public static int Main(string[] args)
	{
		GameServerHost server = null;
		if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("GAME_SERVER_URL")))
		{
			server = new GameServerHost(FreePort(), System.IO.Path.Combine(Application.persistentDataPath, "server.json"));	// kept in the prefs folder
			server.Start();
			Environment.SetEnvironmentVariable("GAME_SERVER_URL", server.BaseUrl);
		}
		Console.WriteLine("server: " + Environment.GetEnvironmentVariable("GAME_SERVER_URL"));
		EngineHost.SceneBuilder = BuildScene;
		EngineHost.Echo = Environment.GetEnvironmentVariable("GAME_ECHO") == "1";
		Application.LoadLevel(0);
		Frames(1);
		bool typed = false;
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			typed = true;
			if (!Command(line.Trim())) break;
		}
		if (!typed)
		{
			Frames(IdleFrames);
			Show();
		}
		if (server != null) server.Stop();
		return 0;
	}

	// Scene 0: the intro; scene Loading.LoadMainMeun: the main menu's objects, found by name by the game.
	public static void BuildScene(int index, string name)
	{
		if (index == 0)
		{
			Spawn("GameCG");
		}
		else if (index == Loading.LoadMainMeun)
		{
			Spawn("GameAudioBg");
			Spawn("GameTopShow");
			Spawn("GameGUI");
			Spawn("GameMainMenu");
		}
	}

	static void Spawn(string name)
	{
		GameObject obj = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Scene/" + name));
		obj.name = name;
	}

	static bool Command(string line)
	{
		string[] p = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		if (p.Length == 0) return true;
		string arg = p.Length > 1 ? p[1].Trim() : "";
		switch (p[0])
		{
			case "click":
			case "press":
			case "release":
				UIEventListener button = FindButton(arg);
				if (button == null) { Console.WriteLine("no active button " + arg); return true; }
				if (p[0] == "click" && button.onClick != null) button.onClick(button.gameObject);
				else if (p[0] != "click" && button.onPress != null) button.onPress(button.gameObject, p[0] == "press");
				Frames(1);
				break;
			case "key":
				Input.HostKeyDown((KeyCode)Enum.Parse(typeof(KeyCode), arg, true));
				Frames(1);
				break;
			case "tap":
				string[] xy = (arg.Length > 0 ? arg : "300 400").Split(' ', StringSplitOptions.RemoveEmptyEntries);
				Vector2 at = new Vector2(float.Parse(xy[0]), float.Parse(xy[1]));
				Input.HostTouch(at, TouchPhase.Began);
				Frames(1);
				Input.HostTouch(at, TouchPhase.Ended);
				Frames(1);
				break;
			case "wait":
				Frames(int.Parse(arg));
				break;
			case "show":
				Show();
				break;
			case "quit":
				return false;
			default:
				Console.WriteLine("commands: click NAME, press NAME, release NAME, key KEYCODE, tap [X Y], wait N, show, quit");
				break;
		}
		return true;
	}

	// The newest active object of that name whose listener takes input.
	static UIEventListener FindButton(string name)
	{
		return EngineHost.AllObjects().Where(g => g.name == name && g.activeInHierarchy)
			.Select(g => g.GetComponent<UIEventListener>()).LastOrDefault(l => l != null && l.enabled);
	}

	static void Frames(int n)
	{
		EngineHost.RunFrames(n);
		for (; seenExceptions < EngineHost.LoggedExceptions.Count; seenExceptions++)
		{
			Exception e = EngineHost.LoggedExceptions[seenExceptions];
			Console.WriteLine("exception: " + e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n').FirstOrDefault()?.Trim());
		}
	}

	// The active screens and the texts of their labels; while a level runs, the board (see BoardShow.cs).
	public static void Show()
	{
		GameObject gui = GameObject.Find("GameGUI");
		GameGUIControler hub = gui != null ? gui.GetComponent<GameGUIControler>() : null;
		if (hub != null) Console.WriteLine("screen id " + hub.CurrentGUIID + " (before: " + hub.PreGUIID + ")");
		List<GameObject> roots = new List<GameObject>();
		foreach (GameObject g in EngineHost.AllObjects())
			if (g.activeInHierarchy && (g.transform.parent == null || (hub != null && g.transform.parent == hub.GUIParent)))
				if (hub == null || g != hub.GUIParent.gameObject) roots.Add(g);
		foreach (GameObject root in roots)
		{
			Console.WriteLine("[" + root.name + "]");
			if (root == gui) continue;
			foreach (UILabel label in root.GetComponentsInChildren<UILabel>())
				if (!string.IsNullOrEmpty(label.text) && label.gameObject.activeInHierarchy)
					Console.WriteLine("  " + Path(label.transform, root.transform) + ": " + label.text.Replace("\n", " / "));
			GameRunControler run = root.GetComponent<GameRunControler>();
			if (run != null) BoardShow.Print(run);
		}
	}

	static string Path(Transform t, Transform root)
	{
		string s = t.name;
		for (Transform p = t.parent; p != null && p != root; p = p.parent) s = p.name + "/" + s;
		return s;
	}

	static int FreePort()
	{
		TcpListener l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		int port = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		return port;
	}
}
