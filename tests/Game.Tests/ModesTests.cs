using System.Linq;
using UnityEngine;
using Xunit;
using static TestGame;

// The mode screens, opened as a player does from the start: map, ready, flash, weekly gem match, challenge.
public class ModesTests : WithServer
{
	static void Tap(string path)
	{
		// Found by full path, because names such as OnClickItem repeat in every row.
		Click(GameObject.Find(path).GetComponent<UIEventListener>(), 30);
	}

	[Fact]
	public void MapOpensLevelsAndUnlocksRegionWithGold()
	{
		GameGUIControler gui = Boot();
		Click("Button_Level", 30);
		Assert.Equal(GameGUIControler.GUIID_GameMap, gui.CurrentGUIID);
		Assert.Equal("20/27", Label("GameMap", "StarNum"));
		Click("Level3", 30);
		Assert.Equal(GameGUIControler.GUIID_GameReady, gui.CurrentGUIID);
		Assert.Equal(3, GlobalGameDate.GameLevel);
		Click("GameReady_Exit", 30);
		Assert.Equal(GameGUIControler.GUIID_GameMap, gui.CurrentGUIID);
		// Too few stars: the region lock asks for 7 more; opening it now with no gold offers gold instead.
		Click("LevelLock1", 30);
		// The region needs 7 more stars than the 20 the player holds.
		Assert.Equal("还需7颗星星解锁新关卡", Label("GameLevelLock", "UILabel_LockStar"));
		Click("Button_OpenNow", 30);
		Assert.NotNull(GameObject.Find("GameBuyGold"));
		Click("Button_Exit", 30);
		GlobalGameDate.Game_Crystal = 50;
		Click("Button_OpenNow", 30);
		EngineHost.RunFrames(30);
		// 50 - 10: opening the region now costs 40 gold. It also unlocks level 11 (index 10).
		Assert.Equal(10, (int)GlobalGameDate.Game_Crystal);
		Assert.Equal(2, (int)GlobalGameDate.GameLevelLockIsOpen[0]);
		Assert.True(GlobalGameDate.GameLevelLock[10] >= 1);
		Assert.Empty(EngineHost.LoggedExceptions);
	}

	// After a failed try the next level can be bought open for 20 gold.
	[Fact]
	public void MapSellsTheNextLevelAfterAFailedTry()
	{
		GameGUIControler gui = Boot();
		// Locks levels 4-10. Level 4 (index 3) is open with one failed try, so the map offers
		// level 5.
		for (int i = 3; i < 10; i++)
		{
			GlobalGameDate.GameLevelLock[i] = 0;
		}
		GlobalGameDate.GameLevelLock[3] = 2;
		GlobalGameDate.GameLevelFailTimes[3] = 1;
		GlobalGameDate.Game_Crystal = 30;
		Click("Button_Level", 30);
		Click("NextLevelAnim", 30);
		Assert.Equal("想立即体验5关，您还可以：", Label("GameNextLevelLock", "LockLevel"));
		Click("Button_OpenNow", 30);
		EngineHost.RunFrames(30);
		// 30 - 20 = 10 gold left, and level 5 (index 4) is now open.
		Assert.Equal(10, (int)GlobalGameDate.Game_Crystal);
		Assert.Equal(2, (int)GlobalGameDate.GameLevelLock[4]);
		Assert.Empty(EngineHost.LoggedExceptions);
	}

