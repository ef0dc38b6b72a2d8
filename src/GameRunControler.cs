using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using LitJson;
#if NETFX_CORE
using Windows.Storage;
using Windows.Storage.Streams;
using Windows.System;
#endif

public partial class GameRunControler : MonoBehaviour {
	
	public RemoveOverDelegate RemoveOverEvent;
	public RemoveOverDelegate GoodsRemoveOverEvent;
	
	public GameLogicOverDelegate GameLogicOverEvent;
	
	private const int BlockType_Fenli_Index = 1;
	private const int BlockType_Liuxing_Index = 2;
	private const int BlockType_Xuyuan_Index = 3;
	private const int BlockType_Xuebeng_Index = 4;
	private const int BlockType_Beiji_Index = 5;
	private const int BlockType_Dizhen_Index = 6;
	private const int BlockType_Jiawu_Index = 7;
	private const int BlockType_Jiguang_Index = 8;
	private const int BlockType_Sanshu_Index = 9;
	private const int BlockType_Yunshi_Index = 10;
	public const int SCREEN_WIDTH = 800;							//屏幕宽度
	public const int SCREEN_HEIGHT = 1280;							//屏幕高度
	
	public const int MAX_LEVEL = 6; //游戏有60个等级，分为6个阶段，每10个等级为一个阶段，阶段越高，方块下降速度越快
	public const int MAX_INIT = 6;  //每10个等级，前5个等级与之前等级的初始化方块数相同，第6个等级初始化方块数涨1格
	
	private bool isStart = false;//游戏开始后的第一帧不会更新内容
	
	//每个对象用到的贴图
	public UISprite DownBg;
	public UISprite FastDownBg;
	public UISprite LeftBg;
	public UISprite RightBg;
	public UISprite RightRotateBg;

	public GameObject TouchControler;
	public GameObject petSkillTageObj;
	private bool petSkillOpen = false;
	
	public GameObject[] ActiveObj;					//在游戏开始时被设置为可用的对象
	public Transform PaintParent;					//画方块画出来的范围
	
	public Transform[] NextParent;					//用来显示预告及技能方块的范围
	
	public UIEventListener[] HoldParent;			//用来显示暂时未用的方块的范围
	public UIEventListener[] ShopButton;			//购买技能方块用的按钮

	public UIEventListener[] RotateButton;			//触屏模式时用来显示改变方块下落方式按钮的范围
	public UISprite[] RotateButtonBg;				//触屏模式时用来显示方块下落按扭效果的按钮
	
	public UIEventListener PauseButton;				//游戏暂停用的按钮
	public UIEventListener TouchRotateButton;			//触摸屏幕时旋转方块的按钮
	
	public UIEventListener Button_CrossScreen;			
	public UIEventListener Button_Key;			
	public UIEventListener Button_Touch;			
	
	public UISprite CrossScreenBG;			
	public UISprite KeyBG;			
	public UISprite TouchBG;		
	
	public UIAnimationLockButton ChangeModeAnim;
	
	public UIEventListener TaskShowButton;
	public UIAnimationButton HeadTitle;
	private float HeadTime = 0f;				//点击显示游戏任务时，0.5秒后HeadTitle效果才执行
	
	public GameObject RotateBg;						//按钮底部蒙板
	public GameObject[] ButtonBg;					//按钮底部蒙板
	
	public GameObject[] Mode_Level;
	public NumberShow Mode_Flash;	
	public UILabel Mode_FriendPK;
	public UILabel Mode_Speed;
	
	public Animator AnimatorObj;
	
	public UIAnimationButton[] GameAim;				//次数，时间，步数 及选择的宠物技能各技能用的对象
	public UIAnimationButton[] PetsAim;				//选择的宠物技能各技能用的对象
	public UIAnimationButton[] PetsSkillBg;				//选择的宠物技能各技能显示技能背景图用的对象
	public UIAnimationButton[] PetsSkillName;			//选择的宠物技能各技能显示宠物图标用的对象

	public NumberShow[] GoodMoneyNum;		//宠物技能或道具显示时用 钻石的数量
	public UIAnimationButton[] GoodButtonAnim;			//宠物技能或道具显示时用 购买按钮的坐标
	public UISprite[] TimeGoodsShowAdd;			//显示加时道具 
	public GameObject[] TimeGoodsShowPrice;			//显示加时道具价格用的对象
	
