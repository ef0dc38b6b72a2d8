/*
 * Daily-task panel: Start hooks click handlers onto the UIEventListener buttons, finds the GameGUI
 * controller and calls InitStart, which fills each task row from the parallel GlobalGameDate task
 * arrays (reward icon and amount, progress, state look, and a description chosen by task type).
 * The refresh button opens a confirm dialog through gameGui.UI_SureBuy, naming this object and the
 * UI_SureDialog_ResultOK/ResultCancel methods as callbacks, and the result field carries which
 * dialog was shown from the click to the callback. Claiming a reward moves the task to state 2,
 * saves it and tells the opening map controller to update its task button. Close resets the
 * animator flag, destroys the panel at end of frame and re-enables the opener held in
 * CobjControler.
 */
using UnityEngine;
using System.Collections;

public class GameDayTaskControler : MonoBehaviour {
    /// <summary>
    /// Indexed by GameTaskNum2 for task type 4, so that value must be 0 to 6; anything else throws
    /// when the description is built.
    /// </summary>
    private string[] BlockName = { "I", "O", "L", "J", "T", "S", "Z" };
    public UIEventListener Button_Exit;
    public UIEventListener Button_Refresh;
    public UIEventListener[] Button_Task;

    public UILabel RefreshTime;
    public UILabel UILabel_Gold;

    public UISprite[] TaskGoodIcon;
    public UILabel[] TaskGoodRewardNum;
    public UILabel[] TaskGoodDes;
    public UILabel[] TaskGoodNum;
    public UISprite[] TaskButtonBg;

    private Animator anim;

    /// <summary>
    /// Set by whoever opens the panel; while it is null InitStart draws nothing, and Close uses it
    /// to reset the map and turn its buttons back on.
    /// </summary>
    [HideInInspector]
    public GameObject CobjControler;    ///控制器句柄

    ///游戏面板类
    private GameGUIControler gameGui;                                   ///GUI控制器管理

