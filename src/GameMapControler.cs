/*
 * Drives the level-select map screen: Start wires every button callback, scrolls the map to the
 * current level and calls InitStart. InitStart rebuilds each level button and lock region from
 * GlobalGameDate.GameLevelLock and GameLevelLockIsOpen, and detects a reward left in
 * GameWinControler's static fields by a won level. Update credits those rewards after 1.5 s, runs
 * the money count-up, tutorial steps, popups and map scrolling. Star and lock-reveal callbacks
 * (InitStar, AddStar, LevelShowOK, LevelLockShowOK) step lock values from odd "pending" states to
 * even settled ones and open the next level. Both per-frame methods do nothing while m_init is
 * false, and most of their work also waits until ExitButton is clickable again.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class GameMapControler : MonoBehaviour {
	/// <summary>
	/// Index into ShowIcons of the badge that Update turns on while
	/// GlobalGameDate.CheckGameLevelTaskCanGet() is true.
	/// </summary>
	private const int ShowIconID_LevelTask = 1;
	private const int LevelNumLength1 = 24;
	private const int LevelNumLength2 = 22;
	/// <summary>
	/// Scroll length used to scale the indicator in UpdateMapMove: a map y of -2250 puts
	/// AutoMoveMapObject at -2250*600/4500 = -300.
	/// </summary>
	private const float MapLength = 4500f;
	private const float BigMapLength = 1800f;
	/// <summary>
	/// Serves two purposes: the multiplier that turns a flick's last touch delta into a target
	/// distance in TouchMove, and the distance within which Update's auto-scroll counts as arrived.
	/// </summary>
	private const float MapRorate = 50f;

	/// <summary>
	/// ActiveGameObj activates these one per frame after Start has finished its first frame.
	/// </summary>
	public GameObject[] ActiveObj;
	/// <summary>
	/// Each button name carries its 1-based level number after a five-character prefix; the
	/// handlers parse that suffix with Substring(5), so Level[i] must be level i+1.
	/// </summary>
	public UIEventListener[] Level; //关卡级别
	/// <summary>
	/// LevelLockClick tells these apart by their exact names, "LevelLock1" to "LevelLock5".
	/// </summary>
	public UIEventListener[] LevelLock;
	/// <summary>
	/// LockLevelOnClick reads the level number from the name of this button's parent, not from the
	/// button itself.
	/// </summary>
	public UIEventListener Button_BuyLevel;
	/// <summary>
	/// Each entry covers levels GameLockLength_Min..GameLockLength_Max (1-based) and is paired by
	/// index with GlobalGameDate.GameLevelLockIsOpen.
	/// </summary>
	public GameLockLevelControler[] GameLockLevelObj; //关卡锁
	/// <summary>
	/// ButtonShowClick picks the action by GameObject name; null slots get no handler.
	/// </summary>
	public UIEventListener[] Button_Show; //商店 排行榜，跳转按键
	public GameObject[] ShowIcons;
	public UILabel UILabel_ShowLevelTashTime;
	public UIEventListener ExitButton;
	/// <summary>
	/// Hidden by InitStart and shown again by InitOK.
	/// </summary>
	public GameObject[] SetVisibleObj; //最终开启 关卡，按键
	public GameObject MoveMapObject; //移动的物体-关卡物体
	/// <summary>
	/// UpdateMapMove keeps its local y at MoveMapObject's y*600/MapLength.
	/// </summary>
	public GameObject AutoMoveMapObject; //自动移动按键，根据关卡物体的屏幕位置移动，是关卡物体的屏幕坐标*600/地图坐标长 
	public UILabel LevelShow;
	public UILabel NameShow;
	public UILabel StarNum;
	public MyHeadControler MyHead;
	public Animator anim;
	/// <summary>
	/// Update plays these in a chain (0, 1, 2) and then pauses; the chain only runs when at least
	/// three are assigned.
	/// </summary>
	public UIAnimationButton[] Anim;
	public UIAnimStar AnimStar;
	public UIAnimationButton NextLevelAnim;
	public GameObject StarObj;
	public GameObject FlyJingliObj;
	public GameObject FlyMoneyObj;
	public GameObject StarParticle;
	/// <summary>
	/// Stage of the Anim chain: 0-2 wait for Anim[n] to finish, 3 counts AnimTime down.
	/// </summary>
	private int AnimState;
	private float AnimTime;
	[HideInInspector]
	public int CountExp;
	[HideInInspector]
	public int preLevel;
	[HideInInspector]
	public int CurLevel;
	[HideInInspector]
	public int preExp;
	[HideInInspector]
	public int CurExp;
	[HideInInspector]
	public int preLottery;
	[HideInInspector]
	public int CurLottery;
	[HideInInspector]
	public int preLockGoods;
	[HideInInspector]
	public int CurLockGoods;
	/// <summary>
	/// Stars still in flight: InitStar sets it to the spawn count, AddStar counts down, -1 marks
	/// "all landed" until Update resets it to 0 after AnimStar settles.
	/// </summary>
	int StarNumIndex;
	/// <summary>
	/// 0 shows the star map, 1 the honor display; UpAnimOver turns -2 into 0 and -1 into 1 and
	/// saves the result to Game_SelectLevel.
	/// </summary>
	int m_ModeChange;
	bool m_ModeChangeInit;
	/// <summary>
	/// Index into GameBigLevelLock read by Update's rank-dialog check; it is private and no code in
	/// this class assigns it, so that check uses index 0 and GameMode 1.
	/// </summary>
	static private int isMoveBigLevel;
	
	int CheckShowSignIn;
	int CheckShowUpLevel;
	int ChcekShowUnLockGoods;
	int CheckShowDayTask;
	int CheckShowTeach;
	/// <summary>
	/// Becomes true once gameMapTime passes 0.5 s; clicks on the mode and show buttons, the
	/// tutorial start and the auto popups wait for it.
	/// </summary>
	private bool AnimPlayOver;
	/// <summary>
	/// 1 is set when returning from a game run in mode 1 and 2 by UpAnimOver after switching to
	/// mode 1; either one makes Update open the rank dialog after 0.5 s.
	/// </summary>
	int UpAnimOverOK;
	float UpAnimOverOKTime;
	
	/// <summary>
	/// 1-based region whose levels LevelShowOK is revealing one by one; 0 when no reveal is
	/// running.
	/// </summary>
	int LockLevelObjShow;
	
	GameGUIControler gameGui;
	float ShowTime;
	/// <summary>
	/// Set by the first LevelShowOK after InitStart, so only one further level is opened per map
	/// visit.
	/// </summary>
	bool isOpenLock;
	bool isJingliShowOK;
	
	Vector3 premousepos = new Vector3(0, 0, 0);
	Vector3 curmousepos = new Vector3(0, 0, 0);
	
	/// <summary>
	/// isAddExp marks a reward waiting to be credited; AddTime counts the 1.5 s delay before Update
	/// credits it.
	/// </summary>
	bool isAddExp;
	int AddExpIndex;
	float AddTime;
	
	/// <summary>
	/// Money count-up: CountTime goes up once for every 0.05 s collected in CurTime until it
	/// reaches MaxCountTime.
	/// </summary>
	float CurTime;
	int CountTime;
	
	float CurTime1;
	int CountTime1;
	private int MaxCountTime = 20;
	private int MaxCountTime1 = 20;
	
	private bool GameMap_Money;
	private bool GameMap_Exp;
	/// <summary>
	/// True while an energy reward is still flying to the top bar; while it is set, LevelClick and
	/// the tutorial do not open the ready dialog.
	/// </summary>
	public static bool GameMap_Jingli;
	private float gameMapTime;
	
	/// <summary>
	/// Star-counter state: above 0 runs a 1 s timer, -1 and -2 wait on AnimStar, and the -100 set
	/// by InitStar matches no branch, so Update leaves it alone.
	/// </summary>
	int PressStarNum;
	float PressStarTime;
	
	/// <summary>
	/// Target of the flick and spring-back easing in UpdateMove and of the auto-scroll in Update.
	/// </summary>
	Vector3 newpos;
	float newposMovespeed;
	/// <summary>
	/// Touch delta from the latest touch phase; at touch end its y decides whether the release was
	/// a flick.
	/// </summary>
	Vector3 offset;
	/// <summary>
	/// 10 on touch begin and 0 once the finger moves, so at touch end a value above 0 means the
	/// touch was a tap.
	/// </summary>
	float MouseTouchTimes;
	/// <summary>
	/// While a finger is down, Update skips UpdateMove so the map is not eased while dragging.
	/// </summary>
	bool isPress;
	/// <summary>
	/// Flick direction (+1 or -1); UpdateMove eases toward newpos while it is nonzero.
	/// </summary>
	int isSlide;
	/// <summary>
	/// Drag axis lock: 1 once a vertical drag is taken; UpdateMove resets it to 0 each frame the
	/// map is not held.
	/// </summary>
	int isLockSlide;
	public static bool IsRefreshRankList = true;
	/// <summary>
	/// When true, InitStart rebuilds the friend heads (outside the first tutorial stage) and clears
	/// it, so they are rebuilt once until it is set again.
	/// </summary>
	public static bool IsRefreshFriendHead = true;
	private int RankSelect;
	bool isPressModeSelect;
	bool PressModeSelect;
	bool EnergyIsPlay;
	bool m_GameLockLevel;
	bool m_init;
	bool m_initMove;
	/// <summary>
	/// 1 marks the "needs network" dialog, so the dialog result handlers skip their save-file
	/// logic.
	/// </summary>
	int result;
	
	List<GameRankItemControler> RankItemList = new List<GameRankItemControler>();
	List<GameRankItemControler> NetWorkRankItemList = new List<GameRankItemControler>();
	List<MyHeadControler> FriendHeadControler = new List<MyHeadControler>();
	/// <summary>
	/// One flag per level index; a level that already shows a friend head gets no second one, and
	/// friend levels must be 1..100 to fit.
	/// </summary>
	int[] FriendHead = new int[100];
	
	
	/// <summary>
	/// Honor target shown as "honors/target" for the first locked big level; GetBigLevelLock
	/// returns at most 2, so only the first three entries are read.
	/// </summary>
	private int[] HonorsLock = new int[]{0,1000,2000,-1,-1};
	
	/// <summary>
	/// Level number of a pending auto-scroll; Update eases the map toward MapMovePos while it is
	/// above 0.
	/// </summary>
	private int MapMove;
	/// <summary>
	/// 1-based level whose ready dialog Update opens once the auto-scroll ends in mode 0; 0 means
	/// none.
	/// </summary>
	private int ReadyAutoShow;
	private int ReadyAutoTime;
	private float MapMovePos;
	private int isShowJingliRusume;
	/// <summary>
	/// True on the first map load, when Start takes the level from GetCurLevel instead of GameLevel
	/// and then clears it.
	/// </summary>
	public static bool m_GameInit = true;
	GameTileTeachControler TeachObj;
	private int m_initStep;
	/// <summary>
	/// 1 asks Update to upload the save once GlobalGameDate.CompareTimeRuselt is negative; Update
	/// sets it to 2 so the upload starts only once.
	/// </summary>
	public static int UpLoadSave = 0;

	/// <summary>
	/// Values before and after a reward, kept so the labels and fly objects can count from the old
	/// value.
	/// </summary>
	private int PreJingli;
	private int CurAddJingli;
	private int CurJingli;
	private int PreStars;
	private int PreHonor;
	private int PreAddHonor;

	/// <summary>
	/// Diamond thresholds paired by index with GlobalGameDate.Game_MatchGetBox in GetBoxOpen.
	/// </summary>
	public static int[] DiamondGetBox = new int[]{15, 30, 50, 80, 120, 170, 240, 320, 1000};
	
	public static int[] UnLockStars = new int[]{27, 72, 117, 162, 207};
	/// <summary>
	/// When true, InitStart clears it and, at tutorial step 70/7, moves the tutorial on to step
	/// 125.
	/// </summary>
	public static bool GameTeachFriendOver = false;

	private static Dictionary<string, int> kb;

	private static Dictionary<string, int> kc;

	private static Dictionary<string, int> kd;

	private static Dictionary<string, int> ke;

	/// <summary>
	/// Update moves it from 1 to 2, calling UpdateJewelButton, once Server_Player.mlist holds at
	/// least eight entries outside teaching.
	/// </summary>
	public static int UpdateOK = 0;

	// Use this for initialization
	IEnumerator Start () {
		// Coroutine Start: hooks up the click callbacks, records the intro step, scrolls the map
		// to the current level, runs InitStart, then waits one frame before activating ActiveObj
		// one object per frame.
		m_initStep = 0;
		gameGui = GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
		
		Button_BuyLevel.onClick = LockLevelOnClick;
		for (int i = 0; i < Level.Length; i++)
		{
			Level[i].onClick = LevelClick;
		}
		for (int i = 0; i < LevelLock.Length; i++)
		{
			LevelLock[i].onClick = LevelLockClick;
		}
		for (int i = 0; i < Button_Show.Length; i++)
		{
			if (Button_Show[i] != null)
			{
				Button_Show[i].onClick = ButtonShowClick;
			}
		}
		
		ExitButton.onClick = ExitOnClick;
		
		m_init = true;
		int InitGameState = 0;
		// An intro state of 2 is moved to 3 once, logged and saved; other values are left as they
		// are.
		if (PlayerPrefsX.HasKey(GameCGControler.SaveInitGame))
		{
			InitGameState = PlayerPrefsX.GetInt(GameCGControler.SaveInitGame);
		}
		if (InitGameState == 2)
		{
			InitGameState = 3;
			GameTalkingData.getInstance().OnEvent("InitGameStep", "Step", InitGameState.ToString(), InitGameState.ToString(), Fps.GetFps().ToString());
			PlayerPrefsX.SetInt(GameCGControler.SaveInitGame, InitGameState);
		}
		// 0-based index of the level last played; on the first load or when no level is set, it
		// comes from GetCurLevel and is written back as a 1-based GameLevel.
		int levelnum = GlobalGameDate.GameLevel - 1;
		if (m_GameInit || levelnum < 0)
		{
			levelnum = GlobalGameDate.GetCurLevel();
			GlobalGameDate.GameLevel = levelnum + 1;
			m_GameInit = false;
		}
		// The map is shifted by minus the button's local y, which brings that level to the map
		// origin; the first ten levels use y 100 instead, the upper drag limit, and UpdateMove
		// later eases that back to 0.
		float XX = Level[levelnum].gameObject.transform.localPosition.y;
		if (levelnum <= 9)
		{
			MoveMapObject.transform.localPosition = CTools.getVector3(0, 100, 0);
		}
		else
		{
			MoveMapObject.transform.localPosition = CTools.getVector3(0, -XX, 0);
		}
	
		// Brings the indicator in line with the new map position before InitStart runs.
		UpdateMapMove();
		InitStart();
		// Waiting for the end of the frame lets the first frame draw before ActiveGameObj spreads
		// activation over the following frames.
		yield return new WaitForEndOfFrame();
		StartCoroutine(ActiveGameObj());
	}
	
	/// <summary>
	/// Back handler, also called with null from Update on Escape or Home. At tutorial stage 0 it
	/// ends teaching and opens the main menu; later during teaching it only nudges the hint
	/// animation; otherwise it opens the main menu.
	/// </summary>
	void ExitOnClick (GameObject button)
	{
		if (GlobalGameDate.IsInTeaching)
		{
			if (GlobalGameDate.TeachingForMainMenu == 0)
			{
				GlobalGameDate.IsInTeaching = false;
				GlobalGameDate.TeachingStep = 0;
				gameGui.ShowGameMainMeun();
			}
			else
			{
				if (TeachObj != null)
				{
					if (TeachObj.Anim.curAnimName == TeachObj.Anim.anim_normal)
					{
						TeachObj.Anim.setNormalState1();
					}
				}
			}
			return;
		}
		gameGui.ShowGameMainMeun();
	}
	
	/// <summary>
	/// Turns on one ActiveObj entry per frame, so their activation cost is spread over frames.
	/// </summary>
	IEnumerator ActiveGameObj ()
	{
		for (int i = 0; i < ActiveObj.Length; i ++)
		{
			ActiveObj[i].SetActive(true);
			yield return 0;
		}
		yield return 0;
	}
	
	public void InitStart ()
	{
		// Does nothing once SetMInit has cleared m_init.
		if (!m_init)
		{
			return;
		}
		if (MiPayControler.PaySDKType == 3)
		{
			gameGui.MiPay.showBanner();
		}
		// Resets all reward, check and animation state, so a map visit starts fresh whether
		// InitStart is reached from Start or called again from outside.
		CheckShowSignIn = 0;
		CheckShowUpLevel = 0;
		ChcekShowUnLockGoods = 0;
		CheckShowDayTask = 0;
		CheckShowTeach = 0;
		AnimPlayOver = false;
		
		PreJingli = 0;
		CurAddJingli = 0;
		CurJingli = 0;
		PreStars = 0;
		PreHonor = 0;
		PreAddHonor = 0;
		CountExp = 0;
		preLevel = 0;
		CurLevel = 0;
		preExp = 0;
		CurExp = 0;
		preLottery = 0;
		CurLottery = 0;
		preLockGoods = 0;
		CurLockGoods = 0;
		UpAnimOverOKTime = 0;
		UpAnimOverOK = 0;
		//当前等级任务过期时间
		GlobalGameDate.CheckGameLevelTaskReward();
		
		Fps.SetFpsCount(-1);
		if (GameMailControler.IsRefreshFriend)
		{
			StartCoroutine(Server_Player.GetMails());
		}
		if (GameTeachFriendOver)
		{
			GameTeachFriendOver = false;
			// Finishing the friend tutorial at saved step 70, step 7 moves it on to 125, saves,
			// queues the next level's ready dialog and scrolls the map to the current level.
			if (GlobalGameDate.TeachingSaveStepForMainMenu == 70 && GlobalGameDate.TeachingStep == 7)
			{
				GlobalGameDate.Game_SelectLevel = 0;
				GlobalGameDate.TeachingStep = 8;
				GlobalGameDate.TeachingSaveStepForMainMenu = 125;
				GlobalGameDate.SaveTeach();
				int levelnum = GlobalGameDate.GetCurLevel();
				// levelnum is 0-based, so ReadyAutoShow holds the 1-based level number.
				ReadyAutoShow = levelnum + 1;
				float XX = Level[levelnum].gameObject.transform.localPosition.y;
				MoveMapObject.transform.localPosition = CTools.getVector3(0, -XX, 0);
				UpdateMapMove();
			}
		}
		isShowJingliRusume = 0;
		
		// The player's head is hidden during the first tutorial stage and placed on the current
		// level afterwards.
		if (GlobalGameDate.TeachingForMainMenu == 0)
		{
			MyHead.gameObject.SetActive(false);
		}
		else
		{
			MyHead.gameObject.SetActive(true);
			int levelnum = GlobalGameDate.GameLevel - 1;
			levelnum = GlobalGameDate.GetCurLevel();
			MyHead.Init((int)GlobalGameDate.PlayerHead);
			MyHead.SetPosition(Level[levelnum].transform);
		}
		if (IsRefreshFriendHead && GlobalGameDate.TeachingForMainMenu > 0)
		{
			// Old heads are destroyed and the per-level flags cleared before the rebuild, so
			// earlier heads do not pile up.
			for (int i = 0; i < FriendHeadControler.Count; i ++)
			{
				GameObject.Destroy(FriendHeadControler[i].gameObject);
			}	
			CTools.InitArray(ref FriendHead, 0);
			FriendHeadControler.Clear();
			for (int i = 0; i < Server_Player.MyFriendList.Count; i ++)
			{
				// The player's own entry and friends with max level 0 are skipped. Two friends at
				// level 12 put one head on Level[11], for whichever comes first in the list.
				if (!Server_Player.MyFriendList[i].PlayerID.Equals((string)GlobalGameDate.PlayerID) && Server_Player.MyFriendList[i].PlayerMaxLevel > 0)
				{
					if (FriendHead[Server_Player.MyFriendList[i].PlayerMaxLevel - 1] == 0)
					{
						GameObject obj = CTools.CreatObj(MyHead.gameObject, 0, 0, 0, gameGui.transform);
						MyHeadControler controler = obj.GetComponent<MyHeadControler>();
						controler.Init(Server_Player.MyFriendList[i].PlayerHead);
						controler.SetPosition(Level[Server_Player.MyFriendList[i].PlayerMaxLevel - 1].transform);
						FriendHeadControler.Add(controler);
						FriendHead[Server_Player.MyFriendList[i].PlayerMaxLevel - 1] = 1;
					}
				}
			}
			IsRefreshFriendHead = false;
		}
		GlobalGameDate.TeachingStep = 0;
		anim.enabled = false;
		
		InitSize();
		AnimState = 0;
		AnimTime = 0;
		StarNumIndex = 0;
		
		PressModeSelect = false;
		
		EnergyIsPlay = false;
		
		m_GameLockLevel = false;
		
		CurTime = 0;
		CountTime = 0;
		CurTime1 = 0;
		CountTime1 = 0;
		MaxCountTime = 20;
		MaxCountTime1 = 20;

		GameMap_Money = false;
		GameMap_Exp = false;
		GameMap_Jingli = false;
		
		PressStarNum = 0;
		PressStarTime = 0;
		
		newpos = Vector3.zero;
		newposMovespeed = 0;
		premousepos = Vector3.zero;
		curmousepos = Vector3.zero;
		offset = Vector3.zero;

		MouseTouchTimes = 0;
		isPress = false;
		isSlide = 0;
		isLockSlide = 0;
		
		anim.SetInteger("State", 0);
		LockLevelObjShow = 0;
		isOpenLock = false;
		isJingliShowOK = false;
		
	
		isAddExp = false;
		AddExpIndex = 0;
		AddTime = 0;
		
		LevelShow.text = "等级：" + GlobalGameDate.GameHeroLevel;
		NameShow.text = "昵称：" + GlobalGameDate.PlayerName;
		
		// In every region already open, negative lock values are set to -1 so SetLevel below turns
		// them into 0 (playable); e.g. a -2 inside an open region ends up 0.
		for (int i = 0; i < GameLockLevelObj.Length; i ++)
		{
			if (GlobalGameDate.GameLevelLockIsOpen[i] > 0)
			{
				for (int k = GameLockLevelObj[i].GameLockLength_Min; k <= GameLockLevelObj[i].GameLockLength_Max; k ++)
				{
					if (GlobalGameDate.GameLevelLock[k - 1] < 0)
					{
						GlobalGameDate.GameLevelLock[k - 1] = -1;
					}
				}
			}
		}
		for (int i = 0; i < Level.Length; i ++)
		{
			// Buttons whose Num is missing take the first NumberShow child, and the button's look
			// comes from its saved lock value.
			UIAnimationLockButton controler = Level[i].gameObject.GetComponent<UIAnimationLockButton>();
			if (controler.Num == null)
			{
				NumberShow temp = Level[i].gameObject.GetComponentInChildren<NumberShow>();
				controler.Num = temp;
			}
			SetLevel(i, controler, controler.Num);
			if (controler.Num != null)
			{
				controler.Num.HpNumber = i + 1;
				controler.Num.Init();
				SetNumShowAnim(controler.Num, i);
			}
			// A reward is pending when GameWinControler still holds money and the last played
			// level's lock value is in 3..8; the two checks split even and odd values but do the
			// same thing, recording the level and marking an energy reward as in flight.
			if (GameWinControler.GameWin_GetMoney > 0 && GlobalGameDate.GameLevel == i+1)
			{
				if (GlobalGameDate.GameLevelLock[i] == 4 || GlobalGameDate.GameLevelLock[i] == 6 || GlobalGameDate.GameLevelLock[i] == 8)
				{
					isAddExp = true;
					Debug.Log("isAddExp" + isAddExp);
					if (GameWinControler.GameWin_GetJingli > 0)
					{
						GameMap_Jingli = true;
					}
					AddExpIndex = i;
				}
			}
			if (GameWinControler.GameWin_GetMoney > 0 && GlobalGameDate.GameLevel == i+1)
			{
				if (GlobalGameDate.GameLevelLock[i] == 3 || GlobalGameDate.GameLevelLock[i] == 5 || GlobalGameDate.GameLevelLock[i] == 7)
				{
					isAddExp = true;
					Debug.Log("isAddExp" + isAddExp);
					if (GameWinControler.GameWin_GetJingli > 0)
					{
						GameMap_Jingli = true;
					}
					AddExpIndex = i;
				}
			}
		}
		
		for (int i = 0; i < GameLockLevelObj.Length; i ++)
		{
			// Region state 1 shows the lock object and hides its levels, 0 hides both, and any
			// other value (2 once opened) hides the lock and shows the levels.
			if (GlobalGameDate.GameLevelLockIsOpen[i] == 1)
			{
				GameLockLevelObj[i].gameObject.SetActive(true);
				for (int k = GameLockLevelObj[i].GameLockLength_Min; k <= GameLockLevelObj[i].GameLockLength_Max; k ++)
				{
					Level[k - 1].gameObject.SetActive(false);
					UIAnimationLockButton controler =  Level[k - 1].gameObject.GetComponent<UIAnimationLockButton>();
					controler.setNormalNo();
					if (controler.Num != null)
					{
						controler.Num.gameObject.SetActive(false);
					}
				}
			}
			else if (GlobalGameDate.GameLevelLockIsOpen[i] == 0)
			{
				GameLockLevelObj[i].gameObject.SetActive(false);
				for (int k = GameLockLevelObj[i].GameLockLength_Min; k <= GameLockLevelObj[i].GameLockLength_Max; k ++)
				{
					Level[k - 1].gameObject.SetActive(false);
					UIAnimationLockButton controler =  Level[k - 1].gameObject.GetComponent<UIAnimationLockButton>();
					controler.setNormalNo();
					if (controler.Num != null)
					{
						controler.Num.gameObject.SetActive(false);
					}
				}
			}
			else
			{
				GameLockLevelObj[i].gameObject.SetActive(false);
				for (int k = GameLockLevelObj[i].GameLockLength_Min; k <= GameLockLevelObj[i].GameLockLength_Max; k ++)
				{
					Level[k - 1].gameObject.SetActive(true);
					UIAnimationLockButton controler =  Level[k - 1].gameObject.GetComponent<UIAnimationLockButton>();
					if (controler.Num != null)
					{
						controler.Num.gameObject.SetActive(true);
					}
				}
			}
		}
		
		// Tutorial stage 0 puts the first ten level buttons into the "no" state; stage 1 does the
		// same but leaves level 1.
		if (GlobalGameDate.TeachingForMainMenu == 0)
		{
			for (int k = 0; k < 10; k ++)
			{
				UIAnimationLockButton controler =  Level[k].gameObject.GetComponent<UIAnimationLockButton>();
				controler.setNormalNo();
				controler.Num.gameObject.SetActive(false);
			}
		}
		else if (GlobalGameDate.TeachingForMainMenu == 1)
		{
			for (int k = 1; k < 10; k ++)
			{
				UIAnimationLockButton controler =  Level[k].gameObject.GetComponent<UIAnimationLockButton>();
				controler.setNormalNo();
				controler.Num.gameObject.SetActive(false);
			}
		}
		
		// The arrow goes on the next level (index GameLevel) when the current level was failed at
		// least once, it is below 90, and the next is at most 0 and active; e.g. GameLevel 12
		// failed once puts it 70 units above Level[12], level 13.
		if (GlobalGameDate.GameLevel > 0 && GlobalGameDate.TeachingForMainMenu >= 4 && GlobalGameDate.GameLevelFailTimes[GlobalGameDate.GameLevel-1] >= 1)
		{
			if (GlobalGameDate.GameLevel < 90 && GlobalGameDate.GameLevelLock[GlobalGameDate.GameLevel] <= 0 && Level[GlobalGameDate.GameLevel].gameObject.activeSelf)
			{
				NextLevelAnim.gameObject.SetActive(true);
				NextLevelAnim.transform.parent = Level[GlobalGameDate.GameLevel].transform;
				NextLevelAnim.transform.localPosition = CTools.getVector3(0, 70, 0);
			}
			else
			{
				NextLevelAnim.gameObject.SetActive(false);
			}
		}
		else
		{
			NextLevelAnim.gameObject.SetActive(false);
		}
		for (int i = 0; i < SetVisibleObj.Length; i ++)
		{
			SetVisibleObj[i].SetActive(false);
		}
		// The saved mode decides which counter the star label shows; tutorial step 15 forces the
		// star map.
		m_ModeChange = GlobalGameDate.Game_SelectLevel;
		if (GlobalGameDate.TeachingSaveStepForMainMenu == 15)
		{
			m_ModeChange = 0;
		}
		if (m_ModeChange == 1)
		{
			AnimStar.TypeID = 1;
			AnimStar.setNormalState(0);
			int BigLevelLock = GetBigLevelLock();
			// GetBigLevelLock gives -1 or -2 when no target is left, so only the honor total is
			// shown.
			if (BigLevelLock == -1 || BigLevelLock == -2)
			{
				StarNum.text = GlobalGameDate.GameHonors.ToString();
			}
			else
			{
				StarNum.text = GlobalGameDate.GameHonors + "/" + HonorsLock[BigLevelLock];
			}
			anim.transform.localPosition = CTools.getVector3(0, 1300, 0);
			m_ModeChangeInit = true;
			// On a fresh game start the animator plays state 4 once and the flag is cleared.
			if (GameGUIControler.m_initGame)
			{
				GameGUIControler.m_initGame = false;
				anim.SetInteger("State", 4);
				anim.enabled = true;
				m_ModeChangeInit = false;
			}
			// Returning from a game run in mode 1 sets UpAnimOverOK to 1, so Update opens the rank
			// dialog after 0.5 s.
			if (GameGUIControler.FormGameRun)
			{
				GameGUIControler.FormGameRun = false;
				UpAnimOverOK = 1;
			}
		}
		else
		{
			anim.transform.localPosition = CTools.getVector3(0, 0, 0);
			AnimStar.TypeID = 0;
			AnimStar.setNormalState(0);
			int GameLevelLockIsOpen = GetGameLevelLockIsOpen();
			// "stars/270" once no region is left to open, otherwise the star target of the next
			// region.
			if (GameLevelLockIsOpen == -1)
			{
				StarNum.text = GlobalGameDate.GameStars + "/270";
			}
			else
			{
				StarNum.text = GlobalGameDate.GameStars + "/" + GameLockLevelObj[GameLevelLockIsOpen].UnLockStars;
			}
			
			m_ModeChangeInit = false;
		}
		if (gameGui != null)
		{
			gameGui.gameMusicContronler.BGMusicPlay(0);
		}
		// Makes the next Update skip TouchMove, so a touch still held from the previous screen
		// does not drag the map.
		m_initMove = true;
		UpdateDayTaskButton();
		if (Server_Player.UpdateOK == 2 && !GlobalGameDate.IsInTeaching)
		{
			UpdateJewelButton();
		}
		StartCoroutine(Server_Player.UpdateGameDate());
	}
	
	/// <summary>
	/// Returns the region after the last one in state 2. States {2,2,1,0,0} give 2; with no region
	/// in state 2 the result is 0; when the last region is in state 2 it returns -1, meaning none
	/// is left.
	/// </summary>
	private int GetGameLevelLockIsOpen ()
	{
		int result = -1;
		for (int i = 0; i < GlobalGameDate.GameLevelLockIsOpen.Length; i ++)
		{
			if (GlobalGameDate.GameLevelLockIsOpen[i] == 2)
			{
				result = i;
			}
		}
		if (result >= GlobalGameDate.GameLevelLockIsOpen.Length - 1)
		{
			return -1;
		}
		return result + 1;
	}
	
	/// <summary>
	/// Index of the first big level among the first three whose lock is 0; -2 when those three are
	/// all nonzero and the array is longer, -1 when the array ends first. {2,0,...} gives 1, shown
	/// against HonorsLock[1] = 1000.
	/// </summary>
	private int GetBigLevelLock ()
	{
		for (int i = 0; i < GlobalGameDate.GameBigLevelLock.Length; i ++)
		{
			if (i >= 3)
			{
				return -2;
			}
			if (GlobalGameDate.GameBigLevelLock[i] == 0)
			{
				return i;
			}
		}
		return -1;
	}
	
	void OnDisable ()
	{
		// Makes the rank list reload when the map is shown again.
		IsRefreshRankList = true;
	}
	
	/// <summary>
	/// Animation callback. It clears the pending rank trigger, moves tutorial step 25 on to 30 with
	/// a new hint, then finishes a pending mode switch: -2 saves mode 0 and rescales the map, -1
	/// saves mode 1 and sets UpAnimOverOK to 2 so Update opens the rank dialog.
	/// </summary>
	void UpAnimOver (GameObject AnimObj)
	{
		UpAnimOverOK = 0;
		UpAnimOverOKTime = 0;
		if (GlobalGameDate.TeachingSaveStepForMainMenu == 25)
		{
			GlobalGameDate.TeachingSaveStepForMainMenu = 30;
			
			GameObject obj = gameGui.CreateGUIPrefabNoInList(41);
			TeachObj = obj.GetComponent<GameTileTeachControler>();
			TeachObj.TextShow.text = "[ff0000]点击[-][520f0f]这里和小伙伴们[-][ff0000]比赛[-][520f0f]，还可以炫耀自己的战绩！[-]";
			TeachObj.TextShow.gameObject.SetActive(false);
			TeachObj.AnimBg.gameObject.SetActive(false);
			TeachObj.SetMoveUISprite(CTools.getVector3(0,700f,0f), CTools.getVector3(0,-700f,0f),1500f, CTools.getVector3(0,315f,0f), CTools.getVector3(0,-315f,0f), 1500f);
			GameTalkingData.getInstance().OnEvent("GameTeachStep", "TeachStep" , "29");
		}
		
		anim.SetInteger("State", 0);
		if (m_ModeChange == -2)
		{
			int GameLevelLockIsOpen = GetGameLevelLockIsOpen();
			if (GameLevelLockIsOpen == -1)
			{
				StarNum.text = GlobalGameDate.GameStars + "/270";
			}
			else
			{
				StarNum.text = GlobalGameDate.GameStars + "/" + GameLockLevelObj[GameLevelLockIsOpen].UnLockStars;
			}
			m_ModeChange = 0;
			GlobalGameDate.Game_SelectLevel = m_ModeChange;
			GlobalGameDate.SaveGameSetting();
			InitSize();
		}
		else if (m_ModeChange == -1)
		{
			m_ModeChange = 1;
			int BigLevelLock = GetBigLevelLock();
			if (BigLevelLock == -1 || BigLevelLock == -2)
			{
				StarNum.text = GlobalGameDate.GameHonors.ToString();
			}
			else
			{
				StarNum.text = GlobalGameDate.GameHonors + "/" + HonorsLock[BigLevelLock];
			}
			GlobalGameDate.Game_SelectLevel = m_ModeChange;
			GlobalGameDate.SaveGameSetting();
			UpAnimOverOK = 2;
		}
	}
	
	void AnimStandOver ()
	{
		// Animation-end callback that stops the animator, which Mode_OnPress requires before it
		// takes a press.
		anim.enabled = false;
	}
	
	/// <summary>
	/// Maps a lock value to the button's look: -2 hidden, -1 promoted to 0 and saved, 0 plain, odd
	/// 1/3/5/7 press state with ButtonType (v+1)/2, even 2/4/6/8 and 9 normal state with ButtonType
	/// v/2 (9 counts as 8). The number sits at y 24 up to 1 and at 22 from 2. Values outside -2..9
	/// leave the button as it was.
	/// </summary>
	void SetLevel (int LevelIndex, UIAnimationLockButton CObj, NumberShow Num)
	{
		switch (GlobalGameDate.GameLevelLock[LevelIndex])
		{
			case -2:
				CObj.ButtonType = 0;
				CObj.setNormalNo();
				if (Num != null)
				{
					Num.gameObject.SetActive(false);
					Num.transform.localPosition = CTools.getVector3(0, 24, 0);
				}
				break;
			case -1:
				GlobalGameDate.GameLevelLock[LevelIndex] = 0;
				CObj.ButtonType = 0;
				CObj.setNormalState();
				if (Num != null)
				{
					Num.gameObject.SetActive(true);
					Num.transform.localPosition = CTools.getVector3(0, 24, 0);
				}
				break;
			case 0:
				CObj.ButtonType = 0;
				CObj.setNormalState();
				if (Num != null)
				{
					Num.gameObject.SetActive(true);
					Num.transform.localPosition = CTools.getVector3(0, 24, 0);
				}
				break;
			case 1:
				CObj.ButtonType = 1;
				CObj.setPressState();
				if (Num != null)
				{
					Num.gameObject.SetActive(true);
					Num.transform.localPosition = CTools.getVector3(0, 24, 0);
				}
				break;
			case 2:
				CObj.ButtonType = 1;
				CObj.setNormalState();
				if (Num != null)
				{
					Num.gameObject.SetActive(true);
					Num.transform.localPosition = CTools.getVector3(0, 22, 0);
				}
				break;
			case 3:
				CObj.ButtonType = 2;
				CObj.setPressState();
				if (Num != null)
				{
					Num.gameObject.SetActive(true);
					Num.transform.localPosition = CTools.getVector3(0, 22, 0);
				}
				break;
			case 4:
				CObj.ButtonType = 2;
				CObj.setNormalState();
				if (Num != null)
				{
					Num.gameObject.SetActive(true);
					Num.transform.localPosition = CTools.getVector3(0, 22, 0);
				}
				break;
			case 5:
				CObj.ButtonType = 3;
				CObj.setPressState();
				if (Num != null)
				{
					Num.gameObject.SetActive(true);
					Num.transform.localPosition = CTools.getVector3(0, 22, 0);
				}
				break;
			case 6:
				CObj.ButtonType = 3;
				CObj.setNormalState();
				if (Num != null)
				{
					Num.gameObject.SetActive(true);
					Num.transform.localPosition = CTools.getVector3(0, 22, 0);
				}
				break;
			case 7:
				CObj.ButtonType = 4;
				CObj.setPressState();
				if (Num != null)
				{
					Num.gameObject.SetActive(true);
					Num.transform.localPosition = CTools.getVector3(0, 22, 0);
				}
				break;
			case 8:
			case 9:
				CObj.ButtonType = 4;
				CObj.setNormalState();
				if (Num != null)
				{
					Num.gameObject.SetActive(true);
					Num.transform.localPosition = CTools.getVector3(0, 22, 0);
				}
				break;
		}
	}
	
	public void UnLockBigLevel (int Index)
	{
		
	}
	
	/// <summary>
	/// Hides the next-level arrow and puts the level's button into ButtonType 1 press state, the
	/// same look SetLevel gives lock value 1.
	/// </summary>
	public void UnLockLevel (int Index)
	{
		NextLevelAnim.gameObject.SetActive(false);
		UIAnimationLockButton CObj = Level[Index].GetComponent<UIAnimationLockButton>();
		CObj.ButtonType = 1;
		CObj.setPressState();
	}
	
	void InitGameEnergy (int energy)
	{
	}
	
	void InitOK(GameObject button)
	{
		// Shows the final buttons and starts the energy display from the pre-reward value when an
		// energy reward is pending, otherwise from the saved energy.
		isShowJingliRusume = 1;
		for (int i = 0; i < SetVisibleObj.Length; i ++)
		{
			SetVisibleObj[i].SetActive(true);
		}
		if (CurAddJingli > 0)
		{
			InitGameEnergy(PreJingli);
		}
		else
		{
			InitGameEnergy((int)GlobalGameDate.GameEnergy);
		}
	}
	
	void EnergyOK(GameObject button)
	{
		
	}
	
	/// <summary>
	/// Runs for each landing star. In mode 0 it adds one to PreStars, in the other mode PreAddHonor
	/// to PreHonor, and redraws the label. The sound id rises as StarNumIndex falls: three stars
	/// give 42, 43, 44. At zero it marks the set finished, uploads player data and can move
	/// tutorial stage 2 on to 3.
	/// </summary>
	void AddStar (GameObject CObject)
	{
		if (m_ModeChange == 0)
		{
			
			PreStars ++;
			int GameLevelLockIsOpen = GetGameLevelLockIsOpen();
			if (GameLevelLockIsOpen == -1)
			{
				StarNum.text = PreStars + "/270";
			}
			else
			{
				StarNum.text = PreStars + "/" + GameLockLevelObj[GameLevelLockIsOpen].UnLockStars;
			}
		}
		else
		{
			PreHonor += PreAddHonor;
			int BigLevelLock = GetBigLevelLock();
			if (BigLevelLock == -1 || BigLevelLock == -2)
			{
				StarNum.text = PreHonor.ToString();
			}
			else
			{
				StarNum.text = PreHonor + "/" + HonorsLock[BigLevelLock];
			}
		}
		GlobalGameDate.SaveLevel();
		StarNumIndex -= 1;
		AnimStar.setPressStateNow(3);
		gameGui.gameMusicContronler.PlayEffectSound(44 - StarNumIndex);
		if (StarNumIndex == 0)
		{
			StarNumIndex = -1;
			
			StartCoroutine(Server_Player.UpdatePlayerDate());
			
			if (GlobalGameDate.TeachingForMainMenu == 2 && GlobalGameDate.TeachingSaveStep >= 7 && GlobalGameDate.GameMaxLevel >= 4)
			{
				GlobalGameDate.TeachingForMainMenu = 3;
			}
		}

	}
	/// <summary>
	/// When an energy reward is pending, sends one FlyJingliObj from the last played level toward
	/// the top bar's energy icon as MoveType 5. If no object is spawned (mode 1 with GameMode above
	/// 0), the in-flight flag is cleared and UpdateJingli runs at once.
	/// </summary>
	void AddMoney (GameObject CObject)
	{
		if (CurAddJingli > 0)
		{
			CurAddJingli = 0;
			int CreatNum = (int)PreJingli/5;
			int JingliAdd = (int)PreJingli%5;
			if (CreatNum == 0)
			{
				CreatNum = 1;
			}
			GameObject obj = null;
			if (m_ModeChange == 0)
			{
				obj = CreatObj(FlyJingliObj, Level[GlobalGameDate.GameLevel-1].transform.position.x, Level[GlobalGameDate.GameLevel-1].transform.position.y, Level[GlobalGameDate.GameLevel-1].transform.position.z, gameGui.GUIParent);
			}
			else if (GlobalGameDate.GameMode <= 0)
			{
				obj = CreatObj(FlyJingliObj, Level[GlobalGameDate.GameLevel-1].transform.position.x, Level[GlobalGameDate.GameLevel-1].transform.position.y, Level[GlobalGameDate.GameLevel-1].transform.position.z, gameGui.GUIParent);
			}
			if (obj == null)
			{
				GameMap_Jingli = false;
				UpdateJingli(PreJingli, CurJingli);
				return;
			}
			MoveObject controler = obj.GetComponent<MoveObject>();
			controler.isMove = true;
			controler.MoveType = 5;
			controler.SetVector(gameGui.ShowTopData.Jingli.transform.position);
		}
	}
	
	void FlyUnlimitedEnergy (GameObject CObject)
	{
		// Starts an hour (3600 s) of unlimited energy, saves it, and shows tile 79 with the
		// notice.
		GlobalGameDate.GameUnlimitedEnergy = 1;
		GlobalGameDate.GameUnlimitedEnergyTime = CTools.GetTime(GlobalGameDate.GameUnlimitedEnergyTime, DateTime.Now);
		GlobalGameDate.GameUnlimitedEnergyNow = 3600f;
		GlobalGameDate.SaveGoods();
		GameObject obj = gameGui.CreateGUIPrefab(79);
		GameTileControler controler = obj.GetComponent<GameTileControler>();
		controler.TextShow.text = "您现在正处于无限精力阶段，现在玩关卡不消耗任何精力值哦！";
		controler.TileSprite.transform.localPosition = CTools.getVector3(-16.91922f, 47.75059f, 0);
	}
	
	/// <summary>
	/// Landing callback for the energy fly object: clearing GameMap_Jingli lets LevelClick open the
	/// ready dialog again.
	/// </summary>
	void AddJingli (GameObject CObject)
	{
		MoveObject controler = CObject.GetComponent<MoveObject>();
		GameMap_Jingli = false;
		if (controler.MoveType > 0)
		{
			UpdateJingli(PreJingli, CurJingli);
		}
	}
	
	public void UpdateJingli (int preEnergy, int CurEnegy)
	{
	}
	
	/// <summary>
	/// Count-up label: MaxCountTime is Num capped at 20, and the label shows StartNum +
	/// TempCount*Num/MaxCountTime in integer math; Num 100 at count 5 shows StartNum + 25.
	/// </summary>
	void UpdateUILabel (float TempTime, int TempCount, UILabel label, int StartNum, int Num)
	{
		if (Num < 20)
		{
			MaxCountTime = Num;
		}
		else
		{
			MaxCountTime = 20;
		}
		if (TempTime < MaxCountTime)
		{
			TempTime += Time.deltaTime;
			if (TempTime >= 0.05f)
			{
				TempTime = 0;
				TempCount ++;
			}
		}
		label.text = (StartNum + TempCount * Num / MaxCountTime).ToString();
	}
	
	/// <summary>
	/// Clears all touch and slide state and makes the map clickable again; the dialog result
	/// handlers call it on close. It also refreshes the name and head.
	/// </summary>
	public void InitSize()
	{
		if (!m_init)
		{
			return;
		}
		
		premousepos = CTools.getVector3(0, 0, 0);
		curmousepos = CTools.getVector3(0, 0, 0);
		offset = CTools.getVector3(0, 0, 0);
		
		newpos = Vector3.zero;
		newposMovespeed = 0;
		MouseTouchTimes = 0;
		isPress = false;
		isSlide = 0;
		
		CTools.SetBoxCollider(this.gameObject, true);
		CTools.SetButtonCanOnClick(this.gameObject, true);
		m_initMove = true;
		
		NameShow.text = "昵称：" + GlobalGameDate.PlayerName;
		MyHead.Init((int)GlobalGameDate.PlayerHead);
	}
	
	public void SetReadyAutoTime ()
	{
		ReadyAutoTime -= 1;
	}
	
	void Mode_Change (GameObject button)
	{
	}
	
	void Mode_OnPress (GameObject button, bool press)
	{
		// During teaching only tutorial step 25/8 is handled here, moving it to 9; any other press
		// nudges the hint animation.
		if (GlobalGameDate.IsInTeaching)
		{
			if (GlobalGameDate.TeachingSaveStepForMainMenu == 25 && GlobalGameDate.TeachingStep == 8)
			{
				TeachObj.TextShow.gameObject.SetActive(false);
				TeachObj.SetAnimBgClose();
				TeachObj.AnimBg.transform.parent = TeachObj.bg1.transform;
				TeachObj.AnimShowTextArray[0].setPressState1();
				GlobalGameDate.TeachingStep = 9;
			}
			else if (TeachObj != null)
			{
				if (TeachObj.Anim.curAnimName == TeachObj.Anim.anim_normal)
				{
					TeachObj.Anim.setNormalState1();
				}
			}
			return;
		}
		if (!AnimPlayOver)
		{
			return;
		}
		if (press)
		{
			// Presses count only while the animator is off; both modes register the same press.
			if (!anim.enabled)
			{
				if (m_ModeChange == 0)
				{
					gameGui.gameMusicContronler.PlayEffectSound(45);
					
					isPressModeSelect = true;
					PressModeSelect = true;
				}
				else if (m_ModeChange == 1)
				{
					gameGui.gameMusicContronler.PlayEffectSound(45);
					
					isPressModeSelect = true;
					PressModeSelect = true;
				}
			}
		}
		else
		{
			PressModeSelect = false;
		}
	}
	
	void LockLevelOnClick (GameObject button)
	{
		// The level comes from the parent's name: a parent "Level37" gives 37.
		int LevelIndex = int.Parse(button.transform.parent.name.Substring(5, button.transform.parent.name.Length - 5));
		
		// Opens prefab 64 for the level only when its lock value is at most 0, i.e. not yet open,
		// and blocks map clicks while it is up.
		if (GlobalGameDate.GameLevelLock[LevelIndex - 1] <= 0)
		{
			GlobalGameDate.GameMode = 0;
			GlobalGameDate.GameLevel = LevelIndex;
			GlobalGameDate.GameMatch = 0;
			GameObject obj = gameGui.CreateGUIPrefab(64);
			GameNextLevelLockControler controler = obj.GetComponent<GameNextLevelLockControler>();
			controler.CobjControler = this.gameObject;
			controler.TypeId = 0;
			controler.InitStart();
			CTools.SetButtonCanOnClick(this.gameObject, false);
		}
	}
	
	void LevelClick (GameObject button)
	{
		// A button named "Level12" gives level 12.
		int LevelIndex = int.Parse(button.name.Substring(5, button.name.Length - 5));
		if (GlobalGameDate.IsInTeaching)
		{
			// During teaching only a tap on level 1 at stage 0 step 5 passes; any other tap nudges
			// the hint and stops here.
			if (!(GlobalGameDate.TeachingForMainMenu == 0 && LevelIndex == 1 && GlobalGameDate.TeachingStep == 5))
			{
				if (TeachObj != null)
				{
					if (TeachObj.Anim.curAnimName == TeachObj.Anim.anim_normal)
					{
						TeachObj.Anim.setNormalState1();
					}
				}
				return;
			}
		}
		// That tutorial tap only moves to step 6 and plays the hint; LateUpdate opens the ready
		// dialog for level 1 once the hint finishes.
		if (GlobalGameDate.TeachingForMainMenu == 0 && GlobalGameDate.TeachingStep == 5)
		{
			GlobalGameDate.TeachingStep = 6;
			TeachObj.TextShow.gameObject.SetActive(false);
			TeachObj.AnimBg.setPressState1();
			return;
		}
		// Lock value 2 or more means the level is playable, and the ready dialog opens unless an
		// energy reward is still flying.
		if (GlobalGameDate.GameLevelLock[LevelIndex - 1] >= 2)
		{
			if (!GameMap_Jingli)
			{
				GlobalGameDate.GameMode = 0;
				GlobalGameDate.GameLevel = LevelIndex;
				GlobalGameDate.GameMatch = 0;
				GameObject obj1 = gameGui.UI_GameReady();
				GameReadyControler controler1 = obj1.GetComponent<GameReadyControler>();
				controler1.mapControler = this;
				controler1.ControlerObj = null;
				controler1.gameRun = null;
				GameReadyControler.FromGameRun = 0;
				CTools.SetButtonCanOnClick(this.gameObject, false);
			}
		}
	}
	
	void SetNumShowAnim (NumberShow Num, int LevelIndex)
	{
		// Settled levels (lock 2 or more) put the number at y 22 with Normal2; others use y 24
		// with Normal1.
		if (Num != null)
		{
			if (GlobalGameDate.GameLevelLock[LevelIndex] >= 2)
			{
				Num.transform.localPosition = CTools.getVector3(0, 22, 0);
				Num.SetAnim_Normal2();
			}
			else
			{
				Num.transform.localPosition = CTools.getVector3(0, 24, 0);
				Num.SetAnim_Normal1();
			}
		}
	}
	
	void LevelLockClick (GameObject button)
	{
		// Lock taps are ignored during teaching apart from nudging the hint.
		if (GlobalGameDate.IsInTeaching)
		{
			if (TeachObj != null)
			{
				if (TeachObj.Anim.curAnimName == TeachObj.Anim.anim_normal)
				{
					TeachObj.Anim.setNormalState1();
				}
			}
			return;
		}

		switch (button.name)
		{
		case "LevelLock1":
			// With enough stars the region's button is unlocked in place; otherwise prefab 45
			// opens for that region and map clicks are blocked. The five cases differ only in
			// region index, and other names do nothing.
			if (GlobalGameDate.GameStars >= GameLockLevelObj[0].UnLockStars)
			{
				GameLockLevelObj[0].ShowButton.SetIsLock(false);
				GameLockLevelObj[0].ShowButton.setPressState();
				GlobalGameDate.ClearLevelLockFriendId();
			}
			else
			{
				CTools.SetButtonCanOnClick(this.gameObject, false);
				GameObject obj = gameGui.CreateGUIPrefab(45);
				GameLevelLockControler controler = obj.GetComponent<GameLevelLockControler>();
				controler.MapControler = this;
				controler.LockLevelControler = GameLockLevelObj[0];
				controler.InitStart();
			}
			break;
		case "LevelLock2":
			if (GlobalGameDate.GameStars >= GameLockLevelObj[1].UnLockStars)
			{
				GameLockLevelObj[1].ShowButton.SetIsLock(false);
				GameLockLevelObj[1].ShowButton.setPressState();
				GlobalGameDate.ClearLevelLockFriendId();
			}
			else
			{
				CTools.SetButtonCanOnClick(this.gameObject, false);
				GameObject obj = gameGui.CreateGUIPrefab(45);
				GameLevelLockControler controler = obj.GetComponent<GameLevelLockControler>();
				controler.MapControler = this;
				controler.LockLevelControler = GameLockLevelObj[1];
				controler.InitStart();
			}
			break;
		case "LevelLock3":
			if (GlobalGameDate.GameStars >= GameLockLevelObj[2].UnLockStars)
			{
				GameLockLevelObj[2].ShowButton.SetIsLock(false);
				GameLockLevelObj[2].ShowButton.setPressState();
				GlobalGameDate.ClearLevelLockFriendId();
			}
			else
			{
				CTools.SetButtonCanOnClick(this.gameObject, false);
				GameObject obj = gameGui.CreateGUIPrefab(45);
				GameLevelLockControler controler = obj.GetComponent<GameLevelLockControler>();
				controler.MapControler = this;
				controler.LockLevelControler = GameLockLevelObj[2];
				controler.InitStart();
			}
			break;
		case "LevelLock4":
			if (GlobalGameDate.GameStars >= GameLockLevelObj[3].UnLockStars)
			{
				GameLockLevelObj[3].ShowButton.SetIsLock(false);
				GameLockLevelObj[3].ShowButton.setPressState();
				GlobalGameDate.ClearLevelLockFriendId();
			}
			else
			{
				CTools.SetButtonCanOnClick(this.gameObject, false);
				GameObject obj = gameGui.CreateGUIPrefab(45);
				GameLevelLockControler controler = obj.GetComponent<GameLevelLockControler>();
				controler.MapControler = this;
				controler.LockLevelControler = GameLockLevelObj[3];
				controler.InitStart();
			}
			break;
		case "LevelLock5":
			if (GlobalGameDate.GameStars >= GameLockLevelObj[4].UnLockStars)
			{
				GameLockLevelObj[4].ShowButton.SetIsLock(false);
				GameLockLevelObj[4].ShowButton.setPressState();
				GlobalGameDate.ClearLevelLockFriendId();
			}
			else
			{
				CTools.SetButtonCanOnClick(this.gameObject, false);
				GameObject obj = gameGui.CreateGUIPrefab(45);
				GameLevelLockControler controler = obj.GetComponent<GameLevelLockControler>();
				controler.MapControler = this;
				controler.LockLevelControler = GameLockLevelObj[4];
				controler.InitStart();
			}
			break;
		}
	}
	
	void FlushButtononClick (GameObject button)
	{
	}
	
	void ButtonShowClick (GameObject button)
	{
		// Buttons stay inert until AnimPlayOver.
		if (!AnimPlayOver)
		{
			return;
		}
		if (GlobalGameDate.IsInTeaching)
		{
			// In the step-50 tutorial only FriendsButton at step 3 counts, moving to step 4; other
			// taps nudge the hint.
			if (GlobalGameDate.IsInTeaching && GlobalGameDate.TeachingSaveStepForMainMenu == 50 && (button.name == "FriendsButton" && GlobalGameDate.TeachingStep == 3))
			{
				GlobalGameDate.TeachingStep = 4;
				TeachObj.TextShow.gameObject.SetActive(false);
				TeachObj.Anim.gameObject.SetActive(false);
				TeachObj.SetAnimBgClose();
				TeachObj.AnimShowTextArray[0].setPressState1();
			}
			else if (TeachObj != null)
			{
				if (TeachObj.Anim.curAnimName == TeachObj.Anim.anim_normal)
				{
					TeachObj.Anim.setNormalState1();
				}
			}
			return;
		}
		switch (button.name)
		{
		case "StoresButton":
			GameObject go = gameGui.ShowGameShop();
			GameShopControler controler = go.GetComponent<GameShopControler>();
			break;
		case "JingliButton":
			break;
		case "GoldButton":
			gameGui.GoldShophGame();
			break;
		case "SettingButton":
			GameObject obj1 = gameGui.ShowGameSetting();
			CTools.SetButtonCanOnClick(this.gameObject, false);
			GameSettingControler controler1 = obj1.GetComponent<GameSettingControler>();
			controler1.MapControler = this;
			break;
		case "RegistrationButton":
			GameObject obj = gameGui.ShowGameSignIn();
			CTools.SetButtonCanOnClick(this.gameObject, false);
			GameSignInControler controler2 = obj.GetComponent<GameSignInControler>();
			controler2.MapControler = this;
			break;
		case "GetRewardButton":
			CTools.SetButtonCanOnClick(this.gameObject, false);
			GameObject getReward = gameGui.CreateGUIPrefab(110);
			GameDayRewardControler control_day = getReward.GetComponent<GameDayRewardControler>();
			control_day.CobjControler = this.gameObject;
			// The reward type is capped at the last index of GetRewardTime: GameGetReward 7 with
			// five entries gives 4.
			if (GlobalGameDate.GameGetReward >= GameDayRewardControler.GetRewardTime.Length)
			{
				control_day.TypeId = GameDayRewardControler.GetRewardTime.Length - 1;
			}
			else
			{
				control_day.TypeId = (int)GlobalGameDate.GameGetReward;
			}
			break;
		case "LotteryButton":
			CTools.SetButtonCanOnClick(this.gameObject, false);
			GameObject obj_choujiang = gameGui.CreateGUIPrefab(53);
			GameLotteryControler control_lotteryLove = obj_choujiang.GetComponent<GameLotteryControler>();
			control_lotteryLove.CobjControler = this.gameObject;
			control_lotteryLove.isClose = -1;
			break;
		case "FriendsButton":
			gameGui.ShowGameFriend();
			break;
		case "FlushButton":
			GameObject flush = gameGui.FirstFlushGame();
			GameFirstFlush controler8 = flush.GetComponent<GameFirstFlush>();
			controler8.MapControler = this;
			break;
		case "LettersButton":
			gameGui.ShowGameMail();
			break;
		case "StarsButton":
			// This case switches off the map's box collider instead of its click flag.
			CTools.SetBoxCollider(this.gameObject, false);
			GameObject star = gameGui.CreateGUIPrefab(48);
			GameGetFriendHelpControler controller111 = star.GetComponent<GameGetFriendHelpControler>();
			controller111.TypeId = 2;
			controller111.ControlerObj = this.gameObject;
			break;
		case "MoneyButton":
			GameObject obj3 = gameGui.ShowGameShop();
			GameShopControler controler3 = obj3.GetComponent<GameShopControler>();
			break;
		case "TaskButton":
			// Offline the dialog result handlers are named by string; result = 1 tells them this
			// was the network prompt.
			if (Server_Player.UpdateOK <= 0)
			{
				result = 1;
				gameGui.UI_SureBuy(this.gameObject, 28, "需要联网的哦,哼哧哼哧~~", 100, "UI_SureDialog_ResultOK", "UI_SureDialog_ResultCancel");
			}
			else
			{
				GameObject obj_box = gameGui.CreateGUIPrefab(54);
				CTools.SetButtonCanOnClick(this.gameObject, false);
				GameJewelControler controler_box = obj_box.GetComponent<GameJewelControler>();
				controler_box.MapControler = this;
				controler_box.TypeId = (int)GlobalGameDate.Game_MatchType;
			}
			break;
		case "DayTaskButton":
			GameObject obj6 = gameGui.CreateGUIPrefab(74);
			CTools.SetButtonCanOnClick(this.gameObject, false);
			GameDayTaskControler controler6 = obj6.GetComponent<GameDayTaskControler>();
			controler6.CobjControler = this.gameObject;
			break;
		case "LevelTaskButton":
			GameObject obj7 = gameGui.CreateGUIPrefab(146);
			CTools.SetButtonCanOnClick(this.gameObject, false);
			GameLevelTaskControler controler7 = obj7.GetComponent<GameLevelTaskControler>();
			controler7.CobjControler = this.gameObject;
			break;
		}
	}
	
	void BigLevelClick (GameObject button)
	{
		
	}
	
	void BigLevelAnimOver(GameObject CObject)
	{
		// BigLevel2 and BigLevel3 save their big-level lock as 2 and redraw the honor label
		// against the next target.
		switch(CObject.name)
		{
		case "BigLevel1":
			break;
		case "BigLevel2":
			GlobalGameDate.GameBigLevelLock[1] = 2;
			GlobalGameDate.SaveLevel();
			int BigLevelLock = GetBigLevelLock();
			if (BigLevelLock == -1 || BigLevelLock == -2)
			{
				StarNum.text = GlobalGameDate.GameHonors.ToString();
			}
			else
			{
				StarNum.text = GlobalGameDate.GameHonors + "/" + HonorsLock[BigLevelLock];
			}
			break;
		case "BigLevel3":
			GlobalGameDate.GameBigLevelLock[2] = 2;
			GlobalGameDate.SaveLevel();
			int BigLevelLock1 = GetBigLevelLock();
			if (BigLevelLock1 == -1 || BigLevelLock1 == -2)
			{
				StarNum.text = GlobalGameDate.GameHonors.ToString();
			}
			else
			{
				StarNum.text = GlobalGameDate.GameHonors + "/" + HonorsLock[BigLevelLock1];
			}
			break;
		case "BigLevel4":
			break;
		}
	}
	
	/// <summary>
	/// Spawns Length stars under the button at x -30 + 30*i, with even ones 8 units lower: three
	/// stars sit at (-30,52), (0,60), (30,52). Each curves toward a point 120 left of and 60 above
	/// AnimStar, 0.5 s after the one before. StarNumIndex starts AddStar's countdown; with Length 0
	/// no star spawns.
	/// </summary>
	void InitStar (GameObject button, int Length)
	{
		float LeftOutside = 0, Top = 0;
		LeftOutside = -30;
		for (int i = 0; i < Length; i ++)
		{
			if (i % 2 == 0)
			{
				Top = -8;
			}
			else
			{
				Top = 0;
			}
			GameObject obj = CreatObj(StarObj, (LeftOutside + 30 * i), (60 + Top), 0, button.transform);
			MoveObject controler = obj.GetComponent<MoveObject>();
			controler.isMove = true;
			controler.SetCurve(CTools.getVector3(AnimStar.transform.position.x - 120, AnimStar.transform.position.y + 60, AnimStar.transform.position.z), i * 0.5f);
		}
		StarNumIndex = Length;
		AnimStar.setPressStateNow(1);
		PressStarNum = -100;
	}
	
	/// <summary>
	/// Runs when a checkpoint level (10, 25, 40, 55, 70) first reaches lock value 2: it marks
	/// regions 0-4 as state 1 and shows their lock object, unlocks it in place if stars already
	/// suffice, then redraws the label and saves.
	/// </summary>
	void UpdateLevelLockObj (int Index)
	{
		switch (Index)
		{
		case 10:
			GlobalGameDate.GameLevelLockIsOpen[0] = 1;
			GameLockLevelObj[0].gameObject.SetActive(true);
			if (GlobalGameDate.GameStars >= GameLockLevelObj[0].UnLockStars)
			{
				GameLockLevelObj[0].ShowButton.SetIsLock(false);
				GameLockLevelObj[0].ShowButton.setPressState();
				GlobalGameDate.ClearLevelLockFriendId();
			}
			break;
		case 25:
			GlobalGameDate.GameLevelLockIsOpen[1] = 1;
			GameLockLevelObj[1].gameObject.SetActive(true);
			if (GlobalGameDate.GameStars >= GameLockLevelObj[1].UnLockStars)
			{
				GameLockLevelObj[1].ShowButton.SetIsLock(false);
				GameLockLevelObj[1].ShowButton.setPressState();
				GlobalGameDate.ClearLevelLockFriendId();
			}
			break;
		case 40:
			GlobalGameDate.GameLevelLockIsOpen[2] = 1;
			GameLockLevelObj[2].gameObject.SetActive(true);
			if (GlobalGameDate.GameStars >= GameLockLevelObj[2].UnLockStars)
			{
				GameLockLevelObj[2].ShowButton.SetIsLock(false);
				GameLockLevelObj[2].ShowButton.setPressState();
				GlobalGameDate.ClearLevelLockFriendId();
			}
			break;
		case 55:
			GlobalGameDate.GameLevelLockIsOpen[3] = 1;
			GameLockLevelObj[3].gameObject.SetActive(true);
			if (GlobalGameDate.GameStars >= GameLockLevelObj[3].UnLockStars)
			{
				GameLockLevelObj[3].ShowButton.SetIsLock(false);
				GameLockLevelObj[3].ShowButton.setPressState();
				GlobalGameDate.ClearLevelLockFriendId();
			}
			break;
		case 70:
			GlobalGameDate.GameLevelLockIsOpen[4] = 1;
			GameLockLevelObj[4].gameObject.SetActive(true);
			if (GlobalGameDate.GameStars >= GameLockLevelObj[4].UnLockStars)
			{
				GameLockLevelObj[4].ShowButton.SetIsLock(false);
				GameLockLevelObj[4].ShowButton.setPressState();
				GlobalGameDate.ClearLevelLockFriendId();
			}
			break;
		}
		int GameLevelLockIsOpen = GetGameLevelLockIsOpen();
		if (GameLevelLockIsOpen == -1)
		{
			StarNum.text = GlobalGameDate.GameStars + "/270";
		}
		else
		{
			StarNum.text = GlobalGameDate.GameStars + "/" + GameLockLevelObj[GameLevelLockIsOpen].UnLockStars;
		}
		GlobalGameDate.SaveLevel();
	}
	
	/// <summary>
	/// Callback when a level button's reveal ends. It awards new stars, advances the level's lock
	/// value from odd to even unless m_GameLockLevel says not to, and then either continues a
	/// region reveal or opens the next level. When the level has just become playable (value 2), it
	/// may open a region and schedule the scroll and ready dialog.
	/// </summary>
	void LevelShowOK (GameObject button)
	{
		// Tutorial stage 0 step 2 only shows level 1's number and moves to step 3.
		if (GlobalGameDate.IsInTeaching && GlobalGameDate.TeachingForMainMenu == 0 && GlobalGameDate.TeachingStep == 2)
		{
			UIAnimationLockButton controler = Level[0].gameObject.GetComponent<UIAnimationLockButton>();
			controler.Num.gameObject.SetActive(true);
			GlobalGameDate.TeachingStep = 3;
			return;
		}
		int AddStarNumID = 0;
		int LevelIndex = int.Parse(button.name.Substring(5, button.name.Length - 5));
		int PreAdd = GlobalGameDate.GameLevelStar[LevelIndex - 1];
		// Lock 3, 5 and 7 mean 1, 2 and 3 stars; only the gain over the old best is added. A best
		// of 1 raised by lock 7 spawns two stars and adds 2, with PreStars keeping the old total
		// for AddStar to count from.
		if (GlobalGameDate.GameLevelLock[LevelIndex - 1] == 3)
		{
			//获得1个星
			GlobalGameDate.GameLevelStar[LevelIndex - 1] = 1;
			InitStar(button, GlobalGameDate.GameLevelStar[LevelIndex - 1] - PreAdd);
			PreStars = GlobalGameDate.GameStars;
			GlobalGameDate.GameStars += (GlobalGameDate.GameLevelStar[LevelIndex - 1] - PreAdd);
		}
		else if (GlobalGameDate.GameLevelLock[LevelIndex - 1] == 5)
		{
			//获得2个星
			GlobalGameDate.GameLevelStar[LevelIndex - 1] = 2;
			InitStar(button, GlobalGameDate.GameLevelStar[LevelIndex - 1] - PreAdd);
			PreStars = GlobalGameDate.GameStars;
			GlobalGameDate.GameStars += (GlobalGameDate.GameLevelStar[LevelIndex - 1] - PreAdd);
		}
		else if (GlobalGameDate.GameLevelLock[LevelIndex - 1] == 7)
		{
			//获得3个星
			GlobalGameDate.GameLevelStar[LevelIndex - 1] = 3;
			InitStar(button, GlobalGameDate.GameLevelStar[LevelIndex - 1] - PreAdd);
			PreStars = GlobalGameDate.GameStars;
			GlobalGameDate.GameStars += (GlobalGameDate.GameLevelStar[LevelIndex - 1] - PreAdd);
		}
		// m_GameLockLevel is set by a reveal step that met a level already past its pending state,
		// so that one call skips the increment and clears the flag.
		if (!m_GameLockLevel)
		{
			GlobalGameDate.GameLevelLock[LevelIndex - 1] += 1;
		}
		m_GameLockLevel = false;
		UIAnimationLockButton CObj = Level[LevelIndex-1].gameObject.GetComponent<UIAnimationLockButton>();
		if (GlobalGameDate.GameLevelLock[LevelIndex-1] >= 1 && CObj.Num != null)
		{
			CObj.Num.gameObject.SetActive(true);
		}
		SetNumShowAnim (CObj.Num, LevelIndex - 1);
		
		if (LockLevelObjShow > 0)
		{
			if (GlobalGameDate.GameLevelLock[LevelIndex-1] >= 0 && CObj.Num != null)
			{
				CObj.Num.gameObject.SetActive(true);
			}
			SetNumShowAnim (CObj.Num, LevelIndex - 1);
			// Each call shows the region's next level (Level[InitIndex]), promotes -2 to -1 and
			// plays its press state; once InitIndex reaches GameLockLength_Max, the next region's
			// lock object is shown, this region is marked 2 and the reveal ends.
			if (GameLockLevelObj[LockLevelObjShow-1].InitIndex < GameLockLevelObj[LockLevelObjShow-1].GameLockLength_Max)
			{
				Level[GameLockLevelObj[LockLevelObjShow-1].InitIndex].gameObject.SetActive(true);
				CTools.SetSkeletonAnimation(Level[GameLockLevelObj[LockLevelObjShow-1].InitIndex].gameObject);
				int LevelIndex1 = int.Parse(Level[GameLockLevelObj[LockLevelObjShow-1].InitIndex].name.Substring(5, Level[GameLockLevelObj[LockLevelObjShow-1].InitIndex].name.Length - 5));
				if (GlobalGameDate.GameLevelLock[LevelIndex1 - 1] == -2)
				{
					GlobalGameDate.GameLevelLock[LevelIndex1 - 1] = -1;
					m_GameLockLevel = false;
				}
				else
				{
					m_GameLockLevel = true;
				}
				Level[GameLockLevelObj[LockLevelObjShow-1].InitIndex].GetComponent<UIAnimationLockButton>().setPressState();
				GameLockLevelObj[LockLevelObjShow-1].InitIndex += 1;
			}
			else
			{
				if (LockLevelObjShow < GameLockLevelObj.Length)
				{
					GameLockLevelObj[LockLevelObjShow].gameObject.SetActive(true);
					CTools.SetSkeletonAnimation(GameLockLevelObj[LockLevelObjShow].gameObject);
					GameLockLevelObj[LockLevelObjShow].ShowButton.setPressState();
				}
				GlobalGameDate.GameLevelLockIsOpen[LockLevelObjShow - 1] = 2;
				LockLevelObjShow = 0;
			}
		}
		else
		{
			if (LevelIndex < 90)
			{
				// The next level opens (value +1, e.g. 0 to 1) when this level is cleared (3 or
				// more) and the next is 0, or when the next is -1 or -2; isOpenLock limits this to
				// once per visit.
				if (((GlobalGameDate.GameLevelLock[LevelIndex - 1] >= 3 && GlobalGameDate.GameLevelLock[LevelIndex] == 0) || GlobalGameDate.GameLevelLock[LevelIndex] == -1 || GlobalGameDate.GameLevelLock[LevelIndex] == -2))
				{
					if (!isOpenLock)
					{
						GlobalGameDate.GameLevelLock[LevelIndex] += 1;
						UIAnimationLockButton controler1 = Level[LevelIndex].gameObject.GetComponent<UIAnimationLockButton>();
						SetLevel (LevelIndex, controler1, controler1.Num);
					}
				}
			}
		}
		isOpenLock = true;
		
		
		GlobalGameDate.SaveLevel();
		if (GlobalGameDate.GameLevelLock[LevelIndex-1] == 2)
		{
			if (LevelIndex == 10 || LevelIndex == 25 || LevelIndex == 40 || LevelIndex == 55 || LevelIndex == 70)
			{
				UpdateLevelLockObj(LevelIndex);
			}
			int PreLevelIndex = LevelIndex - 1;
			// Finishing level 11 checks level 10: if region 0 is not yet in state 2 the head and
			// scroll wait, because that level still sits behind a lock.
			bool isWaitLockOpen = (PreLevelIndex == 10 && GlobalGameDate.GameLevelLockIsOpen[0] < 2)
				|| (PreLevelIndex == 25 && GlobalGameDate.GameLevelLockIsOpen[1] < 2)
				|| (PreLevelIndex == 40 && GlobalGameDate.GameLevelLockIsOpen[2] < 2)
				|| (PreLevelIndex == 55 && GlobalGameDate.GameLevelLockIsOpen[3] < 2)
				|| (PreLevelIndex == 70 && GlobalGameDate.GameLevelLockIsOpen[4] < 2);
			if (!isWaitLockOpen)
			{
				int GameLevel = GlobalGameDate.GameLevel - 1;
				GameLevel = LevelIndex - 1;
				MyHead.Init((int)GlobalGameDate.PlayerHead);
				MyHead.SetPosition(Level[GameLevel].transform);
				MapMove = LevelIndex;
				ReadyAutoShow = LevelIndex;
				// Target map y is the current y minus the world-space gap between this level and
				// the one before (the same level for the first), so the map scrolls by one step.
				MapMovePos = MoveMapObject.transform.localPosition.y - (Level[GameLevel].transform.position.y - Level[GameLevel > 0 ? GameLevel - 1 : GameLevel].transform.position.y);
			}
		}
	}
	
	void LevelLockShowOK (GameObject button)
	{
		// Maps the lock button to its 1-based region, hides it, marks the region 2 (both branches
		// set the same value) and starts the reveal at Level[InitIndex - 1].
		switch (button.name)
		{
		case "LevelLock1":
			LockLevelObjShow = 1;
			break;
		case "LevelLock2":
			LockLevelObjShow = 2;
			break;
		case "LevelLock3":
			LockLevelObjShow = 3;
			break;
		case "LevelLock4":
			LockLevelObjShow = 4;
			break;
		case "LevelLock5":
			LockLevelObjShow = 5;
			break;
		}
		GameLockLevelObj[LockLevelObjShow-1].gameObject.SetActive(false);
		if (LockLevelObjShow < 5)
		{
			GlobalGameDate.GameLevelLockIsOpen[LockLevelObjShow - 1] = 2;
		}
		else
		{
			GlobalGameDate.GameLevelLockIsOpen[LockLevelObjShow - 1] = 2;
		}
		Level[GameLockLevelObj[LockLevelObjShow-1].InitIndex - 1].gameObject.SetActive(true);
		CTools.SetSkeletonAnimation(Level[GameLockLevelObj[LockLevelObjShow-1].InitIndex - 1].gameObject);
		int LevelIndex = int.Parse(Level[GameLockLevelObj[LockLevelObjShow-1].InitIndex - 1].name.Substring(5, Level[GameLockLevelObj[LockLevelObjShow-1].InitIndex - 1].name.Length - 5));
		// An unopened first level (-2 to 0) becomes 1 (pending appear, ButtonType 1) when the
		// level before it is cleared (3 or more), otherwise -1; value 1 stays; anything higher
		// sets m_GameLockLevel so the next LevelShowOK does not increment it.
		if (GlobalGameDate.GameLevelLock[LevelIndex - 1] == -2 || GlobalGameDate.GameLevelLock[LevelIndex - 1] == -1 || GlobalGameDate.GameLevelLock[LevelIndex - 1] == 0)
		{
			if (GlobalGameDate.GameLevelLock[LevelIndex - 2] >= 3)
			{
				Level[GameLockLevelObj[LockLevelObjShow-1].InitIndex - 1].GetComponent<UIAnimationLockButton>().ButtonType = 1;
				GlobalGameDate.GameLevelLock[LevelIndex - 1] = 1;
			}
			else
			{
				GlobalGameDate.GameLevelLock[LevelIndex - 1] = -1;
			}
			m_GameLockLevel = false;
		}
		else if (GlobalGameDate.GameLevelLock[LevelIndex - 1] == 1)
		{
			GlobalGameDate.GameLevelLock[LevelIndex - 1] = 1;
			m_GameLockLevel = false;
		}
		else
		{
			m_GameLockLevel = true;
		}
		Level[GameLockLevelObj[LockLevelObjShow-1].InitIndex - 1].GetComponent<UIAnimationLockButton>().setPressState();
		GlobalGameDate.SaveLevel();
	}
	
	// Update is called once per frame
	void LateUpdate()
	{
		// Runs the first tutorial (stage 0) and the step-50 friend tutorial as a chain of steps,
		// each waiting on a hint animation or a tap and only while ExitButton is clickable.
		if (!m_init)
		{
			return;
		}
		if (!CTools.GetCanOnClick(ExitButton))
		{
			return;
		}
		// Step 0 creates hint prefab 32 pinned to level 1, with its parts hidden until later
		// steps.
		if (!GlobalGameDate.IsInTeaching && GlobalGameDate.TeachingForMainMenu == 0 && AnimPlayOver)
		{
			GlobalGameDate.IsInTeaching = true;
			if (GlobalGameDate.TeachingStep == 0)
			{
				GlobalGameDate.TeachingStep = 1;
				GameTalkingData.getInstance().OnEvent("GameTeachStep", "TeachStep" , "5");
				GameObject obj = gameGui.CreateGUIPrefabNoInList(32);
				TeachObj = obj.GetComponent<GameTileTeachControler>();
				TeachObj.bg1.transform.parent = Level[0].transform;
				TeachObj.bg.transform.localPosition = CTools.getVector3(0,-120,0);
				TeachObj.TextShow.text = "[520f0f]请点击[-][ff0000]关卡图标[-][520f0f]开始游戏[-]";
				TeachObj.TextShow.gameObject.SetActive(false);
				
				TeachObj.bg1.transform.localPosition = CTools.getVector3(0, 40, 0);
				TeachObj.PetAnim.gameObject.SetActive(false);
				TeachObj.Anim.gameObject.SetActive(false);
				TeachObj.bg1.gameObject.SetActive(false);
				TeachObj.Anim.transform.parent = Level[0].transform;
				TeachObj.Anim.transform.localPosition = CTools.getVector3(66,-108,0);
				
			}
		}
		else if (GlobalGameDate.IsInTeaching && GlobalGameDate.TeachingForMainMenu == 0 && GlobalGameDate.TeachingStep == 1 && !TeachObj.GetMove())
		{
			GlobalGameDate.TeachingStep = 2;
			UIAnimationLockButton controler = Level[0].gameObject.GetComponent<UIAnimationLockButton>();
			controler.ButtonType = 1;
			controler.setPressState(controler.anim_pressAppear);
			controler.Num.gameObject.SetActive(false);
		}
		else if (GlobalGameDate.IsInTeaching && GlobalGameDate.TeachingForMainMenu == 0 && GlobalGameDate.TeachingStep == 3)
		{
			GlobalGameDate.TeachingStep = 4;
			TeachObj.bg1.gameObject.SetActive(true);
			TeachObj.TextShow.gameObject.SetActive(false);
		}
		else if (GlobalGameDate.IsInTeaching && GlobalGameDate.TeachingForMainMenu == 0 && GlobalGameDate.TeachingStep == 4 && TeachObj.AnimBg.isNormal())
		{
			GlobalGameDate.TeachingStep = 5;
		}
		else if (GlobalGameDate.IsInTeaching && GlobalGameDate.TeachingForMainMenu == 0 && GlobalGameDate.TeachingStep == 6 && TeachObj.AnimBg.isNormal())
		{
			GlobalGameDate.TeachingStep = 7;
			TeachObj.bg1.transform.parent = TeachObj.transform;
			TeachObj.bg1.transform.localPosition = CTools.getVector3(0, -120, 0);
			TeachObj.Anim.transform.parent = TeachObj.transform;
			TeachObj.bg1.gameObject.SetActive(false);
			GameObject.Destroy(TeachObj.gameObject);
			TeachObj = null;
			if (!GameMap_Jingli)
			{
				GlobalGameDate.GameMode = 0;
				GlobalGameDate.GameLevel = 1;
				GlobalGameDate.GameMatch = 0;
				GameObject obj1 = gameGui.UI_GameReady();
				GameReadyControler controler1 = obj1.GetComponent<GameReadyControler>();
				controler1.mapControler = this;
				controler1.ControlerObj = null;
				controler1.gameRun = null;
				GameReadyControler.FromGameRun = 0;
				CTools.SetButtonCanOnClick(this.gameObject, false);
			}
		}
		else if (GlobalGameDate.IsInTeaching && GlobalGameDate.TeachingSaveStepForMainMenu == 50 && GlobalGameDate.TeachingStep == 4 && TeachObj.AnimShowTextArray[0].isNormal())
		{
			TeachObj.AnimShowTextArray[0].gameObject.SetActive(false);
			GlobalGameDate.TeachingStep = 5;
			TeachObj.SetMoveUISprite(1500, CTools.getVector3(0, 800, 0), CTools.getVector3(0, -700, 0), 1500);
		}
		else if (GlobalGameDate.IsInTeaching && GlobalGameDate.TeachingSaveStepForMainMenu == 50 && GlobalGameDate.TeachingStep == 5 && !TeachObj.GetMove())
		{
			GlobalGameDate.TeachingStep = 6;
			GameObject.Destroy(TeachObj.gameObject);
			TeachObj = null;
			
			GlobalGameDate.TeachingSaveStepForMainMenu = 55;
			gameGui.ShowGameFriend();
		}
	}
	
	/// <summary>
	/// True when any box is unclaimed (0) and its diamond threshold is reached: 60 diamonds with
	/// box 0 claimed and box 1 (30) open gives true. The loop follows Game_MatchGetBox's length,
	/// indexing DiamondGetBox by the same index.
	/// </summary>
	public bool GetBoxOpen ()
	{
		for (int i = 0; i < GlobalGameDate.Game_MatchGetBox.Length; i ++)
		{
			if (GlobalGameDate.Game_MatchGetBox[i] == 0 && GlobalGameDate.Game_Diamond >= DiamondGetBox[i])
			{
				return true;
			}
		}
		return false;
	}
	
	public void UpdateJewelButton ()
	{
	}
	
	public void UpdateDayTaskButton ()
	{
	}
	
	public void SetMInit()
	{
		// Clearing it makes Update, LateUpdate, InitStart and InitSize return at once.
		m_init = false;
	}

	// Update is called once per frame
	void Update()
	{
		// Per-frame driver. In order it sets AnimPlayOver after 0.5 s, the level-task timer and
		// badge, the jewel refresh, touch input, the save upload and the star reset. Everything
		// after that needs ExitButton clickable: level-up cleanup, tutorial steps, the rank
		// dialog, the animation chain, reward crediting, money count-up, map scrolling, popups and
		// the back key.
		if (!m_init)
		{
			return;
		}
		if (gameMapTime < 0.5f)
		{
			gameMapTime += Time.deltaTime;
			if (gameMapTime >= 0.5f)
			{
				if (!AnimPlayOver)
				{
					AnimPlayOver = true;
				}
			}
		}
		
		//关卡任务剩余时间
		if (GlobalGameDate.GameLevelTask_OpenTime > 0)
		{
			UILabel_ShowLevelTashTime.gameObject.SetActive(true);
			int Value = (int)GlobalGameDate.GameLevelTask_OpenTime;
			// Seconds become hh:mm:ss; 3725 shows 01:02:05.
			int Hour = Value / 3600;
			int lastTime = Value % 3600;
			int Minute = lastTime / 60;
			int Second = lastTime % 60;
			UILabel_ShowLevelTashTime.text = CTools.getNumString(Hour.ToString(), 2) + ":" + CTools.getNumString(Minute.ToString(), 2) + ":" + CTools.getNumString(Second.ToString(), 2);
		}
		else
		{
			UILabel_ShowLevelTashTime.gameObject.SetActive(false);
		}
		
		//有关卡任务完成
		if (GlobalGameDate.CheckGameLevelTaskCanGet())
		{
			ShowIcons[ShowIconID_LevelTask].SetActive(true);
		}
		else
		{
			ShowIcons[ShowIconID_LevelTask].SetActive(false);
		}
		
		if (UpdateOK == 1 && !GlobalGameDate.IsInTeaching && Server_Player.mlist.Count >= 8)
		{
			UpdateOK = 2;
			UpdateJewelButton();
		}
		
		if (CTools.GetCanOnClick(ExitButton))
		{
			// TouchMove is skipped on the frame after InitStart or InitSize set m_initMove; the
			// flag is cleared a few steps below.
			if (!m_initMove)
			{
				TouchMove();
			}
		}
		if (GlobalGameDate.CompareTimeRuselt < 0 && UpLoadSave == 1)
		{
			UpLoadSave = 2;
			StartCoroutine(Server_Player.UpLoadSaveFile(GlobalGameDate.UpLoadingGameDate()));
		}
		m_initMove = false;
		if (StarNumIndex == -1 && AnimStar.isNormal())
		{
			StarNumIndex = 0;
			PressStarNum = 0;
			AnimStar.setPressState(0);
		}

		// Everything below runs only while the map accepts clicks, i.e. no dialog has blocked it.
		if (!CTools.GetCanOnClick(ExitButton))
		{
			return;
		}
		if (!GlobalGameDate.IsInTeaching && AnimPlayOver && GlobalGameDate.TeachingSaveStep >= 7 && GlobalGameDate.GameMaxLevel >= 3)
		{
			// A level-up seen by the reward code resets the count-up fields and adds one to
			// ReadyAutoTime.
			if (CurLevel > preLevel)
			{
				CountExp = 0;
				preLevel = 0;
				CurLevel = 0;
				preExp = 0;
				CurExp = 0;
				preLottery = 0;
				CurLottery = 0;
				preLockGoods = 0;
				CurLockGoods = 0;
				ReadyAutoTime += 1;
			}
		}
		
		// The empty branches stop later tutorial branches from running in those states.
		if (GlobalGameDate.TeachingSaveStepForMainMenu == 15 && GlobalGameDate.TeachingStep == 0 && !isAddExp && AnimPlayOver)
		{
		}
		else if (GlobalGameDate.TeachingSaveStepForMainMenu == 15 && GlobalGameDate.TeachingStep == 1 && !TeachObj.GetMove())
		{
			TeachObj.AnimBg.gameObject.SetActive(true);
			GlobalGameDate.TeachingStep = 2;
		}
		else if (GlobalGameDate.TeachingSaveStepForMainMenu == 15 && GlobalGameDate.TeachingStep == 2 && TeachObj.AnimBg.isNormal())
		{
			TeachObj.TextShow.gameObject.SetActive(true);
			TeachObj.AnimPress.gameObject.SetActive(true);
			GlobalGameDate.TeachingStep = 3;
			GlobalGameDate.TeachingSaveStepForMainMenu = 20;
		}
		else if (GlobalGameDate.TeachingSaveStepForMainMenu == 40 && !isAddExp && AnimPlayOver)
		{
		}
		else if (GlobalGameDate.TeachingSaveStepForMainMenu == 45 && GlobalGameDate.TeachingStep == 1 && !TeachObj.GetMove())
		{
			TeachObj.AnimBg.gameObject.SetActive(true);
			TeachObj.AnimShowTextArray[0].gameObject.SetActive(true);
			GlobalGameDate.TeachingStep = 2;
		}
		else if (GlobalGameDate.TeachingSaveStepForMainMenu == 45 && GlobalGameDate.TeachingStep == 2 && TeachObj.AnimBg.isNormal())
		{
			TeachObj.TextShow.gameObject.SetActive(true);
			TeachObj.Anim.gameObject.SetActive(true);
			GlobalGameDate.TeachingStep = 3;
			GlobalGameDate.TeachingSaveStepForMainMenu = 50;
		}
		
		// The rank dialog opens 0.5 s after a trigger when GameBigLevelLock[isMoveBigLevel] is 2;
		// trigger 1 also waits for teaching to end and AnimPlayOver. It sets GameLevel 4 and
		// GameMode isMoveBigLevel + 1.
		if (UpAnimOverOK > 0 && GlobalGameDate.TeachingSaveStepForMainMenu >= 40)
		{
			UpAnimOverOKTime += Time.deltaTime;
			if (UpAnimOverOK == 1)
			{
				if (UpAnimOverOKTime > 0.5f && isMoveBigLevel < 3 && GlobalGameDate.GameBigLevelLock[isMoveBigLevel] == 2 && !GlobalGameDate.IsInTeaching && AnimPlayOver)
				{
					UpAnimOverOKTime = 0;
					UpAnimOverOK = 0;
					GlobalGameDate.GameLevel = 4;
					GlobalGameDate.GameMode = isMoveBigLevel + 1;
					GameObject obj = gameGui.ShowGameRank();
					CTools.SetButtonCanOnClick(this.gameObject, false);
					GameRankControler controler = obj.GetComponent<GameRankControler>();
					controler.MapControler = this;
				}
			}
			else
			{
				if (UpAnimOverOKTime > 0.5f && isMoveBigLevel < 3 && GlobalGameDate.GameBigLevelLock[isMoveBigLevel] == 2)
				{
					UpAnimOverOKTime = 0;
					UpAnimOverOK = 0;
					GlobalGameDate.GameLevel = 4;
					GlobalGameDate.GameMode = isMoveBigLevel + 1;
					GameObject obj = gameGui.ShowGameRank();
					CTools.SetButtonCanOnClick(this.gameObject, false);
					GameRankControler controler = obj.GetComponent<GameRankControler>();
					controler.MapControler = this;
				}
			}
		}
		
		if (PressStarNum > 0)
		{
			PressStarTime += Time.deltaTime;
			if (PressStarTime > 1.0f)
			{
				PressStarTime = 0;
				PressStarNum = 0;
			}
		}
		else if (PressStarNum == -1)
		{
			if (AnimStar.isNormal())
			{
				PressStarNum = -2;
				AnimStar.setPressState(0);
			}
		}
		else if (PressStarNum == -2)
		{
			if (AnimStar.isNormal())
			{
				PressStarNum = 0;
			}
		}
		
		if (PressModeSelect)
		{
			isPressModeSelect = true;
		}
		else
		{
			isPressModeSelect = false;
		}
		
		// Each button starts when the one before returns to normal; after the third,
		// Random.Range(10, 30) on ints waits 10-29 s before the chain restarts.
		if (Anim.Length >= 3)
		{
			switch (AnimState)
			{
			case 0:
				if (Anim[0].isNormal())
				{
					AnimState = 1;
					Anim[1].setPressState();
				}
				break;
			case 1:
				if (Anim[1].isNormal())
				{
					AnimState = 2;
					Anim[2].setPressState();
				}
				break;
			case 2:
				if (Anim[2].isNormal())
				{
					AnimState = 3;
					AnimTime = UnityEngine.Random.Range(10, 30);
				}
				break;
			case 3:
				AnimTime -= Time.deltaTime;
				if (AnimTime < 0)
				{
					AnimState = 0;
					Anim[0].setPressState();
				}
				break;
			}
		}
		
		if (isAddExp)
		{
			AddTime += Time.deltaTime;
			// 1.5 s after InitStart finds a reward, honors, money, exp and energy are credited
			// once each; each GameWin_ field is zeroed after use, apart from money, which the
			// count-up below clears.
			if (AddTime > 1.5f)
			{
				if (GameWinControler.GameWin_GetHonor > 0)
				{
					PreAddHonor = (int)GameWinControler.GameWin_GetHonor;
					PreHonor = GlobalGameDate.GameHonors;
					GlobalGameDate.GameHonors += (int)GameWinControler.GameWin_GetHonor;
					GlobalGameDate.TaskCount(15, (int)GameWinControler.GameWin_GetHonor);
					GameWinControler.GameWin_GetHonor = 0;
					GlobalGameDate.SaveLevel();
					if (GlobalGameDate.GameMode == 1)
					{
						CTools.CreatObj(StarParticle, 210, 350, 1100, gameGui.GUIParent);
					}
					else if (GlobalGameDate.GameMode == 2)
					{
						CTools.CreatObj(StarParticle, 210, 350, 1100, gameGui.GUIParent);
					}
					else if (GlobalGameDate.GameMode == 3)
					{
						CTools.CreatObj(StarParticle, 210, 350, 1100, gameGui.GUIParent);
					}
				}
				if (GameWinControler.GameWin_GetMoney > 0)
				{
					GlobalGameDate.Game_Gold += (int)GameWinControler.GameWin_GetMoney;
					GlobalGameDate.Count_Silver += (int)GameWinControler.GameWin_GetMoney;
					GlobalGameDate.SaveGold();
					// Logged only when crystal or gold is low for the purchase count: with
					// BuyGoldTimes 1, crystal at most 2000 or gold at most 500000.
					if (GlobalGameDate.Game_Crystal <= 1000 * ((int)GlobalGameDate.BuyGoldTimes + 1) || GlobalGameDate.Game_Gold <= 250000 * ((int)GlobalGameDate.BuyGoldTimes + 1))
					{
						GameTalkingData.getInstance().OnEvent("GetSilver", "SilverNum", GameWinControler.GameWin_GetMoney, "SilverType", "过关获得");
					}
					GameMap_Money = true;
					gameGui.gameMusicContronler.PlayEffectSound(41);
					GameObject obj = CreatObj(FlyMoneyObj, 47f, 466f, 1100f, gameGui.GUIParent);
				}
				if (GameWinControler.GameWin_GetExp > 0)
				{
					Debug.Log("GlobalGameDate.GameCurExp:" + GlobalGameDate.GameCurExp);
					preExp = (int)GlobalGameDate.GameCurExp;
					GlobalGameDate.GameCurExp += (int)GameWinControler.GameWin_GetExp;
					Debug.Log("GlobalGameDate.GameCurExp:" + GlobalGameDate.GameCurExp);
					CountExp = (int)GameWinControler.GameWin_GetExp;
					GameWinControler.GameWin_GetExp = 0;
					GameMap_Exp = true;
					if (gameGui.ShowTopData != null)
					{
						gameGui.ShowTopData.SetExpTiao((int)GlobalGameDate.GameCurExp);
					}
					
					preLevel = GlobalGameDate.GameHeroLevel;
					preLottery = GlobalGameDate.GameLotterTimes;
					// Unlocked goods are counted before and after the level-ups so CurLockGoods -
					// preLockGoods gives the number unlocked.
					for (int i = 0; i < GlobalGameDate.GameGoodLock.Length; i++)
					{
						if (GlobalGameDate.GameGoodLock[i] != 0)
						{
							preLockGoods ++;
						}
					}
					// SetLevel repeats while exp reaches the current level's GetMaxExp, so one
					// reward can give several level-ups.
					while (GlobalGameDate.GameCurExp >= GlobalGameDate.GetMaxExp(GlobalGameDate.GameHeroLevel))
					{
						GlobalGameDate.SetLevel();
					}
					CurExp = (int)GlobalGameDate.GameCurExp;
					CurLevel = GlobalGameDate.GameHeroLevel;
					CurLottery = GlobalGameDate.GameLotterTimes;
					for (int i = 0; i < GlobalGameDate.GameGoodLock.Length; i++)
					{
						if (GlobalGameDate.GameGoodLock[i] != 0)
						{
							CurLockGoods ++;
						}
					}
					
					GlobalGameDate.SaveGold();
					StartCoroutine(Server_Player.UpdatePlayerDate());
				}
				if (GameWinControler.GameWin_GetJingli > 0)
				{
					int enegertime = (int)GlobalGameDate.GameEnergy;
					CurAddJingli = (int)GameWinControler.GameWin_GetJingli;
					PreJingli = enegertime;
					GlobalGameDate.GameEnergy += (int)GameWinControler.GameWin_GetJingli;
					// Energy is capped at 40: 35 plus 10 ends at 40, with PreJingli 35 and
					// CurAddJingli 10.
					if (GlobalGameDate.GameEnergy >= 40)
					{
						GlobalGameDate.GameEnergy = 40;
					}
					GameWinControler.GameWin_GetJingli = 0;
					CurJingli = (int)GlobalGameDate.GameEnergy;
					GlobalGameDate.SaveGold();
				}
				
				isAddExp = false;
				AddExpIndex = 0;
				CountTime = 0;
			}
		}
		
		if (GameMap_Money)
		{
			// Money count-up: MaxCountTime is the amount capped at 20 and CountTime goes up every
			// 0.05 s; 12 coins take 12 ticks, about 0.6 s. When done it clears the money and
			// returns, skipping the rest of that frame.
			if (CountTime >= MaxCountTime)
			{
				GameWinControler.GameWin_GetMoney = 0;
				GameMap_Money = false;
				return;
			}
			if (GameWinControler.GameWin_GetMoney < 20)
			{
				MaxCountTime = (int)GameWinControler.GameWin_GetMoney;
			}
			else
			{
				MaxCountTime = 20;
			}
			if (CurTime < MaxCountTime)
			{
				CurTime += Time.deltaTime;
				if (CurTime >= 0.05f)
				{
					CurTime = 0;
					CountTime ++;
				}
			}
		}
		
		if (MapMove > 0)
		{
			// Auto-scroll lerps by Time.deltaTime each frame, so it slows as it nears the target,
			// and stops within MapRorate (50) units.
			newpos = CTools.getVector3(0, MapMovePos, 0);
			MoveMapObject.transform.localPosition = Vector3.Lerp(MoveMapObject.transform.localPosition, newpos, Time.deltaTime);
			UpdateMapMove();
			if (Mathf.Abs(MoveMapObject.transform.localPosition.y - MapMovePos) <= MapRorate)
			{
				MapMove = 0;
			}
		}
		else 
		{
			if (!isPress)
			{
				UpdateMove();
			}
		}
		
		// Popups are tried in priority order, at most one per frame: a running level task (once),
		// then the first or hot-sale gift on a later login, then the queued ready dialog after the
		// scroll in mode 0.
		if (!GlobalGameDate.IsInTeaching && AnimPlayOver && GlobalGameDate.CanShowGameLevelTask && CTools.GetCanOnClick(ExitButton) && GlobalGameDate.CheckGameLevelTaskRunning())
		{
			GlobalGameDate.CanShowGameLevelTask = false;
			GameObject obj = gameGui.CreateGUIPrefab(146);
			CTools.SetButtonCanOnClick(this.gameObject, false);
			GameLevelTaskControler controler = obj.GetComponent<GameLevelTaskControler>();
			controler.CobjControler = this.gameObject;
		}
		else if (!GlobalGameDate.IsInTeaching && AnimPlayOver && GlobalGameDate.GameLogonTimesIsSave == 1 && GlobalGameDate.GameLogonTimes > 1 && CTools.GetCanOnClick(ExitButton))
		{
			GlobalGameDate.GameLogonTimesIsSave = 2;
			if (!GlobalGameDate.BuyFirstGift)
			{
				if (GameBuyGoldControler.ShowGameFirstGift(gameGui, this.gameObject, false))
				{
					GameBuyGoldControler.NotShowNext = true;
					gameGui.ShowTopData.SetButtonCanOnClick(false);
				}
			}
			else if (GameBuyGoldControler.ShowGameHotSaleGift(gameGui, this.gameObject, false))
			{
				GameBuyGoldControler.NotShowNext = true;
				gameGui.ShowTopData.SetButtonCanOnClick(false);
			}
		}
		else if (!GlobalGameDate.IsInTeaching && AnimPlayOver && ReadyAutoShow > 0 && MapMove == 0 && m_ModeChange == 0)
		{
			GlobalGameDate.GameMode = 0;
			GlobalGameDate.GameLevel = ReadyAutoShow;
			GlobalGameDate.GameMatch = 0;
			// Without the first gift bought, level 11 always tries to show it and higher levels do
			// so 30% of the time; if it is not shown, the ready dialog opens.
			if (!GlobalGameDate.BuyFirstGift && (GlobalGameDate.GameLevel == 11 || (GlobalGameDate.GameLevel > 11 && UnityEngine.Random.Range(0, 100) < 30)))
			{
				if (GameBuyGoldControler.ShowGameFirstGift(gameGui, this.gameObject, false))
				{
					gameGui.ShowTopData.SetButtonCanOnClick(false);
				}
				else
				{
					StartGameReady();
				}
			}
			else
			{
				StartGameReady();
			}
			ReadyAutoShow = 0;
			ReadyAutoTime = 0;
		}
		
		if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Home))
		{
			// The back key does what ExitButton does, but only while the map is clickable.
			if (CTools.GetCanOnClick(ExitButton))
			{
				ExitOnClick(null);
			}
		}
	}
	
	public void StartGameReady ()
	{
		// Opens the ready dialog for the GameLevel set by the caller, tied to this map with no run
		// or controller object, and blocks map clicks.
		GameObject obj1 = gameGui.UI_GameReady();
		GameReadyControler controler1 = obj1.GetComponent<GameReadyControler>();
		controler1.mapControler = this;
		controler1.ControlerObj = null;
		controler1.gameRun = null;
		GameReadyControler.FromGameRun = 0;
		CTools.SetButtonCanOnClick(this.gameObject, false);
	}
	
	void UI_SureDialog_ResultOK ()
	{
		// Called by name from the confirm dialog. It makes the map clickable again; for the
		// network prompt (result 1) nothing else happens, otherwise a pending save compare (1)
		// downloads "<PlayerID>_SavaFile" and clears the flag.
		InitSize();
		if (result == 1)
		{
		}
		else
		{
			if (GlobalGameDate.CompareTimeRuselt == 1)
			{
				Debug.Log("UI_SureDialog_ResultOK");
				
				StartCoroutine(Server_Player.DownLoadSaveFile(GlobalGameDate.PlayerID + "_SavaFile"));
				GlobalGameDate.CompareTimeRuselt = 0;
			}
		}	
		result = 0;
	}
	
	void UI_SureDialog_ResultCancel ()
	{
		// Same as the OK handler, except that outside the network prompt and without a pending
		// save compare it asks MiPayControler to confirm exit.
		InitSize();
		if (result == 1)
		{
		}
		else
		{
			if (GlobalGameDate.CompareTimeRuselt == 1)
			{
				Debug.Log("UI_SureDialog_ResultCancel");
				
				StartCoroutine(Server_Player.DownLoadSaveFile(GlobalGameDate.PlayerID + "_SavaFile"));
				GlobalGameDate.CompareTimeRuselt = 0;
			}
			else
			{
				MiPayControler.Instance.GameSureExit();
			}
		}
		result = 0;
	}
	
	public GameObject CreatObj (GameObject CObj, float X, float Y, float Z, Transform Parent)
	{
		// Instantiates under Parent at the given local position with zero local rotation.
		GameObject obj = Instantiate(CObj) as GameObject;
		obj.transform.parent = Parent;
		obj.transform.localPosition = CTools.getVector3(X, Y, Z);
		obj.transform.localRotation = Quaternion.Euler(0, 0, 0);
		return obj;
	}
	
	void TouchMove()
	{
		// Reads each touch. Begin marks a possible tap; move drags the map by 5x the delta; end
		// sends a tap to PressMove (isCanSlide false) and turns a last delta of 5 or more into a
		// flick target of delta*50 units, so 8 aims 400 units on.
		foreach (Touch touch in Input.touches)
		{
			switch (touch.phase)
			{
			case TouchPhase.Began:
				offset = CTools.getVector3(touch.deltaPosition.x, touch.deltaPosition.y, 0);
				MouseTouchTimes = 10;
				isPress = true;
	
				break;
			case TouchPhase.Moved:
				MouseTouchTimes = 0;
				isPress = true;
				offset = CTools.getVector3(touch.deltaPosition.x, touch.deltaPosition.y, 0);
				PressMove(CTools.getVector3(touch.deltaPosition.x * 5, touch.deltaPosition.y * 5, 0), true);
	
				break;
			case TouchPhase.Stationary:
				offset = CTools.getVector3(touch.deltaPosition.x, touch.deltaPosition.y, 0);
				isPress = true;
	
				break;
			case TouchPhase.Ended:
			case TouchPhase.Canceled:
				Debug.Log("TouchPhase.Ended:" + touch.deltaPosition.x + "offset:" + offset.x);
	
				if (MouseTouchTimes > 0)
				{
					PressMove(CTools.getVector3(touch.deltaPosition.x * 5, touch.deltaPosition.y * 5, 0), false);
				}
				
				MouseTouchTimes = 0;
				if (offset.y >= 5)
				{
					isSlide = 1;
					newpos = CTools.getVector3(0, MoveMapObject.transform.localPosition.y + offset.y * MapRorate, 0);
				}
				else if (offset.y <= -5)
				{
					isSlide = -1;
					newpos = CTools.getVector3(0, MoveMapObject.transform.localPosition.y + offset.y * MapRorate, 0);
				}
				else
				{
					isSlide = 0;
				}
				isPress = false;
	
				break;
			}
		}
	}
	
	void PressMove (Vector3 pos, bool isCanSlide)
	{
		// Any drag or tap cancels auto-scroll. At tutorial step 20/3 the touch only moves the
		// tutorial on to step 4 and re-enables clicks; otherwise taps stop here.
		MapMove = 0;
		if (GlobalGameDate.IsInTeaching && GlobalGameDate.TeachingSaveStepForMainMenu == 20 && GlobalGameDate.TeachingStep == 3)
		{
			CTools.SetButtonCanOnClick(this.gameObject, true);
			GlobalGameDate.TeachingStep = 4;
			TeachObj.TextShow.gameObject.SetActive(false);
			TeachObj.SetAnimPressClose();
			TeachObj.AnimBg.setPressState1();
		}
		else
		{
			if (!isCanSlide)
			{
				return;
			}
			// Only drags where vertical beats horizontal move the map, and only in mode 0; it is
			// clamped to -4500..100.
			if (Mathf.Abs(pos.x) < Mathf.Abs(pos.y))
			{
				if (isLockSlide == 0 || isLockSlide == 1)
				{
					isLockSlide = 1;
					if (m_ModeChange == 0)
					{
						MoveMapObject.transform.Translate(0, pos.y, 0);
						if (MoveMapObject.transform.localPosition.y <= -4500)
						{
							MoveMapObject.transform.localPosition = CTools.getVector3(0, -4500, 0);
						}
						else if (MoveMapObject.transform.localPosition.y >= 100)
						{
							MoveMapObject.transform.localPosition = CTools.getVector3(0, 100, 0);
						}
						UpdateMapMove();
					}
				}
				else if (isLockSlide == 2)
				{
					isLockSlide = 2;
				}
			}
		}
	}
	
	void SetCanClickBigLevel (int Index)
	{}
	
	void UpdateMove ()
	{
		// Eases back from overscroll: below -4200 it moves 20% of the gap per frame (-4400 becomes
		// -4360), above 0 toward 0. Otherwise a flick eases 10% per frame until within 0.01 of
		// newpos.
		isLockSlide = 0;
		if (m_ModeChange == 0)
		{
			if (MoveMapObject.transform.localPosition.y <= -4200 )
			{
				newpos = CTools.getVector3(0, -4200, 0);
				MoveMapObject.transform.localPosition = Vector3.Lerp(MoveMapObject.transform.localPosition, newpos, 0.2f);
			}
			else if (MoveMapObject.transform.localPosition.y >= 0)
			{
				newpos = CTools.getVector3(0, 0, 0);
				MoveMapObject.transform.localPosition = Vector3.Lerp(MoveMapObject.transform.localPosition, newpos, 0.2f);
			}
			else if (isSlide != 0)
			{
				MoveMapObject.transform.localPosition = Vector3.Lerp(MoveMapObject.transform.localPosition, newpos, 0.1f);
				if (Mathf.Abs (MoveMapObject.transform.localPosition.y - newpos.y) < 0.01f)
				{
					isSlide = 0;
				}
			}
			UpdateMapMove();
		}
	}
	
	void UpdateMapMove ()
	{
		// The indicator follows at 600/4500 of the map offset: -4200 gives -560 and 100 gives
		// about 13.3.
		float temp = MoveMapObject.transform.localPosition.y;
		AutoMoveMapObject.transform.localPosition = CTools.getVector3(0, temp * 600 / MapLength, 0);
	}
	
}