	public UIAnimationButton[] Stats;				//3星级任务按钮
	public UIAnimationButton[] ScoreAnim;				//游戏得分动画经调用对象
	public UIAnimationControler ScoreLength;		//游戏得分长度动画
	public Animator Animator_Score;		//游戏得分动画经调用对象
	
	public UILabel GameLevel;						//游戏速度等级
	public UISlider GameTimeSprite;			//游戏时间显示条
	public UILabel GetScore;						//游戏当局得到的总得分
	public NumberShow BaoshiCount;					//游戏中宝石个数 
	private ObscuredInt LevelBaoshiCount; // 游戏当局得到的总宝石数
	
	//--------------------------------------------------------------------------------------------------
	//核心方块（三色方块和神力方块）降落过程中移动和旋转的动画操作用的对象
	public GameObject FlyBlock;
	public GameObject FlyHold;
	
	public UIAnimationEnergy[] Energy;			//火星及各神力方块升级需要的条件的应用对象
	
	//----------------------------------------------------------------------------------
	//下面列出主要的每种方块  以前每种方块叫道具
	private GameObject m_FuhuoObj;				//复活道具
	private GameObject m_TimeOutObj;			//给时间的道具
	private bool m_TimeOutObjShow;				//显示加时道具
	public GameObject RomoveAnim;				//方块消行效果
	
	private NumberShow ComboJiangliNum;			//暴走模式下combo满了之后获得的奖励
	private UIAnimationButton ComboJiangliAnim;
	
	public UIAnimationButton[] CrazyModeAnimation;				//显示暴走模式动画及图片用的对象
	public UIAnimationButton ShowTouchPress;			//显示方块粉碎的效果
	public UIAnimationButton ShowRomoveAnim;			//显示方块粉碎效果需要的自定义动画对象
	private float ShowTouchPressTime = 0f;		//方块粉碎效果时间 
	public GameObject[] RomoveParticle;			//阿外公消行效果使用
	private GameObject[] RomoveParticleObj = new GameObject[4];
	private int RomoveParticleObjIndex;
	
	public NumberShow ShowBeiji;			//暴走奖励后部多得分数
	
	//快要升级时发出警示的动画效果使用的应用对象及时间间隔
	private UIAnimationButton GameTimeWarnObj;
	private bool TimeWarnSoundPlay = false;
	private float TimeWarnTime = 0f;
	private int TimeWarnIndex;
	
	public BlockTile[] Block;					//每种方块的实体，一个方块由4个小方块组成
	public static int BlockType_Beiji;
	public static int BlockType_Dizhen;
	public static int BlockType_Jiabei;
	public static int BlockType_Jiguang;
	public static int BlockType_Sanshu;
	public static int BlockType_Yunshi;
	public static int BlockType_Fenli;
	public static int BlockType_Liuxing;
	public static int BlockType_Xuyuan;
	public static int BlockType_Xuebeng;
	public static int BlockType_DizhenX;			//地震方块中会以一个小方块为地震点，用这两个参数记录地震坐标x，y
	public static int BlockType_DizhenY;            //地震点左右依次记录能影响到的点的坐标
	public static int BlockType_DizhenLeft1;
	public static int BlockType_DizhenRight1;
	public static int BlockType_DizhenLeft2;
	public static int BlockType_DizhenRight2;
	private bool Liuxing;
	private int[] Xuyuan;
	private float XuyuanTime;			//愿望方块与流星方块一个方块的消除动画占用的时间
	private int[] Jiguang;
	private int DaojuIndex;
	
	private string[] BlockType = new string[]{"I方块","O方块","L方块","J方块","T方块","S方块","Z方块"};
	
	public BlockTile BlockYuShe;					//预射方块
	public BlockTile BlockYuShe1;					//预射方块
	public BlockTile BlockXuebeng;				//处于屏幕上方的第一行
	
	private int mPlayType = 0;						//游戏进入方式，如果是重玩是不能进教学模式的
	private bool mIsCombo = false;					//游戏处于持续一次消除会调用combo效果状态
	
	private bool mIsFast = false;						//游戏的方块下落按钮设置期间不能再进行旋转

	private bool mIsShake;							//exit button not response
	private bool mIsComboLock;						//combo锁定，同时只能执行一个combo效果
	
	private bool mIsPaused = false;					//游戏是否在暂停状态
	private int mIsGamePaused = 0;					//游戏结束方式
	private bool mIsCheck;							//游戏
	private int mIsGameOver = 0;					//游戏结束计时器
	private float mIsGameOverTime = 0f;			//游戏结束计时器计时
	private int mPlaySoundID;						//最后消除行的声音是依次连续往上走的
	
