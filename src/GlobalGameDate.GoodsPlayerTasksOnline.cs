/*
 * Saves and loads GlobalGameDate's static state between sessions. Goods, pets, rewards, levels,
 * player, sign-in, tasks and online rewards use ObscuredPrefsX or ObscuredPrefs. Settings,
 * friends, statistics and a few level flags use PlayerPrefsX. Read methods change a field only
 * when its key exists, so the current values serve as defaults on first run. Daily tasks are
 * generated from fixed range tables, counted through TaskCount and regenerated by ReadTask on a
 * new day. GameEnd records wins and best scores, and the item bar helpers keep GameGoodUse slots
 * in step.
 */
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using CodeStage.AntiCheat.Storage;
using UnityEngine;

public partial class GlobalGameDate
{
    /// <summary>
    /// 保存道具、宠物、奖励
    /// </summary>
    public static void SaveGoods()
    {
        ObscuredPrefsX.SetIntArray(SaveGoodLockName, GameGoodLock);
        ObscuredPrefsX.SetIntArray(SaveGoodBarLockName, GameGoodBarLock);
        ObscuredPrefsX.SetIntArray(SaveGoodName, GameGood);
        ObscuredPrefsX.SetIntArray(SaveMoneyGoodName, GameMoneyGood);
        ObscuredPrefsX.SetIntArray(SaveEnergyGoodName, GameEnergyGood);
        ObscuredPrefsX.SetIntArray(SaveTimeGoodName, GameTimeGood);
        ObscuredPrefsX.SetIntArray(SaveGoodUseName, GameGoodUse);
        ObscuredPrefsX.SetIntArray(SaveEquipGoodSaveName, GameEquipGoodSave);
        ObscuredPrefsX.SetIntArray(SaveEquipGoodLevelSaveName, GameEquipGoodLevelSave);
        ObscuredPrefsX.SetIntArray(SavePetsName, GamePets);
        ObscuredPrefsX.SetIntArray(SavePetsLevelName, GamePetsLevel);
        // Pet skill flags are stored as an int array of 1 and 0. ReadGoods maps exactly 1 back to
        // true and any other stored value to false.
        ObscuredInt[] SkillEquip = new ObscuredInt[GamePetsSkillEquip.Length];
        for (int i = 0; i < SkillEquip.Length; i++)
        {
            SkillEquip[i] = GamePetsSkillEquip[i] ? 1 : 0;
        }
        ObscuredPrefsX.SetIntArray(SavePetsSkillEquipName, SkillEquip);
        ObscuredPrefsX.SetInt(SaveUsePetName, GameUsePet);
        ObscuredPrefsX.SetIntArray(SaveGiftsOpenName, GameGiftsOpen);
        ObscuredPrefsX.SetIntArray(SaveDayBargainName, DayBargain);
        ObscuredPrefsX.SetIntArray(SaveBuyNumName, Game_BuyNum);
        ObscuredPrefsX.SetInt(SaveGetRewardName, GameGetReward);
        ObscuredPrefsX.SetIntArray(SaveGetRewardTimeName, GameGetRewardTime);
        ObscuredPrefsX.SetInt(SaveGetLevelRewardName, GameGetLevelReward);
        ObscuredPrefsX.SetIntArray(SaveUnlimitedEnergyTimeName, GameUnlimitedEnergyTime);
        ObscuredPrefsX.SetFloat(SaveUnlimitedEnergyNowName, GameUnlimitedEnergyNow);
        // Unlimited energy state and the free-item count are saved by their own methods as part of
        // the same save.
        SaveUnlimitedEnergy();
        SaveFreeMoneyGood();
    }
    /// <summary>
    /// 读取道具、宠物、奖励
    /// </summary>
    public static void ReadGoods()
    {
        // Each array keeps its current contents when its key was never saved.
        GameGoodLock = ReadIntArray(SaveGoodLockName, GameGoodLock);
        GameGoodBarLock = ReadIntArray(SaveGoodBarLockName, GameGoodBarLock);
        GameGood = ReadIntArray(SaveGoodName, GameGood);
        GameMoneyGood = ReadIntArray(SaveMoneyGoodName, GameMoneyGood);
        GameEnergyGood = ReadIntArray(SaveEnergyGoodName, GameEnergyGood);
        GameTimeGood = ReadIntArray(SaveTimeGoodName, GameTimeGood);
        GameGoodUse = ReadIntArray(SaveGoodUseName, GameGoodUse);
        GameEquipGoodSave = ReadIntArray(SaveEquipGoodSaveName, GameEquipGoodSave);
        GameEquipGoodLevelSave = ReadIntArray(SaveEquipGoodLevelSaveName, GameEquipGoodLevelSave);
        GamePets = ReadIntArray(SavePetsName, GamePets);
        GamePetsLevel = ReadIntArray(SavePetsLevelName, GamePetsLevel);
        if (ObscuredPrefsX.HasKey(SavePetsSkillEquipName))
        {
            ObscuredInt[] SkillEquip = ObscuredPrefsX.GetIntArray(SavePetsSkillEquipName);
            // The copy is bounded by both lengths. A shorter saved array updates only the leading
            // flags, and extra saved entries are ignored.
            for (int i = 0; i < SkillEquip.Length && i < GamePetsSkillEquip.Length; i++)
            {
                GamePetsSkillEquip[i] = SkillEquip[i] == 1;
            }
        }
        if (ObscuredPrefsX.HasKey(SaveUsePetName))
        {
            GameUsePet = ObscuredPrefsX.GetInt(SaveUsePetName);
        }
        GameGiftsOpen = ReadIntArray(SaveGiftsOpenName, GameGiftsOpen);
        DayBargain = ReadIntArray(SaveDayBargainName, DayBargain);
        Game_BuyNum = ReadIntArray(SaveBuyNumName, Game_BuyNum);
        if (ObscuredPrefsX.HasKey(SaveGetRewardName))
        {
            GameGetReward = ObscuredPrefsX.GetInt(SaveGetRewardName);
        }
        GameGetRewardTime = ReadIntArray(SaveGetRewardTimeName, GameGetRewardTime);
        if (ObscuredPrefsX.HasKey(SaveGetLevelRewardName))
        {
            GameGetLevelReward = ObscuredPrefsX.GetInt(SaveGetLevelRewardName);
        }
        GameUnlimitedEnergyTime = ReadIntArray(SaveUnlimitedEnergyTimeName, GameUnlimitedEnergyTime);
        if (ObscuredPrefsX.HasKey(SaveUnlimitedEnergyNowName))
        {
            GameUnlimitedEnergyNow = ObscuredPrefsX.GetFloat(SaveUnlimitedEnergyNowName);
        }
        if (ObscuredPrefsX.HasKey(SaveGameUnlimitedEnergy))
        {
            GameUnlimitedEnergy = ObscuredPrefsX.GetInt(SaveGameUnlimitedEnergy);
        }
        if (ObscuredPrefsX.HasKey(SaveRunFreeMoneyGoodName))
        {
            GameRunFreeMoneyGood = ObscuredPrefsX.GetInt(SaveRunFreeMoneyGoodName);
        }
    }
    //有存档时读入数组
    private static ObscuredInt[] ReadIntArray(string Key, ObscuredInt[] Des)
    {
        // With a saved key, the result is whatever CTools.ArrayCopy makes of the current array and
        // the stored one. Without it, the current array is returned unchanged.
        if (ObscuredPrefsX.HasKey(Key))
        {
            return CTools.ArrayCopy(Des, ObscuredPrefsX.GetIntArray(Key));
        }
        return Des;
    }
    //免费道具的使用次数
    public static void SaveFreeMoneyGood()
    {
        ObscuredPrefsX.SetInt(SaveRunFreeMoneyGoodName, GameRunFreeMoneyGood);
    }

