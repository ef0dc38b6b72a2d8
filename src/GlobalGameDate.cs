/*
 * Holds game-wide shared data for the rest of the program: three static name lists and groups of
 * integer and string constants. The groups are tutorial level numbers, tutorial progress steps,
 * storage keys, energy timing, level counts, and ID tables for coin sources, pets, gift packs,
 * shop panels, equipment, achievement task types and item types. Each group has its own numbering,
 * mostly starting at 0, so the same integer means different things in different groups. All
 * members are static, so every caller reads and writes the same state without creating an
 * instance.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class GlobalGameDate {
    /// <summary>
    /// The three lists start empty and are static and mutable, so anything added to them is seen by
    /// all code in the program for the rest of the run; nothing here fills or clears them.
    /// </summary>
    public static List<string> Name1 = new List<string>();
    public static List<string> Name2 = new List<string>();
    public static List<string> Name3 = new List<string>();
    
    /// <summary>
    /// Tutorial trigger levels, which the comments read as level numbers: Hold = 4 goes with "jump
    /// to level four", Ice = 7 with level seven. The values mostly rise as the tutorial goes on.
    /// </summary>
    public const int TeachingLevel_Level1 = 1;           //第一关
    public const int TeachingLevel_MoveDown = 2;         //向下移动
    public const int TeachingLevel_Task = 3;             //获得星星显示任务
    /// <summary>
    /// -1 lies outside the positive level numbers, so it cannot match any real level; the comment
    /// calls it the level where no operation guide is found.
    /// </summary>
    public const int TeachingLevel_Operation = -1;        //找不到操作引导的关卡
    public const int TeachingLevel_Hold = 4;             //跳转到第四关进行Hold教学
    public const int TeachingLevel_TimeOver = 5;       //跳转到第五关进行时间超过10s的教学
    public const int TeachingLevel_Add25 = 6;          //跳转到第六关进行quicktime时间成功教学
    public const int TeachingLevel_Ice = 7;             //跳转到第七关寒冰掉落删除教学
    public const int TeachingLevel_Xuebeng = 8;              //雪崩掉落删除教学
    /// <summary>
    /// ClearHeight and Flash both equal 9, so any check against one also matches the other. A C#
    /// switch cannot list both as separate case labels, because duplicate case values do not
    /// compile.
    /// </summary>
    public const int TeachingLevel_ClearHeight = 9;
    public const int TeachingLevel_Flash = 9;      //火箭教学
    public const int TeachingLevel_TeachGood1 = 11;     //装备学习的地方
    public const int TeachingLevel_Xuyuan = 12;          //许愿方块教学
    public const int TeachingLevel_Fenli = 13;          //分离方块教学
    public const int TeachingLevel_TeachGood2 = 14;       //装备教学的地方
    public const int TeachingLevel_RemoveNLine = 15;            //消除n行方块教学
    public const int TeachingLevel_Level2 = 17;
    public const int TeachingLevel_TeachGood3 = 18;             //学习九个伙伴的技能教学
    public const int TeachingLevel_SpecialBlock = 23;            //特殊的方块
    public const int TeachingLevel_TeachGood4 = 24;              //学习九个伙伴失去技能
    public const int TeachingLevel_TeachGood5 = 28;                //第五次学习伙伴
    public const int TeachingLevel_BlockLeftRightMove = 31;    //左右移动方块上的教学
    public const int TeachingLevel_TeachGood6 = 33;            //第六次学习伙伴
    public const int TeachingLevel_QuickSpeed = 38;            //加快方块下落的教学
    //记录教学进行到了那一步
    public const int TeachingSaveStep_Level1 = 0;        //开始进行第一关
    /// <summary>
    /// Saved progress steps are numbered apart from the level numbers above, and declaration order
    /// is not numeric order. Sorted by value they run 0, 1, 5, 6, 7, 8, 10, then in steps of five
    /// from 15 to 160 (for example Flash 15, Friend 40, TimeOver 90, Add25 135).
    /// </summary>
    public const int TeachingSaveStep_MoveDown = 5;      //向下移动
    public const int TeachingSaveStep_Task = 6;          //获取得到星星的任务教学
    public const int TeachingSaveStep_Hold = 8;          //教学Hold方块
    public const int TeachingSaveStep_TimeOver = 90;    //完成对超过10秒钟的教学
    public const int TeachingSaveStep_Add25 = 135;       //quicktime时间成功教学
    public const int TeachingSaveStep_Ice = 7;           //掉落寒冰删除教学
    public const int TeachingSaveStep_HoldOver = 10;     //Hold方块教学结束，从下一关继续教学
    /// <summary>
    /// Same -1 marker as TeachingLevel_Operation; the comment calls it a normal level, and -1 sits
    /// below every real step value.
    /// </summary>
    public const int TeachingSaveStep_Operation = -1;    //正常关卡		
    public const int TeachingSaveStep_Xuebeng = 120;          //刺冰的教学
    public const int TeachingSaveStep_ClearHeight = 75;   //清除高度的教学
    public const int TeachingSaveStep_Flash = 15;       //火箭学习
    public const int TeachingSaveStep_Flash1 = 20;       //火箭学习1
    public const int TeachingSaveStep_Flash2 = 25;      //火箭学习2
    public const int TeachingSaveStep_Flash3 = 30;      //火箭学习3
    public const int TeachingSaveStep_Flash4 = 35;     //火箭学习
    public const int TeachingSaveStep_Friend = 40;      //伙伴
    public const int TeachingSaveStep_Friend1 = 45;       //伙伴学习
    public const int TeachingSaveStep_Friend2 = 50;       //伙伴学习
    public const int TeachingSaveStep_Friend3 = 55;       //伙伴学习
    public const int TeachingSaveStep_Friend4 = 60;      //伙伴学习
    public const int TeachingSaveStep_Friend5 = 65;         //伙伴学习
    public const int TeachingSaveStep_Friend6 = 70;          //伙伴
    public const int TeachingSaveStep_TeachEquipGood = 80;          //装备学习
    public const int TeachingSaveStep_TeachGood1 = 85;               //装备学习第一个
    public const int TeachingSaveStep_Xuyuan = 105;          //许愿方块的教学

    public const int TeachingSaveStep_Fenli = 95;          //分离方块的教学
    public const int TeachingSaveStep_TeachGood2 = 100;      //教学第二个装备数字分离
    public const int TeachingSaveStep_RemoveNLine = 115;     //消除N行教学
    /// <summary>
    /// Level2's step is 1, next to Level1's 0, even though its level number 17 sits far along the
    /// level list.
    /// </summary>
    public const int TeachingSaveStep_Level2 = 1;
    public const int TeachingSaveStep_TeachGood3 = 110;    //去学习九个伙伴的技能
    public const int TeachingSaveStep_SpecialBlock = 125;    //特殊方块的教学
    public const int TeachingSaveStep_TeachGood4 = 130;             //学习九个伙伴失去技能
    public const int TeachingSaveStep_TeachGood5 = 140;                //第五次学习伙伴
    public const int TeachingSaveStep_BlockLeftRightMove = 145;    //左右移动方块上的教学
    public const int TeachingSaveStep_TeachGood6 = 150;            //第六次学习伙伴
    public const int TeachingSaveStep_QuickSpeed = 155;            //加快方块下落的教学
    /// <summary>
    /// TeachOver = 160 is the largest step value in this group.
    /// </summary>
    public const int TeachingSaveStep_TeachOver = 160;           //教学完成
    /// <summary>
    /// TeachMainOver equals SpecialBlock's 125, so the two values cannot be told apart.
    /// </summary>
    public const int TeachingSaveStep_TeachMainOver = 125;   
    /// <summary>
    /// Both key strings are plain identifiers. Renaming either one changes where progress is stored
    /// under that key, so values saved under the old name would no longer be found.
    /// </summary>
    public const string TeachStepString = "TeachStep";           //存储记录教学步骤的Key
    public const string GameTeachStepString = "GameTeachStep";  //游戏中教学的key

    /// <summary>
    /// 240 seconds, which the comment names as the wait before energy is added, works out to 4
    /// minutes per energy.
    /// </summary>
    public const int    GameEnergyConstCoolingTime = 240; //生命不足时，需要多久使用生命增加（单位秒）
    /// <summary>
    /// 90 levels, and the comment ties this count to table 1; GameChallengeLevel = 4 is the level
    /// where challenge rewards open.
    /// </summary>
    public const int    GameLevelCount = 90;              //当前游戏的关卡数 引用表1
    public const int    GameChallengeLevel = 4;         //开启挑战奖励关卡

    #region 金币获得情况
    //游戏中获得金币的途径和获得的多少，
    public const int GameGoodID_Beiji = 0;           //倍积
    public const int GameGoodID_Dizhen = 1;          //地震
    public const int GameGoodID_Liuxing = 2;           //流星
    public const int GameGoodID_Jiguang = 3;           //激光
    public const int GameGoodID_Sanshu = 4;          //三树
    public const int GameGoodID_Beizeng = 5;         //倍增

    /// <summary>
    /// Time-item IDs use their own numbering from 0, so Liuxing is 0 here but 2 in GameGoodID, and
    /// Jiguang is 1 here but 3 there.
    /// </summary>
    public const int GameTimeGoodID_Liuxing = 0;           //时间减少的流星
    public const int GameTimeGoodID_Jiguang = 1;           //时间减少的激光
    public const int GameTimeGoodID_Add25 = 2;           //時間增加
    #endregion

    #region  宠物的技能id
    /// <summary>
    /// Ten pet skill IDs, running contiguously from 0 to 9.
    /// </summary>
    public const int GamePetsSkillID_Shaun = 0;     //小绵羊
    public const int GamePetsSkillID_Rabbit = 1;     //小兔子
    public const int GamePetsSkillID_Bitzer = 2;     //本兹
    public const int GamePetsSkillID_Bird = 3;     //小鸟
    public const int GamePetsSkillID_Dog = 4;     //小狗
    public const int GamePetsSkillID_Mushroom = 5;     //蘑菇
    public const int GamePetsSkillID_Chicken = 6;     //小鸡
    public const int GamePetsSkillID_Octopus = 7;     //小章鱼
    public const int GamePetsSkillID_Bomb = 8;     //小炸弹
    public const int GamePetsSkillID_Devil = 9;     //恶魔
    #endregion
    #region  道具礼包id
        
    /// <summary>
    /// Gift IDs 0–2 differ from the shop-panel IDs below, where Level is 1, Flash is 2 and HotSale
    /// is 3, so the two sets cannot be swapped for each other.
    /// </summary>
    public const int GameGiftID_Level = 0;     //挑战礼包
	public const int GameGiftID_Flash = 1;	   //火箭礼包
	public const int GameGiftID_HotSale = 2;	//热销礼包
    #endregion
    #region 充值商店打开礼包面板的ID

        //首充，每日礼包
	public const int  GameGiftsOpenID_First = 0;
	/// <summary>
	/// Panel IDs run contiguously from 0 to 18; the "Auto" variants (8–11) are the ones the
	/// comments mark as public-account offers.
	/// </summary>
	public const int GameGiftsOpenID_Level = 1 ;
	public const int GameGiftsOpenID_Flash = 2 ;
	public const int GameGiftsOpenID_HotSale = 3;
	//月卡1：
	public const int GameGiftsOpenID_MonthCard1 = 4;
	//月卡2：
	public const int GameGiftsOpenID_MonthCard2 = 5;
	//月卡3：
    public const int GameGiftsOpenID_MonthCard3 = 6;
	//月卡4：
    public const int GameGiftsOpenID_MonthCard4 = 7;
	//首充，每日礼包.公众号优惠
    public const int  GameGiftsOpenID_FirstAuto = 8;
	//hotsale 公众号优惠
	public const int GameGiftsOpenID_HotSaleAuto = 9;
	//火箭 公众号优惠
	public const int GameGiftsOpenID_FlashAuto = 10 ;
	//挑战 公众号优惠
	public const int GameGiftsOpenID_LevelAuto = 11 ;
	//复活礼包
	public const int GameGiftsOpenID_Revive = 12 ;
	//付费时间
	public const int GameGiftsOpenID_Add25 = 13 ;
	//金币礼包
    public const int GameGiftsOpenID_Gold6 = 14 ;
    /// <summary>
    /// The suffixes 6, 8, 10, 15 and 30 are only parts of the names; the gold panels themselves use
    /// IDs 14 to 18.
    /// </summary>
    public const int GameGiftsOpenID_Gold8 = 15 ;
    public const int GameGiftsOpenID_Gold10 = 16;
    public const int GameGiftsOpenID_Gold15 = 17 ;
    public const int GameGiftsOpenID_Gold30 = 18 ;
    #endregion
    #region 装备id
        /// <summary>
        /// Equipment IDs 0–5 share numbers with GoodTypeId 0–5, but at 2 and 5 the names differ
        /// (Yunshi vs Liuxing, Kuangbao vs Beizeng).
        /// </summary>
        public const int GoodID_Beiji = 0;	   //倍积装备id
    public const int GoodID_Dizhen = 1;	   //地震装备Id
    public const int GoodID_Yunshi = 2;	   //陨石装备id
    public const int GoodID_Jiguang = 3;    //激光装备id
    public const int GoodID_Sanshu = 4;	   //三树装备id
    public const int GoodID_Kuangbao = 5;   //狂暴装备id
    #endregion
	#region 玩家成就表中的任务类型
	/// <summary>
	/// Sixteen achievement task types, running contiguously from 0 to 15; the comments mark most of
	/// them as counting toward an n or X target.
	/// </summary>
	public const int TaskTypeId_3Star					=0;//	通关得3星
	public const int TaskTypeId_Combo					=1;//	双方消行
	public const int TaskTypeId_SpecialBlock			=2;//	使用装备方块消行一次
	public const int TaskTypeId_GoodBlock			=3;//	使用装备方块消行n次
	public const int TaskTypeId_BlockRemove			=4;//	四行同时消除n次
	public const int TaskTypeId_Hold   				=5;//	使用hold键 n次
	public const int TaskTypeId_OperationHand		=6;//	滑动方块 n 次
	public const int TaskTypeId_ChallengeRand		=7;//	（挑战赛排名）晋级
	public const int TaskTypeId_Challenge			=8;//	指定挑战赛排名
	public const int TaskTypeId_QuickTime			=9;//	通关时间加
	public const int TaskTypeId_GetScore	=10; //一次性获得X分
	public const int TaskTypeId_GetDiamond =11; //获取X个钻石
	public const int TaskTypeId_UseEnergy =12;//  使用Y个生命值
	public const int TaskTypeId_AddFriend =13;  //增加1个好友
	public const int TaskTypeId_HelpFriend=14;  //帮助好友X次
	public const int TaskTypeId_GetHonors =15;  //获得X个勋章
	#endregion
	#region 道具的Id
	/// <summary>
	/// Fifteen item type IDs, running contiguously from 0 to 14, ending with the two coin
	/// currencies.
	/// </summary>
	public const int GoodTypeId_Beiji = 0;	  //倍积道具
	public const int GoodTypeId_Dizhen= 1;    //地震道具
	public const int GoodTypeId_Liuxing = 2;   //流星道具
	public const int GoodTypeId_Jiguaung = 3;  //激光道具
	public const int GoodTypeId_Sanshu = 4;   //三树道具
	public const int GoodTypeId_Beizeng = 5;	  //倍增道具
	public const int GoodTypeId_Fenli = 6;    //分离道具
	public const int GoodTypeId_Xuyuan= 7;    //许愿道具
	public const int GoodTypeId_Xuebeng=8;    //雪崩道具
	public const int GoodTypeId_Add25 = 9;	  //时间加25道具
	/// <summary>
	/// The three energy items differ in the amount the comments give: 1, 5 and 40 lives.
	/// </summary>
	public const int GoodTypeId_Energy1= 10;    //生命增加1道具
	public const int GoodTypeId_Energy5 = 11;    //生命增加5道具
	public const int GoodTypeId_Energy40=12;    //生命增加40道具
	public const int GoodTypeId_Gold = 13;   //金币
	public const int GoodTypeId_Silver = 14;   //银币

    #endregion
}