	private bool isPressMode3 = false;				//压力模式轮到的时间为0时，是否有方块，有的话不产生技能方块
	public static bool OverIsOK = false;			//游戏结束方块变灰动画是否播放完毕了
	
	private int mIsDieOver = 0;					//游戏结束后发出碰撞声音
	private float mIsDieOverTime = 0;				//游戏结束后发出碰撞声音
	private int mIsDieOverIndex = 0;				//游戏结束后发出碰撞声音排序
	
	private float mFufeiTime = 0f;					//游戏状态失去焦点之后的计时器
	private float mFufeiMaxTime;
	
	private int mIsGameOverBlock = 0;					//游戏结束
	private int mIsGameOverBlockCount = 0;					//游戏结束
	private int mIsGameOverBlockIndex;					//游戏结束
	private int mIsGameOverCurBlockIndex = 0;					//游戏结束
	
	private int randnull;
	private Court mCourt;
	private TileShow mCurrentTile;
	private TileShow mHoldCurrentTile;
	private TileShow mNextTile1;
	private TileShow mNextTile2;
	private TileShow mNextTile3;
	private TileShow mNextSkill1;
	private TileShow mNextSkill2;
	private TileShow mNextSkill3;
	private TileShow mHoldTile1;
	private TileShow mHoldTile2;
	private TileShow mHoldTile3;
	private TileShow mHoldTile4;
	private TileShow mYuSheTile1;
	private TileShow mYuSheTile2;
	private TileShow mYuSheTile3;
	private TileShow mYuSheTile4;
	private TileShow mYuSheTile;
	private int mRotateIndex;
	private int mRotateCanRotateIndex;
	private bool mRotateCanRotate;
	private float GameTime;
	private float ShowTime;
	private float SkillTime;
	private int SkillIndex;
	private float ShowTimeIce;
	private float CrazyTime;
	private int GamePower;
	private int GamePowerIndex;
	private int GamePowerIndexStep;
	private int GameStarNum;
	private int GameStar1Num;
	private int GameStar2Num;
	private int GameHengNum;
	private int GameNClearX;
	private int GameNClearY;
	private int GameRemoveSoundIndex;
	public static int GameCurMode;
	public static bool GameLayoutPause;
	private bool CurMode;
	public static int FuwenCount;
	private bool m_Invincible;
	private bool m_TeachInvincible;
	private int m_TeachStep;
	private float m_InvincibleTime;
	private bool isCheckAllClear;
	public static int isCheckT_Spine;
	public static int T_SpineCount;
	private int GameCreatScoreIndex;
	private CourtTile[,] TempBlock;
	private CourtTile[,] TempSteelBlock;
	private int InitIndex;
	public static int[,] VideoBlock;
	private int[,] Path1;
	private int[,] Path2;
	private int[,] Path3;
	private int[,] Path4;
	private float FuwenListTime;
	
	private int PressLeft;
	private float PressDownTime;
	private int PressDown;
	private int MoveNum;
	private float FlyObjTime;
	private string codeNumber;
	private int result;
	private bool FenliShow;
	private float FenliShowTime;
	private int FenliUp;
	private int FenliDown;
	private int FenliUpMax;
	private float HappyTimeTime;
	private int HappyTimeOver;
	private int HappyTimeBlockCount;
	private int PaySkillIndex;
	private bool PaySkillOver;
	private int RemoveCount;
	private int UpdateTimes;
	private int LateUpdateTimes;
	private float UpdateInitBlockMoveTime;
	private float MouseTouchTimes;
	private float MouseTouchOnLongTimes;
	private bool isPressLong;
	private Vector3 PressLongPos;
	private int TempPressTileOffsetX;
	private TileShow TempPressTile;
	
