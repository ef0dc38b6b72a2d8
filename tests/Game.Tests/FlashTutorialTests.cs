using System.Linq;
using UnityEngine;
using Xunit;
using static TestGame;

// Flash mode's tutorial game for a new player.
public class FlashTutorialTests : WithServer
{
	static int Blocks(GameRunControler run)
	{
		return run.PaintParent.GetComponentsInChildren<BlockTile>().Count(b => b.YuSheIndex == 0);
	}

	// The flash tutorial level's steps: hold the start and talk until a tap, then start with the
	// teaching pieces; once one is placed the tutorial counts as played. The time runs out as in flash mode,
	// free of energy, also past 1000 points (no level's stars to record). The challenge result screen shows
	// the score, which goes to the server as the flash best; past the next rank's 10,000 with the player's
	// level still short it says what is missing; its exit goes back to the flash screen, which gives no energy.
	[Fact]
	public void NewPlayersFirstFlashIsTheTutorialGameToItsEnd()
	{
		Boot();
		Passed();
		GlobalGameDate.GameEnergy = 30;
		Click("Button_Flash", 200);
		GameRunControler run = GameObject.Find("GameRun").GetComponent<GameRunControler>();
		Assert.NotNull(GameObject.Find("InitLevelFlashTeach(Clone)"));
		Assert.Equal(1, GlobalGameDate.GameMode);
		Assert.Equal(2, GlobalGameDate.GameTeachFlash);
		Assert.Equal(1, GameTeachData.IsTeachState);
		Assert.Equal(0, Blocks(run));
		// A tap anywhere (no board hit needed) ends the talk and the game starts.
		Input.HostTouch(new Vector2(300, 400), TouchPhase.Began);
		EngineHost.RunFrames(1);
		Input.HostTouch(new Vector2(300, 400), TouchPhase.Ended);
		EngineHost.RunFrames(180);
		Assert.Equal(0, GameTeachData.IsTeachState);
		Assert.Equal(0, GameTeachData.IsTeachSpecial);
		Click("Button_Key", 2);
		while (GlobalGameDate.GameTeachFlash == 2 && Time.time < 60) Press("FastDown");
		Assert.Equal(3, GlobalGameDate.GameTeachFlash);
		Assert.Equal(3, PlayerPrefsX.GetInt(GlobalGameDate.SaveGameTeachFlash));
		run.gameManager.mGameScore += 10000;
		for (int i = 0; i < 2400 && Screen("GameChallengePass") == null; i++)
			EngineHost.RunFrames(1);
		Assert.True(run.gameManager.mGameTime >= 60);
		Assert.Null(Screen("GameWin"));
		Assert.Equal(30, (int)GlobalGameDate.GameEnergy);
		Assert.Equal(0, GameTeachData.IsTeachSpecial);
		EngineHost.RunFrames(60);
		GameChallengePass pass = Screen("GameChallengePass").GetComponent<GameChallengePass>();
		Assert.True(run.gameManager.mGameScore > 0);
		Assert.Equal((int)run.gameManager.mGameScore, pass.NumberShow_Score[0].GetNum());
		Assert.Equal((int)run.gameManager.mGameScore, (int)GlobalGameDate.PlayerScore_Flash);
		// the game's statistics go to the server as values
		Assert.Equal("{\"Count_Line\":\"" + GlobalGameDate.Count_Line + "\"}", Post("getPro.jsp", "UserID=" + GlobalGameDate.PlayerID + "&Count=1&Key1=Count_Line"));
		Assert.True(GlobalGameDate.Count_Line > 0);
		Assert.Equal(GameFlashRankControler.scoreLevelName1[0], pass.CurLevelBg1.spriteName);
		Assert.Equal("最高分达到1万分|(已达成)|角色等级达到3级|(还差2级)", Labels("GameFlashRankReward"));
		Click("GameFlashRankReward", "ExitButton", 5);
		Assert.Null(Screen("GameFlashRankReward"));
		Assert.Equal(1, (int)GlobalGameDate.GameFlashRank_GetRewardIndex);
		Click("GameChallengePass", "GameWin_Exit", 60);
		Assert.Equal(GameGUIControler.GUIID_GameFlashRank, Gui().CurrentGUIID);
		Assert.NotNull(Screen("GameFlashRank"));
		Assert.Null(Screen("GameChallengePass"));
		// the tutorial done, opening the flash screen gives no energy
		Assert.Equal(30, (int)GlobalGameDate.GameEnergy);
		Assert.Empty(EngineHost.LoggedExceptions);
	}
}
