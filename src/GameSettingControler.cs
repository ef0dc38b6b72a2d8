/*
 * Runs the in-game settings panel: music, sound-effect and control-mode toggles, player ID, name
 * and head icon, hero-level bonuses, and a customer-service popup that hides itself after a few
 * seconds. Start points every Button_Show entry at one click handler that dispatches on the
 * clicked object's name, then InitStart fills the widgets from GlobalGameDate. The name and head
 * shown on opening are stored, so closing through Close or Escape/Home in Update uploads the
 * profile only if either changed. CobjControler and CobjControler1 are callers whose buttons get
 * re-enabled when this panel goes away.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;
//游戏内菜单
public class GameSettingControler : MonoBehaviour {
	//控件 声明	
	public UIEventListener[] Button_Show;	
	public UISprite UISprite_Music;
	public UISprite UISprite_Effect;
	public UISprite UISprite_Setting1;
	public UISprite UISprite_Setting2;
    public UILabel PlayerId;
    public UIInput PlayerName;
    public UISprite UISprite_Head;
    public GameObject Kefu;
    /// <summary>
    /// NextLevelShow and NextLevelShowFlag are parallel arrays of 15 entries, paired by index; for
    /// example 12 pairs with 3.
    /// </summary>
    public static int[] NextLevelShow = { 0,5,10,12,15,20,22,25,30,32,35,36,40,45,50};
    public static int[] NextLevelShowFlag = { 0, 5, 0, 3, 0, 0, 1,0, 0, 4,0, 2, 0,0,0 };
    public GameObject[] LevelShow;
    public UILabel Gamelevel;
    public UILabel GamelevelAddSilver;
    public UILabel GamelevelAddScore;
    public UILabel GameUnLockGoods;
    public UILabel GameFreeLotteryTimes;
    public UILabel NextLevel1;
    public UILabel NextLevel2;
    //临时记录 声明 
    GameGUIControler gameGui;
	Animator anim;    
    [HideInInspector]
    public GameMapControler MapControler;
    GameSettingHead SettingHead;
    [HideInInspector]
    public GameObject CobjControler = null;
    [HideInInspector]
    public GameObject CobjControler1 = null;
    /// <summary>
    /// Seconds left before the Kefu popup hides itself; 0 means no countdown is running.
    /// </summary>
    float KefuTime;
    /// <summary>
    /// The last accepted name, restored when InputOK rejects the typed value.
    /// </summary>
    private string prePlayerName;
    /// <summary>
    /// SavePlayerName and SavePlayerHead are the values taken in InitStart; closing compares
    /// against them to decide whether to upload.
    /// </summary>
    private string SavePlayerName;
    private int SavePlayerHead;
    private GameObject m_objTitle = null;
    //初始化	
    void Start() {
        for (int i = 0; i < Button_Show.Length; i++) {
            Button_Show[i].onClick = Button_ShowOnClick;
        }

        gameGui = (GameGUIControler)GameObject.Find("GameGUI").GetComponent("GameGUIControler");

        anim = GetComponent<Animator>();

        // Runs after the gameGui lookup so the opening sound can play. It is public, and calling
        // it again also retakes the name and head snapshot.
        InitStart();
    }
    public void InitStart() {
        KefuTime = 0;
        // Opening always hides the popup and stops its countdown.
        Kefu.SetActive(false);

        //控件状态记录        
        MusicControl();

        PlayerId.text = (string)GlobalGameDate.PlayerID;
        PlayerName.value = (string)GlobalGameDate.PlayerName;
        // The sprite name is built from the head index, so head 3 gives "GameSet_Head3".
        UISprite_Head.spriteName = "GameSet_Head" + GlobalGameDate.PlayerHead;
        
        Gamelevel.text = GlobalGameDate.GameHeroLevel + "级";
        GamelevelAddSilver.text = "银币加成：" + GlobalGameDate.GameHeroLevelAddSilver + "%";
        GamelevelAddScore.text = "积分加成：" + GlobalGameDate.GameHeroLevelAddScore + "%";

        prePlayerName = PlayerName.value;
        SavePlayerName = PlayerName.value;
        SavePlayerHead = (int)GlobalGameDate.PlayerHead;

        // The friend cap is 19 plus the hero level, clamped at 50: level 10 gives 29, and level 31
        // or higher gives 50.
        int GoodsNum = 19 + (int)GlobalGameDate.GameHeroLevel;
        if (GoodsNum >= 50) {
            GoodsNum = 50;
        }
        GameUnLockGoods.text = "好友上限：" + GoodsNum + "个";
        GameFreeLotteryTimes.text = "免费抽奖：" + GlobalGameDate.GameLotterTimes + "次";

        // All three LevelShow items are first parked at x = -700, then two of them are placed at x
        // 21 and 222 according to level mod 5.
        LevelShow[0].transform.localPosition = CTools.getVector3(-700, 80, 0);
        LevelShow[1].transform.localPosition = CTools.getVector3(-700, 80, 0);
        LevelShow[2].transform.localPosition = CTools.getVector3(-700, 80, 0);
        // For example, level 7 gives 2, which places [0] and [1]; level 8 gives 3, which places
        // [0] and [2]; level 9 gives 4, which places [2] first and [0] second.
        int LevelX = (int)GlobalGameDate.GameHeroLevel % 5;
        if (LevelX <= 2) {
            LevelShow[0].transform.localPosition = CTools.getVector3(21, 80, 0);
            LevelShow[1].transform.localPosition = CTools.getVector3(222, 80, 0);
        } else if (LevelX == 3) {
            LevelShow[0].transform.localPosition = CTools.getVector3(21, 80, 0);
            LevelShow[2].transform.localPosition = CTools.getVector3(222, 80, 0);
        } else if (LevelX == 4) {
            LevelShow[2].transform.localPosition = CTools.getVector3(21, 80, 0);
            LevelShow[0].transform.localPosition = CTools.getVector3(222, 80, 0);
        }
        // Level 7 shows "8级" and "9级".
        NextLevel1.text = ((int)GlobalGameDate.GameHeroLevel+1) + "级";
        NextLevel2.text = ((int)GlobalGameDate.GameHeroLevel+2) + "级";

        if (gameGui != null)
        {
            gameGui.gameMusicContronler.PlayEffectSound(46);
        }
    }

    /// <summary>
    /// Refreshes the toggles, ID, name and head from GlobalGameDate but leaves the snapshot, popup
    /// and level labels as they are.
    /// </summary>
    public void ResetSetting() {
        MusicControl();
        PlayerId.text = (string)GlobalGameDate.PlayerID;
        PlayerName.value = (string)GlobalGameDate.PlayerName;
        UISprite_Head.spriteName = "GameSet_Head" + GlobalGameDate.PlayerHead;
    }

    /// <summary>
    /// Both dialog callbacks are passed to UI_SureBuy by name and turn this panel's box colliders
    /// back on.
    /// </summary>
    void UI_SureDialog_ResultOK()
    {
        CTools.SetBoxCollider(gameObject, true);
    }
    void UI_SureDialog_ResultCancel()
    {
        CTools.SetBoxCollider(gameObject, true);
    }
    public void InputOK() {
        // input 
        if (PlayerName.value.Length>0 && GlobalGameDate.CheckFilterSpecialConfig(PlayerName.value) == true)
        {
            PlayerName.value = prePlayerName;
            gameGui.UI_SureBuy(gameObject, 28,
                                        "该字符禁止输入！请重新输入其它昵称！",
                                        100, "UI_SureDialog_ResultOK", "UI_SureDialog_ResultCancel");
        }
        // Runs in both cases: after a rejection it stores the reverted name again, and an empty
        // name is accepted as is.
        prePlayerName = PlayerName.value;
        GlobalGameDate.PlayerName = prePlayerName;
        Debug.Log("InputOK");
    }

    //开始动画结束后调用
    void StartAnimOver(GameObject CObj) {

    }

    void MusicControl() {

        //声音
        if (GlobalGameDate.isMusicOn ) {
			// Each marker sprite is active when its setting is off, and hidden when the setting is
			// on.
			UISprite_Music.gameObject.SetActive(false);
		} else {
			UISprite_Music.gameObject.SetActive(true);
		}

        //音效
        if (GlobalGameDate.isEffectOn ) {
			UISprite_Effect.gameObject.SetActive(false);
		} else {
			UISprite_Effect.gameObject.SetActive(true);
		}

        //操作方式
        if (GlobalGameDate.Game_Operation == 0)
        {
            // Mode 0 pairs Touch1 with Press2; any other mode pairs Touch2 with Press1.
            UISprite_Setting1.spriteName = "GamePause_Touch1";
            UISprite_Setting2.spriteName = "GamePause_Press2";            
        } else {
            UISprite_Setting1.spriteName = "GamePause_Touch2";
            UISprite_Setting2.spriteName = "GamePause_Press1";            
        }
    }

	//关闭
	public void Close(GameObject Cobj) {		
        anim.SetBool("Close", false);

        // Destruction waits for the end of the frame, so the rest of Close still runs on a live
        // object.
        StartCoroutine("CloseGameObject");

        // The name is committed here even if InputOK was never called.
        GlobalGameDate.PlayerName = PlayerName.value;

        if (MapControler != null)
        {
            MapControler.InitSize();
        }

        if (CobjControler != null)
        {
            // An upload happens when either the name or the head index differs from the InitStart
            // snapshot. It starts on the caller's MonoBehaviour because a coroutine started on
            // this object would stop when this object is destroyed.
            if(!SavePlayerName.Equals((string)GlobalGameDate.PlayerName) || SavePlayerHead != (int)GlobalGameDate.PlayerHead){
                CobjControler.GetComponent<MonoBehaviour>().StartCoroutine(Server_Player.UpdatePlayerDate());
            }
            CTools.SetButtonCanOnClick(CobjControler, true);
            CobjControler = null;
        }

        if (CobjControler1 != null)
        {
            // If both callers are set, the same upload is started once for each of them.
            if (!SavePlayerName.Equals((string)GlobalGameDate.PlayerName) || SavePlayerHead != (int)GlobalGameDate.PlayerHead)
            {
                CobjControler1.GetComponent<MonoBehaviour>().StartCoroutine(Server_Player.UpdatePlayerDate());
            }
            CTools.SetButtonCanOnClick(CobjControler1, true);
            CobjControler1 = null;
        }
    }

    IEnumerator CloseGameObject()
    {
        yield return new WaitForEndOfFrame();
        Destroy(gameObject);
    }
	void Button_ShowOnClick(GameObject button) {
        // Names not listed here do nothing, and Button_Help has no action.
        switch (button.name){
            case "Button_Exit":
                // Only sets the Close animation bool; it does not call Close itself.
                anim.SetBool("Close", true);
                break;
            case "Button_Music":
                if (GlobalGameDate.isMusicOn)
                {
                    GlobalGameDate.isMusicOn = false;
                    // Pausing stops the background music, and turning music back on restarts it
                    // with BGMusicPlay(0).
                    gameGui.gameMusicContronler.BGMusicPause();
                } else
                {
                    GlobalGameDate.isMusicOn = true;
                    gameGui.gameMusicContronler.BGMusicPlay(0);
                }
                MusicControl();
                break;
            case "Button_Effect":
                if (GlobalGameDate.isEffectOn)
                {
                    GlobalGameDate.isEffectOn = false;
                }
                else
                {
                    GlobalGameDate.isEffectOn = true;
                }
                // Passes the new effect state to NGUI's sound switch before the sprites are
                // refreshed.
                NGUITools.SetSoundOpen(GlobalGameDate.isEffectOn);
                MusicControl();
                break;
            case "Button_Help":
                break;
            case "Button_Kefu":
                if (Kefu.activeSelf == true)
                {
                    KefuTime = 0;
                    Kefu.SetActive(false);
                }
                else
                {
                    // Showing the popup starts a 5-second countdown that Update runs down.
                    KefuTime = 5;
                    Kefu.SetActive(true);
                }
                break;
            case "KefuClose":
                KefuTime = 0;
                Kefu.SetActive(false);
                break;
            case "Button_Date":
                // Disables this panel's buttons while the child panel is open, and hands it this
                // object so it can turn them back on.
                CTools.SetButtonCanOnClick(gameObject, false);
                GameObject gameObj = gameGui.CreateGUIPrefab(70);
                GameDateControler gameDateControler = gameObj.GetComponent<GameDateControler>();
                gameDateControler.CobjControler = gameObject;
                break;
            case "Button_Friend":
                CTools.SetButtonCanOnClick(gameObject, false);
                GameObject gameObj2 = gameGui.ShowGameAddFriend();
                GameAddFriendControler gameAddFriendControler = gameObj2.GetComponent<GameAddFriendControler>();
                // The friend panel keeps only SettingControler as its back-reference; its other
                // back-references are cleared.
                gameAddFriendControler.RankControler = null;
                gameAddFriendControler.FriendControler = null;
                gameAddFriendControler.SettingControler = this;
                gameAddFriendControler.ControlerObj = null;
                break;
            case "Button_Set":
                if (GlobalGameDate.Game_Operation == 0)
                {
                    GlobalGameDate.Game_Operation = 1;
                    // Any earlier hint is destroyed first, so only one hint exists at a time.
                    if (m_objTitle != null) {
                        GameObject.Destroy(m_objTitle);
                        m_objTitle = null;
                    }
                    m_objTitle = gameGui.ShowGameTile("小提示：\n按键操作可减少卡顿，同时还有独特“踢墙”技巧哦。", CTools.getVector3(155, 47.75059f, 0));
                    // The hint is parented under the ninth Button_Show entry at a local position
                    // that depends on the mode.
                    m_objTitle.transform.parent = Button_Show[8].transform;
                    m_objTitle.transform.localPosition = CTools.getVector3(-120, -60, 0);
                }
                else
                {
                    GlobalGameDate.Game_Operation = 0;
                    if (m_objTitle != null) {
                        GameObject.Destroy(m_objTitle);
                        m_objTitle = null;
                    }
                    m_objTitle = gameGui.ShowGameTile("小提示：\n触屏操作简单直接，可以节省操作时间哦。", CTools.getVector3(-20, 47.75059f, 0));
                    m_objTitle.transform.parent = Button_Show[8].transform;
                    m_objTitle.transform.localPosition = CTools.getVector3(60, -60, 0);
                    
                }
                // Saves only after the mode has changed; the music and effect toggles are not
                // saved here.
                GlobalGameDate.SaveGameSetting();
                MusicControl();
                break;
            case "Button_HeadIcon":
                CTools.SetButtonCanOnClick(gameObject, false);
                GameObject gameHead = gameGui.ShowGameSettingHead();
                // The head picker's reference is kept in SettingHead, and the picker receives this
                // object as its caller.
                SettingHead = gameHead.GetComponent<GameSettingHead>();
                SettingHead.CobjControler = gameObject;
                break;
        }			
	}

	//按ESC键返回
	void Update() {
		if ((Input.GetKeyDown (KeyCode.Escape))
			||(Input.GetKeyDown (KeyCode.Home))) {
			// Starts the close animation only when CTools.GetCanOnClick reports Button_Show[0] as
			// clickable.
			if(CTools.GetCanOnClick(Button_Show[0])){
				anim.SetBool("Close", true);
			}
		}

        //回退也关闭
        if ((Input.GetKeyDown(KeyCode.Escape))
            || (Input.GetKeyDown(KeyCode.Home))) {
            // This block runs on the same key press without that check. It commits the name and
            // starts any upload on MapControler rather than on the callers.
            GlobalGameDate.PlayerName = PlayerName.value;
            if (MapControler != null && (!SavePlayerName.Equals((string)GlobalGameDate.PlayerName) || SavePlayerHead != (int)GlobalGameDate.PlayerHead))
            {
                MapControler.StartCoroutine(Server_Player.UpdatePlayerDate());
            }
            if (CobjControler != null)
            {
                // Re-enables the callers' buttons but does not clear the references, unlike Close.
                CTools.SetButtonCanOnClick(CobjControler, true);
            }
            if (CobjControler1 != null)
            {
                CTools.SetButtonCanOnClick(CobjControler1, true);
            }
            // Unity carries out Destroy after the current update, so InitSize below still runs.
            Destroy(gameObject);
            if (MapControler != null)
            {
                MapControler.InitSize();
            }
        }

        //客服倒计时
        if (KefuTime > 0) {
            KefuTime -= Time.deltaTime;
            // Once the countdown drops below zero, it is reset to 0 and the popup is hidden.
            if (KefuTime < 0) {
                KefuTime = 0;
                Kefu.SetActive(false);
            }
        }
    }
}
