/*
 * Shows a paid-unlock prompt for either the next map level or an item bar slot, chosen by which
 * controller component sits on CobjControler. InitStart sets the label text for that case, and
 * OpenNowOnClick spends 20 crystals and then calls MiPayOK. MiPayOK writes the unlock into
 * GlobalGameDate, saves it and calls Close. Close hands control back to the caller and destroys
 * this object at the end of the frame. The isClose field carries how the dialog ended into Close,
 * which unlocks the map level only when it is 2.
 */
using UnityEngine;
using System.Collections;

public class GameNextLevelLockControler : MonoBehaviour
{
    /// <summary>
    /// Shown in the item-bar label and used 1-based as TypeId - 1 in MiPayOK. OpenNowOnClick only
    /// checks it against 0, to pick the analytics label for a next-level purchase.
    /// </summary>
    public int TypeId = 0;
    public UIEventListener Button_Exit;
    public UIEventListener Button_OpenNow;
    public UILabel LockLevel;
    [HideInInspector]
    public GameObject CobjControler;
    GameGUIControler gameGui;
    Animator anim;
    /// <summary>
    /// 0 while open, 1 after a plain exit or a crystal shortfall, 2 after a level unlock. Close
    /// reads it to decide whether to tell the map to unlock the level.
    /// </summary>
    int isClose = 0;
    [HideInInspector]
    public int UnNum = 0;
	// Use this for initialization
    void Start()
    {
        gameGui = GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
        anim = GetComponent<Animator>();
        Button_Exit.onClick = ExitOnClick;
        Button_OpenNow.onClick = OpenNowOnClick;
        InitStart();

    }

