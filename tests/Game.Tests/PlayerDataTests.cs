/*
 * Tests the static GlobalGameDate store. Each test sets fields, calls its save, read, update or
 * counting methods, then checks the results. TestEnv.Fresh starts every test, and TestEnv.Restart
 * sits between a save and a read so values have to come back from storage. Time-based cases write
 * past timestamps with CTools.GetTime, so time away from the game is checked without waiting.
 */
using System;
using System.Text;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

public class PlayerDataTests
{
	[Fact]
	public void SaveDateThenReadDateBringsBackAllProgress()
	{
		TestEnv.Fresh();
		GlobalGameDate.Game_Gold = 1234;
		GlobalGameDate.GameLevelStar[5] = 3;
		GlobalGameDate.GamePets[2] = 1;
		GlobalGameDate.GamePetsSkillEquip[4] = true;
		// The names and the signature include commas and an ampersand, the same characters
		// CheckFilterSpecialConfig rejects, yet the save must still bring them back unchanged.
		GlobalGameDate.PlayerName = "测试,名";
		GlobalGameDate.PlayerPassWord = "218610";
		GlobalGameDate.OpenLevelLockFriendId[0] = "42";
		GlobalGameDate.Count_Score = 123456789012;
		GlobalGameDate.Count_GameTime = 12.5;
		GlobalGameDate.isMusicOn = false;
		MyFriends friend = new MyFriends("7", "好友,甲", 3, 12, 30, "你好&");
		friend.PlayerScoreFlash = 999;
		Server_Player.MyFriendList.Add(friend);
		GlobalGameDate.SaveDate();
		// the week flush written with ObscuredPrefsX must be read back the same way
		GlobalGameDate.SaveCurryWeekFlushHandle(1);
		// the password is not kept in plain text
		Assert.DoesNotContain("218610", PlayerPrefs.GetString(GlobalGameDate.SavePlayerStringName));

		TestEnv.Restart();
		// Gold reading zero here shows Restart drops the in-memory values, so every later assert
		// proves a read from storage.
		Assert.Equal(0, (int)GlobalGameDate.Game_Gold);
		GlobalGameDate.ReadDate();
		Assert.Equal(1234, (int)GlobalGameDate.Game_Gold);
		Assert.Equal(3, (int)GlobalGameDate.GameLevelStar[5]);
		Assert.Equal(1, (int)GlobalGameDate.GamePets[2]);
		Assert.True(GlobalGameDate.GamePetsSkillEquip[4]);
		// Slot 3 was never set, so this checks that only the flag that was set came back true.
		Assert.False(GlobalGameDate.GamePetsSkillEquip[3]);
		Assert.Equal("测试,名", (string)GlobalGameDate.PlayerName);
		Assert.Equal("218610", (string)GlobalGameDate.PlayerPassWord);
		Assert.Equal("42", GlobalGameDate.OpenLevelLockFriendId[0]);
		Assert.Equal(123456789012, GlobalGameDate.Count_Score);
		Assert.Equal(12.5, GlobalGameDate.Count_GameTime);
		Assert.False(GlobalGameDate.isMusicOn);
		MyFriends back = Assert.Single(Server_Player.MyFriendList);
		// PlayerScoreFlash is set after construction, so 999 coming back shows that field is
		// stored on its own.
		Assert.Equal(new object[] { "7", "好友,甲", "你好&", 3, 999 },
			new object[] { back.PlayerID, back.PlayerName, back.PlayerSignature, back.PlayerHead, back.PlayerScoreFlash });
		Assert.Equal(1, (int)GlobalGameDate.curryWeekIsFlush);
		Assert.True(GlobalGameDate.lastFlushWeekNum > 0);
	}

	[Fact]
	public void EnergyComesBackWhileAwayUpToForty()
	{
		TestEnv.Fresh();
		GlobalGameDate.GameEnergy = 10;
		ObscuredPrefsX.SetFloat(GlobalGameDate.SaveEnergyCoolingTimeName, 240);
		// At 240 seconds per point, 1000 seconds away is 4 points with 40 seconds over. Energy
		// goes from 10 to 14, and 240 - 40 = 200 seconds remain; the range allows for time passing
		// during the test.
		ObscuredPrefsX.SetIntArray(GlobalGameDate.SaveEnergyTimeName, CTools.GetTime(new ObscuredInt[6], DateTime.Now.AddSeconds(-1000)));
		GlobalGameDate.ReadEnergyTime();
		Assert.Equal(14, (int)GlobalGameDate.GameEnergy);
		Assert.InRange((float)GlobalGameDate.GameEnergyCoolingTime, 199f, 200f);

		GlobalGameDate.GameEnergy = 10;
		// 100000 / 240 would give 416 points, so the cap of 40 applies and the cooling time resets
		// to the full 240.
		ObscuredPrefsX.SetIntArray(GlobalGameDate.SaveEnergyTimeName, CTools.GetTime(new ObscuredInt[6], DateTime.Now.AddSeconds(-100000)));
		GlobalGameDate.ReadEnergyTime();
		Assert.Equal(40, (int)GlobalGameDate.GameEnergy);
		Assert.Equal(240f, (float)GlobalGameDate.GameEnergyCoolingTime);
	}

