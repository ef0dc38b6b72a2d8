/*
 * Shows a level-milestone reward for entry TypeId of three parallel tables: GetRewardLevel gives
 * the level, Num the amount and GoodId the good. Pressing Get grants the reward only when TypeId
 * equals GlobalGameDate.GameGetLevelReward and GameLevel equals that milestone. A grant increments
 * GameGetLevelReward, saves, and moves the panel on to preview the next milestone before it closes
 * after three seconds. Closing destroys the panel at frame end and, when CobjControler is set,
 * opens the win screen with the run controller taken from CobjControler.
 */
using UnityEngine;
using System.Collections;

public class GameRewardControler : MonoBehaviour {
	
	public UIEventListener Button_Exit;
	public UIEventListener Button_Get;
	
	public UILabel DaysTitle;
	public UISprite GoodIcon;
	public UILabel GoodDes;
	public UILabel GoodNum;
	
	public UISprite  ButtonBg1;
	public UISprite  ButtonBg2;
	
	[HideInInspector]public GameObject CobjControler;	
	
	private Animator anim;	
	
	/// <summary>
	/// Milestone levels in ascending order; index i pairs with Num[i] and GoodId[i], so all three
	/// arrays keep the same length of 13.
	/// </summary>
	public static int [] GetRewardLevel=new int [] {1,3,6,9,12,18,24,31,39,48,59,70,81};	
	
	private int [] Num={ 500,2000,12,17,5000,25,8000,38,12000,55,16000,78,30000 };
	/// <summary>
	/// In GetRewardOK, id 14 adds to Game_Gold and id 13 to Game_Crystal; for example index 1 gives
	/// 2000 of good 14.
	/// </summary>
	private int [] GoodId={ 14,14,13,13,14,13,14,13,14,13,14,13,14 };
	public int TypeId;	
	private GameGUIControler gameGui;	
	
	void Start () {
		
		Button_Exit.onClick = new UIEventListener.VoidDelegate (Shop_Exit);
		Button_Get.onClick = new UIEventListener.VoidDelegate (Shop_Get);
		gameGui = GameObject.Find ("GameGUI").GetComponent<GameGUIControler> ();
		anim = GetComponent<Animator> ();	
		InitStart();
	}
	public void InitStart(){
	  CanClose=false;
		
		gameGui = GameObject.Find ("GameGUI").GetComponent<GameGUIControler> ();
		if(gameGui!=null)
		  {	gameGui.gameMusicContronler.PlayEffectSound(53);}
		// Exit stays hidden until a reward has been granted.
		Button_Exit.gameObject.SetActive(false);	
			
      ButtonBg1.spriteName="CommonButton2";	
      ButtonBg2.spriteName="GameReward11";	
		
		// Example: TypeId 2 shows level 6.
		DaysTitle.text="这是完成第"+ GetRewardLevel[TypeId] +"关奖励请您收下哦！";
		ResetReward(false);
	}
	
	/// <summary>
	/// Set after a grant so that the next Get press closes the panel instead of granting again.
	/// </summary>
	private bool CanClose;
	
	public void Close (GameObject Cobj)
	{
		// Destroy waits for the end of the frame, so the win screen is still set up from this
		// object below.
		StartCoroutine (CloseGameObject ());
		if (CobjControler != null) {
			GameRunControler gameRun = CobjControler.GetComponent<GameRunControler> ();
			
			GameObject Go = gameGui.ShowGameWin ();
			GameWinControler win = Go.GetComponent<GameWinControler> ();
			win.gameRun = gameRun;		
			win.GameWin_Start.gameObject.SetActive(true);
			gameRun.SetWinStars (win);
		}
	}
	
	IEnumerator CloseGameObject ()
	{
		yield return new WaitForEndOfFrame();
		Destroy(this.gameObject);
	}		
	
	private void Shop_Exit (GameObject button)
	{
    Close (null);
   }
	
