/*
 * Shows a popup for a locked map level, which can be unlocked by three friend helps or by spending
 * 40 crystals, and which can also open the star and help dialogs. InitStart fills in the star
 * counts and the friend slots from GlobalGameDate. Each handler sets isClose to 2 for an unlock or
 * to 1 for a plain exit. Close uses that value to unlock the map button and clear the stored
 * friend ids, and then the object destroys itself.
 */
using UnityEngine;
using System.Collections;

public class GameLevelLockControler : MonoBehaviour {
	public UIEventListener Button_Exit;
	public UIEventListener Button_GetStars;
	public UIEventListener Button_GetHelp;
	public UIEventListener Button_OpenNow;
	
	public UILabel UILabel_Star;
	public UILabel UILabel_LockStar;
	public UISprite[] HelpHead;
	public UILabel[] HelpName;
	public UISprite GetHelpSprite;
	
	/// <summary>
	/// Set by whoever creates the popup. InitStart fills content only when LockLevelControler is
	/// set, and Close touches the map only when MapControler is set.
	/// </summary>
	[HideInInspector]
	public GameMapControler MapControler;
	[HideInInspector]
	public GameLockLevelControler LockLevelControler;
	
	private GameGUIControler gameGui;
	private Animator anim;
	/// <summary>
	/// 0 while open, 1 for an exit and 2 for an unlock; only 2 makes Close unlock the level button.
	/// </summary>
	private int isClose;
	
	/// <summary>
	/// True only when all three friend slots resolve to known friends, which turns the help button
	/// from a help request into an unlock.
	/// </summary>
	private bool CanUnLockLevel;
	
	// Use this for initialization
	void Start () {
		gameGui = GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
		anim = GetComponent<Animator>();
		
		Button_Exit.onClick = ExitOnClick;
		Button_GetStars.onClick = GetStarsOnClick;
		Button_GetHelp.onClick = GetHelpOnClick;
		Button_OpenNow.onClick = OpenNowOnClick;
		
		InitStart();
	}
	
