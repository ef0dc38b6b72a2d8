/*
 * Popup that browses pets by TypeId with left and right arrows, where holding an arrow repeats,
 * and buys the shown pet with crystals at prices from its own table. It is opened for either a
 * ReadyControler or a CobjControler; InitStart plays a sound and draws only when one of them is
 * set. Close destroys the popup at the end of the frame, re-enables the opener's buttons and
 * refreshes a GamePetsControler opener.
 */
using UnityEngine;
using System.Collections;

public class GamePetsLockControler : MonoBehaviour {

	public int TypeId;
	public UIEventListener Button_Exit;
	public UIEventListener Button_Close;
	public UIEventListener Button_OpenNow;
	public UIEventListener Button_Left;
	public UIEventListener Button_Right;

	public UILabel GoodName;
	public UILabel GoodDec;
	public UILabel GoodPrice1;
	public UILabel GoodPrice2;
	public UILabel GoodPetDec;
	public GameObject[] Pet;

	public GameObject[] SetVisibleObj1;
	public GameObject[] SetVisibleObj2;

	[HideInInspector]
	public GameReadyControler ReadyControler = null;
	[HideInInspector]
	public GameObject CobjControler = null;
	 GameGUIControler gameGui;//界面父项目

	Animator anim;
	/// <summary>
	/// Set to 1 by exit and reset by InitStart.
	/// </summary>
	int isClose =0;

	/// <summary>
	/// Twelve unlock prices indexed by TypeId, separate from GameReadyControler.PetsPrice and its
	/// discounts.
	/// </summary>
	int[] PetPrice = new int[12]{0,100,150,200,
								300,400,100,150,
								200,300,400,500};//解锁价格
	// Use this for initialization
	void Start () {
		gameGui = GameObject.Find ("GameGUI").GetComponent<GameGUIControler> ();
		anim = GetComponent<Animator>();

		Button_Exit.onClick = ExitOnClick;
		Button_Close.onClick = ExitOnClick;
		Button_OpenNow.onClick = OpenNowOnClick;
		Button_Left.onPress = LeftOnPress;
		Button_Right.onPress = RightOnPress;
		InitStart ();

	}
	
	public void InitStart()
	{
		gameGui = GameObject.Find ("GameGUI").GetComponent<GameGUIControler> ();

		PressDown = 0;
		isClose = 0;

		if (ReadyControler != null ||CobjControler != null) {

						if(gameGui!=null)
						{
			gameGui.gameMusicContronler.PlayEffectSound(48);
						}
						ResetPets ();
				}
	}

	void ResetPets()
	{
		// The arrows hide at the ends: TypeId 0 hides left and the last pet hides right.
		if (TypeId <= 0) {
						Button_Left.gameObject.SetActive (false);
						Button_Right.gameObject.SetActive (true);
				} else if (TypeId >= Pet.Length - 1) {
						Button_Left.gameObject.SetActive (true);
						Button_Right.gameObject.SetActive (false);
				} else {
						Button_Left.gameObject.SetActive (true);
						Button_Right.gameObject.SetActive (true);
				}
		//显示对应的宠物
		for (int i = 0; i < Pet.Length; i++) {

				if(i == TypeId)
				{
					Pet[i].gameObject.SetActive(true);
				}else
				{
					Pet[i].gameObject.SetActive(false);
				}
		}


		// Owned pets show the SetVisibleObj2 group; unowned pets show the SetVisibleObj1 group
		// plus the price text.
		if (GlobalGameDate.GamePets [TypeId] > 0) {
						for (int i = 0; i < SetVisibleObj1.Length; i++) {
								SetVisibleObj1 [i].SetActive (false);	
						}
						for (int i = 0; i < SetVisibleObj2.Length; i++) {
								SetVisibleObj2 [i].SetActive (true);
						}
			GoodPetDec.text = "想让宠物祝你一臂之力，就快快去体验吧！";
			GoodPrice1.text = "已解锁";
				} else {
						for (int i = 0; i < SetVisibleObj1.Length; i++) {
								SetVisibleObj1 [i].SetActive (true);	
						}
						for (int i = 0; i < SetVisibleObj2.Length; i++) {
								SetVisibleObj2 [i].SetActive (false);
						}
			GoodPetDec.text = "想让宠物祝你一臂之力，就快快解锁吧！";
			GoodPrice1.text = "只需"+PetPrice[TypeId]+"金币解锁。";
				}
		GoodName.text = GameReadyControler.PetsName [TypeId];
		GoodDec.text = GameReadyControler.PetsSkill [TypeId];
		GoodPrice2.text = PetPrice [TypeId].ToString ();  
	}