    /// <summary>
    /// 读取游戏关卡数据
    /// </summary>
    public static void ReadLevel()
    {
        GameLevelLockIsOpen = ReadIntArray(SaveGameLevelLockIsOpenName, GameLevelLockIsOpen);
        GameLevelLock = ReadIntArray(SaveGameLevelLockName, GameLevelLock);
        GameBigLevelLock = ReadIntArray(SaveGameBigLevelLockName, GameBigLevelLock);
        GameLevelStar = ReadIntArray(SaveGameLevelStarName, GameLevelStar);
        if (ObscuredPrefsX.HasKey(SaveGameStarsName))
        {
            GameStars = ObscuredPrefsX.GetInt(SaveGameStarsName);
        }
        if (ObscuredPrefsX.HasKey(SaveGameHonorsName))
        {
            GameHonors = ObscuredPrefsX.GetInt(SaveGameHonorsName);
        }
        if (ObscuredPrefsX.HasKey(SaveGameScoreFlash))
        {
            PlayerScore_Flash = ObscuredPrefsX.GetInt(SaveGameScoreFlash);
        }
        if (ObscuredPrefsX.HasKey(SaveGameScoreClassics))
        {
            PlayerScore_Classics = ObscuredPrefsX.GetInt(SaveGameScoreClassics);
        }
        if (ObscuredPrefsX.HasKey(SaveGameScoreQuick))
        {
            PlayerScore_Quick = ObscuredPrefsX.GetInt(SaveGameScoreQuick);
        }
        GameLevelFailTimes = ReadIntArray(SaveGameLevelFailTimes, GameLevelFailTimes);
        GameLevelHeadFailTimes = ReadIntArray(SaveGameLevelHeadFailTimes, GameLevelHeadFailTimes);
        GameLevelFailThenWin = ReadIntArray(SaveGameLevelFailThenWin, GameLevelFailThenWin);
        // These two values live in PlayerPrefsX, not the ObscuredPrefsX store used above, so they
        // must be written with the same API.
        if (PlayerPrefsX.HasKey(SaveGameTeachFlash))
        {
            GameTeachFlash = PlayerPrefsX.GetInt(SaveGameTeachFlash);
        }
        if (PlayerPrefsX.HasKey(SaveGameFlashLock))
        {
            GameFlashLock = PlayerPrefsX.GetInt(SaveGameFlashLock);
        }
    }

