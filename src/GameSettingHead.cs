/*
 * Runs a popup for choosing GlobalGameDate.PlayerHead from a row of buttons, with a highlight
 * sprite marking the current choice. Start wires the click handlers, finds the GameGUIControler
 * and calls InitStart to place the highlight from the stored value. Clicking a different button
 * stores its index, moves the highlight and refreshes GameTopShow if present. Clicking the already
 * chosen button, the exit button, Escape or Home, or lifting a touch over nothing on the GUI layer
 * closes the popup and hands control back to CobjControler, which must be assigned before any of
 * these happen.
 */
using UnityEngine;
//游戏内菜单
public class GameSettingHead : MonoBehaviour
{
    //控件 声明	
    public UIEventListener Button_Exit;
    public UIEventListener[] Button_Show;
    public UISprite UISprite_SelectHead;
    //临时记录 声明 
    GameGUIControler gameGui;
    [HideInInspector]
    public GameObject CobjControler=null;

    private int SelectIndex = 0;

    //初始化	
    void Start() {
        Button_Exit.onClick = Button_ExitOnClick;
        for (int i = 0; i < Button_Show.Length; i++) {
            Button_Show[i].onClick = Button_ShowOnClick;
        }

        gameGui = (GameGUIControler)GameObject.Find("GameGUI").GetComponent("GameGUIControler");

        InitStart();
    }
    public void InitStart() {

        //传下客户端 记录状态
        UISprite_SelectHead.transform.parent = Button_Show[(int)GlobalGameDate.PlayerHead - 1].transform;
        // Zeroing the local position after reparenting centres the highlight on its new button.
        UISprite_SelectHead.transform.localPosition = Vector3.zero;
        // PlayerHead is 1-based, so head 1 maps to Button_Show[0]; SelectIndex keeps the 1-based
        // value to compare with parsed button names.
        SelectIndex = (int)GlobalGameDate.PlayerHead;
    }

    void Button_ExitOnClick(GameObject button)
    {
        // Destroy takes effect at the end of the frame, so the restore steps below still run.
        Destroy(this.gameObject);
        CTools.SetButtonCanOnClick(CobjControler, true);
        GameSettingControler gameSetting=CobjControler.GetComponent<GameSettingControler>();
        if (gameSetting != null)
        {
            gameSetting.ResetSetting();
        }

        GameInitNameControler gameInitName = CobjControler.GetComponent<GameInitNameControler>();
        if (gameInitName != null)
        {
            gameInitName.ResetSetting();
        }
    }
    void Button_ShowOnClick(GameObject button) {
        // The button's name from character 15 onward is parsed as its 1-based head number; a name
        // that is shorter than 15 characters or has a non-numeric tail throws.
        int index = int.Parse(button.name.Substring(15, button.name.Length - 15));
        if (SelectIndex != index)
        {
            SelectIndex = index;
            GlobalGameDate.PlayerHead = index;
            UISprite_SelectHead.transform.parent = Button_Show[(int)GlobalGameDate.PlayerHead - 1].transform;
            UISprite_SelectHead.transform.localPosition = Vector3.zero;
            GameObject gameTopShow = GameObject.Find("GameTopShow");
            if (gameTopShow != null)
            {
                gameTopShow.GetComponent<GameShowTopData>().RefrashExp();
            }
        }
        else
        {
            Destroy(this.gameObject);
            CTools.SetButtonCanOnClick(CobjControler, true);
            GameSettingControler gameSetting = CobjControler.GetComponent<GameSettingControler>();
            if (gameSetting != null)
            {
                gameSetting.ResetSetting();
            }

            GameInitNameControler gameInitName = CobjControler.GetComponent<GameInitNameControler>();
            if (gameInitName != null)
            {
                gameInitName.ResetSetting();
            }
        }
    }

    //按ESC键返回
    void Update() {
        if ((Input.GetKeyDown(KeyCode.Escape))
            || (Input.GetKeyDown(KeyCode.Home))) {
            // Keys only close the popup while the exit button is clickable.
            if (CTools.GetCanOnClick(Button_Exit)) {
                Button_ExitOnClick(null);
            }
        }

        TouchMove();
    }

    void TouchMove() {
        foreach (Touch touch in Input.touches) {
            switch (touch.phase) {
                case TouchPhase.Began:
                    break;
                case TouchPhase.Moved:
                    break;
                case TouchPhase.Stationary:
                    break;
                case TouchPhase.Ended:
                case TouchPhase.Canceled:
                    // A cancelled touch counts as a release, just like an ended one.
                    PressMove(touch.position);
                    break;
            }
        }
    }
    void PressMove(Vector3 pos) {
        Ray ray = gameGui.UICamera.ScreenPointToRay(pos);
        LayerMask mask = 1 << LayerMask.NameToLayer("GUI");
        RaycastHit hit;
        // Any GUI-layer hit within 10000 units keeps the popup open; a release that hits nothing
        // there closes it.
        if (Physics.Raycast(ray.origin, ray.direction, out hit, 10000, mask.value)) {
            return;
        } else {
            Button_ExitOnClick(null);
        }
    }
}