    public void InitStart()
    {
        // Looked up again so InitStart does not depend on Start having run first.
        gameGui = GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
        isClose = 0;
        if (CobjControler != null)
        {
            GameMapControler gameMapControler = CobjControler.GetComponent<GameMapControler>();
            if (gameMapControler != null)
            {
                LockLevel.text = "想立即体验" + GlobalGameDate.GameLevel + "关，您还可以：";
                //GlobalGameDate.GameLevel ---当前希望游玩的关卡
            }
            // Both components are checked independently, so if the caller has both, the item-bar
            // text overwrites the level text.
            GameReadyControler gameReadyControler = CobjControler.GetComponent<GameReadyControler>();
            if (gameReadyControler != null)
            {
                LockLevel.text = "立即解锁第" + TypeId + "道具框，您可以：";
                //TypeId --- 道具栏解锁哪个
            }
            if (gameGui != null)
            {
                gameGui.gameMusicContronler.PlayEffectSound(48);
            }
        }
    }
    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Menu))
        {
            // Escape and Menu act as Exit only while CTools reports the Exit button as clickable.
            if (CTools.GetCanOnClick(Button_Exit))
            {
                ExitOnClick(null);
            }
        }
    }

    void ExitOnClick(GameObject button)
    {
        isClose = 1;
        Close(null);
    }

    void MiPayOK(string paycode)
    {
        if (CobjControler != null)
        {
            GameMapControler gameMapControler = CobjControler.GetComponent<GameMapControler>();
            if (gameMapControler != null)
            {
                // GameLevel is 1-based here: for level 5 this sets GameLevelLock[4] = 1, and Close
                // then calls UnLockLevel(4). isClose must be 2 before Close runs so the map
                // receives the unlock.
                GlobalGameDate.GameLevelLock[GlobalGameDate.GameLevel - 1] = 1;    //解锁下一关
                isClose = 2;

                // Close only starts a deferred destroy coroutine, so SaveLevel and the rest of
                // this method still run.
                Close(null);
                GlobalGameDate.SaveLevel();
                Debug.Log("payCode5解锁下一关成功");
            }
            GameReadyControler gameReadyControler = CobjControler.GetComponent<GameReadyControler>();
            if (gameReadyControler != null)
            {
                // TypeId 3 sets GameGoodBarLock[2]. The flag is saved before the ready screen is
                // told to unlock the same index.
                GlobalGameDate.GameGoodBarLock[TypeId - 1] = 1;
                GlobalGameDate.SaveGoods();
                gameReadyControler.UnLockGoodBar(TypeId - 1);
                Close(null);
                Debug.Log("payCode15解锁提前解锁道具栏");
            }
        }
        // Re-enables this dialog's box collider after a payment result, matching MiPayFail and the
        // sure-dialog callbacks.
        CTools.SetBoxCollider(gameObject, true);
    }
    void MiPayFail(string paycode)
    {
        Debug.Log("payCode5---payCode15 --失败");
        CTools.SetBoxCollider(gameObject, true);
    }

    /// <summary>
    /// Invoked by name through the strings passed to UI_SureBuy in OpenNowOnClick; both results
    /// only re-enable the collider.
    /// </summary>
    void UI_SureDialog_ResultOK()
    {
        CTools.SetBoxCollider(gameObject, true);
    }

    void UI_SureDialog_ResultCancel()
    {
        CTools.SetBoxCollider(gameObject, true);
    }

    void OpenNowOnClick(GameObject button)
    {
        // In the free build no crystals are spent; a notice dialog is opened with this object as
        // its target instead.
        if (MiPayControler.PaySDKType_Free)//免费版提示：
        {
            gameGui.UI_SureBuy(gameObject, 28, "亲！此版本为免费体验版，暂不支持充值哦！", 100, "UI_SureDialog_ResultOK", "UI_SureDialog_ResultCancel");
        }
        else
        {
            if (TypeId == 0 )
            {
                // Costs 20 crystals, cast to int before comparing and subtracting: 25 leaves 5.
                // Gold is saved after MiPayOK, which saves the level or goods itself.
                if ((int)GlobalGameDate.Game_Crystal >= 20)
                {
                    GlobalGameDate.Game_Crystal = (int)GlobalGameDate.Game_Crystal - 20;
                    GameTalkingData.getInstance().OnEvent("UseGolds", "GoldsNum", 20, "GoldsType", "购买下一关");
                    GameNewYearGiftControler.CheckActOver_Pet5(20);
                    MiPayOK("");
                    GlobalGameDate.SaveGold();
                }
                else
                {
                    // If the not-enough dialog is not shown, the prompt closes as a plain exit
                    // with isClose 1.
                    bool isShow = gameGui.ShowGameGoldNotEnough(gameObject);
                    if (isShow == false)
                    {
                        isClose = 1;
                        Close(null);
                    }
                }
            }
            else //解锁道具，解锁下一关
            {
                // Same 20-crystal purchase as above; only the analytics label differs.
                if ((int)GlobalGameDate.Game_Crystal >= 20)
                {
                    GlobalGameDate.Game_Crystal = (int)GlobalGameDate.Game_Crystal - 20;
                    GameTalkingData.getInstance().OnEvent("UseGolds", "GoldsNum", 20, "GoldsType", "解锁下一关");
                    GameNewYearGiftControler.CheckActOver_Pet5(20);
                    MiPayOK("");
                    GlobalGameDate.SaveGold();
                }
                else
                {
                    bool isShow = gameGui.ShowGameGoldNotEnough(gameObject);
                    if (isShow == false)
                    {
                        isClose = 1;
                        Close(null);
                    }
                }
            }
        }
    }

    public void StartAnimOver(GameObject AnimCobj)
    {
    }

    public void Close(GameObject AnimCobj)
    {
        // Destruction waits for the end of the frame, so the cleanup below still runs on a live
        // object.
        StartCoroutine("CloseGameObject");
        if (CobjControler != null)
        {
            GameMapControler gameMapControler = CobjControler.GetComponent<GameMapControler>();
            if (gameMapControler != null)
            {
                // InitSize runs on every close; UnLockLevel runs only after a purchase set isClose
                // to 2.
                gameMapControler.InitSize();
                if (isClose == 2)
                {
                    gameMapControler.UnLockLevel(GlobalGameDate.GameLevel - 1);
                }
            }
            GameReadyControler gameReadyControler = CobjControler.GetComponent<GameReadyControler>();
            if (gameReadyControler != null)
            {
                // The ready screen's buttons are re-enabled whatever the outcome.
                CTools.SetButtonCanOnClick(CobjControler, true);
            }
        }
    }
    IEnumerator CloseGameObject()
    {
        yield return new WaitForEndOfFrame();
        Destroy(gameObject);
    }
}
