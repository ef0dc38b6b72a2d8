/*
 * Prepares and runs the start of a round and handles some in-round buttons. InitStart resets the
 * controller's per-round counters and flags. It picks a tutorial block by level and forces touch
 * operation for listed tutorial steps. Through InitGameManager it creates the level's GameManager
 * object, then fills the item buttons, sets rotate-control visibility, computes pet bonuses and
 * hands off to Init. InitGameBlock needs the gameManager and gameSteel objects that
 * InitGameManager creates, and turns their child BlockTile positions into grid cells. The task,
 * mode-change and pause handlers first intercept presses while a tutorial is running, and only
 * then do their normal action.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public partial class GameRunControler : MonoBehaviour
{
	#region 宠物技能
	/// <summary>
	/// 宠物播放技能结束后
	/// </summary>
	/// <param name="Cobj">对象名</param>
	void GamePetPlaySkillOver(GameObject Cobj)
	{
		// Only the name "PetSkill1" selects backgrounds 0 and 1. Any other object name falls
		// through to backgrounds 2 and 3.
		if (Cobj.name.Equals("PetSkill1"))
		{
			// Only the first background of each pair gets SetEventReset before both are hidden.
			PetsSkillBg[0].SetEventReset();
			PetsSkillBg[0].gameObject.SetActive(false);
			PetsSkillBg[1].gameObject.SetActive(false);
		}
		else
		{
			PetsSkillBg[2].SetEventReset();
			PetsSkillBg[2].gameObject.SetActive(false);
			PetsSkillBg[3].gameObject.SetActive(false);
		}
	}
	#endregion
	#region 初始化游戏
	public void InitStart()
	{
		// 刷新一下好友信息
		GameMailControler.IsRefreshFriend = true;

		GameTeachData.IsGameRun = 0;

		// Runs a full garbage collection up front, before this round's level objects are
		// instantiated below.
		System.GC.Collect();

		isStart = false;

		HeadTitle.gameObject.SetActive(false);
		ShowTouchPress.gameObject.SetActive(false);
		ShowTouchPressTime = 0f;
		GlobalGameDate.Game_ShowTask = 1;

		TeachLine = 0;

		HeadTime = 0f;

		// 宠物飞出屏幕
		mFufeiTime = 0f;
		// Float Random.Range includes both ends, so the pet fly-out wait is anywhere from 5 to 10
		// seconds.
		mFufeiMaxTime = Random.Range(5f, 10f);

		m_TimeOutObjShow = false;

		// 欢乐时光
		HappyTimeList.Clear();
		HappyTimeTime = 0f;
		HappyTimeOver = 0;
		
		HappyTimeBlockCount = 0;
		
		// 宝石
		BaoshiCount.gameObject.SetActive(false);

		// 关卡基础
		for (int i = 0; i < Mode_Level.Length; i++)
		{
			Mode_Level[i].SetActive(false);
		}

		// 宠物瞄准
		for (int i = 0; i < PetsAim.Length; i++)
		{
			PetsAim[i].gameObject.SetActive(false);
		}

		// 宠物技能
		for (int i = 0; i < PetsSkillBg.Length; i++)
		{
			PetsSkillBg[i].gameObject.SetActive(false);
		}
		for (int i = 0; i < PetsSkillName.Length; i++)
		{
		}

		// 疯狂 
		SetCrazyAnimVisible(false);

		// 帮助
		isTeachPause = false;
		// 宠物难过
		isShowPetSad = false;

		//快速
		Mode_Flash.gameObject.SetActive(false);

		//好友PK
		Mode_FriendPK.gameObject.SetActive(false);
		Mode_Speed.gameObject.SetActive(false);

		// 按钮
		PressDown = 0;
		ResetRotateButton();
		TaskCount = 0;
		ShowTaskAgain = false;
		AnimatorObj.enabled = false;

		// 基础
		DestroyRomoveParticle();
		Liuxing = false;
		
		// Both arrays are zeroed in place, so their lengths carry over between rounds. A null
		// array is simply skipped.
		if (Xuyuan != null)
		{
			for (int i=0;i<Xuyuan.Length;i++)
			{
				Xuyuan[i] = 0;
			}
		}

		if (Jiguang != null)
		{
			for (int i=0;i<Jiguang.Length;i++)
			{
				Jiguang[i] = 0;
			}
		}

		// 道具
		m_TeachInvincible = false;
		DaojuIndex = 0;
		mSpeed = 1;
		mDeLine = 0;
		mRate = 1;

		// 模式
		mPlayType = 0;

		mIsCombo = false;
		mPlaySoundID = 0;
		isPressMode3 = false;
		mIsFast = false;
		mIsShake = false;
		mIsComboLock = false;
		mIsPaused = false;

		mIsGamePaused = 0;
		mIsVoice = true;
		mIsCheck = false;

		mIsGameOver = 0;
		mIsGameOverBlock = 0;
		mIsGameOverBlockCount = 0;
		mIsGameOverBlockIndex = 0;
		mIsGameOverCurBlockIndex = 0;
		randnull = 0;
		mRotateIndex = 0;
		mRotateCanRotate = false;

		GameTime = 0;
		ShowTime = 0;
		SkillTime = 0;
		SkillIndex = 0;
		ShowTimeIce = 0;
		CrazyTime = 0;
		GamePower = 0;
		GamePowerIndex = 0;
		GamePowerIndexStep = 0;
		GameStarNum = 0;
		GameStar1Num = 0;
		GameStar2Num = 0;
		GameHengNum = 0;
	
		GameRemoveSoundIndex = 0;
		TimeWarnSoundPlay = false;
		TimeWarnTime = 0;
		TimeWarnIndex = 0;
		CurMode = false;

		m_InvincibleTime = 0f;
		// Invincibility carries over in GameMode 1. Every other mode starts the round without it.
		if (GlobalGameDate.GameMode != 1)
		{
			m_Invincible = false;
		}
	
		isCheckAllClear = false;
		GameCreatScoreIndex = 0;

		InitIndex = 0;
		FuwenListTime = 0f;
		StartShowType = -1;

		StartTimeShow = 0;
		StartTimeShowIndex = 0f;
		StartTimeShowParameter = 0f;
		StartTimeShowTime = 0f;

		ComboFontIndex = 0;
		MaxComboFontIndex = 0;

		Particle_SanshuObjIndex = 0;
		Particle_SanshuObjShow = false;

		AllClear = false;

		// 如果是设备操作模式 隐藏虚拟控件
		if (GlobalGameDate.Game_Operation == 0 || GlobalGameDate.Game_Operation == 3)
		{
			TouchControler.SetActive(true);
		}
		else
		{
			TouchControler.SetActive(false);
		}
		#region 宠物技能
		InitGamePetSkill();
		#endregion
		// 初始化管理器
		InitGameManager();
		// 教学模块
		TeachBlockIndex = 0;
		UseTeachBlock = false;
		GlobalGameDate.TeachingStep = 0;
		PressLeft = 0;
		#region 根据关卡是否开启教学模块 设置教学模块相关设置
		// gameManager must already exist here, because the tutorial checks below read
		// gameManager.IsTeaching. Tutorial blocks apply only in GameMode 0. Levels 14, 18, 24, 28
		// and 33 reuse TeachBlock11. Unlisted levels leave UseTeachBlock false and TeachBlock as
		// it was.
		if (GlobalGameDate.GameMode == 0)
		{
			switch(GlobalGameDate.GameLevel)
			{
			case 1:
				UseTeachBlock = true;
				TeachBlock = TeachBlock1;
				break;
			case 2:
				UseTeachBlock = true;
				TeachBlock = TeachBlock3;
				break;
			case 3:
				UseTeachBlock = true;
				TeachBlock = TeachBlock4;
				break;
			case 4:
				UseTeachBlock = true;
				TeachBlock = TeachBlock7;
				break;
			case 11:
				UseTeachBlock = true;
				TeachBlock = TeachBlock11;
				break;
			case 14:
			case 18:
			case 24:
			case 28:
			case 33:
			   UseTeachBlock = true;
			   TeachBlock = TeachBlock11;
			   break;
			case 13:
			    UseTeachBlock = true;
				TeachBlock = TeachBlock13;
				break;
			case 23:
				UseTeachBlock = true;
				TeachBlock = TeachBlock23;
				break;
			}
		}
		#endregion

	/////	两个新手教学引导 不能转动俄罗斯方块//////////////////////////////////
	if (GlobalGameDate.GameLevel == 1 && GlobalGameDate.TeachingSaveStep == 0)
	{
		// Each listed level/step pair forces operation 0 for the tutorial. The choice is applied
		// through initModleState but not written to the saved settings.
		GlobalGameDate.Game_Operation = 0;
		initModleState(GlobalGameDate.Game_Operation);
	}
	else if (GlobalGameDate.GameLevel == 17 && GlobalGameDate.TeachingSaveStep == 1)
	{
		GlobalGameDate.Game_Operation = 0;
		initModleState(GlobalGameDate.Game_Operation);
	}   
	else if (GlobalGameDate.GameLevel == 2 && GlobalGameDate.TeachingSaveStep == 5)
	{
		GlobalGameDate.Game_Operation = 0;
		
		initModleState(GlobalGameDate.Game_Operation);
	}
	else if (GlobalGameDate.GameLevel == -1 && gameManager.IsTeaching && GlobalGameDate.TeachingSaveStep == -1)
	{
		GlobalGameDate.Game_Operation = 0;
		initModleState(GlobalGameDate.Game_Operation);
		GlobalGameDate.IsInTeaching = true;
	}
	else if (GlobalGameDate.GameLevel == 3 && gameManager.IsTeaching)
	{
		if (GlobalGameDate.TeachingSaveStep == 6)
		{
			GlobalGameDate.Game_Operation = 0;
			initModleState(GlobalGameDate.Game_Operation);
			GlobalGameDate.IsInTeaching = true;
		}
	}
	else if (GlobalGameDate.GameLevel == 7 && GlobalGameDate.TeachingSaveStep == 7)
	{
		pre_Operation = GlobalGameDate.Game_Operation;
		GlobalGameDate.Game_Operation = 0;
		initModleState(GlobalGameDate.Game_Operation);
	}
	else if (GlobalGameDate.GameMode == 1 && GlobalGameDate.TeachingSaveStepForMainMenu == 35)
	{
		GlobalGameDate.Game_Operation = 0;
		initModleState(GlobalGameDate.Game_Operation);
		GlobalGameDate.IsInTeaching = true;
	}
	else if (GlobalGameDate.GameLevel == 4 && GlobalGameDate.TeachingSaveStep == 8)
	{
		pre_Operation = GlobalGameDate.Game_Operation;
		GlobalGameDate.Game_Operation = 0;
		initModleState(GlobalGameDate.Game_Operation);
	}
		else if (GlobalGameDate.GameLevel == 11 && GlobalGameDate.TeachingSaveStep == 85 
		      || GlobalGameDate.GameLevel == 14 && GlobalGameDate.TeachingSaveStep == 100
		      || GlobalGameDate.GameLevel == 18 && GlobalGameDate.TeachingSaveStep == 110
		      || GlobalGameDate.GameLevel == 24 && GlobalGameDate.TeachingSaveStep == 130
		      || GlobalGameDate.GameLevel == 28 && GlobalGameDate.TeachingSaveStep == 140
		      || GlobalGameDate.GameLevel == 33 && GlobalGameDate.TeachingSaveStep == 150)
		{
			// && binds tighter than ||, so each line of the condition checks one level together
			// with its own step. As in the level 7 and level 4 branches, the player's previous
			// operation is kept in pre_Operation before being overridden.
			pre_Operation = GlobalGameDate.Game_Operation;
			GlobalGameDate.Game_Operation = 0;
			initModleState(GlobalGameDate.Game_Operation);
		}
	//////////////////////////////////////////////////////////////////

		GameTimeSprite.value = 0;

		// The round starts paused even though mIsPaused was cleared earlier in this method. This
		// later assignment wins.
		mIsPaused = true;

		// For each item slot, the count first comes from GameMoneyGood[i]. Slots 1 and 2 are then
		// overwritten from GameTimeGood and TimeGoodsPrice at index i-1. Example: with
		// GameTimeGood[0] = 2 and GoodTimeCanShow[0] true, slot 1 shows 3.
		for (int i = 0; i < GoodMoneyNum.Length; i++)
		{
			GoodMoneyNum[i].HpNumber = (int)GlobalGameDate.GameMoneyGood[i];
			GoodMoneyNum[i].Init();
			if (i >= 1 && i <= 2)
			{
				// 文字
				UILabel Tmp_button_text = GoodButtonAnim[i].GetComponentInChildren<UILabel>();
				if (Tmp_button_text != null)
				{
					Tmp_button_text.text = TimeGoodsPrice[i-1].ToString();
				}
				
				GoodMoneyNum[i].HpNumber = (int)GlobalGameDate.GameTimeGood[i-1];
				GoodMoneyNum[i].Init();
				if (GoodTimeCanShow[i-1])
				{
					// 如果能产生道具  = 可用道具数量 + 1 
					GoodMoneyNum[i].HpNumber = 1 + (int)GlobalGameDate.GameTimeGood[i-1];
					GoodMoneyNum[i].Init();
				}
			}
			// 设置道具数量的显示隐藏
			CheckTimeGoodsNumShow(i, false);
			
			// Every item button starts in normal animation state 3 with its shop button
			// unclickable.
			GoodButtonAnim[i].setNormalArrayState(GoodButtonAnim[i].anim_normalArray[3]);
			CTools.SetButtonCanOnClick( ShopButton[i], false);
		}

		// RotateBg is only touched inside this loop, so with an empty RotateButton array it keeps
		// its earlier state. Operation values other than 0, 1 and 2 change nothing here.
		for (int i = 0; i < RotateButton.Length; i++)
		{
			if (GlobalGameDate.Game_Operation == 0)
			{
				RotateButton[i].gameObject.SetActive(false);
				RotateBg.SetActive(false);
			}
			if (GlobalGameDate.Game_Operation == 1)
			{
				RotateButton[i].gameObject.SetActive(true);
				RotateBg.SetActive(true);
			}
			if (GlobalGameDate.Game_Operation == 2)
			{
				RotateButton[i].gameObject.SetActive(false);
				RotateBg.SetActive(false);
			}
		}

		if (GlobalGameDate.Game_Operation == 0)
		{
			TouchRotateButton.gameObject.SetActive(true);
		}
		if (GlobalGameDate.Game_Operation == 1)
		{
			TouchRotateButton.gameObject.SetActive(false);
		}
		if (GlobalGameDate.Game_Operation == 2)
		{
			TouchRotateButton.gameObject.SetActive(false);
		}

		// Modes 2 and 3 override the operation choice: rotate buttons are always shown and the
		// touch rotate button hidden.
		if (GlobalGameDate.GameMode == 2 || GlobalGameDate.GameMode == 3)
		{
			for (int i = 0; i < RotateButton.Length; i++)
			{
				RotateButton[i].gameObject.SetActive(true);
				RotateBg.SetActive(true);
				TouchRotateButton.gameObject.SetActive(false);
			}
		}

		for(int i=0; i<GameAim.Length; i++)
		{
			GameAim[i].gameObject.SetActive(false);
		}
		
		// 宠物等级局内加成效果
		
		GlobalGameDate.GameUsePetAddMoney = GamePetsControler.GetPetsCurLevelAddPro((GlobalGameDate.GameMode == 0? 0: 1), (int)GlobalGameDate.GameUsePet-1, 0, GlobalGameDate.GamePetsLevel[(int)GlobalGameDate.GameUsePet-1]);
		
		// The three lookups differ only in their third argument (0, 1, 2), which yields the money,
		// experience and score bonus. The first argument is 0 in GameMode 0 and 1 in every other
		// mode. GameUsePet is 1-based, hence the -1 when indexing GamePetsLevel.
		GlobalGameDate.GameUsePetAddExp = GamePetsControler.GetPetsCurLevelAddPro((GlobalGameDate.GameMode == 0? 0: 1), (int)GlobalGameDate.GameUsePet-1, 1, GlobalGameDate.GamePetsLevel[(int)GlobalGameDate.GameUsePet-1]);
		
		GlobalGameDate.GameUsePetAddScore = GamePetsControler.GetPetsCurLevelAddPro((GlobalGameDate.GameMode == 0? 0: 1), (int)GlobalGameDate.GameUsePet-1, 2, GlobalGameDate.GamePetsLevel[(int)GlobalGameDate.GameUsePet-1]);
		/////////////////////////////////////////////////////////////////////////////////////////////////////
		//如果是教学步骤当中的第一步的话  判断是否显示宠物图标  没有加成效果  不可援助 
		if (GlobalGameDate.GameLevel == -1 && GlobalGameDate.TeachingSaveStep == -1)
		{
			// This must come after the lookups above, because it overwrites their results with
			// zero for the first practice step and also turns off pet help.
			GlobalGameDate.GameUsePetAddMoney = 0f;
			
			GlobalGameDate.GameUsePetAddExp = 0f;
			
			GlobalGameDate.GameUsePetAddScore = 0f;
			
			GlobalGameDate.GameUsePetCanHelp = false;
		}
		/////////////////////////////////////////////////////////////////////////////////////////////////////////

		if (QuickStart)//快速关卡或者欢乐自动下来时光关卡 直接打开游戏界面并且引导
		{
			// QuickStart is cleared so the next InitStart takes the normal path. The level panels
			// are then shown at once instead of waiting for GameRunShowScoreAnimOver to be called
			// later.
			QuickStart = false;
			Init(true);
			// 关卡基础
			GameRunShowScoreAnimOver();
		}
		else
		{
			Init(false);
		}
	}

	/// <summary>
	/// 游戏运行显示分数动画结束
	/// </summary>
	void GameRunShowScoreAnimOver()
	{
		// The score bar's full length is the level's third score threshold from gameManager.
		ScoreLength.MaxLength = gameManager.GameThirdScore;
		ScoreLength.SetReset();

		if (GlobalGameDate.GameMode == 0) // 闯关模式
		{
			for (int i = 0; i < Mode_Level.Length; i++)
			{
				Mode_Level[i].SetActive(true);
			}
		}
		else if (GlobalGameDate.GameMode == 1)  // 欢乐时光
		{
			// GameMode 1 shows only the last two level panels. For example, with five panels that
			// is indices 3 and 4. A match round (GameMatch 1) also shows panel 3 in any mode.
			for (int i = Mode_Level.Length - 2; i < Mode_Level.Length; i++)
			{
				Mode_Level[i].SetActive(true);
			}
		}
		
		if (GlobalGameDate.GameMatch == 1)
		{
			Mode_Level[3].SetActive(true);
		}

		// 宠物瞄准
		int Tmp_number = 0;
		// The count of equipped pet skills decides the layout. With a single equipped skill, the
		// current pet's aim sits at x 220. With more, it sits at 170 and other pets' aims go to x
		// 300.
		for (int i = 0; i < GlobalGameDate.GamePetsSkillEquip.Length; i++)
		{
			if (GlobalGameDate.GamePetsSkillEquip[i])
			{
				Tmp_number++;
			}
		}

		for (int i = 0; i < GlobalGameDate.GamePetsSkillEquip.Length; i++)
		{
			if (GlobalGameDate.GamePetsSkillEquip[i])
			{
				// GameUsePet is 1-based while skill slots are 0-based. The current pet's name
				// label is PetsSkillName[0], and any other equipped pet uses PetsSkillName[1].
				if ((int)GlobalGameDate.GameUsePet-1 == i)
				{
					PetsAim[i].gameObject.SetActive(true);
					if (Tmp_number==1)
					{
						PetsAim[i].transform.localPosition = CTools.getVector3(220,-180);
						PetsSkillName[0].transform.localPosition = CTools.getVector3(402, -130f, 0f);
					}
					else
					{
						PetsAim[i].transform.localPosition = CTools.getVector3(170,-180);
						PetsSkillName[0].transform.localPosition = CTools.getVector3(480, -136f, 0f);
					}
				}
				else
				{
					PetsAim[i].gameObject.SetActive(true);
					PetsAim[i].transform.localPosition = CTools.getVector3(300,-180);
					PetsSkillName[1].transform.localPosition = CTools.getVector3(480, -101f, 0f);
				}
			}
		}
	}
	
	/// <summary>
	/// 初始化GUI界面上物体的位置大小
	/// </summary>
	public void InitSize()
	{
		// Nothing happens until m_init is set, so calls made before that leave the buttons' click
		// state as it was.
		if (!m_init)
		{
			return;
		}

		CTools.SetButtonCanOnClick(gameObject, true);
	}
	
	/// <summary>
	/// 初始化游戏控制管理器
	/// </summary>
	private void InitGameManager()
	{
		// Modes 1 to 3 load a flash-style level prefab under GUIParent. Each mode uses a
		// consecutive entry from LoadObjName_InitLevelFlash: mode 1 uses the base entry and mode 3
		// uses base + 2. IsTeachSpecial 1 replaces this with the special teaching prefab.
		if (GlobalGameDate.GameMode == 1 || GlobalGameDate.GameMode == 2 || GlobalGameDate.GameMode == 3)
		{
			if (GameTeachData.IsTeachSpecial == 1)
			{
				GameObject TmpObj = Instantiate(myResourcesManager.GetObj("Level/", "InitLevelFlashTeach")) as GameObject;
				TmpObj.transform.parent = gameGui.GUIParent;
				TmpObj.transform.localPosition = CTools.getVector3(5000, 0, 1100);
				gameManager = TmpObj.GetComponent<GameManager>();
			}
			else
			{
				GameObject TmpObj = Instantiate(myResourcesManager.GetObj("Level/", LoadObjName[(LoadObjName_InitLevelFlash+GlobalGameDate.GameMode - 1)])) as GameObject;
				TmpObj.transform.parent = gameGui.GUIParent;
				TmpObj.transform.localPosition = CTools.getVector3(5000, 0, 1100);
				gameManager = TmpObj.GetComponent<GameManager>();
			}

		}
		else
		{
			// Any other mode loads the prefab named "InitLevel" plus the level number under
			// AnimatorObj. A steel prefab of the matching name is loaded only when that manager's
			// InitSteel flag is set.
			GameObject TmpObj = Instantiate(myResourcesManager.GetObj("Level/", ("InitLevel" + GlobalGameDate.GameLevel))) as GameObject;
			TmpObj.transform.parent = AnimatorObj.gameObject.transform;
			TmpObj.transform.localPosition = CTools.getVector3(5000, 0, 0);
			gameManager = TmpObj.GetComponent<GameManager>();

			if (gameManager.InitSteel)
			{
				gameSteel = Instantiate(myResourcesManager.GetObj("Level/", ("InitSteel" + GlobalGameDate.GameLevel))) as GameObject;
				gameSteel.transform.parent = AnimatorObj.gameObject.transform;
				gameSteel.transform.localPosition = CTools.getVector3(5000, 0, 0);
			}
		}
	}
	
	/// <summary>
	/// 初始化游戏控制管理器内的方块
	/// </summary>
	private void InitGameBlock()
	{
		// 开局方块
		if (gameManager.InitStart)
		{
			// Rows equal the level's InitBlockLength, columns the court width. Each child must sit
			// on a 100-unit cell inside this array, or the indexing below throws.
			TempBlock = new CourtTile[gameManager.InitBlockLength, Court.COURT_WIDTH];
			BlockTile[] blocktemp = gameManager.GetComponentsInChildren<BlockTile>();

			foreach (BlockTile block in blocktemp)
			{
				// Position becomes a cell as follows: add 50 to x and subtract 50 from y, then
				// divide by 100. For example, local position (150, -250) gives 200 and -300, so
				// column 2 and row 3.
				int stempx = (int) block.transform.localPosition.x + 50;
				int stempy = (int) block.transform.localPosition.y - 50;
				int stempxx = stempx / 100;
				int stempyy = (-stempy / 100);
				TempBlock[stempyy, stempxx] = new CourtTile(block);
				TempBlock[stempyy, stempxx].mCourt = 1;
				TempBlock[stempyy, stempxx].mBlock.StartBlock = true;
				if (stempyy == 13 && stempxx == 1)
				{
					TempBlock[stempyy, stempxx].mBlock.name = "Test";
				}
				// The block is then snapped to its cell on the court's BLOCK_WIDTH/BLOCK_HEIGHT
				// grid.
				TempBlock[stempyy, stempxx].mBlock.transform.localPosition = CTools.getVector3(stempxx * Court.BLOCK_WIDTH, -stempyy * Court.BLOCK_HEIGHT, 0);
			}

			// Links are built only after every start block has a cell.
			InitBlockLink();
			
			if (gameManager.InitCanMove)
			{
				// Movable start blocks are placed so their top edge tracks the block count. With
				// InitBlockLength 20, the two height terms cancel and y is 462. The visibility
				// refresh and movement timer at speed 600 then animate them.
				gameManager.gameObject.transform.localPosition = CTools.getVector3(-232, 
				                                                                   462 - (Court.BLOCK_HEIGHT * 20) + 
				                                                                   (Court.BLOCK_HEIGHT * gameManager.InitBlockLength),
				                                                                   0);
				SetInitBlockVisible();
				UpdateInitBlockMoveTime = 0f;
				UpdateInitBlockMoveSpeed = 600f;
			}
			else
			{
				// Non-moving start blocks are placed at once at their full length.
				InitIndex = gameManager.InitBlockLength;
				InitBlockPos(InitIndex);
			}
		}
		// 铁块
		if (gameManager.InitSteel)
		{
			// Steel uses a full court-sized grid, unlike the start blocks above.
			TempSteelBlock = new CourtTile[Court.COURT_HEIGHT, Court.COURT_WIDTH];
			
			BlockTile[] blocktemp = gameSteel.GetComponentsInChildren<BlockTile>();
			
			foreach (BlockTile block in blocktemp)
			{
				int stempx = (int) block.transform.localPosition.x + 50;
				int stempy = (int) block.transform.localPosition.y - 50;
				int stempxx = stempx / 100;
				int stempyy = (-stempy / 100);
				TempSteelBlock[stempyy, stempxx] = new CourtTile(block);
				TempSteelBlock[stempyy, stempxx].mCourt = 1;
			}
			
			for (int i = 0; i < Court.COURT_HEIGHT; i++)
			{
				for (int j = 0; j < Court.COURT_WIDTH; j++)
				{
					if (TempSteelBlock[i, j] != null)
					{
						// Each steel block moves under PaintParent at unit scale and is parked at
						// y -1500. SetOffset then places it by column and row.
						TempSteelBlock[i, j].mBlock.transform.parent = PaintParent;
						TempSteelBlock[i, j].mBlock.transform.localScale = CTools.getVector3(1, 1, 1);
						TempSteelBlock[i, j].mBlock.transform.localPosition = CTools.getVector3(0, -1500, 0);
						
						// The court matrix is indexed [column, row], the reverse of
						// TempSteelBlock, hence [j, i].
						mCourt.getMatrix()[j, i].mCourt = TempSteelBlock[i, j].mCourt;
						mCourt.getMatrix()[j, i].mBlock = TempSteelBlock[i, j].mBlock;
						
						mCourt.getMatrix()[j, i].mBlock.SetOffset(j, i);
					}
				}
			}
		}
	}
	#endregion
	#region 按钮

	#region 查看任务

	/// <summary>
	/// Set when the task panel is opened from the in-round button and cleared again by InitStart.
	/// </summary>
	[HideInInspector]
	public bool ShowTaskAgain = false; // 暂停任务重玩 , 不算一次任务

	/// <summary>
	/// 查看任务够
	/// </summary>
	/// <param name="button">按钮名称</param>
	private void Button_TaskShow(GameObject button)
	{
		// During a tutorial, the task button only advances or nudges the tutorial. The one
		// exception is level 3, save step 6, teaching step 17, which falls through and opens the
		// panel.
		if (GlobalGameDate.IsInTeaching)
		{
			if (GlobalGameDate.GameLevel == 3 && GlobalGameDate.TeachingSaveStep == 6 && GlobalGameDate.TeachingStep == 40)
			{
				GlobalGameDate.TeachingStep = 25;
				ClearYushe();
				// Recentres the current tile at row 8. On a 10-wide court, (10 - 5) / 2 + 1 is
				// column 3.
				mCurrentTile.setOffset((Court.COURT_WIDTH - 5) / 2 + 1, 8);
				return;
			}
			if (GlobalGameDate.GameLevel == 4 && GlobalGameDate.TeachingSaveStep == 8 && GlobalGameDate.TeachingStep == 80)
			{
				GlobalGameDate.TeachingStep = 85;
				ClearYushe();
				mCurrentTile.setOffset((Court.COURT_WIDTH - 5) / 2 + 1, 8);
				return;
			}
			if (GlobalGameDate.GameLevel == 3 && GlobalGameDate.TeachingSaveStep == 6 && gameManager.IsTeaching && GlobalGameDate.TeachingStep == 15)
			{
				GlobalGameDate.TeachingStep = 16;
				TeachObj.TextShow.gameObject.SetActive(false);
				TeachObj.AnimBg.setPressState1();
				return;
			}
			// Every other tutorial state only restarts the pointer animation, if it is idle, and
			// leaves the panel closed.
			if (!(GlobalGameDate.GameLevel == 3 && GlobalGameDate.TeachingSaveStep == 6 && gameManager.IsTeaching && GlobalGameDate.TeachingStep == 17))
			{
				if (TeachObj != null && TeachObj.Anim.curAnimName == TeachObj.Anim.anim_normal)
				{
					TeachObj.Anim.setNormalState1();
				}
				return;
			}
		}

		// CheckUICanPress can veto the press before any state changes.
		if (!CheckUICanPress(button))
		{
			return;
		}
		
		// Pauses the game and disables this object's buttons before opening the panel.
		mIsGamePaused = 1;
		
		ShowTaskAgain = true;
		
		CTools.SetButtonCanOnClick(gameObject, false);
		
		// The panel gets a back-reference to this controller and is also kept in TaskControler.
		GameObject Tmp_Obj = gameGui.ShowGameTask();
		GameTaskControler TaskControler1 = Tmp_Obj.GetComponent<GameTaskControler>();
		TaskControler1.InitReset(0);
		TaskControler1.gameRun = this;
		TaskControler = TaskControler1;
	}
	#endregion

	#region 转换模式

	/// <summary>
	/// 转换模式
	/// </summary>
	/// <param name="button">按钮名称</param>
	private void Button_NewChangeMode(GameObject button)
	{
		// During a tutorial, only main-menu step 35 in GameMode 1 at teaching step 15 acts. It
		// moves to step 20, forces operation 0, restores the tile and preview, and shows the next
		// tutorial prompts. All other tutorial states return.
		if (GlobalGameDate.IsInTeaching)
		{
			if (GlobalGameDate.GameMode == 1 && GlobalGameDate.TeachingSaveStepForMainMenu == 35)
			{
				if (GlobalGameDate.TeachingStep == 15)
				{
					GlobalGameDate.TeachingStep = 20;
					GlobalGameDate.Game_Operation = 0;
					initModleState(GlobalGameDate.Game_Operation);
					ResetButton();
					if (!mCurrentTile.CheckTileVisible())
					{
						InitCurrentTile();
					}
					CheckYuShe();
					TeachObj.SetAnimBgCloseOpen(5);
					TeachObj.AnimPress.gameObject.SetActive(true);
					TeachObj.AnimPress.setPressState();
					TeachObj.PetAnim.gameObject.SetActive(true);
					TeachObj.PetAnim.setPressState();
					TeachObj.Anim.gameObject.SetActive(false);
					TeachObj.SetMoveUISprite(1500, CTools.getVector3(0, 500, 0), CTools.getVector3(0, -500, 0), 1500);
					// Records tutorial progress as a "GameTeachStep" event.
					GameTalkingData.getInstance().OnEvent("GameTeachStep", "TeachStep", "35");
					
				}
				return;
			}
			if (TeachObj != null && TeachObj.Anim.curAnimName == TeachObj.Anim.anim_normal)
			{
				TeachObj.Anim.setNormalState1();
			}
			return;
		}

		if (!CheckUICanPress(button))
		{
			return;
		}

		#region 设置模式
		// The new operation value comes from the pressed button's name and is saved to settings
		// before the tile is rebuilt.
		GlobalGameDate.Game_Operation = chuckModleState(button.name);
		initModleState(GlobalGameDate.Game_Operation);
		ResetButton();
		
		if (!GlobalGameDate.IsInTeaching)
		{
			GlobalGameDate.SaveGameSetting();
		}
		
		// The preview is cleared in every play type. The current tile and preview are rebuilt only
		// for play type 0.
		ClearYushe();
		
		if (mPlayType == 0) // 普通
		{
			InitCurrentTile();
			mCurrentTile.SetTileVisible(true);
			CheckYuShe();
		}
		#endregion
	}
	/// <summary>
	/// After half a second, the head title is shown for 6 time units. It is offset (+84, -158) from
	/// the fourth block of the first preview tile, so that tile needs at least four blocks.
	/// </summary>
	public IEnumerator chuckTeachIsSection(){
		yield return new WaitForSeconds(0.5f);
		HeadTime = 6;
		HeadTitle.gameObject.SetActive(true);
		HeadTitle.transform.localPosition = CTools.getVector3( mYuSheTile1.CurBlock[3].transform.localPosition.x + 84, mYuSheTile1.CurBlock[3].transform.localPosition.y - 158,0);
	
	}
	/// <summary>
	/// Advances the touch state one step after a 0.2 second delay.
	/// </summary>
	public IEnumerator chuckSlideTimeHandle(){
		yield return new WaitForSeconds(0.2f);
		chuckSlideTime();
	}
	private void chuckSlideTime(){
		// State 2 is checked before state 1, so a single call moves 1 to 2 or 2 to 3, never 1
		// straight to 3.
		if(TouchState == 2){
			TouchState = 3;
		}
		if(TouchState == 1){
			TouchState = 2;
		}
	}

	/// <summary>
	/// 设置转换模式的切换动画状态
	/// </summary>
	private void SetChangeModeAnim()
	{
		// Operations 0 and 2 both show button type 0 and operation 1 shows type 1. Any other value
		// leaves the animation unchanged.
		if (GlobalGameDate.Game_Operation == 0)
		{
			ChangeModeAnim.ButtonType = 0;
			ChangeModeAnim.setPressState();
		}
		if (GlobalGameDate.Game_Operation == 1)
		{
			ChangeModeAnim.ButtonType = 1;
			ChangeModeAnim.setPressState();
		}
		if (GlobalGameDate.Game_Operation == 2)
		{
			Debug.Log (" void SetChangeModeAnim()");
			ChangeModeAnim.ButtonType = 0;
			ChangeModeAnim.setPressState();
		}
	}
	#endregion

	#region 暂停
	/// <summary>
	/// 暂停
	/// </summary>
	/// <param name="button">按钮名称</param>
	private void Button_Pause(GameObject button)
	{
		// During a tutorial, pause either advances the tutorial or opens the pause screen only at
		// practice step 123. Otherwise it just restarts the idle pointer animation.
		if (GlobalGameDate.IsInTeaching)
		{
			if (GlobalGameDate.GameLevel == 3 && GlobalGameDate.TeachingSaveStep == 6 && GlobalGameDate.TeachingStep == 40)
			{
				GlobalGameDate.TeachingStep = 25;
				ClearYushe();
				mCurrentTile.setOffset((Court.COURT_WIDTH - 5) / 2 + 1, 8);
				return;
			}
			if (GlobalGameDate.GameLevel == 4 && GlobalGameDate.TeachingSaveStep == 8 && GlobalGameDate.TeachingStep == 80)
			{
				GlobalGameDate.TeachingStep = 85;
				ClearYushe();
				mCurrentTile.setOffset((Court.COURT_WIDTH - 5) / 2 + 1, 8);
				return;
			}
			// At practice step 120 the press is taken as the tutorial's pause. It sets
			// isTeachPause and step 121 instead of opening the pause screen.
			if (GlobalGameDate.GameLevel == -1 && GlobalGameDate.TeachingStep == 120 && GlobalGameDate.TeachingSaveStep == -1)
			{
				isTeachPause = true;
				GlobalGameDate.TeachingStep = 121;
				TeachObj.Anim.gameObject.SetActive(false);
				TeachObj.AnimBg.setPressState1();
				TeachObj.TextShow.gameObject.SetActive(false);
				return;
			}
			if (GlobalGameDate.GameLevel == -1 && GlobalGameDate.TeachingStep == 123 && GlobalGameDate.TeachingSaveStep == -1)
			{
				ShowPause();
				return;
			}
			if (GlobalGameDate.GameLevel == -1 && GlobalGameDate.IsInTeaching && GlobalGameDate.TeachingSaveStep == -1 && GlobalGameDate.TeachingStep == 159)
			{
				GlobalGameDate.TeachingStep = 160;
				TeachObj.Anim.gameObject.SetActive(false);
				TeachObj.AnimBg.setPressState1();
				TeachObj.SetTeachDisAppear();
				return;
			}
			if (TeachObj != null && TeachObj.Anim.curAnimName == TeachObj.Anim.anim_normal)
			{
				TeachObj.Anim.setNormalState1();
			}
			return;
		}
		// Outside a tutorial, the button always opens the pause screen.
		ShowPause();
	}
	#endregion
	#endregion
}
