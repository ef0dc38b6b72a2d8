/*
 * A quit-confirmation dialog. Start hooks up the exit, yes and no buttons, finds the GameGUI
 * controller and resets the timers. Yes saves the online play time and calls JDExit on the
 * controller's MiPay. No, exit and the Escape or Menu keys each start a coroutine that saves the
 * time again and destroys the dialog. Close also destroys the dialog and sends target one of two
 * configured method names, chosen by isClose.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DialogTextCloseGame : MonoBehaviour {
    public UIEventListener UIEvent_Exit;
    public UIEventListener UIEvent_yes;
    public UIEventListener UIEvent_no;
    public UILabel textlabel;

    private GameGUIControler gameGui;

    [HideInInspector]
    public GameObject target;
    [HideInInspector]
    public string functionName_OK;
    [HideInInspector]
    public string functionName_Cancel;
    [HideInInspector]
    public int DialogTextType = 0;

    private Animator anim;

    /// <summary>
    /// Picks the message Close sends: 1 sends functionName_OK, and any other value sends
    /// functionName_Cancel. InitStart resets it to 0.
    /// </summary>
    private int isClose = 0;

    //按键防止穿透判定
    private float showTime = 0;

    private void Start() {
        if (UIEvent_Exit != null) {
            UIEvent_Exit.onClick = onclick_no;
        }
        if (UIEvent_yes != null) {
            UIEvent_yes.onClick = onclick_yes;
        }
        if (UIEvent_no != null) {
            UIEvent_no.onClick = onclick_no;
        }
        if (gameGui == null) {
            // Finds the scene object named GameGUI, which onclick_yes needs for MiPay, so that
            // object must exist when the dialog starts.
            gameGui = GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
        }


        anim = GetComponent<Animator>();
        InitStart();
    }
    public void InitStart() {
        showTime = 0;
        isClose = 0;
    }
    private void Update() {
        showTime += Time.deltaTime;
        // The half-second delay stops a key press that comes with the dialog's opening from
        // closing it at once.
        if (showTime >= 0.5f) {
            if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Menu))
            {
                // A key acts only when a no or exit button exists and CTools.GetCanOnClick allows
                // it. Both branches close the dialog the same way.
                if (UIEvent_no != null && CTools.GetCanOnClick(UIEvent_no)) {
                    onclick_no(null);
                } else if (UIEvent_Exit != null && CTools.GetCanOnClick(UIEvent_Exit)){
                    onclick_no(null);
                }
            }
        }
    }

    public void onclick_yes(GameObject button) {
        //保存时间
        GlobalGameDate.SaveOnlineValue(GlobalGameDate.Online_GameTime);
        gameGui.MiPay.JDExit();
    }

    private void onclick_no(GameObject button) {
        StartCoroutine(CloseGameObject());
    }

    public void StartAnimOver() {
    }

    void OnDisable() {
    }

    /// <summary>
    /// Destroying is deferred to the end of the frame, so the SendMessage below still runs. target
    /// must be set whenever a function name is given.
    /// </summary>
    public void Close(GameObject Cobj) {
        anim.SetBool("Close", false);
        StartCoroutine(CloseGameObject());
        if (isClose == 1) {
            if (!string.IsNullOrEmpty(functionName_OK)) {
                this.target.SendMessage(functionName_OK, this.gameObject, SendMessageOptions.DontRequireReceiver);
            }
        } else {
            if (!string.IsNullOrEmpty(functionName_Cancel)) {
                this.target.SendMessage(functionName_Cancel, this.gameObject, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
    IEnumerator CloseGameObject() {
        //保存时间
        GlobalGameDate.SaveOnlineValue(GlobalGameDate.Online_GameTime);
        // Waiting for end of frame lets the current frame finish before the dialog object is
        // removed.
        yield return new WaitForEndOfFrame();
        Destroy(gameObject);
    }
}