    // Use this for initialization
    void Start() {
        Button_Exit.onClick = ExitOnClick;
        Button_Refresh.onClick = RefreshOnClick;
        for (int i = 0; i < Button_Task.Length; i++) {
            Button_Task[i].onClick = TaskOnClick;
        }
        // anim and gameGui must be assigned before InitStart, which plays a sound through gameGui
        // on its first step.
        anim = this.GetComponent<Animator>();
        gameGui = GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
        InitStart();
    }
    /// <summary>
    /// 1 while the refresh-confirm dialog is open, 0 for the all-done notice; both dialog callbacks
    /// reset it to 0.
    /// </summary>
    private int result;
    public void InitStart() {
        if (CobjControler != null) {
            gameGui.gameMusicContronler.PlayEffectSound(46);

            // The first refresh is free; after that a refresh costs 5 crystals, matching the check
            // in UI_SureDialog_ResultOK.
            if (GlobalGameDate.GameTaskRefreshTimes == 0)
            {
                RefreshTime.text = "免费一键刷新，试试看。";
            }else{
                RefreshTime.text = "花费5金币刷新，试试看。";
            }
            // Rows come from GameTaskList's length, so every UI array must have at least that many
            // entries; TaskOnClick handles three.
            for (int i = 0; i < GlobalGameDate.GameTaskList.Length; i++) {
                TaskGoodIcon[i].spriteName = GameReadyControler.CurGoodsSpriteName[GlobalGameDate.GameTaskRewardType[i]];
                TaskGoodRewardNum[i].text = "+" + GlobalGameDate.GameTaskRewardNum[i];
                // Type 10 is a single score target, so progress reads against 1 instead of
                // GameTaskNum1.
                if (GlobalGameDate.GameTaskList[i] == 10) {
                    TaskGoodNum[i].text = GlobalGameDate.GameTaskCompleteNum[i] + "/1";
                }
                else {
                    TaskGoodNum[i].text = GlobalGameDate.GameTaskCompleteNum[i] + "/" + GlobalGameDate.GameTaskNum1[i];
                }

                // State 0 is unfinished (red count), 1 is claimable and anything else, normally 2,
                // is already claimed; only state 1 is accepted by ShowGetGoods.
                if (GlobalGameDate.GameTaskState[i] == 0)
                {
                    TaskButtonBg[i].spriteName = "GameTask7";
                    CTools.SetUILabelColor(TaskGoodNum[i], 242, 30, 35, 255);
                }
                else if (GlobalGameDate.GameTaskState[i] == 1)
                {
                    TaskButtonBg[i].spriteName = "GameTask9";
                    CTools.SetUILabelColor(TaskGoodNum[i], 32, 96, 159, 255);
                }
                else
                {
                    TaskButtonBg[i].spriteName = "GameTask8";
                    CTools.SetUILabelColor(TaskGoodNum[i], 32, 96, 159, 255);
                }
                // What GameTaskNum1 and GameTaskNum2 mean depends on the type; a type outside 0 to
                // 15 leaves the previous description text in place.
                switch (GlobalGameDate.GameTaskList[i])
                {
                    case 0:
                        {
                            TaskGoodDes[i].text = "达成闯关模式首次3星过关" + GlobalGameDate.GameTaskNum1[i] + "次";
                            break;
                        }
                    case 1:
                        {
                            TaskGoodDes[i].text = "在非奖励时间达成" + GlobalGameDate.GameTaskNum1[i] + "次连击 " + GlobalGameDate.GameTaskNum2[i] + "以上";
                            break;
                        }
                    case 2:
                        {
                            // GameTaskNum2 picks the block kind: 0 is the rune block, any other
                            // value the ice block.
                            if (GlobalGameDate.GameTaskNum2[i] == 0)
                            {
                                TaskGoodDes[i].text = "在游戏中消除" + GlobalGameDate.GameTaskNum1[i] + "个“符文”方块";
                            }
                            else
                            {
                                TaskGoodDes[i].text = "在游戏中消除" + GlobalGameDate.GameTaskNum1[i] + "个“冰”方块";
                            }
                            break;
                        }
                    case 3:
                        {
                            if (GlobalGameDate.GameTaskNum2[i] == 0)
                            {
                                TaskGoodDes[i].text = "在游戏中消除25次“任意道具”方块";
                            }
                            else
                            {
                                // GameTaskNum2 is one-based here, 0 having meant any item, so a
                                // value of 3 shows CurGoodsShowName[2].
                                TaskGoodDes[i].text = "在游戏中消除25次“" + GameReadyControler.CurGoodsShowName[GlobalGameDate.GameTaskNum2[i] - 1] + "”方块";
                            }
                            break;
                        }
                    case 4:
                        {
                            TaskGoodDes[i].text = "使用“" + BlockName[GlobalGameDate.GameTaskNum2[i]] + "”方块消除" + GlobalGameDate.GameTaskNum1[i] + "行";

                            break;
                        }
                    case 5:
                        {
                            TaskGoodDes[i].text = "在一局中使用“HOLD”储存方块" + GlobalGameDate.GameTaskNum1[i] + "次";
                            break;
                        }
                    case 6:
                        {
                            TaskGoodDes[i].text = "使用“手动模式”消除" + GlobalGameDate.GameTaskNum1[i] + "行";
                            break;
                        }
                    case 7:
                        {
                            TaskGoodDes[i].text = "挑战模式“随机挑战”获胜" + GlobalGameDate.GameTaskNum1[i] + "次";
                            break;
                        }
                    case 8:
                        {
                            TaskGoodDes[i].text = "挑战模式PK任意玩家" + GlobalGameDate.GameTaskNum1[i] + "次";
                            break;
                        }
                    case 9:
                        {
                            TaskGoodDes[i].text = "“经典超速”模式中最少坚持" + GlobalGameDate.GameTaskNum2[i] + "秒";
                            break;
                        }
                    case 10:
                        {
                            if (GlobalGameDate.GameTaskNum1[i] == 0)
                            {
                                // GameTaskNum1 picks the mode (0 blitz, otherwise marathon) and
                                // the score is shown in units of 10000 by integer division, so
                                // 155000 displays as 15.
                                TaskGoodDes[i].text = "在“闪电战”模式中获得积分超过" + (int)(GlobalGameDate.GameTaskNum2[i]) / 10000 + "万";
                            }
                            else
                            {
                                TaskGoodDes[i].text = "在“经典马拉松”模式中获得积分超过" + (int)(GlobalGameDate.GameTaskNum2[i]) / 10000 + "万";
                            }
                            break;
                        }
                    case 11:
                        {
                            TaskGoodDes[i].text = "宝石周赛中收集" + GlobalGameDate.GameTaskNum1[i] + "个宝石 ";
                            break;
                        }
                    case 12:
                        {
                            TaskGoodDes[i].text = "消耗" + GlobalGameDate.GameTaskNum1[i] + "数量的精力";
                            break;
                        }
                    case 13:
                        {
                            TaskGoodDes[i].text = "使用方块号添加" + GlobalGameDate.GameTaskNum1[i] + "名好友";
                            break;
                        }
                    case 14:
                        {
                            TaskGoodDes[i].text = "回复" + GlobalGameDate.GameTaskNum1[i] + "名好友的精力求助";
                            break;
                        }
                    case 15:
                        {
                            TaskGoodDes[i].text = "获得" + GlobalGameDate.GameTaskNum1[i] + "点荣誉";
                            break;
                        }
                }
            }
        }
    }

    private void ExitOnClick(GameObject button)
    {
        // Only starts the closing animation; teardown happens in Close.
        anim.SetBool("Close", true);
    }

