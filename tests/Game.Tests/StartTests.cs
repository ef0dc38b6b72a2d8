using System.Linq;
using UnityEngine;
using Xunit;
using static TestGame;

// The game's jobs from the start on: the intro, the main menu, the map, the ready screen, dialogs and Exit.
public class StartTests
{
	// The start as the example runs it; a saved player's name skips the new-player popup; played: level 1 won (1 star, shown).
	static GameGUIControler Start(bool seenIntro, string name = null, bool played = false)
	{
		TestEnv.Fresh();
		// The name is saved to prefs before launch, so the start reads it as a returning player's.
		if (name != null)
		{
			GlobalGameDate.PlayerName = name;
			GlobalGameDate.SavePlayer();
		}
		if (played)
		{
			// This is the same value that a first play leaves once level 1 opens.
			GlobalGameDate.TeachingForMainMenu = 125;
			GlobalGameDate.SaveTeach();
			GlobalGameDate.GameLevelLock[0] = 4;
			GlobalGameDate.GameLevelLock[1] = 2;
			GlobalGameDate.SaveLevel();
		}
		return Launch(5, seenIntro);
	}

	static string Screens(GameGUIControler gui)
	{
		// Only active direct children of the GUI parent are listed, in scene order.
		return string.Join(",", EngineHost.AllObjects().Where(g => g.transform.parent == gui.GUIParent && g.activeInHierarchy).Select(g => g.name));
	}

	[Fact]
	public void IntroPlaysUntilTappedThenMainMenuOpens()
	{
		// Both ways of leaving the intro are tested, and each pass starts fresh.
		foreach (string tap in new[] { "NextCG", "ButtonPress" })
		{
			// While the intro plays there is no GUI hub yet, so Start returns null.
			Assert.Null(Start(false));
			EngineHost.RunFrames(60);
			Assert.NotNull(GameObject.Find("GameCG"));
			Click(tap);
			Assert.Null(GameObject.Find("GameCG"));
			// The seen flag is saved, so later starts skip the intro.
			Assert.Equal(1, PlayerPrefsX.GetInt(GameCGControler.SaveCG));
			Assert.Equal(GameGUIControler.GUIID_GameMainMeun, Gui().CurrentGUIID);
			Assert.NotNull(GameObject.Find("GameMainMeun"));
		}
		Assert.Empty(EngineHost.LoggedExceptions);
		// Seen once: the start goes straight to the main menu.
		Assert.NotNull(Start(true));
		Assert.Null(GameObject.Find("GameCG"));
		Assert.NotNull(GameObject.Find("GameMainMeun"));
		Assert.Empty(EngineHost.LoggedExceptions);
	}

	[Fact]
	public void FirstPlayNamesPlayerGivesRewardThenLevelStartsLevelOne()
	{
		GameGUIControler gui = Start(true);
		EngineHost.RunFrames(35);
		Assert.False(string.IsNullOrEmpty((string)GlobalGameDate.PlayerName));
		Assert.NotNull(GameObject.Find("UI_gameGoodsLockOK"));
		// While the reward popup is open, the Level button's listener takes no input.
		Assert.Null(Button("Button_Level"));
		int silver = GlobalGameDate.Game_Gold;
		Click("Button_Exit");
		Assert.Null(GameObject.Find("UI_gameGoodsLockOK"));
		// The new player's reward adds 600 silver.
		Assert.Equal(silver + 600, (int)GlobalGameDate.Game_Gold);
		Assert.Equal(10, (int)GlobalGameDate.GameEnergyGood[0]);
		Click("Button_Level", 90);
		Assert.Equal(1, GlobalGameDate.GameLevel);
		Assert.Equal(125, (int)GlobalGameDate.TeachingForMainMenu);
		Assert.Equal(GameGUIControler.GUIID_GameRun, gui.CurrentGUIID);
		Assert.NotNull(GameObject.Find("GameRun"));
		Assert.Empty(EngineHost.LoggedExceptions);
		// a later start: Level opens the map, which opens level 1's ready screen by itself (no spot before level 1)
		TestEnv.Restart();
		gui = Launch(60);
		ClosePopups();
		Click("Button_Level", 60);
		// Closing the level-task popup lets the map open level 1's ready screen.
		Click("ExitButton", 30);
		Assert.Equal(GameGUIControler.GUIID_GameReady, gui.CurrentGUIID);
		Assert.Equal(1, GlobalGameDate.GameLevel);
		Assert.Empty(EngineHost.LoggedExceptions);
	}

	// The start's `show` while level 1 runs: its board with the step count, the falling piece, its drop preview, and
	// once dropped the piece's blocks settled on the bottom.
	[Fact]
	public void ShowPrintsTheBoardWhileALevelRuns()
	{
		Start(true);
		EngineHost.RunFrames(35);
		Click("Button_Exit");
		Click("Button_Level", 240);
		Click("Button_Key", 2);
		string[] rows = Shown(out string board);
		// Level 1 starts with 40 steps and a target of 1000.
		Assert.Contains("board: level 1, score 0/1000, steps left 40", board);
		Assert.Equal(20, rows.Length);
		Assert.Equal(4, rows.Sum(r => r.Count(c => c == '@')));
		Assert.Equal(4, rows.Sum(r => r.Count(c => c == '+')));
		// The drop preview rests on the bottom row, row 19 of 20.
		Assert.Contains('+', rows[19]);
		Press("FastDown");
		rows = Shown(out board);
		Assert.Contains("steps left 39", board);
		// Once dropped, the four blocks show the letter of their piece kind. The four '@' cells
		// are the next piece.
		Assert.Equal(4, rows.Sum(r => r.Count(c => "IOLJTSZ".Contains(c))));
		Assert.NotEqual("|..........|", rows[19]);
		Assert.Equal(4, rows.Sum(r => r.Count(c => c == '@')));
		Assert.Empty(EngineHost.LoggedExceptions);
	}

