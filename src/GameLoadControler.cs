using UnityEngine;

public class GameLoadControler
{
	// 界面编号，与 GameGUIControler.GameGUIName 的下标一致
	public enum GameGUI_Name
	{
		UI_gameGoodsLockOK = 51,
		GamePraise = 145,
	}

	// 音效编号，与 GameMusicAudioContronler 的音效下标一致
	public enum GameSound_Name
	{
		back_GameWin = GameMusicAudioContronler.EffectSound_GameWin,
	}

	// 任务类型
	public enum GameTaskType_Name
	{
		TaskGetHonor = 15,
	}

	// GameLoadGameRun.LoadType：0 进入游戏，1 回到地图，2 闪电战，3 闪电战等级奖励
	public enum GameGUILoadGameRun_Name
	{
		LoadGUI = 1,
		LoadFlashRank = 2,
	}

	// 游戏模式
	public enum GameModeType_Name
	{
		Endless = 1,
		Challenge = 2,
	}
}
