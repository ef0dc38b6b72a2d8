/*
 * Shows a reward popup for one TypeId: the gold, energy and silver amounts come from the static
 * tables at that index, and GetEnergyType picks between two energy icons. On exit the popup
 * destroys itself. When CobjControler was set, its GameJewelControler then grants the goods for
 * TypeId and CobjControler's buttons are re-enabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameGoodsJewelOKControler : MonoBehaviour {
	public int TypeId;
	public UIEventListener Button_Exit;
	public UISprite[] GoodIcon;
	public UILabel[] GoodNum;

	[HideInInspector]
	public GameObject CobjControler;

	private GameGUIControler gameGui;
	private Animator anim; 

	private int isClose;

    //给的金币数量
	public static int[] GetGolds={1,2,5,4,12,6,24,8,100};
    //给的银币数量
    public static int[] GetSliver = { 250, 500, 2500, 800, 5000, 2000, 10000, 4000, 50000 };
    //给的体力数量
    public static int[] GetEnergy = { 1, 2, 1, 4, 2, 5, 3, 10, 10 };
    //体力类型
    public static int[] GetEnergyType = { 1, 1, 2, 1, 2, 1, 2, 1, 2 };

	void Start () {
		gameGui = GameObject.Find ("GameGUI").GetComponent<GameGUIControler> ();
		anim = GetComponent<Animator>();
		Button_Exit.onClick = ExitOnClick;
		InitStart ();
	}
	public void InitStart(){
		 
		gameGui = GameObject.Find ("GameGUI").GetComponent<GameGUIControler> ();
		isClose = 0;
		// Nothing is filled in until CobjControler is set, so the spawner must assign it before
		// Start runs or call InitStart again.
		if (CobjControler != null) {
			if (gameGui != null) {
				gameGui.gameMusicContronler.PlayEffectSound (GameMusicControler.ID_Sound_GoodGet);
			}
			if (GetEnergyType [TypeId] == 1) {
				GoodIcon [1].spriteName = "GameShop_Buy1";
			} else {
				GoodIcon [1].spriteName = "GameShop_Buy2";
			}
			GoodNum [0].text = "+" + GetGolds [TypeId];
			GoodNum [1].text = "+" + GetEnergy [TypeId];
			// At 10000 or more, the silver amount is shown in units of 10000 with "W", using
			// integer division: 50000 shows "+5W".
			if (GetSliver [TypeId] >= 10000) {
				GoodNum [2].text = "+" + GetSliver [TypeId] / 10000 + "W";
			} else {
				GoodNum [2].text = "+" + GetSliver [TypeId];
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
		// Destroy takes effect at the end of the frame, so the grant below still runs.
		Destroy (gameObject);
		if (CobjControler != null) {
			GameJewelControler tempControler = CobjControler.GetComponent<GameJewelControler>();
			if(tempControler!=null){
				tempControler.GetGoods(TypeId);
			}
			CTools.SetButtonCanOnClick(CobjControler,true);
		}
	}

	public void StartAnimOver(GameObject AnimCobj){

	} 

	public void Close(GameObject AnimCobj){
		StartCoroutine ("CloseGameObject");
	}

	IEnumerator CloseGameObject(){
		yield return new WaitForEndOfFrame();
		Destroy (gameObject);
	}
}
