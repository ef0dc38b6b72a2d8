/*
 * Runs the shop screen, which has four tabs (gold, silver, energy, gift) numbered by view IDs 0 to
 * 3. Start wires the button handlers and calls Init. Init takes the starting tab from the static
 * CurShowViewID, empties the static item lists and calls SetViewID. SetViewID restyles the tab
 * buttons, shows the matching content panel and builds that tab's rows from the parallel price
 * tables. Gift buttons start a payment through gameGui.MiPay with MiPayOK and MiPayFail as named
 * callbacks, and MiPayOK_Result applies the reward to GlobalGameDate and saves it. Escape, Menu or
 * the exit button return to the screen recorded in gameGui.PreGUIID.
 */
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;


public class GameGoldSliverShopControler : MonoBehaviour {
	/// <summary>
	/// View IDs are also indexes into ChangeButton, ChangeButtonBg, ChangeButtonWord and
	/// ContextView, and they are the value given to the Animator "State" parameter.
	/// </summary>
	public const int ViewID_Gold = 0;
	public const int ViewID_Sliver = 1;
	public const int ViewID_Energy = 2;
	public const int ViewID_Gift = 3;
	public UIEventListener ExitButton;
	public UIEventListener[] ChangeButton;
	public UIEventListener[] EnergyUseButton;
	public UIEventListener[] GiftButton;
	public UISprite[] ChangeButtonBg;
	public UISprite[] ChangeButtonWord;
	public GameObject[] ContextView;
	/// <summary>
	/// Template rows: entries 0, 1 and 2 are the first row of the gold, silver and energy lists.
	/// Further rows are cloned from them under the same parent.
	/// </summary>
	public GameGlodSliverShopItem[] ScrollViewItems;
	public UILabel[] EnergyNum;
    public UIAnimationButton[] EnergyBg1;
	public NumberUISprite[] GiftPrice;
	public UILabel[] GiftPricePre;
	public NumberUISprite MonthCardGold;
	public UISprite[] MonthCardGoodsIcon;
	public NumberUISprite MonthCardGoodsNum;

	public static int GiftBuyTypeID = 0;
	public static int MonthCardTypeID = 0;
	private int CurViewID;
	private GameGUIControler gameGui;
	private Animator anim; 

	/// <summary>
	/// These lists are static, so they outlive one shop instance. Init clears them on every open so
	/// the rows are rebuilt for the new instance. Within one instance, a non-empty list stops a tab
	/// from being built twice.
	/// </summary>
	private static List<GameGlodSliverShopItem> GoldItems = new List<GameGlodSliverShopItem> ();
	private static List<GameGlodSliverShopItem> SliverItems = new List<GameGlodSliverShopItem> ();
	private static List<GameGlodSliverShopItem> EnergyItems = new List<GameGlodSliverShopItem> ();

	/// <summary>
	/// Set before the shop opens. Init reads it once as the first tab to show.
	/// </summary>
	public static int CurShowViewID = 0;
	private static int FromView = -1;
	/// <summary>
	/// The first ChangeButton.Length entries are the unselected tab labels and the rest are the
	/// selected ones. With four buttons, tab i uses entry i normally and entry 4 + i when selected.
	/// </summary>
	private static string[] ChangeButtonWordName={"sc-7a","sc-8a","sc-9a","sc-43a","sc-4a","sc-5a","sc-6a","sc-42a"};

