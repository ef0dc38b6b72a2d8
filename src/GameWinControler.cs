/*
 * Runs the level-complete screen. It resets its display when shown, plays the star and score
 * animations as animation events arrive, and on a button press routes to the main GUI, the flash
 * ranking, the next level, a replay or a paid restart. Rewards build up in the static ObscuredInt
 * fields. InitScore splits them into base and pet-bonus amounts, and SaveData moves them into
 * GlobalGameDate. Buttons stay locked until m_init is true and GameWin_State is back at 0, which
 * StarAnimOver sets after the last star event. Every exit sets isClose, switches the animator and
 * calls Close one frame later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using LitJson;
using CodeStage.AntiCheat.ObscuredTypes;

public class GameWinControler
: MonoBehaviour
{
    /// <summary>
    /// Slot indices into NumberShow_Score. Even slots hold the base amount and odd slots the pet
    /// bonus for score, money and experience, and slot 6 holds energy. InitScore fills the same
    /// slots by literal index, so the two must stay in step.
    /// </summary>
    private const int NumberShow_ScoreID = 0;
    private const int NumberShow_AddScoreID = 1;
    private const int NumberShow_MoneyID = 2;
    private const int NumberShow_AddMoneyID = 3;
    private const int NumberShow_ExpID = 4;
    private const int NumberShow_AddExpID = 5;
    private const int NumberShow_JingliID = 6;

    public int ScriptType = 0; //0 纯闯关  1 无尽模式  2 挑战赛

    /// <summary>
    /// When 1, the level label shows a fixed weekly-contest title and Close zeroes the energy
    /// reward.
    /// </summary>
    public int TypeId = 0;

    public UIEventListener GameWin_Exit;
    public UIEventListener GameWin_Start;
    public UIEventListener GameWin_Restart;
    public UIEventListener GameWin_ToFlashRank;
    public UIEventListener GameWin_Praise;

    public UIAnimationButton[] Stars;
    public UILabel Level;
    public UILabel PraiseLevel;
    public NumberShow[] NumberShow_Score;
    /// <summary>
    /// These are static, so the amounts outlive any one screen. SaveData zeroes each one it adds to
    /// the player data, and InitScore folds the combo experience into GameWin_GetExp and zeroes it.
    /// </summary>
    public static ObscuredInt GameWin_GetMoney = 0;
    public static ObscuredInt GameWin_GetJingli = 0;		// 赢一关基础精力; #518;
    public static ObscuredInt GameWin_GetExp = 0;       //获得经验_基础
    public static ObscuredInt GameWin_GetHonor = 0;
    public static ObscuredInt GameWin_GetComboExp = 0;       //combo获得经验_基础
    /// <summary>
    /// Number of stars earned. StartAnimOver lights this many, and StarAnimOver counts
    /// GameWin_State up to it before unlocking the buttons.
    /// </summary>
    [HideInInspector]
    public int StarNum = 0;
    /// <summary>
    /// Reset in Close. When true with three stars, StartAnimOver may roll the pet lottery.
    /// </summary>
    [HideInInspector]
    public bool FirstThreeStar = false;
    public GameObject StarBomb;
    public GameObject ShowScoreNot;
    public UnityEngine.GameObject[] ReviveGiftObj;	// 凯旋礼包+限时折扣复活; 0 = 凯旋, 1 = 限时折扣;
    public UILabel ReviveGiftPrice;// 当前限时折扣复活礼包价格；
    public UISprite ReviveGiftBg;// 当前限时折扣复活礼包背景图；

    [HideInInspector]
    public GameRunControler gameRun;
    private GameGUIControler gameGui;

    private Animator anim;

    /// <summary>
    /// Exit chosen, read by Close: 1 is main GUI, 2 is replay, 3 is next level, 4 is flash ranking,
    /// and 0 (set after a successful purchase) restarts the run.
    /// </summary>
    private int isClose = 0;
    /// <summary>
    /// Star animation step; the exit, ranking and replay handlers only act while it is 0.
    /// </summary>
    private int GameWin_State = 0;
    private int GamePet_Score = 0;
    private int GamePet_Money = 0;
    private int GamePet_Exp = 0;
    private bool isShowOver = false;

    public UnityEngine.GameObject CloudShow;
    /// <summary>
    /// Makes Close act once, even if several clicks each start delayCloseHandle.
    /// </summary>
    private bool closeIsOpen = false;

    /// <summary>
    /// Becomes true when the star sequence finishes, or at once in ScriptType 1. Every click
    /// handler except PraiseOnClick checks it.
    /// </summary>
    bool m_init = false;
    #region 初始化
    /// <summary>
    /// Wires the click handlers once. The optional buttons are null-checked because a layout may
    /// leave them unset. The per-show reset lives in InitStart.
    /// </summary>
    void Start()
    {
        gameGui = GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
        anim = GetComponent<Animator>();

        GameWin_Exit.onClick = this.ExitOnClick;
        GameWin_Start.onClick = this.StartOnClick;
        if (GameWin_Restart != null) GameWin_Restart.onClick = this.ContinueOnClick;
        if (GameWin_ToFlashRank != null) GameWin_ToFlashRank.onClick = this.ToFlashRankOnClick;
        if (GameWin_Praise != null) GameWin_Praise.onClick = this.PraiseOnClick;

        InitStart();
    }

    public void InitStart()
    {
        isClose = 0;
        GameWin_State = 0;
        isShowOver = false;
        closeIsOpen = false;
		m_init = false;
        GamePet_Score = 0;

		// ScriptType 1 unlocks the buttons immediately. The other types wait for StarAnimOver to
		// finish the star sequence.
		if (ScriptType == 1)
		{
            m_init = true;
		}
		else
		{
			GameNewYearGiftControler.CheckActOver_LevelOrFlash();	// 检查闪耀周或率百福活动是否结束；
			GameNewYearGiftControler.CheckActOver_Lottert();		// 检查抽奖活动是否结束；
		}

        if (GameWin_ToFlashRank != null)
        {
            // The flash ranking button only appears once the highest level reached is 10 or more.
            if ((int)GlobalGameDate.GameMaxLevel < 10)
            {
                GameWin_ToFlashRank.gameObject.SetActive(false);
            }
            else
            {
                GameWin_ToFlashRank.gameObject.SetActive(true);
            }
        }
        if (TypeId == 1)
        {
            Level.text = "宝石周赛";
        }
        else
        {
            Level.text = GlobalGameDate.GameLevel + "";
        }

        // Counters start from zero so the slow adds in InitScore count up from nothing.
        if (NumberShow_Score.Length > 0)
        {
            for (int i = 0; i < NumberShow_Score.Length; i++)
            {
                NumberShow_Score[i].HpNumber = 0;
                NumberShow_Score[i].Init();
            }
        }
        for (int i = 0; i < Stars.Length; i++)
        {
            Stars[i].gameObject.SetActive(true);
            Stars[i].setNormalState();
        }
        if (GameWin_Praise != null)
        {
            if (PraiseLevel != null)
            {
                PraiseLevel.text = "0";
            }
            // The label shows 0 until RefrashPraiseButton reads the entry count for this level
            // from Server_Player.mLevelDescInfoList.
            StartCoroutine(Server_Player.Get_LevelDesc(GlobalGameDate.GameLevel, this));
        }
        // Only slots 0 and 1 report an event. Any further slots are read but ignored.
        for (int i = 0; i < GameRunControler.GoodTimeCanShow.Length; i++)//#718#限时道具赠送统计
        {
            if (GameRunControler.GoodTimeCanShow[i] == true)
            {
                if (i == 0)
                {
                    GameTalkingData.getInstance().OnEvent("TimeGoodsLiuxing", "Liuxing", "0");
                }
                else if (i == 1)
                {
                    GameTalkingData.getInstance().OnEvent("TimeGoodsJiguang", "Jiguang", "0");
                }
            }
        }
        //刷新通关统计------------------------#424#------------------------
        StartCoroutine(Server_Player.UpdateGameDate());
    }

    /// <summary>
    /// Does nothing when isShow is false. Otherwise it shows exactly one of the two revive objects.
    /// </summary>
    public void SetReviveObj(bool isShow)
    {
        if (isShow)
        {
            // Gift slot 12 in state 2 shows the triumph object alone.
            if ((int)GlobalGameDate.GameGiftsOpen[12] == 2)	// 显示凯旋礼包复活
            {
                if (this.ShowScoreNot != null) this.ShowScoreNot.SetActive(false);
                this.ReviveGiftObj[0].gameObject.SetActive(true);
                this.ReviveGiftObj[1].gameObject.SetActive(false);
            }
            else
            {
                this.ReviveGiftObj[0].gameObject.SetActive(false);
                this.ReviveGiftObj[1].gameObject.SetActive(true);

                // The first matching gift wins: slot 8 only if the first-purchase gift is not yet
                // bought, then slot 9, then slot 11. Each match hides ShowScoreNot and sets that
                // gift's price and background. If none match, object 1 stays visible with its
                // default look.
                if (!GlobalGameDate.BuyFirstGift && (int)GlobalGameDate.GameGiftsOpen[8] == 2)	// 休闲礼包状态- 开启中; 购买游戏首充礼包优先显示;
                {
                    if (this.ShowScoreNot != null) this.ShowScoreNot.SetActive(false);
                    this.ReviveGiftPrice.text = MiPayControler.payPrece[25] + "元购买";
                    this.ReviveGiftBg.spriteName = "gqsl-26a";	// 限时折扣背景图-优化版3.40;
                }
                else if ((int)GlobalGameDate.GameGiftsOpen[9] == 2)	// 活力礼包状态- 开启中; 购买游戏首充礼包优先显示;
                {
                    if (this.ShowScoreNot != null) this.ShowScoreNot.SetActive(false);
                    this.ReviveGiftPrice.text = MiPayControler.payPrece[26] + "元购买";
                    this.ReviveGiftBg.spriteName = "gqsl-27a";	// 限时折扣背景图-优化版3.40;
                }
                else if ((int)GlobalGameDate.GameGiftsOpen[11] == 2)	// 经验礼包状态- 开启中; 购买游戏首充礼包优先显示;
                {
                    if (this.ShowScoreNot != null) this.ShowScoreNot.SetActive(false);
                    this.ReviveGiftPrice.text = MiPayControler.payPrece[28] + "元购买";
                    this.ReviveGiftBg.spriteName = "gqsl-28a";	// 限时折扣背景图- 优化版3.40;
                }
                else
                {
                    // 若无满足上述条件的礼包，则无操作，保持默认；即：过关界面不显示任何礼包内容；维持凯旋礼包背景下的复活按钮；
                }
            }
        }
    }
    #endregion
    #region 触发处理
    void Update()
    {
        // Escape and Home only act while the exit button is clickable, and ExitOnClick still
        // applies its own lock check.
        if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Home))//#728#增加手机返回键处理逻辑
        {
            if (CTools.GetCanOnClick(GameWin_Exit))
            {
                ExitOnClick(null);
            }
        }
        if (isShowOver) return;
    }

    /// <summary>
    /// Ignored until the stars finish. It sets isClose to 1 and plays animator State 1, and Close
    /// runs one frame later.
    /// </summary>
    private void ExitOnClick(GameObject button)
    {
		if(GameWin_State != 0 || !m_init)	// 星级动画未播放完毕，不允许操作界面-回到主页按钮;
		{
			return;
		}
        isClose = 1;
        anim.SetInteger("State", 1);

        StartCoroutine(delayCloseHandle());
    }
    /// <summary>
    /// Same flow as ExitOnClick, with isClose 4, so Close saves progress before loading the flash
    /// ranking.
    /// </summary>
    private void ToFlashRankOnClick(GameObject button)
    {
		if(GameWin_State != 0 || !m_init)	// 星级动画未播放完毕，不允许操作界面-回到主页按钮;
		{
			return;
		}
        isClose = 4;
        anim.SetInteger("State", 1);
        StartCoroutine(delayCloseHandle());
    }
    /// <summary>
    /// Not gated by m_init. It disables this screen's and the top bar's buttons while the praise
    /// panel, which receives this object as CobjControler, is open.
    /// </summary>
    private void PraiseOnClick(GameObject button)
    {
        CTools.SetButtonCanOnClick(this.gameObject, false);
        gameGui.ShowTopData.SetButtonCanOnClick(false);
        GameObject NewObject=gameGui.CreateGUIPrefab((int)GameLoadControler.GameGUI_Name.GamePraise);
        GamePraiseControler mGamePraiseControler = NewObject.GetComponent<GamePraiseControler>();
        mGamePraiseControler.CobjControler = this.gameObject;
    }
    public void RefrashPraiseButton()
    {
        if (PraiseLevel != null)
        {
            PraiseLevel.text = Server_Player.mLevelDescInfoList[GlobalGameDate.GameLevel].Count.ToString();
        }
    }
    private void ContinueOnClick(GameObject button)
    {
		if(GameWin_State != 0 || !m_init)	// 星级动画未播放完毕，不允许操作界面-回到主页按钮;
		{
			return;
		}
        isClose = 2;
        anim.SetInteger("State", 1);
        StartCoroutine(delayCloseHandle());
    }
    #region 购买挑战赛的钥匙处理
    /// <summary>
    /// Both dialog outcomes only re-enable this screen's collider. The strings passed in
    /// StartOnClick match these two method names.
    /// </summary>
    private void UI_SureDialog_ResultOK()
    {
        CTools.SetBoxCollider(this.gameObject, true);
    }

    private void UI_SureDialog_ResultCancel()
    {
        CTools.SetBoxCollider(this.gameObject, true);
    }
    #endregion

    /// <summary>
    /// In ScriptType 1 this starts a purchase instead of closing, and isClose is then set by
    /// MiPayOK. Other types close with isClose 3.
    /// </summary>
    private void StartOnClick(GameObject button)
    {
		if(!m_init)	// 星级动画未播放完毕，不允许操作界面-回到主页按钮;
		{
			return;
		}

        if (ScriptType == 1)//#430#挑战赛糖果购买卡片处理
        {
            if (MiPayControler.PaySDKType_Free)
            {
                gameGui.UI_SureBuy(gameObject, 28, "亲！此版本为免费体验版，暂不支持充值哦！", 100, "UI_SureDialog_ResultOK", "UI_SureDialog_ResultCancel");
                return;
            }
            // The collider stays off while payment runs. MiPayOK or MiPayFail turns it back on.
            CTools.SetBoxCollider(this.gameObject, false);
            gameGui.MiPay.MiPay(new string[] { "BP00000006", MiPayControler.payPrece[5].ToString(), MiPayControler.payName[5], "0" }, this.gameObject, "MiPayOK", "MiPayFail");
            return;
        }
        isClose = 3;
        anim.SetInteger("State", 1);
        StartCoroutine(delayCloseHandle());
    }
    /// <summary>
    /// Leaves isClose at 0, so Close takes its final branch and restarts the run through
    /// GameOverReStart.
    /// </summary>
    private void MiPayOK(string paycode)
    {
        isClose = 0;

        GameGoldSliverShopControler.MiPayOK_Result(paycode);
        anim.SetInteger("State", 1);
        StartCoroutine(delayCloseHandle());
        CTools.SetBoxCollider(this.gameObject, true);
    }
    private void MiPayFail(string paycode)
    {
        CTools.SetBoxCollider(this.gameObject, true);
    }
    #endregion
    #region 其他处理逻辑
    /// <summary>
    /// Each pet factor is looked up for the pet in use (GameUsePet minus one) at its current level,
    /// with stat 2 for score, 0 for money and 1 for experience. The displayed base is the total
    /// minus the pet share. For example, a score of 1000 with a factor of 0.1 gives a pet share of
    /// 100 and a base of 900.
    /// </summary>
    private void InitScore()
    {
        //调用宠物技能进行处理
        GamePet_Score = (int)((int)gameRun.gameManager.mGameScore * GamePetsControler.GetPetsCurLevelAddPro(0, (int)GlobalGameDate.GameUsePet - 1, 2, (int)GlobalGameDate.GamePetsLevel[(int)GlobalGameDate.GameUsePet - 1]));
        GamePet_Money = (int)((int)GameWin_GetMoney * GamePetsControler.GetPetsCurLevelAddPro(0, (int)GlobalGameDate.GameUsePet - 1, 0, (int)GlobalGameDate.GamePetsLevel[(int)GlobalGameDate.GameUsePet - 1]));

        int Count_Score;

        // Combo experience is divided by a level-based count. Below hero level 20 it stays at 1.
        // At level 20 it is 1 + 10/10 = 2, and at level 35 it is 1 + 25/10 = 3, so 90 combo
        // experience adds 30.
        if ((int)GlobalGameDate.GameHeroLevel < 20)
        {
            Count_Score = 1;
        }
        else
        {
            Count_Score = 1 + ((int)GlobalGameDate.GameHeroLevel - 10) / 10;
        }
        GameWin_GetExp = GameWin_GetExp + GameWin_GetComboExp / Count_Score;
        GameWin_GetComboExp = 0;
        GamePet_Exp = (int)((int)GameWin_GetExp * GamePetsControler.GetPetsCurLevelAddPro(0, (int)GlobalGameDate.GameUsePet - 1, 1, (int)GlobalGameDate.GamePetsLevel[(int)GlobalGameDate.GameUsePet - 1]));

        int Score = (int)gameRun.gameManager.mGameScore - GamePet_Score;
        NumberShow_Score[0].SetSlowAdd(Score);
        NumberShow_Score[1].SetSlowAdd(GamePet_Score);
        int Money = (int)GameWin_GetMoney - GamePet_Money;
        NumberShow_Score[2].SetSlowAdd(Money);
        NumberShow_Score[3].SetSlowAdd(GamePet_Money);
        int Exp = (int)GameWin_GetExp - GamePet_Exp;
        NumberShow_Score[4].SetSlowAdd(Exp);
        NumberShow_Score[5].SetSlowAdd(GamePet_Exp);
        NumberShow_Score[6].SetSlowAdd(GameWin_GetJingli);
        // The server gets the full score, not the base part.
        StartCoroutine(Server_Player.Update_LevelInfo(GlobalGameDate.GameLevel, (int)gameRun.gameManager.mGameScore));
    }

    /// <summary>
    /// Fired by the opening animation. ScriptType 0 starts the star sequence by setting
    /// GameWin_State to 1, lights StarNum stars and starts the score counters. Types 1 and 2 only
    /// play a sound.
    /// </summary>
    public void StartAnimOver(GameObject AnimCobj)
    {
        if (ScriptType == 0)
        {
            GameWin_State = 1;
            gameGui.gameMusicContronler.PlayEffectSound(9);
            gameGui.gameMusicContronler.PlayEffectSound(40);
            for (int i = 0; i < Stars.Length; i++)
            {
                Stars[i].gameObject.SetActive(true);
                if (i < StarNum)
                {
                    Stars[i].setPressState1();
                }
                else
                {
                    Stars[i].setNormalState();
                }
            }
            InitScore();
            // Range(0, 100) returns 0 to 99, so the condition holds for 31 of 100 values.
            if (FirstThreeStar && StarNum >= 3 && UnityEngine.Random.Range(0, 100) <= 30)
            {
                bool IsOk = GamePetsControler.CheckGamePetSkill_Lottery();
                if (IsOk == true)
                {
 
                    // Buttons are disabled while the reward panel is open, and this object is
                    // passed to the panel.
                    CTools.SetButtonCanOnClick(this.gameObject, false);
                    GameObject NewObject = gameGui.CreateGUIPrefab((int)(GameLoadControler.GameGUI_Name.UI_gameGoodsLockOK));
                    GameGoodsLockOKControler mGoodsLockOKControler = NewObject.GetComponent<GameGoodsLockOKControler>();
                    mGoodsLockOKControler.Init(this.gameObject, 1, true, new int[] { 15 }, new int[] { 1 });
                    mGoodsLockOKControler.GoodsName.text = "宠物技能奖励";
 
                }
            }
        }
        else if(ScriptType == 2)
        {
            gameGui.gameMusicContronler.PlayEffectSound(9);
        }
        else
        {
            gameGui.gameMusicContronler.PlayEffectSound((int)GameLoadControler.GameSound_Name.back_GameWin);
        }
    }
    /// <summary>
    /// Spawns StarBomb under the star at x offsets 0, 204 and 404. Other object names spawn
    /// nothing.
    /// </summary>
    public void StarAnimBomb(GameObject Cobj)
    {
        switch (Cobj.name)
        {
            case "Star1":
                GameObject Obj1 = CTools.CreatObj(StarBomb, 0, 0, 0,Cobj.transform);
                break;
            case "Star2":
                GameObject Obj2 = CTools.CreatObj(StarBomb, 204, 0, 0, Cobj.transform);
                break;
            case "Star3":
                GameObject Obj3 = CTools.CreatObj(StarBomb, 404, 0, 0, Cobj.transform);
                break;
        }

    }
    /// <summary>
    /// Each PlayEffect event advances one star. With StarNum 3, the state goes 1→2→3, and the third
    /// event finds 3 not below 3, so it resets to 0 and unlocks the buttons. With StarNum 0, the
    /// first event unlocks.
    /// </summary>
    public void StarAnimOver(string CobjName)
    {
        if (CobjName.Equals("PlayEffect"))
        {
            gameGui.gameMusicContronler.PlayEffectSound(39);
            if (GameWin_State < StarNum)
            {
                GameWin_State++;
            }
            else
            {
                GameWin_State = 0;
                m_init = true;
            }
        }

    }
    /// <summary>
    /// Waits one frame, ends the running game, sets the load type and shows the loading screen with
    /// the cloud effect on the GUI parent.
    /// </summary>
    private IEnumerator LoadGame(int LoadTypeID)
    {
        yield return new WaitForEndOfFrame();
        gameRun.GameOverCancel(null);
        GameGUIControler.FormGameRun = true;
        GameLoadGameRun.LoadType = LoadTypeID;
        gameGui.ShowGameLoad();
        CTools.CreatObj(CloudShow, 0, 0, 1100, gameGui.GUIParent);
    }
    /// <summary>
    /// Delays Close by one frame after the animator State change.
    /// </summary>
    public IEnumerator delayCloseHandle()
    {
        yield return new WaitForEndOfFrame();
        Close();
    }
    /// <summary>
    /// The level counter is incremented first, so the level just played sits at index GameLevel - 2
    /// and the next one at GameLevel - 1. For example, finishing at GameLevel 5 makes it 6, updates
    /// index 4 and unlocks index 5.
    /// </summary>
    private void SaveData()
    {
        GlobalGameDate.GameLevel++;
        if ((int)GameWin_GetMoney > 0)
        {
            GlobalGameDate.Game_Gold += GameWin_GetMoney;
            GlobalGameDate.Count_Silver += GameWin_GetMoney;
            // The silver event is sent only when crystals are at most 1000 × (BuyGoldTimes + 1) or
            // gold is at most 250000 × (BuyGoldTimes + 1). With BuyGoldTimes 0, that means 1000
            // crystals or 250000 gold.
            if ((int)GlobalGameDate.Game_Crystal <= 1000 * ((int)GlobalGameDate.BuyGoldTimes + 1) ||
                (int)GlobalGameDate.Game_Gold <= 250000 * ((int)GlobalGameDate.BuyGoldTimes + 1))//判断用户为第几次购买银币
            {
                GameTalkingData.getInstance().OnEvent("GetSilver", "SilverNum", GameWin_GetMoney, "SilverType", "过关获得");
            }
            GameWin_GetMoney = 0;
        }
        if ((int)GameWin_GetExp > 0)
        {
            GlobalGameDate.GameCurExp += GameWin_GetExp;
            GameWin_GetExp = 0;
        }
        if ((int)GameWin_GetJingli > 0)
        {
            // Energy is capped at 40 after adding.
            GlobalGameDate.GameEnergy = GlobalGameDate.GameEnergy + GameWin_GetJingli;
            if ((int)GlobalGameDate.GameEnergy >= 40)
            {
                GlobalGameDate.GameEnergy = 40;
            }
            GameWin_GetJingli = 0;
        }
        if ((int)GameWin_GetHonor > 0)
        {
            GlobalGameDate.GameHonors += GameWin_GetHonor;
            GlobalGameDate.TaskCount((int)GameLoadControler.GameTaskType_Name.TaskGetHonor, (int)GameWin_GetHonor);
            GameWin_GetHonor = 0;
        }
        // Lock states 3, 5 and 7 move to 4, 6 and 8 and set 1, 2 and 3 stars. GameStars gains only
        // the difference, so going from 1 star to 2 adds 1. Other states keep their stars.
        int StarOld = (int)GlobalGameDate.GameLevelStar[GlobalGameDate.GameLevel - 2];
        if ((int)GlobalGameDate.GameLevelLock[GlobalGameDate.GameLevel - 2] == 3)
        {
            GlobalGameDate.GameLevelLock[GlobalGameDate.GameLevel - 2] = 4;
            GlobalGameDate.GameLevelStar[GlobalGameDate.GameLevel - 2] = 1;
            GlobalGameDate.GameStars += GlobalGameDate.GameLevelStar[GlobalGameDate.GameLevel - 2] - StarOld;
        }
        else if ((int)GlobalGameDate.GameLevelLock[GlobalGameDate.GameLevel - 2] == 5)
        {
            GlobalGameDate.GameLevelLock[GlobalGameDate.GameLevel - 2] = 6;
            GlobalGameDate.GameLevelStar[GlobalGameDate.GameLevel - 2] = 2;
            GlobalGameDate.GameStars += GlobalGameDate.GameLevelStar[GlobalGameDate.GameLevel - 2] - StarOld;
        }
        else if ((int)GlobalGameDate.GameLevelLock[GlobalGameDate.GameLevel - 2] == 7)
        {
            GlobalGameDate.GameLevelLock[GlobalGameDate.GameLevel - 2] = 8;
            GlobalGameDate.GameLevelStar[GlobalGameDate.GameLevel - 2] = 3;
            GlobalGameDate.GameStars += GlobalGameDate.GameLevelStar[GlobalGameDate.GameLevel - 2] - StarOld;
        }
        // Raises the next level's lock to at least 2 without lowering a higher state.
        if ((int)GlobalGameDate.GameLevelLock[GlobalGameDate.GameLevel - 1] < 2)
        {
            GlobalGameDate.GameLevelLock[GlobalGameDate.GameLevel - 1] = 2;
        }
        GlobalGameDate.SaveGold();
        GlobalGameDate.SaveLevel();
        GlobalGameDate.SaveOnlineValue(GlobalGameDate.Online_GameTime);
    }
    /// <summary>
    /// FirstThreeStar is cleared even on repeated calls, and the rest runs only the first time.
    /// Only isClose 4 and the next-level path call SaveData.
    /// </summary>
    private void Close()
    {

        FirstThreeStar = false;
        if (closeIsOpen == false)
        {
            closeIsOpen = true;
        }
        else
        {
            return;
        }
        Debug.Log("胜利界面启动");

        if (TypeId == 1)
        {
            GameWin_GetJingli = 0; //需要
        }
        if (isClose == 1)
        {
            StartCoroutine(LoadGame((int)GameLoadControler.GameGUILoadGameRun_Name.LoadGUI));
        }
        else if (isClose == 4)
        {
            SaveData();
            StartCoroutine(LoadGame((int)GameLoadControler.GameGUILoadGameRun_Name.LoadFlashRank));
        }
        else if (isClose == 3)
        {
            int Level = GlobalGameDate.GameLevel;
            // Levels 10, 25, 40, 55 and 70, or any highest level of 5 or more, go to the main GUI
            // instead of the next level.
            if (Level == 10 || Level == 25 || Level == 40 || Level == 55 || Level == 70 || (int)GlobalGameDate.GameMaxLevel >= 5)//#263#3.9版本新手引导通关跳转回马场
            {
                StartCoroutine(LoadGame((int)GameLoadControler.GameGUILoadGameRun_Name.LoadGUI));
            }
            else
            {
                // This path saves, flags the next level and shows the cloud, then returns without
                // starting CloseGameObject, so the screen is not destroyed here.
                if (GlobalGameDate.GameLevel < 90 && GlobalGameDate.GameMode == 0)//#218#
                {
                    
                    GlobalGameDate.TeachingStep = 0; //#263#3.9版本新手引导
                    GlobalGameDate.GameNextLevel = true;
                    SaveData();
                    CTools.CreatObj(CloudShow, 0, 0, 1100, gameGui.GUIParent);
                    return;
                }

                else
                {

                    StartCoroutine(LoadGame((int)GameLoadControler.GameGUILoadGameRun_Name.LoadGUI));
                }

            }
        }
        else if (isClose == 2)
        {
            // The replay removes the current level and builds it again, using Endless mode for
            // ScriptType 0 and Challenge mode otherwise.
            gameRun.DestroyLevel(GlobalGameDate.GameLevel);
            if (ScriptType == 0)
            {
                gameRun.SetNewLevel(GlobalGameDate.GameLevel, (int)GameLoadControler.GameModeType_Name.Endless);
            }
            else
            {
                gameRun.SetNewLevel(GlobalGameDate.GameLevel, (int)GameLoadControler.GameModeType_Name.Challenge);
            }
        }
        else
        {
            gameRun.GameOverReStart(null);
        }
        StartCoroutine("CloseGameObject");
    }
    private void GameRunShowOK(GameObject Cobject)
    {
        StartCoroutine("CloseGameObject");
    }
    private void GameRunLoad(GameObject Cobject)
    {
        gameRun.SetNewLevel(GlobalGameDate.GameLevel, true, (int)GameLoadControler.GameModeType_Name.Endless);
    }
    /// <summary>
    /// Saves the online time, then waits a frame before destroying the screen. It is started by
    /// name, which Unity allows to be stopped by that same name.
    /// </summary>
    private IEnumerator CloseGameObject()//#511#2.1新礼包开放
    {
        GlobalGameDate.SaveOnlineValue(GlobalGameDate.Online_GameTime);
        yield return new WaitForEndOfFrame();//延迟一帧 确保信息保存到本地;
        Destroy(this.gameObject);
    }


    #endregion

}
