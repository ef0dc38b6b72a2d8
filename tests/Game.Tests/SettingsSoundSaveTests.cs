using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

// Settings extras (head, stats), music and sound, and the cloud save, run from the start against the server stand-in.
public class SettingsSoundSaveTests : IDisposable
{
	readonly GameServerHost server = new GameServerHost(0);

	public void Dispose()
	{
		server.Stop();
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", null);
	}

	// The start up to the main menu (new-player popups closed); `again`: the player's second start, which logs in.
	GameGUIControler Boot(bool again = false)
	{
		TestEnv.Fresh();
		server.Start();
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", server.BaseUrl);
		PlayerPrefsX.SetInt(GameCGControler.SaveCG, 1);
		for (int n = again ? 2 : 1; n > 0; n--)
		{
			if (n == 1 && again)
			{
				string dir = Environment.GetEnvironmentVariable("GAME_PREFS_DIR");
				Environment.SetEnvironmentVariable("GAME_PREFS_DIR", dir + "-scratch");
				TestEnv.Fresh();
				Environment.SetEnvironmentVariable("GAME_PREFS_DIR", dir);
				// back a day later: the device's save is older than the server's clock
				ObscuredPrefsX.SetIntArray(GlobalGameDate.SaveEnergyTimeName, CTools.GetTime(new ObscuredInt[6], DateTime.Now.AddDays(-1)));
			}
			Server_Player.MyIPaddtress = Server_Player.IPaddtress = server.BaseUrl;
			Server_Player.url_MyIP = server.BaseUrl + "MyTetrisCopy/MyIP.jsp";
			EngineHost.SceneBuilder = Program.BuildScene;
			Application.LoadLevel(0);
			EngineHost.RunFrames(60);
			for (int i = 0; i < 3 && (Screen("UI_gameGoodsLockOK") ?? Screen("GameSignIn") ?? Screen("GameNotice")) != null; i++)
				Click("Button_Exit");
		}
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
		GlobalGameDate.GameStars = 20;
		return GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
	}

	// The start's `click NAME`: the newest active button of that name that takes input.
	static void Click(string name, int frames = 30)
	{
		UIEventListener l = EngineHost.AllObjects().Where(g => g.name == name && g.activeInHierarchy)
			.Select(g => g.GetComponent<UIEventListener>()).LastOrDefault(b => b != null && b.enabled);
		Assert.True(l != null, "no active button " + name);
		l.onClick(l.gameObject);
		EngineHost.RunFrames(frames);
	}

	static GameObject Screen(string name)
	{
		return EngineHost.AllObjects().LastOrDefault(g => g.name == name && g.activeInHierarchy);
	}

	static string Label(string screen, string path)
	{
		return Screen(screen).transform.Find(path).GetComponent<UILabel>().text;
	}

	static AudioSource Source(string name)
	{
		return GameObject.Find("GameAudioBg").transform.Find(name).GetComponent<AudioSource>();
	}

	static bool EffectPlaying()
	{
		return Enumerable.Range(0, 4).Any(i => Source("Effect" + i).isPlaying);
	}

	[Fact]
	public void SettingsChooseAHeadAndShowThePlayersCounts()
	{
		GameGUIControler gui = Boot();
		GlobalGameDate.Count_Line = 12;
		GlobalGameDate.Count_MaxCombo = 3;
		GlobalGameDate.Count_GameTime = 150;
		Click("Button_Level");
		Click("SettingButton");
		GameSettingControler set = Screen("GameSetting").GetComponent<GameSettingControler>();
		Click("Button_HeadIcon");
		Assert.NotNull(Screen("GameSettingHead"));
		Assert.False(set.Button_Show[1].enabled);
		Click("Button_SetHead_3");
		Click("Button_SetHead_7");
		Assert.Equal(7, (int)GlobalGameDate.PlayerHead);
		Assert.NotNull(Screen("GameSettingHead"));
		// the chosen head again closes the list and the settings show it
		Click("Button_SetHead_7");
		Assert.Null(Screen("GameSettingHead"));
		Assert.Equal("GameSet_Head7", set.UISprite_Head.spriteName);
		Click("Button_Date");
		Assert.Equal("12 行", Label("GameDate", "Count_Line"));
		Assert.Equal("3 次", Label("GameDate", "Count_MaxCombo"));
		Assert.Equal("2 分", Label("GameDate", "Count_GameTime"));
		Assert.Equal("20", Label("GameDate", "Count_Stars"));
		Click("Button_Exit");
		Assert.Null(Screen("GameDate"));
		Assert.True(set.Button_Show[1].enabled);
		Click("Button_Exit");
		Assert.Null(Screen("GameSetting"));
		Assert.Equal("GameSet_Head7", Screen("GameMap").GetComponent<GameMapControler>().MyHead.HeadIcon.spriteName);
		Assert.Empty(EngineHost.LoggedExceptions);
	}

