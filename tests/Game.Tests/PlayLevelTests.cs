/*
 * Plays levels through the engine host: StartLevel calls TestEnv.Fresh, builds the menu scene,
 * sets the pet and teaching values, then opens the level, and PlayLevel waits 150 frames and
 * clicks Button_Key so play runs in button mode. Each test then presses buttons and runs frames.
 * It checks the board's tiles, the gameManager counters, GlobalGameDate fields and which screen
 * objects exist. Every test ends by asserting that no exception was logged. Arrays such as
 * GameLevelFailTimes and GameLevelStar are indexed from zero, so level 3 is [2] and level 5 is
 * [4].
 */
using System.Linq;
using Billing;
using UnityEngine;
using Xunit;
using static TestGame;

public class PlayLevelTests
{
	// The main menu's scene objects, then a level opened as the ready screen's start opens it.
	static GameRunControler StartLevel(int level)
	{
		TestEnv.Fresh();
		Scene();
		// These values are set after Scene() and before OpenLevel, so the level opens with them
		// already in place.
		GlobalGameDate.GameUsePet = 1;
		GlobalGameDate.TeachingForMainMenu = 125;
		GlobalGameDate.TeachingSaveStep = 160;
		return OpenLevel(level, 70);
	}

	// After the step or time count and the 3-2-1: playing, in button mode (the run screen's own switch).
	static GameRunControler PlayLevel(int level)
	{
		GameRunControler run = StartLevel(level);
		EngineHost.RunFrames(150);
		Click("Button_Key", 2);
		return run;
	}

	// The falling piece (and landed blocks): the board's blocks that are not the drop preview.
	static BlockTile[] Blocks(GameRunControler run)
	{
		return run.PaintParent.GetComponentsInChildren<BlockTile>().Where(b => b.YuSheIndex == 0).ToArray();
	}

	[Fact]
	public void LevelStartsAfterLoadingAndPiecesAppear()
	{
		GameRunControler run = StartLevel(5);
		Assert.Null(GameObject.Find("GameLoadGameRun"));
		// Level 5 starts with 30 steps; the fail test below relies on this same count.
		Assert.Equal(30, GameObject.Find("StartStep(Clone)").GetComponent<NumberShow>().HpNumber);
		Assert.Empty(Blocks(run));
		// the mode switch is refused before the game runs, and the mode stays
		Click("Button_Key", 2);
		Assert.Equal(0, GlobalGameDate.Game_Operation);
		EngineHost.RunFrames(148);
		Assert.Null(GameObject.Find("stone321(Clone)"));
		// The falling piece's 4 tiles, with the 4 tiles of the next pieces summed over every
		// NextParent slot.
		Assert.Equal(4, Blocks(run).Length);
		Assert.Equal(4, run.NextParent.Sum(p => p.GetComponentsInChildren<BlockTile>().Length));
		Assert.Equal(1f, run.transform.localScale.x);
		Assert.Empty(EngineHost.LoggedExceptions);
	}

	[Fact]
	public void ButtonsMoveRotateDropAndHoldThePiece()
	{
		GameRunControler run = PlayLevel(5);
		// Both the live mode and its PlayerPrefsX copy read 1 once the Button_Key click lands
		// after the level runs, unlike the refused click in the test above.
		Assert.Equal(1, GlobalGameDate.Game_Operation);
		Assert.Equal(1, PlayerPrefsX.GetInt(GlobalGameDate.SaveOperationName));
		// x and y are the smallest column and row of the piece's cells, so one Left press should
		// lower x by exactly one.
		int x = Blocks(run).Min(b => b.GetOffsetX()), y = Blocks(run).Min(b => b.GetOffsetY());
		Press("Left");
		Assert.Equal(x - 1, Blocks(run).Min(b => b.GetOffsetX()));
		Press("Right");
		Assert.Equal(x, Blocks(run).Min(b => b.GetOffsetX()));
		// The cell list serves as a snapshot of the piece: a right turn must change it, and a left
		// turn must bring it back.
		string shape = string.Join(" ", Blocks(run).Select(b => b.GetOffsetX() + "," + b.GetOffsetY()));
		Press("RightRotate");
		Assert.NotEqual(shape, string.Join(" ", Blocks(run).Select(b => b.GetOffsetX() + "," + b.GetOffsetY())));
		// button mode keeps its one drop preview (not touch mode's four drop spots)
		Assert.Equal(4, run.PaintParent.GetComponentsInChildren<BlockTile>().Count(b => b.YuSheIndex > 0));
		Press("LeftRotate");
		Assert.Equal(shape, string.Join(" ", Blocks(run).Select(b => b.GetOffsetX() + "," + b.GetOffsetY())));
		Press("Down");
		Assert.Equal(y + 1, Blocks(run).Min(b => b.GetOffsetY()));
		Press("FastDown");
		// A fast drop leaves the piece's lowest cell on the bottom row, COURT_HEIGHT - 1, and uses
		// one step.
		Assert.Equal(Court.COURT_HEIGHT - 1, Blocks(run).Max(b => b.GetOffsetY()));
		Assert.Equal(1, (int)run.gameManager.mGameStep);
		EngineHost.RunFrames(30);
		// 8 tiles: the landed piece's 4 plus the next falling piece's 4.
		Assert.Equal(8, Blocks(run).Length);
		Click("Hold1", 2);
		Assert.Equal(4, GameObject.Find("Hold1").GetComponentsInChildren<BlockTile>().Length);
		// The board still holds 8 tiles after the hold, so another piece takes the held one's
		// place.
		Assert.Equal(8, Blocks(run).Length);
		Assert.Empty(EngineHost.LoggedExceptions);
	}

