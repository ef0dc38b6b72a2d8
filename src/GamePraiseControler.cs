/*
 * Lists the player-written tips for GlobalGameDate.GameLevel and lets the player post one tip per
 * level per day. InitListView builds one GamePraiseItemControler row for each LevelDescInfo cached
 * in Server_Player.mLevelDescInfoList. A post runs from SureOnClick through
 * Server_Player.Insert_LevelDesc to InsertDescOver, which drops the cached list and fetches it
 * again, and then to GetDescOver, which marks today's post, saves, rebuilds the rows and closes
 * the waiting dialog. InputOK puts back the last accepted text whenever the filter check flags the
 * input.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GamePraiseControler : MonoBehaviour {
	
	public UIEventListener ExitButton;
	public UIEventListener SureButton;
	
	public GameObject ParentObj;
	public GameObject ItemObj;
	
	public UIInput InputValue;
	
	public UILabel ShowNoText;
	
	[HideInInspector]
	public GameObject CobjControler;	//上层传过来的控制器
	
	private GameGUIControler gameGui;
	/// <summary>
	/// Last input that passed the filter; InputOK restores it when new input is rejected.
	/// </summary>
	private string preInputValue = "";
	
	private GameObject LinkErrorObj;
	
	/// <summary>
	/// Static, so it outlives a single panel; Init clears it before InitListView, so only rows
	/// created by this panel get destroyed there.
	/// </summary>
	private static List<GamePraiseItemControler> ListItems = new List<GamePraiseItemControler>();
	// Use this for initialization
	void Start () {
		gameGui = GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
		ExitButton.onClick 	= ExitOnClick;
		SureButton.onClick	= SureOnClick;
		
		Init();
	}
	
	//设置当前数据
	void Init()
	{
		ListItems.Clear();
		preInputValue = InputValue.value;
		InitListView();
	}
	
	void InitListView()
	{
		for( int i=ListItems.Count-1 ; i>=0 ; i-- )
		{
			Destroy(ListItems[i].gameObject);
		}
		ListItems.Clear();
		
		float ItemSize = ParentObj.GetComponent<UIBetterGrid>().itemSize;
		int curIndex = 0;
		// A level with no cached entry builds no rows and leaves ShowNoText as it is.
		if(Server_Player.mLevelDescInfoList.ContainsKey(GlobalGameDate.GameLevel) )
		{
			if( Server_Player.mLevelDescInfoList[GlobalGameDate.GameLevel].Count > 0 )
				ShowNoText.gameObject.SetActive(false);
			for( int i=0 ; i<Server_Player.mLevelDescInfoList[GlobalGameDate.GameLevel].Count ; i++ )
			{
				LevelDescInfo data = Server_Player.mLevelDescInfoList[GlobalGameDate.GameLevel][i];
				GameObject Obj = Instantiate(ItemObj) as GameObject;
				GamePraiseItemControler Controler = Obj.GetComponent<GamePraiseItemControler>();
				Controler.Init(data,this);
				
				Obj.transform.parent = ParentObj.transform;
				Obj.transform.localScale = CTools.getVector3(1,1,1);
				// Rows stack downward by itemSize; with itemSize 100, the third row sits at y =
				// -200.
				Obj.transform.localPosition = CTools.getVector3(0,-ItemSize*curIndex,0);
				ListItems.Add(Controler);
				curIndex++;
			}
		}
	}
	
	IEnumerator RefrashList()
	{
		// Waits for the end of the frame so the grid re-sorts and wraps the newly created rows.
		yield return new WaitForEndOfFrame();
		UIBetterGrid grid = ParentObj.GetComponent<UIBetterGrid>();
		grid.SortBasedOnScrollMovement();
		grid.WrapContent();
	}
	
	//无效按钮回调
	void UI_SureDialog_ResultOK()
	{
		CTools.SetBoxCollider(gameObject,true);
	}
	//无效按钮回调
	void UI_SureDialog_ResultCancel()
	{
		CTools.SetBoxCollider(gameObject,true);
	}
	//输入监听
	public void InputOK()
	{
		// Text that fails GlobalGameDate.CheckFilterSpecialConfig is reverted to preInputValue and
		// a warning is shown.
		if( InputValue.value.Length > 0 && GlobalGameDate.CheckFilterSpecialConfig(InputValue.value) )	//检查输入（只作为提示，防止以后选择强制替换特殊字符）
		{
			InputValue.value = preInputValue;
			gameGui.UI_SureBuy(this.gameObject,28,"该字符禁止输入！请重新输入！",100,"UI_SureDialog_ResultOK","UI_SureDialog_ResultCancel");
		}
		preInputValue = InputValue.value;
		Debug.Log("InputOK");
	}
	
	//发布回调
	void SureOnClick(GameObject button)
	{
		if( InputValue.value.Length > 0 )
		{
			// GamePraiseToday is indexed by GameLevel-1, so levels are one-based; 0 means nothing
			// has been posted on this level today.
			if( GlobalGameDate.GamePraiseToday[GlobalGameDate.GameLevel-1] == 0 )
			{
				// This waiting dialog has no callbacks; it is kept in LinkErrorObj so
				// ServerBackError can destroy it when the server answers.
				LinkErrorObj = gameGui.UI_SureBuy(this.gameObject,120,"请稍后。。。",-2,string.Empty,string.Empty);
				StartCoroutine(Server_Player.Insert_LevelDesc(GlobalGameDate.GameLevel,InputValue.value,this));
			}
			else
			{
				gameGui.UI_SureBuy(this.gameObject,28,"当前关卡今日已经上传过攻略哦，请明天再来！",100,"UI_SureDialog_ResultOK","UI_SureDialog_ResultCancel");
			}
		}
		else
		{
			gameGui.UI_SureBuy(this.gameObject,28,"输入不可为空！",100,"UI_SureDialog_ResultOK","UI_SureDialog_ResultCancel");
		}
	}
	
	public void ServerBackError(bool isError)
	{
		if( LinkErrorObj != null )
		{
			Destroy(LinkErrorObj);
			LinkErrorObj = null;
		}
		CTools.SetBoxCollider(gameObject,true);
		// GetDescOver calls this with false only to close the waiting dialog and re-enable input.
		if( isError )
		{
			gameGui.UI_SureBuy(this.gameObject,28,"网络异常，上传失败！",100,"UI_SureDialog_ResultOK","UI_SureDialog_ResultCancel");
		}
	}
	
	public void InsertDescOver()
	{
		if( Server_Player.mLevelDescInfoList.ContainsKey(GlobalGameDate.GameLevel) )
		{
			// Removes the cached list for this level before asking the server for it again.
			Server_Player.mLevelDescInfoList.Remove(GlobalGameDate.GameLevel);
		}
		StartCoroutine(Server_Player.Get_LevelDesc(GlobalGameDate.GameLevel,this));
	}
	
	public void GetDescOver()
	{
		// The level is marked as posted today only after the refreshed list has arrived.
		GlobalGameDate.GamePraiseToday[GlobalGameDate.GameLevel-1] = 1;
		GlobalGameDate.SaveGamePraise();
		InitListView();
		StartCoroutine(RefrashList());
		ServerBackError(false);
		gameGui.UI_SureBuy(this.gameObject,28,"上传成功！",100,"UI_SureDialog_ResultOK","UI_SureDialog_ResultCancel");
	}
	
	//按钮回调事件
	void ExitOnClick(GameObject button)
	{
		// Re-enables the top bar and the caller, and has its GameReadyControler refresh the praise
		// button before the panel is destroyed.
		if( CobjControler != null )
		{
			gameGui.ShowTopData.SetButtonCanOnClick(true);
			CTools.SetButtonCanOnClick(CobjControler,true);
			GameReadyControler controler = CobjControler.GetComponent<GameReadyControler>();
			if( controler != null )
			{
				controler.RefrashPraiseButton();
			}
		}
		StartCoroutine(CloseGameObject());
	}
	
	IEnumerator CloseGameObject()
	{
		yield return new WaitForEndOfFrame();
		
		Destroy(gameObject);
	}
	
	void Update()
	{
		if( Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Home) )
		{
			if( CTools.GetCanOnClick(ExitButton) )
				ExitOnClick(null);
		}
	}
}