	public ObscuredInt mSpeed = 1;
	public ObscuredInt mDeLine = 0;
	public ObscuredInt mRate = 1;
	private bool mIsVoice = true;
	private float mMoveDelay = 3f;
	private int[] mRotateCanRotateArray1 = new int[]{2,1,3,4};
	private int[] mRotateCanRotateArray2 = new int[]{3,1,2,4};
	private int[] mRotateCanRotateArray3 = new int[]{2,3,1,4};
	private int[] mRotateCanRotateArray = new int[]{3,1,2,4};
	private int[] mRotateOK = new int[4];
	private int GameBeizengBeiji = 2;
	private List<IntVector2> ListPath1 = new List<IntVector2>();
	private List<IntVector2> ListPath2 = new List<IntVector2>();
	private List<IntVector2> ListPath3 = new List<IntVector2>();
	private List<IntVector2> ListPath4 = new List<IntVector2>();
	private IntVector2[,] EndPath = new IntVector2[4,4];
	private CheckItem[,] RorateCheckItem = new CheckItem[4,4];
	private List<IntVector2> TempPath = new List<IntVector2>();
	private List<BlockTile> BuySkill = new List<BlockTile>();
	private List<GameObject> FuwenList = new List<GameObject>();
	private string[] RotateButtonBgSprite = new string[]{"GameRun_rotate","GameRun_rotate","GameRun_left","GameRun_right","GameRun_down","GameRun_fastdown"};
	private List<MoveObject> FlyObj = new List<MoveObject>();
	private int[] TimeGoodsPrice = new int[]{25,50};
	private List<BlockTile> HappyTimeList = new List<BlockTile>();
	private float UpdateInitBlockMoveSpeed = 600f;
	private IntVector2 tempVec = new IntVector2();
	private int TempYunshiNum = 10;
	private Vector2 StartPos = default(Vector2);
	private Vector2 Pos = default(Vector2);
	private int TouchState = 3;
	private Vector3 touchPos = default(Vector3);
	private int[] BlockMoveOffset = new int[]{1,3,1,2,2,2,2,2,3,3,2,3,3,3,4,2,3,3,3,3,2,4,2,3,3,3,3,2,3,3,3,3,3,3,3,3,3,3,3,3,3,3,3,3,3,3,3,3,3,3,3,3,3,3,3,3};
	
	public static Court tempCount = new Court();
	public static int[,] tempInt = new int[Court.COURT_WIDTH + 8, Court.COURT_HEIGHT + 8];
	public static List<TileShow> mNextSkill = new List<TileShow>();
	public static List<CheckItem> mCheckItem = new List<CheckItem>();
	public static List<CheckItem> tempCheckItem = new List<CheckItem>();
	public static int VideoType = 0;
	public static int VideoStep = 0;
	public static List<VideoControler> VideoList = new List<VideoControler>();
	public static int VideoCrazyStep = 0;
	public static List<VideoCrazyControler> VideoCrazyList = new List<VideoCrazyControler>();
	public static int VideoGoodJiguangStep = 0;
	public static List<VideoCrazyControler> VideoGoodJiguangList = new List<VideoCrazyControler>();
	public static int VideoGoodYunshiStep = 0;
	public static List<VideoCrazyControler> VideoGoodYunshiList = new List<VideoCrazyControler>();
	public static int VideoXuyuanStep = 0;
	public static List<VideoCrazyControler> VideoXuyuanList = new List<VideoCrazyControler>();
	public static int VideoSkillStep = 0;
	public static List<VideoSkillControler> VideoSkillList = new List<VideoSkillControler>();
	public static IntVector2[] BlockRomovePos = new IntVector2[Court.COURT_HEIGHT];
	public static bool[] GoodShow = new bool[6];
	public static int[] SaveGoodShow = new int[6];
	public static int GoodLength = 0;
	public static bool[] GoodTimeCanShow = new bool[3];
	