    //钻石商店商品数量
    private static int[] GoldView_Num = { 120, 160, 200, 300, 600 };
    //钻石商店第一次送
    private static int[] GoldView_AddNum1 = {120, 160, 200, 300, 600 };
    //钻石商店不是第一次送
    public static int[] GoldView_AddNum2 ={0, 10, 20, 40, 100 };
    //钻石商店要的钱
    private static int[] GoldView_Price ={ 6, 8, 10, 15, 30 };
    //钻石商店图标名字
    private static string[] GoldView_Icon = { "sc-22a", "sc-23a", "sc-24a", "sc-25a", "sc-26a" };
    //银币商店商品数量
    private static int[] SliverView_Num = { 5000, 25000, 55000, 120000, 240000 };
    //银币商店送的数量
    private static int[] SliverView_AddNum = { 0, 2500, 11000, 36000, 120000};
    //银币商店要的钻石
    private static int[] SliverView_Price = { 20, 100, 220, 480, 960};
    //银币商店图标名字
    private static string[] SliverView_Icon = { "sc-27a", "sc-28a", "sc-29a", "sc-30a", "sc-31a" };
    //体力商店的数量
	private static int[] EnergyView_Num={10,5,10,1,5};
    //体力商店赠送的数量
    private static int[] EnergyView_AddNum = { 0, 1, 1, 2, 2 };
    //体力商店要的钱
	private static int[] EnergyView_Price={10,20,33,30,100};
    //体力商店图标
	private static string[] EnergyView_Icon={"GameEnergy_bg4","GameShop_Buy1","GameShop_Buy1","GameShop_Buy2","GameShop_Buy2"};
    //限时礼包商店要的钱
	private static int[] GiftView_Price={10,20,8,30};
	private static int[] GiftView_PricePre={10,20,8,30};
	public static int[] GiftView_Price1={8,30,15,20};
    //限时礼包商店填写的要的钱
	public static int[] GiftView_PricePre1={8,30,15,20};
    //限时礼包商店免费送的商品
	public static int[,] GiftView_Goods={{0,0},{0,0},{13,12},{10,5},{13,50},{11,2},{13,16},{11,4}};

	void Start () {
        
		 // The GUI controller is looked up by the object name "GameGUI". Init and every handler
		 // use it, so that object must exist when the shop starts.
		 gameGui = GameObject.Find ("GameGUI").GetComponent<GameGUIControler> ();
		 anim = GetComponent<Animator>();
		ExitButton.onClick = ExitOnClick;
		for (int i=0; i<ChangeButton.Length; i++) {
			ChangeButton [i].onClick = ViewChangeOnClick;
		}
		for (int i=0; i<EnergyUseButton.Length; i++) {
			EnergyUseButton [i].onClick = EnergyUseOnClick;
		}
		for (int i=0; i<GiftButton.Length; i++) {
			GiftButton [i].onClick = GiftOnClick;
		}
        
		Init ();
	}

	private void Init(){
        // FromView is only updated for these four previous screens. Any other PreGUIID leaves the
        // value from an earlier open.
        switch (gameGui.PreGUIID)
        {
            case GameGUIControler.GUIID_GameMap: FromView = gameGui.PreGUIID; break;
            case GameGUIControler.GUIID_GameReady: FromView = gameGui.PreGUIID; break;
            case GameGUIControler.GUIID_GameMainMeun: FromView = gameGui.PreGUIID; break;
            case GameGUIControler.GUIID_GameFlashRank: FromView = gameGui.PreGUIID; break;
        }
		gameGui.gameMusicContronler.PlayEffectSound(GameMusicControler.ID_Sound_Play_Shopping);
		CurViewID=CurShowViewID;

		GoldItems.Clear ();
		SliverItems.Clear ();
		EnergyItems.Clear ();
		switch (CurViewID) {
		case ViewID_Gold:
			break;
		case ViewID_Sliver:
			break;
		case ViewID_Energy:
			break;
		}

        //打开界面默认的页面,有增加页面的话必须要在这里增加
		anim.SetInteger ("State", CurViewID);
		SetViewID (CurViewID);
	}
	//设置头部切换按钮的显示
	public void SetViewButtonState(int ViewID){
		// Example with four buttons: ViewID 2 gives button 2 the larger 178x76 "sc-2a" background
		// and label entry 6. Buttons 0, 1 and 3 get the 164x70 "sc-3a" background with labels 0, 1
		// and 3.
		for(int i=0;i<ChangeButton.Length;i++){
			if(ViewID==i){
				ChangeButtonBg[i].spriteName="sc-2a";
				ChangeButtonBg[i].width=178;
				ChangeButtonBg[i].height=76;
				ChangeButtonWord[i].spriteName=ChangeButtonWordName[ChangeButton.Length+i];
			}else{
				ChangeButtonBg[i].spriteName="sc-3a";
				ChangeButtonBg[i].width=164;
				ChangeButtonBg[i].height=70;
				ChangeButtonWord[i].spriteName=ChangeButtonWordName[i];
			}
		}
	}
	//刷新体力道具商店界面的显示
	public void EnergyViewRefrash(){
        // Each slot shows its GameEnergyGood count. A stocked slot takes press state 0 when energy
        // is at or below its limit (39, 35 or 20 for slots 0, 1, 2) and state 1 otherwise; a slot
        // of 3 or more has no limit and gets state 1 when stocked. State 2 is used when the stock
        // is zero or less. Example: at energy 30, stocked slot 1 gets state 0 and stocked slot 2
        // gets state 1.
        for (int i = 0; i < EnergyNum.Length; i++)
        {
            EnergyNum[i].text = "x" + GlobalGameDate.GameEnergyGood[i].ToString();
            if ((int)GlobalGameDate.GameEnergyGood[i] > 0)
            {
                if (i == 0 && (int)GlobalGameDate.GameEnergy <= 39)
                {
                    EnergyBg1[i].setPressArrayState(EnergyBg1[i].anim_pressArray[0]);
                }
                else if (i == 1 && (int)GlobalGameDate.GameEnergy <= 35)
                {
                    EnergyBg1[i].setPressArrayState(EnergyBg1[i].anim_pressArray[0]);
                }
                else if (i == 2 && (int)GlobalGameDate.GameEnergy <= 20)
                {
                    EnergyBg1[i].setPressArrayState(EnergyBg1[i].anim_pressArray[0]);
                }
                else
                {
                    EnergyBg1[i].setPressArrayState(EnergyBg1[i].anim_pressArray[1]);
                }
            }
            else
            {
                EnergyBg1[i].setPressArrayState(EnergyBg1[i].anim_pressArray[2]);
            }
        }
	}

