using System;
using System.Linq;
using Billing;
using UnityEngine;
using Xunit;

// Gifts, first recharge, month card, goods tips, energy help and the exit dialog, reached from the start as a player does.
public class GiftsTests : IDisposable
{
	readonly GameServerHost server = new GameServerHost(0);

	public void Dispose()
	{
		server.Stop();
		BillingSdk.TestAnswerPaid = false;
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", null);
	}

	// The start with the server stand-in up to the main menu, the new player's reward and the sign-in closed; levels 1-10 passed.
	GameGUIControler Boot()
	{
		TestEnv.Fresh();
		BillingSdk.TestAnswerPaid = false;
		server.Start();
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", server.BaseUrl);
		Server_Player.MyIPaddtress = Server_Player.IPaddtress = server.BaseUrl;
		Server_Player.url_MyIP = server.BaseUrl + "MyTetrisCopy/MyIP.jsp";
		PlayerPrefsX.SetInt(GameCGControler.SaveCG, 1);
		EngineHost.SceneBuilder = Program.BuildScene;
		Application.LoadLevel(0);
		EngineHost.RunFrames(30);
		for (int i = 0; i < 90; i++)
		{
			EngineHost.RunFrames(1);
			if (Screen("UI_gameGoodsLockOK") != null) Click("UI_gameGoodsLockOK", "Button_Exit", 1);
			if (Screen("GameSignIn") != null) Click("GameSignIn", "Button_Exit", 1);
		}
		GlobalGameDate.TeachingForMainMenu = 125;
		GlobalGameDate.TeachingSaveStep = 160;
		GlobalGameDate.TeachingSaveStepForMainMenu = 125;
		GlobalGameDate.CanShowGameLevelTask = false;
		GlobalGameDate.GameTeachFlash = 2;
		GlobalGameDate.GameMaxLevel = 10;
		for (int i = 0; i < 10; i++)
		{
			GlobalGameDate.GameLevelLock[i] = 6;
			GlobalGameDate.GameLevelStar[i] = 2;
		}
		GlobalGameDate.GameStars = 20;
		GlobalGameDate.GameLevelLockIsOpen[0] = 1;
		return GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
	}

	static GameObject Screen(string name)
	{
		return EngineHost.AllObjects().LastOrDefault(g => g.name == name && g.activeInHierarchy);
	}

	// A tap on the newest active button of that name, as the start's `click NAME`.
	static void Click(string name, int frames = 10)
	{
		UIEventListener l = EngineHost.AllObjects().Where(g => g.name == name && g.activeInHierarchy)
			.Select(g => g.GetComponent<UIEventListener>()).LastOrDefault(b => b != null && b.enabled);
		Assert.True(l != null, "no active button " + name);
		l.onClick(l.gameObject);
		EngineHost.RunFrames(frames);
	}

	// A tap on a button inside one screen.
	static void Click(string screen, string button, int frames = 10)
	{
		UIEventListener l = Screen(screen).GetComponentsInChildren<UIEventListener>().Last(b => b.name == button);
		if (l.onClick == null) EngineHost.RunFrames(1);
		l.onClick(l.gameObject);
		EngineHost.RunFrames(frames);
	}

	static string Text(string screen, string label)
	{
		return Screen(screen).GetComponentsInChildren<UILabel>().Last(l => l.name == label).text;
	}

	static bool Shown(string screen, string child)
	{
		return Screen(screen).GetComponentsInChildren<Transform>(true).Last(t => t.name == child).gameObject.activeInHierarchy;
	}

	string Post(string call, string form)
	{
		using var http = new System.Net.Http.HttpClient();
		var body = new System.Net.Http.StringContent(form, System.Text.Encoding.UTF8, "application/x-www-form-urlencoded");
		return http.PostAsync(server.BaseUrl + "MyTetrisCopy/" + call, body).Result.Content.ReadAsStringAsync().Result.Trim();
	}

