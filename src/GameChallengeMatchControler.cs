/*
 * Drives a challenge matchmaking panel. Once StartAnimOver is called, it requests a random
 * opponent from the server, steps through a timed reveal in Update, and then hands off to the
 * game-ready screen or the tutorial load. The GetRandomChallenge coroutine, or ChallengeReady's
 * fallback to the player's own entry, sets GameRankControler.ChallengeFriend and MatchLinkOK.
 * Update polls that flag and advances isMatchIndex through its stages. The buttons and dialog
 * callbacks end in Close, which reads isClose to decide whether to enter the challenge or only
 * restore the map. During the tutorial step checked throughout, failures and button presses are
 * bypassed so the flow runs on its own.
 */
using UnityEngine;
using System.Collections;
using LitJson;


public class GameChallengeMatchControler : MonoBehaviour {

    #region prefab

	/// <summary>
	/// TypeId 1 makes InitStart skip the server request and jump straight to the reveal stage;
	/// ReStartOnClick sets it back to 0.
	/// </summary>
	public int TypeId = 0;

    public UIEventListener Button_Exit;
    public UIEventListener Button_Start;
    public UIEventListener Button_ReStart;
    public UIEventListener Button_Des;

    public GameObject CloudShow;

    public UILabel[] RewardLabel;
    public UISprite MyHead;
    public UILabel MyName;
    public UILabel MyScore;
    public UILabel MyRank;

    public UISprite FriendHead;
    public UILabel FriendName;
    public UILabel FriendScore;
    public UILabel FriendRank;

    /// <summary>
    /// ButtonType picks the face shown: 0 while searching, 1 once an opponent is found, and 2 to 5
    /// for how far the opponent's score is above the player's.
    /// </summary>
    public UIAnimationLockButton AnimShow;

    #endregion

    [HideInInspector]
    public GameObject CobjControler;

    GameGUIControler gameGui;
    Animator anim;
    /// <summary>
    /// 0 after InitStart, 1 after the error dialog is answered, 2 after Start is pressed; Close
    /// enters the challenge only on 2.
    /// </summary>
    int isClose = 0;

    /// <summary>
    /// Seconds spent in the current stage of isMatchIndex; each stage change resets it to 0.
    /// </summary>
    float MatchTime=0;
    /// <summary>
    /// Stage of the reveal run by Update: 0 idle, 1 searching, 2 opponent found, 3 players shown, 4
    /// waiting for Start or ReStart, 5 tutorial auto-start pending.
    /// </summary>
    int isMatchIndex=0;
    /// <summary>
    /// 0 while the request is pending, 1 when an opponent is set, -1 when it failed; stage 1
    /// advances only on 1, and ExitOnClick closes only on -1.
    /// </summary>
    int MatchLinkOK = 0;

    /// <summary>
    /// The description panel created by DesOnClick; while it is active, the button handlers close
    /// it instead of acting.
    /// </summary>
    GameObject ShowDes;

    void Start()
    {
        gameGui = GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
        anim = GetComponent<Animator>();
        Button_Exit.onClick = ExitOnClick;
        Button_Start.onClick = StartOnClick;
        Button_ReStart.onClick = ReStartOnClick;
        Button_Des.onClick = DesOnClick;

        InitStart();
    }

    public void InitStart()
    {
        isClose = 0;
        AnimShow.ButtonType = 0;
        AnimShow.setNormalState();
        Button_Start.gameObject.SetActive(false);
        Button_ReStart.gameObject.SetActive(false);

        MatchTime = 0;
        isMatchIndex = 0;
        MatchLinkOK = 0;

        if (TypeId == 1)
        {
            // Starting in stage 2 with MatchTime at 1 meets the one-second check at once, so the
            // next Update shows the players without searching.
            MatchTime = 1;
            AnimShow.ButtonType = 1;
            AnimShow.setNormalState();
            isMatchIndex = 2;
        }
    }

