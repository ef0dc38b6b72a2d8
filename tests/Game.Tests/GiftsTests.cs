using System;
using System.Linq;
using Billing;
using UnityEngine;
using Xunit;
using static TestGame;

// Gifts, first recharge, month card, goods tips, energy help and the exit dialog, reached from the start as a player does.
public class GiftsTests : WithServer
{
	// Levels 1-10 passed and the flash mode's teaching done.
	GameGUIControler Start()
	{
		GameGUIControler gui = Boot(30);
		GlobalGameDate.GameTeachFlash = 2;
		return gui;
	}

	static bool Shown(string screen, string child)
	{
		// includeInactive is true, so a hidden child is still found and reported as not shown.
		// Last picks the final match when names repeat, and it throws if there is none.
		return Screen(screen).GetComponentsInChildren<Transform>(true).Last(t => t.name == child).gameObject.activeInHierarchy;
	}

	[Fact]
	public void NewYearAndSpringGiftsOpenFromTheServerAndPayTheSignInBonusOnlyAfterSigningIn()
	{
		// Both activities began yesterday, so today is their second day. Ending six days later
		// keeps them running.
		DateTime day = DateTime.Today.AddDays(-1);
		// The +30 and +18 checked below come from these two activities' lists.
		server.Activities.Add(new GameServerHost.Activity { ID = 0, Begin = day, End = day.AddDays(6), Type = "0,1,2", Num = "6|10|6|20|6|30,7|500,6|0" });
		server.Activities.Add(new GameServerHost.Activity { ID = 1, Begin = day, End = day.AddDays(6), Type = "3,4,5,6,7", Num = "6|18,0|3,0|0,0|0,9|1" });
		Start();
		// the new year gift opens by itself on day 2: 30 gold for signing in, not takeable before signing in
		Assert.NotNull(Screen("GameNewYearGift"));
		Assert.Equal(GameNewYearGiftControler.ShowContextWords[0], Label("GameNewYearGift", "Act_Context"));
		Assert.Equal("+30", Label("GameNewYearGift", "Act_ItemNum"));
		// Before signing in, the take button is hidden.
		Assert.False(Shown("GameNewYearGift", "Button_Get"));
		Click("GameNewYearGift", "Button2");
		Assert.Equal(GameNewYearGiftControler.ShowContextWords[1], Label("GameNewYearGift", "Act_Context"));
		Click("GameNewYearGift", "Button1");
		// Button_Go leads to the sign-in screen. Signing in shows a reward popup that has to be
		// closed before the sign-in screen can exit.
		Click("GameNewYearGift", "Button_Go");
		Click("GameSignIn", "Button_SignIn");
		Click("UI_gameGoodsLockOK", "Button_Exit");
		Click("GameSignIn", "Button_Exit", 30);
		// then the spring gift opens: the flash goal pays 18 gold once reached; the devil pet has no way to go
		Assert.Null(Screen("GameNewYearGift"));
		Assert.Equal(GameNewYearGiftControler.ShowContextWords[3], Label("GameSpringGift", "Act_Context"));
		Assert.Equal("+18", Label("GameSpringGift", "Act_ItemNum"));
		Assert.False(Shown("GameSpringGift", "Button_Get"));
		Click("GameSpringGift", "Button5");
		Assert.Equal(GameNewYearGiftControler.ShowContextWords[7], Label("GameSpringGift", "Act_Context"));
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
		// the first paid purchase while the activity runs is kept for its recharge bonus
		Click("GameNewYearGift", "Button_Exit", 30);
		// From here on every purchase answers as paid.
		BillingSdk.TestAnswerPaid = true;
		Click("GiftFlashButton");
		Click("GameBuyGoldFlash", "Button_Buy1", 30);
		// The kept amount is 20 times the price of BP00000020; with a price of 6 it would be 120.
		Assert.Equal(20 * MiPayControler.payPrece[MiPayControler.GetPayCodeIndex("BP00000020")], (int)GlobalGameDate.GameActGetNum[GameNewYearGiftControler.ActTypeID_FirstRecharge]);
		Assert.Empty(EngineHost.LoggedExceptions);
	}

