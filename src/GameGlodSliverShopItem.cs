/*
 * One shop entry whose ItemType chooses what it sells: 0 is paid through the MiPay controller and
 * credits Game_Crystal, 1 spends Game_Crystal on Game_Gold, and 2 spends Game_Crystal on an energy
 * good. Init stores count, bonus and price and fills the labels, and the buy button routes to the
 * matching purchase method. When Game_Crystal is too low, the panel is disabled and a confirmation
 * dialog opens; its OK or Cancel callback, passed by name, enables the panel again. For type 0, a
 * first-purchase flag for each index decides which bonus is shown and granted.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class GameGlodSliverShopItem : MonoBehaviour
{
    public int ItemType;
    public int ItemIndex;
    public UIEventListener OnBuy;
    public UISprite FirstBuyIcon;
    public UISprite ItemIcon;
    public UILabel ItemNum;
    public UISprite ItemAddSprite;
    public UILabel ItemAddNum;
    public UILabel ItemPrice;

    private GameGoldSliverShopControler parentControler;
    private GameGUIControler gameGui;

    /// <summary>
    /// Count granted by a purchase, bonus added to it and cost. For ItemType 2, curAddNum is an
    /// index into GameEnergyGood rather than a bonus.
    /// </summary>
    private int curNum;
    private int curAddNum;
    private int curPrice;

    void Start()
    {
        OnBuy.onClick = OnBuyOnClick;
        gameGui = GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
    }

    /// <summary>
    /// Must be called with ItemType already set, since it chooses the price format, bonus text and
    /// first-purchase handling.
    /// </summary>
    public void Init(int Index, string IconName, int Num, int addNum, int Price, GameGoldSliverShopControler parentItem)
    {
        ItemIndex = Index;
        parentControler = parentItem;
        curNum = Num;
        curAddNum = addNum;
        curPrice = Price;
        ItemIcon.spriteName = IconName;
        ItemNum.text = "x " + Num.ToString();
        if (ItemType==0)
        {
            // Type 0 prices are shown with two decimals, e.g. 6 becomes "6.00".
            ItemPrice.text = Price.ToString() + ".00";
        }
        else
        {
            ItemPrice.text = Price.ToString();
        }
        // Type 2 never shows the bonus label, because its addNum selects the good.
        if (addNum > 0&& ItemType!=2)
        {
            ItemAddSprite.gameObject.SetActive(true);
            switch (ItemType)
            {
                case 0:
                    ItemAddNum.text = "额外赠送" + addNum + "金币";
                    break;
                case 1:
                    ItemAddNum.text = "额外赠送" + addNum + "银币";
                    break;
                default:
                    break;
            }
        }
        else
        {
            ItemAddSprite.gameObject.SetActive(false);
        }
        switch (ItemType)
        {
            case 0:
                // Type 0 then replaces the bonus set above according to the first-purchase flag.
                GoldViewItemRefresh();
                break;
            case 1:
                FirstBuyIcon.gameObject.SetActive(false);
                break;
            case 2:
                FirstBuyIcon.gameObject.SetActive(false);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Called from Init for type 0 and after each successful payment.
    /// </summary>
    void GoldViewItemRefresh()
    {
        // A value above 0 means this index was bought before, so its bonus switches to
        // GoldView_AddNum2 for this index.
        if (GlobalGameDate.GameFristBuyGolds[ItemIndex] > 0)
        {
            FirstBuyIcon.gameObject.SetActive(false);
            if (ItemType==0)
            {
                curAddNum = GameGoldSliverShopControler.GoldView_AddNum2[ItemIndex];
                switch (ItemType)
                {
                    case 0:
                        ItemAddNum.text = "额外赠送" + curAddNum + "金币";
                        break;
                    case 1:
                        ItemAddNum.text = "额外赠送" + curAddNum + "银币";
                        break;
                    default:
                        break;
                }
            }
            if (curAddNum > 0)
            {
                ItemAddSprite.gameObject.SetActive(true);
            }
            else
            {
                ItemAddSprite.gameObject.SetActive(false);
            }
        }
        else
        {
            // Not yet bought: the first-purchase icon and the bonus label set in Init are shown,
            // unless PaySDKType_UsePaySure hides the bonus label.
            FirstBuyIcon.gameObject.SetActive(true);
            ItemAddSprite.gameObject.SetActive(true);

                if (ItemType==0 && MiPayControler.PaySDKType_UsePaySure)
                {
                
                    ItemAddSprite.gameObject.SetActive(false);
                }
        }
    }

    /// <summary>
    /// Success callback named in the MiPay call.
    /// </summary>
    void MiPayOK()
    {
         Debug.Log("购买金币成功");

         // Uses curAddNum from before the refresh below, so the first purchase grants the Init
         // bonus and later ones the GoldView_AddNum2 bonus. E.g. Num 60, first bonus 30 and later
         // bonus 10 give 90 and then 70.
         int AddGlod = curNum;
         if (GlobalGameDate.GameFristBuyGolds[ItemIndex] == 0)
         {
             GlobalGameDate.GameFristBuyGolds[ItemIndex] = 1;
         }
         AddGlod += curAddNum;
         GlobalGameDate.Game_Crystal = GlobalGameDate.Game_Crystal + AddGlod;
         // Saved before the view refresh, so the new balance and the first-purchase flag are
         // stored together.
         GlobalGameDate.SaveGold();
         GoldViewItemRefresh();
    }

    void MiPayFail()
    {
        Debug.Log("购买金币失败");
    }

    /// <summary>
    /// Each ItemIndex from 0 to 4 maps to its own product code and payPrece and payName entry (10,
    /// 13, 11, 14, 16). Any other index sends no payment. The last array entry is the total amount
    /// granted, count plus bonus.
    /// </summary>
    void BuyGold()
    {
        switch (ItemIndex)
        {
            case 0:
                gameGui.MiPay.MiPay(new string[] { "BP00000011",
                                                    MiPayControler.payPrece[10].ToString(), 
                                                    MiPayControler.payName[10] ,
                                                    (curNum + curAddNum).ToString()},
                                                    gameObject, "MiPayOK", "MiPayFail");
                break;
            case 1:
                gameGui.MiPay.MiPay(new string[] { "BP00000014",
                                                    MiPayControler.payPrece[13].ToString(), 
                                                    MiPayControler.payName[13] ,
                                                    (curNum + curAddNum).ToString()},
                                                    gameObject, "MiPayOK", "MiPayFail");
                break;
            case 2:
                gameGui.MiPay.MiPay(new string[] { "BP00000012",
                                                    MiPayControler.payPrece[11].ToString(), 
                                                    MiPayControler.payName[11] ,
                                                    (curNum + curAddNum).ToString()},
                                                    gameObject, "MiPayOK", "MiPayFail");
                break;
            case 3:
                gameGui.MiPay.MiPay(new string[] { "BP00000015",
                                                    MiPayControler.payPrece[14].ToString(), 
                                                    MiPayControler.payName[14] ,
                                                    (curNum + curAddNum).ToString()},
                                                    gameObject, "MiPayOK", "MiPayFail");
                break;
            case 4:
                gameGui.MiPay.MiPay(new string[] { "BP00000017",
                                                    MiPayControler.payPrece[16].ToString(), 
                                                    MiPayControler.payName[16] ,
                                                    (curNum + curAddNum).ToString()},
                                                    gameObject, "MiPayOK", "MiPayFail");
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// OK turns the panel and this item back on, then opens the screen for buying more
    /// Game_Crystal.
    /// </summary>
    void UI_SureDialog_ResultOK()
    {
        CTools.SetBoxCollider(parentControler.gameObject, true);
        CTools.SetButtonCanOnClick(parentControler.gameObject, true);

        CTools.SetBoxCollider(gameObject, true);
        gameGui.ShowGameGoldNotEnough(parentControler.gameObject);
    }
    /// <summary>
    /// Cancel also turns the top bar buttons back on, which BuySliver and BuyEnergy switched off.
    /// </summary>
    void UI_SureDialog_ResultCancel()
    {
        CTools.SetBoxCollider(parentControler.gameObject, true);
        CTools.SetButtonCanOnClick(parentControler.gameObject, true);

        CTools.SetBoxCollider(gameObject, true);
        gameGui.ShowTopData.SetButtonCanOnClick(true);
    }

    void BuySliver()
    {
        // Price and balance share the Game_Crystal unit; the player can spend down to exactly 0.
        if (GlobalGameDate.Game_Crystal >= curPrice)
        {
            GlobalGameDate.Game_Crystal = GlobalGameDate.Game_Crystal - curPrice;
            // Records the amount spent as an analytics event, and CheckActOver_Pet5 is also passed
            // the amount.
            GameTalkingData.getInstance().OnEvent("UseGolds", "GoldsNum", curPrice, "GoldsType", "购买银币");
            GameNewYearGiftControler.CheckActOver_Pet5(curPrice);
            GlobalGameDate.Game_Gold = GlobalGameDate.Game_Gold + (curNum + curAddNum);
            GlobalGameDate.SaveGold();
        }
        else
        {
            // Disables the panel, its buttons and the top bar until a dialog callback enables them
            // again.
            CTools.SetBoxCollider(parentControler.gameObject, false);
            CTools.SetButtonCanOnClick(parentControler.gameObject, false);
            gameGui.ShowTopData.SetButtonCanOnClick(false);
            gameGui.UI_SureBuy(gameObject, 50, "金币不足！是否购买？", 100, "UI_SureDialog_ResultOK", "UI_SureDialog_ResultCancel");
        }
    }

    void BuyEnergy()
    {

        if (GlobalGameDate.Game_Crystal >= curPrice)
        {
            GlobalGameDate.Game_Crystal = GlobalGameDate.Game_Crystal - curPrice;
            GameTalkingData.getInstance().OnEvent("UseGolds", "GoldsNum", curPrice, "GoldsType", "购买精力");
            GameNewYearGiftControler.CheckActOver_Pet5(curPrice);

             // Adds curNum to the good at index curAddNum, e.g. count 3 with index 1 adds 3 to
             // GameEnergyGood[1].
             GlobalGameDate.GameEnergyGood[curAddNum] += curNum;                            
            GlobalGameDate.SaveGold();
            // Goods are saved separately from the currency, and the panel then redraws its energy
            // view.
            GlobalGameDate.SaveGoods();
            parentControler.EnergyViewRefrash();
        }
        else
        {
            CTools.SetBoxCollider(parentControler.gameObject, false);
            CTools.SetButtonCanOnClick(parentControler.gameObject, false);
            gameGui.ShowTopData.SetButtonCanOnClick(false);
            // Same dialog as BuySliver, but the text comes from the localization key
            // Server_Player.GoldNotEnough and the dialog is called with 300 instead of 100.
            gameGui.UI_SureBuy(gameObject, 50, Localization.Get(Server_Player.GoldNotEnough/*"金币不足！是否购买？"*/), 300, "UI_SureDialog_ResultOK", "UI_SureDialog_ResultCancel");
        }

    }

    void OnBuyOnClick(GameObject button)
    {
        switch (ItemType)
        {
            case 0:
                BuyGold();
                break;
            case 1:
                BuySliver();
                break;
            case 2:
                BuyEnergy();
                break;
            default:
                break;
        }
    }

    void Update()
    {

    }
}
