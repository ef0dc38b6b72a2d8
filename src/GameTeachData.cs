/*
 * Holds static tutorial state. GlobalTeachData is kept across sessions through PlayerPrefsX, while
 * LocalTeachData and the flags reset for each game. InitGameTeach loads the save only once per
 * process and is called before every game. SaveData writes GlobalTeachData back.
 */
using UnityEngine;

public class GameTeachData
{
	private const string SaveGlobalTeachDataName = "SaveGlobalTeachData";
	private const int TeachDataLength = 100;

	public static int[] GlobalTeachData = new int[TeachDataLength];		// 教学数据（存档）
	public static int[] LocalTeachData = new int[TeachDataLength];		// 教学数据（本局）
	public static bool IsRunning = false;								// 教学步骤执行中
	public static int IsGameRun = 0;									// 游戏进行的阶段
	public static int IsTeachGoods = 0;									// 教学道具方块
	public static int IsTeachSpecial = 0;								// 特殊教学（闪电战）
	public static int IsTeachState = 0;									// 教学状态

	private static bool m_Read = false;

	// 每次进入游戏前初始化
	public static void InitGameTeach()
	{
		if (!m_Read)
		{
			m_Read = true;
			if (PlayerPrefsX.HasKey(SaveGlobalTeachDataName))
			{
				int[] Save = PlayerPrefsX.GetIntArray(SaveGlobalTeachDataName);
				// Copies at most 100 entries, and a shorter save leaves the remaining entries as
				// they were.
				for (int i = 0; i < Save.Length && i < GlobalTeachData.Length; i++)
				{
					GlobalTeachData[i] = Save[i];
				}
			}
		}
		for (int i = 0; i < LocalTeachData.Length; i++)
		{
			LocalTeachData[i] = 0;
		}
		IsRunning = false;
		IsGameRun = 0;
		// IsTeachSpecial is not reset here, so its value carries over between games.
		IsTeachGoods = 0;
		IsTeachState = 0;
	}

	public static void SaveData()
	{
		PlayerPrefsX.SetIntArray(SaveGlobalTeachDataName, GlobalTeachData);
	}
}
