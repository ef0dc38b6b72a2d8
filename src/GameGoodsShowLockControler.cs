/*
 * Shows a popup about a goods unlock, with an icon, an order sprite and a hint text chosen by
 * TypeId. The static CheckShowGameGoodsLock finds the first item still flagged as pending and
 * creates the popup. It hands the popup the type and the opening object, then marks the item as
 * shown in saved data. On exit, the opener's buttons are re-enabled and its ready or flash-rank
 * controller is told to unlock the item. A TypeId of -1 instead returns to the main menu.
 */
using UnityEngine;
using System.Collections;

public class GameGoodsShowLockControler : MonoBehaviour
{
    public UIEventListener Button_Exit;
    public UISprite GoodIcon;
    public UISprite GoodNum;
    public UILabel GoodDesc;
    [HideInInspector]
    public GameObject CobjControler = null;

    [HideInInspector]
    public int TypeId = 0;

    private GameGUIControler gameGui;
    private Animator anim;
    private int isClose = 0;
    private string[] CurGoodsShowName = new string[] { "[ffffff]下一线索：可在[-][ffff00]45关[-][ffffff]解锁激光三行道具。[-]", //0   
    	                                               "[ffffff]恭喜您，所有道具都已解锁。[-]",//1
        											   "[ffffff]下一线索：可在[-][ffff00]35关[-][ffffff]解锁积分倍增道具。[-]", //2
        											   "[ffffff]下一线索：可在[-][ffff00]55关[-][ffffff]解锁地动碎裂道具。[-]", //3
        											   "[ffffff]下一线索：可在[-][ffff00]25关[-][ffffff]解锁方块流星道具。[-]", //4
        											   "[ffffff]下一线索：可在[-][ffff00]10关[-][ffffff]解锁新玩法，经典闪电战。[-]"  //5
    };

    // Use this for initialization
    void Start()
    {
        gameGui = GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
        anim = GetComponent<Animator>();
        Button_Exit.onClick = ExitOnClick;
        InitStart();
    }

    private void InitStart()
    {
        isClose = 0;
        if (gameGui != null)
        {
            gameGui.gameMusicContronler.PlayEffectSound(CMusicControler.ESoundType.Get_Award);
        }
        if (TypeId >= 0)
        {
            GoodIcon.spriteName = GameReadyControler.CurGoodsSpriteName[TypeId];
            // The sprite is GoodsTeach plus the item's 1-based position, so index 0 from
            // GetGoodsIndex gives GoodsTeach1.
            GoodNum.spriteName = "GoodsTeach" + (GameReadyControler.GetGoodsIndex(TypeId) + 1);
            GoodDesc.text = CurGoodsShowName[TypeId];
        }
    }

    void Update()
    {
        // Escape or Home closes the popup like the button, while the button is clickable.
        if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Home))
        {
            if (CTools.GetCanOnClick(Button_Exit))
            {
                ExitOnClick(null);
            }
        }
    }

    private void ExitOnClick(GameObject button)
    {
        if (CobjControler != null)
        {
            CTools.SetButtonCanOnClick(CobjControler, true);
            GameReadyControler gameReady = CobjControler.GetComponent<GameReadyControler>();
            if (gameReady != null && TypeId >= 0)
            {
                gameReady.UnLockGoods(TypeId);
            }

            GameFlashRankControler gameFlashRank = CobjControler.GetComponent<GameFlashRankControler>();
            if (gameFlashRank != null && TypeId >= 0)
            {
                gameFlashRank.UnLockGoods(TypeId);
            }
        }
        // A value of -1 leads back to the main menu instead of unlocking anything.
        if (TypeId == -1)
        {
            gameGui.ShowGameMainMeun();
        }
        Close(button);
    }

    public void StartAnimOver(GameObject AnimCobj)
    {
    }

    public void Close(GameObject AnimCobj)
    {
        // Type 5 and type -1 each raise their own tutorial condition (4 and 5) before closing.
        if (TypeId == 5)
        {
            GameTeachLogic.CheckGameTeachConditionID(4);
        }
        else
            if (TypeId == -1)
        {
            GameTeachLogic.CheckGameTeachConditionID(5);
        }
        StartCoroutine("CloseGameObject");
    }
    IEnumerator CloseGameObject()
    {
        yield return new WaitForEndOfFrame();
        Destroy(gameObject);
    }

    /// <summary>
    /// 检测显示是否显示界面
    /// </summary>
    public static bool CheckShowGameGoodsLock(GameObject TempCobj)
    {
        // Only the first entry at or below -1 opens a popup per call. That entry is set to 1 and
        // saved right away, so a later call moves on to the next pending entry.
        for (int i = 0; i < GlobalGameDate.GameGoodLock.Length; i++)
        {
            if (GlobalGameDate.GameGoodLock[i] <= -1)
            {
                // The caller's buttons stay disabled until the popup's exit re-enables them.
                CTools.SetButtonCanOnClick(TempCobj, false);
                GameGUIControler gameGui = GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
                GameObject GameGoodsShowLbj = gameGui.CreateGUIPrefab(132);
                GameGoodsShowLockControler tempGameGoodsShow = GameGoodsShowLbj.GetComponent<GameGoodsShowLockControler>();
                // These fields are set right after the prefab is created. The popup's Start reads
                // them when it runs later.
                tempGameGoodsShow.TypeId = i;
                tempGameGoodsShow.CobjControler = TempCobj;
                GlobalGameDate.GameGoodLock[i] = 1;
                GlobalGameDate.SaveGoods();
                return true;
            }

        }
        return false;
    }
}