    /// <summary>
    /// 保存玩家信息
    /// </summary>
    public static void SavePlayer()
    {
        // ID, name and signature are stored as one string array in that order. ReadPlayer depends
        // on positions 0, 1 and 2. Rank times are stored as a two-element array: friend first,
        // network second.
        PlayerPrefsX.SetChineseStringArray(SavePlayerStringName, new string[] { PlayerID, PlayerName, PlayerSignature });
        ObscuredPrefs.SetString(SavePlayerPassWordName, PlayerPassWord);
        ObscuredPrefsX.SetInt(SavePlayerHeadName, PlayerHead);
        ObscuredPrefsX.SetInt(SavePlayerGenderName, PlayerGender);
        ObscuredPrefsX.SetIntArray(SaveRankTimeName, new ObscuredInt[] { GameFriendRankTime, GameNetWorkRankTime });
    }
    public static void ReadPlayer()
    {
        if (PlayerPrefsX.HasKey(SavePlayerStringName))
        {
            string[] db = PlayerPrefsX.GetChineseStringArray(SavePlayerStringName);
            // A saved array shorter than three entries leaves all three strings unchanged. The
            // password is still read whenever the string key exists.
            if (db.Length >= 3)
            {
                PlayerID = db[0];
                PlayerName = db[1];
                PlayerSignature = db[2];
            }
            PlayerPassWord = ObscuredPrefs.GetString(SavePlayerPassWordName);
        }
        if (ObscuredPrefsX.HasKey(SavePlayerHeadName))
        {
            PlayerHead = ObscuredPrefsX.GetInt(SavePlayerHeadName);
        }
        if (ObscuredPrefsX.HasKey(SavePlayerGenderName))
        {
            PlayerGender = ObscuredPrefsX.GetInt(SavePlayerGenderName);
        }
        if (ObscuredPrefsX.HasKey(SaveRankTimeName))
        {
            ObscuredInt[] db = ObscuredPrefsX.GetIntArray(SaveRankTimeName);
            // Both rank times are taken only if at least two entries were saved.
            if (db.Length >= 2)
            {
                GameFriendRankTime = db[0];
                GameNetWorkRankTime = db[1];
            }
        }
    }

    /// <summary>
    /// 保存签到
    /// </summary>
    public static void SaveSignIn()
    {
        ObscuredPrefsX.SetBool(SaveNeedSignInName, PlayerNeedSignIn);
        ObscuredPrefsX.SetInt(SaveSignInDaysName, PlayerSignInDays);
        ObscuredPrefsX.SetInt(SaveLoginDaysName, PlayerLoginDays);
        ObscuredPrefsX.SetInt(SaveReplenishSignInName, PlayerReplenishSignIn);
    }
    public static void ReadSignIn()
    {
        if (ObscuredPrefsX.HasKey(SaveNeedSignInName))
        {
            PlayerNeedSignIn = ObscuredPrefsX.GetBool(SaveNeedSignInName);
        }
        if (ObscuredPrefsX.HasKey(SaveSignInDaysName))
        {
            PlayerSignInDays = ObscuredPrefsX.GetInt(SaveSignInDaysName);
        }
        if (ObscuredPrefsX.HasKey(SaveLoginDaysName))
        {
            PlayerLoginDays = ObscuredPrefsX.GetInt(SaveLoginDaysName);
        }
        if (ObscuredPrefsX.HasKey(SaveReplenishSignInName))
        {
            PlayerReplenishSignIn = ObscuredPrefsX.GetInt(SaveReplenishSignInName);
        }
    }
    /// <summary>
    /// 读取签到领取
    /// </summary>
    public static void ReadSignDataHandle()
    {
        if (ObscuredPrefsX.HasKey(SaveSignDayNum))
        {
            SignDayNum = ObscuredPrefsX.GetInt(SaveSignDayNum);
        }
        if (ObscuredPrefsX.HasKey(SaveSignDayOfYear))
        {
            SignDayOfYear = ObscuredPrefsX.GetInt(SaveSignDayOfYear);
        }
    }

    #region 每日任务
    //任务目标 {Num1最小, Num1最大, Num2最小, Num2最大}，类型见GameDayTaskControler
    private static readonly int[,] TaskNumRange = new int[,] {
        {1, 3, 0, 0}, {3, 6, 3, 6}, {10, 30, 0, 1}, {25, 25, 0, 6}, {10, 30, 0, 6}, {5, 10, 0, 0}, {20, 50, 0, 0}, {1, 3, 0, 0},
        {1, 3, 0, 0}, {1, 1, 60, 180}, {0, 1, 10000, 50000}, {10, 30, 0, 0}, {5, 20, 0, 0}, {1, 1, 0, 0}, {1, 3, 0, 0}, {5, 20, 0, 0} };
    //任务奖励 {道具类型, 最少, 最多}
    private static readonly int[,] TaskReward = new int[,] { { GoodTypeId_Silver, 500, 2000 }, { GoodTypeId_Gold, 5, 20 }, { GoodTypeId_Energy1, 1, 3 } };
    //每次加1的任务
    private static readonly int[] TaskAddOne = new int[] { 0, 5, 7, 8, 13, 14 };
    /// <summary>
    /// Day of the year when the current task list was generated. ReadTask compares it with today.
    /// </summary>
    private static int GameTaskDay = 0;

