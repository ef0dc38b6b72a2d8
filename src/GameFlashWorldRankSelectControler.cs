/*
 * Drives a two-tab screen where the player picks rivals for the flash mode ranking, either from
 * friends or from a world list fetched over HTTP. Start wires the buttons, then Init clears the
 * static row caches and shows tab 0. SetViewID highlights the tab, shows its panel and builds its
 * rows only while that tab's static row list is empty. Picks live in the
 * GlobalGameDate.GameFlashRank_* parallel slot arrays, which the row items edit directly. Close
 * compacts and saves those slots through SaveSelectMyFriend, refreshes the parent screen and
 * destroys this one at end of frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using LitJson;
using UnityEngine;

public class GameFlashWorldRankSelectControler : MonoBehaviour
{
	private void Start()
	{
		// Must be found before Init runs, because Init plays a sound through it.
		this.gameGui = GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
		this.anim = base.GetComponent<Animator>();
		this.ExitButton.onClick = new UIEventListener.VoidDelegate(this.ExitOnClick);
		// OK and Exit share one handler, so both save the picks and close the screen.
		this.OKButton.onClick = new UIEventListener.VoidDelegate(this.ExitOnClick);
		for (int i = 0; i < this.ChangeButton.Length; i++)
		{
			// All tab buttons share one handler, which tells them apart by GameObject name.
			this.ChangeButton[i].onClick = new UIEventListener.VoidDelegate(this.ViewChangeOnClick);
		}
		this.Init();
	}

	private void Init()
	{
		this.gameGui.gameMusicContronler.PlayEffectSound(54);
		// The row lists are static and outlive earlier screens; emptying them lets the Count == 0
		// checks in the build methods pass, so this screen creates its own rows.
		GameFlashWorldRankSelectControler.FriendItems.Clear();
		GameFlashWorldRankSelectControler.WorldItems.Clear();
		this.SetViewID(0);
	}

	private void ExitOnClick(GameObject button)
	{
		this.Close(button);
	}

	private void ViewChangeOnClick(GameObject button)
	{
		// Button1 maps to view 0 and Button2 to view 1; clicking the tab that is already active,
		// or any other name, does nothing.
		string name = button.name;
		if (name != null)
		{
			if (name == "Button1")
			{
				if (this.CurViewID != 0)
				{
					this.SetViewID(0);
				}
				return;
			}
			if (name == "Button2")
			{
				if (this.CurViewID != 1)
				{
					this.SetViewID(1);
				}
				return;
			}
		}
	}

	public void SetViewID(int ViewID)
	{
		// Order is state, highlights, panel, then content; the content builders skip creation when
		// their cached rows exist, so switching back to a tab reuses its rows.
		this.CurViewID = ViewID;
		this.SetViewButtonState(ViewID);
		this.SetContextView(ViewID);
		switch (ViewID)
		{
		case 0:
			this.InitFriendView();
			break;
		case 1:
			this.InitWorldFriendView();
			break;
		}
	}

	/// <summary>
	/// The selected tab takes ChangeButtonWordName[2 + i] and the others take entry i; selecting
	/// view 1 gives tab 0 entry 0 and tab 1 entry 3. The Bg, Word and Select arrays must be at
	/// least as long as ChangeButton.
	/// </summary>
	public void SetViewButtonState(int ViewID)
	{
		for (int i = 0; i < this.ChangeButton.Length; i++)
		{
			if (ViewID == i)
			{
				this.ChangeButtonBg[i].spriteName = "phb-5a";
				this.ChangeButtonWord[i].spriteName = GameFlashWorldRankSelectControler.ChangeButtonWordName[2 + i];
				this.ChangeButtonSelect[i].gameObject.SetActive(true);
			}
			else
			{
				this.ChangeButtonBg[i].spriteName = "phb-13a";
				this.ChangeButtonWord[i].spriteName = GameFlashWorldRankSelectControler.ChangeButtonWordName[i];
				this.ChangeButtonSelect[i].gameObject.SetActive(false);
			}
		}
	}

	private void SetContextView(int ViewID)
	{
		// Only the panel whose index equals ViewID stays active; an out-of-range ID hides every
		// panel.
		for (int i = 0; i < this.ContextView.Length; i++)
		{
			if (ViewID == i)
			{
				this.ContextView[i].SetActive(true);
			}
			else
			{
				this.ContextView[i].SetActive(false);
			}
		}
	}

	private void InitFriendView()
	{
		// Sorts the shared friend list in place, so each row's index is its position in this
		// order, counting friends that get no row.
		Server_Player.MyFriendList.Sort(new Comparison<MyFriends>(MyFriends.CompareByFlashDesOrder));
		float itemSize = this.ScrollViewGrids[0].GetComponent<UIBetterGrid>().itemSize;
		int num = 0;
		if (GameFlashWorldRankSelectControler.FriendItems.Count == 0)
		{
			for (int i = 0; i < Server_Player.MyFriendList.Count; i++)
			{
				GameFlashWorldRankSelectItem gameFlashWorldRankSelectItem = null;
				// Friends with no flash score get no row. num counts only the created rows, so
				// rows stack without gaps: with itemSize 100, the third row sits at y = -200.
				if (Server_Player.MyFriendList[i].PlayerScoreFlash > 0)
				{
					GameObject gameObject = UnityEngine.Object.Instantiate(this.ScrollViewItems[0].gameObject) as GameObject;
					gameFlashWorldRankSelectItem = gameObject.GetComponent<GameFlashWorldRankSelectItem>();
					gameFlashWorldRankSelectItem.gameObject.transform.parent = this.ScrollViewGrids[0].transform;
					gameFlashWorldRankSelectItem.gameObject.transform.localScale = CTools.getVector3(1f, 1f, 1f);
					gameFlashWorldRankSelectItem.Init(i, Server_Player.MyFriendList[i], this);
					gameFlashWorldRankSelectItem.transform.localPosition = CTools.getVector3(0f, -itemSize * num, 0f);
					GameFlashWorldRankSelectControler.FriendItems.Add(gameFlashWorldRankSelectItem);
					num++;
				}
			}
			// Places the extra per-view element directly below the last row.
			this.ScrollViewItemsOther[0].transform.localPosition = CTools.getVector3(0f, -itemSize * num, 0f);
		}
	}

	/// <summary>
	/// Rebuilds the friend tab with three generated rivals added to the real friends that have a
	/// flash score. Rival j gets a random score from base + TeachScore[j] up to base +
	/// TeachScore[j] + 9999, where base is ModeCount_Score[0]; with base 2000 and j = 1 that range
	/// is 52000 to 61999.
	/// </summary>
	private void InitFriendViewTeach()
	{
		// Destroys the existing rows back to front and clears the list, so the Count == 0 build
		// check below passes.
		for (int i = GameFlashWorldRankSelectControler.FriendItems.Count - 1; i >= 0; i--)
		{
			UnityEngine.Object.Destroy(GameFlashWorldRankSelectControler.FriendItems[i].gameObject);
		}
		GameFlashWorldRankSelectControler.FriendItems.Clear();
		int num = GlobalGameDate.ModeCount_Score[0];
		Server_Player.MyFriendList.Sort(new Comparison<MyFriends>(MyFriends.CompareByFlashDesOrder));
		GameFlashWorldRankSelectControler.FriendList.Clear();
		for (int j = 0; j < 3; j++)
		{
			MyFriends myFriends = new MyFriends();
			myFriends.PlayerName = GlobalGameDate.getRandomName();
			myFriends.PlayerHead = UnityEngine.Random.Range(1, 11);
			myFriends.PlayerScoreFlash = UnityEngine.Random.Range(num + GameFlashWorldRankSelectControler.TeachScore[j], num + GameFlashWorldRankSelectControler.TeachScore[j] + 10000);
			// The integer Random.Range excludes its upper bound, so IDs run from 1000000 to
			// 9999998.
			myFriends.PlayerID = UnityEngine.Random.Range(1000000, 9999999).ToString();
			GameFlashWorldRankSelectControler.FriendList.Add(myFriends);
		}
		for (int k = 0; k < Server_Player.MyFriendList.Count; k++)
		{
			if (Server_Player.MyFriendList[k].PlayerScoreFlash > 0)
			{
				GameFlashWorldRankSelectControler.FriendList.Add(Server_Player.MyFriendList[k]);
			}
		}
		GameFlashWorldRankSelectControler.FriendList.Sort(new Comparison<MyFriends>(MyFriends.CompareByFlashDesOrder));
		Server_Player.MyFriendList.Sort(new Comparison<MyFriends>(MyFriends.CompareByFlashDesOrder));
		float itemSize = this.ScrollViewGrids[0].GetComponent<UIBetterGrid>().itemSize;
		int num2 = 0;
		if (GameFlashWorldRankSelectControler.FriendItems.Count == 0)
		{
			for (int l = 0; l < GameFlashWorldRankSelectControler.FriendList.Count; l++)
			{
				GameFlashWorldRankSelectItem gameFlashWorldRankSelectItem = null;
				GameObject gameObject = UnityEngine.Object.Instantiate(this.ScrollViewItems[0].gameObject) as GameObject;
				gameFlashWorldRankSelectItem = gameObject.GetComponent<GameFlashWorldRankSelectItem>();
				gameFlashWorldRankSelectItem.gameObject.transform.parent = this.ScrollViewGrids[0].transform;
				gameFlashWorldRankSelectItem.gameObject.transform.localScale = CTools.getVector3(1f, 1f, 1f);
				gameFlashWorldRankSelectItem.Init(l, GameFlashWorldRankSelectControler.FriendList[l], this);
				gameFlashWorldRankSelectItem.transform.localPosition = CTools.getVector3(0f, -itemSize * num2, 0f);
				// Every entry in FriendList gets a row here, named with its index.
				gameFlashWorldRankSelectItem.name = "GameFlashRankShowWorldItem" + l;
				GameFlashWorldRankSelectControler.FriendItems.Add(gameFlashWorldRankSelectItem);
				num2++;
			}
			this.ScrollViewItemsOther[0].transform.localPosition = CTools.getVector3(0f, -itemSize * num2, 0f);
		}
		// Sorting waits until end of frame, when the rows created above are in place.
		base.StartCoroutine(this.RefreshUIGrid(0));
	}

	private void InitWorldFriendView()
	{
		// Fetches only when the static cache is empty; the fetch's success callback builds the
		// rows itself.
		if (GameFlashWorldRankSelectControler.MyNetWorkList.Count == 0)
		{
			base.StartCoroutine(this.GetNetWorkRankList(0, 0));
		}
		else
		{
			this.UpdataWorldFriendView();
		}
	}

	private void UpdataWorldFriendView()
	{
		GameFlashWorldRankSelectControler.MyNetWorkList.Sort(new Comparison<MyFriends>(MyFriends.CompareByFlashDesOrder));
		float itemSize = this.ScrollViewGrids[1].GetComponent<UIBetterGrid>().itemSize;
		// Rows are placed by list index with no filtering, and only while WorldItems is empty.
		if (GameFlashWorldRankSelectControler.WorldItems.Count == 0)
		{
			for (int i = 0; i < GameFlashWorldRankSelectControler.MyNetWorkList.Count; i++)
			{
				GameFlashWorldRankSelectItem gameFlashWorldRankSelectItem = null;
				GameObject gameObject = UnityEngine.Object.Instantiate(this.ScrollViewItems[1].gameObject) as GameObject;
				gameFlashWorldRankSelectItem = gameObject.GetComponent<GameFlashWorldRankSelectItem>();
				gameFlashWorldRankSelectItem.gameObject.transform.parent = this.ScrollViewGrids[1].transform;
				gameFlashWorldRankSelectItem.gameObject.transform.localScale = CTools.getVector3(1f, 1f, 1f);
				gameFlashWorldRankSelectItem.Init(i, GameFlashWorldRankSelectControler.MyNetWorkList[i], this);
				gameFlashWorldRankSelectItem.transform.localPosition = CTools.getVector3(0f, -itemSize * i, 0f);
				GameFlashWorldRankSelectControler.WorldItems.Add(gameFlashWorldRankSelectItem);
			}
			base.StartCoroutine(this.RefreshUIGrid(1));
		}
	}

	private IEnumerator RefreshUIGrid(int ViewID)
	{
		// Waiting for end of frame lets the rows instantiated this frame be part of the grid
		// before it re-sorts and wraps its content.
		yield return new WaitForEndOfFrame();
		UIBetterGrid grid = this.ScrollViewGrids[ViewID].GetComponent<UIBetterGrid>();
		grid.SortBasedOnScrollMovement();
		grid.WrapContent();
		yield break;
	}

	/// <summary>
	/// Called by name from the notice opened in the failure callback of GetNetWorkRankList; both
	/// results only re-enable this screen's box colliders.
	/// </summary>
	private void UI_SureDialog_ResultCancel()
	{
		CTools.SetBoxCollider(base.gameObject, true);
	}

	private void UI_SureDialog_ResultOK()
	{
		CTools.SetBoxCollider(base.gameObject, true);
	}

	/// <summary>
	/// Posts UserID, Type and Index to the rank-list URL, then polls the helper every 0.1 s until
	/// it reports no request in progress. A loading dialog is shown and this screen's buttons are
	/// disabled for the wait. Both callbacks remove the dialog and re-enable the buttons; success
	/// parses the reply into MyNetWorkList, and failure opens a notice.
	/// </summary>
	public IEnumerator GetNetWorkRankList(int RankTypeID, int Index)
	{
		// Waits one second when the device has a network, no server address is set yet and
		// InitLink equals 1.
		if (Application.internetReachability != NetworkReachability.NotReachable && string.IsNullOrEmpty(Server_Player.IPaddtress) && GameGUIControler.InitLink == 1)
		{
			yield return new WaitForSeconds(1f);
		}
		if (string.IsNullOrEmpty(GlobalGameDate.PlayerID))
		{
			yield return 0;
		}
		CTools.SetButtonCanOnClick(base.gameObject, false);
		GameObject gameSureBuy = this.gameGui.UI_SureBuy(base.gameObject, 120, "网络连接中，请稍后。。。", -2, string.Empty, string.Empty);
		WWWForm wwwform = new WWWForm();
		wwwform.AddField("UserID", GlobalGameDate.PlayerID);
		wwwform.AddField("Type", RankTypeID.ToString());
		wwwform.AddField("Index", Index.ToString());
		MyHttpsHelper www = new MyHttpsHelper();
		www.WWW(Server_Player.IPaddtress + Server_Player.url_RankList, wwwform, delegate(string text, MonoBehaviour Obj)
		{
			GameGUIControler.isShowTitle = false;
			CTools.SetButtonCanOnClick(this.gameObject, true);
			CTools.SetBoxCollider(this.gameObject, true);
			if (gameSureBuy != null)
			{
				gameSureBuy.SetActive(false);
				UnityEngine.Object.Destroy(gameSureBuy);
			}
			Debug.Log(text);
			// The cache is cleared before parsing, so an empty reply leaves it empty and builds no
			// rows.
			GameFlashWorldRankSelectControler.MyNetWorkList.Clear();
			if (!string.IsNullOrEmpty(text))
			{
				JsonData jsonData = JsonMapper.ToObject(text);
				if (jsonData.IsArray)
				{
					int num = 0;
					// Every array element except the last is a ranked player, and the last element
					// holds Rank and Score. With 11 elements, indexes 0 to 9 become players. A
					// non-numeric field makes int.Parse throw inside this callback.
					while (num < jsonData.Count - 1)
					{
						MyFriends myFriends = new MyFriends();
						myFriends.PlayerID = jsonData[num]["UserID"].ToString();
						myFriends.PlayerName = jsonData[num]["NickName"].ToString();
						myFriends.PlayerHead = int.Parse(jsonData[num]["UserHead"].ToString());
						myFriends.PlayerHeroLevel = int.Parse(jsonData[num]["HeroLevel"].ToString());
						myFriends.PlayerMaxHonors = int.Parse(jsonData[num]["Honors"].ToString());
						myFriends.PlayerScoreFlash = int.Parse(jsonData[num]["Score"].ToString());
						// The reply carries one score and one set of combo, line and speed values,
						// which are copied into all three mode slots.
						myFriends.PlayerScoreClassics = myFriends.PlayerScoreFlash;
						myFriends.PlayerScoreQuick = myFriends.PlayerScoreFlash;
						myFriends.PlayerSignature = jsonData[num]["signature"].ToString();
						myFriends.PlayerCombo[0] = int.Parse(jsonData[num]["Combo"].ToString());
						myFriends.PlayerLine[0] = int.Parse(jsonData[num]["Line"].ToString());
						myFriends.PlayerSpeed[0] = int.Parse(jsonData[num]["Speed"].ToString());
						myFriends.PlayerCombo[1] = myFriends.PlayerCombo[0];
						myFriends.PlayerLine[1] = myFriends.PlayerLine[0];
						myFriends.PlayerSpeed[1] = myFriends.PlayerSpeed[0];
						myFriends.PlayerCombo[2] = myFriends.PlayerCombo[0];
						myFriends.PlayerLine[2] = myFriends.PlayerLine[0];
						myFriends.PlayerSpeed[2] = myFriends.PlayerSpeed[0];
						GameFlashWorldRankSelectControler.MyNetWorkList.Add(myFriends);
						num++;
					}
					int num2 = int.Parse(jsonData[jsonData.Count - 1]["Rank"].ToString());
					int num3 = int.Parse(jsonData[jsonData.Count - 1]["Score"].ToString());
					num2--;
				}
				// Rows are rebuilt only when WorldItems is empty, which Init ensures for a new
				// screen.
				this.UpdataWorldFriendView();
			}
		}, delegate(string text, MonoBehaviour Obj)
		{
			GameGUIControler.isShowTitle = false;
			CTools.SetButtonCanOnClick(this.gameObject, true);
			if (gameSureBuy != null)
			{
				gameSureBuy.SetActive(false);
				UnityEngine.Object.Destroy(gameSureBuy);
			}
			this.gameGui.UI_SureBuy(this.gameObject, 28, "需要联网的哦,哼哧哼哧~~", 100, "UI_SureDialog_ResultOK", "UI_SureDialog_ResultCancel");
			Debug.Log(text);
		});
		bool isok = true;
		// The helper does not advance on its own: onUpdate is called each 0.1 s tick, and the loop
		// ends once IsBeginRequest turns false.
		while (isok)
		{
			yield return new WaitForSeconds(0.1f);
			www.onUpdate(0.1f);
			if (!www.IsBeginRequest)
			{
				isok = false;
			}
		}
		www = null;
		yield return 0;
		yield break;
	}

	public void RefreshSelectNum()
	{
		// Remaining picks are 6 minus the filled slots; with 4 IDs set, the label shows 2.
		int num = 6 - GameFlashWorldRankSelectControler.CheckSelectFriendNum();
		this.CanSelectFriendNum.text = "还可以选定" + num + "个目标";
	}

	/// <summary>
	/// Counts the slots whose ID is neither null nor empty.
	/// </summary>
	public static int CheckSelectFriendNum()
	{
		int num = 0;
		for (int i = 0; i < GlobalGameDate.GameFlashRank_ID.Length; i++)
		{
			if (!string.IsNullOrEmpty(GlobalGameDate.GameFlashRank_ID[i]))
			{
				num++;
			}
		}
		return num;
	}

	/// <summary>
	/// Returns the slot holding playerID, or -1 if none does. playerID must not be null, because
	/// Equals is called on it.
	/// </summary>
	public static int CheckSelectMyFriend(string playerID)
	{
		int result;
		for (int i = 0; i < GlobalGameDate.GameFlashRank_ID.Length; i++)
		{
			if (playerID.Equals(GlobalGameDate.GameFlashRank_ID[i]))
			{
				result = i;
				return result;
			}
		}
		result = -1;
		return result;
	}

	/// <summary>
	/// Returns the first slot whose ID is null or empty, or -1 when every slot is taken.
	/// </summary>
	public static int CheckCanAddSelectMyFriend()
	{
		int result;
		for (int i = 0; i < GlobalGameDate.GameFlashRank_ID.Length; i++)
		{
			if (string.IsNullOrEmpty(GlobalGameDate.GameFlashRank_ID[i]))
			{
				result = i;
				return result;
			}
		}
		result = -1;
		return result;
	}

	/// <summary>
	/// Linear search of the cached world list by ID; returns null when the player is absent, for
	/// example after the cache was cleared.
	/// </summary>
	public static MyFriends GetSelectWorldFriend(string playerID)
	{
		MyFriends result;
		for (int i = 0; i < GameFlashWorldRankSelectControler.MyNetWorkList.Count; i++)
		{
			if (GameFlashWorldRankSelectControler.MyNetWorkList[i].PlayerID.Equals(playerID))
			{
				result = GameFlashWorldRankSelectControler.MyNetWorkList[i];
				return result;
			}
		}
		result = null;
		return result;
	}

	/// <summary>
	/// Moves the picks to the front of the slot arrays and keeps their order, so slots {A, empty,
	/// B} become {A, B, empty}. Each filled slot is resolved to a friend, then to a cached world
	/// player, then to a record rebuilt from the slot's stored name, icon and score. The slot's got
	/// flag is written into PlayerRank, which changes the shared friend or world object itself.
	/// Stored name, icon and score are replaced with the resolved player's current values.
	/// </summary>
	public static void SaveSelectMyFriend()
	{
		GameFlashWorldRankSelectControler.myFriendList.Clear();
		for (int i = 0; i < GlobalGameDate.GameFlashRank_ID.Length; i++)
		{
			if (!string.IsNullOrEmpty(GlobalGameDate.GameFlashRank_ID[i]))
			{
				MyFriends myFriends = Server_Player.GetMyFriends(GlobalGameDate.GameFlashRank_ID[i]);
				if (myFriends == null)
				{
					myFriends = GameFlashWorldRankSelectControler.GetSelectWorldFriend(GlobalGameDate.GameFlashRank_ID[i]);
				}
				if (myFriends != null)
				{
					myFriends.PlayerRank = (int)GlobalGameDate.GameFlashRank_Get[i];
					GameFlashWorldRankSelectControler.myFriendList.Add(myFriends);
				}
				else
				{
					myFriends = new MyFriends();
					myFriends.PlayerID = GlobalGameDate.GameFlashRank_ID[i];
					myFriends.PlayerName = GlobalGameDate.GameFlashRank_Name[i];
					myFriends.PlayerHead = (int)GlobalGameDate.GameFlashRank_Icon[i];
					myFriends.PlayerScoreFlash = (int)GlobalGameDate.GameFlashRank_Score[i];
					myFriends.PlayerRank = (int)GlobalGameDate.GameFlashRank_Get[i];
					GameFlashWorldRankSelectControler.myFriendList.Add(myFriends);
				}
			}
		}
		for (int j = 0; j < GlobalGameDate.GameFlashRank_ID.Length; j++)
		{
			GlobalGameDate.GameFlashRank_ID[j] = null;
			GlobalGameDate.GameFlashRank_Name[j] = null;
			GlobalGameDate.GameFlashRank_Icon[j] = 0;
			GlobalGameDate.GameFlashRank_Score[j] = 0;
			GlobalGameDate.GameFlashRank_Get[j] = 0;
		}
		for (int k = 0; k < GameFlashWorldRankSelectControler.myFriendList.Count; k++)
		{
			GlobalGameDate.GameFlashRank_ID[k] = GameFlashWorldRankSelectControler.myFriendList[k].PlayerID;
			GlobalGameDate.GameFlashRank_Name[k] = GameFlashWorldRankSelectControler.myFriendList[k].PlayerName;
			GlobalGameDate.GameFlashRank_Icon[k] = GameFlashWorldRankSelectControler.myFriendList[k].PlayerHead;
			GlobalGameDate.GameFlashRank_Score[k] = GameFlashWorldRankSelectControler.myFriendList[k].PlayerScoreFlash;
			GlobalGameDate.GameFlashRank_Get[k] = GameFlashWorldRankSelectControler.myFriendList[k].PlayerRank;
		}
		GlobalGameDate.SaveFlashRank();
	}

	/// <summary>
	/// Flags every filled slot that is not yet got and whose stored score is at most score, then
	/// saves. With slot scores 30000 and 80000 and a score of 50000, only the first slot is
	/// flagged; flags already set stay set.
	/// </summary>
	public static void CheckFlashRankGet(int score)
	{
		for (int i = 0; i < GlobalGameDate.GameFlashRank_ID.Length; i++)
		{
			if (!string.IsNullOrEmpty(GlobalGameDate.GameFlashRank_ID[i]))
			{
				Debug.Log("Get i = " + GlobalGameDate.GameFlashRank_Get[i]);
				Debug.Log("Score i = " + GlobalGameDate.GameFlashRank_Score[i]);
				if ((int)GlobalGameDate.GameFlashRank_Get[i] == 0 && score >= (int)GlobalGameDate.GameFlashRank_Score[i])
				{
					GlobalGameDate.GameFlashRank_Get[i] = 1;
				}
			}
		}
		GlobalGameDate.SaveFlashRank();
	}

	private void Update()
	{
	}

	public void Close(GameObject AnimCobj)
	{
		// Saving first means the parent's UpdataFriendRank reads the compacted slots.
		GameFlashWorldRankSelectControler.SaveSelectMyFriend();
		if (this.CobjControler != null)
		{
			GameFlashRankControler component = this.CobjControler.GetComponent<GameFlashRankControler>();
			if (component != null)
			{
				component.UpdataFriendRank();
			}
			CTools.SetButtonCanOnClick(this.CobjControler, true);
		}
		this.gameGui.ShowTopData.SetButtonCanOnClick(true);
		// Started by name; the destruction waits until end of frame.
		base.StartCoroutine("CloseGameObject");
	}

	private IEnumerator CloseGameObject()
	{
		yield return new WaitForEndOfFrame();
		UnityEngine.Object.Destroy(base.gameObject);
		yield break;
	}

	/// <summary>
	/// View IDs index ChangeButton, ContextView, ScrollViewGrids, ScrollViewItems and
	/// ScrollViewItemsOther.
	/// </summary>
	public const int ViewID_Friend = 0;

	public const int ViewID_World = 1;

	public UIEventListener ExitButton;

	public UIEventListener OKButton;

	public UIEventListener[] ChangeButton;

	public UISprite[] ChangeButtonBg;

	public UISprite[] ChangeButtonWord;

	public UISprite[] ChangeButtonSelect;

	public GameObject[] ContextView;

	/// <summary>
	/// Each grid needs a UIBetterGrid component, which supplies the row spacing as itemSize.
	/// </summary>
	public GameObject[] ScrollViewGrids;

	/// <summary>
	/// Row templates cloned for each entry, indexed by view.
	/// </summary>
	public GameFlashWorldRankSelectItem[] ScrollViewItems;

	/// <summary>
	/// Per-view element that is moved below the last row.
	/// </summary>
	public GameObject[] ScrollViewItemsOther;

	public UILabel CanSelectFriendNum;

	/// <summary>
	/// Static, so row references persist across screens until Init clears them.
	/// </summary>
	private static List<GameFlashWorldRankSelectItem> FriendItems = new List<GameFlashWorldRankSelectItem>();

	private static List<GameFlashWorldRankSelectItem> WorldItems = new List<GameFlashWorldRankSelectItem>();

	/// <summary>
	/// Cached world ranking; because it is static, SaveSelectMyFriend and GetSelectWorldFriend can
	/// read it after the screen closes.
	/// </summary>
	public static List<MyFriends> MyNetWorkList = new List<MyFriends>();

	/// <summary>
	/// Parent screen; Close refreshes it when it has a GameFlashRankControler and re-enables its
	/// buttons.
	/// </summary>
	[HideInInspector]
	public GameObject CobjControler;

	/// <summary>
	/// The first two entries are the unselected tab word sprites and the last two the selected
	/// ones, indexed by tab.
	/// </summary>
	private static string[] ChangeButtonWordName = new string[]
	{
		"phb-8a",
		"phb-9a",
		"phb-6a",
		"phb-7a"
	};

	/// <summary>
	/// Working list for the friend tab variant that includes generated rivals.
	/// </summary>
	private static List<MyFriends> FriendList = new List<MyFriends>();

	/// <summary>
	/// Score offsets above the base score for the three generated rivals.
	/// </summary>
	private static int[] TeachScore = new int[]
	{
		10000,
		50000,
		100000
	};

	/// <summary>
	/// Scratch list that SaveSelectMyFriend uses to compact the slots.
	/// </summary>
	private static List<MyFriends> myFriendList = new List<MyFriends>();

	private GameGUIControler gameGui;

	private Animator anim;

	private int CurViewID;
}
