/*
 * Opens screens by instantiating the prefab whose name sits at that index in GameGUIName under
 * GUIParent. Most screens go into a tracked list that ShowGUI and DestroyAllGUIs destroy together;
 * a few, such as win, pause and setting, open on top without changing the current id. CurrentGUIID
 * and PreGUIID record the last two screens entered through SetGUIID, and the ready overlay
 * restores the id it covered. The top bar and background music are found in the scene by object
 * name.
 */
using UnityEngine;
using System.Collections.Generic;

// 界面管理：打开、关闭各个界面，记录当前界面和上一个界面
public class GameGUIControler : MonoBehaviour
{
	// 界面名称（Resources/GUI/名称），下标即界面编号
	public static string[] GameGUIName = new string[] {
		"UI_None0", "GameMap", "GameReady", "GameRun", "GameLoadGameRun", "GameWin",
		"GameFail", "GamePause", "GameTask", "GameSetting", "GameBuyGold", "GameShop",
		"GameGoldSliverShop", "GameFriend", "GameAddFriend", "GameMail", "GameSignIn", "GameRank",
		"GameFirstFlush", "GameSettingHead", "GamePetsUpLevel", "GamePaySure", "UI_SureExit", "GameReward",
		"GameChallengePass", "GameNotice", "GamePaySkill", "GamePaySkillFenli", "UI_SureBuy", "GameShopBuy",
		"UI_None30", "UI_None31", "GameTeach32", "GameTeach33", "UI_None34", "UI_None35",
		"UI_None36", "UI_None37", "GameTeach38", "UI_None39", "UI_None40", "GameTeach41",
		"UI_None42", "UI_None43", "UI_None44", "GameLevelLock", "GameGetFriendHelp", "GameGoodsLock",
		"GameGetFriendHelpStar", "UI_None49", "UI_SureBuyGold", "UI_gameGoodsLockOK", "UI_None52", "GameLottery",
		"GameJewel", "UI_None55", "UI_None56", "UI_None57", "UI_None58", "GameJewelTile",
		"UI_None60", "UI_None61", "UI_None62", "UI_None63", "GameNextLevelLock", "UI_SureRefresh",
		"UI_None66", "UI_None67", "UI_None68", "GameGoodsJewelOK", "GameDate", "UI_None71",
		"UI_None72", "UI_None73", "GameDayTask", "UI_None75", "GameChallengePlay", "UI_None77",
		"UI_None78", "GameTile", "GameTeach80", "UI_None81", "GameTeach82", "GameTeach83",
		"GameTeach84", "GameTeach85", "GameTeach86", "GameTeach87", "GameTeach88", "GameTeach89",
		"GameTeach90", "GameTeach91", "GameTeach92", "GameTeach93", "GameTeach94", "GameTeach95",
		"GameTeach96", "GameTeach97", "GameTeach98", "GameTeach99", "GameTeach100", "GameTeach101",
		"GameTeach102", "GameTeach103", "GameTeach104", "GameTeach105", "GameTeach106", "GameTeach107",
		"UI_None108", "UI_None109", "GameDayReward", "UI_None111", "UI_None112", "UI_None113",
		"UI_None114", "GameMainMeun", "GameFlashRank", "UI_None117", "UI_FlashRankRule", "GameFlashRankReward",
		"UI_Linking", "GameFlashLevelGet", "GamePets", "UI_None123", "UI_None124", "UI_None125",
		"UI_None126", "UI_None127", "UI_None128", "UI_None129", "UI_None130", "UI_None131",
		"GameGoodsShowLock", "UI_None133", "UI_RewardRule", "GameFlashWorldRankSelect", "GameFlashWorldRank", "UI_None137",
		"UI_None138", "GameFriendDelete", "GameBuyGoldLevel", "GameBuyGoldFlash", "GameBuyGoldHotSale", "GameNewYearGift",
		"GameSpringGift", "GamePraise", "GameLevelTask"
	};