	// What the start's `show` prints; its board's court rows.
	static string[] Shown(out string text)
	{
		System.IO.StringWriter shown = new System.IO.StringWriter();
		System.IO.TextWriter console = System.Console.Out;
		// The console is restored in finally, even if Show throws.
		System.Console.SetOut(shown);
		try { Program.Show(); }
		finally { System.Console.SetOut(console); }
		text = shown.ToString();
		// Only court rows start with "  |".
		return text.Split('\n').Where(l => l.StartsWith("  |")).Select(l => l.Trim()).ToArray();
	}

	[Fact]
	public void LevelOpensMapOnceFirstLevelWasPlayedAndItsLevelButtonOpensReadyScreen()
	{
		GameGUIControler gui = Start(true, "Tester", true);
		EngineHost.RunFrames(35);
		Click("Button_Level", 60);
		Assert.Equal(GameGUIControler.GUIID_GameMap, gui.CurrentGUIID);
		Assert.Equal(GameGUIControler.GUIID_GameMainMeun, gui.PreGUIID);
		// the map opens the level-task popup over itself first
		Assert.Equal("GameMap,GameLevelTask", Screens(gui));
		Click("ExitButton");
		Click("Level2", 30);
		Assert.Equal(GameGUIControler.GUIID_GameReady, gui.CurrentGUIID);
		Assert.Equal(2, GlobalGameDate.GameLevel);
		Assert.Equal("GameMap,GameReady", Screens(gui));
		Assert.Empty(EngineHost.LoggedExceptions);
	}

	[Fact]
	public void SureBuyDialogSendsOkAndCancelToItsTarget()
	{
		Start(true, "Tester");
		EngineHost.RunFrames(35);
		foreach (string answer in new[] { "Button_OK", "Button_Cancel" })
		{
			Click("Button_Challenge");
			GameObject dialog = GameObject.Find("UI_SureBuy");
			Assert.Equal("竞技场将在近期开启，敬请期待~~", dialog.GetComponent<DialogText>().textlabel.text);
			// The title flag is on only while the dialog is open.
			Assert.True(GameGUIControler.isShowTitle);
			Assert.Null(Button("Button_Level"));
			Click(answer);
			Assert.Null(GameObject.Find("UI_SureBuy"));
			Assert.False(GameGUIControler.isShowTitle);
			Assert.NotNull(Button("Button_Level"));
		}
		Assert.Empty(EngineHost.LoggedExceptions);
	}

	[Fact]
	public void ExitOnFriendsGoesBackToThePreviousScreen()
	{
		GameGUIControler gui = Start(true, "Tester", true);
		EngineHost.RunFrames(35);
		Click("Button_Level", 60);
		Assert.Equal("GameMap,GameLevelTask", Screens(gui));
		Click("ExitButton");
		Click("FriendsButton");
		Assert.Equal(GameGUIControler.GUIID_GameFriend, gui.CurrentGUIID);
		Assert.Equal(GameGUIControler.GUIID_GameMap, gui.PreGUIID);
		Assert.Null(GameObject.Find("GameMap"));
		Click("Button_Exit", 30);
		Assert.Equal(GameGUIControler.GUIID_GameMap, gui.CurrentGUIID);
		Assert.NotNull(GameObject.Find("GameMap"));
		Assert.Null(GameObject.Find("GameFriend"));
		Assert.Empty(EngineHost.LoggedExceptions);
	}

	// Notices fetched at start-up show on the main menu once it takes clicks; Exit closes them and gives the menu back.
	[Fact]
	public void NoticesShowOnTheMainMenuAndCloseWithExit()
	{
		GameGUIControler gui = Start(true, "老玩家");
		Server_Player.MyNoticeList.Add(new NoticeList { NoticeTypeId = 0, NoticeContent = "全服第一" });
		Server_Player.MyNoticeList.Add(new NoticeList { NoticeTypeId = 1, NoticeContent = "好友新纪录", NoticeHeadId = 3 });
		// The notices are added after the start has run, and the flag lets the main menu show
		// them.
		GameMainMenuControler.LinkNoticeCanShow = true;
		EngineHost.RunFrames(5);
		GameNoticeControler notice = GameObject.Find("GameNotice").GetComponent<GameNoticeControler>();
		Assert.Equal("全服第一", notice.NationWideNotice.text);
		Assert.Equal("好友新纪录", notice.FriendNotice1.text);
		Assert.Equal("GameSet_Head3", notice.FriendHead1.spriteName);
		Assert.Null(Button("Button_Level"));
		Click("Button_Exit");
		Assert.Null(GameObject.Find("GameNotice"));
		Assert.NotNull(Button("Button_Level"));
		Assert.False(GameMainMenuControler.LinkNoticeCanShow);
		Assert.Empty(EngineHost.LoggedExceptions);
	}
}
