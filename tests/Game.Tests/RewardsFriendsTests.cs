using System.Linq;
using UnityEngine;
using Xunit;
using static TestGame;

// The reward, friend and level-tip screens, opened from the map as a player does, against the server stand-in.
public class RewardsFriendsTests : WithServer
{
	static int After(string text)
	{
		// Parses the number after the first '+'. Text without '+' is parsed whole.
		return int.Parse(text.Substring(text.IndexOf('+') + 1));
	}

	[Fact]
	public void MapRewardsPayOnlineTimeDailyTasksAndTheWheel()
	{
		GameGUIControler gui = Boot();
		Click("Button_Level", 60);
		// online reward: after 200 s online the first two are due, the third is not
		GlobalGameDate.Online_GameTime = 3400;
		Click("GetRewardButton");
		GameDayRewardControler day = Screen("GameDayReward").GetComponent<GameDayRewardControler>();
		int silver = GlobalGameDate.Game_Gold, energy = GlobalGameDate.GameEnergyGood[0], goods = GlobalGameDate.GameGood[4];
		Click("Button_Get1");
		Click("Button_Get2");
		Click("Button_Get3");
		// A claimed reward pays nothing again.
		Click("Button_Get1");	// claimed: pays nothing again
		Assert.Equal(silver + After(day.goodsInfo[0].text), (int)GlobalGameDate.Game_Gold);
		Assert.Equal(energy + After(day.goodsInfo[1].text), (int)GlobalGameDate.GameEnergyGood[0]);
		// The third reward is not yet due, so its goods are unchanged.
		Assert.Equal(goods, (int)GlobalGameDate.GameGood[4]);
		// Claim states are saved: first two claimed, third not.
		Assert.Equal(new[] { 1, 1, 0 }, ObscuredPrefsX.GetIntArray(GlobalGameDate.SaveOnlineGetStateName).Take(3).Select(x => (int)x));
		Assert.Equal("rewardGr", day.buttonImage[1].spriteName);
		Click("Button_Exit");
		Assert.Null(Screen("GameDayReward"));
		// daily tasks: the finished one pays 7 gold through the goods popup, the unfinished one pays nothing
		GlobalGameDate.GameTaskState[0] = 1;
		GlobalGameDate.GameTaskRewardType[0] = 13;
		GlobalGameDate.GameTaskRewardNum[0] = 7;
		Click("DayTaskButton");
		// An unfinished task opens no goods popup and pays nothing.
		Click("Button_Task2");
		Assert.Null(Screen("UI_gameGoodsLockOK"));
		Click("Button_Task1");
		Click("Button_Exit");
		Assert.Equal(7, (int)GlobalGameDate.Game_Crystal);
		Assert.Equal(2, (int)GlobalGameDate.GameTaskState[0]);
		// refresh: first free, then 5 gold, then too little gold opens the gold shop
		for (int i = 0; i < 3; i++)
		{
			Click("Button_Refresh");
			Assert.Equal("刷新将会损失当前的任务进度，是否确认刷新？", Labels("UI_SureRefresh"));
			Click("Button_OK");
		}
		// Only two refreshes go through: the free one, then 5 gold (7 − 5 = 2). The third is
		// refused for lack of gold.
		Assert.Equal(2, (int)GlobalGameDate.GameTaskRefreshTimes);
		Assert.Equal(2, (int)GlobalGameDate.Game_Crystal);
		Assert.NotNull(Screen("GameBuyGold"));
		// Return to the map from the gold shop before opening the lottery.
		gui.ShowGameMap(false, true);
		EngineHost.RunFrames(30);
		// lottery: no ticket is refused; with two the wheel turns once and its prize is paid when the popup closes
		Click("LotteryButton");
		Click("Button_Start");
		Assert.Equal("抽奖券不足，无法开启！", Labels("UI_SureBuy"));
		Click("Button_OK");
		GlobalGameDate.GameLotterTimes = 2;
		// Two tickets, one turn. 200 frames let the wheel stop.
		Click("Button_Start", 200);
		Assert.Equal(1, (int)GlobalGameDate.GameLotterTimes);
		// The prize is random, so the test checks only that the four balances rise together.
		int before = GlobalGameDate.Game_Crystal + GlobalGameDate.Game_Gold + GlobalGameDate.GameEnergyGood[0] + GlobalGameDate.GameEnergyGood[1];
		Click("Button_Exit");
		Assert.True(GlobalGameDate.Game_Crystal + GlobalGameDate.Game_Gold + GlobalGameDate.GameEnergyGood[0] + GlobalGameDate.GameEnergyGood[1] > before);
		Assert.Empty(EngineHost.LoggedExceptions);
	}