	private const int LoadObjName_BeijiBomb = 0;
	private const int LoadObjName_NormalScoreNum = 1;
	public const int LoadObjName_FuwenScore = 2;
	private const int LoadObjName_ComboScoreNum = 8;
	private const int LoadObjName_Beiji = 9;
	private const int LoadObjName_BaoshiScoreNum = 10;
	private const int LoadObjName_Beizeng = 11;
	private const int LoadObjName_Fuhuo = 12;
	private const int LoadObjName_TimeOut = 13;
	private const int LoadObjName_Start123 = 14;
	private const int LoadObjName_ShowTime = 15;
	private const int LoadObjName_StartTime = 16;
	private const int LoadObjName_StartStep = 17;
	private const int LoadObjName_OverTime = 18;
	private const int LoadObjName_OverStep = 19;
	private const int LoadObjName_GameOverDieObj = 20;
	private const int LoadObjName_Block_RomoveAnim = 21;
	private const int LoadObjName_NClear_RomoveAnim = 22;
	private const int LoadObjName_JiguangAnim = 23;
	private const int LoadObjName_XuyuanAnim = 24;
	private const int LoadObjName_XuyuanBaoAnim = 25;
	private const int LoadObjName_PaySkill = 26;
	private const int LoadObjName_PaySkill_Fenli = 27;
	private const int LoadObjName_Particle_Sanshu1 = 28;
	private const int LoadObjName_Particle_Xuebeng = 29;
	private const int LoadObjName_PaySkill_Add25Time = 30;
	private const int LoadObjName_PaySkill_Add25Step = 31;
	private const int LoadObjName_ComboJiangli = 32;
	private const int LoadObjName_ComboJiangliShow = 33;
	private const int LoadObjName_InitLevelFlash = 34;
	private const int LoadObjName_InitLevelClasses = 35;
	private const int LoadObjName_InitLevelQuick = 36;
	private const int LoadObjName_AssistEffect_ShowTimeOver = 37;
	private const int LoadObjName_AssistEffect_Xuyuan = 38;
	private const int LoadObjName_AssistEffect_CrazyModeShow = 39;
	private const int LoadObjName_AssistEffect_AllClear_Remove = 40;
	private const int LoadObjName_AssistEffect_Spin_Remove = 41;
	private const int LoadObjName_AssistEffect_Spin_RemoveLine = 42;
	private const int LoadObjName_AssistEffect_Dizhenbo = 43;
	private const int LoadObjName_Mubiao_Fuwen1 = 44;
	private const int LoadObjName_Mubiao_Fuwen2 = 45;
	private const int LoadObjName_Mubiao_Fuwen3 = 46;
	private const int LoadObjName_Mubiao_ScoreNum = 47;
	private const int LoadObjName_Mubiao_Time = 48;
	private const int LoadObjName_Mubiao_AllClear = 49;
	private const int LoadObjName_Mubiao_NClear = 50;
	private const int LoadObjName_Mubiao_Block = 51;
	private const int LoadObjName_Mubiao_ClearHeight = 52;
	private const int LoadObjName_Mubiao_ClearHeightTishi1 = 53;
	private const int LoadObjName_Mubiao_ClearHeightTishi2 = 54;
	private const int LoadObjName_Mubiao_ClearHeightTishi3 = 55;
	private const int LoadObjName_Anim_TimeWarn = 56;
	private const int LoadObjName_Mubiao_Fangk = 57;
	public const int LoadObjName_FangkNum = 58;
	private const int LoadObjName_Mubiao_Hang = 59;
	public const int LoadObjName_HangNum = 60;
	private const int LoadObjName_ComboJiangli1 = 61;
	
	public static string[] LoadObjName = new string[]{"beijitexiao",	//0
		"NormalScoreNum", 												//1

		"Fuwen1ScoreNum",												//2
		"Fuwen2ScoreNum", 												//3
		"Fuwen3ScoreNum",												//4

		"ClearHeightScoreNum1", 											//5
		"ClearHeightScoreNum2",											//6
		"ClearHeightScoreNum3",											//7

		"ComboScoreNum", 												//8

		"Beiji",														//9
		"BaoshiScoreNum",												//10
		"Beizeng",														//11
		"fuhuo",														//12
		"timeout",														//13
		"stone321",														//14
		"ShowTime",														//15
		"StartTime",													//16
		"StartStep",													//17
		"OverTime",														//18
		"OverStep",														//19
		"Animation_Die",												//20
		"BlockRemoveScoreNum",											//21
		"NClearScoreNum",												//22
		"diannbegin",													//23
		"nengliang06",													//24
		"bao01",														//25
		"PaySkillGoods",												//26
		"Aquanpinfenli",												//27
		"liuguang",														//28
		"ASnow",														//29
		"timeskill",													//30
		"stepskill",													//31

		"ComboJiangliNum",												//32
		"ComboJiangliShow",												//33

		"InitLevelFlash",												//34
		"InitLevelClassic",												//35
		"InitLevelDeath",												//36

		"ShowTimeOver",													//37
		"Xuyuan",														//38
		"CrazyModeShow",												//39
		"AllClear_Remove",												//40
		"Spin_Remove",													//41
		"Spin_RemoveLine",												//42
		"Dizhenbo",														//43
		
		"Mubiao_Fuwen1",												//44
		"Mubiao_Fuwen2",												//45
		"Mubiao_Fuwen3",												//46
		"Mubiao_ScoreNum",												//47
		"Mubiao_Time",													//48
		"Mubiao_AllClear",												//49
		"Mubiao_NClear",												//50
		"Mubiao_Block",													//51
		"Mubiao_ClearHeight",											//52
		
		"huoxianhuang02",												//53
		"huoxianlv03",													//54
		"huoxianzi03",													//55
		"Anim_TimeWarn",												//56
		"Mubiao_Fangk",													//57
		"FangkScoreNum",												//58
		"Mubiao_Hang",													//59
		"HangScoreNum",													//60
		"ComboJiangliNum1"												//61
	};
	
