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
}
