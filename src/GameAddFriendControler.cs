/*
 * Drives a friend-adding panel that shows up to six recommended players at a time from the shared
 * Server_Player.recommendFriendList, sends a request for a typed 12-character ID, pages through
 * batches, and can add every shown player one after another. When the shared list is empty or used
 * up, GetrecommendFriends posts the user ID, parses the reply into that list and rebuilds the item
 * grid through InitFriend. GetFriendIndex tracks how far paging has gone, and the one-click add is
 * a small state machine in AllType, AllTypeIndex and AllTypeTime that Update advances. Closing
 * sets the Animator's "Close" flag; Close then re-enables whichever panel opened this one and
 * destroys this object a frame later. Update and LateUpdate also step a tutorial sequence through
 * the shared GlobalGameDate step counters.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
//好友添加
public class GameAddFriendControler : MonoBehaviour
{
    /// <summary>
    /// Size of one batch of items; the layout places items in two columns, so six fill three rows.
    /// </summary>
    private const int FriendItemListLength = 6;
    public UIEventListener Button_Exit;
    public UIEventListener Button_Send;
    public UIEventListener Button_ChangeFriend;
    public UIEventListener Button_SendAll;
    public GameObject LinkNetWork;
    public UIInput FriendId;
    public Transform ItemParent;
    public GameObject ItemObj;
    public UILabel MyPlayerID;


    [HideInInspector]
    public GameFriendControler FriendControler;
    [HideInInspector]
    public GameRankControler RankControler; //排行榜
    [HideInInspector]
    public GameSettingControler SettingControler; //头像控制
    [HideInInspector]
    public GameObject ControlerObj;//学习引导

    private GameGUIControler gameGui;
    private Animator anim;
    private GameTileTeachControler TeachObj;
    /// <summary>
    /// Items on screen in slot order; the one-click add walks them in this order.
    /// </summary>
    private List<GameAddFriendItem> FriendItemList = new List<GameAddFriendItem>();
    /// <summary>
    /// Number of entries of recommendFriendList already shown, including the current batch; the
    /// next batch starts at this index.
    /// </summary>
    private int GetFriendIndex = 0;
    /// <summary>
    /// One-click add state: 0 is idle, 1 means Update is sending requests, -1 means the run is
    /// finished. ChangeFriendOnClick rebuilds only in state 0 or -1, so paging is blocked mid-run.
    /// </summary>
    private int AllType = 0; //一键添加执行
    private int AllTypeIndex = 0;
    /// <summary>
    /// Seconds until the next one-click request; Update counts it down by Time.deltaTime.
    /// </summary>
    private float AllTypeTime = 0;
    /// <summary>
    /// Static, so shared by every instance; it keeps the no-network dialog from opening again while
    /// one is showing, and both dialog callbacks clear it.
    /// </summary>
    private static bool isShowTitle = false;
    /// <summary>
    /// Set whenever recommended data is parsed and whenever this panel is disabled; nothing in this
    /// class reads it.
    /// </summary>
    public static bool IsRefreshFriend = true;

    void Start()
    {
        // Listeners are assigned rather than added, which replaces any earlier onClick delegate on
        // these buttons.
        Button_Exit.onClick = ExitOnClick;
        Button_Send.onClick = SendOnClick;
        Button_ChangeFriend.onClick = ChangeFriendOnClick;
        Button_SendAll.onClick = SendAllOnClick;

        LinkNetWork.SetActive(false);
        // Needs an object named "GameGUI" carrying a GameGUIControler; if none exists, Find
        // returns null and GetComponent throws.
        gameGui = GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
        anim = this.GetComponent<Animator>();

        // Runs after gameGui and the other references are set, because it may start the fetch
        // coroutine that uses them.
        InitStart();
    }
    //初始化
    public void InitStart()
    {
        // Clears any one-click run so a reopened panel starts idle.
        AllType = 0;
        AllTypeIndex = 0;
        AllTypeTime = 0;

        MyPlayerID.text = GlobalGameDate.PlayerID;
        // An empty shared list means nothing has been fetched yet, so the network indicator is
        // shown and the coroutine fetches; the coroutine calls InitFriend only on success.
        if (Server_Player.recommendFriendList.Count == 0)
        {
            LinkNetWork.SetActive(true);
            StartCoroutine(GetrecommendFriends());
        }
        else
        {
            InitFriend();
        }
    }
    private void InitFriend()
    {
        // Destroy takes effect at the end of the frame, but the list is cleared right away so no
        // stale item is used.
        for (int i = 0; i < FriendItemList.Count; i++)
        {
            GameObject.Destroy(FriendItemList[i].gameObject);
        }
        FriendItemList.Clear();

        // The first batch always starts at index 0. With 10 entries, 6 are shown and
        // GetFriendIndex becomes 6; with 4 entries, 4 are shown and it becomes 4.
        int TypeNum = Server_Player.recommendFriendList.Count;
        if (TypeNum > FriendItemListLength)
        {
            GetFriendIndex = FriendItemListLength;
            TypeNum = FriendItemListLength;
        }
        else
        {
            GetFriendIndex = TypeNum;
        }

        for (int i = 0; i < TypeNum; i++)
        {
            // Even slots go to x -155 and odd slots to 155; the row is i/2, and each row sits 140
            // below the previous one starting at -73.5. For example, i=3 is placed at (155,
            // -213.5).
            GameObject ItemTempObj = CTools.CreatObj(ItemObj, (i % 2 == 0) ? -155 : 155, -73.5f - 140 * (i / 2), 0, ItemParent);
            GameAddFriendItem ItemTempScript = ItemTempObj.GetComponent<GameAddFriendItem>();
            ItemTempScript.Init(i, this, Server_Player.recommendFriendList[i].PlayerID, Server_Player.recommendFriendList[i].PlayerHead, Server_Player.recommendFriendList[i].PlayerName, Server_Player.recommendFriendList[i].PlayerScoreFlash, Server_Player.recommendFriendList[i].PlayerMaxStar, 1.5f + i * 1.0f);
            FriendItemList.Add(ItemTempScript);
        }
    }
    //关闭动画
    public void Close(GameObject Cobj)
    {
        // Clears the flag that ExitOnClick set.
        anim.SetBool("Close", false);

        // Destruction waits for the end of the frame, while the re-enabling below runs
        // immediately.
        StartCoroutine(CloseGameObject());
        // Only the first non-null opener is re-enabled, checked in this order.
        if (RankControler != null)
        {
            RankControler.InitSize();
            CTools.SetButtonCanOnClick(RankControler.gameObject, true);
        }
        else if (SettingControler != null)
        {
            CTools.SetButtonCanOnClick(SettingControler.gameObject, true);
        }
        else if (FriendControler != null)
        {
            CTools.SetButtonCanOnClick(FriendControler.gameObject, true);
        }
        else if (ControlerObj != null)
        {
            CTools.SetButtonCanOnClick(ControlerObj, true);
            // The top bar buttons are re-enabled only when ControlerObj carries a
            // GameFriendControler.
            FriendControler = ControlerObj.GetComponent<GameFriendControler>();
            if (FriendControler != null)
            {
                gameGui.ShowTopData.SetButtonCanOnClick(true);
            }
        }
    }
    //关闭对象
    IEnumerator CloseGameObject()
    {
        yield return new WaitForEndOfFrame();
        GameObject.Destroy(this.gameObject);
    }
    //退出
    private void ExitOnClick(GameObject button)
    {
        // Blocked during the tutorial; LateUpdate clears IsInTeaching before it calls this to
        // close the panel at the tutorial's end.
        if (GlobalGameDate.IsInTeaching) return;
        anim.SetBool("Close", true);
    }
    //动画结束
    public void StartAnimOver(GameObject Cobj)
    {

    }
    //添加成功
    public void SendOK()
    {
        GlobalGameDate.TaskCount(13, 0);
        // Colliders stay off while the dialog is up; the names passed match UI_SureDialog_ResultOK
        // and UI_SureDialog_ResultCancel below, which turn them back on.
        CTools.SetBoxCollider(this.gameObject, false);
        gameGui.UI_SureBuy(this.gameObject, 28, "已成功发送好友请求！", 100, "UI_SureDialog_ResultOK", "UI_SureDialog_ResultCancel");
    }
    public void SendError(string ErrorText)
    {
        // At tutorial save step 70 the error is dropped entirely: no dialog is shown and the
        // one-click state is left unchanged.
        if (GlobalGameDate.TeachingSaveStepForMainMenu == 70) return;
        // Any other error stops a running one-click add and returns it to idle, which allows
        // paging and a new run.
        AllType = 0;
        AllTypeIndex = 0;
        AllTypeTime = 0;

        CTools.SetBoxCollider(this.gameObject, false);
        gameGui.UI_SureBuy(this.gameObject, 28, ErrorText, 100, "UI_SureDialog_ResultOK", "UI_SureDialog_ResultCancel");
    }
    //引导时关闭，进入下一步
    private void SetTeachClose()
    {
        if (GlobalGameDate.TeachingSaveStepForMainMenu == 70 && GlobalGameDate.TeachingStep == 3)
        {
            TeachObj.TextShow.gameObject.SetActive(false);
            TeachObj.AnimBg.setPressState1();
            GlobalGameDate.TeachingStep = 4;
        }
    }
    //添加好友
    private void SendOnClick(GameObject button)
    {
        if (GlobalGameDate.IsInTeaching) return;
        // Checks run in this order: empty, then length, then the player's own ID. Only the length
        // is validated, so "abc" gets the 12-character message and any 12-character text is sent.
        if (FriendId.value != null && FriendId.value != "")
        {
            if (FriendId.value.Length == 12)
            {
                if (FriendId.value.Equals((string)GlobalGameDate.PlayerID))
                {
                    CTools.SetBoxCollider(this.gameObject, false);
                    gameGui.UI_SureBuy(this.gameObject, 28, "无法添加自己为好友哦！", 100, "UI_SureDialog_ResultOK", "UI_SureDialog_ResultCancel");
                    return;
                }
                // Runs as a coroutine on this component with the panel passed in, so Unity stops
                // it if this object is destroyed first.
                StartCoroutine(Server_Player.requestFriend(this, FriendId.value));
            }
            else
            {
                CTools.SetBoxCollider(this.gameObject, false);
                gameGui.UI_SureBuy(this.gameObject, 28, "请输入12位游戏账号", 100, "UI_SureDialog_ResultOK", "UI_SureDialog_ResultCancel");
            }
        }
        else
        {
            CTools.SetBoxCollider(this.gameObject, false);
            gameGui.UI_SureBuy(this.gameObject, 28, "输入账号不能为空", 100, "UI_SureDialog_ResultOK", "UI_SureDialog_ResultCancel");
        }
    }
    //换一批
    private void ChangeFriendOnClick(GameObject button)
    {
        if (GlobalGameDate.IsInTeaching) return;
        // Ignored while the network indicator shows a fetch in progress, so two fetches never run
        // at once from here.
        if (LinkNetWork.activeSelf) return;
        if (AllType == 0 || AllType == -1)
        {
            AllType = 0;
            AllTypeIndex = 0;
            AllTypeTime = 0;
            for (int i = 0; i < FriendItemList.Count; i++)
            {
                GameObject.Destroy(FriendItemList[i].gameObject);
            }
            FriendItemList.Clear();

            // Entries left after those already shown. With 10 entries and GetFriendIndex 6, four
            // remain, they are shown, and GetFriendIndex becomes 10; the next click finds 0 and
            // fetches again.
            int TypeNum = Server_Player.recommendFriendList.Count - GetFriendIndex;
            if (TypeNum > 0)
            {
                if (TypeNum > FriendItemListLength)
                {
                    TypeNum = FriendItemListLength;
                    GetFriendIndex += TypeNum;
                }
                else
                {
                    GetFriendIndex += TypeNum;
                }

                for (int i = 0; i < TypeNum; i++)
                {
                    GameObject ItemTempObj = CTools.CreatObj(ItemObj, (i % 2 == 0) ? -155 : 155, -73.5f - 140 * (i / 2), 0, ItemParent);
                    GameAddFriendItem ItemTempScript = ItemTempObj.GetComponent<GameAddFriendItem>();
                    // GetFriendIndex has already advanced, so i + GetFriendIndex - TypeNum is the
                    // batch start plus i.
                    ItemTempScript.Init(i, this, Server_Player.recommendFriendList[i + GetFriendIndex - TypeNum].PlayerID, Server_Player.recommendFriendList[i + GetFriendIndex - TypeNum].PlayerHead, Server_Player.recommendFriendList[i + GetFriendIndex - TypeNum].PlayerName, Server_Player.recommendFriendList[i + GetFriendIndex - TypeNum].PlayerScoreFlash, Server_Player.recommendFriendList[i + GetFriendIndex - TypeNum].PlayerMaxStar, 1.5f + i * 1.0f);
                    FriendItemList.Add(ItemTempScript);
                }
            }
            else
            {
                // Once the list is used up, a fresh fetch on success replaces it, and InitFriend
                // starts again from index 0.
                LinkNetWork.SetActive(true);
                StartCoroutine(GetrecommendFriends());
            }
        }
    }
    //提示框
    private void UI_SureDialog_ResultOK()
    {
        // Clearing the flag lets the next network failure show its dialog again.
        isShowTitle = false;
        CTools.SetBoxCollider(this.gameObject, true);
    }
    private void UI_SureDialog_ResultCancel()
    {
        isShowTitle = false;
        CTools.SetBoxCollider(this.gameObject, true);
    }
    public IEnumerator GetrecommendFriends()
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            // When the network is reachable, the server address is still empty and
            // GameGUIControler.InitLink is 1, the coroutine waits one second once; it does not
            // loop or retry.
            if (string.IsNullOrEmpty(Server_Player.IPaddtress) && GameGUIControler.InitLink == 1)
            {
                yield return new WaitForSeconds(1f);
            }
        }
        if (string.IsNullOrEmpty((string)GlobalGameDate.PlayerID))
        {
            // yield return 0 waits a single frame, then execution continues to the request below.
            yield return 0;
        }

        WWWForm form = new WWWForm();
        form.AddField("UserID", (string)GlobalGameDate.PlayerID);
        // Posts UserID to the server address plus the recommend path; yielding the WWW resumes the
        // coroutine when the request completes.
        WWW www = new WWW(Server_Player.IPaddtress + Server_Player.url_recommendFriend, form);
        yield return www;

        if (www.error != null)
        {
            LinkNetWork.SetActive(false);
            // The failure dialog is suppressed during tutorial save steps 65 and 70.
            if (GlobalGameDate.TeachingSaveStepForMainMenu != 65 && GlobalGameDate.TeachingSaveStepForMainMenu != 70)
            {
                if (!isShowTitle)
                {
                    isShowTitle = true;
                    gameGui.UI_SureBuy(this.gameObject, 28, "需要联网的哦,哼哧哼哧~~", 100, "UI_SureDialog_ResultOK", "UI_SureDialog_ResultCancel");
                }
            }
            Debug.Log(www.error);
        }
        else
        {
            LinkNetWork.SetActive(false);
            Debug.Log(www.text);
            // On success the list is replaced even when the reply is empty, and InitFriend then
            // shows whatever was parsed, possibly nothing.
            Server_Player.recommendFriendList.Clear();
            string TempString = CTools.GetStringNoLinefeed(www.text); //去换行符
            if (!string.IsNullOrEmpty(www.text))
            {
                // Records are separated by '&', and each holds 11 comma-separated fields: ID,
                // name, head, max level, hero level, max star, honors, three scores and signature.
                // Empty records are skipped. A short record or a non-numeric field throws, which
                // ends the coroutine before InitFriend runs.
                string[] friends = TempString.Split('&');
                for (int i = 0; i < friends.Length; i++)
                {
                    if (!string.IsNullOrEmpty(friends[i]))
                    {
                        MyFriends myfriend = new MyFriends();
                        string[] friendsPat = friends[i].Split(',');
                        myfriend.PlayerID = friendsPat[0];
                        myfriend.PlayerName = friendsPat[1];
                        myfriend.PlayerHead = int.Parse(friendsPat[2]);
                        myfriend.PlayerMaxLevel = int.Parse(friendsPat[3]);
                        myfriend.PlayerHeroLevel = int.Parse(friendsPat[4]);
                        myfriend.PlayerMaxStar = int.Parse(friendsPat[5]);
                        myfriend.PlayerMaxHonors = int.Parse(friendsPat[6]);
                        myfriend.PlayerScoreFlash = int.Parse(friendsPat[7]);
                        myfriend.PlayerScoreClassics = int.Parse(friendsPat[8]);
                        myfriend.PlayerScoreQuick = int.Parse(friendsPat[9]);
                        myfriend.PlayerSignature = friendsPat[10];

                        Server_Player.recommendFriendList.Add(myfriend);
                        IsRefreshFriend = true;
                    }
                }
            }

            InitFriend();
        }
    }
    //一键添加好友
    private void SendAllOnClick(GameObject button)
    {
        // At tutorial step 70/3 this button hides the prompts, moves the tutorial to step 4 and
        // starts the run, bypassing the IsInTeaching block below.
        if (GlobalGameDate.TeachingSaveStepForMainMenu == 70 && GlobalGameDate.TeachingStep == 3)
        {
            TeachObj.TextShow.gameObject.SetActive(false);
            TeachObj.Anim.gameObject.SetActive(false);
            TeachObj.SetAnimBgClose();
            TeachObj.AnimShowTextArray[0].setPressState1();
            GlobalGameDate.TeachingStep = 4;
            if (AllType == 0)
            {
                AllTypeIndex = 0;
                AllType = 1;
            }
            return;
        }

        if (GlobalGameDate.IsInTeaching) return;

        // A run starts only from idle. State -1 returns to 0 only through InitStart, SendError or
        // ChangeFriendOnClick. AllTypeTime was zeroed wherever AllType became 0, so the first
        // request goes out on the next Update.
        if (AllType == 0)
        {
            AllTypeIndex = 0;
            AllType = 1;
        }
    }

    void OnDisable()
    {
        IsRefreshFriend = true;
    }

    //引导
    void LateUpdate()
    {
        // Each frame at most one step advances: 65/1 shows the background; 65/2, once it settles,
        // shows the text and moves to 70/3; SendAllOnClick then sets step 4; 70/4 slides a sprite
        // from y 800 to -700; 70/5, once that move stops, removes the tutorial, saves, and closes
        // the panel.
        if (GlobalGameDate.IsInTeaching && GlobalGameDate.TeachingSaveStepForMainMenu == 65 && GlobalGameDate.TeachingStep == 1 && !TeachObj.GetMove())
        {
            TeachObj.AnimBg.gameObject.SetActive(true);
            TeachObj.AnimShowTextArray[0].gameObject.SetActive(true);
            GlobalGameDate.TeachingStep = 2;
        }
        else if (GlobalGameDate.IsInTeaching && GlobalGameDate.TeachingSaveStepForMainMenu == 65 && GlobalGameDate.TeachingStep == 2 && TeachObj.AnimBg.isNormal())
        {
            TeachObj.TextShow.gameObject.SetActive(true);
            TeachObj.Anim.gameObject.SetActive(true);
            GlobalGameDate.TeachingStep = 3;
            GlobalGameDate.TeachingSaveStepForMainMenu = 70;
        }
        else if (GlobalGameDate.IsInTeaching && GlobalGameDate.TeachingSaveStepForMainMenu == 70 && GlobalGameDate.TeachingStep == 4 && TeachObj.AnimShowTextArray[0].isNormal())
        {
            TeachObj.TextShow.gameObject.SetActive(true);
            TeachObj.AnimShowTextArray[0].gameObject.SetActive(false);
            GlobalGameDate.TeachingStep = 5;

            TeachObj.SetMoveUISprite(1500, CTools.getVector3(0, 800, 0), CTools.getVector3(0, -700, 0), 1500);
        }
        else if (GlobalGameDate.IsInTeaching && GlobalGameDate.TeachingSaveStepForMainMenu == 70 && GlobalGameDate.TeachingStep == 5 && !TeachObj.GetMove())
        {
            GlobalGameDate.TeachingStep = 6;
            GameObject.Destroy(TeachObj.gameObject);
            // Cleared before ExitOnClick so that method's tutorial guard lets the close through.
            GlobalGameDate.IsInTeaching = false;
            GlobalGameDate.TeachingSaveStep = 80;
            GlobalGameDate.SaveTeach();
            ExitOnClick(null);
        }
    }

    void Update()
    {
        // Escape or Home acts like the exit button, but only while that button is clickable and no
        // tutorial is running.
        if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Home))
        {
            if (CTools.GetCanOnClick(Button_Exit) && !GlobalGameDate.IsInTeaching)
            {
                ExitOnClick(null);
            }
        }

        if (GlobalGameDate.TeachingSaveStepForMainMenu == 70 && GlobalGameDate.TeachingStep == 1 && TeachObj.AnimBg.isNormal())
        {
            GlobalGameDate.TeachingStep = 2;
            TeachObj.TextShow.gameObject.SetActive(true);
        }

        // Every 0.15 s the run sends a request for the next item from AllTypeIndex that CanSelect
        // accepts. With six items where item 2 is rejected, it sends 0, 1, 3, 4 and 5, then
        // AllTypeIndex reaches 6 and the run ends immediately.
        if (AllType == 1)
        {
            AllTypeTime -= Time.deltaTime;
            if (AllTypeTime <= 0)
            {
                for (int i = AllTypeIndex; i < FriendItemList.Count; i++)
                {
                    if (FriendItemList[i].CanSelect())
                    {
                        AllTypeIndex = i + 1;
                        FriendItemList[i].AddFriendOnClick(null);
                        AllTypeTime = 0.15f;
                        if (AllTypeIndex >= FriendItemList.Count)
                        {
                            AllType = -1;
                            AllTypeTime = 0;
                        }
                        break;
                    }
                }
                // If no acceptable item remains, AllTypeTime is still 0 or less, so the run ends
                // here.
                if (AllTypeTime <= 0)
                {
                    AllType = -1;
                    AllTypeTime = 0;
                }
            }
        }
    }
}
