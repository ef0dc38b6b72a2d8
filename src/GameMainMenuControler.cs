/*
 * Reads the save data once per process, shows the main menu, and starts networking once. Static
 * flags keep a scene reload from repeating either step. GameGUIControler.InitLink tracks the link:
 * 1 while waiting for the server address, 2 once InitServer begins, and 0 when offline or timed
 * out. Server_Player.Get_MyIP is given this object. Update then shows a pending notice once the
 * menu can be clicked.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// 主菜单场景：读取存档，打开主菜单，联网（注册或登录、好友、公告、检查更新）
public class GameMainMenuControler : MonoBehaviour
{
	public static bool CanUpdateGame = false;		// 服务器有新版本
	public static bool LinkNoticeCanShow = false;	// 有公告可显示

	/// <summary>
	/// These flags are static, so only a restart of the process resets them.
	/// </summary>
	private static bool m_ReadDate = false;
	private static bool m_InitServer = false;

	private GameGUIControler gameGui;

	void Awake()
	{
		if (!m_ReadDate)
		{
			m_ReadDate = true;
			GlobalGameDate.ReadDate();
			GlobalGameDate.ReadNameConfig();
		}
	}

	void Start()
	{
		gameGui = GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
		gameGui.ShowGameMainMeun();
		if (!m_InitServer)
		{
			m_InitServer = true;
			GameGUIControler.InitLink = 1;
			if (Application.internetReachability == NetworkReachability.NotReachable)
			{
				GameGUIControler.InitLink = 0;
			}
			else
			{
				StartCoroutine(Server_Player.Get_MyIP(this));
				StartCoroutine(LinkTimeOut());
			}
		}
	}

	// 联网取得公告后，主菜单可以点击时显示公告
	void Update()
	{
		if (!LinkNoticeCanShow || gameGui == null || gameGui.CurrentGUIID != GameGUIControler.GUIID_GameMainMeun || GameGUIControler.isShowTitle)
		{
			return;
		}
		GameObject Meun = GameObject.Find(GameGUIControler.GameGUIName[GameGUIControler.GUIID_GameMainMeun]);
		// Waits while the level button is blocked, for example behind a dialog, and tries again
		// next frame.
		if (Meun == null || !CTools.GetCanOnClick(Meun.GetComponent<GameMainMeun>().Button_Level))
		{
			return;
		}
		// Clearing the flag first makes the notice open only once. The menu stays blocked, and the
		// notice receives it through CobjControler.
		LinkNoticeCanShow = false;
		CTools.SetButtonCanOnClick(Meun, false);
		GameNoticeControler Notice = gameGui.CreateGUIPrefab(GameGUIControler.GUIID_GameNotice).GetComponent<GameNoticeControler>();
		Notice.CobjControler = Meun;
	}

	// 取不到服务器地址时放弃联网
	IEnumerator LinkTimeOut()
	{
		yield return new WaitForSeconds(Server_Player.WWW_TimeOut);
		// Only the waiting state 1 falls back to 0. If InitServer has already set 2, the timeout
		// has no effect.
		if (GameGUIControler.InitLink == 1)
		{
			GameGUIControler.InitLink = 0;
		}
	}

	// 取得服务器地址后开始联网
	public IEnumerator InitServer()
	{
		GameGUIControler.InitLink = 2;
		// An empty saved player id means there is no account yet, so the player registers instead
		// of logging in.
		if (string.IsNullOrEmpty((string)GlobalGameDate.PlayerID))
		{
			yield return StartCoroutine(Server_Player.Player_Regist(this));
		}
		else
		{
			yield return StartCoroutine(Server_Player.Player_Login());
			// 登录后取比赛属性（注册时 Player_Regist 已取）
			StartCoroutine(Server_Player.GetPro(new List<string>(new string[] { "MatchDemond", "MatchType", "MatchTimes", "MatchRefresh", "WeekTopThree", "MonthTopThree", "MonthFirst", "DayRefresh" })));
		}
		// The friends, notice and update requests start only after the account step, and none of
		// them is awaited.
		StartCoroutine(Server_Player.GetFriends());
		StartCoroutine(Server_Player.GetNotice());
		StartCoroutine(Server_Player.CheckGameUpdate());
	}
}
