using System;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;
using static TestGame;

// State that the day and the level results set: the month card's daily reward, the passed level and its goods.
public class DailyStateTests
{
	// The start as the example runs it, on the save of a player holding a month card bought before (30 days left,
	// the reward of the day the tasks were last drawn taken).
	static void StartWithMonthCard(int taskDay)
	{
		TestEnv.Fresh();
		GlobalGameDate.PlayerName = "月卡玩家";
		GlobalGameDate.SavePlayer();
		GlobalGameDate.TeachingForMainMenu = 125;
		GlobalGameDate.SaveTeach();
		GlobalGameDate.GameMonthCardID = 1;
		GlobalGameDate.GameMonthCardDays = 30;
		GlobalGameDate.SaveGold();
		GlobalGameDate.SaveTask();
		// Written after SaveTask, so this is the day the start compares with today; any other day
		// counts as a new day and pays the card.
		ObscuredPrefsX.SetInt(GlobalGameDate.SaveTaskDayName, taskDay);
		Launch(45);
	}

	[Fact]
	public void ANewDayPaysTheMonthCardRewardOnceMore()
	{
		// This is yesterday's day of year. On the first day of the year there is no day 0, so 2 is
		// used, which still differs from today's 1.
		StartWithMonthCard(DateTime.Today.DayOfYear == 1 ? 2 : DateTime.Today.DayOfYear - 1);
		GameObject popup = GameObject.Find("UI_gameGoodsLockOK");
		Assert.NotNull(popup);
		Assert.Equal("包月每日奖励", popup.GetComponent<GameGoodsLockOKControler>().GoodsName.text);
		// The fresh save holds no gold, so the whole 12 is the day's reward. The card's days drop
		// from 30 to 29.
		Assert.Equal(12, (int)GlobalGameDate.Game_Crystal);
		Assert.Equal(29, (int)GlobalGameDate.GameMonthCardDays);
		// The day flag is back to 0 both in memory and in the saved prefs once the reward is paid.
		Assert.Equal(0, (int)GlobalGameDate.GameMonthCardToday);
		Assert.Equal(0, ObscuredPrefsX.GetInt(GlobalGameDate.SaveGameMonthCardToday));
		Assert.Empty(EngineHost.LoggedExceptions);
		// Started again the same day: nothing more.
		StartWithMonthCard(DateTime.Today.DayOfYear);
		Assert.Null(GameObject.Find("UI_gameGoodsLockOK"));
		Assert.Equal(0, (int)GlobalGameDate.Game_Crystal);
		Assert.Equal(30, (int)GlobalGameDate.GameMonthCardDays);
		Assert.Empty(EngineHost.LoggedExceptions);
	}

	// A run opened as the ready screen's loader opens it, after the save was read as the start reads it.
	static GameRunControler OpenRun(int mode, int level)
	{
		TestEnv.Fresh();
		GlobalGameDate.ReadDate();
		Scene();
		GlobalGameDate.TeachingForMainMenu = 125;
		GlobalGameDate.TeachingSaveStep = 160;
		GlobalGameDate.GameTeachFlash = 2;
		GlobalGameDate.GameMode = mode;
		return OpenLevel(level, 220);
	}

	[Fact]
	public void PassingALevelRaisesTheMaxLevelAndUnlocksItsGoodsWhichTheFlashScreenShows()
	{
		OpenRun(0, 3);
		// Set after the run is opened; the table is only read when the level is passed.
		GameReadyControler.GoodsUnLockLevel[5] = 3;	// the goods of index 5 open with level 3 here
		Click("Button_Key", 2);
		ClearFourRows();
		// Capped at 181 frames and stops as soon as the win screen exists, so a run that never
		// wins fails the next assert instead of hanging.
		for (int i = 0; i < 181 && GameObject.Find("GameWin") == null; i++)
			EngineHost.RunFrames(1);
		Assert.NotNull(GameObject.Find("GameWin"));
		Assert.Equal(3, (int)GlobalGameDate.GameMaxLevel);
		Assert.Equal(1, GlobalGameDate.Count_LevelWins);
		// -1 marks goods unlocked but not yet announced. Index 4 stays 0, which shows only the
		// goods opened by level 3 change.
		Assert.Equal(-1, (int)GlobalGameDate.GameGoodLock[5]);
		Assert.Equal(0, (int)GlobalGameDate.GameGoodLock[4]);
		Assert.Equal(3, ObscuredPrefsX.GetInt(GlobalGameDate.SaveMaxLevelName));
		Assert.Equal(-1, (int)ObscuredPrefsX.GetIntArray(GlobalGameDate.SaveGoodLockName)[5]);
		// The flash screen's goods view announces the new goods once and marks them open.
		Gui().ShowGameFlashRank(GameFlashRankControler.ViewID_Friend);
		EngineHost.RunFrames(40);
		GameObject popup = GameObject.Find("GameGoodsShowLock");
		Assert.NotNull(popup);
		Assert.Equal(5, popup.GetComponent<GameGoodsShowLockControler>().TypeId);
		// The flash screen turns -1 into 1, so the popup shows only once.
		Assert.Equal(1, (int)GlobalGameDate.GameGoodLock[5]);
		Assert.Empty(EngineHost.LoggedExceptions);
	}

	// Played to its end (the time runs out), dropping pieces now and then.
	[Fact]
	public void AFlashGameKeepsItsBestScore()
	{
		GameRunControler run = OpenRun(1, 1);
		// Capped at 5000 frames. FastDown is pressed every 20th frame, and only while its button
		// exists.
		for (int i = 0; i < 5000 && GameObject.Find("GameChallengePass") == null; i++)
		{
			if (i % 20 == 0 && GameObject.Find("FastDown") != null) Press("FastDown");
			EngineHost.RunFrames(1);
		}
		// The checks below run two frames after the result screen appears.
		EngineHost.RunFrames(2);
		// a new best: the result screen plays its best-score animation
		Assert.True(GameObject.Find("GameChallengePass").GetComponent<GameChallengePass>().GameAnim_highest.gameObject.activeSelf);
		Assert.True(run.gameManager.mGameScore > 0);
		// The flash best is kept in ModeCount_Score[0] and saved through PlayerPrefsX, unlike the
		// max level, which goes through ObscuredPrefsX.
		Assert.Equal((int)run.gameManager.mGameScore, GlobalGameDate.ModeCount_Score[0]);
		Assert.Equal(GlobalGameDate.ModeCount_Score[0], PlayerPrefsX.GetIntArray(GlobalGameDate.ModeCount_MaxScoreName)[0]);
		Assert.Empty(EngineHost.LoggedExceptions);
	}
}