	[Fact]
	public void NewYearAndSpringGiftsOpenFromTheServerAndPayTheSignInBonusOnlyAfterSigningIn()
	{
		DateTime day = DateTime.Today.AddDays(-1);
		server.Activities.Add(new GameServerHost.Activity { ID = 0, Begin = day, End = day.AddDays(6), Type = "0,1,2", Num = "6|10|6|20|6|30,7|500,6|0" });
		server.Activities.Add(new GameServerHost.Activity { ID = 1, Begin = day, End = day.AddDays(6), Type = "3,4,5,6,7", Num = "6|18,0|3,0|0,0|0,9|1" });
		Boot();
		// the new year gift opens by itself on day 2: 30 gold for signing in, not takeable before signing in
		Assert.NotNull(Screen("GameNewYearGift"));
		Assert.Equal(GameNewYearGiftControler.ShowContextWords[0], Text("GameNewYearGift", "Act_Context"));
		Assert.Equal("+30", Text("GameNewYearGift", "Act_ItemNum"));
		Assert.False(Shown("GameNewYearGift", "Button_Get"));
		Click("GameNewYearGift", "Button2");
		Assert.Equal(GameNewYearGiftControler.ShowContextWords[1], Text("GameNewYearGift", "Act_Context"));
		Click("GameNewYearGift", "Button1");
		Click("GameNewYearGift", "Button_Go");
		Click("GameSignIn", "Button_SignIn");
		Click("UI_gameGoodsLockOK", "Button_Exit");
		Click("GameSignIn", "Button_Exit", 30);
		// then the spring gift opens: the flash goal pays 18 gold once reached; the devil pet has no way to go
		Assert.Null(Screen("GameNewYearGift"));
		Assert.Equal(GameNewYearGiftControler.ShowContextWords[3], Text("GameSpringGift", "Act_Context"));
		Assert.Equal("+18", Text("GameSpringGift", "Act_ItemNum"));
		Assert.False(Shown("GameSpringGift", "Button_Get"));
		Click("GameSpringGift", "Button5");
		Assert.Equal(GameNewYearGiftControler.ShowContextWords[7], Text("GameSpringGift", "Act_Context"));
		Assert.False(Shown("GameSpringGift", "Button_Go"));
		Click("GameSpringGift", "Button_Exit", 30);
		// signed in: the main menu's gift button opens it again and the bonus is paid once
		int gold = GlobalGameDate.Game_Crystal;
		Click("GiftNewYearsButton");
		Click("GameNewYearGift", "Button_Get");
		Click("UI_gameGoodsLockOK", "Button_Exit");
		Assert.Equal(gold + 30, (int)GlobalGameDate.Game_Crystal);
		Assert.Equal(1, (int)GlobalGameDate.GameActGet[0]);
		Assert.False(Shown("GameNewYearGift", "Button_Get"));
		Assert.True(Shown("GameNewYearGift", "AnimGet"));
		Assert.Empty(EngineHost.LoggedExceptions);
	}