	/// <summary>
	/// CurViewID is stored first so that ViewChangeOnClick can ignore a click on the tab already
	/// shown. Only the energy tab refreshes its counts on every switch, because the gold, silver
	/// and energy lists are built once per open.
	/// </summary>
	public void SetViewID(int ViewID){
		CurViewID=ViewID;
		SetViewButtonState (ViewID);
		SetContextView (ViewID);
		switch (ViewID) {
		case ViewID_Gold:
			InitGoldView ();
			break;
		case ViewID_Sliver:
			InitSliverView ();
			break;
		case ViewID_Energy:
			InitEnergyView ();
			EnergyViewRefrash ();
			break;
		case ViewID_Gift:
			InitGiftView ();
			break;
		}
	}

	private void SetContextView(int ViewID){
		for (int i=0; i<ContextView.Length; i++) {
			if (ViewID == i) {
				ContextView [i].SetActive (true);
			}else {
				ContextView [i].SetActive (false);
			}
		}
	}

	private void InitGoldView(){
		// Rows are placed by hand at multiples of the grid's itemSize below the template, so the
		// template's parent must carry a UIBetterGrid.
		float ItemSize=ScrollViewItems [0].transform.parent.GetComponent<UIBetterGrid> ().itemSize;
		if (GoldItems.Count == 0) {
			int tInt = 0;
			for (int i=0; i<GoldView_Num.Length; i++) {
				// When PaySDKType is 4 the price-8 row is skipped. Here i still indexes the
				// tables, while tInt counts the rows actually placed. Example: with row 1 skipped,
				// row 2 goes to position 1 at y = -ItemSize and is still initialised with index 2.
				if ((GoldView_Price [i] == 8) && (MiPayControler.PaySDKType == 4)) {
					continue;
				};
				GameGlodSliverShopItem temp =null;
				// The first placed row reuses the template itself. Later rows are clones parented
				// next to it, with their scale reset to one.
				if (tInt == 0) {
					temp=ScrollViewItems [0];
				} else {
					GameObject tempItem = (GameObject)GameObject.Instantiate (ScrollViewItems [0].gameObject);
					tempItem.transform.parent = ScrollViewItems [0].transform.parent;
					tempItem.transform.localScale=Vector3.one;
					temp=tempItem.GetComponent<GameGlodSliverShopItem>();
				}
				int Addnum=0;
				// A zero flag in GameFristBuyGolds for this row picks the first-purchase bonus;
				// otherwise the smaller repeat bonus is used. Example: row 1 offers 160 for price
				// 8, with a bonus of 160 the first time and 10 after.
				if((int)GlobalGameDate.GameFristBuyGolds[i]==0){
					Addnum=GoldView_AddNum1[i];
				}else{
					Addnum=GoldView_AddNum2[i];
				}

                temp.Init(i, GoldView_Icon[i], GoldView_Num[i], Addnum, GoldView_Price[i], this);
				temp.transform.localPosition = new Vector3 (0, -ItemSize*tInt, 0);
				GoldItems.Add (temp);
				tInt++;
			}

			// When every row was skipped, the grid is disabled and the template hidden so that no
			// empty row shows.
			if (tInt == 0) {
				ScrollViewItems [0].transform.parent.GetComponent<UIBetterGrid> ().enabled = false;
				ScrollViewItems [0].transform.localPosition = new Vector3 (0, -ItemSize * tInt, 0);
				ScrollViewItems [0].gameObject.SetActive (false);
			}
		}
	}
	private void InitSliverView(){
		 float ItemSize=ScrollViewItems [1].transform.parent.GetComponent<UIBetterGrid> ().itemSize;
		if (SliverItems.Count == 0) {
			// The silver list skips no rows, so i serves both as the table index and as the
			// position. The energy list below works the same way.
			for (int i=0; i<SliverView_Num.Length; i++) {
				GameGlodSliverShopItem temp =null;
				if (i == 0) {
					temp=ScrollViewItems [1];
				} else {
					GameObject tempItem = (GameObject)GameObject.Instantiate (ScrollViewItems [1].gameObject);
					tempItem.transform.parent = ScrollViewItems [1].transform.parent;
					tempItem.transform.localScale=Vector3.one;
					temp=tempItem.GetComponent<GameGlodSliverShopItem>();
				}
				temp.Init (i, SliverView_Icon [i], SliverView_Num [i],SliverView_AddNum[i],  SliverView_Price[i],this);
				temp.transform.localPosition = new Vector3 (0, -ItemSize*i, 0);
				SliverItems.Add (temp);
			}
		}
	}
	private void InitEnergyView(){
		float ItemSize=ScrollViewItems [2].transform.parent.GetComponent<UIBetterGrid> ().itemSize;
		if (EnergyItems.Count == 0) {
			for (int i=0; i<EnergyView_Num.Length; i++) {
				GameGlodSliverShopItem temp =null;
				if (i == 0) {
					temp=ScrollViewItems [2];
				} else {
					GameObject tempItem = (GameObject)GameObject.Instantiate (ScrollViewItems [2].gameObject);
					tempItem.transform.parent = ScrollViewItems [2].transform.parent;
					tempItem.transform.localScale=Vector3.one;
					temp=tempItem.GetComponent<GameGlodSliverShopItem>();
				}
                temp.Init(i, EnergyView_Icon[i], EnergyView_Num[i], EnergyView_AddNum[i], EnergyView_Price[i], this);
				temp.transform.localPosition = new Vector3 (0, -ItemSize*i, 0);
				EnergyItems.Add (temp);
			}
		}
	}
	private void InitGiftView(){
		// Clears the price sprites and labels for the first GiftView_Price.Length (four) gifts, so
		// GiftPrice and GiftPricePre need at least four entries.
		for (int i=0; i<GiftView_Price.Length; i++) {
			GiftPrice[i].gameObject.SetActive (false);
			GiftPricePre [i].text = string.Empty;
		}
		GiftButton [4].gameObject.SetActive (false);
		// tInt counts the buttons shown so far. Each shown button is placed 250 units below the
		// previous one, so hidden buttons leave no gap. Example: with the first gift bought and no
		// month card, button 1 sits at y 0, button 2 at -250 and button 3 at -500.
		int tInt = 0;
        if ((bool)GlobalGameDate.BuyFirstGift)
        {
            GiftButton[0].gameObject.SetActive(false);
        }
        else
        {
            GiftButton[0].gameObject.SetActive(true);
            GiftButton[0].transform.localPosition = new Vector3(0, -250 * tInt, 0);
            tInt++;
        }
		GiftButton [1].gameObject.SetActive (true);
		GiftButton [1].transform.localPosition = new Vector3 (0,-250*tInt, 0);
		tInt++;
		// Buttons 2 and 3 are shown only while GameMonthCardID is neither 1 nor 2, which are the
		// two values MiPayOK_Result sets for the month-card purchases.
		if (((int)GlobalGameDate.GameMonthCardID != 1) && ((int)GlobalGameDate.GameMonthCardID != 2)) {
			GiftButton [2].gameObject.SetActive (true);
			GiftButton [2].transform.localPosition = new Vector3 (0,-250*tInt, 0);
			tInt++;
		} else {
			GiftButton [2].gameObject.SetActive (false);
		}
		if (((int)GlobalGameDate.GameMonthCardID != 1) && ((int)GlobalGameDate.GameMonthCardID != 2)) {
			GiftButton [3].gameObject.SetActive (true);
			GiftButton [3].transform.localPosition = new Vector3 (0,-250*tInt, 0);
			tInt++;
		} else {
			GiftButton [3].gameObject.SetActive (false);
		}
	}
	
