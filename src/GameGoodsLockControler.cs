/*
 * Shows a paged description of one item type. TypeId selects the name sprite, the description
 * text, the single active animation object and whether the OnlyFlash label shows. Left and right
 * step TypeId within the range of GoodsAnim. Closing destroys the popup at frame end, re-enables
 * CobjControler's buttons, reports to GameTeachLogic.CheckGameTeachOver and re-enables the top
 * bar's buttons.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class GameGoodsLockControler : MonoBehaviour {
	public int TypeId;
	public UIEventListener Button_Exit;
	public UIEventListener Button_Left;
	public UIEventListener Button_Right;
	public GameObject[] GoodsAnim;
	public UISprite GoodsName;
	public UILabel GoodsDesc;
	public UILabel OnlyFlash;

	[HideInInspector]
	public GameObject CobjControler;

    private static string[] GoodsDescArray = { "一次获得大量得分，基础1050*倍击数", "后续连续出现三个I形长条方块", "下落数个方块随机填补空格处", "消除得分=基础分*倍击数", "随机消除场上三行方块", "使得连接的方块碎裂掉落" };
    private GameGUIControler gameGui;
	private Animator anim;

	private int isClose;
    private int[] OnlyFlashArray = { 0, 0, 0, 1, 1, 1 };

	void Start () {
		gameGui = GameObject.Find ("GameGUI").GetComponent<GameGUIControler> ();
		anim = GetComponent<Animator>();
		Button_Exit.onClick = ExitOnClick;
		Button_Left.onClick = LeftOnClick;
		Button_Right.onClick = RightOnClick;
		InitStart ();
	}
	public void InitStart(){
		gameGui = GameObject.Find ("GameGUI").GetComponent<GameGUIControler> ();
		isClose = 0;
		if (gameGui != null) {
            gameGui.gameMusicContronler.PlayEffectSound(GameMusicControler.ID_Sound_TeachPageOut);
		}
		RefreshGood (TypeId);
	}
	private void RefreshGood(int Index){
        // GoodsDescArray and OnlyFlashArray have six entries, so Index must stay within 0 to 5.
        // The name sprite is one-based, so Index 2 uses "GoodsTeach3".
        if (OnlyFlashArray[Index] > 0) { OnlyFlash.gameObject.SetActive(true); }
        else { OnlyFlash.gameObject.SetActive(false); }
		GoodsName.spriteName = "GoodsTeach" + (Index + 1).ToString();
		GoodsDesc.text = GoodsDescArray [Index];
		for (int i = 0; i < GoodsAnim.Length; i++) {
			if(i==Index){
				GoodsAnim[i].SetActive(true);
			}else{
				GoodsAnim[i].SetActive(false);
			}
		}
	}
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape)||Input.GetKeyDown(KeyCode.Menu)){
			if(CTools.GetCanOnClick(Button_Exit)){
				ExitOnClick (null);
			}
		}
	}

	private void ExitOnClick(GameObject button){ 
		isClose = 1;
        Close(null);
	}

	private void LeftOnClick(GameObject button){
		if (TypeId > 0) {
			TypeId--;
			RefreshGood(TypeId);
		}
	}
	private void RightOnClick(GameObject button){
		// The upper bound comes from GoodsAnim.Length, so GoodsAnim must not hold more entries
		// than the six descriptions.
		if (TypeId < GoodsAnim.Length-1) {
			TypeId++;
			RefreshGood(TypeId);
		}
	}

	/// <summary>
	/// Also reached from ExitOnClick with null. The destroy waits for the end of the frame through
	/// CloseGameObject.
	/// </summary>
	public void Close(GameObject AnimCobj){
		StartCoroutine ("CloseGameObject");
		if (CobjControler != null) {
			CTools.SetButtonCanOnClick(CobjControler,true);
            GameTeachLogic.CheckGameTeachOver(CobjControler, 0);
		}
		gameGui.ShowTopData.SetButtonCanOnClick (true);
	}

	IEnumerator CloseGameObject(){
		yield return new WaitForEndOfFrame();
		Destroy (gameObject);
	}
}