    /// <summary>
    /// 随机每日任务
    /// </summary>
    public static void RandomTaskList(bool NewDay)
    {
        // The pool holds one entry per row of TaskNumRange, which has 16 rows. Each slot removes
        // its pick, so no task type repeats within a list. GameTaskList must have at most 16
        // slots.
        List<int> Types = new List<int>();
        for (int i = 0; i < TaskNumRange.GetLength(0); i++)
        {
            Types.Add(i);
        }
        for (int i = 0; i < GameTaskList.Length; i++)
        {
            int Index = UnityEngine.Random.Range(0, Types.Count);
            int Type = Types[Index];
            Types.RemoveAt(Index);
            GameTaskList[i] = Type;
            // Integer Random.Range excludes the upper bound, so the +1 makes each table range
            // inclusive. For example, the second row gives Num1 and Num2 each in 3 to 6.
            GameTaskNum1[i] = UnityEngine.Random.Range(TaskNumRange[Type, 0], TaskNumRange[Type, 1] + 1);
            GameTaskNum2[i] = UnityEngine.Random.Range(TaskNumRange[Type, 2], TaskNumRange[Type, 3] + 1);
            // Each task gets one of the three reward rows at random. For example, row 0 yields 500
            // to 2000 of GoodTypeId_Silver.
            int Reward = UnityEngine.Random.Range(0, TaskReward.GetLength(0));
            GameTaskRewardType[i] = TaskReward[Reward, 0];
            GameTaskRewardNum[i] = UnityEngine.Random.Range(TaskReward[Reward, 1], TaskReward[Reward, 2] + 1);
            GameTaskCompleteNum[i] = 0;
            GameTaskState[i] = 0;
        }
        // A same-day refresh (NewDay false) keeps the refresh count and day stamp. A new day
        // resets the count and stamps today. The new list is saved in both cases.
        if (NewDay)
        {
            GameTaskRefreshTimes = 0;
            GameTaskDay = DateTime.Today.DayOfYear;
        }
        SaveTask();
    }
    /// <summary>
    /// 任务计数 TaskType 任务类型 Value 本次的数值
    /// </summary>
    public static void TaskCount(int TaskType, int Value)
    {
        // Only tasks of the given type that are still in state 0 are counted. Completed tasks are
        // skipped.
        bool isSave = false;
        for (int i = 0; i < GameTaskList.Length; i++)
        {
            if (GameTaskList[i] != TaskType || GameTaskState[i] != 0)
            {
                continue;
            }
            int Add = 0;
            int Need = GameTaskNum1[i];
            switch (TaskType)
            {
                // Combo tasks count one qualifying round when the combo reaches Num2.
                // Block-removal tasks need an exact match with Num2.
                case TaskTypeId_Combo:
                    Add = Value >= GameTaskNum2[i] ? 1 : 0;
                    break;
                case TaskTypeId_BlockRemove:
                    Add = (Value == GameTaskNum2[i]) ? 1 : 0;
                    break;
                case TaskTypeId_GoodBlock:
                    // A Num2 of 0 makes a good-block task accept any value. Otherwise the value
                    // must equal Num2.
                    Add = (GameTaskNum2[i] == 0 || Value == GameTaskNum2[i]) ? 1 : 0;
                    break;
                // These two types finish on a single qualifying value, because Need is forced to 1
                // and Value only has to reach Num2.
                case TaskTypeId_QuickTime:
                case TaskTypeId_GetScore:
                    Need = 1;
                    Add = Value >= GameTaskNum2[i] ? 1 : 0;
                    break;
                default:
                    // Types listed in TaskAddOne advance by 1 per call. Other types advance by
                    // Value itself. Example: Num1 30, then Value 12 gives 12, and a later Value 25
                    // gives min(37, 30) = 30, which completes the task.
                    Add = Array.IndexOf(TaskAddOne, TaskType) >= 0 ? 1 : Value;
                    break;
            }
            if (Add <= 0)
            {
                continue;
            }
            // Progress is capped at Need. Reaching it moves the task to state 1, so it stops
            // counting.
            GameTaskCompleteNum[i] = Math.Min(GameTaskCompleteNum[i] + Add, Need);
            if (GameTaskCompleteNum[i] >= Need)
            {
                GameTaskState[i] = 1;
            }
            isSave = true;
        }
        // Nothing is written when no task changed.
        if (isSave)
        {
            SaveTask();
        }
    }
    /// <summary>
    /// 处于State状态的任务数量
    /// </summary>
    public static int GetTaskComplete(int State)
    {
        // Counts tasks whose state equals State. For example, passing 1 counts tasks finished in
        // TaskCount.
        int Num = 0;
        for (int i = 0; i < GameTaskState.Length; i++)
        {
            if (GameTaskState[i] == State)
            {
                Num++;
            }
        }
        return Num;
    }
    public static void SaveTask()
    {
        ObscuredPrefsX.SetIntArray(SaveTaskListName, GameTaskList);
        ObscuredPrefsX.SetIntArray(SaveTaskNum1Name, GameTaskNum1);
        ObscuredPrefsX.SetIntArray(SaveTaskNum2Name, GameTaskNum2);
        ObscuredPrefsX.SetIntArray(SaveTaskCompleteNumName, GameTaskCompleteNum);
        ObscuredPrefsX.SetIntArray(SaveTaskRewardTypeName, GameTaskRewardType);
        ObscuredPrefsX.SetIntArray(SaveTaskRewardNumName, GameTaskRewardNum);
        ObscuredPrefsX.SetIntArray(SaveTaskStateName, GameTaskState);
        ObscuredPrefsX.SetInt(SaveTaskRefreshTimesName, GameTaskRefreshTimes);
        ObscuredPrefsX.SetInt(SaveTaskDayName, GameTaskDay);
    }
    /// <summary>
    /// 读取任务，新的一天重新随机
    /// </summary>
    public static void ReadTask()
    {
        // A missing day stamp or a different day of the year regenerates the list and returns
        // without reading the old tasks.
        if (!ObscuredPrefsX.HasKey(SaveTaskDayName) || ObscuredPrefsX.GetInt(SaveTaskDayName) != DateTime.Today.DayOfYear)
        {
            RandomTaskList(true);
            //新的一天：月卡有剩余天数时可再领取一次每日奖励
            if (GameMonthCardDays > 0)
            {
                // On that new day, a month card with days left makes today's card reward available
                // again. This is saved through SaveGold.
                GameMonthCardToday = 1;
                SaveGold();
            }
            return;
        }
        // On the same day, the stored list, progress and refresh count are restored.
        GameTaskDay = ObscuredPrefsX.GetInt(SaveTaskDayName);
        GameTaskList = ReadIntArray(SaveTaskListName, GameTaskList);
        GameTaskNum1 = ReadIntArray(SaveTaskNum1Name, GameTaskNum1);
        GameTaskNum2 = ReadIntArray(SaveTaskNum2Name, GameTaskNum2);
        GameTaskCompleteNum = ReadIntArray(SaveTaskCompleteNumName, GameTaskCompleteNum);
        GameTaskRewardType = ReadIntArray(SaveTaskRewardTypeName, GameTaskRewardType);
        GameTaskRewardNum = ReadIntArray(SaveTaskRewardNumName, GameTaskRewardNum);
        GameTaskState = ReadIntArray(SaveTaskStateName, GameTaskState);
        GameTaskRefreshTimes = ObscuredPrefsX.GetInt(SaveTaskRefreshTimesName);
    }
    #endregion

