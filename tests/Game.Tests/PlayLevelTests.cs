using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayLevelTests
{
	// The main-menu scene objects the run screen finds, then a level opened as the ready screen's start does.
	static GameRunControler StartLevel(int level)
	{
		TestEnv.Fresh();
		new GameObject("GameTopShow").AddComponent<GameShowTopData>();
		GameMusicAudioContronler music = new GameObject("GameAudioBg").AddComponent<GameMusicAudioContronler>();
		music.BackGroundSource = music.gameObject.AddComponent<AudioSource>();
		music.BackGroundClip = Clips(12);
		music.EffectSoundSource = new AudioSource[] { music.gameObject.AddComponent<AudioSource>() };
		music.EffectSoundClip = Clips(60);
		music.SpecialSource = Enumerable.Range(0, 3).Select(i => music.gameObject.AddComponent<AudioSource>()).ToArray();
		music.SpecialClip = Clips(16);
		GameGUIControler gui = new GameObject("GameGUI").AddComponent<GameGUIControler>();
		GlobalGameDate.GameUsePet = 1;
		GlobalGameDate.TeachingForMainMenu = 125;
		GlobalGameDate.TeachingSaveStep = 160;
		GlobalGameDate.GameMode = 0;
		GlobalGameDate.GameLevel = level;
		EngineHost.RunFrames(1);
		GameLoadGameRun.LoadType = 0;
		gui.ShowGameLoad();
		EngineHost.RunFrames(75);
		return GameObject.Find("GameRun").GetComponent<GameRunControler>();
	}

	static AudioClip[] Clips(int n)
	{
		return Enumerable.Range(0, n).Select(i => new AudioClip()).ToArray();
	}

	[Fact]
	public void LevelStartsAfterLoading()
	{
		GameRunControler run = StartLevel(5);
		for (int k = 0; k < 8; k++)
		{
			EngineHost.RunFrames(30);
			Console.Error.WriteLine("t=" + Time.time + " paint=" + run.PaintParent.GetComponentsInChildren<BlockTile>().Length + " objs=" + string.Join(",", EngineHost.AllObjects().Where(o => o.transform.parent == null || o.transform.parent.name == "GameGUI").Select(o => o.name)));
		}
		foreach (var e in EngineHost.LoggedExceptions) Console.Error.WriteLine(e);
		Assert.Empty(EngineHost.LoggedExceptions);
	}
	static BlockTile[] Piece(GameRunControler run)
	{
		return run.PaintParent.GetComponentsInChildren<BlockTile>().Where(b => b.YuSheIndex == 0).ToArray();
	}

	static void Press(string name)
	{
		GameObject g = GameObject.Find(name);
		UIEventListener l = g.GetComponent<UIEventListener>();
		if (l.onPress != null) { l.onPress(g, true); EngineHost.RunFrames(1); l.onPress(g, false); }
		else l.onClick(g);
		EngineHost.RunFrames(2);
	}

	static string Show(GameRunControler run)
	{
		return string.Join(" ", Piece(run).Select(b => b.GetOffsetX() + "," + b.GetOffsetY()));
	}

	[Fact]
	public void Explore()
	{
		GameRunControler run = StartLevel(5);
		EngineHost.RunFrames(150);
		Console.Error.WriteLine("piece " + Show(run) + " op=" + GlobalGameDate.Game_Operation);
		Press("Button_Key");
		Console.Error.WriteLine("op=" + GlobalGameDate.Game_Operation + " left active " + GameObject.Find("Left"));
		foreach (string b in new[] { "Left", "Left", "Right", "RightRotate", "LeftRotate", "Down", "FastDown", "Hold1" })
		{
			Press(b);
			Console.Error.WriteLine(b + ": " + Show(run) + " hold=" + GameObject.Find("Hold1").GetComponentsInChildren<BlockTile>().Length);
		}
		for (int k = 0; k < 4; k++) { EngineHost.RunFrames(15); Console.Error.WriteLine("wait: " + Show(run)); }
		Press("Hold1");
		EngineHost.RunFrames(10);
		Console.Error.WriteLine("hold: " + Show(run) + " hold=" + GameObject.Find("Hold1").GetComponentsInChildren<BlockTile>().Length);
		for (int k = 0; k < 4; k++) { EngineHost.RunFrames(30); Console.Error.WriteLine("wait: " + Show(run)); }
		foreach (var e in EngineHost.LoggedExceptions) Console.Error.WriteLine(e);
	}
}
