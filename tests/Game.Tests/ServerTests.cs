/*
 * Runs the game's server coroutines against a GameServerHost that each test's constructor starts
 * and points the client at, with the main menu scene loaded. Run starts a coroutine on the GUI
 * controller and then advances frames, since replies arrive only as frames pass. Register creates
 * an account through the game and returns its ID and password. As swaps the current player by
 * overwriting the global ID and password, so two accounts can act in turn in one process. Dialog,
 * RequestFriend and RankItems read the results back from the screens the game shows.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static TestGame;

// The game's server jobs against the server stand-in on a free loopback port, with the main menu scene's
// hub and top bar; two players are played by switching GlobalGameDate.PlayerID/PlayerPassWord.
public class ServerTests : WithServer
{
	readonly GameGUIControler gui;

	public ServerTests()
	{
		TestEnv.Fresh();
		server.Start();
		Point(server);
		// The tip cache is static and is not cleared with the rest, so clearing it keeps one
		// test's level 3 tips out of another's Single.
		Server_Player.mLevelDescInfoList.Clear();
		EngineHost.SceneBuilder = null;
		gui = Scene(true);
		GlobalGameDate.ReadEnergyTime();
		EngineHost.RunFrames(1);
	}

	void Run(IEnumerator call, int frames = 20)
	{
		gui.StartCoroutine(call);
		// The default of 20 frames covers most calls; the tip and level-score calls pass 40.
		EngineHost.RunFrames(frames);
	}

	string[] Register()
	{
		Run(Server_Player.Player_Regist(gui));
		// The registration coroutine fills these globals, so they can be read only after the
		// frames have run.
		return new[] { (string)GlobalGameDate.PlayerID, (string)GlobalGameDate.PlayerPassWord };
	}

	static void As(string[] player)
	{
		GlobalGameDate.PlayerID = player[0];
		GlobalGameDate.PlayerPassWord = player[1];
	}

	// the text of the newest message box
	static string Dialog()
	{
		// Earlier message boxes can still exist, so the last one with the name is the newest.
		return EngineHost.AllObjects().Last(o => o.name == "UI_SureBuy").GetComponent<DialogText>().textlabel.text;
	}

	GameAddFriendControler OpenAddFriend()
	{
		GameAddFriendControler screen = gui.ShowGameAddFriend().GetComponent<GameAddFriendControler>();
		EngineHost.RunFrames(20);
		return screen;
	}

	// the add-friend screen's send button with an account typed in; answers the message box shown
	static string RequestFriend(GameAddFriendControler screen, string id)
	{
		screen.FriendId.value = id;
		screen.Button_Send.onClick(screen.Button_Send.gameObject);	// also under an open message box
		EngineHost.RunFrames(20);
		return Dialog();
	}

	static string[] RankItems(string view)
	{
		// Inactive items are included, and items with no friend bound are left out. Each entry
		// reads "ID:flash score".
		return GameObject.Find(view).GetComponentsInChildren<GameFlashRankFriendItem>(true).Where(i => i.mFriend != null)
			.Select(i => i.mFriend.PlayerID + ":" + i.mFriend.PlayerScoreFlash).ToArray();
	}

	[Fact]
	public void RegisterThenLogIn()
	{
		string[] me = Register();
		Assert.Equal(1, Server_Player.Player_LoginOK);
		// A registered ID is 12 characters, the length the add-friend screen asks for.
		Assert.Equal(12, me[0].Length);
		Assert.NotEmpty(me[1]);
		Assert.Equal(1, (int)GlobalGameDate.PlayerLoginDays);
		Run(Server_Player.Player_Login());
		// Registration leaves Player_LoginOK at 1, and a later login sets it to 2.
		Assert.Equal(2, Server_Player.Player_LoginOK);
		// The login stores the date it reads, and its year matches today's.
		Assert.Equal(DateTime.Now.Year, GlobalGameDate.ReadGameEnergyInterNetTime[0]);
		Assert.Empty(EngineHost.LoggedExceptions);
	}

	// Two starts of one prefs folder, each with its own server on the folder's data file, as the example starts them.
	[Fact]
	public void ALaterStartOfTheSameFolderLogsInAndFindsItsMail()
	{
		string file = Path.Combine(Application.persistentDataPath, "server.json");
		// Deleted first, so the first start registers a new account.
		File.Delete(file);
		GameServerHost first = new GameServerHost(0, file);
		TestGame.Boot(first);
		Assert.Equal(1, Server_Player.Player_LoginOK);
		string me = GlobalGameDate.PlayerID;
		Gui().StartCoroutine(Server_Player.SendMail("t", "c", me, " ", "-1", "0", "3"));
		EngineHost.RunFrames(20);
		// The first host stops and the game restarts before a second host opens the same data
		// file, so the login and mail have to come from the file.
		first.Stop();
		TestEnv.Restart();
		GameServerHost second = new GameServerHost(0, file);
		second.Start();
		Point(second);
		Launch(60);
		second.Stop();
		// Stopping and deleting before the asserts means that a failing assert still leaves no
		// host running and no data file behind.
		File.Delete(file);
		Assert.Equal(2, Server_Player.Player_LoginOK);
		Assert.Equal(me, (string)GlobalGameDate.PlayerID);
		Assert.Equal("t", Server_Player.MyMailList.Single().MailTitle);
		Assert.Empty(EngineHost.LoggedExceptions);
	}

	// A new player's sign-in through the sign-in screen: day 1's reward, the day recorded on the server.
	[Fact]
	public void SignInIsRecordedAndTheLoginCountsIt()
	{
		string[] me = Register();
		Assert.Equal(0, (int)GlobalGameDate.PlayerSignInDays);
		Assert.True((bool)GlobalGameDate.PlayerNeedSignIn);
		GameSignInControler sign = gui.ShowGameSignIn().GetComponent<GameSignInControler>();
		EngineHost.RunFrames(2);
		Assert.Equal("已签到0天", sign.SignDaysShow.text);
		int silver = GlobalGameDate.Game_Gold;
		Click(sign.Button_SignIn, 20);
		// Day 1's reward is RewardNum[0], added to Game_Gold.
		Assert.Equal(silver + sign.RewardNum[0], (int)GlobalGameDate.Game_Gold);
		// the login reads the day back: counted, nothing left to sign today
		GlobalGameDate.PlayerSignInDays = 0;
		Run(Server_Player.Player_Login());
		Assert.Equal(1, (int)GlobalGameDate.PlayerSignInDays);
		Assert.False((bool)GlobalGameDate.PlayerNeedSignIn);
		// A direct sign request now answers "0", as the day is already recorded.
		Assert.Equal("0", Post("sign.jsp", "UserID=" + me[0] + "&UserPassWord=" + me[1]));
		Assert.Empty(EngineHost.LoggedExceptions);
	}

	[Fact]
	public void CloudSaveUpAndDownRestoresProgress()
	{
		Register();
		GlobalGameDate.Game_Gold = 1234;
		GlobalGameDate.GameMaxLevel = 7;
		Run(Server_Player.UpLoadSaveFile(GlobalGameDate.UpLoadingGameDate()));
		GlobalGameDate.Game_Gold = 5;
		GlobalGameDate.GameMaxLevel = 1;
		// The file name is the player ID followed by "_SavaFile", the name the upload stored it
		// under.
		Run(Server_Player.DownLoadSaveFile(GlobalGameDate.PlayerID + "_SavaFile"));
		Assert.Equal(1234, (int)GlobalGameDate.Game_Gold);
		Assert.Equal(7, (int)GlobalGameDate.GameMaxLevel);
		// The download also loads the main menu level.
		Assert.Equal(Loading.LoadMainMeun, Application.loadedLevel);
		Assert.Empty(EngineHost.LoggedExceptions);
	}

	[Fact]
	public void FriendRequestAgreeAndDelete()
	{
		string[] a = Register(), b = Register();
		As(a);
		GameAddFriendControler screen = OpenAddFriend();
		Assert.Contains(b[0], Server_Player.recommendFriendList.Select(f => f.PlayerID));
		Assert.Equal("已成功发送好友请求！", RequestFriend(screen, b[0]));
		// A second request before any answer is refused.
		Assert.Equal("无法重新申请，请等待对方回复！", RequestFriend(screen, b[0]));
		Assert.Equal("该玩家不存在，请检查账号输入是否正确！", RequestFriend(screen, "999999999999"));
		Assert.Equal("请输入12位游戏账号", RequestFriend(screen, "123"));
		// the other player agrees through the mail screen
		As(b);
		gui.ShowGameMail();
		EngineHost.RunFrames(20);
		MyMail mail = Server_Player.MyMailList.Single();
		// A friend request arrives as mail type 1 from the asking player.
		Assert.Equal(1, mail.MailType);
		Assert.Equal(a[0], mail.MailForm);
		// Opening the request mail agrees to it.
		Click("Mail0", 20);
		Run(Server_Player.GetFriends());
		Assert.NotNull(Server_Player.GetMyFriends(a[0]));
		As(a);
		Assert.Equal("该玩家已经是您的好友，不需要再次添加！", RequestFriend(OpenAddFriend(), b[0]));
		Run(Server_Player.deleteFriend(b[0]));
		Run(Server_Player.GetFriends());
		Assert.Null(Server_Player.GetMyFriends(b[0]));
		// The list also holds the player's own entry, which the delete leaves in place.
		Assert.NotNull(Server_Player.GetMyFriends(a[0]));
		Assert.Empty(EngineHost.LoggedExceptions);
	}

	[Fact]
	public void MailArrivesAndEnergyHelpIsAnswered()
	{
		string[] a = Register(), b = Register();
		As(a);
		Run(Server_Player.SendMail("t", "c", b[0], " ", "-1", "0", "3"));
		As(b);
		gui.ShowGameMail();
		EngineHost.RunFrames(20);
		MyMail mail = Server_Player.MyMailList.Single();
		// This mail's last argument, "3", matches the mail type the receiver sees.
		Assert.Equal(3, mail.MailType);
		Assert.StartsWith("t\n", GameObject.Find("Mail0").GetComponentInChildren<UILabel>().text);
		// opening a help mail sends an energy bottle back
		Click("Mail0", 20);
		As(a);
		Run(Server_Player.GetMails());
		mail = Server_Player.MyMailList.Single();
		// The reply reaches the sender as mail type 4 from the helper, carrying good 10, count 1.
		Assert.Equal(4, mail.MailType);
		Assert.Equal(b[0], mail.MailForm);
		Assert.Equal(10, mail.MailGoodId);
		Assert.Equal(1, mail.MailGoodCount);
		Assert.Empty(EngineHost.LoggedExceptions);
	}

	[Fact]
	public void ScoreUploadRanksFriendsAndNotices()
	{
		string[] a = Register(), b = Register();
		As(a);
		RequestFriend(OpenAddFriend(), b[0]);
		As(b);
		Run(Server_Player.agreementFriend(a[0]));
		GlobalGameDate.GameMode = 1;
		// Player b's score of 300 gives the rank lists a second entry.
		Run(Server_Player.UpdateGameScoreDate(0, 300, 1, 1, 1));
		As(a);
		GlobalGameDate.PlayerScore_Flash = 0;
		Run(Server_Player.UpdateGameScoreDate(0, 500, 3, 4, 5));
		Assert.Equal(500, (int)GlobalGameDate.PlayerScore_Flash);
		Assert.Equal(3, GlobalGameDate.ModeCount_Combo[0]);
		// not above the best: kept as it was
		Run(Server_Player.UpdateGameScoreDate(0, 400, 9, 9, 9));
		Assert.Equal(500, (int)GlobalGameDate.PlayerScore_Flash);
		Assert.Equal(3, GlobalGameDate.ModeCount_Combo[0]);
		// the flash rank screen (its teaching done): the friends by flash score, then the world list
		Run(Server_Player.GetFriends());
		GlobalGameDate.GameTeachFlash = 3;
		gui.ShowGameFlashRank(GameFlashRankControler.ViewID_Friend);
		EngineHost.RunFrames(20);
		// Highest first: 500, then 300.
		Assert.Equal(new[] { a[0] + ":500", b[0] + ":300" }, RankItems("FriendView"));
		Click("WorldButton", 20);
		Assert.Equal(new[] { a[0] + ":500", b[0] + ":300" }, RankItems("WorldView"));
		// the friend sees the new best and the new first place
		As(b);
		Run(Server_Player.GetNotice());
		Assert.Equal(2, Server_Player.MyNoticeList.Count);
		Assert.All(Server_Player.MyNoticeList, n => Assert.Contains("500", n.NoticeContent));
		Assert.True(GameMainMenuControler.LinkNoticeCanShow);
		Assert.Empty(EngineHost.LoggedExceptions);
	}

	[Fact]
	public void LevelTipsInsertGetAndPraise()
	{
		string[] me = Register();
		Run(Server_Player.Insert_LevelDesc(3, "tip", gui), 40);
		Run(Server_Player.Get_LevelDesc(3, gui), 40);
		LevelDescInfo tip = Server_Player.mLevelDescInfoList[3].Single();
		Assert.Equal("tip", tip.DescText);
		Assert.Equal(me[0], tip.UserID);
		Assert.Equal(0, tip.PraiseCount);
		Run(Server_Player.Praise_LevelDesc(tip.ID, 1), 40);
		// fetched again as the praise screen does after a change
		Server_Player.mLevelDescInfoList.Remove(3);
		Run(Server_Player.Get_LevelDesc(3, gui), 40);
		Assert.Equal(1, Server_Player.mLevelDescInfoList[3].Single().PraiseCount);
		// a level without tips lists none
		Run(Server_Player.Get_LevelDesc(4, gui), 40);
		// A level without tips gets no key at all rather than an empty list.
		Assert.False(Server_Player.mLevelDescInfoList.ContainsKey(4));
		// the level's score list carries each player's score, and the head the server keeps for them
		Run(Server_Player.Update_LevelInfo(3, 1234), 40);
		Run(Server_Player.Get_LevelInfo(3), 40);
		LevelInfo score = Server_Player.mLevelInfoList.Single();
		Assert.Equal(1234, score.LevelScore);
		Assert.Equal(1, score.UserHead);
		Assert.Empty(EngineHost.LoggedExceptions);
	}

	[Fact]
	public void PurchaseGivesTheFirstGiftOnlyWhenPaid()
	{
		Assert.True(gui.ShowGameGoldNotEnough(new GameObject("Caller")));
		EngineHost.RunFrames(1);
		GameBuyGoldControler screen = GameObject.Find("GameBuyGold").GetComponent<GameBuyGoldControler>();
		UIEventListener buy = screen.Button_Buy[0];
		Click(buy, 20);
		// The billing answer is unpaid by default, so the first buy gives nothing and the screen
		// stays.
		Assert.Equal(0, (int)GlobalGameDate.Game_Crystal);
		Assert.Equal(0, (int)GlobalGameDate.BuyGoldGift);
		Assert.True(screen != null);
		// A static flag that makes billing answer paid from here on.
		Billing.BillingSdk.TestAnswerPaid = true;
		Click(buy, 20);
		Assert.Equal(800, (int)GlobalGameDate.Game_Crystal);
		Assert.Equal(800, GlobalGameDate.Count_Gold);
		Assert.Equal(1, (int)GlobalGameDate.BuyGoldGift);
		Assert.True((bool)GlobalGameDate.BuyFirstGift);
		// The purchase adds only Game_Crystal, which the GoldNum label shows; Game_Gold is
		// untouched.
		Assert.Equal(0, (int)GlobalGameDate.Game_Gold);
		Assert.Equal("800", GameObject.Find("GoldNum").GetComponent<UILabel>().text);
		// Unity's overloaded == is true for a destroyed object, so this checks that a paid
		// purchase closes the screen.
		Assert.True(screen == null);
		Assert.Empty(EngineHost.LoggedExceptions);
	}

	[Fact]
	public void ServerDownShowsTheGameErrorPath()
	{
		Register();
		server.Stop();
		Run(Server_Player.Player_Login());
		// With the host stopped, the login sets -2 and still sets InitOpenTask.
		Assert.Equal(-2, Server_Player.Player_LoginOK);
		Assert.True(GameSignInControler.InitOpenTask);
		GameAddFriendControler screen = OpenAddFriend();
		Assert.Equal("需要联网的哦,哼哧哼哧~~", Dialog());
		Assert.Equal("连接服务器失败，请稍后再试！", RequestFriend(screen, "100000000009"));
		// Cleared so that registration runs again, and it fails with -1.
		GlobalGameDate.PlayerID = string.Empty;
		Run(Server_Player.Player_Regist(gui));
		Assert.Equal(-1, Server_Player.Player_LoginOK);
		Assert.Empty(EngineHost.LoggedExceptions);
	}
}
