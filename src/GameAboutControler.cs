/*
 * An about panel. Its exit button sets the Animator's Close flag. Close then clears the flag,
 * destroys the panel at the end of the frame and, when CobjControler is set, makes that object
 * clickable again through CTools.SetButtonCanOnClick.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameAboutControler : MonoBehaviour {

    public UIEventListener Button_Exit;
    public UILabel ShowText;

    private Animator anim;

    [HideInInspector]
    public GameObject CobjControler;

	void Start () {
        Button_Exit.onClick = ExitOnClick;
        anim = GetComponent<Animator>();
        InitStart();
    }
    public void InitStart() {
        
    }

    private void ExitOnClick(GameObject button) {
        anim.SetBool("Close", true);
    }

    public void Close(GameObject Cobj) {
        anim.SetBool("Close", false);
        StartCoroutine(CloseGameObject());
        if (CobjControler != null) {
            CTools.SetButtonCanOnClick(CobjControler, true);
        }
    }
    IEnumerator CloseGameObject() {
        yield return new WaitForEndOfFrame();
        Destroy(gameObject);
    }

    void Update() {

    }
}
