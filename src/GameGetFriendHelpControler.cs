/*
 * Builds and runs a popup panel that lists either the player's friends (TypeId 0 or 1) or levels
 * chosen by their GameLevelLock value (TypeId 2), four entries per row. InitStart destroys the old
 * rows, creates one row container per four entries under ItemParent, and fills each row with
 * GameGetFriendHelpItem children that call back into this controller. The Send button asks every
 * item to send its request and then starts the closing animation. Close destroys the panel after
 * the frame ends. When an item has set isClose to 1, Close also hands control to the level lock
 * controller or to the game-ready screen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class GameGetFriendHelpControler : MonoBehaviour
{
    /// <summary>
    /// Selects the panel mode: 0 and 1 list friends and send mail types 3 and 5 from the items, and
    /// 2 lists levels that start a game when clicked.
    /// </summary>
    public int TypeId;
    public UIEventListener Button_Exit;
    public UIEventListener Button_Send;
    public GameObject SetNoFriendObj;
    public Transform ItemParent;
    public GameObject ItemObj1;
    public GameObject ItemObj2;
    [HideInInspector]
    public GameObject ControlerObj;

    private GameGUIControler gameGui;
    private Animator anim;
    /// <summary>
    /// Item scripts in creation order; SendOnClick walks this list, so it must be cleared whenever
    /// the rows are destroyed.
    /// </summary>
    private List<GameGetFriendHelpItem> FriendItemList = new List<GameGetFriendHelpItem>();
    /// <summary>
    /// Row containers created from ItemObj1; destroying one also destroys the items parented under
    /// it.
    /// </summary>
    private List<GameObject> FriendItemParentList = new List<GameObject>();
    /// <summary>
    /// Indexes into GlobalGameDate.GameLevelLock of the levels shown in mode 2, in ascending order.
    /// </summary>
    private List<int> StarsItemList = new List<int>();

    /// <summary>
    /// One flag per TypeId, shared by every panel instance; each is cleared at the end of InitStart
    /// for the current mode.
    /// </summary>
    public static bool IsRefresh1 = true;
    public static bool IsRefresh2 = true;
    public static bool IsRefresh3 = true;

    /// <summary>
    /// Set to 1 by a level item before it calls Close, so Close goes on to open the level or ready
    /// screen instead of only closing.
    /// </summary>
    [HideInInspector]
    public int isClose;

    void Start()
    {
        Button_Exit.onClick = ExitOnClick;
        Button_Send.onClick = SendOnClick;
        // Requires a GameObject named GameGUI in the scene; the item scripts look it up the same
        // way.
        gameGui = GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
        anim = GetComponent<Animator>();
        InitStart();
    }

    public void InitStart()
    {
        // All three flags are set to true before the checks below, so every call rebuilds the list
        // for the current TypeId.
        isClose = 0;
        IsRefresh1 = true;
        IsRefresh2 = true;
        IsRefresh3 = true;
        if (gameGui != null)
        {
            gameGui.gameMusicContronler.PlayEffectSound(46);
        }
        if (IsRefresh1 && TypeId == 0 || IsRefresh2 && TypeId == 1)
        {
            // Clears the rows from an earlier call so a rebuild does not stack a second copy of
            // the list.
            for (int i = 0; i < FriendItemParentList.Count; i++)
            {
                Destroy(FriendItemParentList[i].gameObject);
            }
            FriendItemParentList.Clear();
            FriendItemList.Clear();

            // MyFriendList also holds the player's own entry, which the loop below skips, so one
            // is subtracted from the count.
            int FriendTotal = Server_Player.MyFriendList.Count - 1;

            // Ceiling division into rows of four, e.g. 9 friends give 2 + 1 = 3 rows, and 8 give
            // exactly 2.
            int Length = (FriendTotal % 4 == 0) ? FriendTotal / 4 : FriendTotal / 4 + 1;
            // An empty list still gets one empty row container.
            if (Length == 0)
            {
                Length = 1;
            }
            if (SetNoFriendObj != null)
            {
                if (FriendTotal == 0)
                {
                    SetNoFriendObj.SetActive(true);
                }
                else
                {
                    SetNoFriendObj.SetActive(false);
                }
            }
            for (int i = 0; i < Length; i++)
            {
                // Each row is placed 170 units below the previous one.
                GameObject Item = CTools.CreatObj(ItemObj1, 20, -170 * i, 0, ItemParent);
                FriendItemParentList.Add(Item);
            }

            //自己应该是排在第几位
            int MyRankId = Server_Player.GetMyFriendsRankId(GlobalGameDate.PlayerID);
            // Walks every entry, own entry included. With MyRankId 2 and six entries, i = 0 and 1
            // keep slots 0 and 1, i = 2 is skipped, and i = 3 to 5 move down to slots 2 to 4, so
            // slot 4 starts the second row.
            for (int i = 0; i < FriendTotal + 1; i++)
            {
                if (MyRankId == i)
                {
                    continue;
                }
                if (MyRankId > i)
                {
                    // Slot i goes to row i / 4 at column i % 4, giving x positions -230, -80, 70
                    // and 220.
                    GameObject Item = CTools.CreatObj(ItemObj2, -230 + (i % 4) * 150, 0, 0, FriendItemParentList[i / 4].transform);
                    GameGetFriendHelpItem itemScript = Item.GetComponent<GameGetFriendHelpItem>();
                    itemScript.Init(i, this, Server_Player.MyFriendList[i], Server_Player.MyFriendList[i].PlayerHead, Server_Player.MyFriendList[i].PlayerName);
                    FriendItemList.Add(itemScript);
                }
                else
                {
                    // Entries after the player's own one shift back one slot, so the list has no
                    // gap where the player would be.
                    GameObject Item = CTools.CreatObj(ItemObj2, -230 + ((i - 1) % 4) * 150, 0, 0, FriendItemParentList[(i - 1) / 4].transform);
                    GameGetFriendHelpItem itemScript = Item.GetComponent<GameGetFriendHelpItem>();
                    itemScript.Init(i - 1, this, Server_Player.MyFriendList[i], Server_Player.MyFriendList[i].PlayerHead, Server_Player.MyFriendList[i].PlayerName);
                    FriendItemList.Add(itemScript);
                }
            }
        }
        else if (IsRefresh3 && TypeId == 2)
        {
            for (int i = 0; i < FriendItemParentList.Count; i++)
            {
                Destroy(FriendItemParentList[i].gameObject);
            }
            FriendItemParentList.Clear();
            FriendItemList.Clear();

            StarsItemList.Clear();
            int Total = 0;
            // Keeps levels whose lock value is between 3 and 6 inclusive.
            for (int i = 0; i < GlobalGameDate.GameLevelLock.Length; i++)
            {
                if (GlobalGameDate.GameLevelLock[i] <= 6 && GlobalGameDate.GameLevelLock[i] >= 3)
                {
                    Total += 1;
                    StarsItemList.Add(i);
                }
            }
            // Same ceiling division into rows of four as the friend branch.
            int Length = (Total % 4 == 0) ? Total / 4 : Total / 4 + 1;
            if (Length == 0)
            {
                Length = 1;
            }
            if (SetNoFriendObj != null)
            {
                if (Total == 0)
                {
                    SetNoFriendObj.SetActive(true);
                }
                else
                {
                    SetNoFriendObj.SetActive(false);
                }
            }
            for (int i = 0; i < Length; i++)
            {
                // Rows in this mode sit at x 0 rather than the 20 used for friend rows.
                GameObject Item = CTools.CreatObj(ItemObj1, 0, -170 * i, 0, ItemParent);
                FriendItemParentList.Add(Item);
            }
            for (int i = 0; i < StarsItemList.Count; i++)
            {
                GameObject Item = CTools.CreatObj(ItemObj2, -230 + (i % 4) * 150, 0, 0, FriendItemParentList[i / 4].transform);
                GameGetFriendHelpItem itemScript = Item.GetComponent<GameGetFriendHelpItem>();
                // A lock value of 5 or 6 shows both star sprites, and 3 or 4 shows only the first.
                // The label is the one-based level number, e.g. index 4 shows "5".
                if (GlobalGameDate.GameLevelLock[StarsItemList[i]]>=5)
                {
                    itemScript.InitGetStars(i, this, (StarsItemList[i]+1).ToString(),true,true);
                }
                else if (GlobalGameDate.GameLevelLock[StarsItemList[i]] >= 3)
                {
                    itemScript.InitGetStars(i, this, (StarsItemList[i] + 1).ToString(), true, false);
                }
                else
                {
                    itemScript.InitGetStars(i, this, (StarsItemList[i] + 1).ToString(), false, false);
                }
                FriendItemList.Add(itemScript);                
            }
        }
        // Clearing the flag for the current mode marks its list as built.
        if (IsRefresh1 && TypeId == 0)
        {
            IsRefresh1 = false;
        }
        if (IsRefresh2 && TypeId == 1)
        {
            IsRefresh2 = false;
        }
        if (IsRefresh3 && TypeId == 2)
        {
            IsRefresh3 = false;
        }
    }

    /// <summary>
    /// Resets the Close animator bool and destroys the panel at the end of the frame. The Cobj
    /// argument is not read.
    /// </summary>
    public void Close(GameObject Cobj)
    {
        anim.SetBool("Close", false);
        // Started by name, so the coroutine must keep the name CloseGameObject.
        StartCoroutine("CloseGameObject");
        if (ControlerObj != null)
        {
            // Turns the colliders of the controller that opened this panel back on.
            CTools.SetBoxCollider(ControlerObj, true);
            if (isClose == 1)
            {
                // If the opener has a GameLevelLockControler, it handles the exit. Otherwise game
                // mode and match are reset to 0 and a fresh ready screen is opened, linked back to
                // the opener and with no map or running game.
                GameLevelLockControler gameLevelLockControler = ControlerObj.GetComponent<GameLevelLockControler>();
                if (gameLevelLockControler != null)
                {
                    gameLevelLockControler.ExitNow();
                }
                else
                {
                    GlobalGameDate.GameMode = 0;
                    GlobalGameDate.GameMatch = 0;
                    GameObject readyObj = gameGui.UI_GameReady();
                    GameReadyControler itemScript = readyObj.GetComponent<GameReadyControler>();
                    itemScript.mapControler = null;
                    itemScript.ControlerObj = ControlerObj;
                    itemScript.gameRun = null;
                    GameReadyControler.FromGameRun = 0;
                    CTools.SetButtonCanOnClick(ControlerObj, false);
                }
            }
        }
    }

    IEnumerator CloseGameObject()
    {
        // Waiting until the end of the frame lets the calls in Close finish before the object is
        // removed.
        yield return new WaitForEndOfFrame();
        Destroy(gameObject);
    }

    /// <summary>
    /// Only starts the closing animation; the panel itself is destroyed in Close.
    /// </summary>
    public void ExitOnClick(GameObject button)
    {
        anim.SetBool("Close", true);
    }

    void SendOnClick(GameObject button)
    {
        // Items that are not selected ignore SendOK, so only the chosen friends are mailed.
        for (int i = 0; i < FriendItemList.Count; i++)
        {
            FriendItemList[i].SendOK();
        }
        ExitOnClick(Button_Exit.gameObject);
    }

    void Update()
    {
        // Escape or Home acts like the exit button, but only while CTools reports that button as
        // clickable, e.g. not while a dialog has disabled it.
        if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Home))
        {
            if (CTools.GetCanOnClick(Button_Exit))
            {
                ExitOnClick(null);
            }
        }
    }

}
