using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;
using static TestGame;

// Settings extras (head, stats), music and sound, and the cloud save, run from the start against the server stand-in.
public class SettingsSoundSaveTests : WithServer
{
	// The player's second start (up to the main menu, levels 1-10 passed), which logs in.
	GameGUIControler SecondStart()
	{
		Boot();
		// The first start's prefs stay on disk for the second start.
		TestEnv.Restart();
		// back a day later: the device's save is older than the server's clock
		ObscuredPrefsX.SetIntArray(GlobalGameDate.SaveEnergyTimeName, CTools.GetTime(new ObscuredInt[6], DateTime.Now.AddDays(-1)));
		Point(server);
		GameGUIControler gui = Launch(60);
		ClosePopups();
		Passed();
		return gui;
	}

	static AudioSource Source(string name)
	{
		return GameObject.Find("GameAudioBg").transform.Find(name).GetComponent<AudioSource>();
	}

	static bool EffectPlaying()
	{
		// The four effect sources are Effect0 to Effect3.
		return Enumerable.Range(0, 4).Any(i => Source("Effect" + i).isPlaying);
	}

	[Fact]
	public void SettingsChooseAHeadAndShowThePlayersCounts()
	{
		GameGUIControler gui = Boot();
		GlobalGameDate.Count_Line = 12;
		GlobalGameDate.Count_MaxCombo = 3;
		GlobalGameDate.Count_GameTime = 150;
		Click("Button_Level", 30);
		Click("SettingButton", 30);
		GameSettingControler set = Screen("GameSetting").GetComponent<GameSettingControler>();
		Click("Button_HeadIcon", 30);
		Assert.NotNull(Screen("GameSettingHead"));
		// This button stays off while the head list is open and comes back once the stats screen
		// closes.
		Assert.False(set.Button_Show[1].enabled);
		Click("Button_SetHead_3", 30);
		Click("Button_SetHead_7", 30);
		Assert.Equal(7, (int)GlobalGameDate.PlayerHead);
		Assert.NotNull(Screen("GameSettingHead"));
		// the chosen head again closes the list and the settings show it
		Click("Button_SetHead_7", 30);
		Assert.Null(Screen("GameSettingHead"));
		Assert.Equal("GameSet_Head7", set.UISprite_Head.spriteName);
		Click("Button_Date", 30);
		Assert.Equal("12 行", Label("GameDate", "Count_Line"));
		Assert.Equal("3 次", Label("GameDate", "Count_MaxCombo"));
		// 150 seconds is shown in whole minutes: 150 / 60 = 2.5, shown as 2.
		Assert.Equal("2 分", Label("GameDate", "Count_GameTime"));
		// Passed set two stars on each of 10 levels: 10 × 2 = 20.
		Assert.Equal("20", Label("GameDate", "Count_Stars"));
		Click("Button_Exit", 30);
		Assert.Null(Screen("GameDate"));
		Assert.True(set.Button_Show[1].enabled);
		Click("Button_Exit", 30);
		Assert.Null(Screen("GameSetting"));
		Assert.Equal("GameSet_Head7", Screen("GameMap").GetComponent<GameMapControler>().MyHead.HeadIcon.spriteName);
		Assert.Empty(EngineHost.LoggedExceptions);
	}

	[Fact]
	public void MusicFollowsTheScreensAndEffectsPlayOnlyWhenSwitchedOn()
	{
		GameGUIControler gui = Boot();
		GameMusicAudioContronler music = gui.gameMusicContronler;
		AudioSource bg = Source("BackGround");
		Assert.True(bg.isPlaying);
		Assert.Same(music.BackGroundClip[GameMusicAudioContronler.BgMusic_GameMap], bg.clip);
		Click("Button_Level", 30);
		// Only 5 frames run, so the click's effect is still playing when checked.
		Click("SettingButton", 5);
		Assert.Contains(music.EffectSoundSource, s => s.isPlaying && s.clip == music.EffectSoundClip[46]);
		Click("Button_Music", 30);
		Click("Button_Effect", 30);
		Assert.False(bg.isPlaying);
		Click("Button_Exit", 30);
		Click("SettingButton", 5);
		// With effects off, the same click starts no effect source.
		Assert.False(EffectPlaying());
		Click("Button_Music", 30);
		Click("Button_Effect", 30);
		Assert.True(bg.isPlaying);
		Assert.Same(music.BackGroundClip[0], bg.clip);
		Click("Button_Exit", 30);
		Click("Level3", 30);
		// Starting the level takes about 320 frames.
		Click("GameReady_Start", 320);
		Assert.Equal(GameGUIControler.GUIID_GameRun, gui.CurrentGUIID);
		Assert.True(bg.isPlaying);
		// touch mode in a level: the run's pieces 5..10, one after another
		Assert.Contains(bg.clip, music.BackGroundClip.Skip(5).Take(6));
		Click("Button_Key", 30);
		AudioSource remove = Source("Special2");
		Assert.False(remove.isPlaying);
		ClearFourRows();
		EngineHost.RunFrames(5);
		Assert.True(remove.isPlaying);
		Assert.Contains(remove.clip, music.SpecialClip.Skip(3));
		Assert.Empty(EngineHost.LoggedExceptions);
	}

	[Fact]
	public void TheMapUploadsTheSaveAfterLoginAndADownloadBringsItBack()
	{
		GameGUIControler gui = SecondStart();
		Assert.Equal(-1, GlobalGameDate.CompareTimeRuselt);
		Assert.Equal(1, GameMapControler.UpLoadSave);
		GlobalGameDate.Game_Gold = 4321;
		GlobalGameDate.GameLevelStar[3] = 3;
		Click("Button_Level", 30);
		// Clicking Level moves the upload state from 1 to 2.
		Assert.Equal(2, GameMapControler.UpLoadSave);
		string file = GlobalGameDate.PlayerID + "_SavaFile";
		byte[] stored;
		using (HttpClient http = new HttpClient())
			stored = http.PostAsync(server.BaseUrl + "MyTetrisCopy/Download", new FormUrlEncodedContent(new Dictionary<string, string> { { "fileName", file } })).Result.Content.ReadAsByteArrayAsync().Result;
		MyFileStream save = new MyFileStream(stored);
		// The ints are read in the order they were written. 125 and 160 are values Passed set, and
		// 4321 is the gold set above.
		Assert.Equal(new[] { 125, 160, 4321 }, new[] { save.ReadInt(), save.ReadInt(), save.ReadInt() });
		// progress lost on this device; a wrong file name changes nothing, the player's own file restores it
		GlobalGameDate.Game_Gold = 5;
		GlobalGameDate.GameLevelStar[3] = 0;
		// A name with no file on the server leaves the progress and the map as they were.
		gui.StartCoroutine(Server_Player.DownLoadSaveFile("nobody_SavaFile"));
		EngineHost.RunFrames(5);
		Assert.Equal(5, (int)GlobalGameDate.Game_Gold);
		Assert.NotNull(Screen("GameMap"));
		gui.StartCoroutine(Server_Player.DownLoadSaveFile(file));
		EngineHost.RunFrames(5);
		Assert.Equal(4321, (int)GlobalGameDate.Game_Gold);
		Assert.Equal(3, (int)GlobalGameDate.GameLevelStar[3]);
		// The restored gold is also written to the prefs.
		Assert.Equal(4321, ObscuredPrefsX.GetInt(GlobalGameDate.SaveGoldName));
		Assert.Empty(EngineHost.LoggedExceptions);
	}
}