	[Fact]
	public void FullRowsClearAndScoreAndGoalCountersChange()
	{
		GameRunControler run = PlayLevel(3);
		// Level 3 opens with 36 laid tiles plus the falling piece's 4.
		Assert.Equal(36 + 4, Blocks(run).Length);
		NumberShow goal = run.GameAim[1].GetComponentsInChildren<NumberShow>(true)[0];
		Assert.Equal(4, goal.HpNumber);
		ClearFourRows();
		EngineHost.RunFrames(20);
		Assert.DoesNotContain(Blocks(run), b => b.GetOffsetY() >= Court.COURT_HEIGHT - 4);
		// Clearing four rows takes the goal counter from 4 down to 0.
		Assert.Equal(0, goal.HpNumber);
		Assert.Equal(4, (int)run.gameManager.mGameTile);
		Assert.True(run.gameManager.mGameScore > 0);
		Assert.Equal(run.gameManager.mGameScore.ToString(), run.GetScore.text);
		Assert.Empty(EngineHost.LoggedExceptions);
	}

	[Fact]
	public void ReachingTheGoalOpensTheWinScreenWithStarsAndTheMapAppliesThem()
	{
		GameRunControler run = PlayLevel(3);
		// a combo's text still showing: the win waits for it to end
		run.CreatComboScore(2);
		ClearFourRows();
		// The loop polls frame by frame, up to 181 frames, and stops as soon as GameWin appears.
		for (int i = 0; i < 181 && GameObject.Find("GameWin") == null; i++)
			EngineHost.RunFrames(1);
		EngineHost.RunFrames(1);
		GameWinControler win = GameObject.Find("GameWin").GetComponent<GameWinControler>();
		Assert.Equal(3, win.StarNum);
		// Index 2 is level 3.
		Assert.Equal(7, (int)GlobalGameDate.GameLevelLock[2]);
		int money = GameWinControler.GameWin_GetMoney;
		Assert.True(money >= 60);
		// the buttons wait for the opening clip and the shown stars' clips
		Click("GameWin_Exit", 2);
		Assert.NotNull(GameObject.Find("GameWin"));
		EngineHost.RunFrames(60);
		// Read after the 60-frame wait and just before the click that works, so the check below
		// counts only this screen's payout.
		int silver = GlobalGameDate.Game_Gold;
		Click("GameWin_Exit", 2);
		EngineHost.RunFrames(150);
		Assert.NotNull(GameObject.Find("GameMap"));
		Assert.Equal(silver + money, (int)GlobalGameDate.Game_Gold);
		Assert.Equal(3, (int)GlobalGameDate.GameLevelStar[2]);
		// The total GameStars equals level 3's own 3 stars.
		Assert.Equal(3, (int)GlobalGameDate.GameStars);
		Assert.Null(GameObject.Find("AllClear_Remove(Clone)"));
		Assert.Empty(EngineHost.LoggedExceptions);
	}

	// Each move: right turns, then steps left (-) or right (+) from where the piece appears, then a fast drop.
	static void Drops(params int[][] moves)
	{
		foreach (int[] move in moves)
		{
			for (int r = 0; r < move[0]; r++) Press("RightRotate");
			// The sign picks the direction and the size gives the step count. For example, { 2, -3
			// } means two right turns, three Left presses, then a fast drop.
			for (int k = 0; k < System.Math.Abs(move[1]); k++) Press(move[1] < 0 ? "Left" : "Right");
			Press("FastDown");
			EngineHost.RunFrames(40);
		}
	}