	public const int KEYCODE_NULL = -1;
	public const int KEYCODE_DPAD_TURNLEFT = 0;
	public const int KEYCODE_DPAD_TURNRIGHT = 1;
	public const int KEYCODE_DPAD_DOWN = 2;
	public const int KEYCODE_DPAD_LEFT = 3;
	public const int KEYCODE_DPAD_RIGHT = 4;
	public const int KEYCODE_ENTER = 5;
	public const int KEYCODE_ADDHOLD = 6;
	
	private string LoadPath = "GameRunObj/";
	
	private string[] RotateButtonNameConstant = new string[]{"Left","Right","RightRotate","Down","FastDown"};
	Dictionary<string,UIEventListener> TouchBtnDic = new Dictionary<string,UIEventListener>();
	Dictionary<string,Vector3> TouchBtnVector3Dic = new Dictionary<string,Vector3>();
	
	
	private int StartShowType = -1;					//处于绿色方块消除区域时，当消除一行时会获得连击活动的奖励，而且奖励会越来越大
	private bool[] StarsSetPressOK = new bool[3];				//3个星级目标完成FOR效果显示一次
	
	
	NumberShow[] FuwenObj = new NumberShow[3];				//显示各福文消除数使用
	NumberShow[] ClearHeightObj = new NumberShow[3];			//显示各特殊消除
	NumberShow ComboFont;								//combo效果中消除的行数
	NumberShow StartTime;								//游戏开始前数字效果显示时间
	NumberShow OverTime;									//游戏快结束前的数字效果显示时间
	
	UIAnimationButton CrazyModeObj;							//暴走模式中会周期换色
	GameObject PayObj;							//航天火箭上天之后会显示的外部效果
	GameObject PayObj1;							//佩戴宠物为祖姆时获得积分消除等的特效
	GameObject PayObj2;							//使用三色方块技能创造出来的特效
	GameTaskControler TaskControler;				//当任务等于3个星级目标和0个作弊行为时很多东西会相应添加
	GameObject ReadyGoObj;							//初始时的效果
	
	private int StartTimeShow;							//游戏刚开始出来的数字
	private float StartTimeShowIndex;							//游戏刚开始出来的数字
	private float StartTimeShowParameter;							//游戏刚开始出来的数字
	private float StartTimeShowTime;						//游戏刚开始出来的数字效果的播放时间
	
	private int ComboFontIndex;					//combo连击数字
	public ObscuredInt MaxComboFontIndex;				//combo连击数字最大值
	
	private GameObject Particle_Sanshu1Obj;
	private int Particle_SanshuObjIndex;
	private bool Particle_SanshuObjShow;
	
	public static bool AllClear;					//全部消除
	
	private NumberShow Mubiao_Obj;						//暂时没有用到
	private GameObject Mubiao_CObj;						//暂时没有用到
	private GameObject[] ClearHeightMObj;				//暂时没有用到
	
	[HideInInspector]
	public GameGUIControler gameGui;

	[HideInInspector]
	public GameManager gameManager;
	private GameObject gameSteel;
	
	private bool m_init;							//游戏是否初始化完成
	
	private int TaskCount;							//随机当前游戏需要的任务数量
	
	private int[] TeachBlock1 = new int[2]{12,0};
	private int[] TeachBlock3 = new int[7]{15,12,16,4,8,12,25};
	private int[] TeachBlock4 = new int[15]{3,8,24,12,4,24,16,4,8,12,8,4,0,16,24};
	private int[] TeachBlock7 = new int[5]{8,3,0,12,0};
	private int[] TeachBlock11 = new int[1]{1};
	private int[] TeachBlock13 = new int[3]{16,0,4};
	private int[] TeachBlock23 = new int[1]{40};
	
