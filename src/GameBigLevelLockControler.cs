/*
 * A pop-up that offers to unlock a big level, chosen by TypeId, for 40 crystals, and shows how
 * many badges are still needed. Paying sets the matching GlobalGameDate.GameBigLevelLock entry and
 * closes the pop-up. Close tells the map to resize and, only after a successful unlock, to unlock
 * the level. isClose carries the reason for closing from the handlers to Close, and the pop-up
 * destroys itself at the end of that frame.
 */
using UnityEngine;
using System.Collections;

public class GameBigLevelLockControler : MonoBehaviour
{
    public int TypeId;

    public UIEventListener Button_Exit;
    public UIEventListener Button_OpenNow;

    public UILabel UILabel_Star;
    public UILabel UILabel_LockStar;
    public UILabel UILabel_OpenNowDescription;
    public UISprite UISprite_LevelName;

    [HideInInspector]
    public GameMapControler MapControler;
    [HideInInspector]
    public int UnNum;

    private GameGUIControler gameGui;
    private Animator anim;
    /// <summary>
    /// 0 means open, 1 means closed without unlocking, and 2 means closed after unlocking; only 2
    /// makes Close call UnLockBigLevel.
    /// </summary>
    private int isClose = 0;

    void Start()
    {
        gameGui = GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
        anim = this.GetComponent<Animator>();

        Button_Exit.onClick = ExitOnClick;
        Button_OpenNow.onClick = OpenNowOnClick;

        InitStart();
    }
    //初始化
    public void InitStart()
    {
        isClose = 0;
        if (MapControler != null)
        {
            // Example: with 12 badges and UnNum 20 the labels read "12/20" and "还需8颗徽章解锁新关卡".
            UILabel_Star.text = GlobalGameDate.GameHonors + "/" + UnNum;
            UILabel_LockStar.text = "还需" + (UnNum - (int)GlobalGameDate.GameHonors) + "颗徽章解锁新关卡";
            if (TypeId == 0)
            {
                UILabel_OpenNowDescription.text = "永远玩下去，不要停止。然后和小伙伴一起比比分数。";
                UISprite_LevelName.spriteName = "GoodLock_24";
            }
            else
            {
                UILabel_OpenNowDescription.text = "极速挑战，最纯粹、最操作向的经典俄罗斯！技术流玩家的认证战场。";
                UISprite_LevelName.spriteName = "GoodLock_25";
            }
            if (gameGui != null)
            {
                gameGui.gameMusicContronler.PlayEffectSound(48);
            }
        }
    }
    //退出
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Home))
        {
            // Escape or Home acts as the exit button, but only when CTools.GetCanOnClick allows
            // the button to be clicked.
            if (CTools.GetCanOnClick(Button_Exit))
            {
                ExitOnClick(null);
            }
        }
    }
    //退出
    private void ExitOnClick(GameObject button)
    {
        isClose = 1;
        Close(null);
    }
    //解锁成功
    private void MiPayOK(string paycode)
    {
        // TypeId 0 unlocks lock slot 1, and any other TypeId unlocks slot 2; Close uses the same
        // mapping for UnLockBigLevel.
        if (this.TypeId == 0)
        {
            GlobalGameDate.GameBigLevelLock[1] = 1;
            Debug.Log("payCode1解锁挑战关半解锁");
        }
        else
        {
            GlobalGameDate.GameBigLevelLock[2] = 1;
            Debug.Log("payCode1解锁挑战关解锁");
        }
        // Without a map controller the lock flag is still set, but the pop-up is not closed and
        // the level save is skipped.
        if (MapControler != null)
        {
            isClose = 2;
            Close(null);

            GlobalGameDate.SaveLevel();
        }

        CTools.SetBoxCollider(this.gameObject, true);
    }
    private void MiPayFail(string paycode)
    {
        Debug.Log("payCode1失败");
        CTools.SetBoxCollider(this.gameObject, true);
    }
    //提示框
    private void UI_SureDialog_ResultOK()
    {
        CTools.SetBoxCollider(this.gameObject, true);
    }
    private void UI_SureDialog_ResultCancel()
    {
        CTools.SetBoxCollider(this.gameObject, true);
    }
    //现在开启
    private void OpenNowOnClick(GameObject button)
    {
        if (MiPayControler.PaySDKType_Free)
        {
            gameGui.UI_SureBuy(this.gameObject, 28, "亲！此版本为免费体验版，暂不支持充值哦！", 100, "UI_SureDialog_ResultOK", "UI_SureDialog_ResultCancel");
        }
        else
        {
            // Costs 40 crystals. The crystals are taken and the event is logged before MiPayOK
            // runs, and SaveGold runs after it.
            if (GlobalGameDate.Game_Crystal >= 40)
            {
                GlobalGameDate.Game_Crystal -= 40;
                GameTalkingData.getInstance().OnEvent("UseGolds", "GoldsNum", 40, "GoldsType", "解锁大关卡");

                GameNewYearGiftControler.CheckActOver_Pet5(40);
                MiPayOK(string.Empty);
                GlobalGameDate.SaveGold();
            }
            else
            {
                // If the not-enough-gold view was not opened, the pop-up closes without unlocking.
                bool isOpen = gameGui.ShowGameGoldNotEnough(this.gameObject);
                if (!isOpen)
                {
                    isClose = 1;
                    Close(null);
                }
            }
        }
    }
    //动画结束
    public void StartAnimOver(GameObject Cobj)
    {

    }
    //关闭动画
    public void Close(GameObject Cobj)
    {
        // Starts the coroutine that destroys this object at the end of the frame, so the map
        // updates below still run on this object first.
        StartCoroutine("CloseGameObject");
        if (MapControler != null)
        {
            MapControler.InitSize();
            if (isClose == 2)
            {
                if (this.TypeId == 0)
                {
                    MapControler.UnLockBigLevel(1);
                }
                else
                {
                    MapControler.UnLockBigLevel(2);
                }
            }
        }
    }
    //关闭对象
    IEnumerator CloseGameObject()
    {
        yield return new WaitForEndOfFrame();
        GameObject.Destroy(this.gameObject);
    }
}