	[Fact]
	public void UploadedSaveDownloadsBackAndIsKeptLocally()
	{
		TestEnv.Fresh();
		GlobalGameDate.PlayerID = "p1";
		GlobalGameDate.Game_Gold = 777;
		GlobalGameDate.GameLevelStar[3] = 2;
		GlobalGameDate.PlayerSignature = "签名";
		byte[] b = GlobalGameDate.UpLoadingGameDate();
		MyFileStream header = new MyFileStream(b);
		Assert.Equal("p1", header.ReadString());
		Assert.Equal("SavaFile", header.ReadString());
		// The skip treats each header string as a two-byte length followed by its UTF-8 bytes, so
		// 2 + 2 + 2 + 8 = 14 bytes are cut before the body.
		int skip = 2 + Encoding.UTF8.GetByteCount("p1") + 2 + Encoding.UTF8.GetByteCount("SavaFile");

		TestEnv.Fresh();
		GlobalGameDate.DownLoadingGameDate(b[skip..]);
		Assert.Equal(777, (int)GlobalGameDate.Game_Gold);
		Assert.Equal(2, (int)GlobalGameDate.GameLevelStar[3]);
		Assert.Equal("签名", (string)GlobalGameDate.PlayerSignature);
		Assert.Equal("p1", (string)GlobalGameDate.PlayerID);
		// Downloading switches to scene 1, and the restart and read that follow show the body was
		// also written locally.
		Assert.Equal(1, Application.loadedLevel);
		TestEnv.Restart();
		GlobalGameDate.ReadDate();
		Assert.Equal(777, (int)GlobalGameDate.Game_Gold);
		Assert.Equal(2, (int)GlobalGameDate.GameLevelStar[3]);
	}

	[Fact]
	public void ExpRaisesLevelAndUnlocksGoodsBar()
	{
		TestEnv.Fresh();
		Assert.Equal(20, GlobalGameDate.GetMaxExp(1));
		Assert.Equal(285, GlobalGameDate.GetMaxExp(5));
		GlobalGameDate.GameCurExp = 19;
		GlobalGameDate.SetLevel();
		Assert.Equal(1, (int)GlobalGameDate.GameHeroLevel);
		GlobalGameDate.GameCurExp = 25;
		GlobalGameDate.SetLevel();
		Assert.Equal(2, (int)GlobalGameDate.GameHeroLevel);
		// Level 1 needs 20, so 25 leaves 5 after one level up.
		Assert.Equal(5, (int)GlobalGameDate.GameCurExp);
		Assert.Equal(0, (int)GlobalGameDate.GameGoodBarLock[0]);
		GlobalGameDate.GameCurExp = 300;
		GlobalGameDate.SetLevel();
		Assert.Equal(3, (int)GlobalGameDate.GameHeroLevel);
		// 300 - 36 shows the step from level 2 to 3 took 264, and reaching level 3 unlocks goods
		// bar slot 0 but not slot 1.
		Assert.Equal(36, (int)GlobalGameDate.GameCurExp);
		Assert.Equal(1, (int)GlobalGameDate.GameGoodBarLock[0]);
		Assert.Equal(0, (int)GlobalGameDate.GameGoodBarLock[1]);

		for (int i = 0; i < 5; i++) GlobalGameDate.GameLevelLock[i] = 1;
		// With levels 0 through 4 open, the expected result is 4.
		Assert.Equal(4, GlobalGameDate.GetCurLevel());
	}

