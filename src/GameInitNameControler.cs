/*
 * Runs the new-player naming panel, where the player picks a gender, rolls or types a name and
 * chooses a head icon before the tutorial continues. Start wires the button callbacks and then
 * calls InitStart, which resets the gender to 0 and rolls a first name. Rolled names join a Name1
 * entry with a Name2 entry for gender 0 or a Name3 entry for gender 1. Close stores gender and
 * name, saves them, starts the server update, opens a reward panel and destroys this panel at the
 * end of the frame.
 */
using UnityEngine;
using System.Collections;

public class GameInitNameControler : MonoBehaviour
{
    public UIEventListener Button_Exit;
    public UIEventListener Button_RandomName;
    public UIEventListener Button_Icon;
    public UIEventListener Button_Man;
    public UIEventListener Button_Women;
    public UIInput PlayerName;
    public UISprite UISprite_Head;
    public UISprite UISprite_Man;
    public UISprite UISprite_Woman;

    [HideInInspector]
    public GameObject CobjControler = null;
    private GameGUIControler gameGui;
    private Animator anim;
    private GameSettingHead SettingHead;
    /// <summary>
    /// Last accepted name; a name rejected in InputOK is replaced with this value.
    /// </summary>
    private string prePlayerName;
    /// <summary>
    /// Set once a non-empty typed name passes the check. After that, gender switches keep the typed
    /// name instead of rolling a new one.
    /// </summary>
    private bool InputName;
    /// <summary>
    /// 0 picks Name2 as the second part of the name, 1 picks Name3. Close saves it as PlayerGender.
    /// </summary>
    private int SelectIndex = 0;
    private GameObject m_objTitle;
    // Use this for initialization
    void Start()
    {
        Button_Exit.onClick = ExitOnClick;
        Button_RandomName.onClick = RandomNameOnClick;
        Button_Icon.onClick = HandIconOnClick;
        Button_Man.onClick = ManOnClick;
        Button_Women.onClick = WoManOnClick;
        gameGui = GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
        anim = GetComponent<Animator>();
        InitStart();
    }

    public void InitStart()
    {
        // Resetting before RandomName makes the first roll always use Name2.
        SelectIndex = 0;
        UISprite_Man.spriteName = "GameName5";
        UISprite_Woman.spriteName = "GameName6";
        RandomName();
        UISprite_Head.spriteName = "GameSet_Head" + GlobalGameDate.PlayerHead;
        if (gameGui != null)
        {
            gameGui.gameMusicContronler.PlayEffectSound(CMusicControler.ESoundType.Menu_OpenPanel);
        }
        GameTalkingData.getInstance().OnEvent("GameTeachStep", "TeachStep", "1");//教程新手起名字区数据播报接入
    }

    private void RandomName()
    {
        // The integer Random.Range excludes its upper bound, so a Count of 5 yields an index from
        // 0 to 4.
        int Cindex = Random.Range(0, GlobalGameDate.Name1.Count);
        if (SelectIndex == 0)
        {
            int ManName2 = Random.Range(0, GlobalGameDate.Name2.Count);
            PlayerName.value = GlobalGameDate.Name1[Cindex] + GlobalGameDate.Name2[ManName2];
        }
        else
        {
            int WoManName2 = Random.Range(0, GlobalGameDate.Name3.Count);
            PlayerName.value = GlobalGameDate.Name1[Cindex] + GlobalGameDate.Name3[WoManName2];
        }
        // Keeps the rolled name as the fallback for a later rejected input.
        this.prePlayerName = PlayerName.value;
    }

    public void ResetSetting()
    {
        UISprite_Head.spriteName = "GameSet_Head" + GlobalGameDate.PlayerHead;
    }

    /// <summary>
    /// Both dialog results only re-enable this panel's colliders. The dialog receives these method
    /// names as strings.
    /// </summary>
    private void UI_SureDialog_ResultOK()
    {
        CTools.SetBoxCollider(gameObject, true);
    }