    /// <summary>
    /// 一局结束：闯关过关记录过关次数和最大关卡，达到解锁关卡的道具置为-1（待显示解锁界面）；闪电战、经典记录最高分
    /// </summary>
    public static void GameEnd(int Score)
    {
        // Only adventure mode (GameMode 0) with a lock value of at least 3 for the 1-based
        // GameLevel counts as a win. The gold save runs for every such win.
        if (GameMode == 0 && GameLevelLock[GameLevel - 1] >= 3)
        {
            Count_LevelWins++;
            if (GameLevel > GameMaxLevel)
            {
                GameMaxLevel = GameLevel;
                for (int i = 0; i < GameGoodLock.Length; i++)
                {
                    // A new highest level marks every still-locked item (0) whose unlock level is
                    // reached as -1. Goods are saved only in this case.
                    if (GameGoodLock[i] == 0 && GameLevel >= GameReadyControler.GoodsUnLockLevel[i])
                    {
                        GameGoodLock[i] = -1;
                    }
                }
                SaveGoods();
            }
            SaveGold();
        }
        else if ((GameMode == 1 || GameMode == 2) && GameMatch == 0 && Score > ModeCount_Score[GameMode - 1])
        {
            // Modes 1 and 2 outside a match keep a strictly higher score per mode at index
            // GameMode-1. For example, 5200 replaces a stored 5000 for mode 1.
            ModeCount_Score[GameMode - 1] = Score;
            SaveGameCountDate();
        }
    }

