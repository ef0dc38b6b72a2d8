/*
 * A list entry for a recommended friend that shows a player's head, name, score, rank and
 * distance, and sends a friend request to the server when its add button is clicked. Init fills
 * the entry, the click starts the requestFriend coroutine, and the server's integer reply either
 * marks the entry as sent or sends a message to the owning GameAddFriendControler. pressId records
 * the entry's state, and a static flag shared by all entries allows only one "needs network"
 * dialog at a time.
 */
using UnityEngine;
using System.Collections;
//推荐好友条目
public class GameAddFriendItem : MonoBehaviour
{
    public UIEventListener Button_AddFriend;
    public UISprite UISprite_AddFriend;
    public UISprite Item_PlayerHead;
    public UILabel Item_PlayerName;
    public UILabel Item_PlayerLevel;
    public UILabel Item_PlayerStar;
    public UILabel Item_PlayerDis;
    public GameObject LinkNetWork;
    public int Item_Index;
    /// <summary>
    /// 0 means idle and clickable, 100 means a request is in flight, and 1 means the request
    /// succeeded; only 0 lets a click or CanSelect through.
    /// </summary>
    private int pressId = 0;

    [HideInInspector]
    public string m_PlayerId;
    [HideInInspector]
    public GameAddFriendControler AddFriend;

    private GameGUIControler gameGui;
    /// <summary>
    /// Static, so it is shared by every entry; it stops several failing requests from stacking
    /// dialogs, and the OK or Cancel callback clears it.
    /// </summary>
    private static bool isShowTitle = false;

    void Start()
    {
        Button_AddFriend.onClick = AddFriendOnClick;
        LinkNetWork.SetActive(false);
        gameGui = GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
    }
    //初始化
    public void Init(int Index, GameAddFriendControler TempAddFriend, string playerId, int playerHeadId, string playerName, int Level, int StarNum, float Dis)
    {
        m_PlayerId = playerId;
        AddFriend = TempAddFriend;
        Item_Index = Index;
        Item_PlayerHead.spriteName = "GameSet_Head" + playerHeadId;
        Item_PlayerName.text = playerName;
        Item_PlayerLevel.text = "分数:" + Level;
        // The raw score is shown as the score, and GameFlashRankControler turns it into a rank
        // number for the rank label.
        int levelNum = GameFlashRankControler.CheckFriendLevelNum(Level);
        Item_PlayerStar.text = "段位:" + levelNum + "级";
        Item_PlayerDis.text = Dis + "km";
    }
    //添加好友
    public void AddFriendOnClick(GameObject button)
    {
        // Blocks repeat clicks while a request is pending or after it has succeeded.
        if (pressId == 0)
        {
            pressId = 100;
            UISprite_AddFriend.gameObject.SetActive(false);
            LinkNetWork.SetActive(true);
            StartCoroutine(requestFriend(m_PlayerId));
        }
    }
    public bool CanSelect()
    {
        return pressId == 0;
    }
    //提示框
    private void UI_SureDialog_ResultOK()
    {
        isShowTitle = false;
        CTools.SetBoxCollider(AddFriend.gameObject, true);
    }
    private void UI_SureDialog_ResultCancel()
    {
        isShowTitle = false;
        CTools.SetBoxCollider(AddFriend.gameObject, true);
    }
    public IEnumerator requestFriend(string FriendName)
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            // If the network is reachable but the server address is not set yet and InitLink is 1,
            // the coroutine waits once for one second before it sends.
            if (string.IsNullOrEmpty(Server_Player.IPaddtress) && GameGUIControler.InitLink == 1)
            {
                yield return new WaitForSeconds(1f);
            }
        }
        if (string.IsNullOrEmpty((string)GlobalGameDate.PlayerID))
        {
            yield return 0;
        }

        WWWForm form = new WWWForm();
        form.AddField("UserID", (string)GlobalGameDate.PlayerID);
        form.AddField("FriendName", FriendName);
        WWW www = new WWW(Server_Player.IPaddtress + Server_Player.url_requestFriend, form);
        yield return www;

        // On a transport error the button is restored and the entry becomes clickable again. A
        // dialog is shown, with the list's colliders off, only when the teaching step is not 70
        // and no other entry's dialog is open.
        if (www.error != null)
        {
            Debug.Log(www.error);
            LinkNetWork.SetActive(false);
            UISprite_AddFriend.gameObject.SetActive(true);
            pressId = 0;
            if (GlobalGameDate.TeachingSaveStepForMainMenu != 70)
            {
                if (!isShowTitle)
                {
                    isShowTitle = true;
                    CTools.SetBoxCollider(AddFriend.gameObject, false);
                    gameGui.UI_SureBuy(this.gameObject, 28, "需要联网的哦,哼哧哼哧~~", 100, "UI_SureDialog_ResultOK", "UI_SureDialog_ResultCancel");
                }
            }
        }
        else
        {
            // The reply body is parsed as an integer result code. The button is reset first, and
            // only code 1 then sets pressId to 1 and switches to the sent sprite; the other listed
            // codes each send their own message through AddFriend.SendError.
            int result = int.Parse(www.text);
            LinkNetWork.SetActive(false);
            UISprite_AddFriend.gameObject.SetActive(true);
            pressId = 0;
            switch (result)
            {
                case 1:
                    Debug.Log(www.text);
                    pressId = 1;
                    LinkNetWork.SetActive(false);
                    UISprite_AddFriend.gameObject.SetActive(true);
                    UISprite_AddFriend.spriteName = "tjhy-10a";
                    break;
                case 0:
                    AddFriend.SendError("发送失败，请稍后再试！");
                    break;
                case -1:
                    AddFriend.SendError("无法重新申请，请等待对方回复！");
                    break;
                case -2:
                    AddFriend.SendError("该玩家不存在，请检查账号输入是否正确！");
                    break;
                case -3:
                    AddFriend.SendError("该玩家已经是您的好友，不需要再次添加！");
                    break;
                case -100:
                    AddFriend.SendError("您的好友已达上限，无法再添加了哦！");
                    break;
                case -101:
                    AddFriend.SendError("对方好友已达上限，无法再添加了哦！");
                    break;
            }
            Debug.Log(www.text);
        }
    }

    void Update()
    {
    }
}