	private void ExitOnClick(GameObject button){
		// Returns to the screen that opened the shop; any PreGUIID not listed goes to the main
		// menu. Update calls this with null, so it must not use button.
		switch (gameGui.PreGUIID) {
            case GameGUIControler.GUIID_GameMainMeun: gameGui.ShowGameMainMeun(); break;
            case GameGUIControler.GUIID_GameFlashRank: GameFlashRankControler.ShowTimeMax = 0.5f; gameGui.ShowGameFlashRank(GameFlashRankControler.CurSelectView); break;
            case GameGUIControler.GUIID_GameMap: gameGui.ShowGameMap(true, true); break;
            case 122: gameGui.ShowGamePets(); break;
            case GameGUIControler.GUIID_GameReady: gameGui.UI_GameReady(); break;
            default: gameGui.ShowGameMainMeun(); break;
		}
	}
	/// <summary>
	/// Picks the first of GameGiftsOpen entries 4 to 7 that equals 2, which gives MonthCardTypeID 0
	/// to 3. When none equals 2, the previous value stays.
	/// </summary>
	public static void SetMonthCardID(){
		if ((int)GlobalGameDate.GameGiftsOpen [4] == 2) {
			MonthCardTypeID = 0;
		}else if ((int)GlobalGameDate.GameGiftsOpen [5] == 2) {
			MonthCardTypeID = 1;
		}else if ((int)GlobalGameDate.GameGiftsOpen [6] == 2) {
			MonthCardTypeID = 2;
		}else if ((int)GlobalGameDate.GameGiftsOpen [7] == 2) {
			MonthCardTypeID = 3;
		} 
	}

