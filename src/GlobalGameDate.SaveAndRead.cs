/*
 * Moves the game's static player state between memory, a byte array and local prefs storage.
 * UpLoadingGameDate writes a fixed sequence of fields into a MyFileStream and returns the bytes.
 * DownLoadingGameDate reads fields back in the same sequence, persists them with SaveDate and
 * loads the main menu scene. SaveDate and ReadDate call per-area Save and Read methods that use
 * ObscuredPrefsX, with plain PlayerPrefsX for the tutorial and Flash fields; the Read methods
 * shown change a field only when its key exists, so missing keys leave current values in place.
 * ReadEnergyTime also credits energy regenerated since the stored timestamp.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using System.Globalization;
using UnityEngine;

public partial class GlobalGameDate
{
    //重设加密
    public static void ResetObscuredCrypKey()
    {
        // Replaces the crypto keys of the obscured int, bool and string types with random ones.
        // Random.Range with int arguments excludes its upper bound, so the keys fall in 111111 to
        // 888887, 55 to 254 (which fits the byte cast) and a four-digit string from 1111 to 8887.
        CodeStage.AntiCheat.ObscuredTypes.ObscuredInt.SetNewCryptoKey(UnityEngine.Random.Range(111111, 888888));
        CodeStage.AntiCheat.ObscuredTypes.ObscuredBool.SetNewCryptoKey((byte)UnityEngine.Random.Range(55, 255));
        CodeStage.AntiCheat.ObscuredTypes.ObscuredString.SetNewCryptoKey(UnityEngine.Random.Range(1111, 8888).ToString());
    }
    /// <summary>
    /// 上传游戏存档
    /// </summary>
    /// <returns></returns>
    public static byte[] UpLoadingGameDate()
    {
        // The stream starts with PlayerID and a literal marker string, followed by the fields in
        // the order written below; that sequence is the byte layout of the uploaded save.
        MyFileStream FileStream = new MyFileStream();
        FileStream.WriteString(PlayerID);
        FileStream.WriteString("SavaFile");
        //以下必须按照顺序
        //教学
        FileStream.WriteInt(TeachingForMainMenu);
        // Only these two tutorial counters are uploaded; the main-menu and Flash step counters
        // that SaveTeach stores stay local.
        FileStream.WriteInt(TeachingSaveStep);
        //金币
        FileStream.WriteInt(Game_Gold);
        //钻石
        FileStream.WriteInt(Game_Crystal);
        //体力
        FileStream.WriteInt(GameEnergy);
        // 等级相关
        FileStream.WriteInt(GameCurExp);
        FileStream.WriteInt(GameHeroLevel);
        FileStream.WriteInt(GameMaxLevel);
        // 关卡相关
        FileStream.WriteInt(MaxGetGift);
        FileStream.WriteInt(MaxSendGift);
        //上一个时间点存档的体力时间
        FileStream.WriteIntArray(GameEnergyTime);
        // 体力回复倒计时
        FileStream.WriteFloat(GameEnergyCoolingTime);
        //记录是否为首次开启关卡
        FileStream.WriteIntArray(GameLevelLockIsOpen);
        // 游戏关卡所有普通模式关卡锁
        FileStream.WriteIntArray(GameLevelLock);
        // 游戏冒险模式关卡解锁
        FileStream.WriteIntArray(GameBigLevelLock);
        // 所有关卡星星
        FileStream.WriteIntArray(GameLevelStar);
        //星星
        FileStream.WriteInt(GameStars);
        //荣誉
        FileStream.WriteInt(GameHonors);
        // Flash 模式的积分
        FileStream.WriteInt(PlayerScore_Flash);
        // Classics 模式的积分
        FileStream.WriteInt(PlayerScore_Classics);
        // Quick 模式的积分
        FileStream.WriteInt(PlayerScore_Quick);
        // 道具锁
        FileStream.WriteIntArray(GameGoodLock);
        // 游戏道具栏解锁
        FileStream.WriteIntArray(GameGoodBarLock);
        // 游戏道具
        FileStream.WriteIntArray(GameGood);
        // 购买道具的价格模式是金币
        FileStream.WriteIntArray(GameMoneyGood);
        // 购买道具的价格模式是体力
        FileStream.WriteIntArray(GameEnergyGood);
        // 游戏装备
        FileStream.WriteIntArray(GamePets);
        //玩家ID
        FileStream.WriteString(PlayerID);
        //玩家名称
        FileStream.WriteString(PlayerName);
        //玩家密码
        FileStream.WriteString(PlayerPassWord);
        //玩家头像
        FileStream.WriteInt(PlayerHead);
        //玩家连续登陆次数
        FileStream.WriteInt(PlayerLoginDays);
        // 签名
        FileStream.WriteString(PlayerSignature);
        //玩家登陆天数
        FileStream.WriteInt(PlayerLoginDays);
        //玩家签到天数
        FileStream.WriteInt(PlayerSignInDays);
        //选中的关卡
        FileStream.WriteInt(Game_SelectLevel);
        //选中的道具结束
        FileStream.WriteInt(Game_Operation);
        // 显示关卡任务
        FileStream.WriteInt(Game_ShowTask);
        //开始写入流内容
        byte[] bytes = FileStream.GetBytes();
        // The bytes are taken out before Close is called, and that array is what the caller
        // receives.
        FileStream.Close();
        FileStream = null;
        return bytes;
    }
    /// <summary>
    /// 下载游戏存档
    /// </summary>
    /// <param name="mbyte"></param>
    public static void DownLoadingGameDate(byte[] mbyte)
    {
        // Each Read call takes the next value, so the reads below must match the types and order
        // of the writes in UpLoadingGameDate, or every later field gets the wrong data.
        MyFileStream FileStream = new MyFileStream(mbyte);
        //以下必须按照写入顺序
        TeachingForMainMenu = FileStream.ReadInt();
        TeachingSaveStep = FileStream.ReadInt();
        //金币
        Game_Gold = FileStream.ReadInt();
        //钻石
        Game_Crystal = FileStream.ReadInt();
        //体力
        GameEnergy = FileStream.ReadInt();
        //等级相关
        GameCurExp = FileStream.ReadInt();
        GameHeroLevel = FileStream.ReadInt();
        GameMaxLevel = FileStream.ReadInt();
        //关卡相关
        MaxGetGift = FileStream.ReadInt();
        MaxSendGift = FileStream.ReadInt();
        //上一个时间点存档的体力时间
        GameEnergyTime = FileStream.ReadIntArray(GameEnergyTime);
        //体力回复倒计时
        GameEnergyCoolingTime = FileStream.ReadFloat();
        // 记录是否为首次开启关卡
        GameLevelLockIsOpen = FileStream.ReadIntArray(GameLevelLockIsOpen);
        //游戏关卡所有普通模式关卡锁
        GameLevelLock = FileStream.ReadIntArray(GameLevelLock);
        // 游戏冒险模式关卡解锁
        GameBigLevelLock = FileStream.ReadIntArray(GameBigLevelLock);
        //所有关卡星星
        GameLevelStar = FileStream.ReadIntArray(GameLevelStar);
        //星星
        GameStars = FileStream.ReadInt();
        //荣誉
        GameHonors = FileStream.ReadInt();
        //积分
        PlayerScore_Flash = FileStream.ReadInt();
        PlayerScore_Classics = FileStream.ReadInt();
        PlayerScore_Quick = FileStream.ReadInt();
        // 道具锁
        GameGoodLock = FileStream.ReadIntArray(GameGoodLock);
        // 游戏道具栏解锁
        GameGoodBarLock = FileStream.ReadIntArray(GameGoodBarLock);
        // 游戏道具
        GameGood = FileStream.ReadIntArray(GameGood);
        // 购买道具的价格模式是金币
        GameMoneyGood = FileStream.ReadIntArray(GameMoneyGood);
        // 购买道具的价格模式是体力
        GameEnergyGood = FileStream.ReadIntArray(GameEnergyGood);
        // 游戏装备
        GamePets = FileStream.ReadIntArray(GamePets);
        //玩家ID
        PlayerID = FileStream.ReadString();
        //玩家名称
        PlayerName = FileStream.ReadString();
        //玩家密码
        PlayerPassWord = FileStream.ReadString();
        //玩家头像
        PlayerHead = FileStream.ReadInt();
        //玩家连续登陆次数
        PlayerLoginDays = FileStream.ReadInt();
        // 玩家个性签名
        PlayerSignature = FileStream.ReadString();
        //玩家登陆天数
        PlayerLoginDays = FileStream.ReadInt();
        //玩家签到天数
        PlayerSignInDays = FileStream.ReadInt();
        // The last three ints are the selected level, the operation value and the task-display
        // value, matching the end of the upload sequence.
        Game_SelectLevel = FileStream.ReadInt();
        Game_Operation = FileStream.ReadInt();
        Game_ShowTask = FileStream.ReadInt();
        // 关闭流
        FileStream.Close();
        FileStream = null;
        //存储到本地
        SaveDate();
        // By now SaveDate has written the downloaded values to local prefs, so the main menu scene
        // loaded here starts from the restored state.
        UnityEngine.Application.LoadLevel(Loading.LoadMainMeun);
    }
    /// <summary>
    /// 存储本地<br>
    /// 以本地存档为基础 用代码来写 方便修改
    /// </summary>
    public static void SaveDate()
    {
        //存储教学
        SaveTeach();
        //存储金币
        SaveGold();
        //存储钻石
        SaveDiamond();
        //存储体力
        SaveEnergyTime();
        //存储游戏关卡数据
        SaveLevel();
        //存储游戏道具数据
        SaveGoods();
        //存储玩家信息
        SavePlayer();
        //存储游戏签到
        SaveSignIn();
        //存储游戏任务
        SaveTask();
        //存储游戏设置
        SaveGameSetting();
        //存储游戏好友
        SaveGameFriends();
        //存储游戏上锁的好友ID
        SaveLevelLockFriendId();
        //存储游戏普通模式游戏次数
        SaveGameCountDate();
    }

    /// <summary>
    /// 读取本地记录
    /// </summary>
    public static void ReadDate()
    {
        // Game count data is read first, then each area; several calls after ReadLevelLockFriendId
        // load values that SaveDate does not write and that are stored by their own Save methods,
        // such as SaveSignDataHandle and SaveCurryWeekFlushHandle.
        ReadGameCountDate();
        ReadTeach();
        ReadGold();
        ReadDiamond();
        // ReadEnergyTime must run after ReadGold: it uses the GameEnergy that ReadGold loaded and
        // may call SaveGold, which writes every gold-area field and would otherwise store values
        // that were never read.
        ReadEnergyTime();
        ReadLevel();
        ReadGoods();
        ReadPlayer();
        ReadSignIn();
        ReadTask();
        ReadGameSetting();
        ReadGameFriends();
        ReadLevelLockFriendId();
        ReadKetLocationHandle();
        ReadSignDataHandle();
        ReadRewardDayOfYearHandle();
        ReadOnlineTimeHandle();
        ReadOnlineGiftHandle();
        ReadOnlineTimeGetStateHandle();
        ReadCurryWeekFlushHandle();
        ReadFlashRank();
        ReadActivity();
        ReadGamePraise();
        ReadGameLevelTask();
    }

    /// <summary>
    /// Stores the weekly flush flag; only when the value is 1 does it also record the current week
    /// number, so a later 0 keeps the last recorded week.
    /// </summary>
    public static void SaveCurryWeekFlushHandle(ObscuredInt value)
    {
        ObscuredPrefsX.SetInt(curryWeekIsFlushState, value);
        // 刷新恢复状态记录
        if (value == 1)
        {
            GregorianCalendar gc = new GregorianCalendar();
            // GetWeekOfYear with CalendarWeekRule.FirstDay and Monday as first day makes week 1
            // the days from the start of the year up to the first Monday; if the year begins on a
            // Thursday, the following Monday already starts week 2.
            int requestWeekOfYear = gc.GetWeekOfYear(DateTime.Now, CalendarWeekRule.FirstDay, DayOfWeek.Monday);

            ObscuredPrefsX.SetInt(lastFlushWeekNumState, requestWeekOfYear);
        }
    }

    /// <summary>
    /// 读取本周刷新状态
    /// </summary>
    public static void ReadCurryWeekFlushHandle()
    {
        // Each value is read only when its key exists, so without a stored key the in-memory value
        // is kept.
        if (ObscuredPrefsX.HasKey(curryWeekIsFlushState))
        {
            curryWeekIsFlush = ObscuredPrefsX.GetInt(curryWeekIsFlushState);
        }
        if (ObscuredPrefsX.HasKey(lastFlushWeekNumState))
        {
            lastFlushWeekNum = ObscuredPrefsX.GetInt(lastFlushWeekNumState);
        }
    }

    /// <summary>
    /// /保存教学<br/>
    /// 主菜单和开始游戏的教学不同
    /// </summary>
    public static void SaveTeach()
    {
        // Tutorial progress goes to plain PlayerPrefsX rather than ObscuredPrefsX, so ReadTeach
        // must read from that same store.
        PlayerPrefsX.SetInt(SaveTeachForMainMenu, TeachingForMainMenu);
        PlayerPrefsX.SetInt(SaveTeachForStep, TeachingSaveStep);
        PlayerPrefsX.SetInt(SaveTeachForStepMainMenu, TeachingSaveStepForMainMenu);
        PlayerPrefsX.SetInt(SaveTeachForStepFlash, TeachingSaveStepForFlash);
    }
    /// <summary>
    /// /读取教学
    /// </summary>
    public static void ReadTeach()
    {
        // Each counter is replaced only if its key exists, so a device with no stored tutorial
        // keys keeps the current in-memory values.
        if (PlayerPrefsX.HasKey(SaveTeachForMainMenu))
        {
            TeachingForMainMenu = PlayerPrefsX.GetInt(SaveTeachForMainMenu);
        }
        if (PlayerPrefsX.HasKey(SaveTeachForStep))
        {
            TeachingSaveStep = PlayerPrefsX.GetInt(SaveTeachForStep);
        }
        if (PlayerPrefsX.HasKey(SaveTeachForStepMainMenu))
        {
            TeachingSaveStepForMainMenu = PlayerPrefsX.GetInt(SaveTeachForStepMainMenu);
        }
        if (PlayerPrefsX.HasKey(SaveTeachForStepFlash))
        {
            TeachingSaveStepForFlash = PlayerPrefsX.GetInt(SaveTeachForStepFlash);
        }
    }
    /// <summary>
    /// 保存金币
    /// </summary>
    public static void SaveGold()
    {
        // Besides gold, this writes crystal, energy, experience, levels, gift limits, lottery
        // counts, purchase flags and arrays, month card data and logon times, all obscured; any
        // change to energy is persisted through this method.
        ObscuredPrefsX.SetInt(SaveGoldName, Game_Gold);
        ObscuredPrefsX.SetInt(SaveCrystalName, Game_Crystal);
        ObscuredPrefsX.SetInt(SaveEnergyName, GameEnergy);
        ObscuredPrefsX.SetInt(SaveCurExpName, GameCurExp);
        ObscuredPrefsX.SetInt(SaveHeroLevelName, GameHeroLevel);
        ObscuredPrefsX.SetInt(SaveMaxLevelName, GameMaxLevel);
        ObscuredPrefsX.SetInt(SaveMaxGetGiftName, MaxGetGift);
        ObscuredPrefsX.SetInt(SaveMaxSendGiftName, MaxSendGift);
        ObscuredPrefsX.SetInt(SaveGameLotterTimesName, GameLotterTimes);
        ObscuredPrefsX.SetInt(SaveGameUseLotterTimesName, GameUseLotterTimes);
        ObscuredPrefsX.SetInt(SaveGameCurLotterTimesName, GameCurLotterTimes);
        ObscuredPrefsX.SetInt(SaveBuyGoldTimes, BuyGoldTimes);
        ObscuredPrefsX.SetInt(SaveBuyGoldGift, BuyGoldGift);
        ObscuredPrefsX.SetBool(SaveFirstGift, BuyFirstGift);
        ObscuredPrefsX.SetIntArray(SaveGoldFirstGift, GameFristBuyGolds);
        ObscuredPrefsX.SetIntArray(SaveFirstBuyGift, GameFristBuyGifts);
        ObscuredPrefsX.SetInt(SaveGameMonthCardID, GameMonthCardID);
        ObscuredPrefsX.SetInt(SaveGameMonthCardToday, GameMonthCardToday);
        ObscuredPrefsX.SetInt(SaveGameMonthCardDays, GameMonthCardDays);
        ObscuredPrefsX.SetInt(SaveGameLogonTimes, GameLogonTimes);

        // Every SaveGold call also saves the game count data and calls UpdateMySelfToFriendList,
        // so SaveDate ends up saving the count data through SaveGold, SaveLevel and its own direct
        // call.
        SaveGameCountDate();
        UpdateMySelfToFriendList();
    }
    /// <summary>
    /// /保存领取
    /// </summary>
    public static void SaveSignDataHandle()
    {
        // The sign-in day count and its day-of-year value are always written together.
        ObscuredPrefsX.SetInt(SaveSignDayNum, SignDayNum);
        ObscuredPrefsX.SetInt(SaveSignDayOfYear, SignDayOfYear);
    }
    /// <summary>
    /// /保存签到领取
    /// </summary>
    public static void SaveRewardDayOfYearHandle()
    {
        // Only the reward day-of-year is stored here; ReadRewardDayOfYearHandle reads it back
        // under the same key.
        ObscuredPrefsX.SetInt(SavegetRewardDayOfYearNum, getRewardDayOfYear);
    }
    /// <summary>
    /// /读取领取
    /// </summary>
    public static void ReadRewardDayOfYearHandle()
    {
        if (ObscuredPrefsX.HasKey(SavegetRewardDayOfYearNum))
        {
            getRewardDayOfYear = ObscuredPrefsX.GetInt(SavegetRewardDayOfYearNum);
        }
    }
    /// <summary>
    /// 读取金币
    /// </summary>
    public static void ReadGold()
    {
        if (ObscuredPrefsX.HasKey(SaveGoldName))
        {
            Game_Gold = ObscuredPrefsX.GetInt(SaveGoldName);
        }
        if (ObscuredPrefsX.HasKey(SaveCrystalName))
        {
            Game_Crystal = ObscuredPrefsX.GetInt(SaveCrystalName);
        }
        else { }
        if (ObscuredPrefsX.HasKey(SaveEnergyName))
        {
            GameEnergy = ObscuredPrefsX.GetInt(SaveEnergyName);
        }
        if (ObscuredPrefsX.HasKey(SaveCurExpName))
        {
            GameCurExp = ObscuredPrefsX.GetInt(SaveCurExpName);
        }
        if (ObscuredPrefsX.HasKey(SaveHeroLevelName))
        {
            // The two per-game accumulators are zeroed only when a stored hero level is found; if
            // the key is absent they keep their values.
            GameHeroLevel = ObscuredPrefsX.GetInt(SaveHeroLevelName);
            GameHeroLevelAddScore = 0; //游戏中等级额外累加积分
            GameHeroLevelAddSilver = 0; // 游戏结束前 当前关卡额外累加金币 下一关开始前清零
        }
        if (ObscuredPrefsX.HasKey(SaveMaxLevelName))
        {
            GameMaxLevel = ObscuredPrefsX.GetInt(SaveMaxLevelName);
        }
        if (ObscuredPrefsX.HasKey(SaveMaxGetGiftName))
        {
            MaxGetGift = ObscuredPrefsX.GetInt(SaveMaxGetGiftName);
        }
        if (ObscuredPrefsX.HasKey(SaveMaxSendGiftName))
        {
            MaxSendGift = ObscuredPrefsX.GetInt(SaveMaxSendGiftName);
        }
        if (ObscuredPrefsX.HasKey(SaveGameLotterTimesName))
        {
            GameLotterTimes = ObscuredPrefsX.GetInt(SaveGameLotterTimesName);
        }
        if (ObscuredPrefsX.HasKey(SaveGameUseLotterTimesName))
        {
            GameUseLotterTimes = ObscuredPrefsX.GetInt(SaveGameUseLotterTimesName);
        }
        if (ObscuredPrefsX.HasKey(SaveGameCurLotterTimesName))
        {
            GameCurLotterTimes = ObscuredPrefsX.GetInt(SaveGameCurLotterTimesName);
        }
        if (ObscuredPrefsX.HasKey(SaveBuyGoldTimes))
        {
            BuyGoldTimes = ObscuredPrefsX.GetInt(SaveBuyGoldTimes);
        }
        if (ObscuredPrefsX.HasKey(SaveBuyGoldGift))
        {
            BuyGoldGift = ObscuredPrefsX.GetInt(SaveBuyGoldGift);
        }
        if (ObscuredPrefsX.HasKey(SaveFirstGift))
        {
            BuyFirstGift = ObscuredPrefsX.GetBool(SaveFirstGift);
        }
        if (ObscuredPrefsX.HasKey(SaveGoldFirstGift))
        {
            // Stored arrays are passed through CTools.ArrayCopy together with the current field,
            // not assigned directly as GameEnergyTime is in ReadEnergyTime.
            ObscuredInt[] SaveData = ObscuredPrefsX.GetIntArray(SaveGoldFirstGift);
            GameFristBuyGolds = CTools.ArrayCopy(GameFristBuyGolds, SaveData);
        }
        if (ObscuredPrefsX.HasKey(SaveFirstBuyGift))
        {
            ObscuredInt[] SaveData = ObscuredPrefsX.GetIntArray(SaveFirstBuyGift);
            GameFristBuyGifts = CTools.ArrayCopy(GameFristBuyGifts, SaveData);
        }
        if (ObscuredPrefsX.HasKey(SaveGameMonthCardID))
        {
            GameMonthCardID = ObscuredPrefsX.GetInt(SaveGameMonthCardID);
        }
        if (ObscuredPrefsX.HasKey(SaveGameMonthCardToday))
        {
            GameMonthCardToday = ObscuredPrefsX.GetInt(SaveGameMonthCardToday);
        }
        if (ObscuredPrefsX.HasKey(SaveGameMonthCardDays))
        {
            GameMonthCardDays = ObscuredPrefsX.GetInt(SaveGameMonthCardDays);
        }
        if (ObscuredPrefsX.HasKey(SaveGameLogonTimes))
        {
            GameLogonTimes = ObscuredPrefsX.GetInt(SaveGameLogonTimes);
        }
    }
    /// <summary>
    /// 保存钻石
    /// </summary>
    public static void SaveDiamond()
    {
        // Besides the diamond count, this stores the match times, match type, the match box array
        // and the big box value.
        ObscuredPrefsX.SetInt(SaveDiamondName, Game_Diamond);
        ObscuredPrefsX.SetInt(SaveDiamondTimes, Game_MatchTimes);
        ObscuredPrefsX.SetInt(SaveGame_MatchTypeName, Game_MatchType);
        ObscuredPrefsX.SetIntArray(SaveDiamondGetBox, Game_MatchGetBox);
        ObscuredPrefsX.SetInt(SaveDiamondGetBigBox, Game_MatchGetBigBox);
    }

    /// <summary>
    /// 读取钻石
    /// </summary>
    public static void ReadDiamond()
    {
        if (ObscuredPrefsX.HasKey(SaveDiamondName))
        {
            Game_Diamond = ObscuredPrefsX.GetInt(SaveDiamondName);
        }
        if (ObscuredPrefsX.HasKey(SaveDiamondTimes))
        {
            Game_MatchTimes = ObscuredPrefsX.GetInt(SaveDiamondTimes);
        }
        if (ObscuredPrefsX.HasKey(SaveGame_MatchTypeName))
        {
            Game_MatchType = ObscuredPrefsX.GetInt(SaveGame_MatchTypeName);
        }
        if (ObscuredPrefsX.HasKey(SaveDiamondGetBox))
        {
            ObscuredInt[] SaveData = ObscuredPrefsX.GetIntArray(SaveDiamondGetBox);
            // As in ReadGold, the stored array is combined with the current field through
            // CTools.ArrayCopy instead of being assigned.
            Game_MatchGetBox = CTools.ArrayCopy(Game_MatchGetBox, SaveData);
        }
        if (ObscuredPrefsX.HasKey(SaveDiamondGetBigBox))
        {
            Game_MatchGetBigBox = ObscuredPrefsX.GetInt(SaveDiamondGetBigBox);
        }
    }
    /// <summary>
    /// 保存时间
    /// </summary>
    public static void SaveEnergyTime()
    {
        // The timestamp is set to DateTime.Now just before it is stored, so the saved time marks
        // this save; ReadEnergyTime measures offline regeneration from it together with the saved
        // countdown.
        GameEnergyTime = CTools.GetTime(GameEnergyTime, DateTime.Now);
        ObscuredPrefsX.SetIntArray(SaveEnergyTimeName, GameEnergyTime);
        ObscuredPrefsX.SetFloat(SaveEnergyCoolingTimeName, GameEnergyCoolingTime);
    }
    /// <summary>
    /// Written on its own, not through SaveDate.
    /// </summary>
    public static void SaveUnlimitedEnergy()
    {
        ObscuredPrefsX.SetInt(SaveGameUnlimitedEnergy, GameUnlimitedEnergy);
    }
    /// <summary>
    /// 读取时间&&判断离线时间
    /// </summary>
    public static void ReadEnergyTime()
    {
        if (ObscuredPrefsX.HasKey(SaveEnergyTimeName))
        {
            // Each element is also copied into ReadGameEnergyTime, which must be at least as long
            // as the stored array.
            GameEnergyTime = ObscuredPrefsX.GetIntArray(SaveEnergyTimeName);
            for (int i = 0; i < GameEnergyTime.Length; i++)
            {
                ReadGameEnergyTime[i] = GameEnergyTime[i];

            }
        }
        else
        {
            // With no stored timestamp, the current time is used, so the difference calculated
            // below is about zero and little or no energy is credited.
            GameEnergyTime = CTools.GetTime(GameEnergyTime, DateTime.Now);
            for (int i = 0; i < GameEnergyTime.Length; i++)
            {
                ReadGameEnergyTime[i] = GameEnergyTime[i];
            }
        }
        if (ObscuredPrefsX.HasKey(SaveEnergyCoolingTimeName))
        {
            GameEnergyCoolingTime = ObscuredPrefsX.GetFloat(SaveEnergyCoolingTimeName);
        }
        // The branches below depend on the CTools.CompareTime result: 1 takes the first branch, -2
        // changes nothing, and any other value takes the normal offline-regeneration branch.
        CompareTimeRuselt = CTools.CompareTime(GameEnergyTime, DateTime.Now);
        // 存档时间>现在时间 
        if (CompareTimeRuselt == 1)
        {
            // This branch logs a message, then uses the same fill-or-add logic as the normal
            // branch, except that the difference is negated when counting recovered points.
            Debug.Log("存档出错");
            //求差值
            int addEnergytime = CTools.CalculateTime(GameEnergyTime, DateTime.Now);
            //算出可以回复的次数
            int AddenergyNum = -addEnergytime / GameEnergyConstCoolingTime;
            //剩余倒计时
            int LastTimeTime = addEnergytime % GameEnergyConstCoolingTime;
            //现在体力还差多少
            int minEnergy = 40 - (int)GameEnergy;
            // 离线体力增加
            if (AddenergyNum >= minEnergy)
            {
                //直接补满体力
                GameEnergy = 40;
                //重置倒计时
                GameEnergyCoolingTime = 240f;
            }
            else
            {
                //加上增加的体力
                GameEnergy = (ObscuredInt)((int)GameEnergy + AddenergyNum);
                GameEnergyCoolingTime = GameEnergyCoolingTime - LastTimeTime;
                if (GameEnergyCoolingTime <= 0)
                {
                    GameEnergy = GameEnergy + 1;
                    GameEnergyCoolingTime = 240f + GameEnergyCoolingTime;
                }
            }
        }
        else if (CompareTimeRuselt == -2)
        {

        }
        else
        {
            // 求出两个时间差
            int result = CTools.CalculateTime(GameEnergyTime, DateTime.Now);
            // 相差体力
            int HasAddEnergy = result / GameEnergyConstCoolingTime;
            // 剩余时间
            int QYSJ = result % GameEnergyConstCoolingTime;
            // 还差多少体力
            int CountEnergy = 40 - (int)GameEnergy;
            // If the whole periods cover the missing energy, it is set to the cap of 40 with a
            // full 240 countdown; for example, if GameEnergyConstCoolingTime were 240, a
            // difference of 1000 gives 4 points with remainder 40, and at energy 30 the 10 missing
            // points are not covered, so the else branch runs.
            if (HasAddEnergy >= CountEnergy)
            {
                GameEnergy = 40;
                GameEnergyCoolingTime = 240f;
                // Saving right away restamps the time to now, so the same offline period is not
                // credited again on the next read, and SaveGold persists the new GameEnergy.
                SaveEnergyTime();
                SaveGold();
            }
            else
            {
                // Here energy plus the gained points is at most 39, so the extra point below can
                // raise it to 40 at most.
                GameEnergy = (ObscuredInt)((int)GameEnergy + HasAddEnergy);
                // The remainder is taken off the countdown; for example, countdown 30 minus
                // remainder 40 gives -10, which grants one more point and wraps the countdown to
                // 230.
                GameEnergyCoolingTime = GameEnergyCoolingTime - QYSJ;
                if (GameEnergyCoolingTime <= 0)
                {
                    GameEnergy = GameEnergy + 1;
                    GameEnergyCoolingTime = 240f + GameEnergyCoolingTime;
                    SaveEnergyTime();
                    SaveGold();
                }
            }
        }
    }
    /// <summary>
    /// 保存游戏关卡数据
    /// </summary>
    public static void SaveLevel()
    {
        // Level locks, stars, honors, the three mode scores and the fail tallies are stored
        // obscured, while the Flash tutorial and Flash lock values below go to plain PlayerPrefsX.
        ObscuredPrefsX.SetIntArray(SaveGameLevelLockIsOpenName, GameLevelLockIsOpen);
        ObscuredPrefsX.SetIntArray(SaveGameLevelLockName, GameLevelLock);
        ObscuredPrefsX.SetIntArray(SaveGameBigLevelLockName, GameBigLevelLock);
        ObscuredPrefsX.SetIntArray(SaveGameLevelStarName, GameLevelStar);
        ObscuredPrefsX.SetInt(SaveGameStarsName, GameStars);
        ObscuredPrefsX.SetInt(SaveGameHonorsName, GameHonors);
        ObscuredPrefsX.SetInt(SaveGameScoreFlash, PlayerScore_Flash);
        ObscuredPrefsX.SetInt(SaveGameScoreClassics, PlayerScore_Classics);
        ObscuredPrefsX.SetInt(SaveGameScoreQuick, PlayerScore_Quick);
        ObscuredPrefsX.SetIntArray(SaveGameLevelFailTimes, GameLevelFailTimes);
        ObscuredPrefsX.SetIntArray(SaveGameLevelHeadFailTimes, GameLevelHeadFailTimes);
        ObscuredPrefsX.SetIntArray(SaveGameLevelFailThenWin, GameLevelFailThenWin);
        PlayerPrefsX.SetInt(SaveGameTeachFlash, GameTeachFlash);
        PlayerPrefsX.SetInt(SaveGameFlashLock, GameFlashLock);

        // As in SaveGold, this also saves the game count data and calls UpdateMySelfToFriendList.
        SaveGameCountDate();
        UpdateMySelfToFriendList();
    }
}
