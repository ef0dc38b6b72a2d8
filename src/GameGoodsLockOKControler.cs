/*
 * Shows a reward popup with up to three item slots, then credits those items to the saved player
 * data when the popup is dismissed. The opener calls Init with its own GameObject, the slot count,
 * a show-only flag, and per-slot type ids and counts. Start then lays out the slots from those
 * values. Dismissal, by the exit button or the Escape or Home key, goes through ExitOnClick. It
 * grants the items unless show-only is set, notifies the opener's lottery or run controller,
 * re-enables the opener's buttons and destroys the popup at the end of the frame.
 */
using UnityEngine;
using System.Collections;

public class GameGoodsLockOKControler : MonoBehaviour
{
    /// <summary>
    /// Number of slots shown and credited. It indexes TypeId, LockGoodsNum and the UI arrays, so it
    /// must not exceed their lengths; the id and count arrays hold three entries.
    /// </summary>
    public int TypeNum = 0;
    public UIEventListener Button_Exit;
    public UISprite[] GoodIcon;
    public NumberShow[] GoodNum;
    public UILabel GoodsName;
    public GameObject[] SetVisibleObj;
    [HideInInspector]
    public GameObject CobjControler = null;
    [HideInInspector]
    public bool OnlyShow = false;
    private GameGUIControler gameGui;
    private Animator anim;
    private int isClose = 0;
    [HideInInspector]
    private int[] TypeId = new int[3];
    [HideInInspector]
    private int[] LockGoodsNum = new int[3];

    private string[] CurGoodsShowName = new string[] {
        "效果：积分倍击增加1。",  //0 倍
        "效果：可使上下2行方块分离掉落。", //1 时空
        "效果：随机掉落10个方块。", //2 方块流星
        "效果：随机消除三行。", //3 行消
        "效果：使得下面3个方块都是I方块。", //4 升降棒
        "效果：消除产生额外积分。",//5 倍击
         "效果：可使全屏方块分离掉落。", //6 地动
        "效果：随机产生5个道具并立即生效。",  //7 天降
        "效果：产生3波大雪崩。", //8 雪崩
        "效果：增加25步或者25秒。", //9 魔珠
        "效果：使用后增加1点精力。", //10  1生命回复
        "效果：使用后增加5点精力。",//11   1生命回复
        "效果：使用后增加40点精力。",// 12 体力回复

        "可以在商城中购买各种道具。", //战斗中掉落道具获得解释
        "可以在准备界面购买道具。", //准备界面获得道具解释
        "效果：提升游戏中获得的积分、银币和经验。",
        "大幅提升获得的经验，同时“积分爆裂”道具效果*2。",
        "大幅提升获得的积分，同时符文关卡需求降低。"
    };

    // Use this for initialization
    void Start()
    {
        gameGui = GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
        anim = GetComponent<Animator>();
        Button_Exit.onClick = ExitOnClick;
        InitStart();
    }

    /// <summary>
    /// Reads the values Init stored, so Init has to run before Start.
    /// </summary>
    private void InitStart()
    {
        isClose = 0;
        if (gameGui != null)
        {
            gameGui.gameMusicContronler.PlayEffectSound(CMusicControler.ESoundType.Get_Award);
        }
        // Hides every slot first, so slots at or beyond TypeNum stay hidden.
        for (int i = 0; i < SetVisibleObj.Length; i++)
        {
            SetVisibleObj[i].SetActive(false);
        }
        float ftemp = 0;
        // Centres a row of slots spaced 200 apart around x = 0, using integer arithmetic. TypeNum
        // 3 gives -200, so slots sit at -200, 0 and 200. TypeNum 2 gives -100, so slots sit at
        // -100 and 100. TypeNum 1 gives 0.
        ftemp = -200 * (TypeNum - 1) / 2;
        for (int i = 0; i < TypeNum; i++)
        {
            SetVisibleObj[i].SetActive(true);
            SetVisibleObj[i].transform.localPosition = CTools.getVector3(ftemp + 200 * i, -69, 0);
            // The type id indexes the shared sprite-name table, so it must be a valid index there.
            GoodIcon[i].spriteName = GameReadyControler.CurGoodsSpriteName[TypeId[i]];
            GoodNum[i].SetNumber(LockGoodsNum[i]);
        }
    }
    public void Init(GameObject Cobj, int TempNum, bool isShow, int[] TempGoodsType, int[] TempGoodsNum)
    {
        CobjControler = Cobj;
        TypeNum = TempNum;
        OnlyShow = isShow;
        if (TypeId == null)
        {
            TypeId = new int[3];
            LockGoodsNum = new int[3];
        }
        CTools.ArrayCopy(TypeId, TempGoodsType);
        CTools.ArrayCopy(LockGoodsNum, TempGoodsNum);
    }