    /// <summary>
    /// Sets GameRankControler.ChallengeFriend. Without a server opponent, the player's own
    /// friend-list entry is used instead. Its rank is recomputed by sorting the list with the
    /// current mode's comparer and taking the 1-based position of the player's ID, so an entry at
    /// index 2 gets rank 3. If the ID is not in the list, the rank is left as it was.
    /// </summary>
    void ChallengeReady( MyFriends myFriend)
    {

        if (myFriend == null)
        {
            GameRankControler.ChallengeFriendIsNetWork = true;
            GameRankControler.ChallengeFriend = Server_Player.GetFriendsExist(Server_Player.MyFriendList, GlobalGameDate.PlayerID);
            if (GlobalGameDate.GameMode == 1)
            {
                Server_Player.MyFriendList.Sort(new System.Comparison<MyFriends>(MyFriends.CompareByFlashDesOrder));
            }
            else if (GlobalGameDate.GameMode == 2)
            {
                Server_Player.MyFriendList.Sort(new System.Comparison<MyFriends>(MyFriends.CompareByClassicsDesOrder));
            }
            else if (GlobalGameDate.GameMode == 3)
            {
                Server_Player.MyFriendList.Sort(new System.Comparison<MyFriends>(MyFriends.CompareByQuickDesOrder));
            }


            for (int i = 0; i < Server_Player.MyFriendList.Count; ++i)
            {
                if (Server_Player.MyFriendList[i].PlayerID.Equals(GlobalGameDate.PlayerID))
                {
                    GameRankControler.ChallengeFriend.PlayerRank = i + 1;
                }
            }
        }
        else
        {
            GameRankControler.ChallengeFriendIsNetWork = true;
            GameRankControler.ChallengeFriend = myFriend;
        } 
    }

    void UI_SureDialog_ResultOK()
    {
        // Both dialog buttons lead to the same exit. With MatchLinkOK at -1, ExitOnClick falls
        // through to Close, and isClose 1 makes Close restore the map instead of entering a
        // challenge.
        isClose = 1;
        CTools.SetBoxCollider(this.gameObject, true);
        ExitOnClick(null);
    }

    void UI_SureDialog_ResultCancel()
    {
        isClose = 1;
        CTools.SetBoxCollider(this.gameObject, true);
        ExitOnClick(null);
    }

    public void GetRandomChallengeError()
    {
        // In the tutorial step a failed request still counts as success, with the player's own
        // entry as the opponent, so the scripted flow can go on.
        if (GlobalGameDate.TeachingSaveStepForMainMenu == 35 && GlobalGameDate.TeachingStep == 23)
        {
            MatchLinkOK = 1;
            ChallengeReady(null);
        }
        else
        {
            MatchLinkOK = -1;
            // The message differs for no network at all versus a server failure; both route the
            // answer to the two UI_SureDialog methods by name.
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                gameGui.UI_SureBuy(this.gameObject, 28, "需要联网的哦,哼哧哼哧~~", 100, "UI_SureDialog_ResultOK", "UI_SureDialog_ResultCancel");
            }
            else
            {
                gameGui.UI_SureBuy(this.gameObject, 28, "服务器异常，请稍后再试，哼哧哼哧~~", 100, "UI_SureDialog_ResultOK", "UI_SureDialog_ResultCancel");
            }
        }