	[Fact]
	public void FirstRechargeRewardIsTakenOnlyAfterAPaidPurchaseAndOnceAWeek()
	{
		Start();
		Click("Button_Level", 60);
		Click("FlushButton");
		int silver = GlobalGameDate.Game_Gold, gold = GlobalGameDate.Game_Crystal;
		// Taking before any paid purchase gives nothing.
		Click("GameFirstFlush", "GetButton");
		Assert.Equal(silver, (int)GlobalGameDate.Game_Gold);
		// the buy ends unpaid through the billing stand-in: nothing changes; paid: the first gift's 800 gold
		Click("GameFirstFlush", "RechargeButton");
		// Not yet answered paid, so this purchase changes nothing.
		Click("GameBuyGold", "Button_Buy1");
		Assert.Equal(gold, (int)GlobalGameDate.Game_Crystal);
		Assert.False(GlobalGameDate.BuyFirstGift);
		BillingSdk.TestAnswerPaid = true;
		Click("GameBuyGold", "Button_Buy1", 30);
		Assert.Null(Screen("GameBuyGold"));
		// 800 gold comes from the purchase alone, before the reward is taken.
		Assert.Equal(gold + 800, (int)GlobalGameDate.Game_Crystal);
		Click("GameFirstFlush", "GetButton", 30);
		Assert.Null(Screen("GameFirstFlush"));
		// The reward adds 8888 silver and 88 more gold (888 in total over the start), and goods 2
		// becomes 6.
		Assert.Equal(silver + 8888, (int)GlobalGameDate.Game_Gold);
		Assert.Equal(gold + 888, (int)GlobalGameDate.Game_Crystal);
		Assert.Equal(6, (int)GlobalGameDate.GameGood[2]);
		// a second paid purchase the same week gives no second reward
		Click("FlushButton");
		Click("GameFirstFlush", "RechargeButton");
		// Still answered paid, yet the take button stays grey ("rewardGr") and pays nothing.
		Click("GameBuyGold", "Button_Buy1", 30);
		Click("GameFirstFlush", "GetButton");
		Assert.Equal(silver + 8888, (int)GlobalGameDate.Game_Gold);
		Assert.Equal("rewardGr", Screen("GameFirstFlush").GetComponent<GameFirstFlush>().getButtonBG.spriteName);
		Assert.Empty(EngineHost.LoggedExceptions);
	}

	[Fact]
	public void MonthCardBoughtFromTheMainMenuPaysItsFirstDay()
	{
		Start();
		int gold = GlobalGameDate.Game_Crystal;
		Click("GiftFlashButton");
		Click("GameBuyGoldFlash", "Button_Buy1");
		// The first, unpaid click leaves the card unset.
		Assert.Equal(0, (int)GlobalGameDate.GameMonthCardID);
		BillingSdk.TestAnswerPaid = true;
		Click("GameBuyGoldFlash", "Button_Buy1", 30);
		// paid: 50 gold and 31 days; back on the main menu the day's 12 gold are paid and shown
		Assert.Equal(1, (int)GlobalGameDate.GameMonthCardID);
		Assert.Equal(30, (int)GlobalGameDate.GameMonthCardDays);
		Assert.Equal(0, (int)GlobalGameDate.GameMonthCardToday);
		// 62 = 50 for the purchase + 12 for the first day. The days show 30 because that first day
		// is already paid.
		Assert.Equal(gold + 62, (int)GlobalGameDate.Game_Crystal);
		Assert.Equal("包月每日奖励", Label("UI_gameGoodsLockOK", "GoodsName"));
		Click("UI_gameGoodsLockOK", "Button_Exit");
		// Closing the popup pays nothing more.
		Assert.Equal(gold + 62, (int)GlobalGameDate.Game_Crystal);
		Assert.Empty(EngineHost.LoggedExceptions);
	}

	[Fact]
	public void NewlyUnlockedGoodsAreShownOnTheFlashScreenAndExplainedThere()
	{
		GameGUIControler gui = Start();
		// -1 (unlocked, not announced) makes the flash screen show the popup and set the goods to
		// 1.
		GlobalGameDate.GameGoodLock[4] = -1;
		Click("Button_Flash", 30);
		Assert.Equal("[ffffff]下一线索：可在[-][ffff00]25关[-][ffffff]解锁方块流星道具。[-]", Label("GameGoodsShowLock", "GoodDesc"));
		Assert.Equal(1, (int)GlobalGameDate.GameGoodLock[4]);
		Click("GameGoodsShowLock", "Button_Exit");
		// its tip page opens on that goods; paging stops at the first one
		Assert.Equal("后续连续出现三个I形长条方块", Label("GameGoodsLock", "GoodsDesc"));
		// One step right and back, then two more lefts. These end on the first goods' page and
		// stay there.
		Click("GameGoodsLock", "Button_Right");
		Assert.Equal("下落数个方块随机填补空格处", Label("GameGoodsLock", "GoodsDesc"));
		Click("GameGoodsLock", "Button_Left");
		Click("GameGoodsLock", "Button_Left");
		Click("GameGoodsLock", "Button_Left");
		Assert.Equal("一次获得大量得分，基础1050*倍击数", Label("GameGoodsLock", "GoodsDesc"));
		Assert.False(Shown("GameGoodsLock", "OnlyFlash"));
		Click("GameGoodsLock", "Button_Exit", 30);
		Assert.Null(Screen("GameGoodsLock"));
		// the ready screen's tip button opens the page of its first goods
		Click("ExitButton", 30);
		Click("Button_Level", 60);
		Click("Level3");
		Click("GameReady", "GoodsTeachButton");
		Assert.Equal("一次获得大量得分，基础1050*倍击数", Label("GameGoodsLock", "GoodsDesc"));
		Click("GameGoodsLock", "Button_Exit", 30);
		Assert.Null(Screen("GameGoodsLock"));
		Assert.Equal(GameGUIControler.GUIID_GameReady, gui.CurrentGUIID);
		Assert.Empty(EngineHost.LoggedExceptions);
	}

