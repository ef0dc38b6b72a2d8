/*
 * Persists the player's counters, a flash-rank table, activity and praise arrays, and a chain of
 * timed level tasks through PlayerPrefsX and ObscuredPrefsX, using the key-name fields of the
 * class. Read methods overwrite a field only when its key exists, so defaults stay in place
 * otherwise. Each level task moves through numbered states: 1 counts down to open, 2 runs with
 * time left, 3 has run out, and 2 or 3 become 4 or 5 once GameMaxLevel reaches the task's target.
 * CheckGameLevelTaskState rebuilds these states from saved wall-clock stamps,
 * UpdateGameLevelTaskTime ticks them by frame time, and both save on any state change. The file
 * also has helpers for random names, the friend list, equipped goods and hero experience.
 */
using System;
using System.Text;
using CodeStage.AntiCheat.ObscuredTypes;

public partial class GlobalGameDate
{
    public static void ReadGameCountDate()
    {
        //读取游戏数据
        if (PlayerPrefsX.HasKey(Count_ScoreName))
        {
            // The score is stored as text and read back with Int64.Parse, so a stored string that
            // is not a whole number throws here and stops the rest of the load.
            Count_Score = Int64.Parse(PlayerPrefsX.GetString(Count_ScoreName));
        }
        if (PlayerPrefsX.HasKey(Count_LineName))
        {
            Count_Line = PlayerPrefsX.GetInt(Count_LineName); ;
        }
        if (PlayerPrefsX.HasKey(Count_ComboName))
        {
            Count_Combo = PlayerPrefsX.GetInt(Count_ComboName); ;
        }
        if (PlayerPrefsX.HasKey(Count_SilverName))
        {
            Count_Silver = PlayerPrefsX.GetInt(Count_SilverName); ;
        }
        if (PlayerPrefsX.HasKey(Count_GoldName))
        {
            Count_Gold = PlayerPrefsX.GetInt(Count_GoldName); ;
        }
        if (PlayerPrefsX.HasKey(Count_DiamondName))
        {
            Count_Diamond = PlayerPrefsX.GetInt(Count_DiamondName); ;
        }
        if (PlayerPrefsX.HasKey(Count_GameTimeName))
        {
            // Game time is stored as text too, so the saved string must be in a form double.Parse
            // accepts or the remaining keys are never read.
            Count_GameTime = double.Parse(PlayerPrefsX.GetString(Count_GameTimeName));
        }
        if (PlayerPrefsX.HasKey(Count_ChallengeWinsName))
        {
            Count_ChallengeWins = PlayerPrefsX.GetInt(Count_ChallengeWinsName); ;
        }
        if (PlayerPrefsX.HasKey(Count_LevelWinsName))
        {
            Count_LevelWins = PlayerPrefsX.GetInt(Count_LevelWinsName); ;
        }
        if (PlayerPrefsX.HasKey(Count_MaxComboName))
        {
            Count_MaxCombo = PlayerPrefsX.GetInt(Count_MaxComboName); ;
        }
        if (PlayerPrefsX.HasKey(Count_GoodsNumName))
        {
            Count_GoodsNum = PlayerPrefsX.GetInt(Count_GoodsNumName); ;
        }
        if (PlayerPrefsX.HasKey(Count_WeekTimesName))
        {
            Count_WeekTimes = PlayerPrefsX.GetInt(Count_WeekTimesName); ;
        }
        if (PlayerPrefsX.HasKey(Count_MonthTimesName))
        {
            Count_MonthTimes = PlayerPrefsX.GetInt(Count_MonthTimesName); ;
        }
        if (PlayerPrefsX.HasKey(Count_MonthFirstTimesName))
        {
            Count_MonthFirstTimes = PlayerPrefsX.GetInt(Count_MonthFirstTimesName); ;
        }
        if (PlayerPrefsX.HasKey(ModeCount_ComboName))
        {
            // These per-mode arrays replace the field outright instead of going through
            // CTools.ArrayCopy, so after a load their length is whatever was saved.
            ModeCount_Combo = PlayerPrefsX.GetIntArray(ModeCount_ComboName);
        }
        if (PlayerPrefsX.HasKey(ModeCount_LineName))
        {
            ModeCount_Line = PlayerPrefsX.GetIntArray(ModeCount_LineName);
        }
        if (PlayerPrefsX.HasKey(ModeCount_SpeedName))
        {
            ModeCount_Speed = PlayerPrefsX.GetIntArray(ModeCount_SpeedName);
        }
        if (PlayerPrefsX.HasKey(ModeCount_MaxScoreName))
        {
            ModeCount_Score = PlayerPrefsX.GetIntArray(ModeCount_MaxScoreName);
        }
    }
    /// <summary>
    /// The score key also serves as the test for a first run: when it is missing, RefrashFlashRank
    /// clears and saves every rank array. The HasKey checks below then find those keys and read
    /// back the cleared values.
    /// </summary>
    public static void ReadFlashRank()
    {
        if (ObscuredPrefsX.HasKey(SaveGameFlashRank_Score))
        {
            ObscuredInt[] db = ObscuredPrefsX.GetIntArray(SaveGameFlashRank_Score);
            GameFlashRank_Score = CTools.ArrayCopy(GameFlashRank_Score, db);
        }
        else
        {
            RefrashFlashRank();
        }
        if (ObscuredPrefsX.HasKey(SaveGameFlashRank_Icon))
        {
            ObscuredInt[] db = ObscuredPrefsX.GetIntArray(SaveGameFlashRank_Icon);
            GameFlashRank_Icon = CTools.ArrayCopy(GameFlashRank_Icon, db);
        }
        // Names and IDs go through the plain PlayerPrefsX string-array calls, while the numeric
        // rank data goes through ObscuredPrefsX.
        if (PlayerPrefsX.HasKey(SaveGameFlashRank_Name))
        {
            string[] db = PlayerPrefsX.GetChineseStringArray(SaveGameFlashRank_Name);
            GameFlashRank_Name = CTools.ArrayCopy(GameFlashRank_Name, db);
        }
        if (PlayerPrefsX.HasKey(SaveGameFlashRank_ID))
        {
            string[] db = PlayerPrefsX.GetChineseStringArray(SaveGameFlashRank_ID);
            GameFlashRank_ID = CTools.ArrayCopy(GameFlashRank_ID, db);
        }
        if (ObscuredPrefsX.HasKey(SaveGameFlashRank_Get))
        {
            ObscuredInt[] db = ObscuredPrefsX.GetIntArray(SaveGameFlashRank_Get);
            GameFlashRank_Get = CTools.ArrayCopy(GameFlashRank_Get, db);
        }
        if (ObscuredPrefsX.HasKey(SaveGameFlashRank_GetReward))
        {
            GameFlashRank_GetReward = ObscuredPrefsX.GetInt(SaveGameFlashRank_GetReward);
        }
        if (ObscuredPrefsX.HasKey(SaveGameFlashRank_GetRewardIndex))
        {
            GameFlashRank_GetRewardIndex = ObscuredPrefsX.GetInt(SaveGameFlashRank_GetRewardIndex);
        }
        
        if (ObscuredPrefsX.HasKey(SaveGameFlashLevel_GetReward))
        {
            ObscuredInt[] db = ObscuredPrefsX.GetIntArray(SaveGameFlashLevel_GetReward);
            GameFlashLevel_GetReward = CTools.ArrayCopy(GameFlashLevel_GetReward, db);
        }
        if (ObscuredPrefsX.HasKey(SaveGameFlashLevel_GetRewardIndex))
        {
            GameFlashLevel_GetRewardIndex = ObscuredPrefsX.GetInt(SaveGameFlashLevel_GetRewardIndex);
        }
    }
    /// <summary>
    /// Writes every flash-rank and flash-level field in one pass, so the stored keys always reflect
    /// the current in-memory values together.
    /// </summary>
    public static void SaveFlashRank()
    {
        ObscuredPrefsX.SetIntArray(SaveGameFlashRank_Score, GameFlashRank_Score);
        ObscuredPrefsX.SetIntArray(SaveGameFlashRank_Icon, GameFlashRank_Icon);
        PlayerPrefsX.SetChineseStringArray(SaveGameFlashRank_Name, GameFlashRank_Name);
        PlayerPrefsX.SetChineseStringArray(SaveGameFlashRank_ID, GameFlashRank_ID);
        ObscuredPrefsX.SetIntArray(SaveGameFlashRank_Get, GameFlashRank_Get);
        ObscuredPrefsX.SetInt(SaveGameFlashRank_GetReward, GameFlashRank_GetReward);
        ObscuredPrefsX.SetInt(SaveGameFlashRank_GetRewardIndex, GameFlashRank_GetRewardIndex);
        ObscuredPrefsX.SetInt(SaveGameFlashRank_NeedRefrash, GameFlashRank_NeedRefrash);

        ObscuredPrefsX.SetIntArray(SaveGameFlashLevel_GetReward, GameFlashLevel_GetReward);
        ObscuredPrefsX.SetInt(SaveGameFlashLevel_GetRewardIndex, GameFlashLevel_GetRewardIndex);
    }
    /// <summary>
    /// Flags the table for refresh and blanks each slot. The loop is bounded by the ID array and
    /// indexes Name, Icon, Score and Get with the same index, so those arrays must be at least as
    /// long as GameFlashRank_ID. The cleared table is then saved at once.
    /// </summary>
    public static void RefrashFlashRank()
    {
        GameFlashRank_NeedRefrash = 1;
        for (int i = 0; i < GameFlashRank_ID.Length; i++)
        {
            GameFlashRank_ID[i] = null;
            GameFlashRank_Name[i] = null;
            GameFlashRank_Icon[i] = 0;
            GameFlashRank_Score[i] = 0;
            GameFlashRank_Get[i] = 0;
        }
        SaveFlashRank();
    }
    /// <summary>
    /// Saves the six activity arrays, each under its own key. ReadActivity restores them one by
    /// one, so a missing key only leaves that one array at its default.
    /// </summary>
    public static void SaveActivity()
    {
        ObscuredPrefsX.SetIntArray(SaveGameActivity_GetDays, GameActGetDays);
        ObscuredPrefsX.SetIntArray(SaveGameActivity_GetNum, GameActGetNum);
        ObscuredPrefsX.SetIntArray(SaveGameActivity_Get, GameActGet);
        ObscuredPrefsX.SetIntArray(SaveGameActivity_Over, GameActOver);
        ObscuredPrefsX.SetIntArray(SaveGameActivity_OverTimes, GameActOverTimes);
        ObscuredPrefsX.SetIntArray(SaveGameActivity_GetTimes, GameActGetTimes);
    }
    public static void ReadActivity()
    {
        if (ObscuredPrefsX.HasKey(SaveGameActivity_GetDays))
        {
            ObscuredInt[] db = ObscuredPrefsX.GetIntArray(SaveGameActivity_GetDays);
            GameActGetDays = CTools.ArrayCopy(GameActGetDays, db);
        }
        if (ObscuredPrefsX.HasKey(SaveGameActivity_GetNum))
        {
            ObscuredInt[] db = ObscuredPrefsX.GetIntArray(SaveGameActivity_GetNum);
            GameActGetNum = CTools.ArrayCopy(GameActGetNum, db);
        }
        if (ObscuredPrefsX.HasKey(SaveGameActivity_Get))
        {
            ObscuredInt[] db = ObscuredPrefsX.GetIntArray(SaveGameActivity_Get);
            GameActGet = CTools.ArrayCopy(GameActGet, db);
        }
        if (ObscuredPrefsX.HasKey(SaveGameActivity_Over))
        {
            ObscuredInt[] db = ObscuredPrefsX.GetIntArray(SaveGameActivity_Over);
            GameActOver = CTools.ArrayCopy(GameActOver, db);
        }
        if (ObscuredPrefsX.HasKey(SaveGameActivity_OverTimes))
        {
            ObscuredInt[] db = ObscuredPrefsX.GetIntArray(SaveGameActivity_OverTimes);
            GameActOverTimes = CTools.ArrayCopy(GameActOverTimes, db);
        }
        if (ObscuredPrefsX.HasKey(SaveGameActivity_GetTimes))
        {
            ObscuredInt[] db = ObscuredPrefsX.GetIntArray(SaveGameActivity_GetTimes);
            GameActGetTimes = CTools.ArrayCopy(GameActGetTimes, db);
        }
    }
    public static void SaveGamePraise()
    {
        ObscuredPrefsX.SetIntArray(SaveGamePraise_Today, GamePraiseToday);
        // The praise list is converted to a plain int array and stored unobscured, unlike the
        // daily praise array above it.
        PlayerPrefsX.SetIntArray(SaveGamePraise_List, GamePraiseList.ToArray());
    }
    public static void ReadGamePraise()
    {
        if (ObscuredPrefsX.HasKey(SaveGamePraise_Today))
        {
            ObscuredInt[] db = ObscuredPrefsX.GetIntArray(SaveGamePraise_Today);
            GamePraiseToday = CTools.ArrayCopy(GamePraiseToday, db);
        }
        // Stored entries are appended to GamePraiseList without clearing it first, so a second
        // call in the same session adds every entry again.
        if (PlayerPrefsX.HasKey(SaveGamePraise_List))
        {
            int[] db = PlayerPrefsX.GetIntArray(SaveGamePraise_List); ;
            for (int i = 0; i < db.Length; i++)
            {
                GamePraiseList.Add(db[i]);
            }
        }
    }
    /// <summary>
    /// Saves task states, the shared open stamp, and each row of the 2D over-time table. Row i goes
    /// under the base key plus i, giving suffixes "0", "1" and so on. The six-slot buffer matches
    /// the stamp size used throughout this file, so the table's second dimension must hold at least
    /// six.
    /// </summary>
    public static void SaveGameLevelTask()
    {
        ObscuredPrefsX.SetIntArray(SaveGameLevelTask_State, GameLevelTask_State);
        ObscuredPrefsX.SetIntArray(SaveGameLevelTask_SaveOpenTime, GameLevelTask_SaveOpenTime);

        ObscuredInt[] db = new ObscuredInt[6];
        for (int i = 0; i < GameLevelTask_State.Length; i++)
        {
            for (int j = 0; j < db.Length; j++)
            {
                db[j] = GameLevelTask_SaveOverTime[i, j];
            }
            ObscuredPrefsX.SetIntArray(SaveGameLevelTask_SaveOverTime + i, db);
        }
    }
    public static void ReadGameLevelTask()
    {
        if (ObscuredPrefsX.HasKey(SaveGameLevelTask_SaveOpenTime))
        {
            ObscuredInt[] db = ObscuredPrefsX.GetIntArray(SaveGameLevelTask_SaveOpenTime);
            GameLevelTask_SaveOpenTime = CTools.ArrayCopy(GameLevelTask_SaveOpenTime, db);
        }
        // The row "0" key alone is taken to mean every row key exists. The row count comes from
        // GameLevelTask_State before the stored states are loaded below, so it is the default
        // array length.
        if (ObscuredPrefsX.HasKey(SaveGameLevelTask_SaveOverTime + "0"))
        {
            for (int i = 0; i < GameLevelTask_State.Length; i++)
            {
                ObscuredInt[] db = ObscuredPrefsX.GetIntArray(SaveGameLevelTask_SaveOverTime + i);
                for (int j = 0; j < db.Length; j++)
                {
                    GameLevelTask_SaveOverTime[i, j] = db[j];
                }
            }
        }
        // States are loaded last because CheckGameLevelTaskState reads both the open stamp and the
        // over-time rows loaded above.
        if (ObscuredPrefsX.HasKey(SaveGameLevelTask_State))
        {
            ObscuredInt[] db = ObscuredPrefsX.GetIntArray(SaveGameLevelTask_State);
            GameLevelTask_State = CTools.ArrayCopy(GameLevelTask_State, db);
            // Converts the real time passed since the last save into state changes and remaining
            // times, and saves if anything moved.
            CheckGameLevelTaskState();
        }
        else
        {
            // First run with no saved states: task 0 starts counting down from taskTime[0], the
            // open stamp is set to now, and everything is saved so the next load takes the branch
            // above.
            GameLevelTask_State[0] = 1;

            GameLevelTask_OpenTime = GameLevelTaskControler.taskTime[0];
            GameLevelTask_SaveOpenTime = CTools.GetTime(GameLevelTask_SaveOpenTime, DateTime.Now);
            SaveGameLevelTask();
        }
    }
    /// <summary>
    /// The first loop settles running tasks (state 2) and the second advances counting-down tasks
    /// (state 1). Because the first loop runs first, a task moved from 1 to 2 in this call keeps
    /// its full taskOverTime instead of being checked against its fresh stamp. One shared buffer
    /// holds each stamp in turn.
    /// </summary>
    public static void CheckGameLevelTaskState()
    {
        ObscuredInt[] db = new ObscuredInt[6];
        bool isSave = false;
        for (int i = 0; i < GameLevelTask_State.Length; i++)
        {
            if (GameLevelTask_State[i] == 2)
            {
                for (int j = 0; j < db.Length; j++)
                {
                    db[j] = GameLevelTask_SaveOverTime[i, j];
                }
                // A CompareTime result of 1 is logged as a save error. The task is then closed to
                // state 3 with no time left, instead of its elapsed time being worked out.
                int Compare = CTools.CompareTime(db, DateTime.Now);
                if (Compare == 1)
                {
                    UnityEngine.Debug.Log("存档出错");
                    GameLevelTask_OverTime[i] = 0;
                    GameLevelTask_State[i] = 3;
                    isSave = true;
                }
                else
                {
                    // Remaining time is the full run time minus elapsed time. For example, with
                    // taskOverTime 3600 and 1000 elapsed, OverTime becomes 2600. At 3600 or more
                    // elapsed, the task goes to state 3.
                    int Time = CTools.CalculateTime(db, DateTime.Now);
                    if (Time >= GameLevelTaskControler.taskOverTime)
                    {
                        GameLevelTask_OverTime[i] = 0;
                        GameLevelTask_State[i] = 3;
                        isSave = true;
                    }
                    else
                    {
                        GameLevelTask_OverTime[i] = GameLevelTaskControler.taskOverTime - Time;
                    }
                }
            }
        }
        for (int i = 0; i < GameLevelTask_State.Length; i++)
        {
            if (GameLevelTask_State[i] == 1)
            {
                // Every state-1 task is measured against the single GameLevelTask_SaveOpenTime
                // stamp and writes the single GameLevelTask_OpenTime field, so the countdown
                // belongs to whichever task currently holds state 1.
                int Compare = CTools.CompareTime(GameLevelTask_SaveOpenTime, DateTime.Now);
                if (Compare == 1)
                {
                    UnityEngine.Debug.Log("存档出错");
                    // On a CompareTime result of 1, the countdown restarts at the full taskTime
                    // for this task, stamped from now.
                    GameLevelTask_OpenTime = GameLevelTaskControler.taskTime[i];
                    GameLevelTask_SaveOpenTime = CTools.GetTime(GameLevelTask_SaveOpenTime, DateTime.Now);
                    isSave = true;
                }
                else
                {
                    // When elapsed time reaches taskTime[i], the task starts running with a fresh
                    // over-time stamp. Otherwise the rest of the countdown is stored: for example,
                    // taskTime 600 and 250 elapsed leaves OpenTime 350.
                    int Time = CTools.CalculateTime(GameLevelTask_SaveOpenTime, DateTime.Now);
                    if (Time >= GameLevelTaskControler.taskTime[i])
                    {
                        GameLevelTask_State[i] = 2;
                        db = CTools.GetTime(db, DateTime.Now);
                        for (int j = 0; j < db.Length; j++)
                        {
                            GameLevelTask_SaveOverTime[i, j] = db[j];
                        }
                        GameLevelTask_OverTime[i] = GameLevelTaskControler.taskOverTime;
                        // Opening the next task re-stamps the shared open time. Because the loop
                        // reaches i + 1 next, that task is checked in this same call against the
                        // fresh stamp. The last task has no successor, so the countdown is set to
                        // zero.
                        if (i < GameLevelTask_State.Length - 1)
                        {
                            //开启下一个
                            GameLevelTask_State[i + 1] = 1;
                            GameLevelTask_OpenTime = GameLevelTaskControler.taskTime[i + 1];
                            GameLevelTask_SaveOpenTime = CTools.GetTime(GameLevelTask_SaveOpenTime, DateTime.Now);
                        }
                        else
                        {
                            GameLevelTask_OpenTime = 0;
                        }
                        isSave = true;
                    }
                    else
                    {
                        GameLevelTask_OpenTime = GameLevelTaskControler.taskTime[i] - Time;
                    }
                    
                }
            }
        }
        if (isSave)
        {
            SaveGameLevelTask();
        }
    }
    /// <summary>
    /// Per-frame countdown that uses deltaTime in place of wall-clock stamps. Only state changes
    /// are saved; remaining times are not persisted because CheckGameLevelTaskState rebuilds them
    /// from the stamps on load.
    /// </summary>
    public static void UpdateGameLevelTaskTime(float deltaTime)
    {
        ObscuredInt[] db = new ObscuredInt[6];
        bool isSave = false;
        for (int i = 0; i < GameLevelTask_State.Length; i++)
        {
            // Only running tasks with time left tick. Reaching zero clamps the time to 0 and ends
            // the task in state 3.
            if (GameLevelTask_State[i] == 2 && GameLevelTask_OverTime[i] > 0)
            {
                GameLevelTask_OverTime[i] -= deltaTime;
                if (GameLevelTask_OverTime[i] <= 0)
                {
                    GameLevelTask_OverTime[i] = 0;
                    GameLevelTask_State[i] = 3;
                    isSave = true;
                }
            }
        }
        for (int i = 0; i < GameLevelTask_State.Length; i++)
        {
            // The shared open countdown ticks only while it is above zero. Once the last task
            // opens it is set to 0, so no state-1 countdown runs after that.
            if (GameLevelTask_State[i] == 1 && GameLevelTask_OpenTime > 0)
            {
                GameLevelTask_OpenTime -= deltaTime;
                if (GameLevelTask_OpenTime <= 0)
                {
                    GameLevelTask_OpenTime = 0;
                    GameLevelTask_State[i] = 2;
                    // Records now as this task's over-time start so a later
                    // CheckGameLevelTaskState can measure its run from real time.
                    db = CTools.GetTime(db, DateTime.Now);
                    for (int j = 0; j < db.Length; j++)
                    {
                        GameLevelTask_SaveOverTime[i, j] = db[j];
                    }
                    GameLevelTask_OverTime[i] = GameLevelTaskControler.taskOverTime;
                    if (i < GameLevelTask_State.Length - 1)
                    {
                        //开启下一个
                        GameLevelTask_State[i + 1] = 1;
                        GameLevelTask_OpenTime = GameLevelTaskControler.taskTime[i + 1];
                        GameLevelTask_SaveOpenTime = CTools.GetTime(GameLevelTask_SaveOpenTime, DateTime.Now);
                    }
                    else
                    {
                        GameLevelTask_OpenTime = 0;
                    }
                    isSave = true;
                }
            }
        }
        if (isSave)
        {
            SaveGameLevelTask();
        }
    }
    //检测任务是否有可领取的
    public static void CheckGameLevelTaskReward()
    {
        bool isSave = false;
        for (int i = 0; i < GameLevelTask_State.Length; i++)
        {
            if (GameLevelTask_State[i] == 2 && GameMaxLevel >= GameLevelTaskControler.taskMuBiao[i])
            {
                GameLevelTask_State[i] = 4;
                isSave = true;
            }
            if (GameLevelTask_State[i] == 3 && GameMaxLevel >= GameLevelTaskControler.taskMuBiao[i])
            {
                GameLevelTask_State[i] = 5;
                isSave = true;
            }

        }
        if (isSave)
        {
            SaveGameLevelTask();
        }
    }
    //是否有任务可领取
    public static bool CheckGameLevelTaskCanGet()
    {
        // Returns true as soon as any task is in state 4 or 5. These are the two states
        // CheckGameLevelTaskReward produces.
        for (int i = 0; i < GameLevelTask_State.Length; i++)
        {
            if (GameLevelTask_State[i] == 4 || GameLevelTask_State[i] == 5)
            {
                return true;
            }
        }
        return false;
    }