	[Fact]
	public void TwoRowsClearedAtOnceCountTowardLevelElevensGoal()
	{
		GameRunControler run = PlayLevel(11);
		NumberShow goal = run.GameAim[1].GetComponentsInChildren<NumberShow>(true)[0];
		Assert.Equal(2, goal.HpNumber);
		Drops(new[] { 0, -3 }, new[] { 2, -3 }, new[] { 0, 4 }, new[] { 0, 1 }, new[] { 0, 1 }, new[] { 0, 3 }, new[] { 0, -4 }, new[] { 0, 0 });
		// None of the first eight drops completes a row.
		Assert.Equal(0, (int)run.gameManager.mGameScore);
		// This ninth drop completes two rows at once.
		Drops(new[] { 1, -2 });
		EngineHost.RunFrames(30);
		Assert.Equal(612, (int)run.gameManager.mGameScore);
		Assert.Equal(1, (int)run.gameManager.mGameTile);
		// The two-row clear lowers the goal by one, from 2 to 1, which matches mGameTile reading
		// 1.
		Assert.Equal(1, goal.HpNumber);
		Assert.Empty(EngineHost.LoggedExceptions);
	}

	[Fact]
	public void LevelSevenIsPlayedFromItsViewToTheWinScreen()
	{
		// its goal (clear the three starting rows, ice among them) on the ready screen's task line, then five drops
		TestEnv.Fresh();
		Scene();
		GlobalGameDate.GameLevel = 7;
		GameReadyControler ready = Gui().UI_GameReady().GetComponent<GameReadyControler>();
		EngineHost.RunFrames(2);
		Assert.Equal("任务目标：消除所有布局方块", ready.TaskLabel.text);
		// PlayLevel calls TestEnv.Fresh and Scene again, so the level is played from a new start
		// and not from the ready screen opened above.
		GameRunControler run = PlayLevel(7);
		Assert.Contains(Blocks(run), b => b.mColor == BlockTile.COLOR_ICE);
		// These five drops clear the three starting rows, ice included, which opens the win
		// screen.
		Drops(new[] { 1, 0 }, new[] { 3, -1 }, new[] { 0, -4 }, new[] { 1, 4 }, new[] { 0, 2 });
		for (int i = 0; i < 300 && GameObject.Find("GameWin") == null; i++)
			EngineHost.RunFrames(1);
		Assert.NotNull(GameObject.Find("GameWin"));
		Assert.Equal(7, (int)GlobalGameDate.GameMaxLevel);
		Assert.Empty(EngineHost.LoggedExceptions);
	}

	[Fact]
	public void RunningOutOfTimeStepsOrRoomOpensTheFailScreen()
	{
		GameRunControler run = PlayLevel(4);
		// Level 4's timer runs for these 600 frames without failing; the fail screen only appears
		// within the next 150 frames.
		EngineHost.RunFrames(20 * 30);
		Assert.Null(GameObject.Find("GameFail"));
		EngineHost.RunFrames(150);
		Assert.NotNull(GameObject.Find("GameFail"));
		// Index 3 is level 4.
		Assert.Equal(1, (int)GlobalGameDate.GameLevelFailTimes[3]);
		Assert.Null(GameObject.Find("Animation_Die(Clone)"));

		// level 7: its three starting rows cleared within 15 steps; pieces laid at the sides clear none
		run = PlayLevel(7);
		for (int i = 0; i < 15; i++)
		{
			// Even drops go five columns left and odd drops five columns right, so the pieces pile
			// at the sides and no row is cleared.
			for (int k = 0; k < 5; k++) Press(i % 2 == 0 ? "Left" : "Right");
			Press("FastDown");
			EngineHost.RunFrames(30);
		}
		EngineHost.RunFrames(150);
		Assert.NotNull(GameObject.Find("GameFail"));
		// The fail comes after exactly the 15 allowed steps.
		Assert.Equal(15, (int)run.gameManager.mGameStep);
		Assert.Equal(1, (int)GlobalGameDate.GameLevelFailTimes[6]);

		run = PlayLevel(5);
		for (int i = 0; i < 20 && GameObject.Find("GameFail") == null; i++)
		{
			// Every piece is dropped where it appears, so the stack grows until the board fills.
			Press("FastDown");
			EngineHost.RunFrames(60);
		}
		Assert.NotNull(GameObject.Find("GameFail"));
		// Fewer than level 5's 30 steps were used, so this fail came from the board running out of
		// room, not from the steps running out.
		Assert.True(run.gameManager.mGameStep < 30);
		// its exit's cloud ends too
		EngineHost.RunFrames(60);
		Click("GameWin_Exit", 90);
		Assert.NotNull(GameObject.Find("GameMap"));
		Assert.Null(GameObject.Find("CloudShow(Clone)"));
		Assert.Empty(EngineHost.LoggedExceptions);
	}