    private void UI_SureDialog_ResultCancel()
    {
        CTools.SetBoxCollider(gameObject, true);
    }

    public void InputOK()
    {
        // An empty value skips the check but is still stored as PlayerName below.
        if (PlayerName.value.Length > 0)
        {
            if (GlobalGameDate.CheckFilterSpecialConfig(PlayerName.value))
            {
                // The name is reverted before the dialog opens, so the bad text is never saved.
                PlayerName.value = prePlayerName;
                gameGui.UI_SureBuy(gameObject, 28, "该字符禁止输入！请重新输入其它昵称！", 100, "UI_SureDialog_ResultOK", "UI_SureDialog_ResultCancel");
            }
            else
            {
                InputName = true;
            }
        }
        prePlayerName = PlayerName.value;
        GlobalGameDate.PlayerName = prePlayerName;

        Debug.Log("InputOK");
    }
    private void StartAnimOver(GameObject CObj)
    {
    }
    public void Close(GameObject Cobj)
    {
        // The coroutine only destroys the object at the end of the frame, so the saving and reward
        // steps below still run.
        anim.SetBool("Close", false);
        StartCoroutine("CloseGameObject");
        GlobalGameDate.PlayerGender = SelectIndex;
        GlobalGameDate.PlayerName = PlayerName.value;
        GlobalGameDate.SavePlayer();
        StartCoroutine(Server_Player.UpdatePlayerDate());
        
        GameTalkingData.getInstance().OnEvent("GameTeachStep", "TeachStep", "2");//教程新手起名字跳过接入
        //给与玩家新手礼物
        GameObject WebInfo = gameGui.CreateGUIPrefab(51);
        GameGoodsLockOKControler GameGoodslockOK = WebInfo.GetComponent<GameGoodsLockOKControler>();
        GameGoodslockOK.Init(CobjControler, 2, false, new int[] { 10, 14 }, new int[] { 10, 600 });
        GameGoodslockOK.GoodsName.text = "新手奖励";
        if (!string.IsNullOrEmpty(GlobalGameDate.PlayerID))
        {
            Server_Player.SetPlayerTDGAAccount();
            Server_Player.SetGenderTDGAAccount();
        }
    }

    IEnumerator CloseGameObject()
    {
        // Waiting for the end of the frame lets this frame finish before the object is removed.
        yield return new WaitForEndOfFrame();
        Destroy(gameObject);
    }


    private void ExitOnClick(GameObject button)
    {
        Close(null);
    }
    private void RandomNameOnClick(GameObject button)
    {
        RandomName();
    }
    private void HandIconOnClick(GameObject button)
    {
        // Clicks on this panel are turned off while the head picker is open, and the picker gets a
        // reference back to this panel.
        CTools.SetButtonCanOnClick(gameObject, false);
        GameObject ShowGameSettingHead = gameGui.ShowGameSettingHead();
        SettingHead = ShowGameSettingHead.GetComponent<GameSettingHead>();
        SettingHead.CobjControler = gameObject;
    }
    private void ManOnClick(GameObject button)
    {
        // Clicking the gender that is already selected does nothing.
        if (SelectIndex == 1)
        {
            SelectIndex = 0;
            UISprite_Man.spriteName = "GameName5";
            UISprite_Woman.spriteName = "GameName6";
            if (!InputName)
            {
                RandomName();
            }
        }
    }
    private void WoManOnClick(GameObject button)
    {
        if (SelectIndex == 0)
        {
            SelectIndex = 1;
            // The two sprites swap, so the chosen button always shows GameName5.
            UISprite_Man.spriteName = "GameName6";
            UISprite_Woman.spriteName = "GameName5";
            if (!InputName)
            {
                RandomName();
            }
        }
    }
    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Home))
        {
            if (CTools.GetCanOnClick(Button_Exit))
            {
                // Back or Home only sets the animator flag, and only when the exit button can
                // currently be clicked.
                anim.SetBool("Close", true);
            }
        }
    }
}
