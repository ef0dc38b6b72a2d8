/*
 * Runs the main menu screen. Start hooks up the button handlers, starts the background music and
 * the top bar, bumps the login counter once per save flag and starts the activity and mail
 * requests. Clicks open dialogs, the map or the loading scene through the GameGUIControler found
 * by name. Most dialog paths first turn off clicks on the top bar and on this menu, and set this
 * gameObject as the dialog's CobjControler. Update polls global state each frame, but only while
 * Button_Level is clickable. It sets badge icons, opens sign-in, month card and festival popups by
 * itself, and lays out the gift buttons once payment setup reports m_Init.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;


public class GameMainMeun : MonoBehaviour {
    //活动图标
    private const int ShowIcon_SignIn = 0;
    private const int ShowIcon_Mail = 1;
    private const int ShowIcon_Lottery = 2;
    private const int ShowIcon_FirstGift = 3;
    private const int ShowIcon_LevelGift = 4;
    private const int ShowIcon_FlashGift = 5;
    private const int ShowIcon_HotSaleGift = 6;
    private const int ShowIcon_NewYearsGift = 7;
    private const int ShowIcon_SpringGift = 8;

    public UIEventListener Button_Level;
    public UIEventListener Button_Challenge;
    public UIEventListener Button_Flash;

    /// <summary>
    /// All of these share ButtonShowClick, which picks the action by GameObject name, so renaming a
    /// button in the scene silently unhooks it.
    /// </summary>
    public UIEventListener[] Button_Show;
    public GameObject[] ShowIcon;
    public UILabel[] ShowIconLable;

    public GameObject CloudShow;

    /// <summary>
    /// Looked up in Start from the scene object named "GameGUI"; every handler and Update rely on
    /// it.
    /// </summary>
    GameGUIControler gameGui;


    /// <summary>
    /// Seconds since the menu started, counted only up to 1; until then Update does nothing else,
    /// giving a one second delay before any popup.
    /// </summary>
    float showTime = 0;
    /// <summary>
    /// -1 until the gift column is laid out; after that it is the number of slots already used (1
    /// or 3), where the festival buttons start stacking.
    /// </summary>
    private int m_InitGift = -1;
    // Use this for initialization
    void Start() {
        gameGui = GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
        Button_Level.onClick = LevelOnClick;
        Button_Challenge.onClick = ChallengeOnClick;
        Button_Flash.onClick = FlashOnClick;

        for (int i = 0; i < Button_Show.Length; i++) {
            Button_Show[i].onClick = ButtonShowClick;
        }
        //音量控制
        if (gameGui != null) {
            // The ObscuredByte casts here and below just yield 0.
            gameGui.gameMusicContronler.BGMusicPlay((int)((ObscuredByte)(0)));
        }
        gameGui.ShowTopData.SetTopDataVisible((int)((ObscuredByte)(0)), true);
        // The counter only moves while the flag is 0; setting it to 1 keeps later returns to this
        // menu from counting again.
        if (GlobalGameDate.GameLogonTimesIsSave == ((ObscuredByte)(0))) {
            GlobalGameDate.GameLogonTimesIsSave = 1;
            GlobalGameDate.GameLogonTimes++;
        }

        // Both run as coroutines on this MonoBehaviour, so Unity stops them if this menu object is
        // destroyed or deactivated.
        base.StartCoroutine(Server_Player.Get_Activity());
        base.StartCoroutine(Server_Player.GetMails());
    }

    /// <summary>
    /// 按钮弹出礼包和奖励
    /// </summary>
    /// <param name="button"></param>
    void ButtonShowClick(GameObject button) {
        // Names not listed fall to default and do nothing.
        switch (button.name) {
            case "GoldButton":
                gameGui.ShowGameGlodSliverShop((int)((ObscuredByte)(3)));
                break;
            case "RegistrationButton":
                // Unlike the gift cases, this path leaves the top bar clickable and only turns off
                // this menu's buttons.
                CTools.SetButtonCanOnClick(base.gameObject, false);
                GameObject GuiSingIn = gameGui.ShowGameSignIn();
                GameSignInControler comSIGin = GuiSingIn.GetComponent<GameSignInControler>();
                comSIGin.MapControler = null;
                comSIGin.CobjControler = base.gameObject;
                break;
            case "LettersButton":
                // Mail hides the top bar instead of turning off clicks, and leaves this menu's
                // buttons enabled.
                gameGui.ShowTopData.SetTopDataVisible((int)((ObscuredByte)(0)), false);
                gameGui.ShowGameMail();
                break;
            case "LotteryButton":
                gameGui.ShowTopData.SetButtonCanOnClick(false);
                CTools.SetButtonCanOnClick(base.gameObject, false);
                GameObject GuiGame_Lottery = gameGui.CreateGUIPrefab(53);
                GameLotteryControler CompLottery = GuiGame_Lottery.GetComponent<GameLotteryControler>();
                CompLottery.CobjControler = base.gameObject;
                break;
            case "GiftLevelButton":
                gameGui.ShowTopData.SetButtonCanOnClick(false);
                CTools.SetButtonCanOnClick(base.gameObject, false);
                GameObject GuiBuyGame = gameGui.CreateGUIPrefab(140);//闭锁
                GameBuyGoldControler buyGoldCompFirst = GuiBuyGame.GetComponent<GameBuyGoldControler>();
                buyGoldCompFirst.CobjControler = base.gameObject;
                break;
            case "GiftFlashButton":
                gameGui.ShowTopData.SetButtonCanOnClick(false);
                CTools.SetButtonCanOnClick(base.gameObject, false);
                GameObject GuiBuyGame_Flash = gameGui.CreateGUIPrefab(141);//闪电战
                GameBuyGoldControler buyGoldCompFlash = GuiBuyGame_Flash.GetComponent<GameBuyGoldControler>();
                buyGoldCompFlash.CobjControler = base.gameObject;
                break;
            case "GiftHotSaleButton":
                gameGui.ShowTopData.SetButtonCanOnClick(false);
                CTools.SetButtonCanOnClick(base.gameObject, false);
                GameObject GuiBuyGame_Hot = gameGui.CreateGUIPrefab(142);//hot sale
                GameBuyGoldControler buyGoldCompHot= GuiBuyGame_Hot.GetComponent<GameBuyGoldControler>();
                buyGoldCompHot.CobjControler = base.gameObject;
                break;
            // Prefab 143 here and 144 below are the same ids Update opens as 143 + i for festival
            // activity 0 and 1.
            case "GiftNewYearsButton":
                gameGui.ShowTopData.SetButtonCanOnClick(false);
                CTools.SetButtonCanOnClick(base.gameObject, false);
                GameObject GuiBuyGame_NewYearGift = null;
                GuiBuyGame_NewYearGift = gameGui.CreateGUIPrefab(143);//newyear
                GameNewYearGiftControler newyearGointler = GuiBuyGame_NewYearGift.GetComponent<GameNewYearGiftControler>();
                newyearGointler.CobjControler = base.gameObject;
                break;
            case "GiftSpringButton":
                gameGui.ShowTopData.SetButtonCanOnClick(false);
                CTools.SetButtonCanOnClick(base.gameObject, false);
                GameObject GuiBuyGame_springfesGift = null;
                GuiBuyGame_springfesGift = gameGui.CreateGUIPrefab(144);
                GameNewYearGiftControler springFestivalCompler = GuiBuyGame_springfesGift.GetComponent<GameNewYearGiftControler>();
                springFestivalCompler.CobjControler = base.gameObject;
                break;
            default:
                break;
        }
    }


    /// <summary>
    /// The first click with TeachingForMainMenu at 0 starts the tutorial run and saves that it
    /// began. Every later click opens the level map.
    /// </summary>
    void LevelOnClick(GameObject button) {
        GameTalkingData.getInstance().OnEvent("MainMeunOnClick", "ButtonIndex", "1");
        if (GlobalGameDate.TeachingForMainMenu == 0) {
            // Both arrays are zeroed before the tutorial level loads.
            CTools.InitArray(ref GlobalGameDate.GameGoodUse, 0);
            CTools.InitArray(ref GameRunControler.SaveGoodShow, 0);
            // A nonzero value sends the next click to the map branch; the value is kept by
            // SaveTeach below.
            GlobalGameDate.TeachingForMainMenu = 125;
           
            GlobalGameDate.GameLevel = 1;//新手引导
            GlobalGameDate.GameMode = 0;
            GlobalGameDate.TeachingSaveStepForMainMenu = 125;
            GlobalGameDate.TeachingSaveStepForFlash = 3;
            //闯关模式教学
            GlobalGameDate.TeachingSaveStep = 160;
            gameGui.ShowTopData.SetTopDataVisible((int)((ObscuredByte)(0)), false);
            gameGui.gameMusicContronler.BGMusicPause();
            GameLoadGameRun.LoadType = 0;
            gameGui.ShowGameLoad();


            // Clouds are placed at z 1100 under the GUI parent. Every UIAnimationButton and
            // ParticleOver on them gets this menu's object name as TargetName, so renaming the
            // menu object changes what they address.
            GameObject clouds = CTools.CreatObj(CloudShow, 0, 0, 1100, gameGui.GUIParent);
            UIAnimationButton[] targetAnim = clouds.GetComponents<UIAnimationButton>();
            for (int i = 0; i < targetAnim.Length; i++) {
                targetAnim[i].TargetName = base.gameObject.name;
            }
            ParticleOver[] targetParticle = clouds.GetComponents<ParticleOver>();
            for (int i = 0; i < targetParticle.Length; i++) {
                targetParticle[i].TargetName = base.gameObject.name;
            }

            // Saved last, after every teaching field above is set, so the stored state is
            // complete.
            GlobalGameDate.SaveTeach();
        }
        else
        {
            GlobalGameDate.Game_SelectLevel = 0;
            gameGui.ShowGameMap(true, true);
        }
    }

    /// <summary>
    /// 运行读取完成
    /// </summary>
    /// <param name="Cobject"></param>
    void GameRunShowOK(GameObject Cobject) {
        Debug.Log("GameFlashRankControler GameRunShowOK");
    }

    /// <summary>
    /// Only writes a debug log; nothing in this class calls it.
    /// </summary>
    void GameRunLoad(GameObject Cobject) {
        Debug.Log("GameFlashRankControler GameRunLoad");
    }


    void ChallengeOnClick(GameObject button) {
        // Colliders stay off until the dialog calls back one of the two methods named in the
        // strings below. Those names must match UI_SureDialog_ResultOK and
        // UI_SureDialog_ResultCancel exactly.
        CTools.SetBoxCollider(base.gameObject, false);
        gameGui.UI_SureBuy(base.gameObject, 28, "竞技场将在近期开启，敬请期待~~", 100, "UI_SureDialog_ResultOK", "UI_SureDialog_ResultCancel");
    }

    void FlashOnClick(GameObject button) {
        GameTalkingData.getInstance().OnEvent("MainMeunOnClick", "ButtonIndex", "2");
        // The locked message shows only while GameMaxLevel is below 0; any value of 0 or more
        // opens the flash rank screen.
        if (GlobalGameDate.GameMaxLevel < 0) {
            CTools.SetBoxCollider(base.gameObject, false);
            gameGui.UI_SureBuy(base.gameObject, 28, "闪电战将在闯关模式第10关之后开启，加油哦~~", 100, "UI_SureDialog_ResultOK", "UI_SureDialog_ResultCancel");
        }
        else {
            GameFlashRankControler.ShowTimeMax = 0.5F;
            gameGui.ShowGameFlashRank((int)((ObscuredByte)(0)));
        }
    }
    /// <summary>
    /// Both dialog callbacks just turn this menu's colliders back on.
    /// </summary>
    void UI_SureDialog_ResultOK() {
         CTools.SetBoxCollider(base.gameObject, true);
 
    }
    void UI_SureDialog_ResultCancel() {
         CTools.SetBoxCollider(base.gameObject, true);
    }
   

    /// <summary>
    /// Static, so the sign-in popup opens by itself at most once while the app runs, even when the
    /// menu is loaded again.
    /// </summary>
    static bool isShowSignIn = false;
    // Update is called once per frame
    void Update() {
        // This gate also blocks the Escape/Home check at the bottom, so the back key is ignored
        // while a dialog holds the menu unclickable.
        if (!CTools.GetCanOnClick(Button_Level))
        {
            return;
        }
         if (showTime < 1)
        {
            showTime += Time.deltaTime;
            // Checked only on the frame showTime first reaches 1. A player with no name outside
            // teaching gets a random name, saved at once, plus a starter reward popup.
            if (showTime >= 1 && CTools.GetCanOnClick(Button_Level) && !GlobalGameDate.IsInTeaching && string.IsNullOrEmpty(GlobalGameDate.PlayerName))
            {
                gameGui.ShowTopData.SetButtonCanOnClick(false);
                CTools.SetButtonCanOnClick(base.gameObject, false);
                GlobalGameDate.PlayerName = (ObscuredString)(GlobalGameDate.getRandomName());
                GlobalGameDate.SavePlayer();
                GameObject mapGoodsLock = gameGui.CreateGUIPrefab(51);
                GameGoodsLockOKControler GameGoods = mapGoodsLock.GetComponent<GameGoodsLockOKControler>();
                GameGoods.Init(base.gameObject, 2, false, new int[] { 10, 14 }, new int[] { 10, 600 });
                GameGoods.GoodsName.text = "新手奖励";
                return;
            }
            // Both returns leave the rest of Update to start on the next frame.
            return;
        }


        // The sign-in badge follows PlayerNeedSignIn every frame; the popup itself is held to once
        // by isShowSignIn.
        if ((bool)GlobalGameDate.PlayerNeedSignIn && CTools.GetCanOnClick(Button_Level))
        {
            ShowIcon[ShowIcon_SignIn].SetActive(true);
            if (!isShowSignIn && CTools.GetCanOnClick(Button_Level))
            {
                isShowSignIn = true;
                gameGui.ShowTopData.SetButtonCanOnClick(false);
                CTools.SetButtonCanOnClick(base.gameObject, false);
                GameObject GuiSingIn = gameGui.ShowGameSignIn();
                GameSignInControler comSIGin = GuiSingIn.GetComponent<GameSignInControler>();
                comSIGin.MapControler = null;
                comSIGin.CobjControler = base.gameObject;
            }
        }
        else {
            ShowIcon[ShowIcon_SignIn].SetActive(false);
        }
        // This runs every frame, so it fires again on any frame where GameMonthCardToday is still
        // above 0 and Button_Level is clickable.
        if ((int)GlobalGameDate.GameMonthCardToday > 0 && CTools.GetCanOnClick(Button_Level) && CTools.GetCanOnClick(Button_Level))
        {//月卡单天领取
            CTools.SetButtonCanOnClick(base.gameObject, false);
            GameBuyGiftControler.ShowMonthDayReward(base.gameObject, gameGui);
        }
        // Each open festival activity i not yet shown opens prefab 143 + i once and sets
        // isShowAct[i]. For example, ActOpen[1] > 0 opens prefab 144, the same one
        // GiftSpringButton opens.
        for (int i = 0; i < GameNewYearGiftControler.ActOpen.Length; i++) {
            if (!GameNewYearGiftControler.isShowAct[i] &&
                GameNewYearGiftControler.ActOpen[i] > 0 &&
                CTools.GetCanOnClick(Button_Level)) {
                GameNewYearGiftControler.isShowAct[i] = true;
                gameGui.ShowTopData.SetButtonCanOnClick(false);
                CTools.SetButtonCanOnClick(base.gameObject, false);
                GameObject GuiBuyGame_NewYearGift = null;
                GuiBuyGame_NewYearGift = gameGui.CreateGUIPrefab(143 + i);
                GameNewYearGiftControler newyearGointler = GuiBuyGame_NewYearGift.GetComponent<GameNewYearGiftControler>();
                newyearGointler.CobjControler = base.gameObject;
            }
        }


        // Badges show the mail count and lottery count while they are above 0, and hide at 0.
        if ((int)GlobalGameDate.PlayerMailCount > 0) {
            ShowIconLable[ShowIcon_Mail].text = GlobalGameDate.PlayerMailCount.ToString();
            ShowIcon[ShowIcon_Mail].SetActive(true);
        }
        else {
            ShowIcon[ShowIcon_Mail].SetActive(false);
        }
        if ((int)GlobalGameDate.GameLotterTimes > 0) {
            ShowIcon[ShowIcon_Lottery].SetActive(true);
            ShowIconLable[ShowIcon_Lottery].text = GlobalGameDate.GameLotterTimes.ToString();
        }
        else {
            ShowIcon[ShowIcon_Lottery].SetActive(false);
        }

        if (MiPayControler.m_Init && CTools.GetCanOnClick(Button_Level))
        {
            // Done once. The level gift always takes slot 1. The flash and hot sale gifts take
            // slots 2 and 3 unless GameMonthCardID is 1 or 2. With no month card: flash y = 290 -
            // 120 = 170, hot sale y = 247 - 240 = 7, m_InitGift = 3. With card 1 only the level
            // gift shows and m_InitGift = 1.
            if (m_InitGift == -1)
            {
                int m_InitGiftTemp = 0;

                this.Button_Show[ShowIcon_LevelGift].gameObject.SetActive(true);
                m_InitGiftTemp++;
                if ((int)GlobalGameDate.GameMonthCardID != 1 && (int)GlobalGameDate.GameMonthCardID != 2)
                {
                    this.Button_Show[ShowIcon_FlashGift].gameObject.SetActive(true);
                    this.Button_Show[ShowIcon_FlashGift].transform.localPosition = CTools.getVector3(36, 290 - 120 * m_InitGiftTemp);
                    m_InitGiftTemp++;
                }
                if ((int)GlobalGameDate.GameMonthCardID != 1 && (int)GlobalGameDate.GameMonthCardID != 2)
                {
                    this.Button_Show[ShowIcon_HotSaleGift].gameObject.SetActive(true);
                    this.Button_Show[ShowIcon_HotSaleGift].transform.localPosition = CTools.getVector3(36, 247 - 120 * m_InitGiftTemp);
                    m_InitGiftTemp++;
                }
                m_InitGift = m_InitGiftTemp;
            }

            // Runs every frame after layout. Festival buttons stack at y = 330 - 120 * slot. With
            // m_InitGift 3 and both open, New Year sits at -30 and Spring at -150; with m_InitGift
            // 1 they sit at 210 and 90.
            if (m_InitGift >= 0)
            {
                int tempNum = m_InitGift;
                if (GameNewYearGiftControler.ActOpen[0] > 0)
                {
                    this.Button_Show[ShowIcon_NewYearsGift].gameObject.SetActive(true);
                    this.Button_Show[ShowIcon_NewYearsGift].transform.localPosition = CTools.getVector3(0, 330 - 120 * tempNum);
                    tempNum++;
                }
                if (GameNewYearGiftControler.ActOpen[1] > 0)
                {
                    this.Button_Show[ShowIcon_SpringGift].gameObject.SetActive(true);
                    this.Button_Show[ShowIcon_SpringGift].transform.localPosition = CTools.getVector3(0, 330 - 120 * tempNum);
                    tempNum++;
                }

                // The red-point badges follow CheckGiftShowRedPoint for activity 0 and 1.
                if (GameNewYearGiftControler.CheckGiftShowRedPoint(0))
                {
                    ShowIcon[ShowIcon_NewYearsGift].SetActive(true);
                }
                else
                {
                    ShowIcon[ShowIcon_NewYearsGift].SetActive(false);
                }
                if (GameNewYearGiftControler.CheckGiftShowRedPoint(1))
                {
                    ShowIcon[ShowIcon_SpringGift].SetActive(true);
                }
                else
                {
                    ShowIcon[ShowIcon_SpringGift].SetActive(false);
                }
            }


            // Each first-buy gift keeps its badge only while its GameFristBuyGifts entry is 0 or
            // below.
            if (GlobalGameDate.GameFristBuyGifts[0] > 0)//LevelGift
            {
                ShowIcon[ShowIcon_LevelGift].SetActive(false);
            }
            else
            {
                ShowIcon[ShowIcon_LevelGift].SetActive(true);
            }
            if (GlobalGameDate.GameFristBuyGifts[1] > 0)//HangginGift
            {
                ShowIcon[ShowIcon_FlashGift].SetActive(false);
            }
            else
            {
                ShowIcon[ShowIcon_FlashGift].SetActive(true);
            }
            if (GlobalGameDate.GameFristBuyGifts[2] > 0)//GetGoldGift
            {
                ShowIcon[ShowIcon_HotSaleGift].SetActive(false);
            }
            else
            {
                ShowIcon[ShowIcon_HotSaleGift].SetActive(true);
            }
        }


        // Escape or Home asks the payment controller to confirm exiting the game.
        if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Home))
        {
            MiPayControler.Instance.GameSureExit();
        }
    }
}