	[Fact]
	public void PauseResumeRestartAndQuit()
	{
		GameRunControler run = PlayLevel(5);
		Press("FastDown");
		Click("PauseButton", 2);
		Assert.NotNull(GameObject.Find("GamePause"));
		// While paused, no active tile of the dropped piece or of the next piece sits above row
		// 10.
		Assert.DoesNotContain(Blocks(run), b => b.gameObject.activeInHierarchy && b.GetOffsetY() < 10);
		Click("Button_Exit", 2);
		EngineHost.RunFrames(5);
		Assert.Null(GameObject.Find("GamePause"));
		EngineHost.RunFrames(30);
		Press("FastDown");
		// After resuming, the step count continues from 1 to 2 instead of restarting.
		Assert.Equal(2, (int)run.gameManager.mGameStep);

		Click("PauseButton", 2);
		Click("Button_Restart", 2);
		Click("Button_OK", 2);
		EngineHost.RunFrames(5);
		Assert.Equal(0, (int)run.gameManager.mGameStep);
		// A confirmed restart resets the step count to 0 and records one fail for level 5.
		Assert.Equal(1, (int)GlobalGameDate.GameLevelFailTimes[4]);
		EngineHost.RunFrames(150);
		Press("FastDown");
		Assert.Equal(1, (int)run.gameManager.mGameStep);

		Click("PauseButton", 2);
		Click("Button_Back", 2);
		EngineHost.RunFrames(90);
		Assert.Null(GameObject.Find("GameRun"));
		Assert.NotNull(GameObject.Find("GameMap"));
		// Quitting to the map records a second fail for the same level.
		Assert.Equal(2, (int)GlobalGameDate.GameLevelFailTimes[4]);
		Assert.Empty(EngineHost.LoggedExceptions);
	}

	[Fact]
	public void PaidSkillWithNoStockAsksBillingWhichAnswersUnpaid()
	{
		GameRunControler run = PlayLevel(5);
		// Calls is cleared first, so Single checks only the payment requested by this skill click.
		BillingSdk.Calls.Clear();
		Click("Button1", 2);
		Click("Button_OK", 2);
		EngineHost.RunFrames(5);
		Assert.Single(BillingSdk.Calls, c => c.StartsWith("Pay BP00000007"));
		// The unpaid answer leaves the skill's stock at 0, and the game keeps running after it.
		Assert.Equal(0, (int)GlobalGameDate.GameMoneyGood[0]);
		Assert.Null(GameObject.Find("PaySkillGoods(Clone)"));
		EngineHost.RunFrames(30);
		Press("FastDown");
		Assert.Equal(1, (int)run.gameManager.mGameStep);
		Assert.Empty(EngineHost.LoggedExceptions);
	}

	// The run screen's timed goods (meteor 25 gold, laser 50 gold): bought and used at once when the gold
	// is there (the meteor clears the top two rows), refused with an offer to buy gold when it is not.
	[Fact]
	public void TimedGoodsAreBoughtWithGoldAndRefusedWithoutIt()
	{
		GameRunControler run = PlayLevel(3);
		GlobalGameDate.Game_Crystal = 30;
		int blocks = Blocks(run).Length;
		Assert.Equal("25", run.GoodButtonAnim[1].GetComponentInChildren<UILabel>().text);
		Click("Button2", 60);
		// 30 minus the meteor's 25 leaves 5.
		Assert.Equal(5, (int)GlobalGameDate.Game_Crystal);
		Assert.Equal(0, (int)GlobalGameDate.GameTimeGood[0]);
		// At least 18 tiles are gone after the meteor.
		Assert.True(Blocks(run).Length <= blocks - 18, Blocks(run).Length + " of " + blocks);
		// The laser costs 50, which is more than the 5 that remain, so the purchase is refused.
		Click("Button3", 10);
		Assert.Equal("金币不足！是否购买？", Label("UI_SureBuyGold", "Label"));
		Click("Button_Cancel", 10);
		Assert.Null(Screen("UI_SureBuyGold"));
		Assert.Equal(5, (int)GlobalGameDate.Game_Crystal);
		// Cancelling the offer leaves the gold unspent and the laser unused.
		Assert.Equal(0, GameRunControler.BlockType_Jiguang);
		Assert.Empty(EngineHost.LoggedExceptions);
	}
}