        // When called from the Update timeout, myWWW is still set here, because Update clears it
        // only after this call.
        if (myWWW.error != null)
        {
            Debug.Log(myWWW.error);
        }
    }
    /// <summary>
    /// The request in flight. It is set to null on completion or on timeout, which tells Update the
    /// request is over and tells the coroutine to drop a late result.
    /// </summary>
    WWW myWWW;

    public IEnumerator GetRandomChallenge(int RankTypeID, int TempScore)
    {
        // Waits one second, once, if the server address isn't known yet; it does not loop until
        // the address arrives.
        if (Application.internetReachability != NetworkReachability.NotReachable && string.IsNullOrEmpty(Server_Player.IPaddtress) && GameGUIControler.InitLink == 1)
        {
            yield return new WaitForSeconds(1f);//服务器IP未获取
        }
        // yield return 0 only waits one frame; the request is still sent afterwards.
        if (string.IsNullOrEmpty(GlobalGameDate.PlayerID))
        {
            yield return 0;//玩家信息未获取
        }
        if (GlobalGameDate.PlayerID == string.Empty)
        {
            yield return 0;//玩家信息未获取
        }

        // A positive value arms the timeout counter in Update; 0.1 rather than 0 is what makes
        // Update start counting.
        WWW_TimeOutCount = 0.1f;
        WWWForm form = new WWWForm();
        form.AddField("UserID", GlobalGameDate.PlayerID);
        form.AddField("Type", RankTypeID.ToString());
        form.AddField("Score", TempScore.ToString());
        WWW requestWWW = new WWW(Server_Player.IPaddtress + Server_Player.url_RandChallenge, form);
        myWWW = requestWWW;
        yield return requestWWW;
        // If Update timed out meanwhile, myWWW is null and the error was already reported, so the
        // late response is discarded.
        if (myWWW == null)
        {
            requestWWW.Dispose();
            yield break;
        }
        if (myWWW.error != null)
        {
            GetRandomChallengeError();
        }
        else
        {
            Debug.Log(myWWW.text);
            MatchLinkOK = 1;
            // A body of "-1", once line feeds are stripped, means the server returned no opponent,
            // and the player's own entry is used instead.
            string TempText = CTools.GetStringNoLinefeed(myWWW.text);
            if(TempText.Equals("-1"))
            {
                ChallengeReady(null);
            }
            else if (!string.IsNullOrEmpty(myWWW.text))
            {
                //"UserID", "NickName", "UserHead", "HeroLevel", "Score", "Combo", "Line", "Speed", "Rank", "Honors"
                JsonData jarr = JsonMapper.ToObject(myWWW.text);

                MyFriends myfriend = new MyFriends();
                myfriend.PlayerID = jarr["UserID"].ToString();
                myfriend.PlayerName = jarr["NickName"].ToString();
                myfriend.PlayerHead = int.Parse(jarr["UserHead"].ToString());
                myfriend.PlayerHeroLevel = int.Parse(jarr["HeroLevel"].ToString());
                myfriend.PlayerMaxHonors = int.Parse(jarr["Honors"].ToString());
                myfriend.PlayerScoreFlash = int.Parse(jarr["Score"].ToString());
                // The server sends one score; copying it into all three mode fields lets
                // InitPlayer and Update read the right one whatever the game mode.
                myfriend.PlayerScoreClassics = myfriend.PlayerScoreFlash;
                myfriend.PlayerScoreQuick = myfriend.PlayerScoreFlash;
                myfriend.PlayerSignature = jarr["signature"].ToString();

                // Only slot 0 of the combo, line and speed arrays is filled.
                myfriend.PlayerCombo[0] = int.Parse(jarr["Combo"].ToString());
                myfriend.PlayerLine[0] = int.Parse(jarr["Line"].ToString());
                myfriend.PlayerSpeed[0] = int.Parse(jarr["Speed"].ToString());
                myfriend.PlayerRank = int.Parse(jarr["Rank"].ToString());

                ChallengeReady(myfriend);
            }
				

        }
        // Clearing myWWW makes the pending timeout in Update end without reporting an error.
        myWWW.Dispose();
        myWWW = null;
    }

    /// <summary>
    /// Fills both player cards from stored data, then GetRank replaces the rank labels with server
    /// values; mode 3 scores are shown in seconds.
    /// </summary>
    void InitPlayer()
    {
        MyHead.spriteName = "GameSet_Head" + GlobalGameDate.PlayerHead;
        MyName.text = GlobalGameDate.PlayerName;
        FriendHead.spriteName = "GameSet_Head" + GameRankControler.ChallengeFriend.PlayerHead;
        FriendName.text = GameRankControler.ChallengeFriend.PlayerName;

        MyRank.text = "您的排名" + GlobalGameDate.PlayerRank + "位";
        FriendRank.text = "对方排名" + GameRankControler.ChallengeFriend.PlayerRank + "位";
        // GameMode 1 to 3 maps to rank type 0 to 2, the same numbering that StartAnimOver passes
        // to GetRandomChallenge.
        StartCoroutine(GetRank(GlobalGameDate.GameMode - 1));

        if (GlobalGameDate.GameMode == 1)
        {
            MyScore.text = GlobalGameDate.PlayerScore_Flash + "分";
            FriendScore.text = GameRankControler.ChallengeFriend.PlayerScoreFlash + "分";
        }
        else if (GlobalGameDate.GameMode == 2)
        {
            MyScore.text = GlobalGameDate.PlayerScore_Classics + "分";
            FriendScore.text = GameRankControler.ChallengeFriend.PlayerScoreClassics + "分";
        }
        else if (GlobalGameDate.GameMode == 3)
        {
            MyScore.text = GlobalGameDate.PlayerScore_Quick + "秒";
            FriendScore.text = GameRankControler.ChallengeFriend.PlayerScoreQuick + "秒";
        }
    }

    /// <summary>
    /// Posts both IDs and expects a JSON array whose first element holds the player's rank and
    /// whose second holds the opponent's. Any other shape leaves the labels set by InitPlayer, and
    /// errors are only logged.
    /// </summary>
    public IEnumerator GetRank(int ModeIndex)
    {
        if (Application.internetReachability != NetworkReachability.NotReachable && string.IsNullOrEmpty(Server_Player.IPaddtress) && GameGUIControler.InitLink == 1)
        {
            yield return new WaitForSeconds(1f);//服务器IP未获取
        }
        if (string.IsNullOrEmpty(GlobalGameDate.PlayerID))
        {
            yield return 0;//玩家信息未获取
        }

        WWWForm form = new WWWForm();
        form.AddField("UserID", GlobalGameDate.PlayerID);
        // The opponent's ID is sent under the field name UserName.
        form.AddField("UserName", GameRankControler.ChallengeFriend.PlayerID);
        form.AddField("Type", ModeIndex.ToString());
        WWW www = new WWW(Server_Player.IPaddtress + Server_Player.url_GetRank, form);
        yield return www;
        if (www.error != null)
        {
            Debug.Log(www.error);
        }
        else
        {
            Debug.Log(www.text);
            JsonData jarr = JsonMapper.ToObject(www.text);
            if (jarr.IsArray)
            { 
                MyRank.text = "您的排名" + jarr[0]["Rank"] + "位";
                FriendRank.text = "对方排名" + jarr[1]["Rank"] + "位";
            }
        }
    }

    float WWW_TimeOutCount = 0;
    private void Update()
    {
        // Request timeout: counts up from 0.1 until Server_Player.WWW_TimeOut. It then reports an
        // error if the request hasn't finished, and disarms either way.
        if (WWW_TimeOutCount > 0)
        {
            WWW_TimeOutCount += Time.deltaTime;
            if (WWW_TimeOutCount >= Server_Player.WWW_TimeOut)
            {
                if (myWWW != null)
                {
                    GetRandomChallengeError();
                    myWWW = null;
                }
                WWW_TimeOutCount = 0;
            }
        }

        // The branches test exact stages, so each frame advances at most one stage, and each stage
        // waits its own time measured from the previous change.
        if (isMatchIndex > 0)
        {
            if (isMatchIndex == 1)
            {
                // This call repeats on every frame spent searching.
                gameGui.gameMusicContronler.PlaySpecialSound(1, 11);
            }
            MatchTime += Time.deltaTime;
            // In the tutorial, stage 5 presses Start by itself after 2.5 seconds.
            if (MatchTime >= 2.5f && isMatchIndex == 5)
            {
                MatchTime = 0;
                isMatchIndex = 0;
                if (GlobalGameDate.TeachingSaveStepForMainMenu == 35 && GlobalGameDate.TeachingStep == 23)
                {
                    StartOnClick(null);
                }
            }
            else if (MatchTime >= 1.5f && isMatchIndex == 3)
            {
                MatchTime = 0;
                isMatchIndex = 4;
                // In the tutorial the buttons stay hidden and stage 5 takes over instead of the
                // player.
                if (GlobalGameDate.TeachingSaveStepForMainMenu == 35 && GlobalGameDate.TeachingStep == 23)
                {
                    isMatchIndex = 5;
                    anim.SetInteger("State", 1);
                }
                else
                    {
                        Button_Start.gameObject.SetActive(true);
                        Button_ReStart.gameObject.SetActive(true);

                        anim.SetInteger("State", 1);
                    }
            }
            else if (MatchTime >= 1f && isMatchIndex == 2)
            {
                MatchTime = 0;
                isMatchIndex = 3;
                InitPlayer();
                if (GlobalGameDate.GameMode == 1)
                {
                    // The type comes from how far the opponent's score exceeds the player's: at
                    // least 1,000,000 gives 5, 500,000 gives 4, 200,000 gives 3, and anything
                    // less, including a lower score, gives 2. For example, 300,000 against 850,000
                    // is a gap of 550,000, so the type is 4.
                    if (GameRankControler.ChallengeFriend.PlayerScoreFlash >= GlobalGameDate.PlayerScore_Flash + 1000000)
                    {
                        AnimShow.ButtonType = 5;
                    }
                    else if (GameRankControler.ChallengeFriend.PlayerScoreFlash >= GlobalGameDate.PlayerScore_Flash + 500000)
                    {
                        AnimShow.ButtonType = 4;
                    }
                    else if (GameRankControler.ChallengeFriend.PlayerScoreFlash >= GlobalGameDate.PlayerScore_Flash + 200000)
                    {
                        AnimShow.ButtonType = 3;
                    }
                    else
                    {
                        AnimShow.ButtonType = 2;
                    }
                }
                else if (GlobalGameDate.GameMode == 2)
                {
                    if (GameRankControler.ChallengeFriend.PlayerScoreClassics >= GlobalGameDate.PlayerScore_Classics + 1000000)
                    {
                        AnimShow.ButtonType = 5;
                    }
                    else if (GameRankControler.ChallengeFriend.PlayerScoreClassics >= GlobalGameDate.PlayerScore_Classics + 500000)
                    {
                        AnimShow.ButtonType = 4;
                    }
                    else if (GameRankControler.ChallengeFriend.PlayerScoreClassics >= GlobalGameDate.PlayerScore_Classics + 200000)
                    {
                        AnimShow.ButtonType = 3;
                    }
                    else
                    {
                        AnimShow.ButtonType = 2;
                    }
                }
                else if (GlobalGameDate.GameMode == 3)
                {
                    // Quick mode uses gaps of 50, 30 and 10. With 20 against 45, the 45 reaches 40
                    // but not 70, so the type is 4.
                    if (GameRankControler.ChallengeFriend.PlayerScoreQuick >= GlobalGameDate.PlayerScore_Quick + 50)
                    {
                        AnimShow.ButtonType = 5;
                    }
                    else if (GameRankControler.ChallengeFriend.PlayerScoreQuick >= GlobalGameDate.PlayerScore_Quick + 30)
                    {
                        AnimShow.ButtonType = 4;
                    }
                    else if (GameRankControler.ChallengeFriend.PlayerScoreQuick >= GlobalGameDate.PlayerScore_Quick + 10)
                    {
                        AnimShow.ButtonType = 3;
                    }
                    else
                    {
                        AnimShow.ButtonType = 2;
                    }
                }
                AnimShow.setNormalState(false);

            }
            else if (MatchTime >= 2f && isMatchIndex == 1 && MatchLinkOK == 1)
            {
                gameGui.gameMusicContronler.PlayEffectSound(53);
                MatchTime = 0;
                isMatchIndex = 2;
                AnimShow.ButtonType = 1;
                AnimShow.setNormalState();
            }
        }
    }


    /// <summary>
    /// First closes an open description panel. In stage 4 it acts as Start; otherwise it closes the
    /// panel only after a failed match, so it is ignored while searching.
    /// </summary>
    void ExitOnClick(GameObject button)
    {
        if (ShowDes != null && ShowDes.activeSelf)
        {
            CTools.SetButtonCanOnClick(this.gameObject, true);
            Destroy(ShowDes);
            ShowDes = null;
        }
        else
        {
            if (isMatchIndex == 4)
            {
                StartOnClick(null);
            }
            else
            {
                if (MatchLinkOK == -1)
                {
                    Close(null);
                }
            }
        }
    }

     void StartOnClick(GameObject button)
    {
        // In the tutorial an open description panel is closed and the start goes ahead; outside
        // it, closing the panel consumes the click.
        if(GlobalGameDate.TeachingSaveStepForMainMenu == 35 && GlobalGameDate.TeachingStep == 23)
        {
            if (ShowDes != null && ShowDes.activeSelf)
            {
                CTools.SetButtonCanOnClick(this.gameObject, true);
                Destroy(ShowDes);
                ShowDes = null;
            }
        }
        else if (ShowDes != null && ShowDes.activeSelf)
        {
            CTools.SetButtonCanOnClick(this.gameObject, true);
            Destroy(ShowDes);
            ShowDes = null;
            return;
        }
        Button_Start.gameObject.SetActive(false);
        Button_ReStart.gameObject.SetActive(false);
        // isClose 2 makes a later Close enter the challenge instead of only restoring the map.
        isClose = 2;
        anim.SetInteger("State", 2);
    }
     void ReStartOnClick(GameObject button)
    {
        if (ShowDes != null && ShowDes.activeSelf)
        {
            CTools.SetButtonCanOnClick(this.gameObject, true);
            Destroy(ShowDes);
            ShowDes = null;
        }
        else
        {
            // Resetting TypeId to 0 makes StartAnimOver take the server path next time, even if
            // the panel opened with TypeId 1.
            TypeId = 0;
            MatchTime = 0;
            isMatchIndex = 0;
            MatchLinkOK = 0;
            Button_Start.gameObject.SetActive(false);
            Button_ReStart.gameObject.SetActive(false);
            anim.SetInteger("State", 3);
        }
    }
     /// <summary>
     /// Disables this panel's buttons and opens GUI prefab 76, pointing its CobjControler back
     /// here; the handlers above re-enable the buttons when they destroy it.
     /// </summary>
     void DesOnClick(GameObject button)
    {
        CTools.SetButtonCanOnClick(this.gameObject, false);
        ShowDes = gameGui.CreateGUIPrefab(76);
        GameChallengePlayControler  ChallengePlayControler = ShowDes.GetComponent<GameChallengePlayControler>() as GameChallengePlayControler;
        ChallengePlayControler.CobjControler = this.gameObject;
    }
     /// <summary>
     /// For TypeId 1 nothing happens, since InitStart already began the reveal at stage 2.
     /// Otherwise it shows the searching state and requests an opponent, using GameMode minus 1 as
     /// the rank type and the current mode's score.
     /// </summary>
     public void StartAnimOver(GameObject Cobj)
    {
        if (TypeId == 1)
        { 
        }
        else
        {
            AnimShow.ButtonType = 0;
            AnimShow.setPressState();
            isMatchIndex = 1;
            if (GlobalGameDate.GameMode == 1)
            {
                StartCoroutine(GetRandomChallenge(0, GlobalGameDate.PlayerScore_Flash));
            }
            else if (GlobalGameDate.GameMode == 2)
            {
                StartCoroutine(GetRandomChallenge(1, GlobalGameDate.PlayerScore_Classics));
            }
            else if (GlobalGameDate.GameMode == 3)
            {
                StartCoroutine(GetRandomChallenge(2, GlobalGameDate.PlayerScore_Quick));
            }
        }
    }
    
     public void ReStartOK(GameObject Cobj)
    {
        // Runs the search again, as StartAnimOver does after the opening.
        StartAnimOver(null);
    }

     public void ShowOK(GameObject Cobj)
     {
     }
     public void ShowPlay(GameObject Cobj)
     {
         gameGui.gameMusicContronler.PlayEffectSound(54);
     }
	 
	    /// <summary>
	    /// Destroys the panel at the end of the frame. Depending on isClose, it then enters the
	    /// challenge, through the tutorial load or the game-ready screen linked to the map
	    /// controller, or only calls InitSize on the map.
	    /// </summary>
	    public void Close(GameObject Cobj)
    {
        // Destruction is deferred by CloseGameObject, so the code below still runs with this
        // object and its fields.
        StartCoroutine(CloseGameObject());
        if (isClose == 2)
        {
            //--------------------------------------------------------------------进入挑战
            if (GlobalGameDate.TeachingSaveStepForMainMenu == 35 && GlobalGameDate.TeachingStep == 23)
            {

                // Advancing the tutorial step means the tutorial checks in this class no longer
                // match afterwards.
                GlobalGameDate.TeachingStep = 24;
                GlobalGameDate.GameMatch = 0;
                GameLoadGameRun.LoadType = 0;
                GameMapControler mapControler1 = CobjControler.GetComponent<GameMapControler>() as GameMapControler;
                if (mapControler1 != null)
                {
                    mapControler1.SetMInit();
                }
                gameGui.ShowGameLoad();
                CTools.CreatObj(CloudShow, 0, 0, 1100, gameGui.GUIParent);
            }
            else
            {
                GlobalGameDate.GameMatch = 0;
                // The ready screen gets the map controller from CobjControler, null run
                // references, and FromGameRun reset to 0.
                GameObject GameReadyPrefab = gameGui.UI_GameReady();
                GameReadyControler gameSet = GameReadyPrefab.GetComponent<GameReadyControler>() as GameReadyControler;
                gameSet.mapControler = CobjControler.GetComponent<GameMapControler>() as GameMapControler;
                gameSet.ControlerObj = null;
                gameSet.gameRun = null;
                GameReadyControler.FromGameRun = 0;
            }
        }
        else
        {
            GameMapControler mapControler = CobjControler.GetComponent<GameMapControler>() as GameMapControler;
            if (mapControler != null)
            {
                mapControler.InitSize();
            }
        }
    }
     IEnumerator CloseGameObject()
     {
         yield return new WaitForEndOfFrame();
         Destroy(this.gameObject);
     }
}