    #region 道具栏
    //道具在道具栏中的位置，没有装备返回-1
    public static int CheckGoodsUse(int ItemIndex)
    {
        // Bar slots store item index + 1, so item 0 is stored as 1 and values of 0 or less mean
        // empty.
        for (int i = 0; i < GameGoodUse.Length; i++)
        {
            if (GameGoodUse[i] == ItemIndex + 1)
            {
                return i;
            }
        }
        return -1;
    }
    public static int CheckGoodsUseNum()
    {
        int Num = 0;
        for (int i = 0; i < GameGoodUse.Length; i++)
        {
            if (GameGoodUse[i] > 0)
            {
                Num++;
            }
        }
        return Num;
    }
    //装备到第一个空位，返回位置，已满返回-1
    public static int AddGoodsUse(int ItemIndex)
    {
        // Adding an item already on the bar returns its existing slot instead of placing it twice.
        int Index = CheckGoodsUse(ItemIndex);
        if (Index >= 0)
        {
            return Index;
        }
        // Otherwise the first empty slot from the left is taken. A full bar returns -1 and leaves
        // the bar unchanged.
        for (int i = 0; i < GameGoodUse.Length; i++)
        {
            if (GameGoodUse[i] <= 0)
            {
                GameGoodUse[i] = ItemIndex + 1;
                return i;
            }
        }
        return -1;
    }
    #endregion

    //名字中禁止的字符
    private const string FilterSpecialChars = ",&'\"\\/<>%;=|#[]{}\r\n\t ";
    public static bool CheckFilterSpecialConfig(string Text)
    {
        // Returns true when the text contains any listed character, including space, tab and line
        // breaks. Null or empty text returns false.
        return !string.IsNullOrEmpty(Text) && Text.IndexOfAny(FilterSpecialChars.ToCharArray()) >= 0;
    }

    /// <summary>
    /// 游戏设置
    /// </summary>
    public static void SaveGameSetting()
    {
        // Flags are stored as 1 or 0. ReadGameSetting treats only 1 as on.
        PlayerPrefsX.SetInt(SaveMusicOnName, isMusicOn ? 1 : 0);
        PlayerPrefsX.SetInt(SaveEffectOnName, isEffectOn ? 1 : 0);
        PlayerPrefsX.SetInt(SaveOperationName, Game_Operation);
        PlayerPrefsX.SetInt(SaveSelectLevelName, Game_SelectLevel);
        PlayerPrefsX.SetInt(SaveShowTaskName, Game_ShowTask);
    }
    public static void ReadGameSetting()
    {
        if (PlayerPrefsX.HasKey(SaveMusicOnName))
        {
            isMusicOn = PlayerPrefsX.GetInt(SaveMusicOnName) == 1;
        }
        if (PlayerPrefsX.HasKey(SaveEffectOnName))
        {
            isEffectOn = PlayerPrefsX.GetInt(SaveEffectOnName) == 1;
        }
        if (PlayerPrefsX.HasKey(SaveOperationName))
        {
            Game_Operation = PlayerPrefsX.GetInt(SaveOperationName);
        }
        if (PlayerPrefsX.HasKey(SaveSelectLevelName))
        {
            Game_SelectLevel = PlayerPrefsX.GetInt(SaveSelectLevelName);
        }
        if (PlayerPrefsX.HasKey(SaveShowTaskName))
        {
            Game_ShowTask = PlayerPrefsX.GetInt(SaveShowTaskName);
        }
    }

