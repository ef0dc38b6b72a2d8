/*
 * One entry in the help panel, shown either as a friend (head sprite and name, set by Init) or as
 * a level (level number and two star sprites, set by InitGetStars). For friends, clicks toggle a
 * selection. The panel's Send step then calls SendOK, which posts a mail request in a coroutine
 * and shows the server's answer on the item. For levels, a click sets the chosen level and closes
 * the panel through the controller. A static flag stops several failed sends from opening more
 * than one error dialog at a time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class GameGetFriendHelpItem : MonoBehaviour
{
    public UIEventListener Button_Select;
    public UISprite Item_PlayerHead;
    public UILabel Item_PlayerName;
    public UISprite Item_PlayerSelect;
    public UISprite Item_Playerbg;
    public GameObject LinkNetWork;
    /// <summary>
    /// Position of the entry in the list, excluding the player's own entry in friend mode.
    /// </summary>
    public int Item_Index;
    //按下的Id: 0:未按下; 1:按下; 100:发送完毕
    private int pressId;

    [HideInInspector]
    public GameGetFriendHelpControler GetFriendHelpControler;
    [HideInInspector]
    public MyFriends myFriend;

    private GameGUIControler gameGui;

    void Start()
    {
        Button_Select.onClick = SelectFriendOnClick;
        LinkNetWork.SetActive(false);
        gameGui = GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
    }

    /// <summary>
    /// Index is the display slot, while TempmyFriend supplies the PlayerID used as the mail
    /// recipient.
    /// </summary>
    public void Init(int Index, GameGetFriendHelpControler TempGetFriendHelpControler, MyFriends TempmyFriend, int playerHeadId, string playerName)
    {
        Item_Index = Index;
        GetFriendHelpControler = TempGetFriendHelpControler;
        myFriend = TempmyFriend;
        
        Item_PlayerHead.spriteName = "GameSet_Head" + playerHeadId;
        Item_PlayerName.text = playerName;
        // Value 2 is set only after the server answers 1 to a send, so an item initialised again
        // keeps showing the sent mark. Any other state goes back to unselected.
        if (pressId == 2)
        {
            Item_PlayerSelect.gameObject.SetActive(true);
            Item_PlayerSelect.spriteName = "GameEnergy_20";
        }
        else
        {
            pressId = 0;
            Item_PlayerSelect.gameObject.SetActive(false);
        }
        
        // Alpha 200 is the dimmed, unselected background; selection raises it to 255.
        CTools.SetUISpriteColor(Item_Playerbg, 255, 255, 255, 200);
    }

    /// <summary>
    /// Reuses the head sprite as the first star and the select sprite as the second star.
    /// </summary>
    public void InitGetStars(int Index, GameGetFriendHelpControler TempGetFriendHelpControler, string LevelName,bool ShowStar1,bool ShowStar2)
    {
        Item_Index = Index;
        GetFriendHelpControler = TempGetFriendHelpControler;
        Item_PlayerName.text = LevelName;

        if (ShowStar1)
        {
            Item_PlayerHead.gameObject.SetActive(true);
        }
        else
        {
            Item_PlayerHead.gameObject.SetActive(false);
        }
        if (ShowStar2)
        {
            Item_PlayerSelect.gameObject.SetActive(true);
        }
        else
        {
            Item_PlayerSelect.gameObject.SetActive(false);
        }
        CTools.SetUISpriteColor(Item_Playerbg, 255, 255, 255, 200);
    }

    void SelectFriendOnClick(GameObject button)
    {
        // Level entries never enter the selection states, so Send has nothing to do for them.
        if (GetFriendHelpControler.TypeId==2)
        {
            // The label holds the one-based level number from InitGetStars, so "5" sets GameLevel
            // to 5.
            GlobalGameDate.GameLevel = int.Parse(Item_PlayerName.text);
            //打开红车界面并开始游戏
            GetFriendHelpControler.isClose = 1;
            GetFriendHelpControler.Close(null);
            return;
        }
        // Only states 0 and 1 toggle. An item that is sending (100) or already sent (2) ignores
        // clicks.
        if (pressId == 0)
        {
            pressId = 1;
            Item_PlayerSelect.gameObject.SetActive(true);
            CTools.SetUISpriteColor(Item_Playerbg, 255, 255, 255, 255);
        }
        else if (pressId == 1)
        {
            pressId = 0;
            Item_PlayerSelect.gameObject.SetActive(false);
            CTools.SetUISpriteColor(Item_Playerbg, 255, 255, 255, 200);
        }
    }

    public void SendOK()
    {
        if (pressId == 1)
        {
            // State 100 blocks further toggling while the request is in flight, and the
            // LinkNetWork object shows the wait.
            pressId = 100;
            LinkNetWork.SetActive(true);
            Item_PlayerSelect.gameObject.SetActive(false);

            switch (GetFriendHelpControler.TypeId)
            {
                case 0:
                    // The recipient is the friend's PlayerID. Mode 0 sends mail type "3" and mode
                    // 1 sends "5", each with item id -1 and count 0.
                    StartCoroutine(SendMail("", "", myFriend.PlayerID, " ", "-1", "0", "3"));
                    break;
                case 1:
                    StartCoroutine(SendMail("", "", myFriend.PlayerID, " ", "-1", "0", "5"));
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Shared by all items, so when several sends fail in one batch only the first failure opens a
    /// dialog.
    /// </summary>
    private static bool isShowTitle=false;
    /// <summary>
    /// Dialog callback passed by name to UI_SureBuy. It clears the shared flag and turns the
    /// panel's colliders back on; Cancel does the same.
    /// </summary>
    void UI_SureDialog_ResultOK()
    {
        isShowTitle = false;
        CTools.SetBoxCollider(GetFriendHelpControler.gameObject, true);
        return;
    }
    void UI_SureDialog_ResultCancel()
    {
        isShowTitle = false;
        CTools.SetBoxCollider(GetFriendHelpControler.gameObject, true);

        return;
    }

    public IEnumerator SendMail(string mailTitle, string mailContent, string FriendName, string other, string ItemId, string ItemCount, string mailType)
    {
        // When the network is up but the server address has not been filled yet and InitLink is 1,
        // waits one second once before building the request.
        if (Application.internetReachability != NetworkReachability.NotReachable && string.IsNullOrEmpty(Server_Player.IPaddtress) && GameGUIControler.InitLink == 1)
        {
            yield return new WaitForSeconds(1);
        }
        if (string.IsNullOrEmpty(GlobalGameDate.PlayerID))
        {
            // Yields one frame and then continues to build the request.
            yield return 0;
        }
        WWWForm form = new WWWForm();
        form.AddField("Title", mailTitle);
        form.AddField("Content", mailContent);
        form.AddField("From", GlobalGameDate.PlayerID);
        form.AddField("To", FriendName);
        form.AddField("other", other);
        form.AddField("ItemId", ItemId);
        form.AddField("ItemCount", ItemCount);
        form.AddField("Type", mailType);
        WWW www = new WWW(Server_Player.IPaddtress + Server_Player.url_SendMail, form);
        yield return www;
        // On a transport error the item goes back to selected (state 1), so pressing Send again
        // retries it.
        if (www.error != null)
        {
            Debug.Log(www.error);
            LinkNetWork.SetActive(false);
            Item_PlayerSelect.gameObject.SetActive(true);
            pressId = 1;
            if (!isShowTitle)
            {
                isShowTitle = true;
                // The panel's colliders stay off until the dialog's OK or Cancel callback turns
                // them back on.
                CTools.SetBoxCollider(GetFriendHelpControler.gameObject, false);
                gameGui.UI_SureBuy(gameObject, 28, "需要联网的哦,哼哧哼哧~~", 100, "UI_SureDialog_ResultOK", "UI_SureDialog_ResultCancel");
            }
        }
        else
        {
            Debug.Log(www.text);
            // The reply body must be an integer; 1 means the mail was accepted.
            int rs = int.Parse(www.text);
            if (rs == 1)
            {
                // State 2 marks the item as sent and swaps in the sent sprite.
                pressId = 2;
                LinkNetWork.SetActive(false);
                Item_PlayerSelect.gameObject.SetActive(true);
                Item_PlayerSelect.spriteName = "GameEnergy_20";
                CTools.SetUISpriteColor(Item_Playerbg, 255, 255, 255, 200);
                
            }
            else
            {
                // Any other reply puts the item back in the selected state and shows a different
                // message in the same dialog.
                LinkNetWork.SetActive(false);
                Item_PlayerSelect.gameObject.SetActive(true);
                pressId = 1;
                if (!isShowTitle)
                {
                    isShowTitle = true;
                    CTools.SetBoxCollider(GetFriendHelpControler.gameObject, false);
                    gameGui.UI_SureBuy(gameObject, 28, "对方邮箱已满，无法发送哦！", 100, "UI_SureDialog_ResultOK", "UI_SureDialog_ResultCancel");
                }
            }
        }
    }

    void Update()
    {

    }
}
