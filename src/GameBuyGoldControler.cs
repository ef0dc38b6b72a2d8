/*
 * Runs the gold gift packs, which come in four kinds (first purchase, level, flash and hot sale),
 * each with a manual ID from 0 to 3 and an auto ID from 4 to 7. The static Show*Gift methods pick
 * one pack from GlobalGameDate flags, create its prefab, set TypeID and CobjControler, and lock
 * the caller's clicks. Start wires the buttons and calls InitStart, which closes auto packs at
 * once. Shop_Buy sends a payment whose success runs GameGoldSliverShopControler.MiPayOK_Result.
 * Depending on the caller's components, Close lets a map start the game or a game run carry on,
 * then destroys the panel at frame end.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class GameBuyGoldControler : MonoBehaviour
{
    /// <summary>
    /// Pack kind from the constants below. InitStart, Close and Shop_Buy branch on it, so it must
    /// be set before Start runs.
    /// </summary>
    public int TypeID;                      //编号选择
    public UIEventListener Button_Exit;			        //退出按钮
    public UIEventListener[] Button_Buy;			    //购买
    /// <summary>
    /// IDs 0 to 3 are manual packs that stay open until the player leaves; 4 to 7 are the matching
    /// auto packs, which InitStart closes as soon as they start.
    /// </summary>
    public const int TypeID_First = 0;
    public const int TypeID_Level = 1;
    public const int TypeID_Flash = 2;
    public const int TypeID_HotSale = 3;

    public const int TypeID_FirstAuto = 4;
    public const int TypeID_HotSaleAuto = 5;
    public const int TypeID_FlashAuto = 6;
    public const int TypeID_LevelAuto = 7;

    public UILabel GiftPriceDesc;            //礼包内容描述

    /// <summary>
    /// Panel that opened this pack. The Show*Gift method that set it turned its clicks off, and
    /// Close turns them back on.
    /// </summary>
    [HideInInspector]
    public GameObject CobjControler;
    Animator anim;
    GameGUIControler gameGui;
    /// <summary>
    /// When true, the next Close skips StartGameReady on a map caller; Close always resets it, so
    /// the skip lasts for a single close.
    /// </summary>
    public static bool NotShowNext = false;
    /// <summary>
    /// gameGui has to be assigned before InitStart, which may call Close at once for auto packs.
    /// </summary>
    void Start()
    {
        Button_Exit.onClick = Shop_Exit;
        for (int i = 0; i < Button_Buy.Length; i++)
        {
            Button_Buy[i].onClick = Shop_Buy;
        }
        gameGui = GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
        anim = GetComponent<Animator>();

        InitStart();
    }
    /// <summary>
    /// Sets the description font by payment mode. An auto pack exits right away through the
    /// exit-button path, so Close runs during Start with a non-null button.
    /// </summary>
    public void InitStart()
    {
        gameGui = GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
        for (int i = 0; i < Button_Buy.Length; i++)
        {
            UIAnimationButton m_Anim = Button_Buy[i].GetComponent<UIAnimationButton>();
        }
        UISprite childSprite = Button_Exit.GetComponentInChildren<UISprite>();
        if (GameGoldSliverShopControler.GiftBuyTypeID == 1)
        {
            childSprite.spriteName = "GameRunOver_X";
        }
        else
        {
            childSprite.spriteName = "GameRunOver_X";
        }

        //下方关于礼包的描述
        if (GiftPriceDesc != null)
        {
            if (MiPayControler.PaySDKType_UsePaySure == true)
            {
                GiftPriceDesc.fontSize = 25;
            }
            else
            {
                GiftPriceDesc.fontSize = 20;
            }
            switch (TypeID)
            {
                case TypeID_First:
                case TypeID_FirstAuto:
                    {
                        break;
                    }
                case TypeID_Level:
                case TypeID_LevelAuto:
                    {
                        break;
                    }
                case TypeID_Flash:
                case TypeID_FlashAuto:
                    {
                        break;
                    }
                case TypeID_HotSale:
                case TypeID_HotSaleAuto:
                    {
                        break;
                    }
            }
        }
        // Auto packs never wait for input; closing here hands control straight back to the caller
        // through Close.
        if (TypeID == TypeID_FirstAuto ||
            TypeID == TypeID_FlashAuto ||
            TypeID == TypeID_HotSaleAuto ||
            TypeID == TypeID_LevelAuto)
        {
            Shop_Exit(Button_Exit.gameObject);
        }
    }
    /// <summary>
    /// Destruction is queued first but only happens at frame end, so everything below still runs on
    /// a live object. A map caller gets InitSize and, unless NotShowNext is set, StartGameReady. A
    /// game-run caller gets UI_SureDialog_ResultCancel, the same as a declined dialog.
    /// </summary>
    public void Close(GameObject button)
    {
        StartCoroutine(CloseGameObject());
        if (CobjControler != null)
        {
            CTools.SetButtonCanOnClick(CobjControler, true);
            CTools.SetBoxCollider(CobjControler, true);
            GameMapControler m_GameMap = CobjControler.GetComponent<GameMapControler>();
            if (m_GameMap != null)
            {
                m_GameMap.InitSize();
                if (NotShowNext == false) //如果点击购买英雄转圈圈界面后，暂时点关闭 直接进游戏吧
                {
                    m_GameMap.StartGameReady();
                }
            }
            GameRunControler m_GameRun = CobjControler.GetComponent<GameRunControler>();
            if (m_GameRun != null)
            {
                m_GameRun.UI_SureDialog_ResultCancel(); //相当于 没有点击
            }

        }
        NotShowNext = false;
        gameGui.ShowTopData.SetButtonCanOnClick(true);
        // A null button means a completed payment, so the shop is reopened only after a user exit
        // from a first pack whose caller carries the gold/silver shop component.
        if (button != null)
        {
            switch (TypeID)
            {
                case TypeID_First:
                case TypeID_FirstAuto:
                    {
                        if (CobjControler != null)
                        {
                            GameGoldSliverShopControler m_GameMap = CobjControler.GetComponent<GameGoldSliverShopControler>();
                            if (m_GameMap != null)
                            {
                                gameGui.ShowGameGlodSliverShop(3);
                            }
                        }
                        break;
                    }
            }
        }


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
    /// Payment success callback, reached by name from Shop_Buy. The reward is handled by
    /// GameGoldSliverShopControler.MiPayOK_Result, and Close(null) then skips the shop reopen that
    /// a user exit would trigger.
    /// </summary>
    void MiPayOK(string paycode)
    {
        GameGoldSliverShopControler.MiPayOK_Result(paycode);
        Close(null);
    }
    /// <summary>
    /// Also the cancel path: it only re-enables the collider that Shop_Buy turned off.
    /// </summary>
    void MiPayFail(string paycode)//取消的时候也需要重新计算
    {
        CTools.SetBoxCollider(gameObject, true);
        Debug.Log("payCode 失败:" + paycode);
    }
    /// <summary>
    /// Results of the free-build notice from Shop_Buy, named as strings there; either one unlocks
    /// the panel.
    /// </summary>
    void UI_SureDialog_ResultOK()
    {
        CTools.SetBoxCollider(gameObject, true);
    }
    void UI_SureDialog_ResultCancel()
    {
        CTools.SetBoxCollider(gameObject, true);
    }
    /// <summary>
    /// The free build only shows a notice. Otherwise the panel's collider is turned off until
    /// MiPayOK or MiPayFail, and a four-string request goes out: product code, price, name and a
    /// fixed value. First, Level, Flash and HotSale read table indices 17 to 20 in that order, and
    /// each auto ID reuses its manual pack's product code and price index. An ID outside 0 to 7
    /// sends nothing and leaves the collider on.
    /// </summary>
    private void Shop_Buy(GameObject button)
    {
        if (MiPayControler.PaySDKType_Free == true)
        {
            gameGui.UI_SureBuy(gameObject,28, "亲！此版本为免费体验版，暂不支持充值哦！", 100, "UI_SureDialog_ResultOK", "UI_SureDialog_ResultCancel");//28 属于MiPay
        }
        else
        {
            switch (TypeID)
            {
                case TypeID_First:
                    {
                        //弹出购买
                        CTools.SetBoxCollider(gameObject, false);
                        string[] paras = new string[4];
                        paras[0] = "BP00000018";
                        paras[1] = MiPayControler.payPrece[17].ToString();
                        paras[2] = MiPayControler.payName[17].ToString();
                        paras[3] = "588";
                        gameGui.MiPay.MiPay(paras, gameObject, "MiPayOK", "MiPayFail");
                    }
                    break;
                case TypeID_Level:
                    {
                        //弹出购买
                        CTools.SetBoxCollider(gameObject, false);
                        string[] paras = new string[4];
                        paras[0] = "BP00000019";
                        paras[1] = MiPayControler.payPrece[18].ToString();
                        paras[2] = MiPayControler.payName[18].ToString();
                        paras[3] = "0";
                        gameGui.MiPay.MiPay(paras, gameObject, "MiPayOK", "MiPayFail");
                    }
                    break;
                case TypeID_Flash:
                    {
                        //弹出购买
                        CTools.SetBoxCollider(gameObject, false);
                        string[] paras = new string[4];
                        paras[0] = "BP00000020";
                        paras[1] = MiPayControler.payPrece[19].ToString();
                        paras[2] = MiPayControler.payName[19].ToString();
                        paras[3] = "0";
                        gameGui.MiPay.MiPay(paras, gameObject, "MiPayOK", "MiPayFail");
                    }
                    break;
                case TypeID_HotSale:
                    {
                        //弹出购买
                        CTools.SetBoxCollider(gameObject, false);
                        string[] paras = new string[4];
                        paras[0] = "BP00000021";
                        paras[1] = MiPayControler.payPrece[20].ToString();
                        paras[2] = MiPayControler.payName[20].ToString();
                        paras[3] = "288";
                        gameGui.MiPay.MiPay(paras, gameObject, "MiPayOK", "MiPayFail");
                    }
                    break;
                case TypeID_FirstAuto:
                    {
                        //弹出购买
                        CTools.SetBoxCollider(gameObject, false);
                        string[] paras = new string[4];
                        paras[0] = "BP00000018";
                        paras[1] = MiPayControler.payPrece[17].ToString();
                        paras[2] = MiPayControler.payName[25].ToString();
                        paras[3] = "588";
                        gameGui.MiPay.MiPay(paras, gameObject, "MiPayOK", "MiPayFail");
                    }
                    break;
                case TypeID_HotSaleAuto:
                    {
                        //弹出购买
                        CTools.SetBoxCollider(gameObject, false);
                        string[] paras = new string[4];
                        paras[0] = "BP00000021";
                        paras[1] = MiPayControler.payPrece[20].ToString();
                        paras[2] = MiPayControler.payName[20].ToString();
                        paras[3] = "288";
                        gameGui.MiPay.MiPay(paras, gameObject, "MiPayOK", "MiPayFail");
                    }
                    break;
                case TypeID_FlashAuto:
                    {
                        //弹出购买
                        CTools.SetBoxCollider(gameObject, false);
                        string[] paras = new string[4];
                        paras[0] = "BP00000020";
                        paras[1] = MiPayControler.payPrece[19].ToString();
                        paras[2] = MiPayControler.payName[19].ToString();
                        paras[3] = "0";
                        gameGui.MiPay.MiPay(paras, gameObject, "MiPayOK", "MiPayFail");
                    }
                    break;
                case TypeID_LevelAuto:
                    {
                        //弹出购买
                        CTools.SetBoxCollider(gameObject, false);
                        string[] paras = new string[4];
                        paras[0] = "BP00000019";
                        paras[1] = MiPayControler.payPrece[18].ToString();
                        paras[2] = MiPayControler.payName[18].ToString();
                        paras[3] = "0";
                        gameGui.MiPay.MiPay(paras, gameObject, "MiPayOK", "MiPayFail");
                    }
                    break;
            }
        }


    }

    /// <summary>
    /// Escape or the menu key acts as the exit button, but only while that button is clickable.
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
    /// <summary>
    /// With isGameRun true, always shows the manual first pack. Otherwise it tries the auto packs
    /// in a fixed order: the first pack if it has not been bought and GameGiftsOpen[8] is 2, then
    /// hot sale [9], level [11] and flash [10].
    /// </summary>
    public static bool ShowGameFirstGift(GameGUIControler gameGui,GameObject m_obj,bool isGameRun)
    {
        GameObject m_Obj = null;
        GameBuyGoldControler bg=null;
        if (isGameRun == true)
        {
            m_Obj = gameGui.CreateGUIPrefab(10);//选择礼包1弹出
            bg = m_Obj.GetComponent<GameBuyGoldControler>();
            bg.TypeID = TypeID_First;
        }
        else
        {
            // For example, if BuyFirstGift is true and both [9] and [11] are 2, the hot sale pack
            // wins because it is checked before level.
            if (GlobalGameDate.BuyFirstGift == false && GlobalGameDate.GameGiftsOpen[8] == 2)
            {
                m_Obj = gameGui.CreateGUIPrefab(10);//选择礼包1弹出
                bg = m_Obj.GetComponent<GameBuyGoldControler>();
                bg.TypeID = TypeID_FirstAuto;
            }
            else if (GlobalGameDate.GameGiftsOpen[9] == 2)
            {
                m_Obj = gameGui.CreateGUIPrefab(142);
                bg = m_Obj.GetComponent<GameBuyGoldControler>();
                bg.TypeID = TypeID_HotSaleAuto;
            }
            else if (GlobalGameDate.GameGiftsOpen[11] == 2)
            {
                m_Obj = gameGui.CreateGUIPrefab(140);
                bg = m_Obj.GetComponent<GameBuyGoldControler>();
                bg.TypeID = TypeID_LevelAuto;
            }
            else if (GlobalGameDate.GameGiftsOpen[10] == 2)
            {
                m_Obj = gameGui.CreateGUIPrefab(141);
                bg = m_Obj.GetComponent<GameBuyGoldControler>();
                bg.TypeID = TypeID_FlashAuto;
            }
        }
        // When no flag matched, nothing is created and the caller stays clickable. Otherwise the
        // caller is locked and stored so that Close can unlock it.
        if (m_Obj != null)
        {
            CTools.SetButtonCanOnClick(m_obj, false);
            bg.CobjControler = m_obj;
            return true;
        }
        return false;
    }
    /// <summary>
    /// Same fallbacks as ShowGameFirstGift outside a game run, except that the level pack [11] is
    /// tried first, then first, hot sale and flash; only auto IDs result.
    /// </summary>
    public static bool ShowGameLevelGift(GameGUIControler gameGui, GameObject m_obj)
    {
        GameObject m_Obj = null;
        GameBuyGoldControler bg = null;
        if (GlobalGameDate.GameGiftsOpen[11] == 2)
        {
            m_Obj = gameGui.CreateGUIPrefab(140);
            bg = m_Obj.GetComponent<GameBuyGoldControler>();
            bg.TypeID = TypeID_LevelAuto;
        }
        else if (GlobalGameDate.BuyFirstGift == false && GlobalGameDate.GameGiftsOpen[8] == 2)
        {
            m_Obj = gameGui.CreateGUIPrefab(10);//选择礼包1弹出
            bg = m_Obj.GetComponent<GameBuyGoldControler>();
            bg.TypeID = TypeID_FirstAuto;
        }
        else if (GlobalGameDate.GameGiftsOpen[9] == 2)
        {
            m_Obj = gameGui.CreateGUIPrefab(142);
            bg = m_Obj.GetComponent<GameBuyGoldControler>();
            bg.TypeID = TypeID_HotSaleAuto;
        }
        else if (GlobalGameDate.GameGiftsOpen[10] == 2)
        {
            m_Obj = gameGui.CreateGUIPrefab(141);
            bg = m_Obj.GetComponent<GameBuyGoldControler>();
            bg.TypeID = TypeID_FlashAuto;
        }
        if (m_Obj != null)
        {
            CTools.SetButtonCanOnClick(m_obj, false);
            bg.CobjControler = m_obj;
            return true;
        }
        return false;
    }
    /// <summary>
    /// Tries the flash pack [10] first, then first, hot sale and level; only auto IDs result.
    /// </summary>
    public static bool ShowGameFlashGift(GameGUIControler gameGui, GameObject m_obj)
    {
        GameObject m_Obj = null;
        GameBuyGoldControler bg = null;
        if (GlobalGameDate.GameGiftsOpen[10] == 2)
        {
            m_Obj = gameGui.CreateGUIPrefab(141);
            bg = m_Obj.GetComponent<GameBuyGoldControler>();
            bg.TypeID = TypeID_FlashAuto;
        }
        else if (GlobalGameDate.BuyFirstGift == false && GlobalGameDate.GameGiftsOpen[8] == 2)
        {
            m_Obj = gameGui.CreateGUIPrefab(10);//选择礼包1弹出
            bg = m_Obj.GetComponent<GameBuyGoldControler>();
            bg.TypeID = TypeID_FirstAuto;
        }
        else if (GlobalGameDate.GameGiftsOpen[9] == 2)
        {
            m_Obj = gameGui.CreateGUIPrefab(142);
            bg = m_Obj.GetComponent<GameBuyGoldControler>();
            bg.TypeID = TypeID_HotSaleAuto;
        }
        else if (GlobalGameDate.GameGiftsOpen[11] == 2)
        {
            m_Obj = gameGui.CreateGUIPrefab(140);
            bg = m_Obj.GetComponent<GameBuyGoldControler>();
            bg.TypeID = TypeID_LevelAuto;
        }
        if (m_Obj != null)
        {
            CTools.SetButtonCanOnClick(m_obj, false);
            bg.CobjControler = m_obj;
            return true;
        }
        return false;
    }
    /// <summary>
    /// With isGameRun, shows the manual hot sale pack unconditionally. Otherwise it tries hot sale
    /// [9] first, then first, level and flash, all as auto IDs.
    /// </summary>
    public static bool ShowGameHotSaleGift(GameGUIControler gameGui, GameObject m_obj, bool isGameRun)
    {
        GameObject m_Obj = null;
        GameBuyGoldControler bg = null;
        if (isGameRun == true)
        {
            m_Obj = gameGui.CreateGUIPrefab(142);
            bg = m_Obj.GetComponent<GameBuyGoldControler>();
            bg.TypeID = TypeID_HotSale;
        }
        else
        {
            if (GlobalGameDate.GameGiftsOpen[9] == 2)
            {
                m_Obj = gameGui.CreateGUIPrefab(142);
                bg = m_Obj.GetComponent<GameBuyGoldControler>();
                bg.TypeID = TypeID_HotSaleAuto;
            }
            else if (GlobalGameDate.BuyFirstGift == false && GlobalGameDate.GameGiftsOpen[8] == 2)
            {
                m_Obj = gameGui.CreateGUIPrefab(10);//选择礼包1弹出
                bg = m_Obj.GetComponent<GameBuyGoldControler>();
                bg.TypeID = TypeID_FirstAuto;
            }
            else if (GlobalGameDate.GameGiftsOpen[11] == 2)
            {
                m_Obj = gameGui.CreateGUIPrefab(140);
                bg = m_Obj.GetComponent<GameBuyGoldControler>();
                bg.TypeID = TypeID_LevelAuto;
            }
            else if (GlobalGameDate.GameGiftsOpen[10] == 2)
            {
                m_Obj = gameGui.CreateGUIPrefab(141);
                bg = m_Obj.GetComponent<GameBuyGoldControler>();
                bg.TypeID = TypeID_FlashAuto;
            }
        }
        if (m_Obj != null)
        {
            CTools.SetButtonCanOnClick(m_obj, false);
            bg.CobjControler = m_obj;
            return true;
        }
        return false;
    }
}