	[Fact]
	public void ReadyTakesGoodsAndEnergyAndAsksWhenSilverIsShort()
	{
		GameGUIControler gui = Boot();
		GlobalGameDate.GameMaxLevel = 25;
		GlobalGameDate.GameGoodBarLock[0] = 1;
		GlobalGameDate.GameGoodBarLock[1] = 1;
		GlobalGameDate.GameTimeGood[2] = 1;
		GlobalGameDate.Game_Gold = 1000;
		Click("Button_Level", 30);
		Click("Level5", 30);
		Assert.Equal("哈士奇", Label("GameReady", "PetName"));
		// One owned item (free) and one bought on start for 3500 silver.
		Tap("GameReady/Goods/Grid/Row/Good0_0/OnClickItem");
		Tap("GameReady/Goods/Grid/Row/Good1_0/OnClickItem");
		Assert.Equal(new[] { 3, 1, 0 }, GlobalGameDate.GameGoodUse.Select(g => (int)g));
		Assert.True(GameObject.Find("GameReady/GoodsBar/Icon2").activeSelf);
		Assert.Equal("3500", Label("GameReady", "GoodsUseMoney"));
		Assert.Empty(EngineHost.LoggedExceptions);
		Click("GameReady_Start", 30);
		Assert.Equal("银币不足！是否购买？", Label("UI_SureBuyGold", "Label"));
		// The refused purchase leaves the silver untouched.
		Assert.Equal(1000, (int)GlobalGameDate.Game_Gold);
		// Going on without the unpaid item: the owned one is used up and the level costs 5 energy.
		Click("Button_Cancel", 30);
		EngineHost.RunFrames(60);
		Assert.Contains(gui.CurrentGUIID, new[] { GameGUIControler.GUIID_GameLoad, GameGUIControler.GUIID_GameRun });
		Assert.Equal(35, (int)GlobalGameDate.GameEnergy);
		Assert.Equal(0, (int)GlobalGameDate.GameTimeGood[2]);
		Assert.Equal(1000, (int)GlobalGameDate.Game_Gold);
		Assert.Equal(5, GlobalGameDate.GameLevel);
	}

	// A level started from the ready screen and left again: the energy stays on the map's top bar, and the
	// energy flash and the clouds of the start and the way back end with their animations.
	[Fact]
	public void ALevelStartedAndLeftKeepsTheEnergyShownAndLeavesNoEffects()
	{
		GameGUIControler gui = Boot();
		Click("Button_Level", 30);
		Click("Level5", 30);
		// 320 frames are enough to get through the load screen into the run.
		Click("GameReady_Start", 320);
		Assert.Equal(GameGUIControler.GUIID_GameRun, gui.CurrentGUIID);
		Click("PauseButton", 2);
		Click("Button_Back", 90);
		Assert.Equal(GameGUIControler.GUIID_GameMap, gui.CurrentGUIID);
		Assert.True(gui.ShowTopData.TopData[2].activeInHierarchy);
		// No effect clone from the start or the way back remains once their animations end.
		Assert.Null(GameObject.Find("JingliFlash(Clone)"));
		Assert.Null(GameObject.Find("CloudShow(Clone)"));
		Assert.Empty(EngineHost.LoggedExceptions);
	}

	[Fact]
	public void FlashStartsWithGoodsBoughtAndEnergy()
	{
		GameGUIControler gui = Boot();
		GlobalGameDate.GameTeachFlash = 2;
		GlobalGameDate.GameGoodLock[4] = 1;
		GlobalGameDate.GameGood[5] = 1;
		GlobalGameDate.Game_Gold = 1000;
		Click("Button_Flash", 30);
		Assert.Equal(GameGUIControler.GUIID_GameFlashRank, gui.CurrentGUIID);
		// Starting with no goods carried: the game reminds once.
		Click("StartButton", 30);
		Assert.Equal("你没有携带任何道具，道具可以帮助你争取更高分数!", Label("UI_SureBuy", "Label"));
		Click("Button_OK", 30);
		Tap("GameFlashRank/Goods/Grid/Row/Good0_0/OnClickItem");
		Tap("GameFlashRank/Goods/Grid/Row/Good1_0/OnClickItem");
		// Two picks for 700 silver; starting leaves 1000 - 700 = 300. The owned goods 5 is used
		// up.
		Assert.Equal("700", Label("GameFlashRank", "GoodsUseMoney"));
		Tap("GameFlashRank/Goods/Grid/Row/Good0_0/HelpButton");
		Assert.NotNull(Screen("GameGoodsLock"));
		Click("GameGoodsLock", "Button_Exit", 30);
		Assert.Empty(EngineHost.LoggedExceptions);
		Click("StartButton", 30);
		EngineHost.RunFrames(60);
		Assert.Equal(1, GlobalGameDate.GameMode);
		Assert.Equal(38, (int)GlobalGameDate.GameEnergy);
		Assert.Equal(300, (int)GlobalGameDate.Game_Gold);
		Assert.Equal(0, (int)GlobalGameDate.GameGood[5]);
		Assert.Contains(gui.CurrentGUIID, new[] { GameGUIControler.GUIID_GameLoad, GameGUIControler.GUIID_GameRun });
	}