	// 界面编号
	public const int GUIID_GameMap = 1;
	/// <summary>
	/// Each id is an index into GameGUIName: GUIID_GameMainMeun 115 selects "GameMainMeun", and
	/// GUIID_GameTile 79 selects "GameTile".
	/// </summary>
	public const int GUIID_GameReady = 2;
	public const int GUIID_GameRun = 3;
	public const int GUIID_GameLoad = 4;
	public const int GUIID_GameWin = 5;
	public const int GUIID_GameFail = 6;
	public const int GUIID_GamePause = 7;
	public const int GUIID_GameTask = 8;
	public const int GUIID_GameSetting = 9;
	public const int GUIID_GameBuyGold = 10;
	public const int GUIID_GameShop = 11;
	public const int GUIID_GameGoldSliverShop = 12;
	public const int GUIID_GameFriend = 13;
	public const int GUIID_GameAddFriend = 14;
	public const int GUIID_GameMail = 15;
	public const int GUIID_GameSignIn = 16;
	public const int GUIID_GameRank = 17;
	public const int GUIID_GameFirstFlush = 18;
	public const int GUIID_GameSettingHead = 19;
	public const int GUIID_GamePaySure = 21;
	public const int GUIID_GameSureExit = 22;
	public const int GUIID_GameShopBuy = 29;
	public const int GUIID_GameNotice = 25;
	public const int GUIID_GameChallengePass = 24;
	public const int GUIID_GameTile = 79;
	public const int GUIID_GameMainMeun = 115;
	public const int GUIID_GameFlashRank = 116;
	public const int GUIID_GameFlashLevelGet = 121;
	public const int GUIID_GamePets = 122;

	/// <summary>
	/// Aliases holding the same values as the matching GUIID_ constants; GUI_GamePetsUpLevel 20
	/// selects "GamePetsUpLevel" and has no GUIID_ twin.
	/// </summary>
	public const int GUI_GameMap = GUIID_GameMap;
	public const int GUI_GameReady = GUIID_GameReady;
	public const int GUI_GameMainMeun = GUIID_GameMainMeun;
	public const int GUI_GameFlashRank = GUIID_GameFlashRank;
	public const int GUI_GamePetsUpLevel = 20;

	/// <summary>
	/// These statics are shared by every instance and survive scene loads.
	/// </summary>
	public static int InitLink = 0;				// 联网状态：0 未联网，1 联网中，2 已联网
	public static bool isShowTitle = false;		// 提示框显示中
	public static bool FormGameRun = false;		// 从游戏中返回
	public static bool m_initGame = false;		// 从主菜单进入地图

	/// <summary>
	/// Screens are created under this transform; Awake falls back to this object's own transform.
	/// </summary>
	public Transform GUIParent;
	public Camera UICamera;
	public GameShowTopData ShowTopData;
	public GameMusicAudioContronler gameMusicContronler;
	public MiPayControler MiPay;

	[HideInInspector]
	public int CurrentGUIID = -1;
	[HideInInspector]
	public int PreGUIID = -1;

	/// <summary>
	/// Only screens made through CreateGUIPrefab land here; screens made with
	/// CreateGUIPrefabNoInList are never destroyed by DestroyAllGUIs.
	/// </summary>
	private List<GameObject> GUIList = new List<GameObject>();
	private GameObject m_GameReady;
	/// <summary>
	/// The id that was current when the ready overlay opened, restored by CloseGameReady.
	/// </summary>
	private int m_ReadyFromID = -1;
	private GameObject m_GameTask;

	void Awake()
	{
		if (GUIParent == null)
		{
			GUIParent = transform;
		}
		if (MiPay == null)
		{
			MiPay = GetComponent<MiPayControler>();
			if (MiPay == null)
			{
				// A MiPayControler is added when none is assigned or present, so MiPay is never
				// null after Awake.
				MiPay = gameObject.AddComponent<MiPayControler>();
			}
		}
		FindSceneObject();
	}

	void Start()
	{
		// A second lookup in Start finds GameTopShow or GameAudioBg if they appeared after Awake.
		// Earlier results are replaced only when the object is found again.
		FindSceneObject();
	}

	// 场景中的顶部栏、背景音乐（按名字找场景物体）、界面相机
	void FindSceneObject()
	{
		if (UICamera == null)
		{
			// Camera search order: a child camera first, then Camera.main.
			UICamera = GetComponentInChildren<Camera>();
		}
		if (UICamera == null)
		{
			UICamera = Camera.main;
		}
		GameObject TopShow = GameObject.Find("GameTopShow");
		if (TopShow != null)
		{
			ShowTopData = TopShow.GetComponent<GameShowTopData>();
		}
		GameObject AudioBg = GameObject.Find("GameAudioBg");
		if (AudioBg != null)
		{
			gameMusicContronler = AudioBg.GetComponent<GameMusicAudioContronler>();
		}
	}

	// 创建界面（记录在列表中，切换界面时销毁）
	public GameObject CreateGUIPrefab(int ID)
	{
		GameObject obj = CreateGUIPrefabNoInList(ID);
		GUIList.Add(obj);
		return obj;
	}

	// 创建界面（不记录，由界面自己销毁）
	public GameObject CreateGUIPrefabNoInList(int ID)
	{
		// ID must be a valid index into GameGUIName, or the lookup throws. The instance keeps the
		// prefab's local position, while CreatObj resets rotation and scale.
		GameObject Prefab = ResourcesManager.Instance.GetObj(GameGUIName[ID]);
		GameObject obj = CTools.CreatObj(Prefab, Prefab.transform.localPosition.x, Prefab.transform.localPosition.y, Prefab.transform.localPosition.z, GUIParent);
		// The instance is named after the screen; Program.Show prints these names as the roots
		// under GUIParent.
		obj.name = GameGUIName[ID];
		return obj;
	}