	[Fact]
	public void EnergyHelpIsAskedFromTheChosenFriendOnly()
	{
		GameGUIControler gui = Start();
		string me = GlobalGameDate.PlayerID;
		string other = NewPlayer();
		// The friendship is made directly on the server. GetFriends then loads it into the game's
		// friend list.
		Post("requestFriend.jsp", "UserID=" + me + "&FriendName=" + other);
		Assert.Equal("1", Post("agreementFriend.jsp", "UserID=" + other + "&FriendName=" + me));
		gui.StartCoroutine(Server_Player.GetFriends());
		EngineHost.RunFrames(30);
		Click("Button_Level", 60);
		Click("LevelLock1");
		Click("GameLevelLock", "Button_GetHelp");
		Assert.Equal(other, Label("GameGetFriendHelp", "Item_PlayerName"));
		// sending with nobody chosen sends nothing
		Click("GameGetFriendHelp", "Button_Send", 30);
		Assert.Null(Screen("GameGetFriendHelp"));
		// An empty list means no mail was sent.
		Assert.Equal("[]", Post("mailList.jsp", "UserID=" + other));
		Click("GameLevelLock", "Button_GetHelp");
		Click("GameGetFriendHelp", "Button_Select");
		Click("GameGetFriendHelp", "Button_Send", 30);
		// After choosing the friend, a type 5 mail from this player arrives.
		Assert.Contains("\"type\":5", Post("mailList.jsp", "UserID=" + other));
		Assert.Contains("\"from\":\"" + me + "\"", Post("mailList.jsp", "UserID=" + other));
		Assert.Empty(EngineHost.LoggedExceptions);
	}

	[Fact]
	public void EscapeAsksBeforeQuittingAndTheLinkingDialogCannotBeClosed()
	{
		Start();
		// Counted relative to the calls already made, so earlier Exit calls don't matter.
		int exits = BillingSdk.Calls.Count(c => c == "Exit");
		Input.HostKeyDown(KeyCode.Escape);
		EngineHost.RunFrames(20);
		Assert.Equal("确定退出游戏吗？", Label("UI_SureExit", "Label"));
		// A second Escape closes the dialog without exiting.
		Input.HostKeyDown(KeyCode.Escape);
		EngineHost.RunFrames(5);
		Assert.Null(Screen("UI_SureExit"));
		Assert.Equal(exits, BillingSdk.Calls.Count(c => c == "Exit"));
		Input.HostKeyDown(KeyCode.Escape);
		EngineHost.RunFrames(20);
		Click("UI_SureExit", "Button_OK");
		Assert.Equal(exits + 1, BillingSdk.Calls.Count(c => c == "Exit"));
		// The quit is only logged. The dialog is still there, so Cancel below closes it.
		Assert.Contains("Application.Quit", EngineHost.Log);
		// the world rank's "linking" dialog (type -2) ignores its buttons and goes when the server answers
		Click("UI_SureExit", "Button_Cancel");
		Click("Button_Flash");
		Click("GameFlashRank", "WorldButton", 1);
		DialogText linking = Screen("UI_Linking").GetComponent<DialogText>();
		Assert.Equal(-2, linking.DialogTextType);
		// A type -2 dialog ignores both buttons; only the server's answer closes it.
		linking.UIEvent_no.onClick(null);
		linking.UIEvent_yes.onClick(null);
		EngineHost.RunFrames(1);
		Assert.NotNull(Screen("UI_Linking"));
		EngineHost.RunFrames(60);
		Assert.Null(Screen("UI_Linking"));
		Assert.Empty(EngineHost.LoggedExceptions);
	}
}