    #region 好友
    /// <summary>
    /// 保存好友列表 字符串和数字分开存
    /// </summary>
    public static void SaveGameFriends()
    {
        // Each friend is flattened into 3 strings and 8 ints in a fixed order that ReadGameFriends
        // relies on. For example, the second friend uses strings 3 to 5 and ints 8 to 15.
        List<string> Texts = new List<string>();
        List<int> Nums = new List<int>();
        for (int i = 0; i < Server_Player.MyFriendList.Count; i++)
        {
            MyFriends friend = Server_Player.MyFriendList[i];
            Texts.Add(friend.PlayerID);
            Texts.Add(friend.PlayerName);
            Texts.Add(friend.PlayerSignature);
            Nums.AddRange(new int[] { friend.PlayerHead, friend.PlayerMaxLevel, friend.PlayerHeroLevel, friend.PlayerMaxStar, friend.PlayerMaxHonors,
                friend.PlayerScoreFlash, friend.PlayerScoreClassics, friend.PlayerScoreQuick });
        }
        PlayerPrefsX.SetChineseStringArray(SaveFriendStringName, Texts.ToArray());
        PlayerPrefsX.SetIntArray(SaveFriendIntName, Nums.ToArray());
    }
    public static void ReadGameFriends()
    {
        // If either array was never saved, the list is seeded with the player alone instead.
        if (!PlayerPrefsX.HasKey(SaveFriendStringName) || !PlayerPrefsX.HasKey(SaveFriendIntName))
        {
            //还没有取得过好友列表：列表中先只有自己
            SetMySelfToFriendList();
            return;
        }
        string[] Texts = PlayerPrefsX.GetChineseStringArray(SaveFriendStringName);
        int[] Nums = PlayerPrefsX.GetIntArray(SaveFriendIntName);
        Server_Player.MyFriendList.Clear();
        // The loop stops when either array runs out, so a friend without complete string and int
        // data is dropped.
        for (int i = 0; i * 3 + 2 < Texts.Length && i * 8 + 7 < Nums.Length; i++)
        {
            MyFriends friend = new MyFriends();
            friend.PlayerID = Texts[i * 3];
            friend.PlayerName = Texts[i * 3 + 1];
            friend.PlayerSignature = Texts[i * 3 + 2];
            friend.PlayerHead = Nums[i * 8];
            friend.PlayerMaxLevel = Nums[i * 8 + 1];
            friend.PlayerHeroLevel = Nums[i * 8 + 2];
            friend.PlayerMaxStar = Nums[i * 8 + 3];
            friend.PlayerMaxHonors = Nums[i * 8 + 4];
            friend.PlayerScoreFlash = Nums[i * 8 + 5];
            friend.PlayerScoreClassics = Nums[i * 8 + 6];
            friend.PlayerScoreQuick = Nums[i * 8 + 7];
            Server_Player.MyFriendList.Add(friend);
        }
    }
    /// <summary>
    /// 闪电战要超越的好友
    /// </summary>
    public static void SaveGameFlashFriends(List<MyFriends> FriendList)
    {
        // Flash friends store one name and two ints (head, flash score) each. Other friend fields
        // are not kept.
        string[] Names = new string[FriendList.Count];
        int[] Nums = new int[FriendList.Count * 2];
        for (int i = 0; i < FriendList.Count; i++)
        {
            Names[i] = FriendList[i].PlayerName;
            Nums[i * 2] = FriendList[i].PlayerHead;
            Nums[i * 2 + 1] = FriendList[i].PlayerScoreFlash;
        }
        PlayerPrefsX.SetChineseStringArray(SaveFlashFriendsName, Names);
        PlayerPrefsX.SetIntArray(SaveFlashFriendsIntName, Nums);
    }
    public static void ReadGameFlashFriends(List<MyFriends> FriendList)
    {
        // The caller's list is emptied first, so it stays empty when nothing was saved.
        FriendList.Clear();
        if (!PlayerPrefsX.HasKey(SaveFlashFriendsName) || !PlayerPrefsX.HasKey(SaveFlashFriendsIntName))
        {
            return;
        }
        string[] Names = PlayerPrefsX.GetChineseStringArray(SaveFlashFriendsName);
        int[] Nums = PlayerPrefsX.GetIntArray(SaveFlashFriendsIntName);
        for (int i = 0; i < Names.Length && i * 2 + 1 < Nums.Length; i++)
        {
            MyFriends friend = new MyFriends();
            friend.PlayerName = Names[i];
            friend.PlayerHead = Nums[i * 2];
            friend.PlayerScoreFlash = Nums[i * 2 + 1];
            FriendList.Add(friend);
        }
    }
    public static void SaveLevelLockFriendId()
    {
        string[] db = new string[OpenLevelLockFriendId.Length];
        for (int i = 0; i < db.Length; i++)
        {
            // Null friend IDs are stored as empty strings.
            db[i] = OpenLevelLockFriendId[i] ?? string.Empty;
        }
        PlayerPrefsX.SetChineseStringArray(SaveLevelLockFriendIdName, db);
    }
    public static void ReadLevelLockFriendId()
    {
        if (PlayerPrefsX.HasKey(SaveLevelLockFriendIdName))
        {
            string[] db = PlayerPrefsX.GetChineseStringArray(SaveLevelLockFriendIdName);
            OpenLevelLockFriendId = CTools.ArrayCopy(OpenLevelLockFriendId, db);
        }
    }
    #endregion

    /// <summary>
    /// 保存游戏统计
    /// </summary>
    public static void SaveGameCountDate()
    {
        // The total score and total game time are written as text via ToString, not with SetInt.
        PlayerPrefsX.SetString(Count_ScoreName, Count_Score.ToString());
        PlayerPrefsX.SetInt(Count_LineName, Count_Line);
        PlayerPrefsX.SetInt(Count_ComboName, Count_Combo);
        PlayerPrefsX.SetInt(Count_SilverName, Count_Silver);
        PlayerPrefsX.SetInt(Count_GoldName, Count_Gold);
        PlayerPrefsX.SetInt(Count_DiamondName, Count_Diamond);
        PlayerPrefsX.SetString(Count_GameTimeName, Count_GameTime.ToString());
        PlayerPrefsX.SetInt(Count_ChallengeWinsName, Count_ChallengeWins);
        PlayerPrefsX.SetInt(Count_LevelWinsName, Count_LevelWins);
        PlayerPrefsX.SetInt(Count_MaxComboName, Count_MaxCombo);
        PlayerPrefsX.SetInt(Count_GoodsNumName, Count_GoodsNum);
        PlayerPrefsX.SetInt(Count_WeekTimesName, Count_WeekTimes);
        PlayerPrefsX.SetInt(Count_MonthTimesName, Count_MonthTimes);
        PlayerPrefsX.SetInt(Count_MonthFirstTimesName, Count_MonthFirstTimes);
        PlayerPrefsX.SetIntArray(ModeCount_ComboName, ModeCount_Combo);
        PlayerPrefsX.SetIntArray(ModeCount_LineName, ModeCount_Line);
        PlayerPrefsX.SetIntArray(ModeCount_SpeedName, ModeCount_Speed);
        PlayerPrefsX.SetIntArray(ModeCount_MaxScoreName, ModeCount_Score);
    }

