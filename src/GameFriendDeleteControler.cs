/*
 * Builds a scrolling list of the player's friends without the player's own entry, and lets the
 * user mark rows and delete them with one confirm. Start finds the GameGUI object, wires both
 * buttons and calls Init, which adds one row per shown friend to SingleFriendItemList. Confirming
 * removes each marked friend from Server_Player.MyFriendList, starts a server delete for it, then
 * rebuilds the rows. Closing re-enables the opener's button, refreshes the parent list if anything
 * was deleted, and destroys this object one frame later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
public class GameFriendDeleteControler : MonoBehaviour {
    public UIEventListener ExitButton;
    public UIEventListener SureButton;
    
    public Transform SingleItemParent;
    public GameObject ItemObj;

    /// <summary>
    /// When set, Close re-enables its button and, after deletions, calls RefreshFriend on its
    /// GameFriendControler.
    /// </summary>
    [HideInInspector]
    public GameObject CobjControler;

    private GameGUIControler gameGui;
    private List<GameFriendItemControler> SingleFriendItemList = new List<GameFriendItemControler>();//好友排行数量
    
    /// <summary>
    /// Set once a confirm has deleted at least one friend, so that Close refreshes the parent list.
    /// </summary>
    private bool isDelOK=false;

    void Start(){
        gameGui = GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
        ExitButton.onClick = ExitOnClick;
        SureButton.onClick = SureOnClick;
        Init();
    }

    void Init(){
        // Clearing first lets RefreshFriend call Init again without keeping references to rows it
        // has destroyed.
        SingleFriendItemList.Clear();
        Server_Player.MyFriendList.Sort(MyFriends.CompareByHeroLevelDesOrder);
        int SelfIndex = Server_Player.GetMyFriendsRankId(GlobalGameDate.PlayerID);
        for (int i = 0; i < Server_Player.MyFriendList.Count; i++)
        {
            if (i == SelfIndex)
            {
                //不显示自己
            }
            else {
                // Rows after the player's own entry move up one 130-unit slot to close the gap;
                // with SelfIndex 2, friends 0, 1 and 3 sit at y 0, -130 and -260. Each row still
                // gets its unshifted list index.
                if (i < SelfIndex)
                {
                    GameObject item = CTools.CreatObj(ItemObj, 0, -130 * i, 0, SingleItemParent);
                    GameFriendItemControler itemControler = item.GetComponent<GameFriendItemControler >();
                    itemControler.Init(i, Server_Player.MyFriendList[i]);
                    SingleFriendItemList.Add(itemControler);
                }
                else
                {
                    GameObject item = CTools.CreatObj(ItemObj, 0, -130 * (i-1), 0, SingleItemParent);
                    GameFriendItemControler itemControler = item.GetComponent<GameFriendItemControler>();
                    itemControler.Init(i, Server_Player.MyFriendList[i]);
                    SingleFriendItemList.Add(itemControler);
                }
            }
        }
    }


    private void ExitOnClick(GameObject button)
    {
        Close(button);
    }
    private void SureOnClick(GameObject button) {
        bool DeleteFlag = false;
        // Each marked friend is removed from MyFriendList and gets its own deleteFriend coroutine.
        // The row keeps its MyFriends after the removal, so GetMyFriend still yields the PlayerID.
        for (int i = SingleFriendItemList.Count-1; i >= 0; i--)
        {
            GameFriendItemControler ItemControler = SingleFriendItemList[i];
            if (ItemControler.IsDelete)
            {
                DeleteFlag = true;
                Server_Player.MyFriendList.Remove(ItemControler.GetMyFriend());
                StartCoroutine(Server_Player.deleteFriend(ItemControler.GetMyFriend().PlayerID));
            }
        }
        if (DeleteFlag) {
            isDelOK = true;
            StartCoroutine(RefreshFriend());
        }
    }

    IEnumerator RefreshFriend(){
        int i = 0;
        while (i < SingleFriendItemList.Count){
            GameFriendItemControler m_Item = SingleFriendItemList[i];
            Destroy(m_Item.gameObject);
            i++;
        }
        Init();
        // Waiting until the end of the frame lets the rows destroyed above leave the hierarchy
        // before the grid re-sorts and the scroll view resets.
        yield return new WaitForEndOfFrame();
        UIBetterGrid TempObj = SingleItemParent.GetComponent<UIBetterGrid>();
        TempObj.SortBasedOnScrollMovement();
        var scroll = SingleItemParent.parent.GetComponent< UIScrollView >();
        scroll.ResetPosition();
    }

    void Update(){
        // Escape or Home works like the exit button, but only while that button is clickable.
        if (Input.GetKeyDown(KeyCode.Escape)
            || Input.GetKeyDown(KeyCode.Home))
        {
            if (CTools.GetCanOnClick(ExitButton))
            {
                ExitOnClick(null);
            }
        }
    }

    public void Close(GameObject AnimCobj)
    {
        if (CobjControler != null)
        {
            CTools.SetButtonCanOnClick(CobjControler, true);
            if (isDelOK)
            {
                var FatherObj = CobjControler.GetComponent<GameFriendControler>();
                FatherObj.RefreshFriend();
            }
        }
        gameGui.ShowTopData.SetButtonCanOnClick(true);
        // Destruction is put off to the end of the frame by CloseGameObject.
        StartCoroutine("CloseGameObject");
    }
    IEnumerator CloseGameObject()
    {
        yield return new WaitForEndOfFrame();
        Destroy(gameObject);
    }

}
