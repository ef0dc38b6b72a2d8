/*
 * Runs the flash ranking screen, which has two tabs (friends and world), each a scroll grid of
 * GameFlashWorldItem rows. Start registers the exit and tab buttons and calls Init, which plays a
 * sound, empties the static row lists and opens the friend tab. SetViewID updates the button
 * sprites and visible panels, then builds the chosen tab: friend rows come from
 * Server_Player.MyFriendList, and world rows from GameFlashWorldRankSelectControler.MyNetWorkList,
 * which GetNetWorkRankList fetches from the server when it is empty. Close re-enables the calling
 * screen and top bar, then destroys this object after the frame ends.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;

//闪电世界排行
public class GameFlashWorldRankControler : MonoBehaviour
{
	/// <summary>
	/// These are the tab ids. They also index ChangeButton, ChangeButtonBg, ChangeButtonWord,
	/// ChangeButtonSelect, ContextView, ScrollViewGrids and ScrollViewItems, so those arrays must
	/// follow this order.
	/// </summary>
	public const int ViewID_Friend = 0;
	public const int ViewID_World = 1;
	
	public UIEventListener ExitButton;
	public UIEventListener[] ChangeButton;
	public UISprite[] ChangeButtonBg;
	public UISprite[] ChangeButtonWord;
	public UISprite[] ChangeButtonSelect;
	public GameObject[] ContextView;
	
	public GameObject[] ScrollViewGrids;
	public GameFlashWorldItem[] ScrollViewItems;
	
	public GameObject[] ScrollViewItemsOther;
	//动画组件
	Animator anim;
	
	//控制外界按钮有效
	[HideInInspector]
	public GameObject CobjControler;
	
	private GameGUIControler gameGui;
	
	/// <summary>
	/// These lists are static, so the rows built here outlive any one instance. Init clears both
	/// lists, and each tab builds rows only while its list is empty, so returning to a tab reuses
	/// its rows.
	/// </summary>
	private static List<GameFlashWorldItem> FriendItems = new List<GameFlashWorldItem>(); 
	
	private static List<GameFlashWorldItem> WorldItems = new List<GameFlashWorldItem>();

	/// <summary>
	/// Entries 0 and 1 are the unselected word sprites for tabs 0 and 1, and entries 2 and 3 the
	/// selected ones; SetViewButtonState picks entry i or 2 + i.
	/// </summary>
	private static string[] ChangeButtonWordName = new string[]{ "phb-8a" , "phb-9a" , "phb-6a" , "phb-7a" };
	private int CurViewID;

	
	void Start ()
	{
		gameGui = GameObject.Find("GameGUI").GetComponent<GameGUIControler>();	
		anim = GetComponent<Animator>();
		
		//注册监听器
		UIEventListener.Get(ExitButton.gameObject).onClick = ExitOnClick;
		
		for(int i = 0  ; i < ChangeButton.Length ; i ++)
		{
			UIEventListener.Get(ChangeButton[i].gameObject).onClick = ViewChangeOnClick;
		}
		
		Init();
	}

	/// <summary>
	/// 显示更新数据
	/// </summary>
	void Init()
	{
		gameGui.gameMusicContronler.PlayEffectSound(54);
		FriendItems.Clear();
		WorldItems.Clear();
		SetViewID(ViewID_Friend);
	}
	
	/// <summary>
	/// 关闭本页面
	/// </summary>
	/// <param name='button'>
	/// Button.
	/// </param>
	void ExitOnClick(GameObject button)
	{
		Close(button);
	}
	
	/// <summary>
	/// 改变界面
	/// </summary>
	/// <param name='button'>
	/// Button.
	/// </param>
	void ViewChangeOnClick(GameObject button)
	{
		// Tabs are told apart by GameObject name, so the buttons must be named "Button1" and
		// "Button2". Clicking the tab already shown does nothing.
		switch(button.name)
		{
			case "Button1":
			if(CurViewID != 0)
			{
				SetViewID(0);
			}
			break;
			case "Button2":
			if(CurViewID != 1)
			{
				SetViewID(1);
			}
			break;
		}
	}
	
	public void SetViewID(int ViewID)
	{
		CurViewID = ViewID;
		SetViewButtonState(ViewID);
		SetContextView(ViewID);
		
		switch(ViewID)
		{
			case 0:
				InitFriendView();
				break;
			case 1:
				InitWorldFriendView();
				break;
		}
	}
	
	/// <summary>
	/// 按钮状态,切换按钮状态
	/// </summary>
	/// <param name='ViewID'>
	/// View I.
	/// </param>
	public void SetViewButtonState(int ViewID)
	{
		for(int i = 0 ; i < ChangeButton.Length ; i ++)
		{
			if(ViewID == i)//设置为选定状态
			{
				ChangeButtonBg[i].spriteName = "phb-5a";
				ChangeButtonWord[i].spriteName = ChangeButtonWordName[2+i];
				ChangeButtonSelect[i].gameObject.SetActive(true);
			}
			else//还原为未选中状态
			{
				ChangeButtonBg[i].spriteName = "phb-13a";
				ChangeButtonWord[i].spriteName = ChangeButtonWordName[i];
				ChangeButtonSelect[i].gameObject.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// 设置内容界面
	/// </summary>
	/// <param name='ViewID'>
	/// View I.
	/// </param>
	private void SetContextView(int ViewID)
	{
		for(int i = 0 ; i < ContextView.Length ; i ++)
		{
			if(ViewID == i)
			{
				ContextView[i].SetActive(true);
			}
			else
			{
				ContextView[i].SetActive(false);
			}
		}
	}

	private void InitFriendView()
	{
		// Sorting first makes each row's CurIndex equal its position in the sorted list, and that
		// position is the rank number the row shows.
		Server_Player.MyFriendList.Sort(MyFriends.CompareByFlashDesOrder);
		UIBetterGrid grid = ScrollViewGrids[0].GetComponent<UIBetterGrid>();
		float itemHeight = grid.itemSize;
		int index = 0;
		//先生成，再设置数据
		if(FriendItems.Count == 0)
		{
			for( int i = 0 ; i < Server_Player.MyFriendList.Count ; i++)
			{
				GameFlashWorldItem item = null;
				GameObject ob = (GameObject)GameObject.Instantiate(ScrollViewItems[0].gameObject);
				item = ob.GetComponent<GameFlashWorldItem>();
				item.gameObject.transform.parent = ScrollViewGrids[0].transform;
				item.gameObject.transform.localScale = CTools.getVector3(1,1,1);
				item.Init(i , Server_Player.MyFriendList[i] , this);
				// index always equals i here. Rows stack downward by the grid's itemSize, and
				// after the loop the extra object sits one step below the last row: with itemSize
				// 100 and 5 friends, the rows sit at 0 to -400 and ScrollViewItemsOther[0] at
				// -500.
				item.transform.localPosition = CTools.getVector3(0, -itemHeight*index, 0);
				FriendItems.Add(item);
				index++;
			}
			ScrollViewItemsOther[0].transform.localPosition = CTools.getVector3(0, -itemHeight*index, 0);
		}
	}

	private void InitWorldFriendView()
	{
		// An empty list starts a server fetch, and its success callback builds the rows. Otherwise
		// the cached list is shown without a new request.
		if(GameFlashWorldRankSelectControler.MyNetWorkList.Count == 0)        //检测这里面有没有数据，直接弹出连网框
		{
			StartCoroutine(GetNetWorkRankList( 0 , 0));
		}
		else
		{
			UpdataWorldFriendView();
		}
	}
	
	private void UpdataWorldFriendView()
	{
		GameFlashWorldRankSelectControler.MyNetWorkList.Sort(MyFriends.CompareByFlashDesOrder);
		UIBetterGrid grid = ScrollViewGrids[1].GetComponent<UIBetterGrid>();
		float itemHeight = grid.itemSize;
		
		//先生成，再设置数据
		if(WorldItems.Count == 0)
		{
			for( int i = 0 ; i < GameFlashWorldRankSelectControler.MyNetWorkList.Count ; i++)
			{
				GameFlashWorldItem item = null;
				GameObject ob = (GameObject)GameObject.Instantiate(ScrollViewItems[1].gameObject);
				item = ob.GetComponent<GameFlashWorldItem>();
				item.gameObject.transform.parent = ScrollViewGrids[1].transform;
				item.gameObject.transform.localScale = CTools.getVector3(1,1,1);
				item.Init(i , GameFlashWorldRankSelectControler.MyNetWorkList[i] , this);
				item.transform.localPosition = CTools.getVector3(0, -itemHeight*i, 0);
				WorldItems.Add(item);
			}
		}
	}
	
	//是否取消刷新
	void UI_SureDialog_ResultCancel ()
	{
		CTools.SetBoxCollider(gameObject,true);
	}
	//确定刷新
	void UI_SureDialog_ResultOK ()
	{
		CTools.SetBoxCollider(gameObject,true);
	}
	/// <summary>
	/// 获取网络排行榜
	/// </summary>
	public IEnumerator GetNetWorkRankList( int RankTypeID , int Index)
	{
		// When the network is reachable, the server address is still empty and
		// GameGUIControler.InitLink is 1, the fetch first waits one second.
		if(Application.internetReachability != NetworkReachability.NotReachable && string.IsNullOrEmpty(Server_Player.IPaddtress) && GameGUIControler.InitLink == 1)
		{
			yield return new WaitForSeconds(1.0f);
		}

		if(string.IsNullOrEmpty((string)GlobalGameDate.PlayerID))
		{
			yield return 0;
		}
		// The screen's buttons stay disabled and a waiting dialog stays shown until one of the two
		// callbacks below re-enables the buttons and destroys that dialog.
		CTools.SetButtonCanOnClick(gameObject , false);
		
		GameObject Cobj = gameGui.UI_SureBuy(gameObject , 120 , "网络连接中，请稍后。。。" , -2 , string.Empty , string.Empty);
		
		WWWForm form = new WWWForm();
		form.AddField("UserID" , (string)GlobalGameDate.PlayerID);
		form.AddField("Type" , RankTypeID.ToString());
		form.AddField("Index" , Index.ToString());

		MyHttpsHelper www = new MyHttpsHelper ();
		www.WWW (Server_Player.IPaddtress + Server_Player.url_RankList
		         , form
		         , delegate(string text, MonoBehaviour Obj) {
			GameGUIControler.isShowTitle = false;
			CTools.SetButtonCanOnClick(gameObject , true);
			CTools.SetBoxCollider(gameObject,true);
			if(Cobj != null)
			{
				Cobj.SetActive(false);
				Destroy(Cobj);
			}
			Debug.Log(text);
			// The previous world list is cleared before parsing. For a null or empty reply it
			// stays empty and no rows are built.
			GameFlashWorldRankSelectControler.MyNetWorkList.Clear();
			if(!string.IsNullOrEmpty(text))
			{
				JsonData jd=JsonMapper.ToObject(text);
				if(jd.IsArray)
				{
					// The last array element is not a player; it carries Rank and Score, which are
					// read after the loop. So only the first Count - 1 elements become rows: a
					// reply of 11 elements yields 10 players.
					for(int i = 0 ; i < jd.Count-1 ; i ++)
					{
						MyFriends mf = new MyFriends();
						mf.PlayerID = jd[i]["UserID"].ToString();
						mf.PlayerName = jd[i]["NickName"].ToString();
						mf.PlayerHead = int.Parse(jd[i]["UserHead"].ToString());
						mf.PlayerHeroLevel = int.Parse(jd[i]["HeroLevel"].ToString());
						mf.PlayerMaxHonors = int.Parse(jd[i]["Honors"].ToString());
						mf.PlayerScoreFlash = int.Parse(jd[i]["Score"].ToString());
						// The reply has one score and one set of combo, line and speed values.
						// These are copied into every mode's score field and into slots 0 to 2, so
						// every mode reads the same numbers.
						mf.PlayerScoreClassics = mf.PlayerScoreFlash;
						mf.PlayerScoreQuick = mf.PlayerScoreFlash;
						mf.PlayerSignature = jd[i]["signature"].ToString();
						mf.PlayerCombo[0] = int.Parse(jd[i]["Combo"].ToString());
						mf.PlayerLine[0] = int.Parse(jd[i]["Line"].ToString());
						mf.PlayerSpeed[0] = int.Parse(jd[i]["Speed"].ToString());
						mf.PlayerCombo[1] = mf.PlayerCombo[0];
						mf.PlayerLine[1] = mf.PlayerLine[0];
						mf.PlayerSpeed[1] = mf.PlayerSpeed[0];
						mf.PlayerCombo[2] = mf.PlayerCombo[0];
						mf.PlayerLine[2] = mf.PlayerLine[0];
						mf.PlayerSpeed[2] = mf.PlayerSpeed[0];
						GameFlashWorldRankSelectControler.MyNetWorkList.Add(mf);
					}
					int StartSel = int.Parse(jd[jd.Count-1]["Rank"].ToString());
					int StartSelScore = int.Parse(jd[jd.Count-1]["Score"].ToString());
					StartSel -= 1;

				}
				UpdataWorldFriendView();
			}
		} , 
		         delegate(string text, MonoBehaviour Obj) {
			GameGUIControler.isShowTitle = false;
			CTools.SetButtonCanOnClick(gameObject , true);
			if(Cobj != null)
			{
				Cobj.SetActive(false);
				Destroy(Cobj);
			}
			// On failure a retry prompt is opened with the names of the two handlers above,
			// UI_SureDialog_ResultOK and UI_SureDialog_ResultCancel, which both restore this
			// screen's colliders.
			gameGui.UI_SureBuy(gameObject , 28 , "需要联网的哦,哼哧哼哧~~" , 100 , "UI_SureDialog_ResultOK" , "UI_SureDialog_ResultCancel");
			Debug.Log(text);
		});
		
		bool isok = true;
		// The helper is advanced by calling onUpdate every 0.1 seconds with that same step.
		// Polling stops once IsBeginRequest is false.
		while(isok)
		{
			yield return new WaitForSeconds(0.1f);
			www.onUpdate (0.1f);
			if (!www.IsBeginRequest) {
				
				isok = false;
			}
		}	
		www = null;
		yield return 0 ;
	}
	
	/// <summary>
	/// Update is called once per frame.
	/// </summary>
	void Update ()
	{
		
	}
	
	/// <summary>
	/// 退出本游戏对象
	/// </summary>
	public  void  Close( GameObject AnimCobj )
	{
		if(CobjControler != null)
		{
			CTools.SetButtonCanOnClick(CobjControler,true);
		}
		gameGui.ShowTopData.SetButtonCanOnClick(true);

		// The coroutine is started by its name, and CloseGameObject waits for the end of the frame
		// before destroying this object.
		StartCoroutine("CloseGameObject");
	}
	
	IEnumerator CloseGameObject()
	{
		yield return new WaitForEndOfFrame();
		Destroy(gameObject);
	}
}