    #region 在线奖励
    /// <summary>
    /// Each online save stamps today's day of the year. The read methods use that stamp to ignore
    /// data from an earlier day.
    /// </summary>
    public static void SaveOnlineValue(float Value)
    {
        ObscuredPrefsX.SetFloat(SaveOnlineTimeName, Value);
        ObscuredPrefsX.SetInt(SaveOnlineDayName, DateTime.Today.DayOfYear);
    }
    public static void SaveOnlineTimeGetStateHandle(ObscuredInt[] State)
    {
        ObscuredPrefsX.SetIntArray(SaveOnlineGetStateName, State);
        ObscuredPrefsX.SetInt(SaveOnlineDayName, DateTime.Today.DayOfYear);
    }
    public static void SaveOnlineGoodsNum(ObscuredInt[] GoodsNum)
    {
        ObscuredPrefsX.SetIntArray(SaveOnlineGoodsNumName, GoodsNum);
    }
    //在线奖励的存档是否是今天的
    private static bool IsOnlineToday()
    {
        return ObscuredPrefsX.HasKey(SaveOnlineDayName) && ObscuredPrefsX.GetInt(SaveOnlineDayName) == DateTime.Today.DayOfYear;
    }
    public static void ReadOnlineTimeHandle()
    {
        // Without a save from today, the online timer starts at 3600.
        Online_GameTime = 3600f;
        if (IsOnlineToday() && ObscuredPrefsX.HasKey(SaveOnlineTimeName))
        {
            Online_GameTime = ObscuredPrefsX.GetFloat(SaveOnlineTimeName);
        }
    }
    public static void ReadOnlineGiftHandle()
    {
        // A gift is available unless today's claim states exist and none is 0. An empty saved
        // array also means no gift.
        hasOnLineGift = true;
        if (IsOnlineToday() && ObscuredPrefsX.HasKey(SaveOnlineGetStateName))
        {
            hasOnLineGift = false;
            ObscuredInt[] db = ObscuredPrefsX.GetIntArray(SaveOnlineGetStateName);
            for (int i = 0; i < db.Length; i++)
            {
                if (db[i] == 0)
                {
                    hasOnLineGift = true;
                }
            }
        }
    }
    public static void ReadOnlineTimeGetStateHandle()
    {
        // States are reset to 0 first, so a save from another day leaves them all unclaimed.
        CTools.InitArray(ref randGoodGetState, 0);
        if (IsOnlineToday() && ObscuredPrefsX.HasKey(SaveOnlineGetStateName))
        {
            CTools.ArrayCopy(randGoodGetState, ObscuredPrefsX.GetIntArray(SaveOnlineGetStateName));
        }
    }
    public static void ReadOnlineTimeGoodsNumHandle(ObscuredInt[] GoodsNum)
    {
        // Unlike time and claim states, goods counts are restored without checking the day stamp.
        if (ObscuredPrefsX.HasKey(SaveOnlineGoodsNumName))
        {
            CTools.ArrayCopy(GoodsNum, ObscuredPrefsX.GetIntArray(SaveOnlineGoodsNumName));
        }
    }
    #endregion

    /// <summary>
    /// 读取自定义的按键位置 每项为 按钮名:位置
    /// </summary>
    public static void ReadKetLocationHandle()
    {
        // Entries look like "ButtonX:3". Any entry without exactly one colon or with a non-integer
        // position is skipped, and a repeated name keeps its last position.
        KeyLocationDic.Clear();
        if (PlayerPrefsX.HasKey(SaveKeyLocationName))
        {
            string[] db = PlayerPrefsX.GetChineseStringArray(SaveKeyLocationName);
            for (int i = 0; i < db.Length; i++)
            {
                string[] Item = db[i].Split(':');
                int Index;
                if (Item.Length == 2 && int.TryParse(Item[1], out Index))
                {
                    KeyLocationDic[Item[0]] = Index;
                }
            }
        }
    }

    /// <summary>
    /// 读取随机名字配置（Config/RandomName：姓；男名；女名，每行以逗号分隔）
    /// </summary>
    public static void ReadNameConfig()
    {
        // The config loads once: any names already in Name1 mean it was read before. A missing
        // asset leaves all three lists as they are.
        if (Name1.Count > 0)
        {
            return;
        }
        TextAsset config = Resources.Load("Config/RandomName", typeof(TextAsset)) as TextAsset;
        if (config == null)
        {
            return;
        }
        string[] lines = config.text.Replace("\r", "").Split('\n');
        List<string>[] lists = new List<string>[] { Name1, Name2, Name3 };
        for (int i = 0; i < lists.Length && i < lines.Length; i++)
        {
            lists[i].AddRange(lines[i].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
        }
    }
}