	private void Shop_Get (GameObject button)
	{
		// Blocks repeat claims: this entry must be the next unclaimed one and the player must be
		// on exactly that level.
		if (TypeId == GlobalGameDate.GameGetLevelReward && GlobalGameDate.GameLevel == GetRewardLevel [TypeId]) {
			GetRewardOK();
			CanClose=true;			
		}
		else if(CanClose)
		{
			CanClose=false;
			Close (null);
		}
	}
	
	private void ResetReward (bool isok)
	{
		// Example: TypeId 3 shows 17 of good 13.
		int Gid = GoodId [TypeId];
		int GiftNum = Num [TypeId];
	    GoodIcon.spriteName = GameReadyControler.CurGoodsSpriteName [Gid];
		GoodDes.text=GiftNum+GameReadyControler.CurGoodsShowName [Gid];
	    GoodNum.text="+"+GiftNum;
		if (isok) {
	      DaysTitle.text="继续加油完成第"+ GetRewardLevel [TypeId] +"关将获得以下奖励哦！";
	      // After a grant the panel previews the next milestone, then closes itself three seconds
	      // later.
	      StartCoroutine (delayClosePanel ());
		}
	}
	
	public IEnumerator delayClosePanel ()
	{
		yield return new WaitForSeconds (3);
	    Shop_Exit(null);
	}	
	
	private void GetRewardOK ()
	{
		int Gid = GoodId [TypeId];
		int GiftNum = Num [TypeId];
		// Id ranges map to stores: below 6 GameGood, 6 to 9 GameMoneyGood, 10 to 12
		// GameEnergyGood, 13 crystals, 14 silver; GoodId holds only 13 and 14.
		if (Gid < 6) {
			GlobalGameDate.GameGood [Gid] += GiftNum; 
		} else if (Gid < 10) {
			GlobalGameDate.GameMoneyGood [Gid - 6] += GiftNum;		    
		} else if (Gid < 13) {
			GlobalGameDate.GameEnergyGood [Gid - 10] += GiftNum;
		} else if (Gid == 13) {
			GlobalGameDate.Game_Crystal += GiftNum;
			GlobalGameDate.Count_Gold += GiftNum;
			// Analytics fire only while crystals are at most 1000 or silver at most 250000 times
			// (BuyGoldTimes + 1).
			if (GlobalGameDate.Game_Crystal <= 1000 * (GlobalGameDate.BuyGoldTimes + 1) || GlobalGameDate.Game_Gold <= 250000 * (GlobalGameDate.BuyGoldTimes + 1))
                GameTalkingData.getInstance().OnReward(GiftNum, "新手奖励");
		} else if (Gid == 14) {
			GlobalGameDate.Game_Gold += GiftNum;
			GlobalGameDate.Count_Silver += GiftNum;
			if (GlobalGameDate.Game_Crystal <= 1000 * (GlobalGameDate.BuyGoldTimes + 1) || GlobalGameDate.Game_Gold <= 250000 * (GlobalGameDate.BuyGoldTimes + 1))
                GameTalkingData.getInstance().OnEvent("GetSilver", "SilverNum", GiftNum, "SilverType", "新手奖励");
		}
		// Advancing the counter makes this milestone fail the check in Shop_Get from now on, and
		// the saves persist it with the new balance.
		GlobalGameDate.GameGetLevelReward++;
		GlobalGameDate.SaveGold ();
		GlobalGameDate.SaveGoods ();
      Button_Exit.gameObject.SetActive(true);	
      ButtonBg1.spriteName="GameReward10";	
      ButtonBg2.spriteName="GameReward16";	
        gameGui.gameMusicContronler.PlayEffectSound(41);
		// After the last milestone there is nothing to preview, so the panel closes right away.
		if (TypeId < GetRewardLevel.Length - 1) {
			TypeId++;			
			ResetReward (true);
		} else {
			ButtonBg2.spriteName="GameReward12";
			Shop_Exit(null);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
	    // The back or menu key closes the panel only while the Exit button accepts clicks.
	    if (Input.GetKeyDown (KeyCode.Escape) || Input.GetKeyDown (KeyCode.Menu)) {
			if(CTools.GetCanOnClick(Button_Exit)){
		        Shop_Exit (null);
			}
		}

	}
	
}