	[Fact]
	public void FlashLevelRewardIsTakenOnceWhenReached()
	{
		GameGUIControler gui = Boot();
		GlobalGameDate.GameTeachFlash = 2;
		// A best of 20000 with hero level 3 reaches the first reward level only.
		GlobalGameDate.ModeCount_Score[0] = 20000;
		GlobalGameDate.GameHeroLevel = 3;
		GlobalGameDate.Game_Gold = 0;
		Click("Button_Flash", 30);
		Click("GetRewardButton", 30);
		Assert.Equal(GameGUIControler.GUIID_GameFlashLevelGet, gui.CurrentGUIID);
		GameFlashLevelGetItem[] items = GameObject.Find("GameFlashLevelGet").GetComponentsInChildren<GameFlashLevelGetItem>();
		Assert.Equal(10, items.Length);
		// The second level is not reached yet: nothing is given.
		UIEventListener second = items.First(i => i.TypeID == 1).getButton;
		Click(second);
		Assert.Equal(0, (int)GlobalGameDate.Game_Gold);
		UIEventListener first = items.First(i => i.TypeID == 0).getButton;
		Click(first);
		Assert.NotNull(GameObject.Find("UI_gameGoodsLockOK"));
		Click("Button_Exit", 30);
		Click(first);
		// After two clicks on the first reward, 1000 silver means it was paid only once.
		Assert.Equal(1000, (int)GlobalGameDate.Game_Gold);
		Assert.Equal(3, (int)GlobalGameDate.GameGood[5]);
		Assert.Equal(1, (int)GlobalGameDate.GameFlashLevel_GetReward[0]);
		Assert.Empty(EngineHost.LoggedExceptions);
	}

	[Fact]
	public void FlashRivalIsPickedFromTheWorldRankAndShownThere()
	{
		GameGUIControler gui = Boot();
		GlobalGameDate.GameTeachFlash = 2;
		string rival = NewPlayer();
		// Type=0 posts the score as a flash score, which puts the rival in the world rank.
		Post("updateScore.jsp", "UserID=" + rival + "&Type=0&Score=30000&Combo=1&Line=1&Speed=1");
		Click("Button_Flash", 30);
		Click("addFriend", 30);
		Click("Button2", 30);
		GameFlashWorldRankSelectItem item = GameObject.Find("GameFlashWorldRankSelect/WorldView/Grid").GetComponentsInChildren<GameFlashWorldRankSelectItem>().Single();
		Assert.Equal(rival, item.mFriend.PlayerID);
		Click(item.Button_OnClick, 0);
		Assert.Equal("还可以选定5个目标", Label("GameFlashWorldRankSelect", "CanSelectFriendNum"));
		Click("OKButton", 30);
		Assert.Equal(rival, GlobalGameDate.GameFlashRank_ID[0]);
		Assert.Equal(30000, (int)GlobalGameDate.GameFlashRank_Score[0]);
		Assert.Equal(2, GameObject.Find("GameFlashRank/Rank/Scroll/Grid").GetComponentsInChildren<GameFlashRankItem>().Length - 1);
		// The world rank, as the friends screen opens it from the map.
		Click("ExitButton", 30);
		Click("Button_Level", 30);
		Click("FriendsButton", 30);
		Click("Button_RankFriend", 30);
		Click("Button2", 30);
		Assert.Equal(rival, GameObject.Find("GameFlashWorldRank/WorldView/Grid").GetComponentsInChildren<GameFlashWorldItem>().Single().RankName.text);
		Assert.Empty(EngineHost.LoggedExceptions);
	}