	public void DestroyAllGUIs()
	{
		for (int i = 0; i < GUIList.Count; i++)
		{
			if (GUIList[i] != null)
			{
				// Unity destroys at the end of the frame, so these screens are still present for
				// the rest of the current frame.
				Destroy(GUIList[i]);
			}
		}
		GUIList.Clear();
		m_GameReady = null;
		m_GameTask = null;
		// Clearing the flags here keeps them in step with the screens just destroyed, and the top
		// bar's buttons are turned back on.
		isShowTitle = false;
		if (ShowTopData != null)
		{
			ShowTopData.SetButtonCanOnClick(true);
		}
	}

	void SetGUIID(int ID)
	{
		// PreGUIID takes the old value even when the same id is set twice.
		PreGUIID = CurrentGUIID;
		CurrentGUIID = ID;
	}

	// 切换到新界面：销毁当前所有界面
	GameObject ShowGUI(int ID)
	{
		// The order is destroy, record the ids, then create, so the new screen is the only tracked
		// one.
		DestroyAllGUIs();
		SetGUIID(ID);
		return CreateGUIPrefab(ID);
	}

	void SetTopDataVisible(int Index, bool isShow)
	{
		if (ShowTopData != null)
		{
			ShowTopData.SetTopDataVisible(Index, isShow);
		}
	}

	public void ShowGameMainMeun()
	{
		ShowGUI(GUIID_GameMainMeun);
	}

	public void ShowGameMap(bool isInitGame, bool isDestroy)
	{
		// With isDestroy false the map opens on top of the current screens, which stay tracked and
		// go with the map on the next switch.
		if (isDestroy)
		{
			DestroyAllGUIs();
		}
		m_initGame = isInitGame;
		SetGUIID(GUIID_GameMap);
		CreateGUIPrefab(GUIID_GameMap);
		SetTopDataVisible(0, true);
	}

	public void ShowGameFlashRank(int ViewID)
	{
		// The view is stored in a static before the screen is created.
		GameFlashRankControler.CurSelectView = ViewID;
		ShowGUI(GUIID_GameFlashRank);
		SetTopDataVisible(0, true);
	}

	public void ShowGameFlashLevelGet(int ViewID)
	{
		GameFlashLevelGetControler.CurSelectView = ViewID;
		ShowGUI(GUIID_GameFlashLevelGet);
		SetTopDataVisible(0, true);
	}

	public void ShowGameGlodSliverShop(int ViewID)
	{
		GameGoldSliverShopControler.CurShowViewID = ViewID;
		ShowGUI(GUIID_GameGoldSliverShop);
		SetTopDataVisible(0, true);
	}

	// 金币商店
	public void GoldShophGame()
	{
		ShowGameGlodSliverShop(GameGoldSliverShopControler.ViewID_Gold);
	}

	public void ShowGamePets()
	{
		ShowGUI(GUIID_GamePets);
	}

	public void ShowGameFriend()
	{
		ShowGUI(GUIID_GameFriend);
	}

	public void ShowGameMail()
	{
		ShowGUI(GUIID_GameMail);
	}

	// 读取界面：由读取界面在一秒后销毁其余界面并打开下一个界面
	public void ShowGameLoad()
	{
		SetGUIID(GUIID_GameLoad);
		// Only the id is recorded; the loading screen is untracked, so DestroyAllGUIs leaves it.
		CreateGUIPrefabNoInList(GUIID_GameLoad);
	}

	public GameObject ShowGameRun()
	{
		// Existing screens are not destroyed; the run screen is added on top and tracked.
		SetGUIID(GUIID_GameRun);
		return CreateGUIPrefab(GUIID_GameRun);
	}

	// 准备界面（打开在当前界面之上）
	public GameObject UI_GameReady()
	{
		// While open, the same instance is returned, so repeated calls neither stack screens nor
		// overwrite m_ReadyFromID.
		if (m_GameReady != null)
		{
			return m_GameReady;
		}
		// Opened from the map (1), Current becomes 2 and Pre becomes 1; closing sets Current back
		// to 1 and Pre to 2.
		m_ReadyFromID = CurrentGUIID;
		SetGUIID(GUIID_GameReady);
		m_GameReady = CreateGUIPrefab(GUIID_GameReady);
		return m_GameReady;
	}

