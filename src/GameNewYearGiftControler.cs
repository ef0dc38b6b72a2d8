/*
 * Drives a two-set holiday gift panel: gift set 0 and gift set 1 each own three slots in the
 * static ActTypeID table, found at offset 3 * set + slot. The static InitActivity parses time
 * strings and comma/pipe reward lists into static tables, resets per-day progress in
 * GlobalGameDate, and saves. Static CheckActOver_* methods count progress during play, mark an
 * activity done and credit a claimable amount into GameActGetNum. The instance side (Start, Init,
 * RefrashItems, RefrashRedPoint) shows the selected slot from those tables and toggles the Go and
 * Get buttons. Get grants the reward, marks it claimed, saves and redraws.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class GameNewYearGiftControler : MonoBehaviour
{
    public const int ActLength = 2;                 // 有几个活动
    public const int ActOpenID_NewYears = 0;        // 活动开启标记 新年
    public const int ActOpenID_SpringFestival = 1; // 活动开启标记 春节

    public const int ActTypeID_SignIn = 0;          //活动类型 签到
    public const int ActTypeID_LevelOrFlash = 1;    //活动类型 闪电战或闯关                
    public const int ActTypeID_FirstRecharge = 2;   //活动类型 充值
    public const int ActTypeID_Flash = 3;           //活动类型 闪电战通关
    public const int ActTypeID_Lottery = 4;         //活动类型 抽奖券
    public const int ActTypeID_Pets5 = 5;           //活动类型 宠物5折
    public const int ActTypeID_Goods5 = 6;          //活动类型 道具5折
    public const int ActTypeID_Devil = 7;           //活动类型 小恶魔宠物


    /// <summary>
    /// Selects which gift set this panel shows, and so which three-slot block of ActTypeID it
    /// reads.
    /// </summary>
    public int GiftTypeID;      // 0=新年礼包，1=春节礼包

    public UIEventListener Button_Exit;
    public UIEventListener[] Button_Change;
    public UIEventListener Button_Go;       // 前往按钮
    public UIEventListener Button_Get;      // 领取按钮
    /// <summary>
    /// Tab label sprites: entries 0 to 4 are used for the selected tab and entries 5 to 9 for an
    /// unselected one, so at most five tabs are supported.
    /// </summary>
    private string[] ChangeWord = new string[] { "lbyd-9a", "lbyd-10a", "lbyd-11a", "lbyd-12a", "lbyd-17a", "lbyd-18a", "lbyd-19a", "lbyd-20a", "lbyd-21a", "lbyd-22a" };
    /// <summary>
    /// Indexed by goods type id, taken from GetGoodsType or GetGoodsType1, to pick the item icon.
    /// </summary>
    private string[] GoodsTypeName = new string[] { "tr-7a", "tr-5a", "tr-6a", "tr-10a", "tr-8a", "tr-9a", "tr-2a", "tr-1a", "lbyd-30a", "lbyd-32a", "lbyd-31a" }; // 获得的道具名
    /// <summary>
    /// Indexed by activity type id (0 to 7), so its order must follow the ActTypeID_ constants.
    /// </summary>
    public static string[] ShowContextWords = new string[] { "1.活动期间每次签到获得额外金币\n2.连续签到次数越多，可获得额外金币越多", "每天完成3次闯关或闪电战，可获得额外银币", "1.每天首次充值获得等值金币返还\n2.可与首充双倍奖励叠加", "每日完成1次闪电战，即可领取金币18", "每日完成3次闯关过关，即可领取3张抽奖券", "花费金币超过188，即可获得所有宠物价格5折效果\n持续到活动结束", "充值一次，即可获得所有道具价格5折效果\n持续到活动结束", "至少前四阶段每阶段完成过一次任务\n可立即领取获得A级宠物小恶魔" }; 
    /// <summary>
    /// Background sprite per activity type id, in the same order as the ActTypeID_ constants.
    /// </summary>
    private string[] GiftShowBg = new string[] { "lbyd-14a", "lbyd-15a", "lbyd-16a", "lbyd-25a", "lbyd-26a", "lbyd-27a", "lbyd-28a", "lbyd-29a" };  
    public UISprite[] ChangeButtonBg;
    public UISprite[] ChangeButtonWord;
    public GameObject[] RedPoint;
   
    public UISprite ShowBg;         //显示背景
    public UILabel Act_Context;     //活动内容
    public UISprite Act_ItemBg;     //道具图片
    public UILabel Act_ItemNum;     //道具数量
    public UILabel Act_Time;        //活动时间
    public UILabel ShowOpenData;
    public GameObject AnimGet;
   
    [HideInInspector]
    public GameObject CobjControler = null;
    public static bool[] isShowAct = new bool[GameNewYearGiftControler.ActLength];               //活动已经开启
    /// <summary>
    /// A value above zero gates the static CheckActOver_* counters for the matching set; at zero
    /// they return without counting.
    /// </summary>
    public static int[] ActOpen = new int[GameNewYearGiftControler.ActLength];                  //存档 活动开启标记
    /// <summary>
    /// Start date per gift set: one row per set, with year, month, day, hour, minute and second
    /// columns. Act_Time2 has the same layout for the end date.
    /// </summary>
    public static int[,] Act_Time1 = new int[,] { { 2016, 1, 1, 0, 0, 0 }, { 2016, 1, 1, 0, 0, 0 } };
    public static int[,] Act_Time2 = new int[,] { { 2016, 1, 1, 0, 0, 0 }, { 2016, 1, 1, 0, 0, 0 } };
    /// <summary>
    /// Same six-part layout; InitActivity compares index 2, the day, against each slot's stored day
    /// to detect a new day.
    /// </summary>
    public static int[] Act_CurTime = new int[] { 2016, 1, 1, 0, 0, 0 };  //当前时间
    /// <summary>
    /// Day index of the running activity per gift set; it picks the sign-in reward entry and
    /// unlocks later activities (1, 2, 3 and 4 days).
    /// </summary>
    public static int[] CurActDays = new int[GameNewYearGiftControler.ActLength];
    /// <summary>
    /// Opening note per tab, indexed by the selected view.
    /// </summary>
    private string[] ShowOpenText = new string[] { "(大年三十开启)", "(大年初一开启)", "(大年初二开启)", "(大年初三开启)", "(大年初四开启)" };

    /// <summary>
    /// Slot-to-activity-type map, written by InitActivity at GiftID * 3 + i; nine entries hold
    /// three slots for each set.
    /// </summary>
    public static int[] ActTypeID = new int[9];
    /// <summary>
    /// Reward goods type and amount, indexed by activity type id rather than by slot.
    /// </summary>
    public static int[] GetGoodsType = new int[9];
    public static int[] GetGoodsNum = new int[9];
    /// <summary>
    /// Per-day sign-in rewards, indexed by CurActDays; allocated on the first InitActivity call
    /// that meets a sign-in entry.
    /// </summary>
    public static int[] GetGoodsType1;
    public static int[] GetGoodsNum1;
    private GameGUIControler gameGui;
    /// <summary>
    /// Index of the tab currently shown; the Get and Go handlers use it to find the active slot.
    /// </summary>
    private int CurViewID;

    // Use this for initialization
    void Start()
    {
        Button_Exit.onClick = Shop_Exit;
        for (int i = 0; i < Button_Change.Length; i++)
        {
            Button_Change[i].onClick = Shop_Change;
        }
        Button_Go.onClick = GoButtonOnClick;
        Button_Get.onClick = GetButtonOnClick;

        // Found by scene object name; GetGoods and GoButtonOnClick use it to open other screens.
        gameGui = GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
        Init();
    }

    public void Init()
    {
        // Redraws whichever tab was last selected; CurViewID starts at 0 for a new panel.
        RefrashItems(CurViewID);
        RefrashRedPoint();
    }

    /// <summary>
    /// Fills the static tables for one gift set and resets daily progress. RefrashItems reads these
    /// tables, so this must run before the panel is shown. The time strings go through
    /// DateTime.Parse and the lists through int.Parse, so malformed input throws.
    /// </summary>
    public static void InitActivity(int GiftID, string ActCurTime, string ActTime1, string ActTime2, string TypeID, string TypeNum)
    {
        // Breaks the parsed server time into the year, month, day, hour, minute, second layout;
        // the two calls below write only row GiftID.
        CTools.GetTime(Act_CurTime, DateTime.Parse(ActCurTime));
        CTools.GetTime(GiftID, Act_Time1, DateTime.Parse(ActTime1));
        CTools.GetTime(GiftID, Act_Time2, DateTime.Parse(ActTime2));

        // TypeID lists one activity type per slot. TypeNum has one matching entry per type, so it
        // needs at least as many comma entries as TypeID.
        string[] typeids = TypeID.Split(',');
        string[] tyepnumss = TypeNum.Split(',');
        for (int i = 0; i < typeids.Length; i++)
        {
            int TypeValue = int.Parse(typeids[i]);
            // Each entry holds goodsid|amount pairs. For example, "2|50|3|60" gives pairs (2,50)
            // and (3,60); an odd count would overrun at j + 1.
            string[] tyepnums = tyepnumss[i].Split('|');

            // Example: GiftID 1 and i = 2 give offset 5, the third slot of the second set.
            int Offset = GiftID * 3 + i;
            ActTypeID[Offset] = TypeValue;

            for (int j = 0; j < tyepnums.Length; j += 2)
            {
                int goodsid = int.Parse(tyepnums[j]);
                int goodsnum = int.Parse(tyepnums[j + 1]);
                if (TypeValue == ActTypeID_SignIn)
                {
                    // Sized only once, from the first sign-in entry parsed. A later sign-in list
                    // with more pairs would overrun, and one with fewer leaves older values in
                    // place.
                    if (GetGoodsType1 == null)
                    {
                        GetGoodsType1 = new int[tyepnums.Length / 2];
                        GetGoodsNum1 = new int[tyepnums.Length / 2];
                    }
                    GetGoodsType1[j / 2] = goodsid;
                    GetGoodsNum1[j / 2] = goodsnum;
                }
                else
                {
                    // Stored by type id, so when a type has several pairs the last pair wins.
                    GetGoodsType[ActTypeID[Offset]] = goodsid;
                    GetGoodsNum[ActTypeID[Offset]] = goodsnum;
                }
            }
        }//for (int i = 0; i < typeids.Length; i++)

        #region 刷新活动天数
        // Set when any counter changes, so the data is saved at most once at the end.
        bool issave = false;
        for (int i = 0; i < GlobalGameDate.GameActGetDays.Length; i++)
        {
            // Set 0 owns progress indices 0 to 2 and set 1 owns index 3 upward; other indices are
            // left alone.
            if (GiftID == 0 && i <= 2)
            {
                // Resets a slot only while CurActDays for this set is 0 and the stored day differs
                // from today's day of month. All counters are cleared, then the day is stamped so
                // the same day does not reset again.
                if (CurActDays[GiftID] == 0 && GlobalGameDate.GameActGetDays[i] != Act_CurTime[2])
                {
                    GlobalGameDate.GameActGetNum[i] = 0;
                    GlobalGameDate.GameActGetTimes[i] = 0;
                    GlobalGameDate.GameActGetDays[i] = Act_CurTime[2];
                    GlobalGameDate.GameActGet[i] = 0;
                    GlobalGameDate.GameActOver[i] = 0;
                    GlobalGameDate.GameActOverTimes[i] = 0;
                    if (i == 0)
                    {
                        // Index 0 holds the sign-in slot; a fresh day starts with that day's
                        // sign-in amount already pending.
                        GlobalGameDate.GameActGetNum[i] += GetGoodsNum1[CurActDays[GiftID]];
                    }
                    issave = true;
                }//if (CurActDays[GiftID] == 0)
            }
            else if (GiftID == 1 && i >= 3)
            {
                if (CurActDays[GiftID] == 0 && GlobalGameDate.GameActGetDays[i] != Act_CurTime[2])
                {
                    GlobalGameDate.GameActGetNum[i] = 0;
                    GlobalGameDate.GameActGetTimes[i] = 0;
                    GlobalGameDate.GameActGetDays[i] = Act_CurTime[2];
                    GlobalGameDate.GameActGet[i] = 0;
                    GlobalGameDate.GameActOver[i] = 0;
                    GlobalGameDate.GameActOverTimes[i] = 0;
                    if (i == 0)
                    {
                        GlobalGameDate.GameActGetNum[i] += GetGoodsNum1[CurActDays[GiftID]];
                    }
                    issave = true;
                }//if (CurActDays[GiftID] == 0)

            }//if (GiftID == 0 && i <= 2)
        }
        // Credits today's sign-in amount when slot 0 was not stamped above, for example when
        // CurActDays is above 0 or GiftID is 1. Other counters are kept. If the loop already
        // stamped the day, this test fails, so nothing is added twice.
        if (GlobalGameDate.GameActGetDays[0] != Act_CurTime[2] && GetGoodsNum1 != null)
        {
            GlobalGameDate.GameActGetNum[0] += GetGoodsNum1[CurActDays[GiftID]];
            GlobalGameDate.GameActGetDays[0] = Act_CurTime[2];
            issave = true;
        }
        if (issave)
        {
            GlobalGameDate.SaveActivity();
        }
        #endregion

        // Rechecks the discount effects after the activity data may have changed.
        GamePetsControler.CheckGamePet5Price();
        GamePetsControler.CheckGameGoods5Price();
    }

    /// <summary>
    /// Redraws the panel for tab ViewID and remembers it in CurViewID for the click handlers.
    /// </summary>
    private void RefrashItems(int ViewID)
    {
        CurViewID = ViewID;
        // ChangeButtonBg holds two layers: the first half and second half pair by index, so each
        // tab uses entries i and Length/2 + i.
        for (int i = 0; i < ChangeButtonBg.Length / 2; i++)
        {
            if (ViewID == i)
            {
                ChangeButtonBg[i].spriteName = "lbyd-5a";
                ChangeButtonBg[ChangeButtonBg.Length / 2 + i].spriteName = "lbyd-7a";
                ChangeButtonWord[i].spriteName = ChangeWord[i];
            }
            else
            {
                ChangeButtonBg[i].spriteName = "lbyd-6a";
                ChangeButtonBg[ChangeButtonBg.Length / 2 + i].spriteName = "lbyd-8a";
                ChangeButtonWord[i].spriteName = ChangeWord[5 + i];
            }//  if (ViewID == i)

        }

        if (ShowOpenData != null)
        {
            ShowOpenData.text = ShowOpenText[ViewID];
        }


        // Example: GiftTypeID 1 and ViewID 0 read ActTypeID[3], the type stored by InitActivity
        // for set 1, slot 0.
        int TypeID = ActTypeID[3 * GiftTypeID + ViewID];

        ShowBg.spriteName = GiftShowBg[TypeID];

        //解释
        if (TypeID == ActTypeID_SignIn)
        {
            Act_Context.text = ShowContextWords[TypeID];
            // The sign-in icon follows the current day, reading entry CurActDays of the per-day
            // list.
            Act_ItemBg.spriteName = GoodsTypeName[GetGoodsType1[CurActDays[GiftTypeID]]];
        }
        else
        {
            Act_Context.text = ShowContextWords[TypeID];
            Act_ItemBg.spriteName = GoodsTypeName[GetGoodsType[TypeID]];
        }

        // Shows the pending claimable amount; set 1 overrides it below with the configured reward
        // amount.
        Act_ItemNum.text = "+" + GlobalGameDate.GameActGetNum[TypeID];

        if (GiftTypeID == 1)
        {
            Act_ItemNum.text = "+" + GetGoodsNum[TypeID];
        }
        // Uses only the year, month and day columns of the start and end rows.
        Act_Time.text = "活动时间：" + Act_Time1[GiftTypeID, 0] + "年" + Act_Time1[GiftTypeID, 1] + "月" + Act_Time1[GiftTypeID, 2] + "日" + "  到   " + Act_Time2[GiftTypeID, 0] + "年" + Act_Time2[GiftTypeID, 1] + "月" + Act_Time2[GiftTypeID, 2] + "日";

        //  不可领取情况
        if (TypeID == ActTypeID_SignIn) //全勤签到
        {
            // Sign-in is claimable only when the player's sign-in day of year matches the device's
            // today, an amount is pending and the reward has not been claimed.
            if (GlobalGameDate.SignDayOfYear == DateTime.Today.DayOfYear && GlobalGameDate.GameActGetNum[0] > 0 && GlobalGameDate.GameActGet[TypeID] == 0)
            {
                Button_Get.gameObject.SetActive(true);
                CTools.SetButtonCanOnClick(Button_Get, true);
            }
            else
            {
                Button_Get.gameObject.SetActive(false);
            }
        } //if (TypeID == ActTypeID_SignIn) //全勤签到
        else if (GlobalGameDate.GameActGetNum[TypeID] > 0 && GlobalGameDate.GameActGet[TypeID] == 0)
        {
            Button_Get.gameObject.SetActive(true);
            CTools.SetButtonCanOnClick(Button_Get, true);
        }
        else
        {
            Button_Get.gameObject.SetActive(false);
        }

        //前往按钮
        if (GlobalGameDate.GameActOver[TypeID] > 0)  //已完成
        {
            Button_Go.gameObject.SetActive(false);
        }
        else
        {
            Button_Go.gameObject.SetActive(true);
            if (TypeID == ActTypeID_Lottery)
            {
                if (CurActDays[GiftTypeID] < 1)
                {
                    Button_Go.gameObject.SetActive(false);
                }
            }
            else if (TypeID == ActTypeID_Pets5)
            {
                if (CurActDays[GiftTypeID] < 2)
                {
                    Button_Go.gameObject.SetActive(false);
                }
            }
            else if (TypeID == ActTypeID_Goods5)
            {
                if (CurActDays[GiftTypeID] < 3)
                {
                    Button_Go.gameObject.SetActive(false);
                }
            }
            else if (TypeID == ActTypeID_Devil)
            {
                if (CurActDays[GiftTypeID] < 4)
                {
                    Button_Go.gameObject.SetActive(false);
                }
            }
        }//if (GlobalGameDate.GameActOver[TypeID] > 0)
        // The Devil activity never shows Go, whatever its state; its handler case does nothing.
        if (TypeID == ActTypeID_Devil)
        {
            Button_Go.gameObject.SetActive(false);
        }
        
        // The claimed mark is shown when GameActGet is set and hidden otherwise.
        if (GlobalGameDate.GameActGet[TypeID] > 0)  //已领取
        {
            AnimGet.gameObject.SetActive(true);
        }
        else
        {
            AnimGet.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Red point i belongs to slot i of the current set, so RedPoint must not have more entries
    /// than the set has slots.
    /// </summary>
    private void RefrashRedPoint()
    {
        for (int i = 0; i < RedPoint.Length; i++)
        {
            int TypeID = ActTypeID[3 * GiftTypeID + i];
            if (CheckGiftRedPoint(TypeID))
            {
                RedPoint[i].SetActive(true);
            }
            else
            {
                RedPoint[i].SetActive(false);
            }
        }

    }

    /// <summary>
    /// Claims the reward of the shown slot; it does nothing unless an amount is pending.
    /// </summary>
    private void GetButtonOnClick(GameObject button)
    {
        int TypeID = ActTypeID[3 * GiftTypeID + CurViewID];
        if (GlobalGameDate.GameActGetNum[TypeID] > 0)
        {
            if (TypeID == ActTypeID_SignIn)//签到用1--10
            {
                // A sign-in claim grants today's item type with the whole pending amount.
                GetGoods(GetGoodsType1[CurActDays[GiftTypeID]], GlobalGameDate.GameActGetNum[TypeID]);
            }//if (TypeID == ActTypeID_SignIn
            else if (GetGoodsType[TypeID] == 9)  //宠物小恶魔
            {
                // Goods type 9 unlocks pet 9 directly and saves goods, ignoring the amount. Goods
                // type 10 grants nothing here but is still marked claimed below.
                GlobalGameDate.GamePets[9] = 1;
                GlobalGameDate.SaveGoods();

            }//宠物小恶魔
            else if (GetGoodsType[TypeID] != 10)
            {
                GetGoods(GetGoodsType[TypeID], GlobalGameDate.GameActGetNum[TypeID]);
            }
            // The claim count feeds CheckActOver_Devil, which needs types 3 to 6 each claimed at
            // least once. Setting Get and zeroing the amount hides the Get button and red point on
            // redraw.
            GlobalGameDate.GameActGetTimes[TypeID]++;
            GlobalGameDate.GameActGet[TypeID] = 1;
            GlobalGameDate.GameActGetNum[TypeID] = 0;

            GlobalGameDate.SaveActivity();

            RefrashItems(CurViewID);
            RefrashRedPoint();

            GamePetsControler.CheckGamePet5Price();
            GamePetsControler.CheckGameGoods5Price();
        }
    }

    /// <summary>
    /// Remaps goods types 6, 7 and 8 to 13, 14 and 15 for the popup; other types pass through
    /// unchanged. Example: a call with type 7 and amount 5 shows type 14 with 5.
    /// </summary>
    private void GetGoods(int TypeID, int Num)
    {
        if (TypeID == 6)
        {
            TypeID = 13;    
        }
        if (TypeID == 7)
        {
            TypeID = 14;
        }
        if (TypeID == 8)
        {
            TypeID = 15;
        }

        // Blocks clicks on this panel while the popup is open; the popup receives this object as
        // its owner.
        CTools.SetButtonCanOnClick(gameObject, false);
        GameObject obj = gameGui.CreateGUIPrefab(51);  //GameGoodsLockOK
        GameGoodsLockOKControler gameGoodsReadyControler = obj.GetComponent<GameGoodsLockOKControler>();  //GameGoodsLockOK
        gameGoodsReadyControler.Init(base.gameObject, 1, false, new int[] { TypeID }, new int[] { Num });
        gameGoodsReadyControler.GoodsName.text = string.Empty;

    }

    /// <summary>
    /// Each case closes this panel before opening the target screen, so the next screen does not
    /// open on top of it.
    /// </summary>
    private void GoButtonOnClick(GameObject button)
    {
        int TypeID = ActTypeID[3 * GiftTypeID + CurViewID];
        switch (TypeID)
        {
            case ActTypeID_SignIn://签到
                // Close re-enables the top bar and the calling screen. The two lines after it
                // disable them again so the sign-in screen owns input, and CobjControler is passed
                // on so that screen can restore the caller later. Swapping the order would leave
                // them enabled.
                Close(null);
                // GameSignIn
                gameGui.ShowTopData.SetButtonCanOnClick(false);
                CTools.SetButtonCanOnClick(CobjControler, false);                
                GameObject cobj = gameGui.ShowGameSignIn();
                GameSignInControler gsc = cobj.GetComponent<GameSignInControler>();
                gsc.MapControler = null;
                gsc.CobjControler = this.CobjControler;
                break;
            case ActTypeID_LevelOrFlash:    //闯关赚
                Close(null);
                break;
            case ActTypeID_FirstRecharge:   // 充值
                Close(null);
                gameGui.ShowGameGlodSliverShop(0);
                break;
            case ActTypeID_Flash:   // 闪电战通过
                Close(null);
                gameGui.ShowGameFlashRank(0);
                break;
            case ActTypeID_Lottery: // 抽奖券
                Close(null);
                // Starts the map from the first level selection before showing it.
                GlobalGameDate.Game_SelectLevel = 0;
                gameGui.ShowGameMap(true, true);
                break;
            case ActTypeID_Pets5:   // 宠物打折
                Close(null);
                gameGui.ShowGameGlodSliverShop(1);
                break;
            case ActTypeID_Goods5:  // 道具打折
                Close(null);
                gameGui.ShowGameGlodSliverShop(3);
                break;
            case ActTypeID_Devil:   // 恶魔
                break;
        }
    }


    private void Shop_Exit(GameObject button)
    {
        Close(button);
    }

    

    /// UI_SureDialog回调 - 确定取消
    private void UI_SureDialog_ResultOK()
    {
        CTools.SetBoxCollider(gameObject, true);
    }

    /// UI_SureDialog回调 - 确定取消
    private void UI_SureDialog_ResultCancel()
    {
        CTools.SetBoxCollider(gameObject, true);
    }

    /// <summary>
    /// Maps the tab's GameObject name to a view index, so the scene buttons must be named Button1
    /// to Button5; any other name is ignored.
    /// </summary>
    private void Shop_Change(GameObject button)
    {
        switch (button.name)
        {
            case "Button1":
                RefrashItems(0);
                break;
            case "Button2":
                RefrashItems(1);
                break;
            case "Button3":
                RefrashItems(2);
                break;
            case "Button4":
                RefrashItems(3);
                break;
            case "Button5":
                RefrashItems(4);
                break;
        }
    }
    // Update is called once per frame
    void Update()
    {
        // Back or Home acts as Exit, but only while the Exit button is clickable, so the key is
        // ignored while a popup has disabled it.
        if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Home))
        {
            if (CTools.GetCanOnClick(Button_Exit))
            {
                Shop_Exit(Button_Exit.gameObject);
            }
        }
    }

    /// <summary>
    /// Destruction is deferred to the end of the frame, so the rest of Close and the caller's
    /// follow-up, such as opening the next screen, still run on a live object.
    /// </summary>
    public void Close(GameObject button)
    {
        StartCoroutine(CloseGameObject());

        if (CobjControler != null)
        {
            // Gives input back to the screen that opened this panel. A map restarts its ready
            // state, and a run screen gets its cancel handler, as if a dialog were dismissed.
            CTools.SetButtonCanOnClick(CobjControler, true);
            CTools.SetBoxCollider(CobjControler, true);
            GameMapControler gmc = CobjControler.GetComponent<GameMapControler>();
            if (gmc != null)
            {
                gmc.StartGameReady();
            }

            GameRunControler grc = CobjControler.GetComponent<GameRunControler>();
            if (grc != null)
            {
                grc.UI_SureDialog_ResultCancel();
            }
        }

        gameGui.ShowTopData.SetButtonCanOnClick(true);
    }

    IEnumerator CloseGameObject()
    {
        yield return new WaitForEndOfFrame();
        Destroy(gameObject);
    }

    /// <summary>
    /// Credits the recharge activity once while the New Year set is open: it marks the activity
    /// over and adds 20 times the price of the pay code. Example: a price of 6 adds 120. Further
    /// recharges add nothing until the day reset clears GameActOver.
    /// </summary>
    public static void ActGetGolds(string paycode)
    {
        if (GameNewYearGiftControler.ActOpen[ActOpenID_NewYears] > 0 && GlobalGameDate.GameActOver[ActTypeID_FirstRecharge] == 0)
        {
            GlobalGameDate.GameActOver[ActTypeID_FirstRecharge] = 1;
            int Golds = 20 * (int)MiPayControler.payPrece[MiPayControler.GetPayCodeIndex(paycode)];
            GlobalGameDate.GameActGetNum[ActTypeID_FirstRecharge] += Golds;
            GlobalGameDate.SaveActivity();
        }
    }

    /// <summary>
    /// Counts one level or flash completion. The third completion marks the activity over and
    /// credits an amount. The save runs on every call, so the count persists.
    /// </summary>
    public static void CheckActOver_LevelOrFlash()
    {
        if (ActOpen[ActOpenID_NewYears] == 0)
        {
            return;
        }
        GlobalGameDate.GameActOverTimes[ActTypeID_LevelOrFlash]++;
        if (GlobalGameDate.GameActOverTimes[ActTypeID_LevelOrFlash] >= 3 && GlobalGameDate.GameActOver[ActTypeID_LevelOrFlash] == 0)
        {
            GlobalGameDate.GameActOver[ActTypeID_LevelOrFlash] = 1;
            int ofset = 0;
            // Searches for the slot holding this type and keeps the last match; with no match the
            // index stays 0. The amount is read from GetGoodsNum at that slot index.
            for (int i = 0; i < GameNewYearGiftControler.ActTypeID.Length; i++)
            {
                if (GameNewYearGiftControler.ActTypeID[i] == ActTypeID_LevelOrFlash)
                {
                    ofset = i;
                }
            }//i
            int silvers = GameNewYearGiftControler.GetGoodsNum[ofset];
            GlobalGameDate.GameActGetNum[ActTypeID_LevelOrFlash] += silvers;
        }
        GlobalGameDate.SaveActivity();
    }

    public static void CheckActOver_Flash()
    {
        if (ActOpen[ActOpenID_SpringFestival] == 0)
        {
            return;
        }
        GlobalGameDate.GameActOverTimes[ActTypeID_Flash]++;
        // A single completion is enough here; later calls only raise the count.
        if (GlobalGameDate.GameActOverTimes[ActTypeID_Flash] >= 1 && GlobalGameDate.GameActOver[ActTypeID_Flash] == 0)
        {
            GlobalGameDate.GameActOver[ActTypeID_Flash] = 1;
            int ofset = 0;
            for (int i = 0; i < GameNewYearGiftControler.ActTypeID.Length; i++)
            {
                if (GameNewYearGiftControler.ActTypeID[i] == ActTypeID_Flash)
                {
                    ofset = i;
                }
            }//i
            int Golds = GameNewYearGiftControler.GetGoodsNum[ofset];
            GlobalGameDate.GameActGetNum[ActTypeID_Flash] += Golds;
        }
        GlobalGameDate.SaveActivity();        
    }

    public static void CheckActOver_Lottert()
    {
        if (ActOpen[ActOpenID_SpringFestival] == 0)
        {
            return;
        }
        GlobalGameDate.GameActOverTimes[ActTypeID_Lottery]++;
        // The lottery completes on the third counted completion, and only once CurActDays for the
        // spring set is at least 1.
        if (GameNewYearGiftControler.CurActDays[GameNewYearGiftControler.ActOpenID_SpringFestival] >= 1 && GlobalGameDate.GameActOverTimes[ActTypeID_Lottery] >= 3 && GlobalGameDate.GameActOver[ActTypeID_Lottery] == 0)
        {
            GlobalGameDate.GameActOver[ActTypeID_Lottery] = 1;
            int ofset = 0;
            for (int i = 0; i < GameNewYearGiftControler.ActTypeID.Length; i++)
            {
                if (GameNewYearGiftControler.ActTypeID[i] == ActTypeID_Lottery)
                {
                    ofset = i;
                }
            }//i
            int Golds = GameNewYearGiftControler.GetGoodsNum[ofset];
            GlobalGameDate.GameActGetNum[ActTypeID_Lottery] += Golds;
        }
        GlobalGameDate.SaveActivity();
        
    }

    public static void CheckActOver_Pet5(int addnum)
    {
        if (ActOpen[ActOpenID_SpringFestival] == 0)
        {
            return;
        }
        // Accumulates the amount passed in rather than 1. Example: calls with 100 and then 90
        // reach 190, meeting the 188 threshold on the second call if CurActDays is at least 2.
        GlobalGameDate.GameActOverTimes[ActTypeID_Pets5] += addnum;
        if (GameNewYearGiftControler.CurActDays[GameNewYearGiftControler.ActOpenID_SpringFestival] >= 2 && GlobalGameDate.GameActOverTimes[ActTypeID_Pets5] >= 188 && GlobalGameDate.GameActOver[ActTypeID_Pets5] == 0)
        {
            GlobalGameDate.GameActOver[ActTypeID_Pets5] = 1;
            int ofset = 0;
            for (int i = 0; i < GameNewYearGiftControler.ActTypeID.Length; i++)
            {
                if (GameNewYearGiftControler.ActTypeID[i] == ActTypeID_Pets5)
                {
                    ofset = i;
                }
            }//i
            int Golds = GameNewYearGiftControler.GetGoodsNum[ofset];
            GlobalGameDate.GameActGetNum[ActTypeID_Pets5] += Golds;
        }
        GlobalGameDate.SaveActivity();
    }

    public static void CheckActOver_Goods5()
    {
        if (ActOpen[ActOpenID_SpringFestival] == 0)
        {
            return;
        }
        GlobalGameDate.GameActOverTimes[ActTypeID_Goods5]++;
        // The count is not tested here: the first call on day 3 or later completes the activity.
        if (GameNewYearGiftControler.CurActDays[GameNewYearGiftControler.ActOpenID_SpringFestival] >= 3 && GlobalGameDate.GameActOver[ActTypeID_Goods5] == 0)
        {
            GlobalGameDate.GameActOver[ActTypeID_Goods5] = 1;
            int ofset = 0;
            for (int i = 0; i < GameNewYearGiftControler.ActTypeID.Length; i++)
            {
                if (GameNewYearGiftControler.ActTypeID[i] == ActTypeID_Goods5)
                {
                    ofset = i;
                }
            }//i
            int Golds = GameNewYearGiftControler.GetGoodsNum[ofset];
            GlobalGameDate.GameActGetNum[ActTypeID_Goods5] += Golds;
        }
        GlobalGameDate.SaveActivity();
    }

    public static void CheckActOver_Devil()
    {
        if (ActOpen[ActOpenID_SpringFestival] == 0)
        {
            return;
        }
        if (GameNewYearGiftControler.CurActDays[GameNewYearGiftControler.ActOpenID_SpringFestival] < 4)
        {
            return;
        }

        // Returns unless every activity type from Flash (3) to Goods5 (6) has been claimed at
        // least once.
        for (int i = 0; i < GlobalGameDate.GameActGetTimes.Length; i++)
        {
            if (i >= ActTypeID_Flash && i <= ActTypeID_Goods5)
            {
                if (GlobalGameDate.GameActGetTimes[i] == 0)
                {
                    return;
                }
            }
        }
        // Completes only once, and saves only inside this branch.
        if (GlobalGameDate.GameActOver[ActTypeID_Devil] == 0)
        {
            GlobalGameDate.GameActOverTimes[ActTypeID_Devil]++;
            GlobalGameDate.GameActOver[ActTypeID_Devil] = 1;

            int ofset = 0;
            for (int i = 0; i < GameNewYearGiftControler.ActTypeID.Length; i++)
            {
                if (GameNewYearGiftControler.ActTypeID[i] == ActTypeID_Devil)
                {
                    ofset = i;
                }
            }//i
            int Golds = GameNewYearGiftControler.GetGoodsNum[ofset];
            GlobalGameDate.GameActGetNum[ActTypeID_Devil] += Golds;
            GlobalGameDate.SaveActivity();
        }
    }

    /// <summary>
    /// Takes a gift set id, not an activity type. Set 0 checks indices 0 to 2, set 1 checks indices
    /// 3 upward, and any other value returns false. It returns true on the first activity that is
    /// over, unclaimed and has an amount pending.
    /// </summary>
    public static bool CheckGiftShowRedPoint(int TypeID)
    {
        for (int i = 0; i < GlobalGameDate.GameActOver.Length; i++)
        {
            if (TypeID == 0)
            {
                if (i <= 2)
                {
                    if (GlobalGameDate.GameActOver[i] > 0 && GlobalGameDate.GameActGet[i] == 0 && GlobalGameDate.GameActGetNum[i] > 0)
                    {
                        return true;
                    }
                }
            }
            else if (TypeID == 1)
            {
                if (i > 2)
                {
                    if (GlobalGameDate.GameActOver[i] > 0 && GlobalGameDate.GameActGet[i] == 0 && GlobalGameDate.GameActGetNum[i] > 0)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }
    /// <summary>
    /// Per activity type: it needs the activity over, not yet claimed and an amount pending.
    /// </summary>
    public static bool CheckGiftRedPoint(int TypeID)
    {
        if (GlobalGameDate.GameActOver[TypeID] > 0 && GlobalGameDate.GameActGet[TypeID] == 0 && GlobalGameDate.GameActGetNum[TypeID] > 0)  //可以领取
        {
            return true;
        }

        return false;
    }


}
