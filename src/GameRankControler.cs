/*
 * Ranks friends by the score for the current GlobalGameDate.GameMode. It sorts
 * Server_Player.MyFriendList in place and spawns one GameRankItemControler per friend. Items call
 * Challenge, which stores the opponent in static fields and closes the view. Close then opens the
 * ready screen instead of returning to the map. Other code can set the static IsRefresh flag to
 * make Update rebuild the list.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 挑战排行：按当前模式(GlobalGameDate.GameMode 1闪电战 2经典 3超速)排列好友成绩，选择好友挑战
/// </summary>
public class GameRankControler : MonoBehaviour
{
	/// <summary>
	/// These fields are static, so the chosen opponent is still readable after this view is
	/// destroyed.
	/// </summary>
	public static MyFriends ChallengeFriend = new MyFriends();	//挑战的对手
	public static bool ChallengeFriendIsNetWork = false;			//对手来自网络排行
	public static bool ChallengeFriendIsRandom = false;				//随机挑战
	public static bool IsRefresh = false;							//好友数据已更新

	public UIEventListener Button_Exit;
	public UIEventListener Button_AddFriend;
	public Transform ItemParent;
	public GameObject ItemObj;
	public float ItemHeight = 130f;

	[HideInInspector]
	public GameMapControler MapControler;

	private List<GameRankItemControler> RankItemList = new List<GameRankItemControler>();
	private GameGUIControler gameGui;
	private Animator anim;
	private bool isChallenge = false;

	void Start()
	{
		gameGui = GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
		anim = GetComponent<Animator>();
		Button_Exit.onClick = ExitOnClick;
		Button_AddFriend.onClick = AddFriendOnClick;
		IsRefresh = false;
		InitSize();
	}

	/// <summary>
	/// Mode 2 reads the classic score and mode 3 the quick score. Any other value, including 1,
	/// reads the flash score.
	/// </summary>
	public static int GetModeScore(MyFriends player)
	{
		if (GlobalGameDate.GameMode == 2)
		{
			return player.PlayerScoreClassics;
		}
		if (GlobalGameDate.GameMode == 3)
		{
			return player.PlayerScoreQuick;
		}
		return player.PlayerScoreFlash;
	}

	/// <summary>
	/// 重新排列好友成绩
	/// </summary>
	public void InitSize()
	{
		for (int i = 0; i < RankItemList.Count; i++)
		{
			Destroy(RankItemList[i].gameObject);
		}
		RankItemList.Clear();
		if (GlobalGameDate.GameMode == 2)
		{
			// Sorting in place reorders the shared MyFriendList for every other reader as well.
			Server_Player.MyFriendList.Sort(MyFriends.CompareByClassicsDesOrder);
		}
		else if (GlobalGameDate.GameMode == 3)
		{
			Server_Player.MyFriendList.Sort(MyFriends.CompareByQuickDesOrder);
		}
		else
		{
			Server_Player.MyFriendList.Sort(MyFriends.CompareByFlashDesOrder);
		}
		for (int i = 0; i < Server_Player.MyFriendList.Count; i++)
		{
			// Row i sits at y = -ItemHeight * i, and its displayed rank is i + 1.
			GameObject Cobj = CTools.CreatObj(ItemObj, 0, -ItemHeight * i, 0, ItemParent);
			Cobj.name = "RankItem" + i;
			GameRankItemControler item = Cobj.GetComponent<GameRankItemControler>();
			item.Init(i, Server_Player.MyFriendList[i], this);
			RankItemList.Add(item);
		}
	}

	void Update()
	{
		if (IsRefresh)
		{
			IsRefresh = false;
			InitSize();
		}
		if (Input.GetKeyDown(KeyCode.Escape) && CTools.GetCanOnClick(Button_Exit))
		{
			ExitOnClick(null);
		}
	}

	/// <summary>
	/// 挑战好友：记录对手，打开准备界面
	/// </summary>
	public void Challenge(MyFriends friend)
	{
		ChallengeFriend = friend;
		ChallengeFriendIsNetWork = false;
		ChallengeFriendIsRandom = false;
		isChallenge = true;
		// Uses the normal close path, and isChallenge makes Close open the ready screen.
		ExitOnClick(null);
	}

	void AddFriendOnClick(GameObject button)
	{
		CTools.SetButtonCanOnClick(gameObject, false);
		GameObject obj = gameGui.ShowGameAddFriend();
		GameAddFriendControler controler = obj.GetComponent<GameAddFriendControler>();
		// Only the rank link is set, so the add-friend view hands control back here.
		controler.FriendControler = null;
		controler.SettingControler = null;
		controler.RankControler = this;
	}

	void ExitOnClick(GameObject button)
	{
		// With an Animator, closing is left to the close animation; without one, Close runs at
		// once.
		if (anim != null)
		{
			anim.SetBool("Close", true);
		}
		else
		{
			Close(null);
		}
	}

	public void Close(GameObject AnimCobj)
	{
		Destroy(gameObject);
		if (isChallenge)
		{
			// The ready screen gets GameMatch 0, FromGameRun 0 and only the map controller.
			GlobalGameDate.GameMatch = 0;
			GameObject GameReadyPrefab = gameGui.UI_GameReady();
			GameReadyControler gameSet = GameReadyPrefab.GetComponent<GameReadyControler>();
			gameSet.mapControler = MapControler;
			gameSet.ControlerObj = null;
			gameSet.gameRun = null;
			GameReadyControler.FromGameRun = 0;
		}
		else if (MapControler != null)
		{
			// Closing without a challenge refreshes the map and re-enables its buttons.
			MapControler.InitSize();
			CTools.SetButtonCanOnClick(MapControler.gameObject, true);
		}
	}
}
