/*
 * Drives the pet screen: it lays out the pet items three per row, shows the selected pet's
 * details, and handles equip, upgrade, unlock and exit against the shared GlobalGameDate state.
 * Start wires the buttons, then Init records which screen opened it, selects the equipped pet and
 * builds the rows by cloning a template row. The selection lives in the static SelectPetIndex,
 * which both SelectPet and every GamePetsItem read, so RefreshAllPets redraws the panel and the
 * items after a change. Static helpers compute bonuses, discounted prices and in-game skill
 * triggers, and halve price tables while an event flag is set.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class GamePetsControler : MonoBehaviour {
	
	/// <summary>
	/// 0-based index of the pet shown in the detail panel, -1 until SelectPet first runs;
	/// GameUsePet is 1-based, so equipping stores SelectPetIndex + 1.
	/// </summary>
	public static int SelectPetIndex = -1;
	
	//界面按钮事件
	public UIEventListener ExitButton;
	public UIEventListener EquipButton;
	public UIEventListener UpLevelButton;
	public UIEventListener LockButton;
	
	public UILabel PetName;
	public UILabel PetLevel;
	public UISprite PetStarLevel;
	public GameObject[] PetsAnim;//宠物动画物体
	public UILabel PetAddMoney;
	public UILabel PetAddScore;
	public UISprite[] PetAddSprite;//0-2:增加金币的三个表示，3-5:增加分数的三个表示

	public UILabel PetSkill;
	
	public UISprite EquipSp;
	public UISprite EquipSp1;
	
	public UILabel PetPrice;
	
	public GameObject PetCanLevel;
	
	public UIAnimationButton PetShowAnim;
	
	//技能：
	public UILabel PetSkillLimit;
	public GameObject PetSkillLockBg;
	public UISprite PetSkillName;
	public UILabel PetSkillLockLevel;
	

	//宠物 数量文字
	public UILabel PetNum;
	
	public GameObject parentItem;
	
	//界面父项目
	 GameGUIControler gameGui;
	
	/// <summary>
	/// Static list of the items on the current screen; Init clears and refills it, and
	/// GetGamePetsItem and RefreshAllPets search only this list.
	/// </summary>
	static List<GamePetsItem> PetsItem = new List<GamePetsItem>();

	/// <summary>
	/// Screen to return to on exit. It is static and only overwritten when the previous GUI is one
	/// of the four screens in Init, so another caller keeps the last recorded value; -1 falls to
	/// the main menu.
	/// </summary>
	static int FromView = -1;
	// Use this for initialization
	void Start () {
		gameGui = GameObject.Find ("GameGUI").GetComponent<GameGUIControler> ();
	
		ExitButton.onClick = ExitOnClick;
		EquipButton.onClick = EquipOnClick;
		UpLevelButton.onClick = UpLevelOnClick;
		LockButton.onClick = LockOnClick;
		
		Init ();
	}
	
	void Init()
    {
		int itemIndex = gameGui.PreGUIID;
		switch (itemIndex) {
		case GameGUIControler.GUI_GameMap:
		case GameGUIControler.GUI_GameReady:
		case GameGUIControler.GUI_GameMainMeun:
		case GameGUIControler.GUI_GameFlashRank:
			FromView = gameGui.PreGUIID;
			break;
		}
		// Converts the 1-based equipped pet to an index. isRefresh is true so the panel draws even
		// when the static SelectPetIndex already matches from a previous visit.
		SelectPet (GlobalGameDate.GameUsePet - 1, true);
 		PetNum.text = GetPetsNum ().ToString ();

		
		PetsItem.Clear ();

		// Row count is the pet count divided by three, rounded up: 10 pets give 3 rows plus 1 for
		// the remainder, so 4 rows.
		int itemLine = GlobalGameDate.GamePets.Length / 3;
		if(GlobalGameDate.GamePets.Length % 3 > 0)
		{
			itemLine++;
		}
		
		// Row spacing is taken from the parent grid's itemSize; row i is placed at y = -itemHeight
		// * i.
		float itemHeight = parentItem.transform.parent.GetComponent<UIBetterGrid> ().itemSize;
		
		GameObject Cobj =null;
		for (int i = 0; i < itemLine; i++) {
			
			Cobj =null;
			// Row 0 reuses the template itself; the other rows are clones parented under the same
			// grid with their scale reset to 1.
			if(i == 0){
				Cobj = parentItem;
			}else{
				Cobj = Instantiate(parentItem.gameObject) as GameObject;
				Cobj.transform.parent = parentItem.transform.parent;
				Cobj.transform.localScale = CTools.getVector3 (1, 1, 1);
			}
			
			InitItems(Cobj,i);
			Cobj.transform.localPosition = CTools.getVector3 (0, -itemHeight * i, 0);
			
		}
    }
	
	void InitItems(GameObject Cobj,int Index)
	{
		GamePetsItem itemControler = null;

		for(int i=0;i< 3; i++)
		{	
			itemControler = GetPetsItem(Cobj,i);
			
			// Slot i of row Index is list position 3*Index+i, and pets are listed in reverse order
			// as Length-1-position. With 10 pets, row 0 slot 0 shows pet 9 and row 3 slot 0 shows
			// pet 0, while slots 1 and 2 of row 3 are hidden.
			if(3 * Index + i < GlobalGameDate.GamePets.Length)
			{
				itemControler.Init(Index,GlobalGameDate.GamePets.Length - 1- (3 * Index + i),this);
				PetsItem.Add(itemControler);
			}else
			{
				itemControler.gameObject.SetActive(false);
			}
		}
	}
	
	GamePetsItem GetPetsItem(GameObject Cobj,int Index)
	{
		// Finds a slot by its GameObject name "Pet"+Index among the row's GamePetsItem children;
		// returns null when no name matches.
		GamePetsItem[] temp = Cobj.GetComponentsInChildren<GamePetsItem>();
		for(int i=0;i< temp.Length; i++)
		{
			if(temp[i].name.Equals ("Pet"+ Index))
			{
				return temp[i];
			}
		}
		return null;
	}
	
	/// <summary>
	/// Owned pets are those whose GamePets entry is above zero.
	/// </summary>
	int GetPetsNum()
	{
		int num = 0;
		for(int i=0;i< GlobalGameDate.GamePets.Length; i++)
		{
			if(GlobalGameDate.GamePets[i] > 0)
			{
				num++;
			}
		}
		return num;
	}
	//退出
	void ExitOnClick(GameObject button)
	{
		// Flash rank also sets its ShowTimeMax to 0.5 before reopening its saved view; any
		// unrecorded FromView goes to the main menu.
		switch (FromView) {
		case GameGUIControler.GUI_GameMainMeun:
			gameGui.ShowGameMainMeun ();
			break;

		case GameGUIControler.GUI_GameFlashRank:
			GameFlashRankControler.ShowTimeMax = 0.5f;
			gameGui.ShowGameFlashRank(GameFlashRankControler.CurSelectView);
			break;



		case GameGUIControler.GUI_GameMap:
			gameGui.ShowGameMap(true,true);
			break;

		case GameGUIControler.GUI_GameReady:
			gameGui.UI_GameReady ();
			break;

			
		default:
			gameGui.ShowGameMainMeun ();
			break;
		}


	}
	//刷新所有宠物控制项
	public void RefreshAllPets()
	{
		SelectPet (SelectPetIndex, true);
		for (int i = 0; i < PetsItem.Count; i++) {
			PetsItem[i].SetPetSelect();
		}
	}
	//装备
	void EquipOnClick(GameObject button)
	{
		// Equips only an owned pet that is not already equipped, then redraws the panel and every
		// item.
		if (GlobalGameDate.GameUsePet != SelectPetIndex + 1 && GlobalGameDate.GamePets [SelectPetIndex] > 0) {
			GlobalGameDate.GameUsePet = SelectPetIndex + 1;
			RefreshAllPets();
		}
	}
	//升级
	void UpLevelOnClick(GameObject button)
	{
		// Upgrade is offered only for owned pets. The top bar and this screen's buttons are
		// disabled, and the new panel receives this object as CobjControler and the pet index as
		// TypeID.
		if (GlobalGameDate.GamePets [SelectPetIndex] > 0) {

			gameGui.ShowTopData.SetButtonCanOnClick(false);

			GameObject Cobj = gameGui.CreateGUIPrefab(GameGUIControler.GUI_GamePetsUpLevel);
			CTools.SetButtonCanOnClick(gameObject,false);
			GamePetsUpLevelControler UpLevelControler = Cobj.GetComponent<GamePetsUpLevelControler> ();
			UpLevelControler.CobjControler = gameObject;

			UpLevelControler.TypeID = SelectPetIndex;
		}
	}
	//金币不足，确认购买
	void UI_SureDialog_ResultOK()
	{
		// Called by name from the dialog opened in LockOnClick; restores colliders and moves on to
		// the gold-not-enough screen with this object.
		CTools.SetBoxCollider (gameObject, true);
		gameGui.ShowGameGoldNotEnough (gameObject);
	}
	void UI_SureDialog_ResultCancel()
	{
		// Also re-enables the top bar buttons that LockOnClick disabled before showing the dialog.
		CTools.SetBoxCollider (gameObject, true);
		gameGui.ShowTopData.SetButtonCanOnClick(true);
	}
	//解锁
	void LockOnClick(GameObject button)
	{
		// Unlock applies only to unowned pets and uses the discounted GetPetsPrice. On success it
		// deducts crystals, logs the spend, notifies CheckActOver_Pet5, marks the pet owned with
		// 1, saves goods and gold, and redraws.
		if (GlobalGameDate.GamePets [SelectPetIndex] == 0) {
			if(GlobalGameDate.Game_Crystal >= GetPetsPrice(SelectPetIndex))
			{
				int tempPrice = GetPetsPrice(SelectPetIndex);
				GlobalGameDate.Game_Crystal = GlobalGameDate.Game_Crystal-tempPrice;
				GameTalkingData.getInstance().OnEvent ("UseGolds", "GoldsNum", tempPrice,"GoldsType", "购买宠物"+SelectPetIndex);
				GameNewYearGiftControler.CheckActOver_Pet5(GetPetsPrice(SelectPetIndex));
				GlobalGameDate.GamePets [SelectPetIndex] = 1;
				
				GlobalGameDate.SaveGoods ();
				GlobalGameDate.SaveGold ();
				RefreshAllPets();
			}
			else {
				
				gameGui.ShowTopData.SetButtonCanOnClick(false);
				// Not enough currency: the top bar is disabled and a confirm dialog is shown, with
				// the result handlers passed by method name.
				gameGui.UI_SureBuy(gameObject,50,"金币不足！是否购买？",100,"UI_SureDialog_ResultOK","UI_SureDialog_ResultCancel");
				
			}
		}
	}
	
	/// <summary>
	/// Linear search of the current items by TypeId; returns null when the pet has no item on
	/// screen.
	/// </summary>
	public GamePetsItem GetGamePetsItem(int Index)
	{
		for (int i = 0; i < PetsItem.Count; i++) {
			if(PetsItem[i].TypeId == Index)
			{
				return PetsItem[i];
			}
		}
		return null;
	}
	
	/// <summary>
	/// Maps a bonus type to one icon: types 0 and 1 share one sprite, 2 and 3 another, and every
	/// other value a third.
	/// </summary>
	public static void SetPetAddSprite1(int tempType,UISprite tempSprite)
	{
		if (tempType == 0 || tempType == 1) { // 0：金币 
			tempSprite.spriteName = "cw-43a";
		}else if(tempType == 2 || tempType == 3){ //1：经验
			tempSprite.spriteName = "cw-42a";
		}
		else {
			tempSprite.spriteName = "cw-41a";
		}
	}
	
	/// <summary>
	/// Even types 0, 2 and 4 get one pair of sprites; every other value gets the second pair.
	/// </summary>
	public static void SetPetAddSprite2(int tempType,UISprite tempSprite1,UISprite tempSprite2)
	{
		if (tempType == 0 || tempType == 2 || tempType == 4) { // 0：金币 
			tempSprite1.spriteName = "cw-14a";
			tempSprite2.spriteName = "cw-11a";
		}else { 
			tempSprite1.spriteName = "cw-12a";
			tempSprite2.spriteName = "cw-9a";
		}
	}
	
	//选择宠物
	public void SelectPet(int Index,bool isRefresh)
	{
		// Skips all redrawing when the same pet is chosen again without a forced refresh.
		if (SelectPetIndex != Index || isRefresh) {
						SelectPetIndex = Index;
						PetName.text = GameReadyControler.PetsName [Index];
						PetLevel.text = GlobalGameDate.GamePetsLevel [Index].ToString ();
						PetStarLevel.spriteName = "cw-" + GameReadyControler.PetsStarLevel [Index] + "a";
			
						// Only the animation object whose array index equals the pet index is
						// active, so PetsAnim must be ordered by pet index.
						for (int i = 0; i < PetsAnim.Length; i++) {
								if (i == Index) {
										PetsAnim [i].SetActive (true);
								} else {
										PetsAnim [i].SetActive (false);
								}
						}
			//属性0
			float tempFloatNum = GetPetsCurLevelAddPro (Index, 0, (int)GlobalGameDate.GamePetsLevel[Index]) *100;
			// The bonus fraction is scaled to a percentage. For example, base 0.05 plus 0.01 per
			// level at level 3 gives 0.08, which becomes 8 before formatting to one decimal place.
			PetAddMoney.text = "+" + CTools.GetFloatNum(tempFloatNum, 1) + "%";
			//属性1
			tempFloatNum = GetPetsCurLevelAddPro (Index, 1, (int)GlobalGameDate.GamePetsLevel[Index]) *100;
			PetAddScore.text = "+" + CTools.GetFloatNum(tempFloatNum, 1) + "%";
			//属性2
			PetSkill.text = GameReadyControler.PetsSkill [Index];
			// Bonus slot 0 selects sprites 0 to 2 and slot 1 selects sprites 3 to 5.
			int tempPro = GetPetsProType (Index, 0);
			int tempPro2 = GetPetsProType (Index, 1);
			SetPetAddSprite1 (tempPro,PetAddSprite [0]);
			SetPetAddSprite2 (tempPro,PetAddSprite [1],PetAddSprite [2]);


			//属性3
			SetPetAddSprite1 (tempPro2,PetAddSprite [3]);
			SetPetAddSprite2 (tempPro2,PetAddSprite [4],PetAddSprite [5]);

			//是否可以升级
			if ((int)GlobalGameDate.GamePetsLevel [Index] >= 10) {
								// Level 10 is treated as the cap; the can-upgrade marker is hidden
								// at or above it.
								PetCanLevel.SetActive (false);		
						} else {
								PetCanLevel.SetActive (true);		
						}

			//切换宠物显示动画
			int tempUp = UnityEngine.Random.Range(0,PetShowAnim.anim_pressArray.Length);
			// Each selection plays a random entry of the show animation's press array.
			PetShowAnim.setPressArrayState(PetShowAnim.anim_pressArray[tempUp]);

			//装备或解锁
			if (GlobalGameDate.GamePets [Index] == 0) {
								// An unowned pet shows the lock button and a greyed (171) icon; an
								// owned pet shows the upgrade button and full colour.
								EquipSp.spriteName = "aniu-10a";
								EquipSp1.spriteName = "cw-28a";
					CTools.SetUISpriteColor(EquipSp1,171,171,171,255);
								UpLevelButton.gameObject.SetActive (false);
								LockButton.gameObject.SetActive (true);
						} else {
								EquipSp.spriteName = "aniu-2a";
								EquipSp1.spriteName = "cw-28a";
				CTools.SetUISpriteColor(EquipSp1,255,255,255,255);
								UpLevelButton.gameObject.SetActive (true);
								LockButton.gameObject.SetActive (false);
						}
			
			//宠物解锁价格
			PetPrice.text = GetPetsPrice(Index).ToString();

			// The skill limit label appears only for pets 0 to 2.
			if (Index <= 2) {
					PetSkillLimit.gameObject.SetActive(true);
				}else {
					PetSkillLimit.gameObject.SetActive(false);
				}
			// The skill name sprite number counts down from 53: pet 0 uses 53 and pet 2 uses 51.
			PetSkillName.spriteName = "cw-" + (53-Index) + "a";

			// A skill counts as active once the pet's level reaches its PetsUnLockSkillLevel
			// entry.
			if ((int)GlobalGameDate.GamePetsLevel [Index] >= GameReadyControler.PetsUnLockSkillLevel [Index]) {
				PetSkillLockBg.SetActive (false);
				PetSkillLockLevel.text = "已激活";
			} else {
				PetSkillLockBg.SetActive (true);
				PetSkillLockLevel.text = "未激活";
			}
				}
	}
	//获得某种宠物额外属性增加值
	public static float GetPetsCurLevelAddPro(int PetIndex,int ProIndex,int Level)
	{
		// The tables hold two bonus slots per pet, interleaved: value = PetPro[2*pet+slot] +
		// PetProUp[2*pet+slot] * Level. Any ProIndex other than 0 or 1 returns 0.
		float ProValue = 0;
		switch (ProIndex) {
		case 0://属性1为值，属性2为类型
				ProValue = GameReadyControler.PetPro[2*PetIndex];
				ProValue += GameReadyControler.PetProUp[2*PetIndex] * Level;
			break;
			
		case 1:// 属性3为值，属性4为类型
				ProValue = GameReadyControler.PetPro[2*PetIndex+1];
				ProValue += GameReadyControler.PetProUp[2*PetIndex+1] * Level;
			break;
		}
		return ProValue;
	}
	//获得宠物附加属性类型
	public static int GetPetsProType(int PetIndex,int ProIndex)
	{
		// Uses the same interleaving: pet 3, slot 1 reads element 7.
		return GameReadyControler.PetsProType [2 * PetIndex + ProIndex];
	}
	//获得某类型的宠物附加属性增加值
	public static float GetPetsCurLevelAddPro(int TypeId,int PetIndex,int ProIndex,int Level)
	{
		// Computes both slot values, then returns the first slot whose type matches the requested
		// effect. TypeId 0 accepts types 1 or 3 for ProIndex 0 and types 0 or 2 for ProIndex 2;
		// any other TypeId accepts 1 or 5, and 0 or 4. ProIndex 1 and no match give 0.
		float ProValue = 0;
		float ProValue1 = GameReadyControler.PetPro [2 * PetIndex];//装备属性1
		ProValue1 += GameReadyControler.PetProUp [2 * PetIndex] * Level;
		int Pro1 = GameReadyControler.PetsProType [2 * PetIndex];
		
		float ProValue2 = GameReadyControler.PetPro [2 * PetIndex + 1];//装备属性2
		ProValue2 += GameReadyControler.PetProUp [2 * PetIndex + 1] * Level;
		int Pro2 = GameReadyControler.PetsProType [2 * PetIndex + 1];
		switch (ProIndex) {
		case 0://获得分数几率增加
				if(TypeId == 0)
				{
					if(Pro1 == 1 || Pro1 == 3)
					{
						ProValue = ProValue1;
					}else if(Pro2 == 1 || Pro2 == 3)
					{
						ProValue = ProValue2;
					}
				}else
				{
					if(Pro1 == 1 || Pro1 == 5)
					{
						ProValue = ProValue1;
					}else if(Pro2 == 1 || Pro2 == 5)
					{
						ProValue = ProValue2;
					}
				}
				
				break;
		case 1://获得金币数量增加
			ProValue = 0;
				break;
		case 2://额外技能释放概率增加
				if(TypeId == 0)
				{
					if(Pro1 == 0 || Pro1 == 2)
					{
						ProValue = ProValue1;
					}else if(Pro2 == 0 || Pro2 == 2)
					{
						ProValue = ProValue2;
					}
				}else
				{
					if(Pro1 == 0 || Pro1 == 4)
					{
						ProValue = ProValue1;
					}else if(Pro2 == 0 || Pro2 == 4)
					{
						ProValue = ProValue2;
					}
				}
				break;
		}
		
		return ProValue;
	}

	void  Update () {
		// Escape or Home acts as exit, but only while the exit button is clickable.
		if (Input.GetKeyDown (KeyCode.Escape) || Input.GetKeyDown(KeyCode.Home)) {
			if(CTools.GetCanOnClick(ExitButton))
			{
				ExitOnClick(null);
			}
		}
	}
	
	//获得金币价格
	public static int GetPetsPrice(int Index)
	{
		// Once pet 0 is owned and its skill is unlocked, the price drops 3% per pet 0 level,
		// rounded. For example, 200 at level 5 gives 200*5*0.03 = 30, so the price is 170.
		int i = GameReadyControler.PetsPrice [Index];
		if (GlobalGameDate.GamePets [0] > 0 && (int)GlobalGameDate.GamePetsLevel [0] >= GameReadyControler.PetsUnLockSkillLevel [0]) {//降低3%
						i -= (int)((float)i  * (int)GlobalGameDate.GamePetsLevel [0] * 0.03f + 0.5f);
				}
		return i;
	}
	//获得银币升级价格
	public static int GetUpLevelPriceSilver(int Index)
	{
		// Costs 2000 per current level, less 2% per pet 1 level once its skill is unlocked. For
		// example, level 4 gives 8000, and with pet 1 at level 5 it becomes 7200.
		int i = 2000 * (int)GlobalGameDate.GamePetsLevel [Index];
		if (GlobalGameDate.GamePets [1] > 0 && (int)GlobalGameDate.GamePetsLevel [1] >= GameReadyControler.PetsUnLockSkillLevel [1]) {//降低2%
						i -= (int)((float)i  * (int)GlobalGameDate.GamePetsLevel [1] * 0.02f + 0.5f);
				}
		return i;
	}
	//获得金币升级价格
	public static int GetUpLevelPriceGold(int Index)
	{
		// Costs 20 per level with the same pet 1 discount. For example, level 3 gives 60, and with
		// pet 1 at level 5 the cut is 6.5, truncated to 6, so the price is 54.
		int i = 20 * (int)GlobalGameDate.GamePetsLevel [Index];
		if (GlobalGameDate.GamePets [1] > 0 && (int)GlobalGameDate.GamePetsLevel [1] >= GameReadyControler.PetsUnLockSkillLevel [1]) {//降低2%
						i -= (int)((float)i  * (int)GlobalGameDate.GamePetsLevel [1] * 0.02f + 0.5f);
				}
		return i;
	}
	
	/// <summary>
	/// Scratch list shared by calls, cleared at the start of each skill check.
	/// </summary>
	static List<int> TempSkillID = new List<int>();
	//检测是否触发3号宠物技能
	public static int CheckGamePetSkill_Bitzer()
	{
		TempSkillID.Clear ();
		// The roll runs from 0 to 99. The check needs pet 2 owned, its skill unlocked and GameMode
		// 1.
		int tempResult = UnityEngine.Random.Range (0, 100);
		//概率60%   	玩家是否解锁宠物3
		if (tempResult <= 60 && GlobalGameDate.GamePets [2] > 0 && (int)GlobalGameDate.GamePetsLevel [2] >= GameReadyControler.PetsUnLockSkillLevel[2] && GlobalGameDate.GameMode == 1) {
						//获得除3号宠物外的其他宠物技能类型
						for (int i = 0; i < GlobalGameDate.GamePets.Length; i++) {
								// Candidates are owned pets other than pet 2 whose skill flag is
								// not yet set. One is picked at random, flagged and returned;
								// otherwise the method returns -1.
								if (GlobalGameDate.GamePets [i] > 0 && i != 2 && !(bool)GlobalGameDate.GamePetsSkillEquip [i]) {
										TempSkillID.Add (i);
								}
						}
		
						if (TempSkillID.Count > 0) {
								tempResult = UnityEngine.Random.Range (0, TempSkillID.Count );
								GlobalGameDate.GamePetsSkillEquip [TempSkillID [tempResult]] = true;
								Debug.Log ("触发宠物：" +GameReadyControler.PetsName[TempSkillID [tempResult]] + "技能");	
								return TempSkillID [tempResult];
						}
				}
		return -1;
	}
	
	public static bool CheckGamePetSkill_Lottery()
	{
		// When pet 5's skill is flagged, the pet is owned and the skill unlocked, this grants one
		// lottery time and saves immediately.
		if ((bool)GlobalGameDate.GamePetsSkillEquip [5] && GlobalGameDate.GamePets [5] > 0 && (int)GlobalGameDate.GamePetsLevel [5] >= GameReadyControler.PetsUnLockSkillLevel[5]) {
						GlobalGameDate.GameLotterTimes ++;
						GlobalGameDate.SaveGold();
						return true;
				}
		return false;
	}

	public static bool CheckGamePetSkill_Devil()
	{
		int tempType = UnityEngine.Random.Range (0, 100);
		// The chance threshold grows with pet 9's level: at level 4 the roll must be 30 or less.
		// It also needs GameMode 1 and pet 9 flagged, owned and unlocked.
		if (tempType <= 10 + (int)GlobalGameDate.GamePetsLevel [9]*5 &&  GlobalGameDate.GameMode == 1&& (bool)GlobalGameDate.GamePetsSkillEquip [9] && GlobalGameDate.GamePets [9] > 0 && (int)GlobalGameDate.GamePetsLevel [9] >=  GameReadyControler.PetsUnLockSkillLevel[9]) {
						return true;
				}
		return false;
	}

	public static bool CheckGamePetSkill(int Index)
	{
		// Generic check that a pet's skill is flagged, the pet is owned and its level has reached
		// the unlock level.
		if ((bool)GlobalGameDate.GamePetsSkillEquip [Index] && GlobalGameDate.GamePets [Index] > 0 && (int)GlobalGameDate.GamePetsLevel [Index] >= GameReadyControler.PetsUnLockSkillLevel[Index]) {
						return true;
				}
		return false;
	}

	public static void CheckGamePet5Price()
	{
		// Runs only while event slot 1 is open and reward 5 is claimed. Prices are rebuilt from
		// PrePetsPrice with integer halving (150 becomes 75), so repeated calls do not compound.
		if (GameNewYearGiftControler.ActOpen [1] == 0) {
						return ;
				}
		if (GlobalGameDate.GameActGet [5] == 0) {
			return ;
		}
		
		for (int i = 0; i < GameReadyControler.PetsPrice.Length; i ++) {
			GameReadyControler.PetsPrice[i] = GameReadyControler.PrePetsPrice[i] / 2;
				}
	}

	public static void CheckGameGoods5Price()
	{
		// Same as the pet version but gated on reward 6, and it halves both goods price tables
		// from their Pre copies.
		if (GameNewYearGiftControler.ActOpen [1] == 0) {
			return ;
		}
		if (GlobalGameDate.GameActGet [6] == 0) {
			return ;
		}
		for (int i = 0; i < GameReadyControler.GoodPrice.Length; i ++) {
			GameReadyControler.GoodPrice[i] = GameReadyControler.PreGoodPrice[i] / 2;
		}
		for (int i = 0; i < GameReadyControler.GoodTimePrice.Length; i ++) {
			GameReadyControler.GoodTimePrice[i] = GameReadyControler.PreGoodTimePrice[i] / 2;
		}
	}
}