    /// <summary>
    /// Both dialog callbacks are named as strings in the UI_SureBuy calls below, so their names
    /// must match those strings. Both outcomes only re-enable this object's collider and buttons.
    /// </summary>
    private void UI_SureDialog_ResultOK()
    {
        CTools.SetBoxCollider(gameObject, true);
        CTools.SetButtonCanOnClick(gameObject, true);
    }
    private void UI_SureDialog_ResultCancel()
    {
        CTools.SetBoxCollider(gameObject, true);
        CTools.SetButtonCanOnClick(gameObject, true);
    }

    /// <summary>
    /// Named as the success callback of the payment started in GiftOnClick. The reward is applied
    /// first, and then the collider disabled before payment is restored. Codes that change the gift
    /// tab are re-rendered through SetViewID, so a bought first gift or month card drops out of the
    /// list.
    /// </summary>
    private void MiPayOK(string paycode)
    {
        MiPayOK_Result(paycode);
        CTools.SetBoxCollider(gameObject, true);
        switch (paycode)
        {
            case "BP00000018":
            case "BP00000020":
            case "BP00000021": SetViewID(GameGoldSliverShopControler.ViewID_Gift); break;
            case "BP00000019": break;
        }
    }

    /// <summary>
    /// Public and static, so the reward can be granted without a shop instance. Each branch reads
    /// the obscured value as int, adds the reward, wraps it back, bumps the matching Count_ total
    /// and saves both stores. "BP00000026" and "BP00000027" grant the same as "BP00000018" and
    /// "BP00000019". An unknown code changes nothing.
    /// </summary>
    public static void MiPayOK_Result(string paycode)
    {
        switch (paycode)
        {
            case "BP00000018":
            case "BP00000026":
                {
                    Debug.Log(paycode + " 首充礼包成功");
                    GlobalGameDate.Game_Crystal = (ObscuredInt)((int)GlobalGameDate.Game_Crystal + 800);
                    GlobalGameDate.Count_Gold += 800;
                    GlobalGameDate.BuyGoldGift++;
                    GlobalGameDate.BuyFirstGift = true;
                    GlobalGameDate.SaveGoods();
                    GlobalGameDate.SaveGold();
                }
                break;
            case "BP00000019":
            case "BP00000027":
                {
                    Debug.Log(paycode + " 财富礼包成功");
                    GlobalGameDate.Game_Crystal = (ObscuredInt)((int)GlobalGameDate.Game_Crystal + 400);
                    GlobalGameDate.Count_Gold += 400;
                    GlobalGameDate.Game_Gold = (ObscuredInt)((int)GlobalGameDate.Game_Gold + 100000);
                    GlobalGameDate.Count_Silver += 100000;
                    GlobalGameDate.SaveGoods();
                    GlobalGameDate.SaveGold();
                }
                break;
            case "BP00000020":
                {
                    Debug.Log(paycode + " 畅玩基金礼包成功");
                    // A month card sets GameMonthCardID and GameMonthCardToday and adds 31 to the
                    // days already left, so buying again adds to the remaining days instead of
                    // resetting them.
                    GlobalGameDate.GameMonthCardID = 1;
                    GlobalGameDate.GameMonthCardToday = 1;
                    GlobalGameDate.GameMonthCardDays = (ObscuredInt)((int)GlobalGameDate.GameMonthCardDays + 31);
                    GlobalGameDate.Game_Crystal = (ObscuredInt)((int)GlobalGameDate.Game_Crystal + 50);
                    GlobalGameDate.Count_Gold += 50;
                    GlobalGameDate.SaveGold();
                    GlobalGameDate.SaveGoods();
                }
                break;
            case "BP00000021":
                {
                    Debug.Log(paycode + " 环球尊享基金礼包成功");
                    GlobalGameDate.GameMonthCardID = 2;
                    GlobalGameDate.GameMonthCardToday = 1;
                    GlobalGameDate.GameMonthCardDays = (ObscuredInt)((int)GlobalGameDate.GameMonthCardDays + 31);
                    GlobalGameDate.Game_Crystal = (ObscuredInt)((int)GlobalGameDate.Game_Crystal + 200);
                    GlobalGameDate.Count_Gold += 200;
                    GlobalGameDate.SaveGold();
                    GlobalGameDate.SaveGoods();
                }
                break;
        }
    }

