/*
 * Runs a shop panel of four gold packs; each row shows an icon, the gold (and any silver) granted,
 * a first-purchase marker and a price. A buy button starts a payment through gameGui.MiPay, which
 * names this object and the methods MiPayOK and MiPayFail as callbacks. curryInt holds the pending
 * pack (1-based) between the request and the callback and blocks new purchases meanwhile. A
 * successful payment credits gold, doubled on a pack's first purchase, and saves it.
 */
using UnityEngine;
using System.Collections;

public class GameGoodsShopControler : MonoBehaviour
{
    public UIEventListener Button_Exit;
    private GameGUIControler gameGui;
    public UIEventListener[] Button_Buy;
    public UILabel[] GoodsInfo;
    public UILabel[] GoodsFirst;
    public UILabel[] GoodsPriceInfo;
    public UISprite[] GoodsIcon;
    [HideInInspector]
    public GameObject CobjControler = null;
	
    /// <summary>
    /// Displayed price for each pack, indexed like the rows of shopGoods.
    /// </summary>
    private int[] shopGoodsSprice = new int[] { 6, 8, 10, 15 };
    /// <summary>
    /// Each row is {gold, silver} for one pack. Silver is 0 in every row, so the labels show gold
    /// only.
    /// </summary>
    private int[,] shopGoods = new int[,] { { 140, 0 }, { 240, 0 }, { 400, 0 }, { 700, 0 } };
    /// <summary>
    /// 1-based index of the pack waiting for a payment result; 0 means none is pending.
    /// </summary>
    private int curryInt = 0;
    // Use this for initialization
    void Start()
    {
        gameGui = GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
        InitStart();
    }

    public void InitStart()
    {
        addListionHandle();
    }

    private void addListionHandle()
    {
        Button_Exit.onClick = Shop_Exit;
        // Rows are indexed by button position, so Button_Buy must not hold more than four entries.
        for (int i = 0; i < Button_Buy.Length; i++)
        {
            Button_Buy[i].onClick = Shop_Buy;

            int m_colddiamond = shopGoods[i, 0];
            int m_coldmoney = shopGoods[i, 1];
            int m_Price = shopGoodsSprice[i];

            showGoodsInfo(i, m_colddiamond, m_coldmoney, m_Price);
        }
    }

    public void openGoldShop(GameObject button)
    {

    }

    private void Shop_Buy(GameObject button)
    {
        for (int i = 1; i <= 6; i++)
        {
            // A button named Button_Get2 selects pack 2. The check on curryInt ignores presses
            // while a payment is pending.
            if (button.name == "Button_Get" + i && curryInt == 0)
            {
                curryInt = i;
                butGoodPay(i);
            }
        }
    }

    private void MiPayOK()
    {
        Debug.Log("payCode11  payCode12 payCode13 payCode14 成功");

        // curryInt is 1-based, hence the -1 when reading the tables.
        int m_colddiamond = shopGoods[curryInt - 1, 0];
        int m_coldmoney = shopGoods[curryInt - 1, 1];
        int m_Price = shopGoodsSprice[curryInt - 1];

        // A pack's first purchase doubles its gold, so pack 2 grants 480 instead of 240. The flag
        // is set before the row is redrawn, so the first-buy marker disappears.
        if (GlobalGameDate.GameFristBuyGolds[curryInt - 1] == 0)
        {
            GlobalGameDate.GameFristBuyGolds[curryInt - 1] = 1;
            showGoodsInfo(curryInt - 1, m_colddiamond, m_coldmoney, m_Price);
            m_colddiamond = m_colddiamond * 2;
        }

        buyGood(m_colddiamond, m_coldmoney);

        // Cleared so the next purchase can start.
        curryInt = 0;
    }

    private void MiPayFail()
    {
        Debug.Log("payCode11  payCode12 payCode13 payCode14 失败");
        curryInt = 0;
    }


    private void butGoodPay(int i)
    {
        // Packs 1 to 4 map to payment table entries 10, 13, 11 and 14, in that order.
        if (i == 1)
        {
            gameGui.MiPay.MiPay(new string[] { "BP00000011", MiPayControler.payPrece[10].ToString(), MiPayControler.payName[10], "0" }, gameObject, "MiPayOK", "MiPayFail");
        }
        if (i == 2)
        {
            gameGui.MiPay.MiPay(new string[] { "BP00000014", MiPayControler.payPrece[13].ToString(), MiPayControler.payName[13], "0" }, gameObject, "MiPayOK", "MiPayFail");
        }
        if (i == 3)
        {
            gameGui.MiPay.MiPay(new string[] { "BP00000012", MiPayControler.payPrece[11].ToString(), MiPayControler.payName[11], "0" }, gameObject, "MiPayOK", "MiPayFail");
        }
        if (i == 4)
        {
            gameGui.MiPay.MiPay(new string[] { "BP00000015", MiPayControler.payPrece[14].ToString(), MiPayControler.payName[14], "0" }, gameObject, "MiPayOK", "MiPayFail");
        }
    }


    private void buyGood(int gold, int Silver)
    {
        GlobalGameDate.Game_Crystal += gold;
        GlobalGameDate.Game_Gold += Silver;
        GlobalGameDate.SaveGold();
    }

    private void showGoodsInfo(int i, int golds, int Silver, int rmbNum)
    {
        if (i == 0)
        {
            GoodsIcon[i].spriteName = "GameShop_Gold1";
        }
        else
            if (i == 1)
        {
            GoodsIcon[i].spriteName = "GameShop_Gold2";
        }
        else
                if (i == 2)
        {
            GoodsIcon[i].spriteName = "GameShop_Gold3";
        }
        else
                    if (i == 3)
        {
            GoodsIcon[i].spriteName = "GameShop_Gold4";
        }
        if (Silver == 0)
        {
            GoodsInfo[i].text = "金币" + golds;
        }
        else
        {
            GoodsInfo[i].text = "金币" + golds + "+银币" + Silver;
        }
        // Rows not yet bought show the first-buy marker and raise the info label by 14 to make
        // room for it.
        if (GlobalGameDate.GameFristBuyGolds[i] == 0)
        {
            GoodsInfo[i].transform.localPosition = CTools.getVector3(-77.2f, 14, 0);
            GoodsFirst[i].gameObject.SetActive(true);
        }
        else
        {
            GoodsInfo[i].transform.localPosition = CTools.getVector3(-77.2f, 0, 0);
            GoodsFirst[i].gameObject.SetActive(false);
        }
        // A price of 6 is shown as 6¥.
        GoodsPriceInfo[i].text = rmbNum.ToString() + "¥";
    }

    public void StartAnimOver(GameObject AnimCobj)
    {
    }

    IEnumerator CloseGameObject()
    {
        yield return new WaitForEndOfFrame();
        Destroy(gameObject);
    }

    /// <summary>
    /// Re-enables the opener's buttons, if set, and destroys the panel at the end of the frame.
    /// </summary>
    public void Shop_Exit(GameObject Cobj)
    {
        if (CobjControler != null)
        {
            CTools.SetButtonCanOnClick(CobjControler, true);
        }
        StartCoroutine(CloseGameObject());
    }
    void Update()
    {
    }
}