	[Fact]
	public void TimedLevelTasksOpenRunOutAndGiveRewards()
	{
		TestEnv.Fresh();
		GlobalGameDate.ReadGameLevelTask();
		Assert.Equal(1, (int)GlobalGameDate.GameLevelTask_State[0]);
		Assert.Equal(300f, (float)GlobalGameDate.GameLevelTask_OpenTime);
		// Passing the 300-second open time moves task 0 to state 2 and opens task 1.
		GlobalGameDate.UpdateGameLevelTaskTime(301);
		Assert.Equal(2, (int)GlobalGameDate.GameLevelTask_State[0]);
		Assert.Equal(1, (int)GlobalGameDate.GameLevelTask_State[1]);
		GlobalGameDate.GameMaxLevel = 5;
		// A max level of 5 is enough for task 0's reward, which moves it to state 4.
		GlobalGameDate.CheckGameLevelTaskReward();
		Assert.Equal(4, (int)GlobalGameDate.GameLevelTask_State[0]);

		// An open time stamped 700 seconds ago lets CheckGameLevelTaskState catch up, so task 1
		// runs and task 2 opens.
		GlobalGameDate.GameLevelTask_SaveOpenTime = CTools.GetTime(new ObscuredInt[6], DateTime.Now.AddSeconds(-700));
		GlobalGameDate.CheckGameLevelTaskState();
		Assert.Equal(2, (int)GlobalGameDate.GameLevelTask_State[1]);
		Assert.Equal(1, (int)GlobalGameDate.GameLevelTask_State[2]);

		// a running task whose day ran out while away times out, and still rewards once its level is passed
		CTools.GetTime(1, GlobalGameDate.GameLevelTask_SaveOverTime, DateTime.Now.AddSeconds(-90000));
		GlobalGameDate.SaveGameLevelTask();
		TestEnv.Restart();
		GlobalGameDate.ReadGameLevelTask();
		// Task 1 ended 90000 seconds ago, more than 86400, so it reloads in state 3.
		Assert.Equal(new[] { 4, 3, 1, 0 }, Array.ConvertAll(GlobalGameDate.GameLevelTask_State[..4], s => (int)s));
		GlobalGameDate.GameMaxLevel = 14;
		// At level 14 the timed-out task keeps state 3; only at level 15 does it reach state 5.
		GlobalGameDate.CheckGameLevelTaskReward();
		Assert.Equal(3, (int)GlobalGameDate.GameLevelTask_State[1]);
		GlobalGameDate.GameMaxLevel = 15;
		GlobalGameDate.CheckGameLevelTaskReward();
		Assert.Equal(5, (int)GlobalGameDate.GameLevelTask_State[1]);
	}

	[Fact]
	public void DailyTasksCountTowardTheirGoals()
	{
		TestEnv.Fresh();
		GlobalGameDate.ReadTask();
		GlobalGameDate.GameTaskList = new ObscuredInt[] { 5, 6, 15 };
		GlobalGameDate.GameTaskNum1 = new ObscuredInt[] { 3, 10, 5 };
		// The hold type fills slot 0, whose goal is 3, and each call adds one even with 0 passed,
		// so three calls complete it.
		for (int i = 0; i < 3; i++) GlobalGameDate.TaskCount(GlobalGameDate.TaskTypeId_Hold, 0);
		Assert.Equal(1, (int)GlobalGameDate.GameTaskState[0]);
		GlobalGameDate.TaskCount(GlobalGameDate.TaskTypeId_OperationHand, 4);
		GlobalGameDate.TaskCount(GlobalGameDate.TaskTypeId_OperationHand, 0);
		// For this type the argument is added as given, so 4 plus 0 stays short of the goal of 10.
		Assert.Equal(4, (int)GlobalGameDate.GameTaskCompleteNum[1]);
		Assert.Equal(0, (int)GlobalGameDate.GameTaskState[1]);
		GlobalGameDate.TaskCount(GlobalGameDate.TaskTypeId_GetHonors, 10);
		// Adding 10 toward a goal of 5 stops at 5.
		Assert.Equal(5, (int)GlobalGameDate.GameTaskCompleteNum[2]);
		// a type not on today's list counts nothing
		GlobalGameDate.TaskCount(GlobalGameDate.TaskTypeId_AddFriend, 1);
		// These counts fit tasks 0 and 2 at their goals and task 1 below its goal.
		Assert.Equal(2, GlobalGameDate.GetTaskComplete(1));
		Assert.Equal(1, GlobalGameDate.GetTaskComplete(0));

		TestEnv.Restart();
		GlobalGameDate.ReadTask();
		Assert.Equal(new[] { 3, 4, 5 }, Array.ConvertAll(GlobalGameDate.GameTaskCompleteNum, n => (int)n));
	}

	[Fact]
	public void GoodsSlotsFillUpAndNamesRejectForbiddenCharacters()
	{
		TestEnv.Fresh();
		Assert.Equal(0, GlobalGameDate.AddGoodsUse(2));
		// Id 2 is stored as 3 in slot 0, one more than the id.
		Assert.Equal(3, (int)GlobalGameDate.GameGoodUse[0]);
		Assert.Equal(0, GlobalGameDate.CheckGoodsUse(2));
		Assert.Equal(-1, GlobalGameDate.CheckGoodsUse(1));
		// Adding an id that is already present returns its existing slot.
		Assert.Equal(0, GlobalGameDate.AddGoodsUse(2));
		Assert.Equal(1, GlobalGameDate.AddGoodsUse(0));
		Assert.Equal(2, GlobalGameDate.AddGoodsUse(1));
		Assert.Equal(3, GlobalGameDate.CheckGoodsUseNum());
		// Once three slots are filled, adding id 4 returns -1 and checking for it finds nothing.
		Assert.Equal(-1, GlobalGameDate.AddGoodsUse(4));
		Assert.Equal(-1, GlobalGameDate.CheckGoodsUse(4));

		// Letters and Chinese characters pass, while a comma or an ampersand is rejected.
		Assert.False(GlobalGameDate.CheckFilterSpecialConfig("小明abc"));
		Assert.True(GlobalGameDate.CheckFilterSpecialConfig("a,b"));
		Assert.True(GlobalGameDate.CheckFilterSpecialConfig("a&b"));
	}
}