	private int[] TeachBlock;					//各教学中主要创造一个出来的方块
	private int TeachBlockIndex;				//各教学中这个方块应该在第几轮出来
	private bool UseTeachBlock;					//这个方块需要产生的时候已经不是在游戏中了，所以这个方块不会再出现了，必须手动添加一个
	
	
	private int[] NextEffectIndex = new int[3]{5,4,1};//游戏中预告为火箭图片的时候还有其他的图片切换 切换效果
	private int[] NextEffectIndex1 = new int[3]{7,4,1};//游戏中预告为老板图片的时候还有其他的图片切换
	private int[] NextEffectIndex2 = new int[4]{1,3,5,7};//游戏中预告为TNT炸弹图片的时候还有其他的图片切换
	private int[] NextEffectIndex3 = new int[4]{3,4,5,7};//游戏中预告为星爆的时候还有其他的图片切换
	private int[] NextEffectIndex4 = new int[2]{1,4};//游戏中预告为时间方块的时候还有其他的图片切换
	
	private int NextNum=0;							//游戏中预告方块数量
	private int HoldNum=0;							//游戏中显示暂时不用的方块的数量
	
	private bool isShowPetSad = false;				//输完游戏宠物会Sad一下
	
	private bool isTeachPause = false;				//教学关卡暂停
	
	private GameTileTeachControler TeachObj;			//教学关
	private GameTileTeachControler m_TeachObj;			//教学最后一关
	
	public static bool QuickStart;					//快开始游戏，追赶比分时见用到
	private int TeachLine=0;						//教学状态下的消除行数
	
	
	private int pre_Operation;						//获得游戏GlobalGameDate.Game_Operation前的值
	
	
	private int EffectIndex=0;						//消行部分播放的效果依次连续执行，这样播放声音时有层次感
	
	[HideInInspector]
	public MyResourcesManager myResourcesManager;
	
	IEnumerator Start () {
		
		gameGui = GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
		
		for(int i=0;i<HoldParent.Length;i++)
		{
			HoldParent[i].onClick = Button_Hold;
		}
		
		for(int i=0;i<ShopButton.Length;i++)
		{
			ShopButton[i].onClick = Button_Buy;
		}
		
		for(int i=1;i<3;i++)
		{
			ShopButton[i].onClick = Button_TimeGoodsUse;
		}
		for(int i=0;i<RotateButton.Length;i++)
		{
			RotateButton[i].onPress = Button_RotatePress;
			TouchBtnDic.Add( RotateButton[i].name,RotateButton[i]);
			TouchBtnVector3Dic.Add(RotateButton[i].name,RotateButton[i].transform.position);
		}
		
		PauseButton.onClick = Button_Pause;
		TouchRotateButton.onPress= Button_RotatePress;
		
		Button_CrossScreen.onClick = Button_NewChangeMode;
		Button_Key.onClick = Button_NewChangeMode;
		Button_Touch.onClick = Button_NewChangeMode;
		
		for(int i=0;i<RotateButton.Length;i++)
		{
			if(GlobalGameDate.Game_Operation == 0 && i > 0)
			{
				RotateButton[i].gameObject.SetActive(false);
				RotateBg.SetActive(false);
			}
		}
		
		myResourcesManager = new MyResourcesManager(LoadPath);
		QuickStart = false;
		InitStart();
		
		yield return new WaitForEndOfFrame();
		
		m_init = true;
		
		initModleState(100);
		setTouchKetLocationHandle();
	}
	
	
	public void setTouchKetLocationHandle(){
		foreach(string key in GlobalGameDate.KeyLocationDic.Keys){
			int index = GlobalGameDate.KeyLocationDic[key];
			
			//1, 减去offset 先还原本来的定位
			TouchBtnDic[key].transform.position = returnActualLocationHandle(index);
		}
	}
	
	private Vector3 returnActualLocationHandle(int indexTag){
		string name = RotateButtonNameConstant[indexTag];
		return TouchBtnVector3Dic[name];
	}
	private void initModleState(int state){
		if(state == 100){
			CrossScreenBG.enabled = false;
			KeyBG.enabled =  false;
			TouchBG.enabled = false;
					
		}else{
			CrossScreenBG.enabled = (GlobalGameDate.Game_Operation == 2); 
			KeyBG.enabled =  (GlobalGameDate.Game_Operation == 1);
			TouchBG.enabled = (GlobalGameDate.Game_Operation == 0);
		}
	}
	
	private int chuckModleState(string Btnname){
		
		if(Btnname == "Button_CrossScreen"){
			return 2;
		}else if(Btnname == "Button_Key"){
			return 1;
		}else if(Btnname == "Button_Touch"){
			return 0;
		}
		return 0;
	}
	
	private IEnumerator ActiveGameObj()
	{
		
		yield return 0;
	}
	
	public void GameRunShowOK(GameObject Cobject)
	{
		
		transform.localScale = CTools.getVector3(0.8f,0.8f,1f);
		isStart = true;
		
		GameTeachData.IsGameRun = 1;
		if(GameTeachData.IsTeachState != 1)
		{
			InitGameStart();
		}
	}
	