	static void Press(string name)
	{
		UIEventListener l = GameObject.Find(name).GetComponent<UIEventListener>();
		l.onPress(l.gameObject, true);
		EngineHost.RunFrames(1);
		l.onPress(l.gameObject, false);
		EngineHost.RunFrames(4);
	}

	[Fact]
	public void MusicFollowsTheScreensAndEffectsPlayOnlyWhenSwitchedOn()
	{
		GameGUIControler gui = Boot();
		GameMusicAudioContronler music = gui.gameMusicContronler;
		AudioSource bg = Source("BackGround");
		Assert.True(bg.isPlaying);
		Assert.Same(music.BackGroundClip[GameMusicAudioContronler.BgMusic_GameMap], bg.clip);
		Click("Button_Level");
		Click("SettingButton", 5);
		Assert.Contains(music.EffectSoundSource, s => s.isPlaying && s.clip == music.EffectSoundClip[46]);
		Click("Button_Music");
		Click("Button_Effect");
		Assert.False(bg.isPlaying);
		Click("Button_Exit");
		Click("SettingButton", 5);
		Assert.False(EffectPlaying());
		Click("Button_Music");
		Click("Button_Effect");
		Assert.True(bg.isPlaying);
		Assert.Same(music.BackGroundClip[0], bg.clip);
		Click("Button_Exit");
		Click("Level3");
		Click("GameReady_Start", 320);
		Assert.Equal(GameGUIControler.GUIID_GameRun, gui.CurrentGUIID);
		Assert.True(bg.isPlaying);
		// touch mode in a level: the run's pieces 5..10, one after another
		Assert.Contains(bg.clip, music.BackGroundClip.Skip(5).Take(6));
		Click("Button_Key");
		AudioSource remove = Source("Special2");
		Assert.False(remove.isPlaying);
		Press("RightRotate");
		for (int i = 0; i < 8; i++) Press("Right");
		Press("FastDown");
		EngineHost.RunFrames(5);
		Assert.True(remove.isPlaying);
		Assert.Contains(remove.clip, music.SpecialClip.Skip(3));
		Assert.Empty(EngineHost.LoggedExceptions);
	}

	[Fact]
	public void TheMapUploadsTheSaveAfterLoginAndADownloadBringsItBack()
	{
		GameGUIControler gui = Boot(true);
		Assert.Equal(-1, GlobalGameDate.CompareTimeRuselt);
		Assert.Equal(1, GameMapControler.UpLoadSave);
		GlobalGameDate.Game_Gold = 4321;
		GlobalGameDate.GameLevelStar[3] = 3;
		Click("Button_Level");
		Assert.Equal(2, GameMapControler.UpLoadSave);
		string file = GlobalGameDate.PlayerID + "_SavaFile";
		byte[] stored;
		using (HttpClient http = new HttpClient())
			stored = http.PostAsync(server.BaseUrl + "MyTetrisCopy/Download", new FormUrlEncodedContent(new Dictionary<string, string> { { "fileName", file } })).Result.Content.ReadAsByteArrayAsync().Result;
		MyFileStream save = new MyFileStream(stored);
		Assert.Equal(new[] { 125, 160, 4321 }, new[] { save.ReadInt(), save.ReadInt(), save.ReadInt() });
		// progress lost on this device; a wrong file name changes nothing, the player's own file restores it
		GlobalGameDate.Game_Gold = 5;
		GlobalGameDate.GameLevelStar[3] = 0;
		gui.StartCoroutine(Server_Player.DownLoadSaveFile("nobody_SavaFile"));
		EngineHost.RunFrames(5);
		Assert.Equal(5, (int)GlobalGameDate.Game_Gold);
		Assert.NotNull(Screen("GameMap"));
		gui.StartCoroutine(Server_Player.DownLoadSaveFile(file));
		EngineHost.RunFrames(5);
		Assert.Equal(4321, (int)GlobalGameDate.Game_Gold);
		Assert.Equal(3, (int)GlobalGameDate.GameLevelStar[3]);
		Assert.Equal(4321, ObscuredPrefsX.GetInt(GlobalGameDate.SaveGoldName));
		Assert.Empty(EngineHost.LoggedExceptions);
	}
}