	void  Update () {
		if (Input.GetKeyDown (KeyCode.Escape) || Input.GetKeyDown(KeyCode.Home)) {
						if (CTools.GetCanOnClick (Button_Exit)) {
								ExitOnClick (null);
						}
				}
		// PressDown is 1 for left, 2 for right and 0 for none. A press zeroes the timer, so the
		// first step happens on the next frame and later steps every 0.1 s while held.
		if (PressDown > 0) {
						PressDownTime-= Time.deltaTime;
						if (PressDownTime <= 0 ) {
								PressDownTime = 0.1f;
				switch(PressDown)
				{
				case 1:LeftOnClick(null);
					break;
				case 2:RightOnClick(null);
					break;
				}
						}
				}else
				{
					PressDownTime = 0;
				}
	}
	void ExitOnClick(GameObject button)
	{
		isClose = 1;
		Close (null);
	}
	float PressDownTime =0;
	int PressDown =0;
	void LeftOnPress(GameObject button,bool ispress)
	{
		if (ispress) {
			PressDownTime =0;
			PressDown = 1;
				}else
				{
					PressDownTime =0;
					PressDown = 0;
				}
	}
	void RightOnPress(GameObject button,bool ispress)
	{
		if (ispress) {
			PressDownTime =0;
			PressDown = 2;
				}else
				{
					PressDownTime =0;
					PressDown = 0;
				}
	}
	void LeftOnClick(GameObject button)
	{
		if (TypeId > 0) {
						TypeId--;
			ResetPets();
				}
	}
	void RightOnClick(GameObject button)
	{
		if (TypeId < Pet.Length -1) {
			TypeId++;
			ResetPets();
		}
	}

	void UI_SureDialog_ResultOK()
	{
		CTools.SetBoxCollider (gameObject, true);

		if(ReadyControler != null ||CobjControler != null)
		{

			// When BuyGoldGift is above zero, the popup closes (also exiting a ready-screen
			// opener) and the gold shop opens; otherwise the gold-not-enough screen opens with
			// this object.
			if(GlobalGameDate.BuyGoldGift > 0)
			{
				Close (null);

				if(ReadyControler!=null)
				{
					ReadyControler.ExitNow();
				}
				gameGui.GoldShophGame();
			}else
			{
			gameGui.ShowGameGoldNotEnough (gameObject);
			}
		}
	}
	void UI_SureDialog_ResultCancel()
	{
		CTools.SetBoxCollider (gameObject, true);
	}
	void OpenNowOnClick(GameObject button)
	{
		// Both branches follow the same steps and differ only in the purchase label. A purchase is
		// reported when crystals are at or below 1000*(BuyGoldTimes+1) or gold is at or below
		// 250000*(BuyGoldTimes+1); with BuyGoldTimes 0 that means 1000 crystals.
		if (TypeId == 1) {
						if (GlobalGameDate.Game_Crystal >= PetPrice [TypeId]) {
				GlobalGameDate.Game_Crystal = GlobalGameDate.Game_Crystal-PetPrice [TypeId];
				GameTalkingData.getInstance().OnEvent ("UseGolds", "GoldsNum", PetPrice [TypeId],"GoldsType", "购买宠物"+TypeId);
				GameNewYearGiftControler.CheckActOver_Pet5(PetPrice [TypeId]);
				if(GlobalGameDate.Game_Crystal <= 1000 * ((int)GlobalGameDate.BuyGoldTimes + 1) || GlobalGameDate.Game_Gold <= 250000 * ((int)GlobalGameDate.BuyGoldTimes + 1)){
					GameTalkingData.getInstance().OnPurchase ("购买宠物1", 1, PetPrice [TypeId]);
						}
				GlobalGameDate.GamePets [TypeId] = 1;
				
				// Exit closes the popup and refreshes the opener before the save calls below run.
				ExitOnClick (null);
				GlobalGameDate.SaveGoods ();
				GlobalGameDate.SaveGold ();
						}else{
			gameGui.ShowGameGoldNotEnough (gameObject);
							
						}
				} else {
						if (GlobalGameDate.Game_Crystal >= PetPrice [TypeId]) {
				GlobalGameDate.Game_Crystal = GlobalGameDate.Game_Crystal-PetPrice [TypeId];
				GameTalkingData.getInstance().OnEvent ("UseGolds", "GoldsNum", PetPrice [TypeId],"GoldsType", "购买宠物"+TypeId);
				GameNewYearGiftControler.CheckActOver_Pet5(PetPrice [TypeId]);
				if(GlobalGameDate.Game_Crystal <= 1000 * ((int)GlobalGameDate.BuyGoldTimes + 1) || GlobalGameDate.Game_Gold <= 250000 * ((int)GlobalGameDate.BuyGoldTimes + 1)){
					GameTalkingData.getInstance().OnPurchase ("购买宠物2", 1, PetPrice [TypeId]);
					}
				GlobalGameDate.GamePets [TypeId] = 1;
				
				ExitOnClick (null);
				GlobalGameDate.SaveGoods ();		
				GlobalGameDate.SaveGold ();	
			}else{
			gameGui.ShowGameGoldNotEnough (gameObject);
							
			}
				}
	}

	public void StartAnimOver(GameObject AnimCobj)
	{
		
	}
	
	public void Close(GameObject AnimCobj)
	{
		// The destroy waits for the end of the frame in a coroutine, while the opener is
		// re-enabled right away in this call.
		StartCoroutine("CloseGameObject");
		if (ReadyControler != null) {
			CTools.SetButtonCanOnClick(ReadyControler.gameObject,true);
		}
		if (CobjControler != null) {
						CTools.SetButtonCanOnClick(CobjControler,true);
						GamePetsControler tempcontroler = CobjControler.GetComponent<GamePetsControler>();
						if(tempcontroler != null)
						{
							tempcontroler.RefreshAllPets();
						}
				}
	}

	IEnumerator CloseGameObject() {
		yield return new WaitForEndOfFrame();
		Destroy (gameObject);
	}
}
