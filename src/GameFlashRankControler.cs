/*
 * Runs the pre-game screen for a timed score mode. It shows the player's best-score tier, what is
 * needed for the next tier, a horizontal friend ranking strip, friend and world ranking lists, and
 * the item selection bar. Start wires the button listeners and calls Init. Init rebuilds all of
 * that from GlobalGameDate and Server_Player, and the world list may arrive later through the
 * GetNetWorkRankList coroutine. StartButtonOnClick checks energy and missing items and may charge
 * silver, then hands off to StartGameOK, which consumes items and energy and opens the load
 * screen. Update runs a countdown label, a short delayed popup check and the back-key exit.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// NGUI controller for the ranking and item-selection screen; its popups call back into it through
/// UI_SureBuy callback names and through objects whose TargetName is set to this object's name.
/// </summary>
public class GameFlashRankControler : MonoBehaviour {
    public UIEventListener addFriend;
    public	UIEventListener NextButton;
	public	UIEventListener StartButton;
	public	UIEventListener ExitButton;
    public UIEventListener[] GetRewardButton;
    public UIEventListener RewardRuleButton;
    public UIEventListener GoodsTeachButton;
    public UISprite RewardRuleBg;
    public UISprite GoodsTeachBg;
    public UILabel MaxScore;
    public UISprite CurLevelBg1;
    public UISprite CurLevelBg2;
    public UISprite CurLevelBg3;
    public GameObject AnimCanGetGift;
    public UISprite NextLevelSprite;
    public UISprite NextLevelSpriteMax;
    public UILabel NextLevelScore1;
    public UILabel NextLevelScore2;

    public GameObject AnimCanShowAddFriend;

    public GameObject[] LimitObj;
    public UILabel ShowLimitNum;
    public UILabel ShowDayTime;

    public GameFlashRankItem parentItem;
    public UIBetterGrid parentGrid;
    /// <summary>
    /// Static lists outlive this component; Init clears the row lists FlashRankGoodsItem,
    /// FlashRankItem, FriendItems and WorldItems, because the objects they pointed at belong to an
    /// earlier instance of the screen.
    /// </summary>
    private static List<MyFriends> FriendList = new List<MyFriends>();
    private static List<MyFriends> myFriendList = new List<MyFriends>();
    /// <summary>
    /// Rows of the horizontal friend strip built by UpdataFriendRankEndOfFrame; UpdataFriendRank
    /// destroys every object in it before rebuilding.
    /// </summary>
    private static List<GameFlashRankItem> FlashRankItem = new List<GameFlashRankItem>();
    private static List<GameFlashRankGoodsItem> FlashRankGoodsItem = new List<GameFlashRankGoodsItem>();
    public GameObject[] CurSelectObject;
    /// <summary>
    /// Which sub-view is active: 0 shows NextButton, 1 shows StartButton and the item grid.
    /// GoodsTeachOnClick, RewardRuleClick and Update all branch on it.
    /// </summary>
    public static int CurSelectView = 0;

    /// <summary>
    /// Ascending score thresholds, one per tier index 0..10. CheckLevelNum returns the highest
    /// index whose threshold is met and whose extra requirement is satisfied, e.g. 60000 with
    /// requirements met gives tier 2.
    /// </summary>
    public static int[] scoreLevelNum = new int[] { 0, 10000, 50000, 150000, 300000, 600000, 1000000, 1500000, 3000000, 6000000, 10000000 };
    /// <summary>
    /// Sprite names indexed by tier; both name tables must stay as long as scoreLevelNum, since
    /// Init indexes them with the result of CheckLevelNum.
    /// </summary>
    public static string[] scoreLevelName1 = new string[] { "zb-22a", "dw-28a", "dw-29a", "dw-30a", "dw-31a", "dw-32a", "dw-33a", "dw-34a", "dw-35a", "dw-36a", "dw-37a" };
    public static string[] scoreLevelName2 = new string[] { "zb-65a", "zb-30a", "zb-31a", "zb-32a", "zb-33a", "zb-34a", "zb-35a", "zb-36a", "zb-37a", "zb-63a", "zb-64a"};
    /// <summary>
    /// Indexed by the next tier (CurLevel + 1, at most 11), choosing which LimitObj to show and
    /// which LimitNum3 suffix to use; each value must be a valid LimitObj index.
    /// </summary>
    public static int[] LimitNum1 = new int[] { 0, 0, 0, 1, 1, 2, 2, 3, 3, 3, 3, 3, 3 };
    /// <summary>
    /// Required count for reaching each tier index. CheckLevelUseNum reads entries 1-2 as hero
    /// level, 3-4 as highest stage and 5-6 as sign-in days; a zero hides the requirement label in
    /// Init.
    /// </summary>
    public static int[] LimitNum2 = new int[] { 0, 3, 6, 15, 25, 3, 7, 0, 0, 0, 0, 0, 0 };
    /// <summary>
    /// Unit suffix appended to the remaining count, selected by the same LimitNum1 value that picks
    /// the LimitObj.
    /// </summary>
    public static string[] LimitNum3 = new string[] { "级", "关", "次", ""};
    /// <summary>
    /// Thresholds used only by getCurRankScore; past the last entry that method continues in fixed
    /// steps of 100000.
    /// </summary>
    public static int[] scoreLevelRankNum = new int[] { 0, 10000, 30000, 50000, 70000, 90000, 130000, 160000, 200000 };

    public GameObject parentGoodsItem;
    public static int[,] GoodsItemPos = new int[,] { { -226, 224 }, { 0, 224 }, { 226, 224 }, { -226, -73 }, { 0, -73 }, { 226, -73 } };
    public UISprite[] SelectGoodsIcon;
    public UISprite[] SelectGoodsLock;
    public UILabel GoodsUseMoney;
    public UILabel GoodsUseMoneyAnim;

    private GameGUIControler gameGui;
    private Animator anim;

    public UIAnimationButton AnimFlashRankGet;
    public GameObject CloudShow;

    /// <summary>
    /// Indexed by zero-based item id; a true entry makes the item count as available even when
    /// GameGoodLock is zero. Every item id used with it must be below its length of six.
    /// </summary>
    private static bool[] NotCheckItemLock = new bool[] { false, false, false, true, false, true };
    public UISprite SpJingli;
    public GameObject JingliFlash;
    public GameObject JingliFlashParticle1;
    public GameObject JingliFlashParticle2;
    private GameObject JingliFlashParticleObj1;

    public UIEventListener[] ChangeButton;
    public UISprite[] ChangeButtonBg;
    public UISprite[] ChangeButtonWord;
    public GameObject[] ContextView;
    public const int ViewID_Friend = 0;
    public const int ViewID_World = 1;
    /// <summary>
    /// Starts at -1 so the first SetViewID call from Init is never mistaken for a repeat click.
    /// </summary>
    private int CurViewID = -1;
    public GameObject[] ScrollViewGrids;
    public GameFlashRankFriendItem[] ScrollViewItems;
    public GameProgressBarControler ScrollViewProgressBar;
    static List<GameFlashRankFriendItem> FriendItems = new List<GameFlashRankFriendItem>();
    static List<GameFlashRankFriendItem> WorldItems = new List<GameFlashRankFriendItem>();
    /// <summary>
    /// Entries 0-1 are the word sprites of the unselected buttons and entries 2-3 the selected
    /// ones, so SetViewButtonState supports two change buttons.
    /// </summary>
    private static string[] ChangeButtonWordName = new string[] { "zb-80a", "zb-79a", "zb-77a", "zb-78a" };

    /// <summary>
    /// Delay in seconds after Init or SelectView(1) before Update runs its one-off popup check.
    /// </summary>
    public static float ShowTimeMax = 0.5f;
    /// <summary>
    /// Ensures the reminder about carrying no items is shown at most once per Init; the next start
    /// press passes through.
    /// </summary>
    bool NoEquipGoodsTitle = false;

    private float showtime = 0;
    /// <summary>
    /// 0 means no goal reached, 1 means the score passed the next threshold, 2 means the extra
    /// requirement for the next tier is met (set later in Init, so it overrides 1).
    /// ShowGameGetReward passes the value minus one on to the reward popup.
    /// </summary>
    private int isGetRewardok = 0;
    private float GetRewardNum1 = 0;
    private float GetRewardNum2 = 0;
    /// <summary>
    /// Becomes 1 once a start is under way; StartButtonOnClick and the delayed popup check in
    /// Update both do nothing while it is nonzero.
    /// </summary>
    private int isCanPress = 0;
    /// <summary>
    /// Remembers which dialog is open so the shared OK and Cancel callbacks know what to do: 1 for
    /// not enough silver, 2 for not enough energy, 0 otherwise.
    /// </summary>
    private int result = 0;
    private int GoodNotEnoughIndex = 0;
    private int GoodNotEnoughUseGold = 0;
    /// <summary>
    /// One-based ids of equipped items whose stock is zero, filled by StartButtonOnClick before it
    /// decides whether to buy them.
    /// </summary>
    private int[] GoodNotEnough = new int[3];
    /// <summary>
    /// Texts for the reward popup: score goal, score progress, extra requirement, and its progress.
    /// Init fills them and ShowGameGetReward passes them on.
    /// </summary>
    private string[] GetRewardString = new string[4];


    public static int FlashGetSilent = 33;
    // Use this for initialization
    void Start () {
        // gameGui is looked up before Init runs, because Init and nearly every handler use it.
        gameGui = GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
        addFriend.onClick = AddFriendOnClick;
        NextButton.onClick = NextButtonOnClick;
        StartButton.onClick = StartButtonOnClick;
        ExitButton.onClick = ExitOnClick;
        RewardRuleButton.onClick = RewardRuleClick;
        for (int i = 0; i < GetRewardButton.Length; i++)
        {
            GetRewardButton[i].onClick = GetRewardOnClick;
        }
        GoodsTeachButton.onClick = GoodsTeachOnClick;
        for (int i = 0; i < ChangeButton.Length; i++)
        {
            ChangeButton[i].onClick = ViewChangeOnClick;
        }
        // Init goes last so that every listener is already wired when Init opens the item view and
        // the friend list.
        Init();
    }

    /// <summary>
    /// Dispatches on the button object's name. Other names are ignored, and clicking the view that
    /// is already shown does nothing, so its list is not rebuilt.
    /// </summary>
    private void ViewChangeOnClick(GameObject button)
    {
        switch (button.name)
        { 
            case "FriendButton":
                if (CurViewID != ViewID_Friend)
                {
                    SetViewID(ViewID_Friend);
                }
                break;
            case "WorldButton":
                if (CurViewID != ViewID_World)
                {
                    SetViewID(ViewID_World);
                }
                break;
        }
    }

    /// <summary>
    /// Records the view, restyles the buttons, activates the matching panel and only then fills it.
    /// The fill methods build rows only while their static row list is empty, so each list is built
    /// at most once per Init.
    /// </summary>
    public void SetViewID(int ViewID)
    {
        CurViewID = ViewID;
        SetViewButtonState(ViewID);
        SetContextView(ViewID);
        switch (ViewID)
        {
            case ViewID_Friend:
                InitFriendView();
                break; 
            case ViewID_World:
                InitWorldFriendView();
                break;
        }
    }

    /// <summary>
    /// 设置按钮的状态
    /// </summary>
    /// <param name="ViewID"></param>
    public void SetViewButtonState(int ViewID)
    {
        // The loop index doubles as the view id, so ChangeButton[i], ChangeButtonBg[i] and
        // ContextView[i] must all be in view-id order.
        for (int i = 0; i < ChangeButton.Length; i++)
        {
            if (ViewID == i)
            {
                ChangeButtonBg[i].spriteName = "gqsl-12a";
                ChangeButtonWord[i].spriteName = ChangeButtonWordName[2 + i];
            }
            else
            {
                // An empty sprite name leaves the unselected button without a background.
                ChangeButtonBg[i].spriteName = "";
                ChangeButtonWord[i].spriteName = ChangeButtonWordName[i];
            }
        }
    }

    /// <summary>
    /// 设置页面的状态
    /// </summary>
    /// <param name="ViewID"></param>
    private void SetContextView(int ViewID)
    {
        for (int i = 0; i < ContextView.Length; i++)
        {
            if (ViewID == i)
            {
                ContextView[i].SetActive(true);
            }
            else
            {
                ContextView[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Sorts friends by score, highest first, then stacks rows downward. Row 0 is always the
    /// player, ranked by GetMyFriendsRankId. Every other friend gets its index in the sorted list,
    /// which still counts the player's own entry. Rows are built only when FriendItems is empty.
    /// </summary>
    private void InitFriendView()
    {
        Server_Player.MyFriendList.Sort(MyFriends.CompareByFlashDesOrder);
        int CurRank = Server_Player.GetMyFriendsRankId((string)GlobalGameDate.PlayerID);
        float parentItemSize = ScrollViewGrids[0].GetComponent<UIBetterGrid>().itemSize;
        GameFlashRankFriendItem FriendItem;
        int FinishNum = 0;
        if (FriendItems.Count == 0)
        {
            FriendItem = null;
            GameObject Cobj = Instantiate(ScrollViewItems[0].gameObject) as GameObject;
            FriendItem = Cobj.GetComponent<GameFlashRankFriendItem>();
            FriendItem.transform.parent = ScrollViewGrids[0].transform;
            FriendItem.gameObject.transform.localScale = CTools.getVector3(1, 1, 1);
            FriendItem.Init(CurRank, Server_Player.GetMyFriends((string)GlobalGameDate.PlayerID), this);
            // Each row sits one grid cell below the previous one; with an itemSize of 100, the
            // third row lands at y = -200.
            FriendItem.transform.localPosition = CTools.getVector3(0, -parentItemSize * FinishNum, 0);
            FriendItems.Add(FriendItem);
            FinishNum++;
            for (int i = 0; i < Server_Player.MyFriendList.Count; i++)
            {
                if (!Server_Player.MyFriendList[i].PlayerID.Equals((string)GlobalGameDate.PlayerID))
                {
                    FriendItem = null;
                    Cobj = Instantiate(ScrollViewItems[0].gameObject) as GameObject;
                    FriendItem = Cobj.GetComponent<GameFlashRankFriendItem>();
                    FriendItem.transform.parent = ScrollViewGrids[0].transform;
                    FriendItem.gameObject.transform.localScale = CTools.getVector3(1, 1, 1);
                    FriendItem.Init(i, Server_Player.MyFriendList[i], this);
                    FriendItem.transform.localPosition = CTools.getVector3(0, -parentItemSize * FinishNum, 0);
                    FriendItems.Add(FriendItem);
                    FinishNum++;
                }
            }
        }
    }
    /// <summary>
    /// Uses the cached world list when it has entries; otherwise it requests type 0 from index 0,
    /// and the response handler builds the view itself.
    /// </summary>
    private void InitWorldFriendView()
    {
        if (GameFlashWorldRankSelectControler.MyNetWorkList.Count == 0)
        {
            StartCoroutine(GetNetWorkRankList(0, 0));
        }
        else
        {
            UpdataWorldFriendView();
        }
    }

    private void UpdataWorldFriendView()
    {
        // Sorted by score before row i is given index i, so row order and the index passed to Init
        // agree.
        GameFlashWorldRankSelectControler.MyNetWorkList.Sort(MyFriends.CompareByFlashDesOrder);
        float parentItemSize = ScrollViewGrids[1].GetComponent<UIBetterGrid>().itemSize;
        if (WorldItems.Count == 0)
        {
            for (int i = 0; i < GameFlashWorldRankSelectControler.MyNetWorkList.Count; i++)
            {
                GameFlashRankFriendItem FriendItem = null;
                GameObject Cobj = Instantiate(ScrollViewItems[1].gameObject) as GameObject;
                FriendItem = Cobj.GetComponent<GameFlashRankFriendItem>();
                FriendItem.transform.parent = ScrollViewGrids[1].transform;
                FriendItem.gameObject.transform.localScale = CTools.getVector3(1, 1, 1);
                FriendItem.Init(i, GameFlashWorldRankSelectControler.MyNetWorkList[i], this);
                FriendItem.transform.localPosition = CTools.getVector3(0, -parentItemSize * i, 0);
                WorldItems.Add(FriendItem);
            }
        }
    }

    /// <summary>
    /// Coroutine that posts UserID, Type and Index to the rank-list URL and refills
    /// GameFlashWorldRankSelectControler.MyNetWorkList from the JSON reply. The screen's buttons
    /// stay disabled and a wait dialog is shown until one of the two callbacks restores them.
    /// </summary>
    public IEnumerator GetNetWorkRankList(int RankTypeID, int Index)
    {
        // When the network is reachable but no server address has been set yet and InitLink is 1,
        // it waits one second before building the request URL.
        if (Application.internetReachability != NetworkReachability.NotReachable && string.IsNullOrEmpty(Server_Player.IPaddtress) && GameGUIControler.InitLink == 1)
        {
            yield return new WaitForSeconds(1f);
        }
        if (string.IsNullOrEmpty((string)GlobalGameDate.PlayerID))
        { yield return 0; }

        CTools.SetButtonCanOnClick(gameObject, false);
        GameObject Cobj = gameGui.UI_SureBuy(gameObject, 120, "网络连接中，请稍后。。。", -2, "", "");
        WWWForm form = new WWWForm();
        form.AddField("UserID", (string)GlobalGameDate.PlayerID);
        form.AddField("Type", RankTypeID.ToString());
        form.AddField("Index", Index.ToString());
        MyHttpsHelper www = new MyHttpsHelper();
        // The first delegate handles a reply and the second handles a failure; both re-enable the
        // buttons and destroy the wait dialog if it still exists.
        www.WWW(Server_Player.IPaddtress + Server_Player.url_RankList, form,
                            delegate(string text, MonoBehaviour Obj)
                            {
                                GameGUIControler.isShowTitle = false;
                                CTools.SetButtonCanOnClick(gameObject, true);
                                CTools.SetBoxCollider(gameObject, true);
                                if (Cobj != null) 
                                { 
                                    Cobj.SetActive(false); 
                                    GameObject.Destroy(Cobj); 
                                }
                                print(text);
                                // The list is cleared even when the reply is empty, so a failed
                                // parse leaves an empty world list rather than stale entries.
                                GameFlashWorldRankSelectControler.MyNetWorkList.Clear();
                                if (!string.IsNullOrEmpty(text))
                                {
                                    JsonData jd = LitJson.JsonMapper.ToObject(text);
                                    if (jd.IsArray)
                                    {
                                        // Every element except the last is a player record; the
                                        // last carries Rank and Score for the requesting user. An
                                        // 11-element array yields 10 players.
                                        for (int i = 0; i < jd.Count - 1; i++)
                                        {
                                            MyFriends Tempfriends = new MyFriends();
                                            Tempfriends.PlayerID = jd[i]["UserID"].ToString();
                                            Tempfriends.PlayerName = jd[i]["NickName"].ToString();
                                            Tempfriends.PlayerHead = int.Parse(jd[i]["UserHead"].ToString());
                                            Tempfriends.PlayerHeroLevel = int.Parse(jd[i]["HeroLevel"].ToString());
                                            Tempfriends.PlayerMaxHonors = int.Parse(jd[i]["Honors"].ToString());
                                            Tempfriends.PlayerScoreFlash = int.Parse(jd[i]["Score"].ToString());
                                            // The reply has one score, so it is copied into all
                                            // three per-mode score fields so that comparers for
                                            // any mode can read it.
                                            Tempfriends.PlayerScoreClassics = Tempfriends.PlayerScoreFlash;
                                            Tempfriends.PlayerScoreQuick = Tempfriends.PlayerScoreFlash;
                                            Tempfriends.PlayerSignature = jd[i]["signature"].ToString();

                                            // Combo, line and speed are filled for mode slot 0 and
                                            // copied into slots 1 and 2 for the same reason.
                                            Tempfriends.PlayerCombo[0] = int.Parse(jd[i]["Combo"].ToString());
                                            Tempfriends.PlayerLine[0] = int.Parse(jd[i]["Line"].ToString());
                                            Tempfriends.PlayerSpeed[0] = int.Parse(jd[i]["Speed"].ToString());
                                            Tempfriends.PlayerCombo[1] = Tempfriends.PlayerCombo[0];
                                            Tempfriends.PlayerLine[1] = Tempfriends.PlayerLine[0];
                                            Tempfriends.PlayerSpeed[1] = Tempfriends.PlayerSpeed[0];
                                            Tempfriends.PlayerCombo[2] = Tempfriends.PlayerCombo[0];
                                            Tempfriends.PlayerLine[2] = Tempfriends.PlayerLine[0];
                                            Tempfriends.PlayerSpeed[2] = Tempfriends.PlayerSpeed[0];
                                            GameFlashWorldRankSelectControler.MyNetWorkList.Add(Tempfriends);
                                        }
                                        int CurRank = int.Parse(jd[jd.Count - 1]["Rank"].ToString());
                                        int CurScore = int.Parse(jd[jd.Count - 1]["Score"].ToString());
                                        CurRank--;
                                    }
                                    // UpdataWorldFriendView only adds rows when WorldItems is
                                    // empty, so a second reply during the same Init does not add
                                    // rows.
                                    UpdataWorldFriendView();
                                }
                            },
                      delegate(string text, MonoBehaviour Obj)
                      {
                          GameGUIControler.isShowTitle = false;
                          CTools.SetButtonCanOnClick(gameObject, true);
                          if (Cobj != null)
                          {
                              Cobj.SetActive(false);
                              Destroy(Cobj);
                          }
                          gameGui.UI_SureBuy(gameObject, 28, "需要联网的哦,哼哧哼哧~~", 100, "UI_SureDialog_ResultOK", "UI_SureDialog_ResultCancel");
                          print(text);
                      });
        // The helper is driven by hand: every 0.1 seconds onUpdate advances it, and the loop ends
        // once IsBeginRequest reports that no request is in flight.
        bool isok = true;
        while (isok)
        {
            yield return new WaitForSeconds(0.1f);
            www.onUpdate(0.1f);
            if (www.IsBeginRequest == false)
            {
                isok = false;
            }
        }
        www = null;
        yield return 0;
    }

    /// <summary>
    /// Every reward button runs the same handler, which opens the level-reward screen with mode 0.
    /// </summary>
    private void GetRewardOnClick(GameObject button)
    {
        gameGui.ShowGameFlashLevelGet(0);
    }

    /// <summary>
    /// In the item view, it opens prefab 47 for the item returned by
    /// GameReadyControler.GetGoodsIndex(5); otherwise it opens prefab 136. Either way the top bar
    /// and this screen's buttons are disabled first, and the new controller gets this object as
    /// CobjControler.
    /// </summary>
    private void GoodsTeachOnClick(GameObject button)
    {
        if (CurSelectView == 1)
        {
            gameGui.ShowTopData.SetButtonCanOnClick(false);
            CTools.SetButtonCanOnClick(gameObject, false);
            GameObject Cobj = gameGui.CreateGUIPrefab(47);
            GameGoodsLockControler GapControler = Cobj.GetComponent<GameGoodsLockControler>();
            GapControler.CobjControler = gameObject;
            GapControler.TypeId = GameReadyControler.GetGoodsIndex(5);
        }
        else
        {
            gameGui.ShowTopData.SetButtonCanOnClick(false);
            CTools.SetButtonCanOnClick(gameObject, false);
            GameObject Cobj = gameGui.CreateGUIPrefab(136);
            GameFlashWorldRankControler GapControler = Cobj.GetComponent<GameFlashWorldRankControler>();
            GapControler.CobjControler = gameObject;
        }
    }
    /// <summary>
    /// Shows rule dialog 134 in the item view and 118 otherwise, with both callbacks named so the
    /// shared OK and Cancel handlers run on close.
    /// </summary>
    private void RewardRuleClick(GameObject button)
    {
        if (CurSelectView == 1)
        {
            gameGui.UI_SureBuy(gameObject, 134, "", 100, "UI_SureDialog_ResultOK", "UI_SureDialog_ResultCancel");
        }
        else
        {
            gameGui.UI_SureBuy(gameObject, 118, "", 100, "UI_SureDialog_ResultOK", "UI_SureDialog_ResultCancel");
        }
    }
    private void ExitOnClick(GameObject button)
    {
        gameGui.ShowGameMainMeun();
    }

    private void NextButtonOnClick(GameObject button)
    {
        SelectView(1);
    }
    /// <summary>
    /// Called by name from the dialogs. result 1 (silver short) opens shop page 1, result 2 (energy
    /// short) opens page 2, and result 0 just closes; result is then reset.
    /// </summary>
    void UI_SureDialog_ResultOK()
    {
        CTools.SetBoxCollider(gameObject, true);
        if (result == 1)
        {
            gameGui.ShowGameGlodSliverShop(1);
        }
        else if (result == 2)
        {
            gameGui.ShowGameGlodSliverShop(2);
        }
        result = 0;
    }
    /// <summary>
    /// Cancelling the silver prompt (result 1) still starts the game by calling
    /// StartButtonOnClick(null). The null button skips the purchase and the prompts, and
    /// StartGameOK then consumes only items that are in stock.
    /// </summary>
    void UI_SureDialog_ResultCancel()
    {
        gameGui.ShowTopData.SetButtonCanOnClick(true);
        CTools.SetBoxCollider(gameObject, true);
        if (result == 1)
        {
            StartButtonOnClick(null);
        }
        result = 0;
    }

    /// <summary>
    /// A non-null button is a real tap and gets the energy, missing-item and reminder checks plus
    /// the energy animation. A null button is an internal start, which skips all of those and goes
    /// straight to StartGameOK(null).
    /// </summary>
    private void StartButtonOnClick(GameObject button)
    {
        if (isCanPress != 0)
        {
            return;
        }
        // A start costs 2 energy, so with less than that it opens the buy prompt and sets result
        // to 2 for the OK handler.
        if (button != null && (int)GlobalGameDate.GameEnergy < 2)
        {
            result = 2;
            gameGui.ShowTopData.SetButtonCanOnClick(false);
            gameGui.UI_SureBuy(gameObject, 50, "精力不足！是否购买？", 100, "UI_SureDialog_ResultOK", "UI_SureDialog_ResultCancel");
            return;
        }


        // GameGoodUse holds one-based item ids per slot, with 0 meaning an empty slot. Slots
        // {2,0,5} with stock of item 2 at zero and item 5 at three give GoodNotEnough {2,0,0}, and
        // the cost is GoodPrice[1].
        GoodNotEnoughIndex = 0;
        GoodNotEnoughUseGold = 0;
        for (int i = 0; i < GoodNotEnough.Length; i++)
        {
            GoodNotEnough[i] = 0;
        }
        for (int i = 0; i < GlobalGameDate.GameGoodUse.Length; i++)
        {
            if ((int)GlobalGameDate.GameGoodUse[i] > 0 && (int)GlobalGameDate.GameGood[(int)GlobalGameDate.GameGoodUse[i] - 1] == 0)
            {
                GoodNotEnough[GoodNotEnoughIndex] = (int)GlobalGameDate.GameGoodUse[i];
                GoodNotEnoughIndex++;
                GoodNotEnoughUseGold += GameReadyControler.GoodPrice[(int)GlobalGameDate.GameGoodUse[i] - 1];
            }
        }
        if (GoodNotEnoughIndex > 0 && button != null)
        {
            // When silver covers the cost, it is deducted and one unit of each missing item is
            // added, so StartGameOK finds every equipped item in stock.
            if ((int)GlobalGameDate.Game_Gold >= GoodNotEnoughUseGold)
            {
                GlobalGameDate.Game_Gold -= GoodNotEnoughUseGold;
                GameTalkingData.getInstance().OnEvent("UseSilver", "SilverNum", GoodNotEnoughUseGold, "SilverType", "道具不足");
                for (int i = 0; i < GoodNotEnough.Length; i++)
                {
                    if (GoodNotEnough[i] > 0)
                    {
                        GlobalGameDate.GameGood[GoodNotEnough[i] - 1]++;
                    }
                }
            }
            else
            {
                // Not enough silver: it records result 1, shows the buy prompt and restyles the
                // child sprite named NoSprite on the dialog's no button before giving up on this
                // start.
                result = 1;
                gameGui.ShowTopData.SetButtonCanOnClick(false);
                GameObject Cobj = gameGui.UI_SureBuy(gameObject, 50, "银币不足！是否购买？", 100, "UI_SureDialog_ResultOK", "UI_SureDialog_ResultCancel");
                DialogText GapDialogText = Cobj.GetComponent<DialogText>();
                UISprite[] sprite = GapDialogText.UIEvent_no.GetComponentsInChildren<UISprite>();
                for (int i = 0; i < sprite.Length; i++)
                {
                    if (sprite[i].name == "NoSprite")
                    {
                        sprite[i].spriteName = "GoodLock_64";
                        sprite[i].SetRect(0, 0, 164, 46);
                        sprite[i].transform.localPosition = CTools.getVector3(0, 0, 0);
                    }
                }
                return;
            }
        }
        else
        {
            // With nothing missing, or on an internal start, the cost is cleared so the
            // silver-deduction label below stays hidden.
            GoodNotEnoughUseGold = 0;
        }

        // isusegood is true when any slot is equipped; hasgood is true when any item is unlocked
        // or exempt through NotCheckItemLock.
        bool isusegood = false;
        bool hasgood = false;
        for (int i = 0; i < GlobalGameDate.GameGoodUse.Length; i++)
        {
            if ((int)GlobalGameDate.GameGoodUse[i] > 0)
            {
                isusegood = true;
                break;
            }
        }
        for (int i = 0; i < GlobalGameDate.GameGoodLock.Length; i++)
        {
            if ((int)GlobalGameDate.GameGoodLock[i] > 0 || NotCheckItemLock[i])
            {
                hasgood = true;
                break;
            }
        }
        // Shows the no-items reminder once and aborts; because the flag is now set, pressing start
        // again proceeds without equipping anything.
        if (NoEquipGoodsTitle == false && isusegood == false && hasgood == true && button != null)
        {
            NoEquipGoodsTitle = true;
            gameGui.UI_SureBuy(gameObject, 28, "你没有携带任何道具，道具可以帮助你争取更高分数!", 100, "UI_SureDialog_ResultOK", "UI_SureDialog_ResultCancel");
            return;
        }
        if (GoodNotEnoughUseGold > 0)
        {
            GoodsUseMoneyAnim.text = "银币-" + GoodNotEnoughUseGold.ToString();
            GoodsUseMoneyAnim.transform.parent.gameObject.SetActive(true);
        }

        // Locks further starts and the delayed popup check from here on.
        isCanPress = 1;


        if (button != null)
        {
            // Converts the top-left screen corner at depth 1100 into world space as the spawn
            // point of the energy effect. The effect gets a target 30 units left of the energy
            // sprite, and its TargetName is set so it can address this object.
            Vector3 CameraPos1 = gameGui.UICamera.ScreenToWorldPoint(CTools.getVector3(0, Screen.height, 1100));
            GameObject Cobj = CreatObj(JingliFlash, CameraPos1.x, CameraPos1.y, CameraPos1.z, gameGui.GUIParent);
            MoveObject GapMoveObject = Cobj.GetComponent<MoveObject>();
            GapMoveObject.SetVector(CTools.getVector3(SpJingli.gameObject.transform.position.x - 30, SpJingli.gameObject.transform.position.y, SpJingli.gameObject.transform.position.z));
            GapMoveObject.isMove = true;
            GapMoveObject.TargetName = gameObject.name;
            UIAnimationButton GapButton = Cobj.GetComponent<UIAnimationButton>();
            GapButton.TargetName = gameObject.name;
            JingliFlashParticleObj1 = CreatObj(JingliFlashParticle1, 0, 0, 0, Cobj.transform);
        }
        else
        {
            StartGameOK(null);
        }
    }
    /// <summary>
    /// Not called within this class; it takes the effect object, plays sound 12, sets its button to
    /// the pressed state and swaps the first particle effect for the second.
    /// </summary>
    void StartGameInit(GameObject CObj)
    {
        gameGui.gameMusicContronler.PlayEffectSound(12);
        UIAnimationButton GapButton = CObj.GetComponent<UIAnimationButton>();
        GapButton.setPressState();
        if (JingliFlashParticleObj1 != null) Destroy(JingliFlashParticleObj1);
        GameObject JingliFlashParticleObj2 = CreatObj(JingliFlashParticle2, 0, 0, 0, CObj.transform);
    }
    /// <summary>
    /// Sets mode 1 and level -1, pauses the music, then consumes one unit of each equipped item
    /// that is in stock. The slot's item id is recorded in SaveGoodShow, and SaveGoodShow is zeroed
    /// first so unused slots read 0.
    /// </summary>
    void StartGameOK(GameObject button)
    {
        
		GlobalGameDate.GameMode = 1;
        GlobalGameDate.GameLevel = -1;
        gameGui.gameMusicContronler.BGMusicPause();

        for (int i = 0; i < GameRunControler.SaveGoodShow.Length; i++)
        { GameRunControler.SaveGoodShow[i] = 0; }
        for (int i = 0; i < GlobalGameDate.GameGoodUse.Length; i++)
        {
            if ((int)GlobalGameDate.GameGoodUse[i] > 0 && (int)GlobalGameDate.GameGood[(int)GlobalGameDate.GameGoodUse[i] - 1] > 0)
            {
                GlobalGameDate.GameGood[(int)GlobalGameDate.GameGoodUse[i] - 1]--;
				GameRunControler.SaveGoodShow[i]=(int)GlobalGameDate.GameGoodUse[i];
                GlobalGameDate.Count_GoodsNum++;
                // Item-use analytics are sent only while crystal or gold is at or below a bound
                // that grows with BuyGoldTimes: with BuyGoldTimes 0 that means crystal at most
                // 1000 or gold at most 250000.
                if ((int)GlobalGameDate.Game_Crystal <= 1000 * ((int)GlobalGameDate.BuyGoldTimes + 1) || (int)GlobalGameDate.Game_Gold <= 250000 * ((int)GlobalGameDate.BuyGoldTimes + 1))
                {
					GameTalkingData.getInstance().OnUse(GameReadyControler.CurGoodsShowName[(int)GlobalGameDate.GameGoodUse[i] - 1], 1);
					GameTalkingData.getInstance().AddDic("GoodName", GameReadyControler.CurGoodsShowName[(int)GlobalGameDate.GameGoodUse[i] - 1]);
					GameTalkingData.getInstance().AddDic("GoodNum", 1);
					if (GlobalGameDate.GameMatch > 0)
					{
                        GameTalkingData.getInstance().AddDic("UseLevel", "宝石周赛");
                        GameTalkingData.getInstance().OnEvent("UseGood");
					}
					else
					{
                        if (GlobalGameDate.GameMode == 1)
                        {
                            GameTalkingData.getInstance().AddDic("UseLevel", "闪电战");
                            GameTalkingData.getInstance().OnEvent("UseGood");
                        }
                        else 
                        {
                            GameTalkingData.getInstance().AddDic("UseLevel", "第" + GlobalGameDate.GameLevel + "关");
                            GameTalkingData.getInstance().OnEvent("UseGood");
                        }
					}
                }
            }
        }
        // Only a non-null button spends 2 energy (unless energy is unlimited), clamps energy at 0,
        // copies the current item slots into GameEquipGoodSave, which Init restores, and saves
        // gold and goods.
        if (button != null)
        {
            if ((int)GlobalGameDate.GameUnlimitedEnergy == 0)
            {
                GlobalGameDate.GameEnergy -= 2;
            }
            GlobalGameDate.TaskCount(12, 2);
            if ((int)GlobalGameDate.GameEnergy <= 0)
            {
                GlobalGameDate.GameEnergy = 0;
            }
            CTools.ArrayCopy(GlobalGameDate.GameEquipGoodSave, GlobalGameDate.GameGoodUse);
            GlobalGameDate.SaveGold();
            GlobalGameDate.SaveGoods();
        }
        // The challenge target is the player's own friend entry, with a one-based rank taken from
        // the friend list after sorting it by score.
        GameRankControler.ChallengeFriendIsNetWork = true;
        GameRankControler.ChallengeFriend = Server_Player.GetFriendsExist(Server_Player.MyFriendList, (string)GlobalGameDate.PlayerID);
        Server_Player.MyFriendList.Sort(MyFriends.CompareByFlashDesOrder);
        for (int i = 0; i < Server_Player.MyFriendList.Count; i++)
        {
            if (Server_Player.MyFriendList[i].PlayerID.Equals((string)GlobalGameDate.PlayerID))
            {
                GameRankControler.ChallengeFriend.PlayerRank = i + 1;
            }
        }
        // Hides the top bar and shows the load screen, then spawns the cloud effect at z 1100 and
        // points the TargetName of every UIAnimationButton and ParticleOver on it at this object.
        gameGui.ShowTopData.SetTopDataVisible(0, false);
        GameLoadGameRun.LoadType = 0;
        gameGui.ShowGameLoad();


        GameObject cobj = CTools.CreatObj(CloudShow, 0, 0, 1100, gameGui.GUIParent);
        UIAnimationButton[] GapButtonBack = cobj.GetComponents<UIAnimationButton>();
        for (int j = 0; j < GapButtonBack.Length; j++)
        {
            GapButtonBack[j].TargetName = gameObject.name;
        }
        ParticleOver[] GapButtonOver = cobj.GetComponents<ParticleOver>();
        for (int j = 0; j < GapButtonOver.Length; j++)
        {
            GapButtonOver[j].TargetName = gameObject.name;
        }
        return;
    }
    /// <summary>
    /// Instantiates under Parent at a local position with zero rotation; scale is left as
    /// instantiated, so callers needing unit scale must set it.
    /// </summary>
    public GameObject CreatObj(GameObject CObj, float X, float Y, float Z, Transform Parent)
    {
        GameObject Cobj = Instantiate(CObj) as GameObject;
        Cobj.transform.parent = Parent;
        Cobj.transform.localPosition = CTools.getVector3(X, Y, Z);
        Cobj.transform.localRotation = Quaternion.Euler(0, 0, 0);
        return Cobj;
    }
    void GameRunShowOK(GameObject Cobject)
    {
        Debug.Log("GameFlashRankControler GameRunShowOK");
    }

    void GameRunLoad(GameObject Cobject)
    {
        Debug.Log("GameFlashRankControler GameRunLoad");
    }
    /// <summary>
    /// Opens friend-selection prefab 135 and disables this screen's buttons and the top bar; the
    /// opened controller gets this object as CobjControler.
    /// </summary>
    private void AddFriendOnClick(GameObject button)
    {
        gameGui.ShowTopData.SetButtonCanOnClick(false);
        CTools.SetButtonCanOnClick(gameObject, false);
        GameObject Cobj = gameGui.CreateGUIPrefab(135);
        GameFlashWorldRankSelectControler GapControler = Cobj.GetComponent<GameFlashWorldRankSelectControler>();
        GapControler.CobjControler = gameObject;
    }

    /// <summary>
    /// View 0 shows NextButton; view 1 shows StartButton, rebuilds the item grid and resets
    /// showtime so Update's delayed check runs again.
    /// </summary>
    void SelectView(int viewID)
    {
        CurSelectView = viewID;
        for (int i = 0; i < CurSelectObject.Length; i++)
        {
        }
        switch (CurSelectView)
        {
            case 0:
                NextButton.gameObject.SetActive(true);
                StartButton.gameObject.SetActive(false);
                break;
            case 1:
                showtime = 0;
                NextButton.gameObject.SetActive(false);
                StartButton.gameObject.SetActive(true);
                InitGoodsView();
                break;
        }
    }
    /// <summary>
    /// Shows the reward animation next to the first goal for index 0 and 110 units lower for any
    /// other index.
    /// </summary>
    public void RefrashGetRewardAnim(int Index)
    {
        AnimFlashRankGet.gameObject.SetActive(true);
        if (Index == 0)
        {
            AnimFlashRankGet.transform.localPosition = CTools.getVector3(50, 0, 0);
        }
        else
        {
            AnimFlashRankGet.transform.localPosition = CTools.getVector3(50, -110, 0);
        }
    }
    /// <summary>
    /// Returns the last index whose GameFlashLevel_GetReward entry is positive, or 0 when none are.
    /// </summary>
    private int GetFlashLevelRewardIndexMax()
    {
        int GapIndex = 0;
        for (int i = 0; i < GlobalGameDate.GameFlashLevel_GetReward.Length; i++)
        {
            if ((int)GlobalGameDate.GameFlashLevel_GetReward[i] > 0)
            {
                GapIndex = i;
            }
        }
        return GapIndex;
    }
    /// <summary>
    /// Only acts in view 0. A tier higher than the saved GameFlashLevel_GetRewardIndex is saved and
    /// opens the level-reward screen. Otherwise, if a goal is met and the saved reward tier is
    /// lower (or equal with no index stored), prefab 119 opens with the goal texts. It returns true
    /// when a popup was opened.
    /// </summary>
    bool ShowGameGetReward()
    {
        if (CurSelectView == 0)
        {
            int CurScore = GlobalGameDate.ModeCount_Score[0];
            int CurLevel = CheckLevelNum(CurScore);
            if (CurLevel > 0)
            {
                if (CurLevel > (int)GlobalGameDate.GameFlashLevel_GetRewardIndex)
                {
                    GlobalGameDate.GameFlashLevel_GetRewardIndex = CurLevel;
                    gameGui.ShowGameFlashLevelGet(1);
                    GlobalGameDate.SaveFlashRank();
                    return true;
                }
            }
            if (isGetRewardok > 0)
            {
                if ((int)GlobalGameDate.GameFlashRank_GetReward < CurLevel ||
                    ((int)GlobalGameDate.GameFlashRank_GetReward == CurLevel && (int)GlobalGameDate.GameFlashRank_GetRewardIndex == 0))
                {
                    CTools.SetBoxCollider(gameObject, false);
                    GameObject Cobj = gameGui.CreateGUIPrefab(119);
                    GameFlashRankRewardControler GapControler = Cobj.GetComponent<GameFlashRankRewardControler>();
                    // isGetRewardok of 1 or 2 becomes TypeIndex 0 or 1.
                    GapControler.TypeIndex = isGetRewardok - 1;
                    GapControler.CobjControler = gameObject;
                    GapControler.InitStart(GetRewardString);
                    GlobalGameDate.GameFlashRank_GetReward = CurLevel;
                    GlobalGameDate.GameFlashRank_GetRewardIndex = isGetRewardok;
                    GlobalGameDate.SaveFlashRank();
                    return true;                  
                }
            }
            if (isGetRewardok > 0)
            {
                RefrashGetRewardAnim(isGetRewardok - 1);
                
            }
        }
        return false;
    }

    /// <summary>
    /// Rebuilds the whole screen state; it runs from Start and clears the static row lists so stale
    /// components from an earlier screen are not reused.
    /// </summary>
    private void Init()
    {
        isCanPress = 0;
        showtime = 0;
        NoEquipGoodsTitle = false;

        if (gameGui.gameMusicContronler.CheckBGMusicPlay() == false)
        {
            gameGui.gameMusicContronler.BGMusicPlay();
        }
        gameGui.ShowTopData.RefrashExp();
        // Restores the saved item selection, then empties any slot whose item is locked, out of
        // stock and not exempt through NotCheckItemLock.
        CTools.ArrayCopy(GlobalGameDate.GameGoodUse, GlobalGameDate.GameEquipGoodSave);
        for (int i = 0; i < GlobalGameDate.GameGoodUse.Length; i++)
        {
            if ((int)GlobalGameDate.GameGoodUse[i] > 0 && (int)GlobalGameDate.GameGoodLock[(int)GlobalGameDate.GameGoodUse[i] - 1] == 0 &&
                (int)GlobalGameDate.GameGood[(int)GlobalGameDate.GameGoodUse[i] - 1] == 0 && NotCheckItemLock[(int)GlobalGameDate.GameGoodUse[i] - 1] == false)
            {
                GlobalGameDate.GameGoodUse[i] = 0;
            }
        }

        FlashRankGoodsItem.Clear();
        FlashRankItem.Clear();
        FriendItems.Clear();
        WorldItems.Clear();
        // CheckFlashTeach can start the game at once through StartButtonOnClick(null), before the
        // labels below are filled.
        CheckFlashTeach();
        for (int i = 0; i < GlobalGameDate.GameGoodLock.Length; i++)
        {
            int GapIndex = GlobalGameDate.CheckGoodsUse(i);
            if (GapIndex >= 0)
            {
                if ((int)GlobalGameDate.GameGoodLock[i] <= 0 && NotCheckItemLock[i] == false)
                {
                }
            }
        }
        // Marks every item bar slot as unlocked, so InitGameGoodsBar never shows a lock icon after
        // Init.
        for (int i = 0; i < GlobalGameDate.GameGoodBarLock.Length; i++)
        {
            GlobalGameDate.GameGoodBarLock[i] = 1;
        }

        NextButton.gameObject.SetActive(true);
        StartButton.gameObject.SetActive(false);

        int CurScore = GlobalGameDate.ModeCount_Score[0];
        int HeroLevel = (int)GlobalGameDate.GameHeroLevel;
        // The tier needs both the score threshold and the extra requirement (see CheckLevelNum).
        int CurLevel = CheckLevelNum(CurScore);
        
        MaxScore.text = CurScore.ToString();
        CurLevelBg1.spriteName = scoreLevelName1[CurLevel];
        CurLevelBg2.spriteName = scoreLevelName2[CurLevel];

        if (CurLevel > 0)
        {
            // The third badge sprite counts down as the tier rises, e.g. tier 3 gives "dw-45a";
            // tier 0 shows no badge.
            CurLevelBg3.spriteName = "dw-" + (47 - CurLevel + 1) + "a";
        }
        else
        {
            CurLevelBg3.spriteName = "";
        }
        AnimCanGetGift.SetActive(false);

        // Tier 10 is the last index of scoreLevelNum, so there is no next threshold and the max
        // sprite is shown.
        if (CurLevel >= scoreLevelNum.Length - 1)
        {
            NextLevelSprite.gameObject.SetActive(false);
            NextLevelSpriteMax.gameObject.SetActive(true);
        }
        else
        {
            NextLevelSprite.gameObject.SetActive(true);
            NextLevelSpriteMax.gameObject.SetActive(false);
            // Distances are shown in units of 10000. From 62000 at tier 2, the label reads 15 and
            // the remaining (150000-62000)/10000 = 8.8 goes through GetFloatUseNum with one digit.
            NextLevelScore1.text = (scoreLevelNum[CurLevel + 1] / 10000).ToString();
            float CurGetRewardNum1 = (scoreLevelNum[CurLevel + 1] - CurScore) * 1.0f / 10000;
            CurGetRewardNum1 = CTools.GetFloatUseNum(CurGetRewardNum1, 1);
            if (CurGetRewardNum1 > 0)
            {
                NextLevelScore2.text = "(还差" + CurGetRewardNum1 + "万)";
                GetRewardNum1 = CurGetRewardNum1;
            }
            else
            {
                NextLevelScore2.text = "(已达成)";
                isGetRewardok = 1;

            }
            GetRewardString[0] = "最高分达到" + NextLevelScore1.text + "万分";
            GetRewardString[1] = NextLevelScore2.text;
        }

        for (int i = 0; i < LimitObj.Length; i++)
        {
            LimitObj[i].SetActive(false);
        }
        // LimitNum1 has entries up to index 12, so CurLevel + 1 stays in range even at the top
        // tier.
        LimitObj[LimitNum1[CurLevel + 1]].SetActive(true);
        // A positive LimitNum2 entry means the next tier has an extra requirement; its label, the
        // remaining amount from CheckLevelUseNum and the popup text are set from it.
        if (LimitNum2[CurLevel + 1] > 0)
        {
            UILabel GapLabel = LimitObj[LimitNum1[CurLevel + 1]].GetComponentInChildren<UILabel>();
            GapLabel.text = LimitNum2[CurLevel + 1].ToString();
            int LevelUse = CheckLevelUseNum(CurLevel + 1);
            ShowLimitNum.gameObject.SetActive(true);
            if (LevelUse > 0)
            {
                ShowLimitNum.text = "(还差" + LevelUse + LimitNum3[LimitNum1[CurLevel + 1]] + ")";
            }
            else
            { 
                ShowLimitNum.text = "(已达成)";
                isGetRewardok = 2;
            }
            // The text follows the same tier grouping as CheckLevelUseNum: 1-2 hero level, 3-4
            // stage, 5-6 sign-in count.
            switch (CurLevel + 1)
            {
                case 1:
                case 2:
                    GetRewardString[2] = "角色等级达到" + GapLabel.text + "级";
                    break;
                case 3:
                case 4:
                    GetRewardString[2] = "关卡模式第" + GapLabel.text + "关";
                    break;
                case 5:
                case 6:
                    GetRewardString[2] = "签到次数超过" + GapLabel.text + "次";
                    break;
            }
            GetRewardString[3] = ShowLimitNum.text;
        }
        else
        {
            ShowLimitNum.gameObject.SetActive(false);
            GetRewardString[2] = "无";
            GetRewardString[3] = "";
        }
        // The strip is rebuilt first, then the item view opens and the friend list is built last.
        UpdataFriendRank();
        SelectView(1);
        SetViewID(ViewID_Friend);
    }
    /// <summary>
    /// Builds the strip from the three saved entries plus, when GameFlashRank_NeedRefrash is set,
    /// any of the top three friends who score above the player; these are saved and the flag
    /// cleared. Otherwise it reads the saved friends back. Then it adds the player as "me", sorts,
    /// and places rows along x.
    /// </summary>
    public void InitFriendRank()
    {
        int CurFlashScore = GlobalGameDate.ModeCount_Score[0];
        Server_Player.MyFriendList.Sort(MyFriends.CompareByFlashDesOrder);
        FriendList.Clear();
        for (int i = 0; i < 3; i++)
        {
            MyFriends friend = new MyFriends();
            friend.PlayerName = GlobalGameDate.GameFlashRank_Name[i];
            friend.PlayerHead = (int)GlobalGameDate.GameFlashRank_Icon[i];
            friend.PlayerScoreFlash = (int)GlobalGameDate.GameFlashRank_Score[i];
            FriendList.Add(friend);
        }
        myFriendList.Clear();
        if ((int)GlobalGameDate.GameFlashRank_NeedRefrash > 0)
        {
            for (int i = 0; i < 3; i++)
            {

                // Only the first three entries of the sorted friend list are checked, and the
                // player's own entry is skipped.
                if (Server_Player.MyFriendList.Count > i &&
                    Server_Player.MyFriendList[i].PlayerScoreFlash > CurFlashScore &&
                    (!Server_Player.MyFriendList[i].PlayerID.Equals((string)GlobalGameDate.PlayerID)))
                {

                    MyFriends friend = Server_Player.MyFriendList[i];
                    MyFriends friend1 = new MyFriends();
                    friend1.PlayerName = friend.PlayerName;
                    friend1.PlayerHead = friend.PlayerHead;
                    friend1.PlayerScoreFlash = friend.PlayerScoreFlash;
                    FriendList.Add(friend1);
                    myFriendList.Add(friend1);                  
                }
  
            }
            GlobalGameDate.GameFlashRank_NeedRefrash = 0;
            GlobalGameDate.SaveFlashRank();
            GlobalGameDate.SaveGameFlashFriends(myFriendList);
        }
        else
        {
            GlobalGameDate.ReadGameFlashFriends(myFriendList);
            for (int i = 0; i < myFriendList.Count; i++)
            {
                 FriendList.Add(myFriendList[i]);
            }
        }
        MyFriends myfriend = new MyFriends();
        myfriend.PlayerName = (string)GlobalGameDate.PlayerName;
        myfriend.PlayerHead = (int)GlobalGameDate.PlayerHead;
        myfriend.PlayerScoreFlash = GlobalGameDate.ModeCount_Score[0];
        myfriend.PlayerID = "me";
        FriendList.Add(myfriend);

        FriendList.Sort(MyFriends.CompareByFlashDesOrder);
        float parentItemSize = parentGrid.itemSize;
        for (int i = 0; i < FriendList.Count; i++)
        {
            GameObject Cobj = Instantiate(parentItem.gameObject) as GameObject;
            Cobj.transform.parent = parentGrid.transform;
            // Rows run to the right starting one cell in: row i sits at x = itemSize * (i + 1).
            Cobj.transform.localPosition = CTools.getVector3(parentItemSize * (i + 1), 0, 0);
            Cobj.transform.localScale = CTools.getVector3(1, 1, 1);
            GameFlashRankItem item = Cobj.GetComponent<GameFlashRankItem>();
            item.Init(FriendList[i], i, this);
        }
    }
    /// <summary>
    /// Destroys the old strip rows in reverse and defers the rebuild to the end of the frame,
    /// because Destroy takes effect only after the current frame's updates.
    /// </summary>
    public void UpdataFriendRank()
    {
        for (int i = FlashRankItem.Count-1; i >= 0; i--)
        {
            GameFlashRankItem item = FlashRankItem[i];
            Destroy(item.gameObject);
        }
        FlashRankItem.Clear();
        StartCoroutine(UpdataFriendRankEndOfFrame());
    }
    private IEnumerator UpdataFriendRankEndOfFrame()
    { 
        yield return new WaitForEndOfFrame();
        parentGrid.SortBasedOnScrollMovement();
        UIScrollView scroll = parentGrid.transform.parent.GetComponent<UIScrollView>();
        // With at least one selected friend, the strip shows every saved GameFlashRank_ID entry
        // that is not empty plus the player, sorted by score; with none, scrolling is disabled and
        // the add-friend hint is shown.
        if (GameFlashWorldRankSelectControler.CheckSelectFriendNum() > 0)
        {
            scroll.enabled = true;
            AnimCanShowAddFriend.SetActive(false);
            int CurFlashScore = GlobalGameDate.ModeCount_Score[0];
            FriendList.Clear();
            for (int i = 0; i < GlobalGameDate.GameFlashRank_ID.Length; i++)
            {
                if (!string.IsNullOrEmpty(GlobalGameDate.GameFlashRank_ID[i]))
                {
                    MyFriends friend = new MyFriends();
                    friend.PlayerID = GlobalGameDate.GameFlashRank_ID[i];
                    friend.PlayerName = GlobalGameDate.GameFlashRank_Name[i];
                    friend.PlayerHead = (int)GlobalGameDate.GameFlashRank_Icon[i];
                    friend.PlayerScoreFlash = (int)GlobalGameDate.GameFlashRank_Score[i];
                    FriendList.Add(friend);
                }
            }
            MyFriends myfriend = new MyFriends();
            myfriend.PlayerName = (string)GlobalGameDate.PlayerName;
            myfriend.PlayerHead = (int)GlobalGameDate.PlayerHead;
            myfriend.PlayerScoreFlash = GlobalGameDate.ModeCount_Score[0];
            myfriend.PlayerID = "me";
            FriendList.Add(myfriend);
            FriendList.Sort(MyFriends.CompareByFlashDesOrder);
            float parentItemSize = parentGrid.itemSize;
            for (int i = 0; i < FriendList.Count; i++)
            {
                GameObject Cobj = Instantiate(parentItem.gameObject) as GameObject;
                Cobj.transform.parent = parentGrid.transform;
                Cobj.transform.localPosition = CTools.getVector3(parentItemSize * (i + 1), 0, 0);
                Cobj.transform.localScale = CTools.getVector3(1, 1, 1);
                GameFlashRankItem item = Cobj.GetComponent<GameFlashRankItem>();
                item.Init(FriendList[i], i, this);
                FlashRankItem.Add(item);
            }
        }
        else
        {
            scroll.enabled = false;
            AnimCanShowAddFriend.SetActive(true);
        }
    }
    /// <summary>
    /// With GameTeachFlash at 0 it turns on the special tutorial, which clears the item slots and
    /// starts the game internally. With GameTeachFlash at 1 it clears the slots again and refunds 2
    /// energy, capped at 40.
    /// </summary>
    private void CheckFlashTeach()
    {
        if (GlobalGameDate.GameTeachFlash == 0)
        {
            GameTeachData.IsTeachSpecial = 1;
        }
        if (GameTeachData.IsTeachSpecial == 1)
        {
            for (int i = 0; i < GlobalGameDate.GameGoodUse.Length; i++)
            {
                GlobalGameDate.GameGoodUse[i] = 0;
            }
            showtime = 3;
            StartButtonOnClick(null);
        }
        if (GlobalGameDate.GameTeachFlash == 1)
        {
            CTools.InitArray(ref GlobalGameDate.GameGoodUse, 0);
            GlobalGameDate.GameEnergy += 2;
            if ((int)GlobalGameDate.GameEnergy > 40)
                GlobalGameDate.GameEnergy = 40;
        }
    }
    /// <summary>
    /// Shows a lock or the equipped item icon for each bar slot, then totals the price of equipped
    /// items whose stock is zero, using the same sum StartButtonOnClick charges.
    /// </summary>
    public void InitGameGoodsBar()
    {
        for (int i = 0; i < GlobalGameDate.GameGoodBarLock.Length; i++)
        {
            if ((int)GlobalGameDate.GameGoodBarLock[i] == 0)
            {
                SelectGoodsIcon[i].gameObject.SetActive(false);
                SelectGoodsLock[i].gameObject.SetActive(true);
            }
            else
            {
                SelectGoodsLock[i].gameObject.SetActive(false);
                if ((int)GlobalGameDate.GameGoodUse[i] > 0)
                {
                    SelectGoodsIcon[i].gameObject.SetActive(true);
                    SelectGoodsIcon[i].spriteName = GameReadyControler.CurGoodsSpriteName[(int)GlobalGameDate.GameGoodUse[i] - 1];
                }
                else
                {
                    SelectGoodsIcon[i].gameObject.SetActive(false);
                }
            }
        }
        int UseGold = 0;
        for (int i = 0; i < GlobalGameDate.GameGoodUse.Length; i++)
        {
            if ((int)GlobalGameDate.GameGoodUse[i] > 0 && (int)GlobalGameDate.GameGood[(int)GlobalGameDate.GameGoodUse[i] - 1] == 0)
            {
                UseGold += GameReadyControler.GoodPrice[(int)GlobalGameDate.GameGoodUse[i] - 1];
            }
        }
        GoodsUseMoney.text = UseGold.ToString();
    }
    private void InitGoodsView()
    {
        InitGoods();
    }
    private void SetScrollViewProgressBarTeach()
    {
        ScrollViewProgressBar.slider.value = 1;
    }

    /// <summary>
    /// Lays out all items in rows of three, reusing the template as row 0 and cloning it for the
    /// rest. The row count rounds up: 7 items give 7/3 = 2 plus one for the remainder, so 3 rows.
    /// </summary>
    public void InitGoods()
    {

        
        InitGameGoodsBar();
        FlashRankGoodsItem.Clear();

        int Num = GlobalGameDate.GameGood.Length / 3;
        int LastNum = GlobalGameDate.GameGood.Length % 3;
        if (LastNum > 0)
        {
            Num++;
        }

        float parentItemSize = parentGoodsItem.transform.parent.GetComponent<UIBetterGrid>().itemSize;
        for (int i = 0; i < Num; i++)
        {
            GameObject Cobj = null;
            if (i == 0)
            {
                Cobj = parentGoodsItem;
            }
            else
            {
                Cobj = Instantiate(parentGoodsItem.gameObject) as GameObject;
                Cobj.transform.parent = parentGoodsItem.transform.parent;
                Cobj.transform.localScale = CTools.getVector3(1, 1, 1);
            }
            InitItems(Cobj, i);
            // Rows stack downward one grid cell apart, so row i sits at y = -itemSize * i.
            Cobj.transform.localPosition = CTools.getVector3(0, -parentItemSize * i, 0);
        }
    }
    /// <summary>
    /// Slot i of row Index shows the item at position 3*Index + i of GameReadyControler.GoodsIndex,
    /// whose one-based ids are turned into zero-based ones. Slots past the item count are hidden.
    /// Renaming to "Good{i}_{Index}" keeps the "Good{i}" prefix that GetGoodsItem searches for in
    /// later clones.
    /// </summary>
    void InitItems(GameObject Cobj, int Index)
    {
        GameFlashRankGoodsItem GapGoodsItem = null;
        for (int i = 0; i < 3; i++)
        {
            GapGoodsItem = GetGoodsItem(Cobj, i);

            if (3 * Index + i < GlobalGameDate.GameGood.Length)
            {
                GapGoodsItem.Init(GameReadyControler.GoodsIndex[3 * Index + i] - 1, NotCheckItemLock[GameReadyControler.GoodsIndex[3 * Index + i] - 1], this);
                GapGoodsItem.name = "Good" + i + "_" + Index;
                FlashRankGoodsItem.Add(GapGoodsItem);
            }
            else
            {
                GapGoodsItem.gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Returns the first child item whose name starts with "Good" plus the slot index, or null when
    /// none matches.
    /// </summary>
    GameFlashRankGoodsItem GetGoodsItem(GameObject Cobj, int Index)
    {
        GameFlashRankGoodsItem[] itemarray = Cobj.GetComponentsInChildren<GameFlashRankGoodsItem>();
        for (int i = 0; i < itemarray.Length; i++)
        {
            if (itemarray[i].name.StartsWith("Good" + Index))
            {
                return itemarray[i];
            }
        }
        return null;
    }
    /// <summary>
    /// Refreshes all item cells and then opens unlock prefab 47 for the item returned by
    /// GameReadyControler.GetGoodsIndex(Index).
    /// </summary>
    public void UnLockGoods(int Index)
    {
        RefrashGoodsView();
        CTools.SetButtonCanOnClick(gameObject, false);
        GameObject Cobj = gameGui.CreateGUIPrefab(47);
        GameGoodsLockControler GapControler = Cobj.GetComponent<GameGoodsLockControler>();
        GapControler.CobjControler = gameObject;
        GapControler.TypeId = GameReadyControler.GetGoodsIndex(Index);
    }
    /// <summary>
    /// Items were added in grid order in InitItems, so list position i matches GoodsIndex[i].
    /// </summary>
    public void RefrashGoodsView()
    {
        for (int i = 0; i < FlashRankGoodsItem.Count; i++)
        {
            FlashRankGoodsItem[i].Init(GameReadyControler.GoodsIndex[i] - 1, NotCheckItemLock[GameReadyControler.GoodsIndex[i] - 1], this);
        }
    }
    /// <summary>
    /// Returns the score NextNum steps above the bracket that contains score. 45000 lies in bracket
    /// 2 (30000), so NextNum 1 gives 50000. Scores at or above 200000 use 100000 steps: 350000 is
    /// level (150000/100000)+9 = 10, and NextNum 1 gives (10+1-9)*100000+200000 = 400000.
    /// </summary>
    public static int getCurRankScore(int score, int NextNum)
    {
        int TempLevel = -1;
        int NextScore = 0;
        for (int i = 0; i < scoreLevelRankNum.Length; i++)
        {
            if (score >= scoreLevelRankNum[i] && score < scoreLevelRankNum[scoreLevelRankNum.Length - 1])
            {
                TempLevel = i;
            }
        }
        if (TempLevel > -1)
        {
            if (TempLevel + NextNum < scoreLevelRankNum.Length)
            {
                NextScore = scoreLevelRankNum[TempLevel + NextNum];
            }
            else
            {
                // Stepping past the table from inside it: level 7 with NextNum 3 gives
                // (7+3-9+1)*100000+200000 = 400000.
                NextScore = (TempLevel + NextNum - scoreLevelRankNum.Length + 1) * 100000 + scoreLevelRankNum[scoreLevelRankNum.Length - 1];
            }
        }
        else
        {
            TempLevel = (score - scoreLevelRankNum[scoreLevelRankNum.Length - 1]) / 100000 + scoreLevelRankNum.Length;
            NextScore = (TempLevel + NextNum - scoreLevelRankNum.Length) * 100000 + scoreLevelRankNum[scoreLevelRankNum.Length - 1];
        }

        return NextScore;
    }
    /// <summary>
    /// Remaining count needed for a tier, never below 0. Tiers without a case return 0, which means
    /// no requirement. Tier 3 needs stage 15, so a highest stage of 12 leaves 3.
    /// </summary>
    public static int CheckLevelUseNum(int tempLevel)
    {
        int TempLevel = 0;
        switch (tempLevel)
        {
            case 1:
            case 2:
                TempLevel = LimitNum2[tempLevel] - (int)GlobalGameDate.GameHeroLevel;
                break;
            case 3:
            case 4:
                TempLevel = LimitNum2[tempLevel] - (int)GlobalGameDate.GameMaxLevel;
                break;
            case 5:
            case 6:
                TempLevel = LimitNum2[tempLevel] - (int)GlobalGameDate.SignDayNum;
                break;
        }
        if (TempLevel < 0)
        {
            TempLevel = 0;
        }
        return TempLevel;
    }
    /// <summary>
    /// Scans every tier and keeps the last one that passes both checks. With a score of 60000 and
    /// hero level 4, tier 1 (needs 3) passes but tier 2 (needs 6) fails, so the result is 1.
    /// </summary>
    public static int CheckLevelNum(int score)
    {
        int CurLevel = 0;
        for (int i = 0; i < scoreLevelNum.Length; i++)
        {
            if (score >= scoreLevelNum[i] && CheckLevelUseNum(i)<=0)
            {
                CurLevel = i;
            }
        }
        return CurLevel;
    }
    /// <summary>
    /// Same scan on score alone, since the extra requirements depend on the local player's data.
    /// </summary>
    public static int CheckFriendLevelNum(int score)
    {
        int CurLevel = 0;
        for (int i = 0; i < scoreLevelNum.Length; i++)
        {
            if (score >= scoreLevelNum[i])
            {
                CurLevel = i;
            }
        }
        return CurLevel;
    }
    /// <summary>
    /// Each frame it shows the time left until local midnight, e.g. 14:20 shows 9 hours 39 minutes,
    /// using the whole hours and minutes of the clock.
    /// </summary>
    void Update()
    {
        {
            int TempHour = 23-System.DateTime.Now.Hour;
            int TempMinute = 59 - System.DateTime.Now.Minute;
            ShowDayTime.text = TempHour + "时" + TempMinute + "分后重置";
        }
        // showtime crosses ShowTimeMax once after each reset. At that moment, if the exit button
        // is clickable and no start is pending, the item view checks unlock popups and any other
        // view checks reward popups.
        if (showtime < ShowTimeMax)
        {
            showtime += Time.deltaTime;
            if (showtime >= ShowTimeMax)
            {
                {
                    if ( CTools.GetCanOnClick(ExitButton) && isCanPress == 0)
                    {
                       if (CurSelectView == 1)
                       {
                           GameGoodsShowLockControler.CheckShowGameGoodsLock(gameObject);
                       }
                       else
                       { 
                           ShowGameGetReward(); 
                       }
                    }
                }
            }
        }
        // The Escape and Home keys leave the screen only while the exit button is clickable, so an
        // open dialog blocks them.
        if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Home))
        {
            if (CTools.GetCanOnClick(ExitButton))
            {
                ExitOnClick(null);
            }
        }
    }
}