	[Fact]
	public void FriendsAreAskedAgreedListedAndDeletedOnTheServer()
	{
		GameGUIControler gui = Boot();
		string me = GlobalGameDate.PlayerID;
		string other = NewPlayer();
		Click("Button_Level", 60);
		Click("FriendsButton");
		Assert.Equal(GameGUIControler.GUIID_GameFriend, gui.CurrentGUIID);
		Click("Button_AddFriend", 30);
		Assert.Equal(other, Screen("GameAddFriendItem(Clone)").GetComponent<GameAddFriendItem>().m_PlayerId);
		UIInput id = Screen("GameAddFriend").GetComponent<GameAddFriendControler>().FriendId;
		// A short id, the player's own id, then the other player's id: only the last sends a
		// request.
		foreach (string[] c in new[] { new[] { "12345", "请输入12位游戏账号" }, new[] { me, "无法添加自己为好友哦！" }, new[] { other, "已成功发送好友请求！" } })
		{
			id.value = c[0];
			Click("Button_Send", 30);
			Assert.Equal(c[1], Labels("UI_SureBuy"));
			Click("Button_OK");
		}
		// The other player agrees on the server. A "1" answer confirms it.
		Assert.Equal("1", Post("agreementFriend.jsp", "UserID=" + other + "&FriendName=" + me));
		Click("Button_Exit");
		// the friend list as the main menu fetches it at the start
		gui.StartCoroutine(Server_Player.GetFriends());
		EngineHost.RunFrames(30);
		Click("Button_Exit", 30);
		Click("FriendsButton");
		Assert.Equal(other, Labels("GameFriendItem(Clone)").Split('|')[0]);
		// delete: nothing marked deletes nothing; the marked friend goes from the list and the server
		Click("Button_DelFriend");
		Click("SureButton");
		// Confirming with nothing marked leaves the list as it was.
		Assert.Equal(2, Server_Player.MyFriendList.Count);
		Click("Button_OnClick");
		Click("SureButton", 30);
		Click("ExitButton", 30);
		Assert.Single(Server_Player.MyFriendList);
		Assert.Null(Screen("GameFriendItem(Clone)"));
		// After deleting, the server's list for this player is empty.
		Assert.Equal("", Post("friendList.jsp", "UserID=" + me));
		Assert.Empty(EngineHost.LoggedExceptions);
	}

	[Fact]
	public void LevelTaskPaysItsGoalStarsListOpensAReadyLevelAndTipsAreLeft()
	{
		GameGUIControler gui = Boot();
		Click("Button_Level", 60);
		// a reached level goal pays both rewards when its popup closes; a running one pays nothing
		GlobalGameDate.GameLevelTask_State[0] = 4;
		int gold = GlobalGameDate.Game_Crystal, energy = GlobalGameDate.GameEnergyGood[0];
		Click("LevelTaskButton");
		GameLevelTaskItem[] items = Screen("GameLevelTask").GetComponentsInChildren<GameLevelTaskItem>().OrderBy(x => x.CurIndex).ToArray();
		Click(items[1].Button_OnClick);
		Assert.Null(Screen("UI_gameGoodsLockOK"));
		Click(items[0].Button_OnClick);
		Click("Button_Exit");
		// Claiming a reached goal moves it from 4 to 6 and pays 2 energy and 12 gold.
		Assert.Equal(6, (int)GlobalGameDate.GameLevelTask_State[0]);
		Assert.Equal(energy + 2, (int)GlobalGameDate.GameEnergyGood[0]);
		Assert.Equal(gold + 12, (int)GlobalGameDate.Game_Crystal);
		Click("ExitButton");
		// levels short of three stars: picking one opens its ready screen
		Click("StarsButton");
		Click("Button_Select");
		Assert.Equal(GameGUIControler.GUIID_GameReady, gui.CurrentGUIID);
		// level tips, opened as the win screen opens them (the ready screen hides its button): an empty tip is refused, a written one reaches the server and is listed
		gui.CreateGUIPrefab((int)GameLoadControler.GameGUI_Name.GamePraise).GetComponent<GamePraiseControler>().CobjControler = Screen("GameReady");
		EngineHost.RunFrames(30);
		Click("SureButton");
		Assert.Equal("输入不可为空！", Labels("UI_SureBuy"));
		Click("Button_OK");
		Screen("GamePraise").GetComponent<GamePraiseControler>().InputValue.value = "先消底行";
		Click("SureButton", 60);
		// The server stores the tip under the current level's id.
		Assert.Contains("先消底行", Post("getLevelDesc.jsp", "LevelID=" + (int)GlobalGameDate.GameLevel));
		Assert.Equal(GlobalGameDate.PlayerName + ":先消底行", Screen("GamePraiseItem(Clone)").GetComponent<GamePraiseItemControler>().LevelDesc.text);
		Assert.Empty(EngineHost.LoggedExceptions);
	}
}
