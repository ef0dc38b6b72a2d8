using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Billing;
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
		// The folder is per process, so separate test processes never share prefs.
		string dir = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId);
		Directory.CreateDirectory(dir);
		Environment.SetEnvironmentVariable("GAME_PREFS_DIR", dir);
	}

	// A fresh start: no objects, no prefs, every static field of the game back to its first value.
	public static void Fresh()
	{
		EngineHost.Reset();
		BillingSdk.TestAnswerPaid = false;
		PlayerPrefs.DeleteAll();
		// The snapshot is taken on the first call only. The values at that moment count as the
		// game's first values, so no test may change statics before its first Fresh.
		if (snapshot == null)
		{
			snapshot = new List<KeyValuePair<FieldInfo, object>>();
			foreach (Type t in typeof(GlobalGameDate).Assembly.GetTypes())
			{
				// The static fields of an open generic type cannot be read, so such types are
				// skipped.
				if (t.IsGenericTypeDefinition) continue;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
					if (!f.IsLiteral && !(f.IsInitOnly && f.FieldType.IsValueType))
						snapshot.Add(new KeyValuePair<FieldInfo, object>(f, Copy(f.GetValue(null))));
			}
		}
		foreach (var s in snapshot)
			if (!s.Key.IsInitOnly) s.Key.SetValue(null, Copy(s.Value));
	}

	// A new start of the game: objects and static data as at launch, the prefs file kept (read again from disk).
	public static void Restart()
	{
		string dir = Environment.GetEnvironmentVariable("GAME_PREFS_DIR");
		// Fresh deletes all prefs. Pointing the prefs at a scratch folder during the call keeps
		// the real file, and switching back lets the next read load it again.
		Environment.SetEnvironmentVariable("GAME_PREFS_DIR", dir + "-scratch");
		Fresh();
		Environment.SetEnvironmentVariable("GAME_PREFS_DIR", dir);
	}

	/// <summary>
	/// Arrays are shallow-cloned and generic lists are refilled into a new list, so a test's
	/// changes never reach the snapshot. Any other object, such as a dictionary, is shared, and its
	/// contents are not reset.
	/// </summary>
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

// The game driven as a player drives the start (example/Program.cs): its scenes, its typed clicks and presses.
public static class TestGame
{
	// TestEnv.Fresh, then the start (pointed at the server stand-in if given) up to the main menu, its first popups closed.
	public static GameGUIControler Boot(GameServerHost server = null, int frames = 60)
	{
		TestEnv.Fresh();
		// Without a server the start runs offline.
		if (server != null)
		{
			server.Start();
			Point(server);
		}
		GameGUIControler gui = Launch(frames);
		ClosePopups();
		return gui;
	}

	// Server_Player reads the address in its static initialisers, which TestEnv.Fresh gives back.
	public static void Point(GameServerHost server)
	{
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", server.BaseUrl);
		// The fields are set too, because static initialisers have already run before this call.
		Server_Player.MyIPaddtress = Server_Player.IPaddtress = server.BaseUrl;
		Server_Player.url_MyIP = server.BaseUrl + "MyTetrisCopy/MyIP.jsp";
	}

	// The start as the example runs it (the intro skipped once seen), `frames` frames on.
	public static GameGUIControler Launch(int frames, bool seenIntro = true)
	{
		// The seen flag has to be set before the level loads, so the intro is skipped.
		if (seenIntro) PlayerPrefsX.SetInt(GameCGControler.SaveCG, 1);
		EngineHost.SceneBuilder = Program.BuildScene;
		Application.LoadLevel(0);
		EngineHost.RunFrames(frames);
		return Gui();
	}

	// The popups a start opens over the main menu (new player's reward, sign-in, notices), closed as they come.
	public static void ClosePopups()
	{
		// The popups arrive over several frames, so all 90 frames are checked and each popup is
		// closed as it appears.
		for (int i = 0; i < 90; i++)
		{
			EngineHost.RunFrames(1);
			foreach (string popup in new[] { "UI_gameGoodsLockOK", "GameSignIn", "GameNotice" })
				if (Screen(popup) != null) Click(popup, "Button_Exit", 1);
		}
	}

	// A player past the main menu's teaching who has passed levels 1-10 with two stars each.
	public static void Passed()
	{
		GlobalGameDate.TeachingForMainMenu = 125;
		GlobalGameDate.TeachingSaveStep = 160;
		GlobalGameDate.TeachingSaveStepForMainMenu = 125;
		GlobalGameDate.CanShowGameLevelTask = false;
		GlobalGameDate.GameMaxLevel = 10;
		for (int i = 0; i < 10; i++)
		{
			GlobalGameDate.GameLevelLock[i] = 6;
			GlobalGameDate.GameLevelStar[i] = 2;
		}
		// 10 levels at 2 stars each gives 20.
		GlobalGameDate.GameStars = 20;
		GlobalGameDate.GameLevelLockIsOpen[0] = 1;
	}

	public static GameGUIControler Gui()
	{
		GameObject gui = GameObject.Find("GameGUI");
		return gui != null ? gui.GetComponent<GameGUIControler>() : null;
	}