    private void RefreshOnClick(GameObject button)
    {
        // When GetTaskComplete(2) returns under 3 a refresh is offered with result 1; otherwise an
        // information dialog is shown with result 0, so confirming it changes nothing.
        if (GlobalGameDate.GetTaskComplete(2) < 3) {
            result = 1;
            gameGui.UI_SureBuy(this.gameObject, 65, "刷新将会损失当前的任务进度，是否确认刷新？", 100, "UI_SureDialog_ResultOK", "UI_SureDialog_ResultCancel");
        } else{
            result = 0;
            gameGui.UI_SureBuy(this.gameObject, 28, "当前所有的任务都已经完成了哦，请明天再来吧！", 100, "UI_SureDialog_ResultOK", "UI_SureDialog_ResultCancel");
        }
    }

    private void UI_SureDialog_ResultOK() {
        // Turns this panel's box collider back on before acting on the answer.
        CTools.SetBoxCollider(this.gameObject, true);
        if (result == 1) {
            // The free path only bumps the counter and rerolls; the paid path also deducts
            // crystals and calls SaveGold.
            if (GlobalGameDate.GameTaskRefreshTimes == 0) {
                GlobalGameDate.GameTaskRefreshTimes++;
                GlobalGameDate.RandomTaskList(false);
                InitStart();
            } else if (GlobalGameDate.Game_Crystal >= 5) {
                GlobalGameDate.Game_Crystal -= 5;
                GlobalGameDate.GameTaskRefreshTimes++;
                GlobalGameDate.RandomTaskList(false);
                InitStart();
                GlobalGameDate.SaveGold();
            } else {
                // Too few crystals: this panel's buttons are disabled and the buy-gold prefab 10
                // is opened with this object as its CobjControler.
                CTools.SetButtonCanOnClick(gameObject, false);
                GameObject Cobj = gameGui.CreateGUIPrefab(10);

                GameBuyGoldControler com = Cobj.GetComponent<GameBuyGoldControler>();
                com.CobjControler = gameObject;
            }
        }
        // Cleared after every confirm so a later callback cannot repeat a refresh.
        result = 0;
    }

    private void UI_SureDialog_ResultCancel(){
        CTools.SetBoxCollider(this.gameObject, true);
        result = 0;
    }

    private void ShowGetGoods(int Index)
    {
        // Clicks on state 0 or 2 tasks are ignored, so a reward cannot be claimed twice.
        if (GlobalGameDate.GameTaskState[Index] == 1) {
            CTools.SetButtonCanOnClick(gameObject, false);
            GameObject Cobj = gameGui.CreateGUIPrefab(51);

            GameGoodsLockOKControler com = Cobj.GetComponent<GameGoodsLockOKControler>();
            // Opens the reward popup for this one task's reward type and amount.
            com.Init(this.gameObject, 1, false, new int[] { GlobalGameDate.GameTaskRewardType[Index] }, new int[] { GlobalGameDate.GameTaskRewardNum[Index]});
            // The state is saved as claimed straight away, and the row is restyled in place
            // instead of rerunning InitStart.
            GlobalGameDate.GameTaskState[Index] = 2;
            GlobalGameDate.SaveTask();
            TaskButtonBg[Index].spriteName = "GameTask8";
            CTools.SetUILabelColor(TaskGoodNum[Index], 32, 96, 159, 255);

            // If the opener carries a GameMapControler it redraws its daily-task button to reflect
            // the claim.
            GameMapControler G2 = (GameMapControler)CobjControler.GetComponent(typeof(GameMapControler));
            if (G2 != null)
            {
                G2.UpdateDayTaskButton();
            }
        }
    }

    private void TaskOnClick(GameObject button) {
        // Button object names map to task indices 0 to 2; any other name is ignored.
        switch (button.name)
        {
            case "Button_Task1":
                {
                    ShowGetGoods(0);
                    break;
                }
            case "Button_Task2":
                {
                    ShowGetGoods(1);
                    break;
                }
            case "Button_Task3":
                {
                    ShowGetGoods(2);
                    break;
                }
        }
    }

    public void StartAnimOver(GameObject Cobj) {
    }

    ///关闭游戏面板
    public void Close(GameObject Cobj)
    {
        // The flag set by ExitOnClick is cleared, then the opener map resets its size and auto
        // timer and its buttons are re-enabled.
        anim.SetBool("Close", false);
        StartCoroutine(CloseGameObject());
        if (CobjControler != null)
        {
            GameMapControler G1 = (GameMapControler)CobjControler.GetComponent(typeof(GameMapControler));
            if (G1 != null)
            {

                G1.InitSize();
                G1.SetReadyAutoTime();
            }
            CTools.SetButtonCanOnClick(CobjControler, true);
        }
    }

    private IEnumerator CloseGameObject()
    {
        // The destroy waits for the end of the frame, so the rest of Close runs while the panel
        // still exists.
        yield return new WaitForEndOfFrame();
        GameObject.Destroy(gameObject);
    }

    // Update is called once per frame
    void Update() {

        // Refreshed every frame, so any change to Game_Crystal, including the refresh cost, shows
        // without an explicit update.
        UILabel_Gold.text = GlobalGameDate.Game_Crystal.ToString();
    }
}
