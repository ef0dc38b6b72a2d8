/*
 * Displays one month-card gift chosen by TypeID and sells it. InitStart fills the labels, counts
 * and Spine icon from rows 2*TypeID and 2*TypeID+1 of GameGoldSliverShopControler.GiftView_Goods
 * and from the price tables. Shop_Buy starts a payment that answers by name through MiPayOK or
 * MiPayFail. A successful payment credits one day's amounts, records the card in GlobalGameDate
 * and adds 31 days, while the static ShowMonthDayReward pays a single day from the same table row.
 * Close restores clicks on CobjControler, the opening panel, and the panel then destroys itself at
 * frame end.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class GameBuyGiftControler : MonoBehaviour
{
    /// <summary>
    /// Gift index read by InitStart, MiPayOK and Shop_Buy; Shop_Buy handles only 0 to 3.
    /// </summary>
    public int TypeID;                      //编号选择
    public UIEventListener Button_Exit;			        //退出按钮
    public UIEventListener[] Button_Buy;			    //购买

    public UISprite GiftName;                           //礼包名称

    public NumberUISprite GoldsNum;                      //显示金币
    public NumberUISprite GoodsNum;                      //显示物品

    public SkeletonAnimation GoodsIcon;                //去皮肤

    public UILabel ShowGolds;      //金币显示
    public UILabel ShowGoods;      //物品显示

    public UILabel ShowGoldsDay;      //金币显示
    public UILabel ShowGoodsDay;      //物品显示

    public UILabel GiftPrice;                     //礼包价格
    public UILabel GiftPricePre;                  //礼包原价

    public UILabel ShowPrice;

    /// <summary>
    /// Panel that opened this gift; Close re-enables its clicks and, after a purchase, switches its
    /// shop view.
    /// </summary>
    [HideInInspector]
    public GameObject CobjControler;
    Animator anim;
    GameGUIControler gameGui;
    void Start()
    {
        gameGui = GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
    }
    /// <summary>
    /// Call after TypeID is set. Row 2*TypeID holds the gold item and row 2*TypeID+1 the second
    /// item, with column 0 an icon id and column 1 a daily count, so TypeID 1 reads rows 2 and 3.
    /// </summary>
    public void InitStart()
    {
        gameGui = GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
        for (int i = 0; i < Button_Buy.Length; i++)
        {
            UIAnimationButton m_Anim = Button_Buy[i].GetComponent<UIAnimationButton>();
            if (GameGoldSliverShopControler.GiftBuyTypeID == 1)
            {
                m_Anim.setPressState();
            }
            else
            {
                m_Anim.setPressState1();
            }
        }
        GiftName.spriteName = "bylb-" + (TypeID + 1) + "a";

        int m_IconID = GameGoldSliverShopControler.GiftView_Goods[2 * TypeID, 0];
        int m_Count = GameGoldSliverShopControler.GiftView_Goods[2 * TypeID, 1];
        // Totals show 30 days of the daily count while the day label shows the count itself: a
        // count of 5 shows 150 here and 5 per day below.
        GoldsNum.SetNumber(m_Count * 30);//显示物品数量
        ShowGolds.text = "金币x" + m_Count * 30;
        ShowGoldsDay.text = "（每日可领取" + m_Count + "个）";
        
        m_IconID = GameGoldSliverShopControler.GiftView_Goods[2 * TypeID+1, 0];
        m_Count = GameGoldSliverShopControler.GiftView_Goods[2 * TypeID + 1, 1];
        GoodsNum.SetNumber(m_Count * 30);//显示物品数量

        // Reset the skeleton to its setup pose so nothing from the previous animation carries into
        // the one set below.
        GoodsIcon.skeleton.SetToSetupPose();
        // Icon id 10 selects the small bottle text and the "animation" track, any other id the
        // medium one and "animation2"; MiPayOK uses the same test to pick GameEnergyGood[0] or
        // [1].
        if (m_IconID == 10)
        {
            ShowGoods.text = "小精力瓶x" + m_Count *30;
            GoodsIcon.state.SetAnimation(0, "animation", true);
        }
        else
        {
            ShowGoods.text = "中精力瓶x" + m_Count * 30;
            GoodsIcon.state.SetAnimation(0, "animation2", true);
        }
        ShowGoodsDay.text = "（每日可领取" + m_Count + "个）";

        GiftPrice.text = GameGoldSliverShopControler.GiftView_Price1[TypeID].ToString();
        GiftPricePre.text = "原价" + GameGoldSliverShopControler.GiftView_PricePre1[TypeID] + "元";
        ShowPrice.text = "您将通过短信购买此道具。信息费" + GameGoldSliverShopControler.GiftView_Price1[TypeID] + "元/月。退订后次月不计费，奖励停止发放。";
    }
    /// <summary>
    /// A null button marks the close after a successful payment, and only then is the opening shop
    /// switched with SetViewID(3). Destruction waits for frame end, so code after Close in the same
    /// call still runs on a live object.
    /// </summary>
    public void Close(GameObject button)
    {
        if (CobjControler != null)
        {
            CTools.SetButtonCanOnClick(CobjControler, true);
            if (button == null)
            {
                GameGoldSliverShopControler m_GameMap = CobjControler.GetComponent<GameGoldSliverShopControler>();
                if (m_GameMap != null)
                {
                    m_GameMap.SetViewID(3);
                }
            }
        }
        gameGui.ShowTopData.SetButtonCanOnClick(true);
        StartCoroutine(CloseGameObject());
    }
    IEnumerator CloseGameObject()
    {
        yield return new WaitForEndOfFrame();
        Destroy(gameObject);
    }
    private void Shop_Exit(GameObject button)
    {
        Close(button);
    }
    /// <summary>
    /// Pays one day of the active card. GameMonthCardID picks the rows as TypeID does, but only the
    /// first row is paid, and its daily count goes to both Game_Crystal and Count_Gold. It resets
    /// GameMonthCardToday, takes one day off GameMonthCardDays, saves, and opens the reward popup
    /// for m_obj with m_obj and the top bar made unclickable.
    /// </summary>
    public static void ShowMonthDayReward(GameObject m_obj, GameGUIControler gameGui)
    {
        int type=GlobalGameDate.GameMonthCardID;
        int m_IconID = GameGoldSliverShopControler.GiftView_Goods[2 * type, 0];
        int m_Count = GameGoldSliverShopControler.GiftView_Goods[2 * type, 1];
        GlobalGameDate.Game_Crystal += m_Count;
        GlobalGameDate.Count_Gold += m_Count;
        GlobalGameDate.GameMonthCardToday = 0;
        GlobalGameDate.GameMonthCardDays--;
        GlobalGameDate.SaveGold();
        GlobalGameDate.SaveGoods();

        gameGui.ShowTopData.SetButtonCanOnClick(false);
        CTools.SetButtonCanOnClick(m_obj, false);
        GameObject m_Obj = gameGui.CreateGUIPrefab(51);//获得道具界面
        GameGoodsLockOKControler m_LockOK = m_Obj.GetComponent<GameGoodsLockOKControler>();
        m_LockOK.Init(m_obj, 1, true, new int[] { m_IconID }, new int[] { m_Count });
        m_LockOK.GoodsName.text = "包月每日奖励";

    }
    /// <summary>
    /// Payment success callback, reached by name from Shop_Buy. Both items are credited at their
    /// daily counts, not at the 30-day totals shown.
    /// </summary>
    void MiPayOK(string paycode)
    {
        Debug.Log("payCode " + paycode);
        //付费通过给道具  关闭付费界面
        int m_Gift1IconID = GameGoldSliverShopControler.GiftView_Goods[2 * TypeID, 0];
        int m_Gift1Count = GameGoldSliverShopControler.GiftView_Goods[2 * TypeID, 1];

        GlobalGameDate.Game_Crystal += m_Gift1Count;
        GlobalGameDate.Count_Gold += m_Gift1Count;

        int m_Gift2IconID = GameGoldSliverShopControler.GiftView_Goods[2 * TypeID+1, 0];
        int m_Gift2Count = GameGoldSliverShopControler.GiftView_Goods[2 * TypeID+1, 1];
        if (m_Gift2IconID == 10)
        {
            GlobalGameDate.GameEnergyGood[0] += m_Gift2Count;//小技能
        }
        else
        {
            GlobalGameDate.GameEnergyGood[1] += m_Gift2Count;//中技能
        }
        GlobalGameDate.GameMonthCardID = TypeID;
        GlobalGameDate.GameMonthCardToday = 0;
        // Days are added, not set, so buying while a card is still running extends it: 4 days left
        // becomes 35.
        GlobalGameDate.GameMonthCardDays += 31;

        GlobalGameDate.SaveGold();
        GlobalGameDate.SaveGoods();
        // Close must come first because it re-enables clicks on CobjControler and the top bar; the
        // next lines disable them again while the reward popup, which is handed CobjControler, is
        // open.
        Close(null);

        gameGui.ShowTopData.SetButtonCanOnClick(false);
        CTools.SetButtonCanOnClick(CobjControler, false);
        GameObject m_Obj = gameGui.CreateGUIPrefab(51);//获得道具界面
        GameGoodsLockOKControler m_LockOK = m_Obj.GetComponent<GameGoodsLockOKControler>();
        m_LockOK.Init(CobjControler, 2, true, new int[] { m_Gift1IconID,m_Gift2IconID }, new int[] { m_Gift1Count,m_Gift2Count });
        m_LockOK.GoodsName.text = "月卡每日奖励";
    }
    /// <summary>
    /// Also the cancel path: it only re-enables the collider that Shop_Buy turned off and credits
    /// nothing.
    /// </summary>
    void MiPayFail(string paycode)//取消的时候也需要重新计算
    {
        CTools.SetBoxCollider(gameObject, true);
        Debug.Log("payCode 失败:" + paycode);
    }
    void UI_SureDialog_ResultOK()
    {
        CTools.SetBoxCollider(gameObject, true);
    }
    void UI_SureDialog_ResultCancel()
    {
        CTools.SetBoxCollider(gameObject, true);
    }
    /// <summary>
    /// The free build only shows a notice. Otherwise TypeID 0 to 3 turns off this panel's collider
    /// until a payment callback fires and sends four strings: a product code, the price and the
    /// name at index 19 + TypeID of the MiPayControler tables, and a fixed value. The callback
    /// names are strings and must match the methods here.
    /// </summary>
    private void Shop_Buy(GameObject button)
    {
        if (MiPayControler.PaySDKType_Free == true)
        {
            gameGui.UI_SureBuy(gameObject, 28, "亲！此版本为免费体验版，暂不支持充值哦！", 100, "UI_SureDialog_ResultOK", "UI_SureDialog_ResultCancel");
        }
        else
        {
            switch (TypeID)
            {
                case 0:
                    {
                        //弹出购买
                        CTools.SetBoxCollider(gameObject, false);
                        string[] paras = new string[4];
                        paras[0] = "BP00000020";
                        paras[1] = MiPayControler.payPrece[19].ToString();
                        paras[2] = MiPayControler.payName[19].ToString();
                        paras[3] = "150";
                        gameGui.MiPay.MiPay(paras, gameObject, "MiPayOK", "MiPayFail");
                    }
                    break;
                case 1:
                    {
                        //弹出购买
                        CTools.SetBoxCollider(gameObject, false);
                        string[] paras = new string[4];
                        paras[0] = "BP00000021";
                        paras[1] = MiPayControler.payPrece[20].ToString();
                        paras[2] = MiPayControler.payName[20].ToString();
                        paras[3] = "210";
                        gameGui.MiPay.MiPay(paras, gameObject, "MiPayOK", "MiPayFail");
                    }
                    break;
                case 2:
                    {
                        //弹出购买
                        CTools.SetBoxCollider(gameObject, false);
                        string[] paras = new string[4];
                        paras[0] = "BP00000022";
                        paras[1] = MiPayControler.payPrece[21].ToString();
                        paras[2] = MiPayControler.payName[21].ToString();
                        paras[3] = "390";
                        gameGui.MiPay.MiPay(paras, gameObject, "MiPayOK", "MiPayFail");
                    }
                    break;
                case 3:
                    {
                        //弹出购买
                        CTools.SetBoxCollider(gameObject, false);
                        string[] paras = new string[4];
                        paras[0] = "BP00000023";
                        paras[1] = MiPayControler.payPrece[22].ToString();
                        paras[2] = MiPayControler.payName[22].ToString();
                        paras[3] = "480";
                        gameGui.MiPay.MiPay(paras, gameObject, "MiPayOK", "MiPayFail");
                    }
                    break;
            }
        }
    }
    /// <summary>
    /// Escape or the menu key acts as the exit button, but only while other code has left that
    /// button clickable.
    /// </summary>
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Menu))
        {
            if (CTools.GetCanOnClick(Button_Exit) == true)
            {
                Shop_Exit(Button_Exit.gameObject);
            }
        }
    }
}