	[Fact]
	public void JewelMatchGivesBoxAndAsksGoldForAnExtraEntry()
	{
		GameGUIControler gui = Boot();
		GlobalGameDate.Game_Diamond = 20;
		GlobalGameDate.Game_MatchTimes = 0;
		GlobalGameDate.Game_Crystal = 5;
		GlobalGameDate.Game_Gold = 0;
		Click("Button_Level", 30);
		Click("TaskButton", 30);
		Assert.Equal("本周赛事：无双乱舞", Label("GameJewel", "JewelName"));
		Click("Button_Get", 1);
		// A second click while the box flies is ignored.
		Click("Button_Get", 30);	// again while the box flies: nothing more
		EngineHost.RunFrames(30);
		Assert.Equal("+250", Label("GameGoodsJewelOK", "Num3"));
		Click("Button_Exit", 30);
		// The box gives 1 gold (5 to 6) and 250 silver.
		Assert.Equal(6, (int)GlobalGameDate.Game_Crystal);
		Assert.Equal(250, (int)GlobalGameDate.Game_Gold);
		Assert.Equal(1, (int)GlobalGameDate.Game_MatchGetBox[0]);
		Assert.Null(GameObject.Find("GameGoodsJewelOK"));
		// No entries left and too little gold for one: the gold offer opens instead of the match.
		Click("Button_Start", 30);
		Assert.NotNull(GameObject.Find("GameBuyGold"));
		Click("Button_Exit", 30);
		// With one entry the match opens its ready screen on level 4.
		GlobalGameDate.Game_MatchTimes = 1;
		Click("Button_Start", 30);
		Assert.Equal(GameGUIControler.GUIID_GameReady, gui.CurrentGUIID);
		Assert.Equal(1, GlobalGameDate.GameMatch);
		Assert.Equal(4, GlobalGameDate.GameLevel);
		Assert.Empty(EngineHost.LoggedExceptions);
	}

	// Played to its end (the time runs out): the gems of the match are kept, 15 open the first box.
	[Fact]
	public void JewelMatchPlayedToItsEndShowsItsWinScreenAndKeepsTheGems()
	{
		GameGUIControler gui = Boot();
		GlobalGameDate.Game_Diamond = 13;
		GlobalGameDate.Game_MatchTimes = 1;
		Click("Button_Level", 30);
		Click("TaskButton", 30);
		// 13 gems open no box yet, so the take button is absent; after the match it is there.
		Assert.Null(Button("Button_Get"));
		Click("Button_Start", 30);
		Click("GameReady_Start", 60);
		for (int i = 0; i < 8000 && Screen("GameWin") == null; i++)
		{
			if (i % 20 == 0 && Screen("FastDown") != null) Press("FastDown");
			EngineHost.RunFrames(1);
		}
		EngineHost.RunFrames(60);
		Assert.Equal("宝石周赛", Label("GameWin", "Level"));
		Assert.True(GlobalGameDate.Game_Diamond >= 16);
		// Count_Diamond counts only the gems won in the match: the total minus the starting 13.
		Assert.Equal(GlobalGameDate.Game_Diamond - 13, GlobalGameDate.Count_Diamond);
		Assert.Equal((int)GlobalGameDate.Game_Diamond, ObscuredPrefsX.GetInt(GlobalGameDate.SaveDiamondName));
		// a gem match's score is not a flash best
		Assert.Equal(0, (int)GlobalGameDate.ModeCount_Score[0]);
		Click("GameWin_Exit", 90);
		Assert.Null(Screen("GameWin"));
		Assert.Equal(GameGUIControler.GUIID_GameMap, gui.CurrentGUIID);
		Click("TaskButton", 30);
		Assert.NotNull(Button("Button_Get"));
		Assert.Empty(EngineHost.LoggedExceptions);
	}

	// A later start logs in and fetches the match's properties too, so the map's gem match opens.
	[Fact]
	public void GemMatchOpensOnALaterStartAfterLogin()
	{
		Boot();
		// Restarting over the same save makes this a later start, which logs in.
		TestEnv.Restart();
		Point(server);
		Launch(60);
		ClosePopups();
		Passed();
		Assert.Equal(1, Server_Player.UpdateOK);
		Click("Button_Level", 30);
		Click("TaskButton", 30);
		Assert.NotNull(Screen("GameJewel"));
		Assert.Empty(EngineHost.LoggedExceptions);
	}

	// The challenge match is not open in this version: its button only says so (no code opens GameChallengeMatch).
	[Fact]
	public void ChallengeButtonSaysTheArenaIsNotOpenYet()
	{
		GameGUIControler gui = Boot();
		Click("Button_Challenge", 30);
		Assert.Equal("竞技场将在近期开启，敬请期待~~", Label("UI_SureBuy", "Label"));
		Click("Button_OK", 30);
		Assert.Null(GameObject.Find("UI_SureBuy"));
		Click("Button_Level", 30);
		Assert.Equal(GameGUIControler.GUIID_GameMap, gui.CurrentGUIID);
	}
}