	[Fact]
	public void FirstRechargeRewardIsTakenOnlyAfterAPaidPurchaseAndOnceAWeek()
	{
		Boot();
		Click("Button_Level", 60);
		Click("FlushButton");
		int silver = GlobalGameDate.Game_Gold, gold = GlobalGameDate.Game_Crystal;
		Click("GameFirstFlush", "GetButton");
		Assert.Equal(silver, (int)GlobalGameDate.Game_Gold);
		// the buy ends unpaid through the billing stand-in: nothing changes; paid: the first gift's 800 gold
		Click("GameFirstFlush", "RechargeButton");
		Click("GameBuyGold", "Button_Buy1");
		Assert.Equal(gold, (int)GlobalGameDate.Game_Crystal);
		Assert.False(GlobalGameDate.BuyFirstGift);
		BillingSdk.TestAnswerPaid = true;
		Click("GameBuyGold", "Button_Buy1", 30);
		Assert.Null(Screen("GameBuyGold"));
		Assert.Equal(gold + 800, (int)GlobalGameDate.Game_Crystal);
		Click("GameFirstFlush", "GetButton", 30);
		Assert.Null(Screen("GameFirstFlush"));
		Assert.Equal(silver + 8888, (int)GlobalGameDate.Game_Gold);
		Assert.Equal(gold + 888, (int)GlobalGameDate.Game_Crystal);
		Assert.Equal(6, (int)GlobalGameDate.GameGood[2]);
		// a second paid purchase the same week gives no second reward
		Click("FlushButton");
		Click("GameFirstFlush", "RechargeButton");
		Click("GameBuyGold", "Button_Buy1", 30);
		Click("GameFirstFlush", "GetButton");
		Assert.Equal(silver + 8888, (int)GlobalGameDate.Game_Gold);
		Assert.Equal("rewardGr", Screen("GameFirstFlush").GetComponent<GameFirstFlush>().getButtonBG.spriteName);
		Assert.Empty(EngineHost.LoggedExceptions);
	}

	[Fact]
	public void MonthCardBoughtFromTheMainMenuPaysItsFirstDay()
	{
		Boot();
		int gold = GlobalGameDate.Game_Crystal;
		Click("GiftFlashButton");
		Click("GameBuyGoldFlash", "Button_Buy1");
		Assert.Equal(0, (int)GlobalGameDate.GameMonthCardID);
		BillingSdk.TestAnswerPaid = true;
		Click("GameBuyGoldFlash", "Button_Buy1", 30);
		// paid: 50 gold and 31 days; back on the main menu the day's 12 gold are paid and shown
		Assert.Equal(1, (int)GlobalGameDate.GameMonthCardID);
		Assert.Equal(30, (int)GlobalGameDate.GameMonthCardDays);
		Assert.Equal(0, (int)GlobalGameDate.GameMonthCardToday);
		Assert.Equal(gold + 62, (int)GlobalGameDate.Game_Crystal);
		Assert.Equal("包月每日奖励", Text("UI_gameGoodsLockOK", "GoodsName"));
		Click("UI_gameGoodsLockOK", "Button_Exit");
		Assert.Equal(gold + 62, (int)GlobalGameDate.Game_Crystal);
		Assert.Empty(EngineHost.LoggedExceptions);
	}

	[Fact]
	public void NewlyUnlockedGoodsAreShownOnTheFlashScreenAndExplainedThere()
	{
		GameGUIControler gui = Boot();
		GlobalGameDate.GameGoodLock[4] = -1;
		Click("Button_Flash", 30);
		Assert.Equal("[ffffff]下一线索：可在[-][ffff00]25关[-][ffffff]解锁方块流星道具。[-]", Text("GameGoodsShowLock", "GoodDesc"));
		Assert.Equal(1, (int)GlobalGameDate.GameGoodLock[4]);
		Click("GameGoodsShowLock", "Button_Exit");
		// its tip page opens on that goods; paging stops at the first one
		Assert.Equal("后续连续出现三个I形长条方块", Text("GameGoodsLock", "GoodsDesc"));
		Click("GameGoodsLock", "Button_Right");
		Assert.Equal("下落数个方块随机填补空格处", Text("GameGoodsLock", "GoodsDesc"));
		Click("GameGoodsLock", "Button_Left");
		Click("GameGoodsLock", "Button_Left");
		Click("GameGoodsLock", "Button_Left");
		Assert.Equal("一次获得大量得分，基础1050*倍击数", Text("GameGoodsLock", "GoodsDesc"));
		Assert.False(Shown("GameGoodsLock", "OnlyFlash"));
		Click("GameGoodsLock", "Button_Exit", 30);
		Assert.Null(Screen("GameGoodsLock"));
		// the ready screen's tip button opens the page of its first goods
		Click("ExitButton", 30);
		Click("Button_Level", 60);
		Click("Level3");
		Click("GameReady", "GoodsTeachButton");
		Assert.Equal("一次获得大量得分，基础1050*倍击数", Text("GameGoodsLock", "GoodsDesc"));
		Click("GameGoodsLock", "Button_Exit", 30);
		Assert.Null(Screen("GameGoodsLock"));
		Assert.Equal(GameGUIControler.GUIID_GameReady, gui.CurrentGUIID);
		Assert.Empty(EngineHost.LoggedExceptions);
	}