	private void InitGamePetSkill()
	{
		for(int i=0;i<GlobalGameDate.GamePetsSkillEquip.Length;i++)
		{
			GlobalGameDate.GamePetsSkillEquip[i] = false;
		}
		
		if(GlobalGameDate.GameUsePet > 0)
		{
			GlobalGameDate.GamePetsSkillEquip[GlobalGameDate.GameUsePet-1] = true;
		}
		
		GamePetsControler.CheckGamePetSkill_Bitzer();
	}
	
	private void CheckGamePetAddStepOrTime()
	{
		if(GameTeachData.IsTeachSpecial == 3)
		{
			GameTeachData.IsTeachSpecial = 0;
			return;
		}
		
		int tempIndex = 0;
		if(GlobalGameDate.GamePetsSkillEquip[3] && GlobalGameDate.GamePets[3] > 0 && GlobalGameDate.GamePetsLevel[3] >= GameReadyControler.PetsUnLockSkillLevel[3] && GlobalGameDate.GameMode == 0)
		{
			if(gameManager.GameOverType == 1)
			{
				tempIndex = 15;
			}
			else if(gameManager.GameOverType == 2)
			{
				tempIndex = 5; 
			}
		}
		if(GoodTimeCanShow[2])
		{
			tempIndex = tempIndex + 10;//购买限时道具 用掉之后可以增加10秒钟时间

			GoodTimeCanShow[2] = false;
		}
		
		if(tempIndex > 0)
		{
			AddTimeOrStep(1,tempIndex);
		}
	}
	
	private void CheckGamePetPlaySkillStart()
	{
		CheckGamePetPlaySkill(0);
		CheckGamePetPlaySkill(1);
		
		if(GlobalGameDate.GameMode == 1)
		{
			CheckGamePetPlaySkill(2);
		}
		else
		{
			CheckGamePetPlaySkill(3);
		}
		
		CheckGamePetPlaySkill(5);
	}
	
	public void CheckGamePetPlaySkill(int Index)
	{
		int IndexMy = -1;
		int IndexMy2 = 0;
		for(int i=0;i<GlobalGameDate.GamePetsSkillEquip.Length;i++)
		{
			if(GlobalGameDate.GamePetsSkillEquip[i] && i == Index)
			{
				//判断是否为使用中的宠物的技能
				if(GlobalGameDate.GameUsePet-1 == i)
				{
					IndexMy = i;
					IndexMy2 = 0;
				}
				else
				{
					IndexMy = i;
					IndexMy2 = 1;
				}
			}
		}
		
		if(IndexMy >= 0)
		{
			if(IndexMy2 == 0)
			{
				//设置起始动画 和PetsAimBg
				//设置PetsSkillName图
				PetsSkillBg[0].SetEventReset();
				PetsSkillBg[0].setPressState();
				PetsSkillBg[0].gameObject.SetActive(true);
				PetsSkillBg[1].gameObject.SetActive(true);
				PetsSkillBg[0].transform.parent = PetsAim[IndexMy].transform;
				PetsSkillBg[1].transform.parent = PetsAim[IndexMy].transform;
				PetsSkillBg[0].transform.localPosition = CTools.getVector3(0f,0f,0f);
				PetsSkillBg[1].transform.localPosition = CTools.getVector3(0f,0f,0f);
				
				PetsSkillName[0].setPressArrayState(IndexMy.ToString());
				PetsAim[IndexMy].setPressArrayState(PetsAim[IndexMy].anim_pressArray[3]);
				
			}
			else
			{
				PetsSkillBg[2].SetEventReset();
				PetsSkillBg[2].setPressState();
				PetsSkillBg[2].gameObject.SetActive(true);
				PetsSkillBg[3].gameObject.SetActive(true);
				PetsSkillBg[2].transform.parent = PetsAim[IndexMy].transform;
				PetsSkillBg[3].transform.parent = PetsAim[IndexMy].transform;
				PetsSkillBg[2].transform.localPosition = CTools.getVector3(0f,0f,0f);
				PetsSkillBg[3].transform.localPosition = CTools.getVector3(0f,0f,0f);
				
				PetsSkillName[1].setPressArrayState("K_" + IndexMy);
				PetsAim[IndexMy].setPressArrayState(PetsAim[IndexMy].anim_pressArray[3]);
			}
		}
	}
}