    /// <summary>
    /// Only restores the collider that was disabled before payment; nothing is granted.
    /// </summary>
    private void MiPayFail(string paycode)
    {
        CTools.SetBoxCollider(gameObject, true);
        Debug.Log("payCode 失败:" + paycode);
    }

    private void GiftOnClick(GameObject button)
    {
        // In the free build, every gift click only shows a notice dialog and no payment starts.
        if (MiPayControler.PaySDKType_Free)
        {
            gameGui.UI_SureBuy(gameObject, 28, "亲！此版本为免费体验版，暂不支持充值哦！", 100, "UI_SureDialog_ResultOK", "UI_SureDialog_ResultCancel");
            return;
        }
        // Gift buttons are matched by GameObject name. Each paid branch disables this object's
        // collider until MiPayOK or MiPayFail runs. It passes the code, the price and name from
        // MiPayControler's tables, and the crystal amount that code grants, as text.
        switch (button.name)
        {
            case "Gift1":
                {
                    CTools.SetBoxCollider(gameObject, false);
                    gameGui.MiPay.MiPay(new string[] { "BP00000018", MiPayControler.payPrece[MiPayControler.payIndex_Gold].ToString(), MiPayControler.payName[MiPayControler.payIndex_Gold], "800" }, gameObject, "MiPayOK", "MiPayFail");
                    break;
                }
            case "Gift2":
                {
                    CTools.SetBoxCollider(gameObject, false);
                    gameGui.MiPay.MiPay(new string[] { "BP00000019", MiPayControler.payPrece[MiPayControler.payIndex_Gift1].ToString(), MiPayControler.payName[MiPayControler.payIndex_Gift1], "400" }, gameObject, "MiPayOK", "MiPayFail");
                    break;
                }
            case "Gift3":
                {
                    CTools.SetBoxCollider(gameObject, false);
                    gameGui.MiPay.MiPay(new string[] { "BP00000020", MiPayControler.payPrece[MiPayControler.payIndex_Gift2].ToString(), MiPayControler.payName[MiPayControler.payIndex_Gift2], "50" }, gameObject, "MiPayOK", "MiPayFail");
                    break;
                }
            case "Gift4":
                {
                    CTools.SetBoxCollider(gameObject, false);
                    gameGui.MiPay.MiPay(new string[] { "BP00000021", MiPayControler.payPrece[MiPayControler.payIndex_Gift3].ToString(), MiPayControler.payName[MiPayControler.payIndex_Gift3], "200" }, gameObject, "MiPayOK", "MiPayFail");
                    break;
                }
            case "Gift5": break;
        }
    }