	public void InitStart()
	{
		isClose = 0;
		CanUnLockLevel = false;
		if(LockLevelControler != null)
		{
			if(gameGui != null)
			{
				gameGui.gameMusicContronler.PlayEffectSound(48);
			}
			// For example, 12 stars against a requirement of 30 shows 12/30, and the second label
			// reports the difference of 18.
			UILabel_Star.text = GlobalGameDate.GameStars + "/" + LockLevelControler.UnLockStars;
			UILabel_LockStar.text = "还需" + (LockLevelControler.UnLockStars - GlobalGameDate.GameStars) + "颗星星解锁新关卡";
			// Counts only the slots whose id resolves through GetMyFriends; a set but unresolved
			// id leaves that slot's head and name unchanged.
			int FCount = 0;
			for(int i = 0;i < 3;i++)
			{
				if(string.IsNullOrEmpty(GlobalGameDate.OpenLevelLockFriendId[i])
					|| GlobalGameDate.OpenLevelLockFriendId[i].Equals("0"))
				{
					HelpHead[i].gameObject.SetActive(false);
					HelpName[i].text = "尚无帮助";
				}
				else
				{
					MyFriends myMyFriends = Server_Player.GetMyFriends(GlobalGameDate.OpenLevelLockFriendId[i]);
					if(myMyFriends != null)
					{
						FCount++;
						HelpHead[i].gameObject.SetActive(true);
						HelpHead[i].spriteName = "GameSet_Head" + myMyFriends.PlayerHead;
						HelpName[i].text = myMyFriends.PlayerName;
					}
				}
			}
			if(FCount >= 3)
			{
				GetHelpSprite.spriteName = "LevelLock_14";
				CanUnLockLevel = true;
			}
			else
			{
				GetHelpSprite.spriteName = "LevelLock_11";
				CanUnLockLevel = false;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Escape or Home acts like the exit button, but only while that button accepts clicks.
		if(Input.GetKeyDown(KeyCode.Escape)||Input.GetKeyDown(KeyCode.Home))
		{
			if(CTools.GetCanOnClick(Button_Exit))
			{
				ExitOnClick(null);
			}
		}
	}
	
	private void ExitOnClick(GameObject button)
	{
		isClose = 1;
		Close(null);
	}
	
	public void ExitNow()
	{
		isClose = 2;
		Destroy(gameObject);
		GlobalGameDate.GameMode = 0;
		GlobalGameDate.GameMatch = 0;
		GameObject gameReady = gameGui.UI_GameReady();
		GameReadyControler gameR = gameReady.GetComponent<GameReadyControler>();
		gameR.mapControler = MapControler;
		gameR.ControlerObj = null;
		gameR.gameRun = null;
		GameReadyControler.FromGameRun = 0;
		CTools.SetButtonCanOnClick(MapControler.gameObject,false);
	}
	
	private void GetStarsOnClick(GameObject button)
	{
		// Disabling the collider blocks this popup while the dialog is shown; the dialog receives
		// this object as ControlerObj, and the callbacks below turn the collider back on.
		CTools.SetBoxCollider(gameObject,false);
		
		GameObject goldGame = gameGui.CreateGUIPrefab(48);
		GameGetFriendHelpControler getFriendHelp = goldGame.GetComponent<GameGetFriendHelpControler>();
		getFriendHelp.TypeId = 2;
		getFriendHelp.ControlerObj = gameObject;
	}
	
	private void GetHelpOnClick(GameObject button)
	{
		if(CanUnLockLevel)
		{
			isClose = 2;
			Close(null);
		}
		else
		{
			CTools.SetBoxCollider(gameObject,false);
			
			GameObject goldGame = gameGui.CreateGUIPrefab(46);
			GameGetFriendHelpControler getFriendHelp = goldGame.GetComponent<GameGetFriendHelpControler>();
			getFriendHelp.TypeId = 1;
			getFriendHelp.ControlerObj = gameObject;
		}
	}
	
	/// <summary>
	/// Also called directly with an empty code after a crystal purchase, closing with isClose 2 so
	/// the level unlocks.
	/// </summary>
	private void MiPayOK(string paycode)
	{
		Debug.Log("payCode4 解锁区域成功");
		isClose = 2;
		Close(null);
		CTools.SetBoxCollider(gameObject,true);
	}
	
	private void MiPayFail(string paycode)
	{
		CTools.SetBoxCollider(gameObject,true);
	}
	
	private void UI_SureDialog_ResultOK()
	{
		CTools.SetBoxCollider(gameObject,true);
	}
	
	private void UI_SureDialog_ResultCancel()
	{
		CTools.SetBoxCollider(gameObject,true);
	}
	
	private void OpenNowOnClick(GameObject button)
	{
		if(MiPayControler.PaySDKType_Free)
		{
			gameGui.UI_SureBuy(gameObject,28,"亲！此版本为免费体验版，暂不支持充值哦！",100,"UI_SureDialog_ResultOK","UI_SureDialog_ResultCancel");
			return;
		}
		
		// With 55 crystals the balance drops to 15, the spend is logged, the level unlocks and the
		// new balance is saved.
		if(GlobalGameDate.Game_Crystal >= 40)
		{
			GlobalGameDate.Game_Crystal -= 40;
			GameTalkingData.getInstance().OnEvent("UseGolds","GoldsNum",40,"GoldsType","解锁区域");
			MiPayOK(string.Empty);
			GlobalGameDate.SaveGold();
		}
		else
		{
			// If the not-enough-gold dialog is not shown, the popup closes as a plain exit.
			bool isOpen = gameGui.ShowGameGoldNotEnough(gameObject);
			if(!isOpen)
			{
				isClose = 1;
				Close(null);
			}
		}
	}
	
	public void StartAnimOver(GameObject AnimCobj)
	{
		
	}
	
	public void Close(GameObject AnimCobj)
	{
		// The coroutine runs only to its first yield here, so the map updates below still run
		// before destruction at the end of the frame.
		StartCoroutine("CloseGameObject");
		if(MapControler != null)
		{
			MapControler.InitSize();
			if(isClose == 2)
			{
				LockLevelControler.ShowButton.SetIsLock(false);
				LockLevelControler.ShowButton.setPressState();
				GlobalGameDate.ClearLevelLockFriendId();
			}
		}
	}
	
	private IEnumerator CloseGameObject(){
		//等待一帧
		yield return new WaitForEndOfFrame();
		Destroy(gameObject);
	}
}