	public void CloseGameReady()
	{
		if (m_GameReady != null)
		{
			GUIList.Remove(m_GameReady);
			Destroy(m_GameReady);
			m_GameReady = null;
		}
		// The id is restored only if the ready screen is still current; a screen recorded after it
		// keeps its id.
		if (CurrentGUIID == GUIID_GameReady)
		{
			SetGUIID(m_ReadyFromID);
		}
	}

	public GameObject ShowGameWin()
	{
		// CurrentGUIID is left unchanged, as for the other overlays below.
		return CreateGUIPrefab(GUIID_GameWin);
	}

	// 失败界面：过关界面带复活礼包
	public GameObject ShowGameFail()
	{
		GameObject obj = CreateGUIPrefab(GUIID_GameFail);
		// The fail prefab carries a GameWinControler and gets SetReviveObj(true).
		obj.GetComponent<GameWinControler>().SetReviveObj(true);
		return obj;
	}

	public GameObject ShowGamePause()
	{
		return CreateGUIPrefab(GUIID_GamePause);
	}

	public GameObject ShowGameTask()
	{
		// A second call overwrites m_GameTask; the earlier task screen stays tracked until
		// DestroyAllGUIs.
		m_GameTask = CreateGUIPrefab(GUIID_GameTask);
		return m_GameTask;
	}

	public void CloseGameTask()
	{
		if (m_GameTask != null)
		{
			GUIList.Remove(m_GameTask);
			Destroy(m_GameTask);
		}
		m_GameTask = null;
	}

	public GameObject ShowGameSetting()
	{
		return CreateGUIPrefab(GUIID_GameSetting);
	}

	public GameObject ShowGameSettingHead()
	{
		return CreateGUIPrefab(GUIID_GameSettingHead);
	}

	public GameObject ShowGameShop()
	{
		return CreateGUIPrefab(GUIID_GameShop);
	}

	public GameObject ShowGameShopBuy()
	{
		return CreateGUIPrefab(GUIID_GameShopBuy);
	}

	public GameObject ShowGameAddFriend()
	{
		return CreateGUIPrefab(GUIID_GameAddFriend);
	}

	public GameObject ShowGameSignIn()
	{
		return CreateGUIPrefab(GUIID_GameSignIn);
	}

	public GameObject ShowGameRank()
	{
		return CreateGUIPrefab(GUIID_GameRank);
	}

	public GameObject FirstFlushGame()
	{
		return CreateGUIPrefab(GUIID_GameFirstFlush);
	}

	// 小提示
	public GameObject ShowGameTile(string Text, Vector3 Pos)
	{
		GameObject obj = CreateGUIPrefab(GUIID_GameTile);
		GameTileControler controler = obj.GetComponent<GameTileControler>();
		// Pos is a local position for the tip sprite, and the prefab must carry a
		// GameTileControler.
		controler.TextShow.text = Text;
		controler.TileSprite.transform.localPosition = Pos;
		return obj;
	}

	// 金币不足：没买过金币礼包时弹出礼包（返回 true），否则打开金币商店（返回 false）
	public bool ShowGameGoldNotEnough(GameObject CobjControler)
	{
		// If a gold gift was already bought, GoldShophGame destroys all screens and opens the gold
		// shop. Otherwise the caller's buttons are disabled and the gift screen is opened on top,
		// holding a reference back to the caller.
		if (GlobalGameDate.BuyGoldGift > 0)
		{
			GoldShophGame();
			return false;
		}
		CTools.SetButtonCanOnClick(CobjControler, false);
		GameObject obj = CreateGUIPrefab(GUIID_GameBuyGold);
		GameBuyGoldControler buyGold = obj.GetComponent<GameBuyGoldControler>();
		buyGold.TypeID = GameBuyGoldControler.TypeID_First;
		buyGold.CobjControler = CobjControler;
		return true;
	}

	// 提示框：Target 收到 OK / Cancel 消息；DialogTextType 为 -2 时不能关闭
	public GameObject UI_SureBuy(GameObject Target, int ID, string Text, int DialogTextType, string OK, string Cancel)
	{
		// isShowTitle is set even if the prefab has no DialogText; only DestroyAllGUIs clears it
		// here. ID can be any screen id.
		isShowTitle = true;
		GameObject obj = CreateGUIPrefab(ID);
		DialogText dialog = obj.GetComponent<DialogText>();
		if (dialog != null)
		{
			dialog.target = Target;
			dialog.functionName_OK = OK;
			dialog.functionName_Cancel = Cancel;
			dialog.DialogTextType = DialogTextType;
			// The prefab's own text stays when Text is null or empty.
			if (!string.IsNullOrEmpty(Text) && dialog.textlabel != null)
			{
				dialog.textlabel.text = Text;
			}
		}
		return obj;
	}
}
