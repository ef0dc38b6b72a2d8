/*
 * Shows a challenge screen comparing the player with GameRankControler.ChallengeFriend. InitStart
 * fills in the names, heads and levels, then the two ranks. The ranks come either from the server
 * through the GetRank coroutine or from sorting the local friend list for the current game mode.
 * Close unlocks the opening panel and destroys this one at frame end.
 */
using UnityEngine;
using System.Collections;
using LitJson;
//挑战界面
public class GameChallangeWinControler : MonoBehaviour {
    public UIEventListener Button_Exit;			        //退出按钮

    public int TypeId;

    public UISprite MyHead;
    public UILabel MyName;

    public UILabel MyLevel;

    public UINumberShow MyRank;

    public UISprite FriendHead;
    public UILabel FriendName;

    public UILabel FriendLevel;

    public UILabel FriendRank;
    
    [HideInInspector]
    public GameObject CobjControler;
    GameGUIControler gameGui;
    Animator anim;
    int isClose = 0;
    int GetMyRank = -1;
    int GetFriendRank = -1;
    void Start()
    {
        gameGui = GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
        anim = GetComponent<Animator>();
        Button_Exit.onClick = ExitOnClick;
        InitStart();
    }
    public void InitStart()
    {
        GetMyRank = -1;
        GetFriendRank = -1;
        isClose = 0;
        MyHead.spriteName = "GameSet_Head" + GlobalGameDate.PlayerHead;
        MyName.text = GlobalGameDate.PlayerName;
        MyLevel.text = GlobalGameDate.GameHeroLevel+"级";
        FriendHead.spriteName = "GameSet_Head" + GameRankControler.ChallengeFriend.PlayerHead;
        FriendName.text = GameRankControler.ChallengeFriend.PlayerName;
        FriendLevel.text = GameRankControler.ChallengeFriend.PlayerHeroLevel+"级";
        // A random challenge counts toward the TaskType_Ju task only once, because the flag is
        // cleared first.
        if (GameRankControler.ChallengeFriendIsRandom == true)
        {
            GameRankControler.ChallengeFriendIsRandom = false;//解锁
            GlobalGameDate.TaskCount((int)GameTaskController.TaskType.TaskType_Ju, 0);
        }
        
        if (GameRankControler.ChallengeFriendIsNetWork == true)
        {
            // Network case: ranks from ChallengeFriend.PlayerRank are shown at once and replaced
            // by the server reply when GetRank finishes; GameMode 1 to 3 is sent as type 0 to 2.
            StartCoroutine(GetRank(GlobalGameDate.GameMode - 1));
            MyRank.HpNumber = GameRankControler.ChallengeFriend.PlayerRank;
            MyRank.Init();
            FriendRank.text =(GameRankControler.ChallengeFriend.PlayerRank+1).ToString();
        }
        else
        {
            // Local case: friends are sorted descending by the current mode's score, and each rank
            // is the list position plus one, so the third entry shows 3. A mode outside 1 to 3
            // keeps the existing order, and an ID missing from the list leaves its label
            // unchanged.
            if (GlobalGameDate.GameMode == 1)
            {
                Server_Player.MyFriendList.Sort(MyFriends.CompareByFlashDesOrder);
            }
            else if (GlobalGameDate.GameMode == 2)
            {
                Server_Player.MyFriendList.Sort(MyFriends.CompareByClassicsDesOrder);
            }
            else if (GlobalGameDate.GameMode == 3)
            {
                Server_Player.MyFriendList.Sort(MyFriends.CompareByQuickDesOrder);
            }
            for (int i = 0; i < Server_Player.MyFriendList.Count; i++)
            {
                if (Server_Player.MyFriendList[i].PlayerID.Equals(GlobalGameDate.PlayerID))
                {
                    MyRank.HpNumber = (i + 1);
                    MyRank.Init();
                }
                if (Server_Player.MyFriendList[i].PlayerID.Equals(GameRankControler.ChallengeFriend.PlayerID))
                {
                    FriendRank.text = (i + 1).ToString();
                }
            }
        }
    }
    void Update()
    {  
    }
    void ExitOnClick(GameObject button)
    {
        isClose = 1;
        Close(null);
    }
    public void StartAnimOver(GameObject Cobj)
    {
    }
    /// <summary>
    /// Waits one second, once, when the device is online, the server address is still empty and
    /// GameGUIControler.InitLink is 1; it then stops silently if there is no PlayerID. The reply is
    /// expected to be an array whose element 0 holds the player's Rank and element 1 the friend's.
    /// A non-array reply or a failed request leaves the labels as they were.
    /// </summary>
    public IEnumerator GetRank(int ModeIndex)
    {
        if (Application.internetReachability != NetworkReachability.NotReachable && string.IsNullOrEmpty(Server_Player.IPaddtress) && GameGUIControler.InitLink==1)
        {
            yield return new WaitForSeconds(1F);
        }
        if (string.IsNullOrEmpty(GlobalGameDate.PlayerID))
        {
            yield break;
        }
        WWWForm form = new WWWForm();
        form.AddField("UserID", GlobalGameDate.PlayerID);
        form.AddField("UserName", GameRankControler.ChallengeFriend.PlayerID);
        form.AddField("Type", ModeIndex.ToString());
        WWW www = new WWW(Server_Player.IPaddtress+Server_Player.url_GetRank, form);

        yield return www;
        if (www.error != null)
        {
            Debug.Log(www.error);
        }
        else
        {
            Debug.Log(www.text);
            //获得表单数据
            JsonData jarr = JsonMapper.ToObject(www.text);
            if (jarr.IsArray)
            {
                MyRank.HpNumber = int.Parse(jarr[0]["Rank"].ToString());
                MyRank.Init();
                FriendRank.text = (jarr[1]["Rank"].ToString());
           }
        }
    }
    /// <summary>
    /// The opening panel gets its clicks back at once, while destruction waits until frame end.
    /// </summary>
    public void Close(GameObject Cobj)
    {
        anim.SetBool("Close", false);
        StartCoroutine(CloseGameObject());
        if (CobjControler != null)
        {
            CTools.SetButtonCanOnClick(CobjControler, true);
        }
    }
    IEnumerator CloseGameObject()
    {
        yield return new WaitForEndOfFrame();
        Destroy(gameObject);
    }
}