    //是否有任务开启
    public static bool CheckGameLevelTaskRunning()
    {
        // Any state from 1 to 5 counts, so a chain where every task is still 0 reports false.
        for (int i = 0; i < GameLevelTask_State.Length; i++)
        {
            if (GameLevelTask_State[i] >= 1 && GameLevelTask_State[i] <= 5)
            {
                return true;
            }
        }
        return false;
    }
    public static string getRandomName()
    {
        // Unity's integer Random.Range excludes its upper bound, so MengMa is 0 or 1 and each
        // index falls in [0, Count). Name1 and the suffix list picked must each hold at least one
        // entry.
        int MengMa = UnityEngine.Random.Range(0, 2);
        int index = UnityEngine.Random.Range(0, Name1.Count);
        string Name = string.Empty;
        // 男性
        if (MengMa == 0)
        {
            int index2 = UnityEngine.Random.Range(0, Name2.Count);
            // The name is a Name1 entry followed by a Name2 entry when MengMa is 0, or a Name3
            // entry otherwise.
            Name = Name1[index] + Name2[index2];
        }
        else
        {
            int index2 = UnityEngine.Random.Range(0, Name3.Count);
            Name = Name1[index] + Name3[index2];
        }
        return Name;
    }
    public static bool LevelLockFriendIdExist(string CheckPlayerID)
    {
        // Linear scan that skips null and empty slots, so cleared entries never match. A null
        // CheckPlayerID finds nothing and returns false.
        for (int n = 0; n < OpenLevelLockFriendId.Length; n++)
        {
            if (!String.IsNullOrEmpty(OpenLevelLockFriendId[n]) && OpenLevelLockFriendId[n].Equals(CheckPlayerID))
                return true;
        }
        return false;
    }
    //清空解锁玩家的id，用于清除旧的存档
    public static void ClearLevelLockFriendId()
    {
        // Sets every slot to an empty string, which LevelLockFriendIdExist ignores, and saves at
        // once so the cleared IDs replace the stored ones.
        for (int n = 0; n < OpenLevelLockFriendId.Length; n++)
        {
            OpenLevelLockFriendId[n] = "";
        }
        SaveLevelLockFriendId();
    }
    //把自己信息添加到好友列表
    public static void SetMySelfToFriendList()
    {
        // Always builds and adds a new entry from the current player fields without checking for
        // an existing one, so a second call adds the player twice. UpdateMySelfToFriendList is the
        // call that edits an existing entry.
        MyFriends friend = new MyFriends();
        friend.PlayerID = PlayerID;
        friend.PlayerName = PlayerName;
        friend.PlayerHead = PlayerHead;
        friend.PlayerMaxLevel = GameMaxLevel;
        friend.PlayerHeroLevel = GameHeroLevel;
        friend.PlayerMaxStar = GameStars;
        friend.PlayerMaxHonors = GameHonors;
        friend.PlayerScoreFlash = PlayerScore_Flash;
        friend.PlayerScoreClassics = PlayerScore_Classics;
        friend.PlayerScoreQuick = PlayerScore_Quick;
        friend.PlayerSignature = PlayerSignature;
        Server_Player.MyFriendList.Add(friend);
       
        // Both flags are raised so the friend and rank views pick up the changed list.
        GameFriendControler.IsRefreshFriend = true;
        GameRankControler.IsRefresh = true;
    }
    //更新自己的信息到好友列表
    public static void UpdateMySelfToFriendList()
    {
        // Refreshes the player's own entry in place. If no entry with PlayerID is found, nothing
        // is added and no refresh flag is raised.
        MyFriends friend = Server_Player.GetMyFriends(PlayerID);
        if (friend != null)
        {
            friend.PlayerID = PlayerID;
            friend.PlayerName = PlayerName;
            friend.PlayerHead = PlayerHead;
            friend.PlayerMaxLevel = GameMaxLevel;
            friend.PlayerHeroLevel = GameHeroLevel;
            friend.PlayerMaxStar = GameStars;
            friend.PlayerMaxHonors = GameHonors;
            friend.PlayerScoreFlash = PlayerScore_Flash;
            friend.PlayerScoreClassics = PlayerScore_Classics;
            friend.PlayerScoreQuick = PlayerScore_Quick;
            friend.PlayerSignature = PlayerSignature;
            
            GameFriendControler.IsRefreshFriend = true;
            GameRankControler.IsRefresh = true;
        }
    }
    /// <summary>
    ///  是否装备
    /// </summary>
    public static bool CheckIsEquip(int GoodID)
    {
        // Returns true if any equip slot holds GoodID. UseEquip treats 0 as an empty slot, so
        // passing 0 returns true whenever any slot is empty.
        for (int i = 0; i < GameGoodUse.Length; i++)
        {
            if (GameGoodUse[i] == GoodID)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    ///  是否有已装备的道具
    /// </summary>
    public static bool UseEquip()
    {
        for (int i = 0; i < GameGoodUse.Length; i++)
        {
            if (GameGoodUse[i] != 0)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Returns the slot index holding GoodID, or -1 if no slot holds it. The first match wins if
    /// the same good appears twice.
    /// </summary>
    public static int GetEquipGoodsId(int GoodID)
    {
        for (int i = 0; i < GameGoodUse.Length; i++)
        {
            if (GameGoodUse[i] == GoodID)
            {
                return i;
            }
        }
        return -1;
    }
    /// <summary>
    /// Experience needed to pass a level: 20 at level 1, and Level * Level + 260 from level 2 on.
    /// For example, level 2 needs 264 and level 3 needs 269.
    /// </summary>
    public static int GetMaxExp(int Level)
    {
        if (Level == 1)
        {
            return 20;
        }
        return Level * Level + 260;
    }
    /// <summary>
    /// Total experience earned: current experience plus the requirement of every lower level, by
    /// recursion. For example, level 3 gives 264 + 20 + GameCurExp. Level must be at least 1; a
    /// lower value never reaches a base case.
    /// </summary>
    public static int GetCountExp(int Level)
    {
        if (Level == 1)
        {
            return (int)GameCurExp;
        }
        else if (Level == 2)
        {
            return 20 + GetCountExp(Level - 1);
        }
        return (Level - 1) * (Level - 1) + 260 + GetCountExp(Level - 1);
    }
    /// <summary>
    /// Raises at most one level per call, carrying the excess forward. For example, at level 2 with
    /// 300 experience, 264 is taken, leaving 36 at level 3. Further levels need further calls.
    /// </summary>
    public static void SetLevel()
    {
        if (GameCurExp >= GetMaxExp(GameHeroLevel))
        {
            GameCurExp = GameCurExp - GetMaxExp(GameHeroLevel);
            GameHeroLevel++;
            GameHeroLevelAddScore = 0;
            GameHeroLevelAddSilver = 0;

            // Gold is saved right after the level-up, and goods are saved after the slot unlocks
            // below, so both stores reflect the new level.
            SaveGold();

            for (int i = 0; i < GameGoodBarLock.Length; i++)
            {
                // A locked bar slot unlocks once the hero level reaches its entry in
                // GoodsBarUnLockLevel, which must have at least as many entries as
                // GameGoodBarLock.
                if (GameGoodBarLock[i] == 0 && GameHeroLevel >= GameReadyControler.GoodsBarUnLockLevel[i])
                {
                    GameGoodBarLock[i] = 1;
                }
            }
            // The level is reported to analytics only when crystal or gold is at or below a limit
            // that scales with BuyGoldTimes + 1, and only for a player with an ID. For example, at
            // BuyGoldTimes 0 the limits are 1000 crystal or 250000 gold.
            if (Game_Crystal <= 1000 * (BuyGoldTimes + 1) || Game_Gold <= 250000 * (BuyGoldTimes + 1))
            {
                if (!string.IsNullOrEmpty(PlayerID))
                {
                    GameTalkingData.getInstance().SetLevel(GameHeroLevel);
                }
            }
            SaveGoods();
        }
    }
    public static int GetCurLevel()
    {
        // Scans from the end and returns the highest index below 90 whose lock value is 1 or more,
        // so entries at 90 and above are ignored. It returns 0 both when only slot 0 qualifies and
        // when none does.
        for (int i = GameLevelLock.Length - 1; i >= 0; i--)
        {
            if (GameLevelLock[i] >= 1 && i < 90)
            {
                return i;
            }
        }
        return 0;
    }
}
