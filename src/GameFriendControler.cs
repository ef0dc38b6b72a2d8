/*
 * Friend list screen that builds one row per friend except the player, sorted by hero level, and
 * returns to whichever screen opened it. InitStart records the previous GUI ID in a static field
 * only for four recognised IDs. Returning from a sub-screen with any other ID therefore keeps the
 * earlier origin. The add, delete and ranking buttons open child screens, disable this screen's
 * buttons and pass this GameObject to the child as its parent.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameFriendControler : MonoBehaviour
{
	private void Start()
	{
		this.Button_Exit.onClick = new UIEventListener.VoidDelegate(this.ExitOnClick);
		this.Button_AddFriend.onClick = new UIEventListener.VoidDelegate(this.AddFriendOnClick);
		this.Button_DelFriend.onClick = new UIEventListener.VoidDelegate(this.DelFriendOnClick);
		this.Button_RankFriend.onClick = new UIEventListener.VoidDelegate(this.RankFriendOnClick);
		this.gameGui = GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
		this.InitStart();
	}

	public void InitStart()
	{
		switch (this.gameGui.PreGUIID)
		{
		case 1:
		case 2:
		case 115:
		case 116:
			GameFriendControler.FromView = this.gameGui.PreGUIID;
			break;
		}
		this.Init();
	}

	private void Init()
	{
		this.SingleFriendItemList.Clear();
		Server_Player.MyFriendList.Sort(new Comparison<MyFriends>(MyFriends.CompareByHeroLevelDesOrder));
		// The player's own position in the sorted list; the loop skips that entry.
		int myFriendsRankId = Server_Player.GetMyFriendsRankId(GlobalGameDate.PlayerID);
		for (int i = 0; i < Server_Player.MyFriendList.Count; i++)
		{
			if (i != myFriendsRankId)
			{
				if (i < myFriendsRankId)
				{
					// Rows before the player sit at 130 units per index.
					GameObject gameObject = CTools.CreatObj(this.ItemObj, 0f, (float)(-130 * i), 0f, this.SingleItemParent);
					GameFriendItemControler component = gameObject.GetComponent<GameFriendItemControler>();
					component.Init(i, Server_Player.MyFriendList[i]);
					this.SingleFriendItemList.Add(component);
				}
				else
				{
					// Rows after the player move up one slot to close the gap; with the player at
					// index 2, friend 3 lands at y = -260.
					GameObject gameObject2 = CTools.CreatObj(this.ItemObj, 0f, (float)(-130 * (i - 1)), 0f, this.SingleItemParent);
					GameFriendItemControler component2 = gameObject2.GetComponent<GameFriendItemControler>();
					component2.Init(i, Server_Player.MyFriendList[i]);
					this.SingleFriendItemList.Add(component2);
				}
			}
		}
	}

	public void RefreshFriend()
	{
		base.StartCoroutine(this.RefreshUpdateFriend());
	}

	/// <summary>
	/// Destroys the current rows and rebuilds them, then waits a frame before the grid re-sorts and
	/// the scroll view resets its position.
	/// </summary>
	private IEnumerator RefreshUpdateFriend()
	{
		for (int i = 0; i < this.SingleFriendItemList.Count; i++)
		{
			GameFriendItemControler m_Item = this.SingleFriendItemList[i];
			UnityEngine.Object.Destroy(m_Item.gameObject);
		}
		this.Init();
		yield return new WaitForEndOfFrame();
		UIBetterGrid TempObj = this.SingleItemParent.GetComponent<UIBetterGrid>();
		TempObj.SortBasedOnScrollMovement();
		UIScrollView scroll = this.SingleItemParent.parent.GetComponent<UIScrollView>();
		scroll.ResetPosition();
		yield break;
	}

	public void ExitOnClick(GameObject button)
	{
		// FromView 1 returns to the map and 2 to the ready screen. 116 reopens the flash rank
		// screen on its last view. 115 or any other value, including the initial -1, goes to the
		// main menu.
		switch (GameFriendControler.FromView)
		{
		case 1:
			this.gameGui.ShowGameMap(true, true);
			break;
		case 2:
			this.gameGui.UI_GameReady();
			break;
		default:
			if (GameFriendControler.FromView != 115)
			{
				if (GameFriendControler.FromView != 116)
				{
					this.gameGui.ShowGameMainMeun();
				}
				else
				{
					GameFlashRankControler.ShowTimeMax = 0.5f;
					this.gameGui.ShowGameFlashRank(GameFlashRankControler.CurSelectView);
				}
			}
			else
			{
				this.gameGui.ShowGameMainMeun();
			}
			break;
		}
	}

	private void AddFriendOnClick(GameObject button)
	{
		this.gameGui.ShowTopData.SetButtonCanOnClick(false);
		GameObject gameObject = this.gameGui.ShowGameAddFriend();
		CTools.SetButtonCanOnClick(base.gameObject, false);
		GameAddFriendControler component = gameObject.GetComponent<GameAddFriendControler>();
		component.FriendControler = null;
		component.RankControler = null;
		component.SettingControler = null;
		component.ControlerObj = base.gameObject;
	}

	private void DelFriendOnClick(GameObject button)
	{
		this.gameGui.ShowTopData.SetButtonCanOnClick(false);
		CTools.SetButtonCanOnClick(base.gameObject, false);
		GameObject gameObject = this.gameGui.CreateGUIPrefab(139);
		GameFriendDeleteControler component = gameObject.GetComponent<GameFriendDeleteControler>();
		component.CobjControler = base.gameObject;
	}

	private void RankFriendOnClick(GameObject button)
	{
		this.gameGui.ShowTopData.SetButtonCanOnClick(false);
		CTools.SetButtonCanOnClick(base.gameObject, false);
		GameObject gameObject = this.gameGui.CreateGUIPrefab(136);
		GameFlashWorldRankControler component = gameObject.GetComponent<GameFlashWorldRankControler>();
		component.CobjControler = base.gameObject;
	}

	private void Update()
	{
		// Escape or Home acts as Exit only while the exit button accepts clicks, so these keys do
		// nothing while this screen's buttons are disabled.
		if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Home))
		{
			if (CTools.GetCanOnClick(this.Button_Exit))
			{
				this.ExitOnClick(null);
			}
		}
	}

	public UIEventListener Button_Exit;

	public UIEventListener Button_AddFriend;

	public UIEventListener Button_DelFriend;

	public UIEventListener Button_RankFriend;

	public Transform SingleItemParent;

	public GameObject ItemObj;

	public static bool IsRefreshFriend = true;

	/// <summary>
	/// Static, so the origin survives this screen being rebuilt; it stays -1 until a recognised ID
	/// is seen.
	/// </summary>
	private static int FromView = -1;

	private List<GameFriendItemControler> SingleFriendItemList = new List<GameFriendItemControler>();

	private GameGUIControler gameGui;
}