	/// <summary>
	/// Energy is capped at 40. A full bar only shows a dialog; otherwise one stocked item is spent
	/// and GameReadyControler.EnergyAddNum[Index] is added, clamped to 40. With no stock, nothing
	/// happens. Example: at energy 35, an item adding 10 leaves 40, not 45.
	/// </summary>
	private void EnergyUse(int Index){
        if ((int)GlobalGameDate.GameEnergy >= 40)
        {
            gameGui.UI_SureBuy(gameObject, 28, "精力已满，尽情玩耍吧！", 100, "UI_SureDialog_ResultOK", "UI_SureDialog_ResultCancel");
        }
		else if ((int)GlobalGameDate.GameEnergyGood [Index] > 0) {
			GlobalGameDate.GameEnergyGood [Index]--;
			GlobalGameDate.GameEnergy =(ObscuredInt) ((int)GlobalGameDate.GameEnergy + GameReadyControler.EnergyAddNum [Index]);
			if ((int)GlobalGameDate.GameEnergy >= 40) {
				GlobalGameDate.GameEnergy =(ObscuredInt) 40;
			}
			GlobalGameDate.SaveGold ();
			GlobalGameDate.SaveGoods ();
			EnergyViewRefrash ();
		}
	}

	/// <summary>
	/// Buy1 to Buy3 map to energy items 0 to 2; other names are ignored.
	/// </summary>
	private void EnergyUseOnClick(GameObject button){
		switch (button.name) {
		case "Buy1":EnergyUse (0);break;
		case "Buy2":EnergyUse (1);break;
		case "Buy3":EnergyUse (2);break;
		}
	}

	//切换界面的切换按钮的点击逻辑
	private void ViewChangeOnClick(GameObject button){
		// Clicking the tab already shown does nothing.
		switch (button.name) {
		case "Button1":if (CurViewID != ViewID_Gold) {
				SetViewID (ViewID_Gold);
			}	
			break;

		case "Button2":if (CurViewID != ViewID_Sliver) {
				SetViewID (ViewID_Sliver);
			}	
			break;

		case "Button3":if (CurViewID != ViewID_Energy) {
				SetViewID (ViewID_Energy);
			}	
			break;
		
		case "Button4":if (CurViewID != ViewID_Gift) {
				SetViewID (ViewID_Gift);
			}	
			break;
		}
	}

	// Update is called once per frame
	void Update () {
		// Escape or the Menu key acts as the exit button only while CTools reports ExitButton as
		// clickable.
		if(Input.GetKeyDown(KeyCode.Escape)||Input.GetKeyDown(KeyCode.Menu)){
			if(CTools.GetCanOnClick(ExitButton)){
				ExitOnClick (null);
			}
		}
	}
}
