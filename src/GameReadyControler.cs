/*
 * Drives the screen shown before a level starts, working from the shared static state in
 * GlobalGameDate. Start wires the button callbacks and calls InitStart, which cleans up the
 * equipped item slots, sets the task text, shows the chosen pet, builds the item grid and opens
 * any tutorial overlay through CheckTeach. StartOnClick checks energy and timed item stock, and
 * may buy missing items with Game_Gold or open a confirm dialog whose answer comes back through
 * the result field. StartGameOK then settles pending win rewards, uses up items and energy, saves
 * and opens the load screen. LateUpdate moves the tutorial steps forward as the overlay animations
 * finish, and Close returns to the caller picked by FromGameRun, mapControler or ControlerObj.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;

public class GameReadyControler : MonoBehaviour
{
	/// <summary>
	/// Static, so it outlives any one instance of this screen. Close resumes gameRun when it is 1
	/// and reloads when it is 2 or more, and StartGameOK applies the pending GameWinControler
	/// rewards only when it is 2 or more; 0 means neither path runs.
	/// </summary>
	public static int FromGameRun;
	
	[HideInInspector]
	public GameMapControler mapControler;
	[HideInInspector]
	public GameRunControler gameRun;
	[HideInInspector]
	public GameObject ControlerObj;
	
	public UIEventListener GameReady_Exit;
	public UIEventListener GameReady_Start;
	public UIEventListener RewardRuleButton;
	public UIEventListener GoodsTeachButton;
	public UIEventListener PetButton;
	public UIEventListener PraiseButton;
	public UILabel TaskLabel;
	public GameTaskInput gameTaskInput;
	public NumberUISprite UILabel_GameLevel;
	public GameObject []PetsObj;
	public UILabel PetName;
	public UISprite PetStar;
	public NumberUISprite PetLevel;
	public GameObject PetCanLevel;
	public GameObject PetCanAdd;
	public UIAnimationButton PetShowAnim;
	public GameObject parentItem;
	public UISprite[] SelectGoodsIcon;
	public UISprite[] SelectGoodsLock;
	public UILabel GoodsUseMoney;
	/// <summary>
	/// Shows the silver cost taken when the start button is pressed; YinbiMoveOver hides its parent
	/// again.
	/// </summary>
	public UILabel GoodsUseMoneyAnim;
	public UISprite SpJingli;
	public GameObject JingliFlash;
	public GameObject JingliFlashParticle1;
	public GameObject JingliFlashParticle2;
	/// <summary>
	/// Particle attached to the energy flash in StartOnClick and destroyed by StartGameInit before
	/// the second particle is spawned.
	/// </summary>
	private GameObject JingliFlashParticleObj1;
	public GameObject CloudShow;
	/// <summary>
	/// Indexed by InitStart from the level's TaskTypeShow value, so every index used there must
	/// stay within these ten entries.
	/// </summary>
	private string[] TaskName = new string[10]{
		"任务目标：收集足够目标能量",
		"任务目标：规定时间内达到目标积分",
		"任务目标：规定步骤内达到目标积分",
		"任务目标：保持存活",
		"任务目标：消除所有布局方块",
		"任务目标：完成指定次数的目标任务",
		"任务目标：使用指定方块完成消除任务",
		"任务目标：与指定高度完成消除任务",
		"任务目标：消除指定方块",
		"任务目标：消除指定数量行"};
	private int[,] TuijianDaoju = new int[,]{{3,4,2},{3,4,6},{2,3,4},{4,3,5},{4,3,2},{1,3,4},{4,3,6}};

	private GameGUIControler gameGui;
	/// <summary>
	/// Stays false until Start runs; an earlier call to InitStart only resets isStart and returns.
	/// </summary>
	private bool m_init = false;
	/// <summary>
	/// StartOnClick and the item buttons act only while this is 0; exit sets it to 1, a start in
	/// progress sets it to -1, and LateUpdate's step-10 branch is the only place that sets it back
	/// to 0.
	/// </summary>
	private int isCanPress = 0;
	
	private GameObject GoodsLockOK;
	[HideInInspector]
	private GameTileTeachControler TeachObj;

	/// <summary>
	/// Runs as a coroutine. m_init is set before InitStart is called, so this first call passes
	/// InitStart's guard.
	/// </summary>
	IEnumerator Start()
	{
		gameGui = GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
		GameReady_Exit.onClick = ExitOnClick;
		GameReady_Start.onClick = StartOnClick;
		RewardRuleButton.onClick = RewardRuleClick;
		GoodsTeachButton.onClick = GoodsTeachOnClick;
		PetButton.onClick = PetsOnClick;
		PraiseButton.onClick = PraiseOnClick;

		PraiseButton.gameObject.SetActive(false);
		
		m_init = true;
		InitStart();
		yield return new WaitForEndOfFrame();
		
	}

	[HideInInspector]
	public bool NotCheckGoodNum = false;
	
	/// <summary>
	/// Public so the screen can be filled again. The copy from the saved selection happens before
	/// InitGoods reads GameGoodUse, so that order must be kept.
	/// </summary>
	public void InitStart()
	{
		// Looked up again here as well as in Start, so the field is set even when this runs on its
		// own.
		gameGui = GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
		isStart = false;
		if(!m_init)
		{
			return;
		}
		gameGui.gameMusicContronler.PlayEffectSound(48);
		
		// SaveGoodsSelect calls the same helper with these two arrays in the opposite order.
		CTools.ArrayCopy(GlobalGameDate.GameGoodUse,GlobalGameDate.GameEquipGoodLevelSave);
		// Each slot value is a 1-based index into the three timed-item tables (GameTimeGood,
		// GoodTimePrice, GoodsTimeUnLockLevel), and 0 means empty. Values above 3 are cleared. A
		// slot is also cleared when its item is still locked and out of stock: value 2 with
		// GameMaxLevel 15 is below GoodsTimeUnLockLevel[1] = 21, so with GameTimeGood[1] == 0 the
		// slot becomes 0, while with one item in stock it stays.
		for(int i = 0; i < GlobalGameDate.GameGoodUse.Length; i ++)
		{
			if(GlobalGameDate.GameGoodUse[i] > 3)
			{
				GlobalGameDate.GameGoodUse[i] = 0;
			}
			if(GlobalGameDate.GameGoodUse[i] > 0 && GlobalGameDate.GameMaxLevel < GameReadyControler.GoodsTimeUnLockLevel[GlobalGameDate.GameGoodUse[i] - 1] 
			&& GlobalGameDate.GameTimeGood[GlobalGameDate.GameGoodUse[i] - 1] == 0)
			{
				GlobalGameDate.GameGoodUse[i] = 0;
			}
		}
		// Only mode 0 sets the task text; in other modes the label keeps whatever text it already
		// had.
		if(GlobalGameDate.GameMode == 0)
		{
			// TaskTypeShow is read with the 1-based GameLevel minus 1. A type outside 0–30 matches
			// no case and leaves the label unchanged.
			switch(gameTaskInput.TaskTypeShow[GlobalGameDate.GameLevel - 1])
			{
			case 0:
			case 1:
			case 2:
				TaskLabel.text = TaskName[0];	
				break;
			case 3:
			case 4:
			case 5:
				TaskLabel.text = TaskName[0];	
				break;
			case 6:
				TaskLabel.text = TaskName[0];	
				break;
			case 7:
			case 8:
				// Types 7 and 8 subtract 6, so type 8 reads TaskName[2] and type 7 reads
				// TaskName[1].
				TaskLabel.text = TaskName[gameTaskInput.TaskTypeShow[GlobalGameDate.GameLevel - 1] - 6];	
				break;
			case 9:
				TaskLabel.text = TaskName[3];	
				break;
			case 10:
				TaskLabel.text = TaskName[4];	
				break;
			case 11:
			case 12:
			case 13:
			case 14:
			case 15:
			case 16:
			case 17:
			case 18:
				TaskLabel.text = TaskName[5];	
				break;
			case 19:
			case 20:
			case 21:
			case 22:
			case 23:
			case 24:
			case 25:
				TaskLabel.text = TaskName[6];	
				break;
			case 26:
				TaskLabel.text = TaskName[7];	
				break;
			case 27:
				TaskLabel.text = TaskName[7];	
				break;
			case 28:
				TaskLabel.text = TaskName[7];	
				break;	
			case 29:
				TaskLabel.text = TaskName[8];	
				break;
			case 30:
				TaskLabel.text =  TaskName[9];
				break;
				
			}
		}
		// Level 11 with TeachingSaveStep 80 is the item tutorial that CheckTeach starts, so every
		// slot is emptied before the bar is drawn.
		if(GlobalGameDate.GameLevel == 11 && GlobalGameDate.TeachingSaveStep == 80)
		{
			for(int i = 0; i < GlobalGameDate.GameGoodUse.Length; i ++)
			{
				if(GlobalGameDate.GameGoodUse[i] > 0)
				{
					GlobalGameDate.GameGoodUse[i] = 0;
				}
			}
		}
		UILabel_GameLevel.SetNumber(GlobalGameDate.GameLevel);
		
		// This test runs before CheckTeach moves step 7 on to 8, so exit stays hidden for that
		// first tutorial.
		if(GlobalGameDate.IsInTeaching && GlobalGameDate.TeachingForMainMenu == 0 && GlobalGameDate.TeachingStep == 7)
		{
			GameReady_Exit.gameObject.SetActive(false);
		}
		else
		{
			GameReady_Exit.gameObject.SetActive(true);
		}
		
		// GameUsePet is 1-based, while SelectPets takes a 0-based index into the pet tables.
		SelectPets((int)GlobalGameDate.GameUsePet - 1);
		
		InitGoods();
		CheckTeach();
		
		// Shows "0" until the level description request fills Server_Player.mLevelDescInfoList,
		// which RefrashPraiseButton reads.
		UILabel PraiseName  = PraiseButton.GetComponentInChildren<UILabel>();
		if(PraiseName != null)
		{
			PraiseName.text  = "0";
		}
		
		StartCoroutine(Server_Player.Get_LevelDesc(GlobalGameDate.GameLevel,this));
		gameGui.ShowTopData.SetTopDataVisible(2,true);
	}
	
	/// <summary>
	/// Reads the list entry keyed by the current GameLevel, so that entry must exist before this is
	/// called.
	/// </summary>
	public void RefrashPraiseButton()
	{
		UILabel PraiseName  = PraiseButton.GetComponentInChildren<UILabel>();
		if(PraiseName != null)
		{
			PraiseName.text  = Server_Player.mLevelDescInfoList[GlobalGameDate.GameLevel].Count.ToString();
		}
	}
	
	/// <summary>
	/// Disables this screen's buttons before opening the overlay; CheckTeach re-enables them.
	/// GetGoodsIndex(5) looks for id 6 in GoodsIndex, finds it at position 0 and returns 0.
	/// </summary>
	void GoodsTeachOnClick(GameObject button)
	{
		CTools.SetButtonCanOnClick(this.gameObject,false);
		
		GameObject AssetsObj = gameGui.CreateGUIPrefab(47);
		GameGoodsLockControler cs = AssetsObj.GetComponent<GameGoodsLockControler>();
		cs.CobjControler = this.gameObject;
		cs.TypeId = GetGoodsIndex(5);
	}
	
	void RewardRuleClick(GameObject button)
	{
		// Leaves result as it is, so the shared dialog callbacks act on whatever value the last
		// start check stored.
		gameGui.UI_SureBuy(this.gameObject,134,string.Empty,100,"UI_SureDialog_ResultOK","UI_SureDialog_ResultCancel");
	}
	
	void PetsOnClick(GameObject button)
	{
		gameGui.ShowGamePets();
	}
	
	void PraiseOnClick(GameObject button)
	{
		CTools.SetButtonCanOnClick(this.gameObject,false);
		gameGui.ShowTopData.SetButtonCanOnClick(false);
		GameObject AssetsObj = gameGui.CreateGUIPrefab(145);
		GamePraiseControler cs = AssetsObj.GetComponent<GamePraiseControler>();
		cs.CobjControler = this.gameObject;
		
	}
	public static int[] GoodPrice = new int[]{1200,1400,900,1400,700,500};
	/// <summary>
	/// Cost of one timed item, indexed by slot value minus 1; InitGameGoodsBar and StartOnClick add
	/// these up for slots with no stock.
	/// </summary>
	public static int[] GoodTimePrice = new int[]{3500,6000,1500};
	public static int[] PreGoodPrice = new int[]{1200,1400,900,1400,700,500};
	public static int[] PreGoodTimePrice = new int[]{3500,6000,1500};
	/// <summary>
	/// Minimum GameMaxLevel for each timed item; below it, InitStart drops an out-of-stock item
	/// from its slot.
	/// </summary>
	public static int[] GoodsTimeUnLockLevel = new int[]{13,21,10};
	public static string[] CurGoodsSpriteName = new string[]
	{"GameShop_Buy5","GameShop_Buy6","GameShop_Buy7","GameShop_Buy8","GameShop_Buy9","GameShop_Buy10","GameShop_Buy11"
	,"GameShop_Buy12","GameShop_Buy13","GameShop_Buy14","GameEnergy_bg4","GameShop_Buy1","GameShop_Buy2","GameShop_Gold2","GameShop_Buy3","GameShop_Buy18","gqzb-11a","gqzb-12a","gqzb-10a"};
	/// <summary>
	/// GoodsLogic reads entries 0–5 by item index, and StartGameOK reads entries 16–18 for timed
	/// slot values 1–3.
	/// </summary>
	public static string[] CurGoodsShowName = new string[]{
		"积分倍增",
		"地动碎裂",
		"方块流星",
		"激光三行",
		"三竖连连",
		"积分炸弹",
		" 全屏分离",
		"许愿术",
		"大雪崩",
		"加25",
		"小精力瓶",
		"中精力瓶",
		"大精力瓶",
		"金币",
		"银币",
		"抽奖券",
		"即时流星",
		"即时激光",
		"开场+10步",
	};
	//积分倍増 地动碎裂 方块流星 激光三行 三竖连连 积分炸弹 全屏分离 许愿术 大雪崩 加25
	public static int[] GoodsUnLockLevel = new int[6]{35,55,25,45,15,6};
	public static int[] GoodsBarUnLockLevel = new int[3]{3,10,15};
	
	/// <summary>
	/// Maps a grid position to a 1-based item id; GetGoodsIndex does the reverse, and
	/// ShopGoodsOnClick's ItemN names follow GoodsIndex[N-1] minus 1.
	/// </summary>
	public static int[] GoodsIndex = new int[6]{6,5,3,1,4,2};
	/// <summary>
	/// InitItems gives grid cell k the item GoodsTimeIndex[k] minus 1, so cells 0, 1 and 2 show
	/// timed items 2, 0 and 1.
	/// </summary>
	public static int[] GoodsTimeIndex = new int[3]{3,1,2};
	
	/// <summary>
	/// Rows hold three cells, and their count is (GameGood.Length − 3) / 3 rounded up: a length of
	/// 9 gives 2 rows and a length of 10 gives 3. Row 0 reuses the parentItem template, later rows
	/// are clones in the same grid, and row i is placed itemSize × i lower.
	/// </summary>
	public void InitGoods()
	{
		
		InitGameGoodsBar();
		
		// The list is static, so it is cleared here before this screen adds its cells.
		GoodsItem.Clear();
		int allrow = (GlobalGameDate.GameGood.Length - 3) / 3;
		int allcol = (GlobalGameDate.GameGood.Length - 3) % 3;
		if(allcol > 0)
		{
			allrow ++;
		}

		float ITemHeight = parentItem.transform.parent.GetComponent<UIBetterGrid>().itemSize;
		for(int i = 0; i < allrow; i ++)
		{
			GameObject Cobj = null;
			if(i == 0)
			{
				Cobj = parentItem;
			}
			else
			{
				Cobj = Instantiate(parentItem.gameObject) as GameObject;
				Cobj.transform.parent = parentItem.transform.parent;
				Cobj.transform.localScale = CTools.getVector3(1,1,1);
			}
			InitItems(Cobj,i);
			Cobj.transform.localPosition = CTools.getVector3(0,-ITemHeight * i,0);
		}
		
	}
	
	/// <summary>
	/// Cell i of row Index uses the flat index 3 × Index + i. Cells past GameTimeGood.Length are
	/// hidden, so any extra rows show nothing.
	/// </summary>
	private void InitItems(GameObject Cobj, int Index)
	{
		GameReadyGoodsItem LSprite = null;
		for(int i = 0; i < 3; i++)
		{
			LSprite = GetGoodsItem(Cobj,i);
			if(3 * Index + i < GlobalGameDate.GameTimeGood.Length)
			{
				LSprite.Init(GoodsTimeIndex[3 * Index + i] - 1,false,this);
				// The rename keeps the "Good" + i prefix, so GetGoodsItem still finds the cells in
				// rows cloned from this renamed template.
				LSprite.name = "Good" + i + "_" + Index;
				GoodsItem.Add(LSprite);
			}
			else
			{
				LSprite.gameObject.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Returns the first child whose name starts with "Good" + Index, or null when none does.
	/// </summary>
	private GameReadyGoodsItem GetGoodsItem(GameObject Cobj, int Index)
	{
		GameReadyGoodsItem[] LLabel = Cobj.GetComponentsInChildren<GameReadyGoodsItem>();
		for(int i = 0; i < LLabel.Length; i++)
		{
			if(LLabel[i].name.StartsWith("Good" + Index))
			{
				return LLabel[i];
			}
		}
		return null;
	}
	
	/// <summary>
	/// The index comes as a string and is parsed with int.Parse. Matching cells are rebuilt with
	/// the flag true, whereas InitItems and UnLockGoods pass false.
	/// </summary>
	private void RefreshGoodsList(string Index)
	{
		int i = int.Parse(Index);
		for(int j = 0; j < GoodsItem.Count; j++)
		{
			if(GoodsItem[j].ItemIndex == i)
			{
				GoodsItem[j].Init(i,true,this);
			}
		}
	}

	/// <summary>
	/// Static, so it is shared by every instance and outlives the screen object; InitGoods clears
	/// it before filling it.
	/// </summary>
	private static System.Collections.Generic.List<GameReadyGoodsItem> GoodsItem = new System.Collections.Generic.List<GameReadyGoodsItem>();
	
	/// <summary>
	/// Update counts this up to one second; resetting it to 0 in UnLockGoods makes the flash-unlock
	/// check run again.
	/// </summary>
	float showTime = 0f;
	/// <summary>
	/// Rebuilds the matching cells, blocks this screen's clicks and opens the same overlay as
	/// GoodsTeachOnClick. Index 2 looks up id 3, which sits at position 2 of GoodsIndex.
	/// </summary>
	public void UnLockGoods(int Index)
	{
		showTime = 0f;
		for(int i = 0; i < GoodsItem.Count; i++)
		{
			if(GoodsItem[i].ItemIndex == Index)
			{
				GoodsItem[i].Init(Index,false,this);
			}
		}
		CTools.SetButtonCanOnClick(this.gameObject,false);
		
		GameObject AssetsObj = gameGui.CreateGUIPrefab(47);
		GameGoodsLockControler cs = AssetsObj.GetComponent<GameGoodsLockControler>();
		cs.CobjControler = this.gameObject;
		cs.TypeId = GetGoodsIndex(Index);
	}
	
	public void YinbiMoveOver(GameObject CObj)
	{
		GoodsUseMoneyAnim.transform.parent.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Assumes SelectGoodsIcon, SelectGoodsLock and GameGoodUse are at least as long as
	/// GameGoodBarLock. A locked bar slot shows its lock; an open one shows the icon of its
	/// selected item, or nothing when empty.
	/// </summary>
	public void InitGameGoodsBar()
	{
		for(int i = 0; i < GlobalGameDate.GameGoodBarLock.Length; i++)
		{
			if(GlobalGameDate.GameGoodBarLock[i] == 0)
			{
				SelectGoodsIcon[i].gameObject.SetActive(false);
				SelectGoodsLock[i].gameObject.SetActive(true);
			}
			else
			{
				SelectGoodsLock[i].gameObject.SetActive(false);
				if(GlobalGameDate.GameGoodUse[i] > 0)
				{
					SelectGoodsIcon[i].gameObject.SetActive(true);
					SelectGoodsIcon[i].spriteName = CurGoodsSpriteName[GlobalGameDate.GameGoodUse[i] - 1];	
				}
				else
				{
					SelectGoodsIcon[i].gameObject.SetActive(false);
				}
			}
		}
		// Sums the price of each selected timed item with no stock, the same amount StartOnClick
		// charges. Slots {1,3,0} with stock {0,2,0} add only GoodTimePrice[0] = 3500.
		int UseAll = 0;
		for(int i = 0; i < GlobalGameDate.GameGoodUse.Length; i++)
		{
			if(GlobalGameDate.GameGoodUse[i] > 0 && GlobalGameDate.GameTimeGood[GlobalGameDate.GameGoodUse[i] - 1] == 0)
			{
				UseAll += GoodTimePrice[GlobalGameDate.GameGoodUse[i] - 1];	
			}
		}
		
		GoodsUseMoney.text = UseAll.ToString();
	}
	
	/// <summary>
	/// Returns the position of id Index + 1 in GoodsIndex. When the id is missing it also returns
	/// 0, the same value as a real match for Index 5.
	/// </summary>
	public static int GetGoodsIndex(int Index)
	{
		for(int i = 0; i < GoodsIndex.Length ; i ++)
		{
			if(GoodsIndex[i] == Index + 1)
			{
				return i;		
			}
		}
		return 0;
	}
	
	public void SaveGoodsSelect()
	{
		CTools.ArrayCopy(GlobalGameDate.GameEquipGoodLevelSave,GlobalGameDate.GameGoodUse);
	}
	
	
	private static int[] GoodSave1 = new int[100];
	private static int[] GoodSave2 = new int[100];
	private static int[] GoodSave3 = new int[100];
	
	public static float[] PetPro = new float[]{0.01f,0.01f,
												0.05f,0.05f,0.05f,0.05f,0.05f,0.05f,0.05f,0.05f,0.05f,0.05f,0.1f,0.1f,0.05f,0.05f,0.1f,0.1f,0.15f,0.15f};
	public static float[] PetProUp = new float[]{0.01f,0.01f,0.01f,0.01f,0.01f,0.01f,0.02f,0.02f,0.02f,0.02f,
		0.015f,0.015f,0.03f,0.03f,0.025f,0.025f,0.03f,0.03f,0.035f,0.035f,
	};
	
	
	
	public static int[] PetsProType = new int[]{0,1,
		4,5,2,4,2,3,4,5,0,1,2,3,0,1,4,5,4,5
	};

	public static int[] EnergyAddNum = new int[3]{1,5,40};

	public static string[] PetsName = new string[10]{
		"哈士奇",
		"乐乐熊猫",
		
		"冲刺蜗牛",
		"问天猴",
		"咪哒兔",
		"冰泉鹿",
		"疾电灵猫",
		"流星天马",
		"松风狐",
		"机器之心",
	};
	
	public static string[] PetsIcon = new string[10]{
		"PetIcon1",
		"PetIcon2",
		"PetIcon3",
		"PetIcon4",
		"PetIcon5",
		"PetIcon6",
		"PetIcon7",
		"PetIcon8",
		"PetIcon9",
		"PetIcon10",
	};
	
	public static int[] PetsStarLevel = new int[10]
	{
		4,4,
		4,3,3,3,2,2,2,1,
	};
	
	public static int[] PrePetsPrice = 
		new int[10]{58,58,
58,88,88,88,118,118,118,188,
	};
	public static int[] PetsPrice = 
		new int[10]{58,58,
58,88,88,88,118,118,118,188,
	};
	
	public static int[] PetsUnLockSkillLevel = new int[10]
	{
		1,1,10,6,6,6,4,4,4,1
	};	
	
	
	public static string[] PetsSkill = new string[10]
	{
		"技能效果:降低所有宠物购买价格",
		"技能效果:降低所有宠物升级价格",
		"技能效果:闪电战开场时，有概率召唤已出战宠物之外的一个宠物",
		"技能效果:闯关模式步骤+5或时间+15",
		"技能效果:连击奖励的时间加倍",
		"技能效果:闯关三星或闪电战达到最高成绩时有一定概率获得抽奖券",
		"技能效果:闪电战狂乱模式获得的得分x2",
		"技能效果:道具“方块流星”和“即时流星”触发时，流星数量增加",
		"技能效果:闪电战中触发“积分炸弹”，得分=基础得分X触发数量",
		"技能效果:闪电战道具方块触发时有一定概率再次触发一次",
		

	};
	
	/// <summary>
	/// Index is 0-based, but the pet model shown is chosen from GameUsePet. The level-up marker is
	/// hidden from level 10 up.
	/// </summary>
	public void SelectPets(int Index)
	{
		PetName.text = PetsName[Index];
		PetStar.spriteName = "cw-" + PetsStarLevel[Index] + "a";
		PetLevel.SetNumber((int)GlobalGameDate.GamePetsLevel[Index]);
		
		for(int i = 0; i < PetsObj.Length; i++)
		{
			if((int)GlobalGameDate.GameUsePet == i + 1)
			{
				PetsObj[i].SetActive(true);
			}
			else
			{
				PetsObj[i].SetActive(false);
			}
		}
		
		// Picks a random press animation each time a pet is shown.
		int TempNum = Random.Range(0,PetShowAnim.anim_pressArray.Length);
		PetShowAnim.setPressArrayState(PetShowAnim.anim_pressArray[TempNum]);
		
		if((int)GlobalGameDate.GamePetsLevel[Index] >= 10)
		{
			PetCanLevel.SetActive(false);
		}
		else
		{
			PetCanLevel.SetActive(true);
		}
		// Ends holding the highest index of an owned pet, or 0 when none is owned. With pets owned
		// at indices 0 and 3 and GameUsePet 2, 3 > 1, so the add marker replaces the pet
		// animation.
		int TempDate = 0;
		for(int i = 0; i < GlobalGameDate.GamePets.Length; i++)
		{
			if((int)GlobalGameDate.GamePets[i] > 0)
			{
				TempDate = i;	
			}
		}
		if(TempDate > (int)GlobalGameDate.GameUsePet - 1)
		{
			PetShowAnim.gameObject.SetActive(false);
			PetCanAdd.SetActive(true);
			
		}
		else
		{
			PetShowAnim.gameObject.SetActive(true);
			PetCanAdd.SetActive(false);
		}
		
	}

	/// <summary>
	/// Tutorial state machine. The else-if chain moves at most one step per frame. The main-menu
	/// tutorial (TeachingForMainMenu 0) uses steps 8–11; the level-11 item tutorial uses 5, 6, 10,
	/// 15, 20, 25 and 30–55. StartOnClick, ShopGoodsOnClick and UseGoodOverOK fill in the steps
	/// that need a click.
	/// </summary>
	void LateUpdate()
	{
		if(GlobalGameDate.IsInTeaching && GlobalGameDate.TeachingForMainMenu == 0 && GlobalGameDate.TeachingStep == 8
		&& TeachObj.AnimBg.isNormal())
		{
			GlobalGameDate.TeachingStep = 9;
			TeachObj.Anim.gameObject.SetActive(true);
			TeachObj.Anim.transform.localPosition = CTools.getVector3(51,-616,0);
			TeachObj.TextShow.gameObject.SetActive(false);
		}
		else if(GlobalGameDate.IsInTeaching && GlobalGameDate.TeachingForMainMenu == 0 && GlobalGameDate.TeachingStep == 10
		&& TeachObj.AnimBg.isNormal())
		{
			GlobalGameDate.TeachingStep = 11;
			TeachObj.gameObject.SetActive(false);
			// Clearing isCanPress lets the StartOnClick call below get past its guard, and step 11
			// is the value that lets it pass the tutorial gate.
			isCanPress = 0 ;
			StartOnClick(null);
			
		}
		else if(GlobalGameDate.GameLevel == 11 && GlobalGameDate.IsInTeaching && GlobalGameDate.TeachingSaveStep == 80 && 
		 GlobalGameDate.TeachingStep == 5 && !TeachObj.GetMove())
		{
			GlobalGameDate.TeachingStep = 6;
			TeachObj.AnimBg.gameObject.SetActive(true);
			TeachObj.PetAnim.gameObject.SetActive(true);
		}
		else if(GlobalGameDate.GameLevel == 11 && GlobalGameDate.IsInTeaching && GlobalGameDate.TeachingSaveStep == 80 && 
		 GlobalGameDate.TeachingStep == 6 && TeachObj.AnimBg.isNormal())
		{
			GlobalGameDate.TeachingStep = 10 ;
			TeachObj.Anim.gameObject.SetActive(true);
		}
		else if(GlobalGameDate.GameLevel == 11 && GlobalGameDate.IsInTeaching && GlobalGameDate.TeachingSaveStep == 80 && 
		 GlobalGameDate.TeachingStep == 15 && TeachObj.AnimBg.isNormal())
		{
			GlobalGameDate.TeachingStep = 20 ;
			TeachObj.SetTeachDisAppear();	
		}
		else if(GlobalGameDate.GameLevel == 11 && GlobalGameDate.IsInTeaching && GlobalGameDate.TeachingSaveStep == 80 && 
		 GlobalGameDate.TeachingStep == 20 && TeachObj.GetTeachType() == 0)
		{
			// Runs the item logic for index 5. With no stock left the tutorial ends and is saved
			// with step 105; otherwise it waits at step 25 for UseGoodOverOK.
			GoodsLogic(5);
			if((int)GlobalGameDate.GameGood[5] <= 0)
			{
				GlobalGameDate.TeachingStep = 60 ;
				GlobalGameDate.IsInTeaching = false;
				Destroy(TeachObj.gameObject);
				TeachObj = null;
				GlobalGameDate.TeachingSaveStep = 105;
				GlobalGameDate.SaveTeach();	
			}
			else
			{
				GlobalGameDate.TeachingStep = 25;
				Destroy(TeachObj.gameObject);
				TeachObj = null;
			}
		}
		else if(GlobalGameDate.GameLevel == 11 && GlobalGameDate.IsInTeaching && GlobalGameDate.TeachingSaveStep == 80 && 
		 GlobalGameDate.TeachingStep == 30 && !TeachObj.GetMove())
		{
			TeachObj.AnimBg.gameObject.SetActive(true);
			TeachObj.AnimBg.setPressState();
			GlobalGameDate.TeachingStep = 35;
		}
		else if(GlobalGameDate.GameLevel == 11 && GlobalGameDate.IsInTeaching && GlobalGameDate.TeachingSaveStep == 80 && 
		 GlobalGameDate.TeachingStep == 35 && TeachObj.AnimBg.isNormal())
		{
			TeachObj.Anim.transform.localPosition = CTools.getVector3(60,-620,0);
			TeachObj.Anim.gameObject.SetActive(true);
			GlobalGameDate.TeachingStep = 40;
		}
		else if(GlobalGameDate.GameLevel == 11 && GlobalGameDate.IsInTeaching && GlobalGameDate.TeachingSaveStep == 80 && 
		 GlobalGameDate.TeachingStep == 45 && TeachObj.AnimBg.isNormal())
		{
			TeachObj.SetTeachDisAppear();	
			GlobalGameDate.TeachingStep = 50;
		}
		else if(GlobalGameDate.GameLevel == 11 && GlobalGameDate.IsInTeaching && GlobalGameDate.TeachingSaveStep == 80 && 
		 GlobalGameDate.TeachingStep == 50 && !TeachObj.GetMove())
		{
			GlobalGameDate.TeachingStep = 55 ;
			Destroy(TeachObj.gameObject);
			// IsInTeaching is cleared before StartOnClick so the tutorial gate there is skipped.
			GlobalGameDate.IsInTeaching = false;
			GlobalGameDate.TeachingSaveStep = 85;
			GlobalGameDate.SaveTeach();	
			StartOnClick(null);
		}
	}

	
	// Update is called once per frame
	void Update () 
	{
		if(Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Home))
		{
			if(CTools.GetCanOnClick(GameReady_Exit))
			{
				ExitOnClick(null);
			}
		}
		
		// Stops counting once it reaches 1, so the unlock check runs once per reset. At about
		// 0.016 s per frame it fires after roughly 63 frames.
		if(showTime < 1)
		{
			showTime += Time.deltaTime;
			if(showTime >= 1 && GlobalGameDate.GameFlashLock == 0 && GlobalGameDate.GameMaxLevel >= 9)
			{
				//打开
				GlobalGameDate.GameFlashLock = 1;
				GlobalGameDate.SaveLevel();
			}
			else
			{
				
			}
		}
	}
	#region 开始按钮
	/// <summary>
	/// Cleared in InitStart and StartGameOK, and set true only on the path that closes this screen
	/// and goes to the map.
	/// </summary>
	bool isStart = false;
	private int GoodNotEnoughIndex;
	private int GoodNotEnoughUseGold;
	/// <summary>
	/// Tells the shared dialog callbacks what to do: 1 means not enough silver, 2 means not enough
	/// energy, and 0 means no action.
	/// </summary>
	private int result;
	/// <summary>
	/// Holds the slot values of up to three selected timed items that have no stock, filled by
	/// StartOnClick.
	/// </summary>
	private int[] GoodNotEnough = new int[3];
	
	/// <summary>
	/// Plays the press effect on the object it is given, replacing the first flash particle with
	/// the second one.
	/// </summary>
	void StartGameInit(GameObject CObj)
	{
		gameGui.gameMusicContronler.PlayEffectSound(12);
		UIAnimationButton cs = CObj.GetComponent<UIAnimationButton>();
		cs.setPressState();
		if(JingliFlashParticleObj1 != null)
		{
			Destroy(JingliFlashParticleObj1);
		}
		GameObject m1 = CreatObj(JingliFlashParticle2,0.0f,0.0f,0.0f,CObj.transform);
	}
	
	/// <summary>
	/// Commits the start. When the main-menu tutorial is still open it is closed and saved as done,
	/// which needs TeachObj to exist. Pending win rewards are applied only when FromGameRun is 2 or
	/// more, and items and energy are then used up and saved.
	/// </summary>
	void StartGameOK(GameObject CObj)
	{
		if(GlobalGameDate.TeachingForMainMenu == 0)
		{
			Destroy(TeachObj.gameObject);
			TeachObj = null;	
		
			GlobalGameDate.TeachingForMainMenu = 125 ;
			GlobalGameDate.TeachingSaveStep = 160;
			GlobalGameDate.IsInTeaching = false;
			GlobalGameDate.TeachingStep = 0;
			GlobalGameDate.SaveTeach();
		}
		gameGui.gameMusicContronler.BGMusicPause();
		for(int i = 0; i < GameRunControler.SaveGoodShow.Length; i ++)
		{
			GameRunControler.SaveGoodShow[i] = 0;
		}
		
		if(FromGameRun >= 2)
		{
			GlobalGameDate.GameNextLevel = false;
			if(GameWinControler.GameWin_GetMoney > 0)
			{
				GlobalGameDate.Game_Gold += GameWinControler.GameWin_GetMoney;
				GlobalGameDate.Count_Silver += GameWinControler.GameWin_GetMoney;
				GlobalGameDate.SaveGold();
				GameWinControler.GameWin_GetMoney = 0;
				// Analytics events are sent only for players under both thresholds scaled by
				// BuyGoldTimes + 1: with BuyGoldTimes 0, that is 1000 crystal or 250000 gold.
				if(GlobalGameDate.Game_Crystal <= 1000 * (GlobalGameDate.BuyGoldTimes + 1) || GlobalGameDate.Game_Gold <= 250000* (GlobalGameDate.BuyGoldTimes + 1))
                {
					GameTalkingData.getInstance().OnEvent("GetSilver","SilverNum",GameWinControler.GameWin_GetMoney,"SilverType","过关获得");
                }
                
			}
			if(GameWinControler.GameWin_GetExp > 0)
			{
				GlobalGameDate.GameCurExp += GameWinControler.GameWin_GetExp;
				GameWinControler.GameWin_GetExp = 0;
				
				// Levels up as many times as the experience covers; each SetLevel call must lower
				// GameCurExp or raise GetMaxExp, or this loop does not end.
				while(GlobalGameDate.GameCurExp >= GlobalGameDate.GetMaxExp(GlobalGameDate.GameHeroLevel))
				{
					GlobalGameDate.SetLevel();
				}
				GlobalGameDate.SaveGold();
			}
			if(GameWinControler.GameWin_GetJingli > 0)
			{
				int lastjingli = GlobalGameDate.GameEnergy;
				GlobalGameDate.GameEnergy += GameWinControler.GameWin_GetJingli;
				// Energy earned from a win is capped at 40.
				if(GlobalGameDate.GameEnergy >=40)
				{
					GlobalGameDate.GameEnergy = 40;
				}
				GameWinControler.GameWin_GetJingli = 0;
				GlobalGameDate.SaveGold();
			}
			if(GameWinControler.GameWin_GetHonor > 0)
			{
				GlobalGameDate.GameHonors += GameWinControler.GameWin_GetHonor;
				GlobalGameDate.TaskCount(15,GameWinControler.GameWin_GetHonor);
				GameWinControler.GameWin_GetHonor = 0;
				GlobalGameDate.SaveLevel();
			}
			
			
			// GameLevel − 2 is the level before the current one. Lock values 3, 5 and 7 become 4,
			// 6 and 8 with 1, 2 and 3 stars, and GameStars grows by the difference: lock 5 with
			// one star before gives 2 stars and adds 1.
			if(GlobalGameDate.GameLevel - 2 >= 0)
			{
				int GetStar = GlobalGameDate.GameLevelStar[GlobalGameDate.GameLevel - 2];
				if((int)GlobalGameDate.GameLevelLock[GlobalGameDate.GameLevel - 2] == 3)
				{
					GlobalGameDate.GameLevelLock[GlobalGameDate.GameLevel - 2] = 4;
					GlobalGameDate.GameLevelStar[GlobalGameDate.GameLevel - 2] = 1;
					GlobalGameDate.GameStars += (GlobalGameDate.GameLevelStar[GlobalGameDate.GameLevel - 2] - GetStar);
				}
				else if((int)GlobalGameDate.GameLevelLock[GlobalGameDate.GameLevel - 2] == 5)
				{
					GlobalGameDate.GameLevelLock[GlobalGameDate.GameLevel - 2] = 6;
					GlobalGameDate.GameLevelStar[GlobalGameDate.GameLevel - 2] = 2;
					GlobalGameDate.GameStars += (GlobalGameDate.GameLevelStar[GlobalGameDate.GameLevel - 2] - GetStar);
				}
				else if((int)GlobalGameDate.GameLevelLock[GlobalGameDate.GameLevel - 2] == 7)
				{
					GlobalGameDate.GameLevelLock[GlobalGameDate.GameLevel - 2] = 8;
					GlobalGameDate.GameLevelStar[GlobalGameDate.GameLevel - 2] = 3;
					GlobalGameDate.GameStars += (GlobalGameDate.GameLevelStar[GlobalGameDate.GameLevel - 2] - GetStar);
				}
			}

			// The first pass of the current level marks its lock as 2; at levels 10, 25, 40, 55
			// and 70 it also opens the matching GameLevelLockIsOpen entry.
			if(GlobalGameDate.GameLevelLock[GlobalGameDate.GameLevel - 1] < 2)
			{
				int LastLevel = GlobalGameDate.GameLevel;
				if(LastLevel == 10 || LastLevel == 25 || LastLevel == 40 || LastLevel == 55 || LastLevel == 70)
				{
					UpdateLevelLockObj(LastLevel);
				}
				GlobalGameDate.GameLevelLock[GlobalGameDate.GameLevel - 1] = 2;
				GlobalGameDate.SaveLevel();
			}
		}
		// Uses the same mode and level test as StartOnClick, so only items that were checked there
		// are used up. Each one used is recorded in SaveGoodShow under its slot.
		if(GlobalGameDate.GameMode != 2 && GlobalGameDate.GameMode != 3 && GlobalGameDate.GameLevel >= 4)
		{
			//保存道具减少
			for(int i = 0; i < GlobalGameDate.GameGoodUse.Length; i ++)
			{
				if(GlobalGameDate.GameGoodUse[i] > 0 && GlobalGameDate.GameTimeGood[(int)GlobalGameDate.GameGoodUse[i] - 1] > 0)
				{
					GlobalGameDate.GameTimeGood[GlobalGameDate.GameGoodUse[i] - 1] --;
					GameRunControler.SaveGoodShow[i] = GlobalGameDate.GameGoodUse[i];
					GlobalGameDate.Count_GoodsNum ++;
					if(GlobalGameDate.Game_Crystal <= 1000 * (GlobalGameDate.BuyGoldTimes + 1) || GlobalGameDate.Game_Gold <= 250000* (GlobalGameDate.BuyGoldTimes + 1))
                	{
						GameTalkingData.getInstance().OnUse(CurGoodsShowName[16 + GlobalGameDate.GameGoodUse[i] - 1],1);
						GameTalkingData.getInstance().AddDic("GoodName", CurGoodsShowName[16 + GlobalGameDate.GameGoodUse[i] - 1]);
                		GameTalkingData.getInstance().AddDic("GoodNum", 1);
						if(GlobalGameDate.GameMatch > 0)
						{
							GameTalkingData.getInstance().AddDic("UseLevel", "宝石周赛");
						}
						else if(GlobalGameDate.GameMode == 1)
						{
							GameTalkingData.getInstance().AddDic("UseLevel", "闪电战");
						}
						else
						{
                			GameTalkingData.getInstance().AddDic("UseLevel", "第" + GlobalGameDate.GameLevel + "关");	
						}
	                    GameTalkingData.getInstance().OnEvent("UseGood");
                		
                	}
				}
			}
		}
		
		if(GlobalGameDate.Game_Crystal <= 1000 * (GlobalGameDate.BuyGoldTimes + 1) || GlobalGameDate.Game_Gold <= 250000 * (GlobalGameDate.BuyGoldTimes + 1))
        {
			for(int i = 0; i < GlobalGameDate.GamePets.Length; i ++)
			{
				if((int)GlobalGameDate.GameUsePet == i + 1)
				{
					GameTalkingData.getInstance().OnUse(PetsName[i],1);
				}
			}
		}
		
		// Outside matches a start costs 5 energy unless energy is unlimited, and the task counter
		// gets 5 either way; energy is clamped at 0.
		if(GlobalGameDate.GameMatch == 0)
		{
			if(GlobalGameDate.GameUnlimitedEnergy == 0)
			{
				GlobalGameDate.GameEnergy -= 5;
			}
			GlobalGameDate.TaskCount(12,5);
			if(GlobalGameDate.GameEnergy <= 0)
			{
				GlobalGameDate.GameEnergy = 0;
			}
		}
		GlobalGameDate.SaveGold();
		
		GlobalGameDate.SaveGoods();
		isStart = false;
		// A start from a running game goes straight to the load screen. A start from the map first
		// closes this screen, marks isStart and re-inits the map.
		if(FromGameRun > 0)
		{
			gameGui.ShowGameLoad();
			GameLoadGameRun.LoadType = 0;
			CTools.CreatObj(CloudShow,0,0,1100,gameGui.GUIParent);	
		}
		else
		{
			isStart = true;
			gameGui.CloseGameReady();
			GameLoadGameRun.LoadType = 0;
			if(mapControler != null)
			{
				mapControler.SetMInit();
			}
			gameGui.ShowGameLoad();
			CTools.CreatObj(CloudShow,0,0,1100,gameGui.GUIParent);	
		}
	}
	
	void UpdateLevelLockObj(int Index)
	{
		switch(Index)
		{
			case 10:
				GlobalGameDate.GameLevelLockIsOpen[0] = 1;
				break;
			case 25:
				GlobalGameDate.GameLevelLockIsOpen[1] = 1;
				break;
			case 40:
				GlobalGameDate.GameLevelLockIsOpen[2] = 1;
				break;
			case 55:
				GlobalGameDate.GameLevelLockIsOpen[3] = 1;
				break;
			case 70:
				GlobalGameDate.GameLevelLockIsOpen[4] = 1;
				break;
				
		}
	}
	
	void GameRunShowOK(GameObject Cobject)
	{
		gameGui.CloseGameReady();
		
	}
	
	void GameRunLoad(GameObject Cobject)
	{
		if(gameRun != null)
		{
			gameRun.GameOverCancel(null);
		}
	}
	
	/// <summary>
	/// During a tutorial this only nudges the hint animation; otherwise it blocks further presses
	/// and shows the map.
	/// </summary>
	void ExitOnClick(GameObject button)
	{
		
		if(GlobalGameDate.IsInTeaching)
		{
			if(mapControler != null && TeachObj != null && TeachObj.Anim.curAnimName == TeachObj.Anim.anim_normal)
			{
				TeachObj.Anim.setNormalState1();	
			}
		}
		else
		{
			isCanPress = 1;
			gameGui.ShowGameMap(true,true);
		}
	}
	
	/// <summary>
	/// Blocks further presses and runs the normal close path.
	/// </summary>
	public void ExitNow()
	{
		isCanPress = 1;
		Close(null);
	}
	
	/// <summary>
	/// Re-enables the colliders and buttons that the overlays disabled. Step 7 of the main-menu
	/// tutorial advances to 8 with a hint overlay, and level 11 at save step 80 starts the item
	/// tutorial at step 5.
	/// </summary>
	public void CheckTeach()
	{
		CTools.SetBoxCollider(this.gameObject,true);
		CTools.SetButtonCanOnClick(this.gameObject,true);
		if(GlobalGameDate.IsInTeaching && GlobalGameDate.TeachingForMainMenu == 0 && GlobalGameDate.TeachingStep == 7)
		{
			GameTalkingData.getInstance().OnEvent("GameTeachStep","TeachStep","6");
			
			GlobalGameDate.TeachingStep = 8;
			GameObject Obj = gameGui.CreateGUIPrefabNoInList(33);
			TeachObj = Obj.GetComponent<GameTileTeachControler>();
			TeachObj.TextShow.text = "[520f0f]点击[-][ff0000]“开始”[-][520f0f]进入游戏，\n让我们一起冒险吧！[-]";
			TeachObj.bg1.transform.localPosition = CTools.getVector3(0,-473,0);
			TeachObj.PetAnim.gameObject.SetActive(false);
			TeachObj.Anim.gameObject.SetActive(false);
			TeachObj.TextShow.gameObject.SetActive(false);
			TeachObj.AnimBg.setPressState();
			
		}
		if(GlobalGameDate.GameLevel == 11 && GlobalGameDate.TeachingSaveStep == 80)
		{
			GlobalGameDate.IsInTeaching = true;
			GlobalGameDate.TeachingStep = 5;
			GameObject Obj = gameGui.CreateGUIPrefabNoInList(94);
			TeachObj = Obj.GetComponent<GameTileTeachControler>();
			TeachObj.SetMoveUISprite(CTools.getVector3(0,875,0),CTools.getVector3(0,-700,0),1500,CTools.getVector3(0f,270f,0f),CTools.getVector3(0f,-50f,0f),1500);
			
			GameTalkingData.getInstance().OnEvent("GameTeachStep","TeachStep","44");
		}
	}
	
	/// <summary>
	/// While a tutorial runs, only step 9, level-11 step 40 and step 11 get past this gate. The
	/// first two set isCanPress to -1 so the guard below returns, and the real start comes later
	/// from LateUpdate.
	/// </summary>
	public void StartOnClick(GameObject button)
	{
		if(GlobalGameDate.IsInTeaching)
		{
			if(GlobalGameDate.IsInTeaching && GlobalGameDate.TeachingForMainMenu == 0 && GlobalGameDate.TeachingStep == 9)
			{
				GlobalGameDate.TeachingStep = 10;
				isCanPress = -1;
				TeachObj.Anim.gameObject.SetActive(false);
				TeachObj.TextShow.gameObject.SetActive(false);
				TeachObj.AnimBg.setPressState1();
			}
			else if(GlobalGameDate.GameLevel == 11 && GlobalGameDate.IsInTeaching && GlobalGameDate.TeachingSaveStep == 80 && 
		 	GlobalGameDate.TeachingStep == 40 )
			{
				GlobalGameDate.TeachingStep = 45;
				isCanPress = -1;
				TeachObj.Anim.gameObject.SetActive(false);
				TeachObj.AnimBg.setPressState1();
			}
			else if(GlobalGameDate.TeachingStep == 11)
			{
			}
			else
			{
				return;	
			}
		}
		
		if(isCanPress != 0)
		{
			return;
		}
		
		// The energy check applies in every mode, matches included; below 5 it opens the buy
		// dialog with result 2.
		if(GlobalGameDate.GameEnergy < 5)
		{
			result = 2;
			gameGui.UI_SureBuy(this.gameObject,50,"精力不足！是否购买？",100,"UI_SureDialog_ResultOK","UI_SureDialog_ResultCancel");
			return;
		}
		
		
		GoodNotEnoughIndex = 0;
		GoodNotEnoughUseGold = 0;
		for(int i = 0; i < GoodNotEnough.Length; i ++)
		{
			GoodNotEnough[i] = 0;
		}
		//判断道具是否够使用
		if(GlobalGameDate.GameMode != 2 && GlobalGameDate.GameMode != 3 && GlobalGameDate.GameLevel >= 4)
		{
			for(int i = 0; i < GlobalGameDate.GameGoodUse.Length; i ++)
			{
				if(GlobalGameDate.GameGoodUse[i] > 0 && GlobalGameDate.GameTimeGood[(int)GlobalGameDate.GameGoodUse[i] - 1] == 0)
				{
					GoodNotEnough[GoodNotEnoughIndex] = GlobalGameDate.GameGoodUse[i] ;
					GoodNotEnoughIndex ++;
					GoodNotEnoughUseGold += GameReadyControler.GoodTimePrice[GlobalGameDate.GameGoodUse[i] - 1];
				}
			}
		}
		
		//如果道具不够使用
		if(GoodNotEnoughIndex > 0 && !NotCheckGoodNum)
		{
			// When silver covers the cost, one unit of each missing item is bought, so the stock
			// StartGameOK takes away is there. Otherwise the silver dialog opens with result 1 and
			// a changed "No" sprite.
			if(GlobalGameDate.Game_Gold >= GoodNotEnoughUseGold)
			{
				GlobalGameDate.Game_Gold -= GoodNotEnoughUseGold;
				GameTalkingData.getInstance().OnEvent("UseSilver","SilverNum",GoodNotEnoughUseGold,"SilverType","道具不足");
				
				for(int i = 0; i < GoodNotEnough.Length; i ++)
				{
					if(GoodNotEnough[i] > 0)
					{
						GlobalGameDate.GameTimeGood[GoodNotEnough[i] - 1] ++;	
					}	
				}	
			}
			else
			{
				result = 1;
				gameGui.ShowTopData.SetButtonCanOnClick(false);
				GameObject CObj = gameGui.UI_SureBuy(this.gameObject,50,"银币不足！是否购买？",100,"UI_SureDialog_ResultOK","UI_SureDialog_ResultCancel");
				DialogText cs = CObj.GetComponent<DialogText>();
				UISprite[] LSprite = cs.UIEvent_no.GetComponentsInChildren<UISprite>();
				for(int i = 0; i < LSprite.Length; i++)
				{
					if(LSprite[i].name == "NoSprite")
					{
						LSprite[i].spriteName = "GoodLock_64";
						LSprite[i].SetRect(0,0,164,46);
						LSprite[i].transform.localPosition = CTools.getVector3(0,0,0);
					}
				}
				return;
			}
		}
		else
		{
			
			// Reached with NotCheckGoodNum set or nothing missing. Items with no stock are then
			// not used, because StartGameOK only takes items whose stock is above 0.
			GoodNotEnoughUseGold = 0;
		}
		
		NotCheckGoodNum = false;
		if(GoodNotEnoughUseGold > 0)//银币-
		{
			GoodsUseMoneyAnim.text = "银币-" + GoodNotEnoughUseGold;
			GoodsUseMoneyAnim.transform.parent.gameObject.SetActive(true);
		}
		// Blocks further presses until this screen is set up again.
		isCanPress = -1;
		if(GlobalGameDate.GameMatch > 0)
		{
			//比赛
			StartGameOK(null);
		}
		else
		{
			
			// The top-left corner of the screen at depth 1100 becomes the start point of the
			// flash, which moves to 30 units left of the energy sprite.
			Vector3 TempV3 = gameGui.UICamera.ScreenToWorldPoint(CTools.getVector3(0,Screen.height,1100));
			
			GameObject FlashObj = CreatObj(JingliFlash,TempV3.x,TempV3.y,TempV3.z,gameGui.GUIParent);
			MoveObject FlashMove = FlashObj.GetComponent<MoveObject>();
			FlashMove.SetVector(CTools.getVector3(SpJingli.gameObject.transform.position.x - 30,SpJingli.gameObject.transform.position.y,SpJingli.gameObject.transform.position.z));
			FlashMove.isMove = true;
			JingliFlashParticleObj1  = CreatObj(JingliFlashParticle1,0.0f,0.0f,0.0f,FlashObj.transform);
		}
	}
	
	/// <summary>
	/// A silver shortage opens shop page 1. An energy shortage closes this screen through ExitNow
	/// before opening shop page 2. result is then cleared.
	/// </summary>
	void UI_SureDialog_ResultOK()
	{
		CTools.SetBoxCollider(this.gameObject,true);
		if(result == 1)
		{
			//银币不足
			gameGui.ShowGameGlodSliverShop(1);
		}
		else if(result == 2)
		{
			//精力不足
			ExitNow();
			gameGui.ShowGameGlodSliverShop(2);
			
		}
		
		result = 0;
	}
	
	/// <summary>
	/// Re-enables the top bar buttons that the silver branch turned off. On a silver shortage it
	/// retries with NotCheckGoodNum set, so the level starts without the missing items.
	/// </summary>
	void UI_SureDialog_ResultCancel()
	{
		gameGui.ShowTopData.SetButtonCanOnClick(true);
		CTools.SetBoxCollider(this.gameObject,true);
		if(result == 1)
		{
			NotCheckGoodNum = true;
			StartOnClick(null);
		}
		else
		{
		}
		result = 0;
		
	}
	#endregion
	#region 道具按钮
	
	/// <summary>
	/// Moves the level-11 tutorial from step 25 to 30 and creates a new overlay whose sprite moves
	/// in; LateUpdate waits for that move to finish at step 30.
	/// </summary>
	void UseGoodOverOK(GameObject CObj)
	{
		if(GlobalGameDate.GameLevel == 11 && GlobalGameDate.IsInTeaching && GlobalGameDate.TeachingSaveStep == 80 && 
		 GlobalGameDate.TeachingStep == 25)
		{
			GlobalGameDate.TeachingStep = 30;
			GameObject Obj = gameGui.CreateGUIPrefabNoInList(33);
			TeachObj = Obj.GetComponent<GameTileTeachControler>();
			TeachObj.bg1.transform.localPosition = CTools.getVector3(0,-500,0);
			TeachObj.PetAnim.gameObject.SetActive(false);
			TeachObj.Anim.gameObject.SetActive(false);
			TeachObj.TextShow.gameObject.SetActive(false);
			TeachObj.AnimBg.gameObject.SetActive(false);
			TeachObj.SetMoveUISprite(CTools.getVector3(0,875,0),CTools.getVector3(0,-700,0),
			3000,CTools.getVector3(0f,-400,0f),CTools.getVector3(0f,-700f,0f),1500);
			GameTalkingData.getInstance().OnEvent("GameTeachStep","TeachStep","45");
		}
	}
	
	/// <summary>
	/// Does nothing for a locked item. Modes 2 and 3, and mode 0 below level 4, show a notice with
	/// result 0, so the dialog callbacks only re-enable input. An unlocked item that is in stock
	/// but not equipped returns; otherwise the buy panel opens.
	/// </summary>
	void GoodsLogic(int Index)
	{
		if(GlobalGameDate.GameGoodLock[Index] == 0)
		{
			return;
		}
		
		if(GlobalGameDate.GameMode == 2 || GlobalGameDate.GameMode == 3 || 
			(GlobalGameDate.GameMode == 0 && GlobalGameDate.GameLevel < 4))
		{
			result = 0;
			gameGui.UI_SureBuy(this.gameObject,28,"亲！本关无法携带该道具哦！",100,"UI_SureDialog_ResultOK","UI_SureDialog_ResultCancel");
			return;
		}
		
		if(GlobalGameDate.GameGoodLock[Index] > 0 && GlobalGameDate.GameGood[Index] > 0 && !GlobalGameDate.CheckIsEquip(Index + 1))
		{
			return;
		}
		
		if(GlobalGameDate.GameGoodLock[Index] > 0)
		{
			CTools.SetButtonCanOnClick(this.gameObject,false);
			
			GameObject AssetsObj = gameGui.CreateGUIPrefab(29);
			
			GameShopBuyControler cs = AssetsObj.GetComponent<GameShopBuyControler>();
			cs.ShopControler = null;
			cs.ReadyControler = this;
			cs.GoodName.text = CurGoodsShowName[Index];
			cs.BuyPrice = GameReadyControler.GoodPrice[Index];
			// The icon name is offset by 5, so index 5 gives "GameShop_Buy10", the same as
			// CurGoodsSpriteName[5].
			cs.GoodIcon.spriteName = "GameShop_Buy" + (Index + 5);
			cs.GoodIndex = Index;
			cs.GoodNum.text = "我的" + CurGoodsShowName[Index] + GlobalGameDate.GameGood[Index] + "个";
			cs.GameGold.text = "我的银币：" + GlobalGameDate.Game_Gold;
			cs.GoodMoneyIcon.spriteName = "GameReady16";
			cs.InitStart();
		}
	}
	
	public void UnLockGoodBar(int Index)
	{
	}
	
	void ShopGoodsOnClick(GameObject button)
	{
		// In the level-11 tutorial at step 10, only the "Item1" button moves on to step 15.
		if(GlobalGameDate.GameLevel == 11 && GlobalGameDate.TeachingSaveStep == 80 && GlobalGameDate.IsInTeaching  && 
		 GlobalGameDate.TeachingStep == 10 && button.name == "Item1")
		{
			GlobalGameDate.TeachingStep = 15;
			TeachObj.Anim.gameObject.SetActive(false);
			TeachObj.AnimBg.setPressState1();
		}
		else if(GlobalGameDate.IsInTeaching)
		{
			if(mapControler != null && TeachObj != null && TeachObj.Anim.curAnimName == TeachObj.Anim.anim_normal)
			{
				TeachObj.Anim.setNormalState1();	
			}
		}
		else
		{
			if(isCanPress != 0)
			{
				return;
			}
			// Item1 to Item6 map to indices 5, 4, 2, 0, 3, 1, which is GoodsIndex read in order
			// with 1 taken off each id.
			switch(button.name)
			{
			case "Item1":
					GoodsLogic(5);
				break;
			case "Item2":
					GoodsLogic(4);
				break;
			case "Item3":
					GoodsLogic(2);
				break;
			case "Item4":
					GoodsLogic(0);
				break;
			case "Item5":
					GoodsLogic(3);
				break;
			case "Item6":
					GoodsLogic(1);
				break;	
			}
		}
	}
	
	void ShowGoodsDes(int Index)
	{
	}
	
	void ShopGoodsDesOnClick(GameObject button)
	{
		if(GlobalGameDate.IsInTeaching)
		{
			if(mapControler != null && TeachObj != null && TeachObj.Anim.curAnimName == TeachObj.Anim.anim_normal)
			{
				TeachObj.Anim.setNormalState1();	
			}
		}
		else
		{
			// Uses the parent's name with the same ItemN-to-index mapping as ShopGoodsOnClick.
			switch(button.transform.parent .name)
			{
			case "Item1":
					ShowGoodsDes(5);
				break;
			case "Item2":
					ShowGoodsDes(4);
				break;
			case "Item3":
					ShowGoodsDes(2);
				break;
			case "Item4":
					ShowGoodsDes(0);
				break;
			case "Item5":
					ShowGoodsDes(3);
				break;
			case "Item6":
					ShowGoodsDes(1);
				break;	
			}
		}
	}

	#endregion
	
	/// <summary>
	/// Returns to the caller. FromGameRun 1 resumes the game. FromGameRun 2 or more undoes the
	/// level advance flagged by GameNextLevel and reloads with LoadType 1. Otherwise it restores
	/// the map or ControlerObj. In every case the screen is closed at the end of the frame.
	/// </summary>
	public void Close(GameObject AnimCobj)
	{
		if(FromGameRun == 1)
		{
			FromGameRun = 0;
			if(gameRun != null)
			{
				gameRun.GameRusume();	
			}
			
		}
		else if(FromGameRun >=2 )
		{
			if(GlobalGameDate.GameNextLevel)
			{
				GlobalGameDate.GameLevel --;
				GlobalGameDate.GameNextLevel = false;
			}
			FromGameRun = 0 ;
			GameGUIControler.FormGameRun = true ;
			if(gameRun != null)
			{
				gameRun.GameOverCancel(null);	
			}
			
			GameLoadGameRun.LoadType = 1;
			gameGui.ShowGameLoad();
			CTools.CreatObj(CloudShow,0,0,1100,gameGui.GUIParent);
		}
		
		else if(mapControler != null)
		{
				mapControler.InitSize();
		}
		else if(ControlerObj != null)
		{
			CTools.SetButtonCanOnClick(ControlerObj,true);
		}
		StartCoroutine("CloseGameObject");
	}
	
	IEnumerator CloseGameObject()
	{
		yield return new WaitForEndOfFrame();
		gameGui.CloseGameReady();
	}
	
	
	
	/// <summary>
	/// Sets the parent, local position and a zero rotation on the new object; its scale is left as
	/// it is.
	/// </summary>
	public GameObject CreatObj(GameObject CObj, float X ,float Y , float Z ,Transform Parent)
	{
		GameObject Obj = Instantiate(CObj) as GameObject;
		Obj.transform.parent = Parent;
		Obj.transform.localPosition = CTools.getVector3(X,Y,Z);
		Obj.transform.localRotation = Quaternion.Euler(0.0f,0,0.0f);
		return Obj;
	}


}