	[Fact]
	public void EnergyHelpIsAskedFromTheChosenFriendOnly()
	{
		GameGUIControler gui = Boot();
		string me = GlobalGameDate.PlayerID;
		string other = System.Text.Json.JsonDocument.Parse(Post("fastregist.jsp", "")).RootElement.GetProperty("UserID").GetString();
		Post("requestFriend.jsp", "UserID=" + me + "&FriendName=" + other);
		Assert.Equal("1", Post("agreementFriend.jsp", "UserID=" + other + "&FriendName=" + me));
		gui.StartCoroutine(Server_Player.GetFriends());
		EngineHost.RunFrames(30);
		Click("Button_Level", 60);
		Click("LevelLock1");
		Click("GameLevelLock", "Button_GetHelp");
		Assert.Equal(other, Text("GameGetFriendHelp", "Item_PlayerName"));
		// sending with nobody chosen sends nothing
		Click("GameGetFriendHelp", "Button_Send", 30);
		Assert.Null(Screen("GameGetFriendHelp"));
		Assert.Equal("[]", Post("mailList.jsp", "UserID=" + other));
		Click("GameLevelLock", "Button_GetHelp");
		Click("GameGetFriendHelp", "Button_Select");
		Click("GameGetFriendHelp", "Button_Send", 30);
		Assert.Contains("\"type\":5", Post("mailList.jsp", "UserID=" + other));
		Assert.Contains("\"from\":\"" + me + "\"", Post("mailList.jsp", "UserID=" + other));
		Assert.Empty(EngineHost.LoggedExceptions);
	}

	[Fact]
	public void EscapeAsksBeforeQuittingAndTheLinkingDialogCannotBeClosed()
	{
		Boot();
		int exits = BillingSdk.Calls.Count(c => c == "Exit");
		Input.HostKeyDown(KeyCode.Escape);
		EngineHost.RunFrames(20);
		Assert.Equal("确定退出游戏吗？", Text("UI_SureExit", "Label"));
		Input.HostKeyDown(KeyCode.Escape);
		EngineHost.RunFrames(5);
		Assert.Null(Screen("UI_SureExit"));
		Assert.Equal(exits, BillingSdk.Calls.Count(c => c == "Exit"));
		Input.HostKeyDown(KeyCode.Escape);
		EngineHost.RunFrames(20);
		Click("UI_SureExit", "Button_OK");
		Assert.Equal(exits + 1, BillingSdk.Calls.Count(c => c == "Exit"));
		Assert.Contains("Application.Quit", EngineHost.Log);
		// the world rank's "linking" dialog (type -2) ignores its buttons and goes when the server answers
		Click("UI_SureExit", "Button_Cancel");
		Click("Button_Flash");
		UIEventListener world = Screen("GameFlashRank").GetComponentsInChildren<UIEventListener>().Last(b => b.name == "WorldButton");
		world.onClick(world.gameObject);
		EngineHost.RunFrames(1);
		DialogText linking = Screen("UI_Linking").GetComponent<DialogText>();
		Assert.Equal(-2, linking.DialogTextType);
		linking.UIEvent_no.onClick(null);
		linking.UIEvent_yes.onClick(null);
		EngineHost.RunFrames(1);
		Assert.NotNull(Screen("UI_Linking"));
		EngineHost.RunFrames(60);
		Assert.Null(Screen("UI_Linking"));
		Assert.Empty(EngineHost.LoggedExceptions);
	}
}
