/*
 * Defines the game's shared save state as static fields of the partial GlobalGameDate class, along
 * with the string keys that name each saved item. Every field is static, so all code that touches
 * GlobalGameDate shares one copy. This part only sets the starting values a fresh game begins
 * with; nothing here reads or writes storage. Most persistent numbers use CodeStage.AntiCheat's
 * Obscured types, which keep values masked in memory and convert implicitly to and from plain int,
 * float, bool, string and byte, which is why plain literals can initialize them. Arrays of the
 * same length share one index for one slot, and the level-lock table is built by InitLevelLock
 * when the type is initialized.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public partial class GlobalGameDate
{
    #region 存档的Key
    /// <summary>
    /// Each key's value is exactly its own constant name. Changing a value changes the key the item
    /// is stored under, so data already saved under the old string would no longer be found through
    /// it. They are const, so their values are compiled into every place that uses them.
    /// </summary>
    public const string Count_ChallengeWinsName = "Count_ChallengeWinsName";
    public const string Count_ComboName = "Count_ComboName";
    public const string Count_DiamondName = "Count_DiamondName";
    public const string Count_GameTimeName = "Count_GameTimeName";
    public const string Count_GoldName = "Count_GoldName";
    public const string Count_GoodsNumName = "Count_GoodsNumName";
    public const string Count_LevelWinsName = "Count_LevelWinsName";
    public const string Count_LineName = "Count_LineName";
    public const string Count_MaxComboName = "Count_MaxComboName";
    public const string Count_MonthFirstTimesName = "Count_MonthFirstTimesName";
    public const string Count_MonthTimesName = "Count_MonthTimesName";
    public const string Count_ScoreName = "Count_ScoreName";
    public const string Count_SilverName = "Count_SilverName";
    public const string Count_WeekTimesName = "Count_WeekTimesName";
    public const string ModeCount_ComboName = "ModeCount_ComboName";
    public const string ModeCount_LineName = "ModeCount_LineName";
    public const string ModeCount_MaxScoreName = "ModeCount_MaxScoreName";
    public const string ModeCount_SpeedName = "ModeCount_SpeedName";
    public const string SaveBuyGoldGift = "SaveBuyGoldGift";
    public const string SaveBuyGoldTimes = "SaveBuyGoldTimes";
    public const string SaveCrystalName = "SaveCrystalName";
    public const string SaveCurExpName = "SaveCurExpName";
    public const string SaveDiamondGetBigBox = "SaveDiamondGetBigBox";
    public const string SaveDiamondGetBox = "SaveDiamondGetBox";
    public const string SaveDiamondName = "SaveDiamondName";
    public const string SaveDiamondTimes = "SaveDiamondTimes";
    public const string SaveEnergyCoolingTimeName = "SaveEnergyCoolingTimeName";
    public const string SaveEnergyName = "SaveEnergyName";
    public const string SaveEnergyTimeName = "SaveEnergyTimeName";
    public const string SaveFirstBuyGift = "SaveFirstBuyGift";
    public const string SaveFirstGift = "SaveFirstGift";
    public const string SaveGameActivity_Get = "SaveGameActivity_Get";
    public const string SaveGameActivity_GetDays = "SaveGameActivity_GetDays";
    public const string SaveGameActivity_GetNum = "SaveGameActivity_GetNum";
    public const string SaveGameActivity_GetTimes = "SaveGameActivity_GetTimes";
    public const string SaveGameActivity_Over = "SaveGameActivity_Over";
    public const string SaveGameActivity_OverTimes = "SaveGameActivity_OverTimes";
    public const string SaveGameBigLevelLockName = "SaveGameBigLevelLockName";
    public const string SaveGameCurLotterTimesName = "SaveGameCurLotterTimesName";
    public const string SaveGameFlashLevel_GetReward = "SaveGameFlashLevel_GetReward";
    public const string SaveGameFlashLevel_GetRewardIndex = "SaveGameFlashLevel_GetRewardIndex";
    public const string SaveGameFlashLock = "SaveGameFlashLock";
    public const string SaveGameFlashRank_Get = "SaveGameFlashRank_Get";
    public const string SaveGameFlashRank_GetReward = "SaveGameFlashRank_GetReward";
    public const string SaveGameFlashRank_GetRewardIndex = "SaveGameFlashRank_GetRewardIndex";
    public const string SaveGameFlashRank_ID = "SaveGameFlashRank_ID";
    public const string SaveGameFlashRank_Icon = "SaveGameFlashRank_Icon";
    public const string SaveGameFlashRank_Name = "SaveGameFlashRank_Name";
    public const string SaveGameFlashRank_NeedRefrash = "SaveGameFlashRank_NeedRefrash";
    public const string SaveGameFlashRank_Score = "SaveGameFlashRank_Score";
    public const string SaveGameHonorsName = "SaveGameHonorsName";
    public const string SaveGameLevelFailThenWin = "SaveGameLevelFailThenWin";
    public const string SaveGameLevelFailTimes = "SaveGameLevelFailTimes";
    public const string SaveGameLevelHeadFailTimes = "SaveGameLevelHeadFailTimes";
    public const string SaveGameLevelLockIsOpenName = "SaveGameLevelLockIsOpenName";
    public const string SaveGameLevelLockName = "SaveGameLevelLockName";
    public const string SaveGameLevelStarName = "SaveGameLevelStarName";
    public const string SaveGameLevelTask_SaveOpenTime = "SaveGameLevelTask_SaveOpenTime";
    public const string SaveGameLevelTask_SaveOverTime = "SaveGameLevelTask_SaveOverTime";
    public const string SaveGameLevelTask_State = "SaveGameLevelTask_State";
    public const string SaveGameLogonTimes = "SaveGameLogonTimes";
    public const string SaveGameLotterTimesName = "SaveGameLotterTimesName";
    public const string SaveGameMonthCardDays = "SaveGameMonthCardDays";
    public const string SaveGameMonthCardID = "SaveGameMonthCardID";
    public const string SaveGameMonthCardToday = "SaveGameMonthCardToday";
    public const string SaveGamePraise_List = "SaveGamePraise_List";
    public const string SaveGamePraise_Today = "SaveGamePraise_Today";
    public const string SaveGameScoreClassics = "SaveGameScoreClassics";
    public const string SaveGameScoreFlash = "SaveGameScoreFlash";
    public const string SaveGameScoreQuick = "SaveGameScoreQuick";
    public const string SaveGameStarsName = "SaveGameStarsName";
    public const string SaveGameTeachFlash = "SaveGameTeachFlash";
    public const string SaveGameUnlimitedEnergy = "SaveGameUnlimitedEnergy";
    public const string SaveGameUseLotterTimesName = "SaveGameUseLotterTimesName";
    public const string SaveGame_MatchTypeName = "SaveGame_MatchTypeName";
    public const string SaveGoldFirstGift = "SaveGoldFirstGift";
    public const string SaveGoldName = "SaveGoldName";
    public const string SaveHeroLevelName = "SaveHeroLevelName";
    public const string SaveMaxGetGiftName = "SaveMaxGetGiftName";
    public const string SaveMaxLevelName = "SaveMaxLevelName";
    public const string SaveMaxSendGiftName = "SaveMaxSendGiftName";
    public const string SaveSignDayNum = "SaveSignDayNum";
    public const string SaveSignDayOfYear = "SaveSignDayOfYear";
    public const string SaveTeachForMainMenu = "SaveTeachForMainMenu";
    public const string SaveTeachForStep = "SaveTeachForStep";
    public const string SaveTeachForStepFlash = "SaveTeachForStepFlash";
    public const string SaveTeachForStepMainMenu = "SaveTeachForStepMainMenu";
    public const string SavegetRewardDayOfYearNum = "SavegetRewardDayOfYearNum";
    /// <summary>
    /// These two keys start with a lowercase letter, unlike the rest, but they still follow the
    /// rule that the value equals the constant name.
    /// </summary>
    public const string curryWeekIsFlushState = "curryWeekIsFlushState";
    public const string lastFlushWeekNumState = "lastFlushWeekNumState";
    public const string SaveGoodLockName = "SaveGoodLockName";
    public const string SaveGoodBarLockName = "SaveGoodBarLockName";
    public const string SaveGoodName = "SaveGoodName";
    public const string SaveMoneyGoodName = "SaveMoneyGoodName";
    public const string SaveEnergyGoodName = "SaveEnergyGoodName";
    public const string SaveTimeGoodName = "SaveTimeGoodName";
    public const string SaveGoodUseName = "SaveGoodUseName";
    public const string SaveEquipGoodSaveName = "SaveEquipGoodSaveName";
    public const string SaveEquipGoodLevelSaveName = "SaveEquipGoodLevelSaveName";
    public const string SavePetsName = "SavePetsName";
    public const string SavePetsLevelName = "SavePetsLevelName";
    public const string SavePetsSkillEquipName = "SavePetsSkillEquipName";
    public const string SaveUsePetName = "SaveUsePetName";
    public const string SaveGiftsOpenName = "SaveGiftsOpenName";
    public const string SaveDayBargainName = "SaveDayBargainName";
    public const string SaveBuyNumName = "SaveBuyNumName";
    public const string SaveGetRewardName = "SaveGetRewardName";
    public const string SaveGetRewardTimeName = "SaveGetRewardTimeName";
    public const string SaveGetLevelRewardName = "SaveGetLevelRewardName";
    public const string SaveUnlimitedEnergyTimeName = "SaveUnlimitedEnergyTimeName";
    public const string SaveUnlimitedEnergyNowName = "SaveUnlimitedEnergyNowName";
    public const string SaveRunFreeMoneyGoodName = "SaveRunFreeMoneyGoodName";
    public const string SavePlayerStringName = "SavePlayerStringName";
    public const string SavePlayerPassWordName = "SavePlayerPassWordName";
    public const string SavePlayerHeadName = "SavePlayerHeadName";
    public const string SavePlayerGenderName = "SavePlayerGenderName";
    public const string SaveRankTimeName = "SaveRankTimeName";
    public const string SaveNeedSignInName = "SaveNeedSignInName";
    public const string SaveSignInDaysName = "SaveSignInDaysName";
    public const string SaveLoginDaysName = "SaveLoginDaysName";
    public const string SaveReplenishSignInName = "SaveReplenishSignInName";
    public const string SaveTaskListName = "SaveTaskListName";
    public const string SaveTaskNum1Name = "SaveTaskNum1Name";
    public const string SaveTaskNum2Name = "SaveTaskNum2Name";
    public const string SaveTaskCompleteNumName = "SaveTaskCompleteNumName";
    public const string SaveTaskRewardTypeName = "SaveTaskRewardTypeName";
    public const string SaveTaskRewardNumName = "SaveTaskRewardNumName";
    public const string SaveTaskStateName = "SaveTaskStateName";
    public const string SaveTaskRefreshTimesName = "SaveTaskRefreshTimesName";
    public const string SaveTaskDayName = "SaveTaskDayName";
    public const string SaveMusicOnName = "SaveMusicOnName";
    public const string SaveEffectOnName = "SaveEffectOnName";
    public const string SaveOperationName = "SaveOperationName";
    public const string SaveSelectLevelName = "SaveSelectLevelName";
    public const string SaveShowTaskName = "SaveShowTaskName";
    public const string SaveFriendStringName = "SaveFriendStringName";
    public const string SaveFriendIntName = "SaveFriendIntName";
    public const string SaveFlashFriendsName = "SaveFlashFriendsName";
    public const string SaveFlashFriendsIntName = "SaveFlashFriendsIntName";
    public const string SaveLevelLockFriendIdName = "SaveLevelLockFriendIdName";
    public const string SaveOnlineTimeName = "SaveOnlineTimeName";
    public const string SaveOnlineDayName = "SaveOnlineDayName";
    public const string SaveOnlineGetStateName = "SaveOnlineGetStateName";
    public const string SaveOnlineGoodsNumName = "SaveOnlineGoodsNumName";
    /// <summary>
    /// This is the last save key; the tutorial and state fields below hold the values themselves.
    /// </summary>
    public const string SaveKeyLocationName = "SaveKeyLocationName";
    #endregion

    #region 教学
    /// <summary>
    /// These tutorial fields are plain int and bool rather than Obscured types, so their values sit
    /// unmasked in memory, unlike the player and currency fields below.
    /// </summary>
    public static int TeachingForMainMenu = 0;              //主菜单教学
    public static int TeachingSaveStep = 0;                 //闯关教学进行到的步骤
    public static int TeachingSaveStepForMainMenu = 0;      //主菜单教学进行到的步骤
    public static int TeachingSaveStepForFlash = 0;         //闪电战教学进行到的步骤
    public static int TeachingStep = 0;                     //当前教学的小步骤
    public static bool IsInTeaching = false;                //是否正在教学
    /// <summary>
    /// This is a second tutorial flag next to IsInTeaching; both start false, so a fresh game
    /// begins outside any tutorial.
    /// </summary>
    public static bool newIsInTeaching = false;
    public static int GameTeachFlash = 0;                   //火箭教学
    public static int GameFlashLock = 0;                    //闪电战开启提示
    public static int InvincibleLevel = 3;                  //此关卡以前不会失败
    #endregion

    #region 玩家信息
    /// <summary>
    /// The ObscuredString fields start as string.Empty rather than null, so code can use them as
    /// strings before any player data is assigned.
    /// </summary>
    public static ObscuredString PlayerID = string.Empty;
    public static ObscuredString PlayerName = string.Empty;
    public static ObscuredString PlayerPassWord = string.Empty;
    public static ObscuredString PlayerSignature = string.Empty;
    public static ObscuredInt PlayerHead = 1;
    public static ObscuredInt PlayerGender = -1;            //-1 未选择 0 男 1 女
    public static ObscuredInt PlayerLoginDays = 0;          //连续登陆天数
    public static ObscuredInt PlayerSignInDays = 0;         //签到天数
    public static ObscuredBool PlayerNeedSignIn = false;    //今天需要签到
    public static ObscuredInt PlayerReplenishSignIn = 0;    //补签次数
    public static ObscuredInt PlayerMailCount = 0;
    /// <summary>
    /// PlayerRank and the two rank timers are plain int, unlike the masked fields around them.
    /// </summary>
    public static int PlayerRank = 0;
    public static int GameFriendRankTime = 0;               //好友周榜剩余时间
    public static int GameNetWorkRankTime = 0;              //世界月榜剩余时间
    public static ObscuredInt PlayerScore_Flash = 0;
    public static ObscuredInt PlayerScore_Classics = 0;
    public static ObscuredInt PlayerScore_Quick = 0;
    /// <summary>
    /// There are three slots, and each holds null until a friend id is written, so readers must
    /// handle null entries.
    /// </summary>
    public static string[] OpenLevelLockFriendId = new string[3];  //帮助解锁关卡的好友
    #endregion

    #region 货币 体力 等级
    public static ObscuredInt Game_Gold = 0;                //银币
    public static ObscuredInt Game_Crystal = 0;             //金币
    public static ObscuredInt Game_Diamond = 0;             //宝石
    /// <summary>
    /// A new player starts with 40 energy.
    /// </summary>
    public static ObscuredInt GameEnergy = 40;       //体力
    /// <summary>
    /// The start value is copied from GameEnergyConstCoolingTime during static initialization, so
    /// the countdown begins at its full length.
    /// </summary>
    public static ObscuredFloat GameEnergyCoolingTime = GameEnergyConstCoolingTime;   //体力回复倒计时
    /// <summary>
    /// All six parts start at 0 until a save time is written into them.
    /// </summary>
    public static ObscuredInt[] GameEnergyTime = new ObscuredInt[6];      //存档时间 年月日时分秒
    /// <summary>
    /// These are plain int buffers with the same six-slot shape as GameEnergyTime, so they can hold
    /// a time read back from storage and a network time side by side for comparison.
    /// </summary>
    public static int[] ReadGameEnergyTime = new int[6];
    public static int[] ReadGameEnergyInterNetTime = new int[6];
    public static int CompareTimeRuselt = 0;                //存档时间与现在时间的比较
    public static ObscuredInt GameUnlimitedEnergy = 0;      //无限体力
    /// <summary>
    /// This has the same six-slot length as GameEnergyTime, and every part starts at 0.
    /// </summary>
    public static ObscuredInt[] GameUnlimitedEnergyTime = new ObscuredInt[6];
    public static ObscuredFloat GameUnlimitedEnergyNow = 0f;
    /// <summary>
    /// Experience starts at 0 while GameHeroLevel starts at 1, so level 1 is the floor for a new
    /// player.
    /// </summary>
    public static ObscuredInt GameCurExp = 0;
    public static ObscuredInt GameHeroLevel = 1;
    /// <summary>
    /// These two bonuses are whole-number percentages and start at 0, meaning no bonus. For
    /// example, a value of 10 would mean a 10% bonus.
    /// </summary>
    public static ObscuredInt GameHeroLevelAddScore = 0;    //等级积分加成(%)
    public static ObscuredInt GameHeroLevelAddSilver = 0;   //等级银币加成(%)
    public static ObscuredInt GameMaxLevel = 0;             //通过的最大关卡
    public static ObscuredInt MaxGetGift = 0;
    public static ObscuredInt MaxSendGift = 0;
    public static ObscuredInt GameLotterTimes = 0;          //抽奖券
    public static ObscuredInt GameUseLotterTimes = 0;
    public static ObscuredInt GameCurLotterTimes = 0;
    public static ObscuredInt BuyGoldTimes = 0;             //充值次数
    public static ObscuredInt BuyGoldGift = 0;
    public static ObscuredBool BuyFirstGift = false;        //首充礼包
    /// <summary>
    /// The first-purchase arrays have five and three slots, and every slot starts at 0.
    /// </summary>
    public static ObscuredInt[] GameFristBuyGolds = new ObscuredInt[5];   //首次购买金币
    public static ObscuredInt[] GameFristBuyGifts = new ObscuredInt[3];
    /// <summary>
    /// There are 19 gift slots, and each starts at 0.
    /// </summary>
    public static ObscuredInt[] GameGiftsOpen = new ObscuredInt[19];      //礼包状态 2 开启中
    public static ObscuredInt GameMonthCardID = 0;
    public static ObscuredInt GameMonthCardToday = 0;
    public static ObscuredInt GameMonthCardDays = 0;
    public static ObscuredInt GameLogonTimes = 0;
    /// <summary>
    /// This is an ObscuredByte rather than an int, and it starts at 0.
    /// </summary>
    public static ObscuredByte GameLogonTimesIsSave = 0;
    /// <summary>
    /// This count starts at 1, unlike most counters in this region, which start at 0.
    /// </summary>
    public static ObscuredInt Game_MatchTimes = 1;          //宝石赛次数
    public static ObscuredInt Game_MatchType = 0;
    public static ObscuredInt[] Game_MatchGetBox = new ObscuredInt[9];
    public static ObscuredInt Game_MatchGetBigBox = 0;
    #endregion

    #region 关卡
    public static int GameLevel = 1;                        //当前关卡
    public static int GameMode = 0;                         //0 闯关 1 闪电战 2 经典 3 超速
    public static int GameMatch = 0;
    public static bool GameNextLevel = false;
    public static bool isGamePause = false;
    public static int GameLogicUpdateTimes = 2;             //逻辑每几帧更新一次
    public static int GameDrawUpdateTimes = 2;              //显示每几帧更新一次
    /// <summary>
    /// InitLevelLock builds this table during type initialization, so it is ready before any code
    /// reads it. Only level 0 starts open.
    /// </summary>
    public static ObscuredInt[] GameLevelLock = InitLevelLock();   //0 未开 1 开启 3~8 星级 -1/-2 上锁
    /// <summary>
    /// There are five slots, and each starts at 0.
    /// </summary>
    public static ObscuredInt[] GameLevelLockIsOpen = new ObscuredInt[5];
    /// <summary>
    /// This table holds three entries, and only the first starts at 1.
    /// </summary>
    public static ObscuredInt[] GameBigLevelLock = new ObscuredInt[] { 1, 0, 0 };
    /// <summary>
    /// These per-level arrays have the same GameLevelCount length as GameLevelLock, so one level
    /// index addresses the same level in each of them. Every entry starts at 0.
    /// </summary>
    public static ObscuredInt[] GameLevelStar = new ObscuredInt[GameLevelCount];
    public static ObscuredInt[] GameLevelFailTimes = new ObscuredInt[GameLevelCount];
    public static ObscuredInt[] GameLevelHeadFailTimes = new ObscuredInt[GameLevelCount];
    public static ObscuredInt[] GameLevelFailThenWin = new ObscuredInt[GameLevelCount];
    public static ObscuredInt[] GamePraiseToday = new ObscuredInt[GameLevelCount];
    /// <summary>
    /// The list starts empty and grows as entries are added. Its length is not tied to
    /// GameLevelCount.
    /// </summary>
    public static List<int> GamePraiseList = new List<int>();
    public static ObscuredInt GameStars = 0;
    public static ObscuredInt GameHonors = 0;
    /// <summary>
    /// Game_Operation defaults to 0, which means touch control. Music and effects default to on.
    /// </summary>
    public static int Game_Operation = 0;                   //0 触屏 1 按键
    public static int Game_SelectLevel = 0;
    public static int Game_ShowTask = 0;
    public static bool isMusicOn = true;
    public static bool isEffectOn = true;
    /// <summary>
    /// The dictionary starts empty. Reading a missing key through its indexer throws
    /// KeyNotFoundException, so callers need TryGetValue or ContainsKey until keys are filled in.
    /// </summary>
    public static Dictionary<string, int> KeyLocationDic = new Dictionary<string, int>();
    #endregion

    #region 道具 宠物
    /// <summary>
    /// The two six-slot arrays share an index, so slot i in GameGood lines up with slot i in
    /// GameGoodLock.
    /// </summary>
    public static ObscuredInt[] GameGood = new ObscuredInt[6];
    public static ObscuredInt[] GameGoodLock = new ObscuredInt[6];
    public static ObscuredInt[] GameGoodBarLock = new ObscuredInt[3];
    /// <summary>
    /// Because of the id+1 rule, item id 0 is stored as 1 and item id 2 as 3, which keeps 0 free
    /// for a slot with nothing equipped. Readers subtract 1 to get the item id back.
    /// </summary>
    public static ObscuredInt[] GameGoodUse = new ObscuredInt[3];         //装备的道具 道具id+1
    /// <summary>
    /// These two save arrays have three slots, matching GameGoodUse. All slots start at 0.
    /// </summary>
    public static ObscuredInt[] GameEquipGoodSave = new ObscuredInt[3];
    public static ObscuredInt[] GameEquipGoodLevelSave = new ObscuredInt[3];
    public static ObscuredInt[] GameTimeGood = new ObscuredInt[3];
    public static ObscuredInt[] GameMoneyGood = new ObscuredInt[4];
    public static ObscuredInt[] GameEnergyGood = new ObscuredInt[3];
    public static ObscuredInt GameRunFreeMoneyGood = 0;
    /// <summary>
    /// These start values are fixed per array. DayBargain starts at {3,5,7} and Game_BuyNum starts
    /// at three 3s.
    /// </summary>
    public static ObscuredInt[] DayBargain = new ObscuredInt[] { 3, 5, 7 };
    public static ObscuredInt[] Game_BuyNum = new ObscuredInt[] { 3, 3, 3 };
    /// <summary>
    /// Slot 0 is the only pet that starts at 1. The other nine start at 0.
    /// </summary>
    public static ObscuredInt[] GamePets = new ObscuredInt[] { 1, 0, 0, 0, 0, 0, 0, 0, 0, 0 };    //新玩家有第一个宠物
    /// <summary>
    /// There are ten levels, one for each GamePets slot, and all start at 1. GamePetsSkillEquip
    /// also has ten entries, all false.
    /// </summary>
    public static ObscuredInt[] GamePetsLevel = new ObscuredInt[] { 1, 1, 1, 1, 1, 1, 1, 1, 1, 1 };
    public static ObscuredBool[] GamePetsSkillEquip = new ObscuredBool[10];
    /// <summary>
    /// GameUsePet starts at 1. The pet bonus fields below are plain floats that start at 0, so no
    /// bonus applies until they are set.
    /// </summary>
    public static ObscuredInt GameUsePet = 1;
    public static float GameUsePetAddExp = 0f;
    public static float GameUsePetAddMoney = 0f;
    public static float GameUsePetAddScore = 0f;
    public static ObscuredBool GameUsePetCanHelp = false;
    public static bool GameUsePetReleaseSkill = false;
    #endregion

    #region 奖励 签到 在线
    public static ObscuredInt GameGetReward = 0;
    /// <summary>
    /// This has the same six-slot shape as GameEnergyTime, and every part starts at 0.
    /// </summary>
    public static ObscuredInt[] GameGetRewardTime = new ObscuredInt[6];
    /// <summary>
    /// There are twelve positions in identity order, so position i starts holding i. Reordering
    /// them changes which value lands at each index.
    /// </summary>
    public static int[] GameGetRewardPos = new int[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11 };
    public static ObscuredInt GameGetLevelReward = 0;
    public static ObscuredInt SignDayNum = 0;
    public static ObscuredInt SignDayOfYear = 0;
    public static ObscuredInt getRewardDayOfYear = 0;
    /// <summary>
    /// The online countdown starts at 3600f.
    /// </summary>
    public static ObscuredFloat Online_GameTime = 3600f;    //在线奖励倒计时
    /// <summary>
    /// There are eight slots, and each starts at 0. hasOnLineGift starts true.
    /// </summary>
    public static ObscuredInt[] randGoodGetState = new ObscuredInt[8];
    public static bool hasOnLineGift = true;
    /// <summary>
    /// curryWeekIsFlush is masked, while lastFlushWeekNum is a plain int. Both start at 0.
    /// </summary>
    public static ObscuredInt curryWeekIsFlush = 0;
    public static int lastFlushWeekNum = 0;
    #endregion

    #region 活动 闪电战排名 关卡任务
    /// <summary>
    /// All six activity arrays have eight slots, so one index addresses the same activity in each.
    /// </summary>
    public static ObscuredInt[] GameActGetDays = new ObscuredInt[8];
    public static ObscuredInt[] GameActGetNum = new ObscuredInt[8];
    public static ObscuredInt[] GameActGet = new ObscuredInt[8];
    public static ObscuredInt[] GameActOver = new ObscuredInt[8];
    public static ObscuredInt[] GameActOverTimes = new ObscuredInt[8];
    public static ObscuredInt[] GameActGetTimes = new ObscuredInt[8];
    /// <summary>
    /// The flash-rank arrays all have six entries. The Name and ID string arrays hold null until
    /// they are filled, while the ObscuredInt arrays start at 0.
    /// </summary>
    public static ObscuredInt[] GameFlashRank_Score = new ObscuredInt[6];
    public static ObscuredInt[] GameFlashRank_Icon = new ObscuredInt[6];
    public static string[] GameFlashRank_Name = new string[6];
    public static string[] GameFlashRank_ID = new string[6];
    public static ObscuredInt[] GameFlashRank_Get = new ObscuredInt[6];
    public static ObscuredInt GameFlashRank_GetReward = 0;
    public static ObscuredInt GameFlashRank_GetRewardIndex = 0;
    public static ObscuredInt GameFlashRank_NeedRefrash = 0;
    /// <summary>
    /// There are ten reward slots, and each starts at 0. The matching index field starts at 0.
    /// </summary>
    public static ObscuredInt[] GameFlashLevel_GetReward = new ObscuredInt[10];
    public static ObscuredInt GameFlashLevel_GetRewardIndex = 0;
    /// <summary>
    /// All eight tasks start in state 0.
    /// </summary>
    public static ObscuredInt[] GameLevelTask_State = new ObscuredInt[8];  //0 未开 1 等待开启 2 进行中 3 超时 4 可领取 5 超时可领取
    public static ObscuredFloat GameLevelTask_OpenTime = 0f;
    /// <summary>
    /// There are eight entries, one for each GameLevelTask_State slot, and each starts at 0f.
    /// </summary>
    public static ObscuredFloat[] GameLevelTask_OverTime = new ObscuredFloat[8];
    /// <summary>
    /// This has the same six-slot shape as GameEnergyTime.
    /// </summary>
    public static ObscuredInt[] GameLevelTask_SaveOpenTime = new ObscuredInt[6];
    /// <summary>
    /// The grid is 8 by 6: one six-slot row for each of the eight GameLevelTask_State entries. It
    /// is a plain int grid, unlike the masked GameLevelTask_SaveOpenTime. For example, entry 2's
    /// fourth part is at [2, 3].
    /// </summary>
    public static int[,] GameLevelTask_SaveOverTime = new int[8, 6];
    /// <summary>
    /// CanShowGameLevelTask starts true.
    /// </summary>
    public static bool CanShowGameLevelTask = true;
    #endregion

    #region 每日任务
    /// <summary>
    /// The seven daily-task arrays below are sized by this value, so changing it resizes them
    /// together. Index i means the same task slot in each array.
    /// </summary>
    private const int GameTaskCount = 3;
    public static ObscuredInt[] GameTaskList = new ObscuredInt[GameTaskCount];         //任务类型
    public static ObscuredInt[] GameTaskNum1 = new ObscuredInt[GameTaskCount];
    public static ObscuredInt[] GameTaskNum2 = new ObscuredInt[GameTaskCount];
    public static ObscuredInt[] GameTaskCompleteNum = new ObscuredInt[GameTaskCount];
    public static ObscuredInt[] GameTaskRewardType = new ObscuredInt[GameTaskCount];
    public static ObscuredInt[] GameTaskRewardNum = new ObscuredInt[GameTaskCount];
    /// <summary>
    /// All three tasks start in state 0.
    /// </summary>
    public static ObscuredInt[] GameTaskState = new ObscuredInt[GameTaskCount];        //0 进行中 1 完成 2 已领取
    /// <summary>
    /// The refresh count starts at 0.
    /// </summary>
    public static ObscuredInt GameTaskRefreshTimes = 0;
    #endregion

    #region 统计
    /// <summary>
    /// Count_Score is a long, so it has a wider range than the int counters beside it.
    /// Count_GameTime is a double. These statistics are plain types, not masked.
    /// </summary>
    public static long Count_Score = 0;
    public static int Count_Line = 0;
    public static int Count_Combo = 0;
    public static int Count_Silver = 0;
    public static int Count_Gold = 0;
    public static int Count_Diamond = 0;
    public static double Count_GameTime = 0;
    public static int Count_ChallengeWins = 0;
    public static int Count_LevelWins = 0;
    public static int Count_MaxCombo = 0;
    public static int Count_GoodsNum = 0;
    public static int Count_WeekTimes = 0;
    public static int Count_MonthTimes = 0;
    public static int Count_MonthFirstTimes = 0;
    /// <summary>
    /// These per-mode counters each have three slots, and every slot starts at 0.
    /// </summary>
    public static int[] ModeCount_Combo = new int[3];
    public static int[] ModeCount_Line = new int[3];
    public static int[] ModeCount_Speed = new int[3];
    public static int[] ModeCount_Score = new int[3];
    #endregion

    /// <summary>
    /// Builds a GameLevelCount-long array, which is all 0 after construction, and sets slot 0 to 1.
    /// For example, with a length of 4 the result is {1,0,0,0}, so a new game has only the first
    /// level open. A GameLevelCount of 0 would make db[0] throw IndexOutOfRangeException.
    /// </summary>
    private static ObscuredInt[] InitLevelLock()
    {
        ObscuredInt[] db = new ObscuredInt[GameLevelCount];
        db[0] = 1;
        return db;
    }
}