	// The main menu scene's hub, top bar and music (kept over level loads if `keep`), without the menu itself.
	public static GameGUIControler Scene(bool keep = false)
	{
		foreach (string name in new[] { "GameAudioBg", "GameTopShow", "GameGUI" })
		{
			GameObject obj = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Scene/" + name));
			obj.name = name;
			// Kept objects survive level loads, which a save download triggers.
			if (keep) UnityEngine.Object.DontDestroyOnLoad(obj);
		}
		return Gui();
	}

	// A level (the ones before it passed) opened as the ready screen's start opens it, `frames` frames on.
	public static GameRunControler OpenLevel(int level, int frames)
	{
		// For example, level 3 gives locks 8, 8, 2 and a max level of 2.
		GlobalGameDate.GameLevel = level;
		GlobalGameDate.GameMaxLevel = level - 1;
		for (int i = 0; i < level; i++)
			GlobalGameDate.GameLevelLock[i] = i < level - 1 ? 8 : 2;
		// One frame runs before the load so the changed values are in place.
		EngineHost.RunFrames(1);
		GameLoadGameRun.LoadType = 0;
		Gui().ShowGameLoad();
		EngineHost.RunFrames(frames);
		return GameObject.Find("GameRun").GetComponent<GameRunControler>();
	}

	// The newest active object of that name whose listener takes input, as the start's `click NAME` finds it.
	public static UIEventListener Button(string name)
	{
		// The newest match wins. Disabled listeners count as absent, so a button under an open
		// dialog is not found.
		return EngineHost.AllObjects().Where(g => g.name == name && g.activeInHierarchy)
			.Select(g => g.GetComponent<UIEventListener>()).LastOrDefault(b => b != null && b.enabled);
	}

	public static void Click(string name, int frames = 10)
	{
		UIEventListener l = Button(name);
		Assert.True(l != null, "no active button " + name);
		l.onClick(l.gameObject);
		EngineHost.RunFrames(frames);
	}

	// A tap on a button inside one screen.
	public static void Click(string screen, string button, int frames = 10)
	{
		UIEventListener l = Screen(screen).GetComponentsInChildren<UIEventListener>().Last(b => b.name == button);
		// If the screen has not assigned a handler yet, one frame runs first so it can.
		if (l.onClick == null) EngineHost.RunFrames(1);
		l.onClick(l.gameObject);
		EngineHost.RunFrames(frames);
	}

	public static void Click(UIEventListener l, int frames = 10)
	{
		Assert.True(l.enabled && l.gameObject.activeInHierarchy, "button off: " + l.name);
		l.onClick(l.gameObject);
		EngineHost.RunFrames(frames);
	}

	// A press and release, as the start's `press NAME` and `release NAME`.
	public static void Press(string name)
	{
		UIEventListener l = GameObject.Find(name).GetComponent<UIEventListener>();
		// The button is held for one frame, and four frames run after the release.
		l.onPress(l.gameObject, true);
		EngineHost.RunFrames(1);
		l.onPress(l.gameObject, false);
		EngineHost.RunFrames(4);
	}

	// Level 3 starts with four rows open in the right column and I pieces: stand one up there and drop it.
	public static void ClearFourRows()
	{
		Press("RightRotate");
		for (int i = 0; i < 8; i++) Press("Right");
		Press("FastDown");
	}

	// The newest active object of that name.
	public static GameObject Screen(string name)
	{
		return EngineHost.AllObjects().LastOrDefault(g => g.name == name && g.activeInHierarchy);
	}

	// The text of the newest active label of that name in a screen.
	public static string Label(string screen, string label)
	{
		return Screen(screen).GetComponentsInChildren<UILabel>().Last(l => l.name == label).text;
	}

	// All active labels of a screen, joined by "|".
	public static string Labels(string screen)
	{
		return string.Join("|", Screen(screen).GetComponentsInChildren<UILabel>().Select(l => l.text));
	}
}

// Tests against the server stand-in on a free loopback port.
public abstract class WithServer : IDisposable
{
	protected readonly GameServerHost server = new GameServerHost(0);

	public void Dispose()
	{
		server.Stop();
		// The address is cleared so later tests do not point at a stopped server.
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", null);
	}

	// The start with the server up to the main menu, the first popups closed, levels 1-10 passed.
	protected GameGUIControler Boot(int frames = 60)
	{
		GameGUIControler gui = TestGame.Boot(server, frames);
		// Passed is set after the popups close, so the start itself runs as it does for the
		// player.
		TestGame.Passed();
		return gui;
	}

	// A call to the server as the game makes it; the answer's text.
	protected string Post(string call, string form)
	{
		using var http = new System.Net.Http.HttpClient();
		var body = new System.Net.Http.StringContent(form, System.Text.Encoding.UTF8, "application/x-www-form-urlencoded");
		// The answer's surrounding whitespace is trimmed.
		return http.PostAsync(server.BaseUrl + "MyTetrisCopy/" + call, body).Result.Content.ReadAsStringAsync().Result.Trim();
	}

	// Another player, registered on the server; its id.
	protected string NewPlayer()
	{
		// The quick registration answers with JSON, and its UserID is the new account.
		return System.Text.Json.JsonDocument.Parse(Post("fastregist.jsp", "")).RootElement.GetProperty("UserID").GetString();
	}
}
