/*
 * Runs an in-game shop panel. On start it finds the GameGUI controller, wires the exit, gold-shop
 * and buy buttons, and fills each slot's icon, label and price from two parallel tables. A buy
 * click is matched to its slot by the button's object name. It then charges crystals from the
 * shared GlobalGameDate state, grants the goods, saves, and refreshes the balance labels. Exiting
 * re-enables the opener's buttons, then destroys this panel at the end of the frame.
 */
using UnityEngine;
using System.Collections;

public class GameShopControler : MonoBehaviour
{

    public UIEventListener Button_Exit;
    GameGUIControler gameGui;
    public UIEventListener[] Button_Buy;
    public UIEventListener Button_BuyGloble;
    public UIEventListener Button_BuySilver;
    public UILabel[] GoodsInfo;
    public UILabel[] GoodsPriceInfo;
    public UISprite[] GoodsIcon;
    public UILabel HasGoldLabel;
    public UILabel HasSilverLabel;
    /// <summary>
    /// Goods id for each slot: ids 10 to 12 are energy goods and 14 is gold.
    /// </summary>
    int[] shopGoods = new int[] { 10, 11, 12, 14, 14, 14 };
    /// <summary>
    /// Each row is {price in crystals, quantity} for the slot with the same index; for example,
    /// slot 3 costs 20 crystals for 5000 gold.
    /// </summary>
    int[,] shopGoodsNumPrice = new int[,] { { 10, 10 }, { 20, 5 }, { 30, 1 }, { 20, 5000 }, { 180, 50000 }, { 320, 100000 } };
    [HideInInspector]
    public GameObject CobjControler;
    // Use this for initialization
    void Start()
    {
        gameGui = GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
        InitStart();
    }
    public void StartAnimOver(GameObject AnimCobj)
    {

    }
    public void InitStart()
    {
        addListionHandle();

    }
    void addListionHandle()
    {
        Button_Exit.onClick = Shop_Exit;
        Button_BuyGloble.onClick = openGoldShop;
        // Button_Buy, GoodsInfo, GoodsPriceInfo and GoodsIcon must have no more entries than the
        // six table rows, or an index goes out of range.
        for (int i = 0; i < Button_Buy.Length; i++)
        {
            Button_Buy[i].onClick = Shop_Buy;
            int index = shopGoods[i];
            int num = shopGoodsNumPrice[i, 1];
            int price = shopGoodsNumPrice[i, 0];
            showGoodsInfo(i, index, num, price);
        }
        // Crystals are shown in the gold label and Game_Gold in the silver label.
        HasGoldLabel.text = GlobalGameDate.Game_Crystal.ToString();
        HasSilverLabel.text = GlobalGameDate.Game_Gold.ToString();
    }
    public void openGoldShop(GameObject button)
    {
        gameGui.GoldShophGame();

    }
    void Shop_Buy(GameObject button)
    {

        for (int i = 1; i <= 6; i++)
        {
            // Buy buttons must be named Button_Get1 to Button_Get6; for example, Button_Get3 maps
            // to row 2.
            if (button.name == "Button_Get" + i)
            {
                int index = i - 1;//获取商品索引
                // With 25 crystals, slot 2 (price 30) fails here and opens the gold shop instead.
                if ((int)GlobalGameDate.Game_Crystal >= shopGoodsNumPrice[index, 0])
                {
                    int goodsIndex = shopGoods[index];
                    int goodNum = shopGoodsNumPrice[index, 1];
                    GlobalGameDate.Game_Crystal -= shopGoodsNumPrice[index, 0];
                    buyGood(goodsIndex, goodNum);
                }
                else
                {
                    gameGui.GoldShophGame();
                }



            }
        }
    }
    void buyGood(int goodsIndex, int goodsNum)
    {
        // Ids 10 to 12 index GameEnergyGood 0 to 2; ids 13 and 14 also raise their running count
        // totals.
        if (goodsIndex > 9 && goodsIndex <= 12)
        {
            GlobalGameDate.GameEnergyGood[goodsIndex - 10] += goodsNum;
        }
        if (goodsIndex == 13)
        {
            GlobalGameDate.Game_Crystal += goodsNum;
            GlobalGameDate.Count_Gold += goodsNum;
        }
        if (goodsIndex == 14)
        {
            GlobalGameDate.Game_Gold += goodsNum;
            GlobalGameDate.Count_Silver += goodsNum;
        }
        //保存
        GlobalGameDate.SaveGold();
        GlobalGameDate.SaveGoods();
        GlobalGameDate.SaveSignIn();
        HasGoldLabel.text = GlobalGameDate.Game_Crystal.ToString();
        HasSilverLabel.text = GlobalGameDate.Game_Gold.ToString();
    }

    // 显示商品信息
    void showGoodsInfo(int i, int index, int num, int price)
    {
        if (index == 14)
        {
            // Only quantities above 50000 get GameShop_Buy4, so slot 4's 50000 uses GameShop_Buy3.
            if (num > 50000)
            {
                GoodsIcon[i].spriteName = "GameShop_Buy4";
            }
            else
            {
                GoodsIcon[i].spriteName = "GameShop_Buy3";
            }
        }
        else
        {
            GoodsIcon[i].spriteName = GameReadyControler.CurGoodsSpriteName[index];
        }

        GoodsInfo[i].text = GameReadyControler.CurGoodsShowName[index] + "+" + num;
        GoodsPriceInfo[i].text = price.ToString();

    }
    void Shop_Exit(GameObject button)
    {
        // CobjControler is set by whoever opened the shop; null skips re-enabling.
        if (CobjControler != null)
        {
            CTools.SetButtonCanOnClick(CobjControler, true);
        }

        StartCoroutine(CloseGameObject());
    }
    IEnumerator CloseGameObject()
    {
        // Destruction is deferred until the current frame has finished rendering.
        yield return new WaitForEndOfFrame();
        Destroy(gameObject);
    }
    void Update()
    {

    }
}