    void Update()
    {
        // The hardware back or home key closes the popup the same way as the button, but only
        // while CTools reports the exit button as clickable.
        if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Home))
        {
            if (CTools.GetCanOnClick(Button_Exit))
            {
                ExitOnClick(null);
            }
        }
    }

    private void ExitOnClick(GameObject button)
    {
        if (!OnlyShow)
        {
            // Each slot's type id picks where it is credited. Ids 0–5 go to GameGood[id], 6–9 to
            // GameMoneyGood[id - 6] (id 8 lands in index 2), and 10–12 to GameEnergyGood[id - 10].
            // Id 13 goes to Game_Crystal, 14 to Game_Gold and 15 to lottery times. Larger ids add
            // nothing.
            for (int i = 0; i < TypeNum; i++)
            {
                if (TypeId[i] <= 5)
                {
                    GlobalGameDate.GameGood[TypeId[i]] += LockGoodsNum[i];
                    GlobalGameDate.SaveGoods();
                }
                else
                    if (TypeId[i] <= 9)
                {
                    GlobalGameDate.GameMoneyGood[TypeId[i] - 6] += LockGoodsNum[i];
                }
                else
                        if (TypeId[i] <= 12)
                {
                    GlobalGameDate.GameEnergyGood[TypeId[i] - 10] += LockGoodsNum[i];
                    GlobalGameDate.SaveGoods();
                }
                else
                            if (TypeId[i] == 13)
                {
                    // Type 13 also raises the running total Count_Gold alongside the balance.
                    GlobalGameDate.Game_Crystal += LockGoodsNum[i];
                    GlobalGameDate.Count_Gold += LockGoodsNum[i];
                    GlobalGameDate.SaveGoods();
                    // The reward is reported to GameTalkingData only when either balance is at or
                    // below the amount the shop controllers return for argument 1. The report is
                    // tagged by whether the opener carries a lottery or a daily-task controller.
                    if (GlobalGameDate.Game_Crystal <= VPGoldShopControler.GetShopGoldCount(1) || GlobalGameDate.Game_Gold <= SilverGoldShopControler.GetShopSilverCount(1))
                    {
                        if (CobjControler != null)
                        {
                            GameLotteryControler gameLottery = CobjControler.GetComponent<GameLotteryControler>();
                            if (gameLottery != null)
                            {
                                GameTalkingData.getInstance().OnReward(LockGoodsNum[i], "抽奖获得");
                            }
                            GameDayTaskControler GameDayTask = CobjControler.GetComponent<GameDayTaskControler>();
                            if (GameDayTask != null)
                            {
                                GameTalkingData.getInstance().OnReward(LockGoodsNum[i], "任务获得");
                            }
                        }
                    }
                }
                else
                                if (TypeId[i] == 14)
                {
                    // Type 14 adds to Game_Gold and to the running total Count_Silver.
                    GlobalGameDate.Game_Gold += LockGoodsNum[i];
                    GlobalGameDate.Count_Silver += LockGoodsNum[i];
                    GlobalGameDate.SaveGoods();
                    if (GlobalGameDate.Game_Crystal <= VPGoldShopControler.GetShopGoldCount(1) || GlobalGameDate.Game_Gold <= SilverGoldShopControler.GetShopSilverCount(1))
                    {
                        if (CobjControler != null)
                        {
                            GameLotteryControler gameLottery = CobjControler.GetComponent<GameLotteryControler>();
                            if (gameLottery != null)
                            {
                                GameTalkingData.getInstance().OnEvent("GetSilver", "SilverNum", LockGoodsNum[i], "SilverType", "抽奖获得");
                            }
                            GameDayTaskControler GameDayTask = CobjControler.GetComponent<GameDayTaskControler>();
                            if (GameDayTask != null)
                            {
                                GameTalkingData.getInstance().OnEvent("GetSilver", "SilverNum", LockGoodsNum[i], "SilverType", "任务获得");
                            }
                        }
                    }
                }
                else
                                    if (TypeId[i] == 15)
                {
                    GlobalGameDate.GameLotterTimes += LockGoodsNum[i];
                }
                // Runs after every slot, whichever branch was taken.
                GlobalGameDate.SaveGold();
            } // end for
        }
        OnlyShow = false;
        if (CobjControler != null)
        {
            GameLotteryControler gameLottery = CobjControler.GetComponent<GameLotteryControler>();
            if (gameLottery != null)
            {
                // Only the first slot is passed back to the lottery, as its raw type id and count.
                gameLottery.GetOver(TypeId[0], LockGoodsNum[0]);
            }
            GameRunControler runControl = CobjControler.GetComponent<GameRunControler>();
            if (runControl != null)
            {
                // The run controller gets the first slot's id shifted by 6, the same offset used
                // for GameMoneyGood, so type 7 becomes index 1.
                runControl.GetMoneyGoods(TypeId[0] - 6, LockGoodsNum[0]);
				CAndroidAnaycControler.BugssceAddItem(TypeId[0] - 6,LockGoodsNum[0],"growth");				
            }
            
            
            // Re-enables clicks on the opener's buttons.
            CTools.SetButtonCanOnClick(CobjControler, true);
        }
        GameTeachLogic.CheckGameTeachConditionID(2);
        // gameGui is set in Start, so this line needs Start to have run.
        gameGui.ShowTopData.SetButtonCanOnClick(true);

        // Destruction is deferred to the end of the frame through CloseGameObject.
        StartCoroutine(CloseGameObject());
    }

    public void StartAnimOver(GameObject AnimCobj)
    {
        
    }

    /// <summary>
    /// Closes without crediting anything or notifying the opener.
    /// </summary>
    public void Close(GameObject AnimCobj)
    {
        StartCoroutine("CloseGameObject");
    }

    IEnumerator CloseGameObject()
    {
        yield return new WaitForEndOfFrame();
        Destroy(gameObject);
    }
}
