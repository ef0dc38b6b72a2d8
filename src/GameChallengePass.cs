/*
 * Runs the results panel shown after a challenge run. Start wires the exit and reward buttons, and
 * InitStart then resets the score counters and fills in the current rank, the score needed for the
 * next rank and that rank's second requirement. Once the panel has been open for ShowTimeMax
 * seconds, Update may open a rank reward popup or, failing that, a gift offer. StartAnimOver
 * reveals the counters and splits winnings into base and pet bonus parts. Exits go through Close,
 * which banks the winnings in SaveData, picks the next scene from isClose and destroys the panel a
 * frame later.
 */
using UnityEngine;
using System.Collections;
using System;

public class GameChallengePass : MonoBehaviour {
	
	public static bool ChallengeWin=false; // 是否是挑战赛胜利
    public static bool GameHighest=false; // 是否是最高分	
	public int ScriptType;

	public UIEventListener ExitButton; // 关闭按钮
	public UIEventListener GameWin_Exit; // 关闭按钮

	public UIEventListener[] GetRewardButton;

	public GameObject CloudShow;
	public UIAnimationButton GameAnim_highest;
	public GameObject UISprite_score;

	/// <summary>
	/// Seconds Update waits after InitStart before checking rewards; it is static, so changing it
	/// affects every instance.
	/// </summary>
	public static float ShowTimeMax=0.5f;
	private const int NumberShow_ScoreID=0; // 最强奖励，显示在屏幕上
	private const int NumberShow_MoneyID=1;
	private const int NumberShow_ExpID=2;
	private const int NumberShow_AddMoneyID=3;
	private const int NumberShow_AddExpID=4;
	public NumberShow[] NumberShow_Score; // 显示得分的
	public NumberShow NumberShow_PetAdd;

	public UISprite CurLevelBg1,CurLevelBg2,CurLevelBg3;
	public GameObject AnimCanGetGift;

	public UISprite NextLevelSprite,NextLevelSpriteMax;
	public UILabel NextLevelScore1,NextLevelScore2;
	public GameObject[] LimitObj;
	public UILabel ShowLimitNum;
	public UIAnimationButton AnimFlashRankGet;
	/// <summary>
	/// Text handed to the reward popup: the next-score target, its progress text, the second
	/// requirement and its progress text.
	/// </summary>
	string[] GetRewardString=new string[4];
	
	[HideInInspector]
	public GameRunControler gameRun;
	GameGUIControler gameGui;
	Animator anim;
	
	/// <summary>
	/// Selects what Close does: 1 loads with type 2, 2 starts a new level, 3 loads with type 3, any
	/// other value calls GameOverReStart.
	/// </summary>
	int isClose=0;
	/// <summary>
	/// ExitOnClick ignores clicks unless this is 0.
	/// </summary>
	int GameWin_State=0;
	bool isShowOver=false;
	float showtime=0;
	/// <summary>
	/// 0 when nothing is met, 1 when the next-rank score is reached, 2 when the second requirement
	/// is met; the later check overwrites 1 with 2.
	/// </summary>
	int isGetRewardok;
	float GetRewardNum1;
	float GetRewardNum2;


	void Start () {
		gameGui=GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
		anim=GetComponent<Animator>();

		GameWin_Exit.onClick=ExitOnClick;
		ExitButton.onClick=ExitOnClick;

		for (int i=0;i<GetRewardButton.Length;i++)
		{
			GetRewardButton[i].onClick=GetRewardOnClick;
		}
		
		// Runs last so gameGui and the button handlers are set before InitStart uses them.
		InitStart();
	}

	public void InitStart()
	{
		isClose=0;
		GameWin_State=0;
		isShowOver=false;
		GameAnim_highest.gameObject.SetActive(false);

		// Counters start at zero and hidden; StartAnimOver shows them and starts the count-up.
		for(int i=0;i<NumberShow_Score.Length;i++)
		{
			NumberShow_Score[i].HpNumber=0;
			NumberShow_Score[i].Init();
			NumberShow_Score[i].gameObject.SetActive(false);
		}
		
		// 保存数据
		StartCoroutine(Server_Player.UpdateGameDate());
		
		if(gameGui!=null)
		{
			gameGui.gameMusicContronler.PlayEffectSound(48); // play Music
		}

		showtime=0;

		if(CurLevelBg1!=null)
		{
			// The rank comes from the stored best score in slot 0, not from this run's score.
			int myScore = GlobalGameDate.ModeCount_Score[0];
			int checkLevel=GameFlashRankControler.CheckLevelNum(myScore);
			CurLevelBg1.spriteName = GameFlashRankControler.scoreLevelName1[checkLevel];
			CurLevelBg2.spriteName = GameFlashRankControler.scoreLevelName2[checkLevel];
			if(checkLevel > 0)
			{
				CurLevelBg3.spriteName = "dw-"+(47 - checkLevel + 1)+"a";
			}
			else
			{
				CurLevelBg3.spriteName = string.Empty;
			}
			AnimCanGetGift.SetActive(false);


			// At the last rank there is no next target, so the max sprite replaces the target text
			// and GetRewardString[0] and [1] are not rewritten.
			if(checkLevel >= (GameFlashRankControler.scoreLevelNum.Length - 1))
			{
				NextLevelSprite.gameObject.SetActive(false);
				NextLevelSpriteMax.gameObject.SetActive(true);
			}
			else
			{
				NextLevelSprite.gameObject.SetActive(true);
				NextLevelSpriteMax.gameObject.SetActive(false);
				int NextScore=GameFlashRankControler.scoreLevelNum[checkLevel+1];
				
				// With NextScore 255000 the label shows 25, because integer division drops the
				// remainder; with myScore 180000 the gap is 75000/10000 = 7.5, passed through
				// CTools.GetFloatUseNum with 1.
				NextLevelScore1.text=(NextScore/10000).ToString();
				float showNum1=(NextScore-myScore)*1f/10000;
				showNum1=CTools.GetFloatUseNum(showNum1,1);
				// 没有达成
				if(showNum1>0)
				{
					NextLevelScore2.text="(还差"+showNum1+"万)";
					GetRewardNum1=showNum1;
				}
				else
				{
					NextLevelScore2.text="(已达成)";
					isGetRewardok=1;
				}
				GetRewardString[0]="最高分达到"+NextLevelScore1.text+"万分";
				GetRewardString[1]=NextLevelScore2.text;
			}

			// All requirement objects are hidden, then only the one whose index LimitNum1 gives
			// for the next rank is shown.
			for(int i=0;i<LimitObj.Length;i++)
			{
				LimitObj[i].SetActive(false);
			}
			
			LimitObj[GameFlashRankControler.LimitNum1[checkLevel+1]].SetActive(true);
			// A positive LimitNum2 means the next rank has a second requirement; CheckLevelUseNum
			// gives the shortfall, and 0 or less counts as met.
			if(GameFlashRankControler.LimitNum2[checkLevel+1]>0)
			{
				UILabel sp=LimitObj[GameFlashRankControler.LimitNum1[checkLevel+1]].GetComponentInChildren<UILabel>();
				sp.text=GameFlashRankControler.LimitNum2[checkLevel+1].ToString();

				int showNum2=GameFlashRankControler.CheckLevelUseNum(checkLevel+1);
				ShowLimitNum.gameObject.SetActive(true);
				if(showNum2>0)
				{
					ShowLimitNum.text="(还差"+showNum2+GameFlashRankControler.LimitNum3[GameFlashRankControler.LimitNum1[checkLevel+1]]+")";
				}
				else
				{
					ShowLimitNum.text="(已达成)";
					isGetRewardok=2;
				}
				
				// Next ranks 1–2 need a role level, 3–4 a stage, 5–6 a sign-in count; other ranks
				// leave GetRewardString[2] unchanged.
				switch(checkLevel+1)
				{
				case 1:// 角色等级
				case 2:
					GetRewardString[2]="角色等级达到"+sp.text+"级";
					break;
				case 3:// 关卡模式
				case 4:
					GetRewardString[2]="关卡模式第"+sp.text+"关";
					break;
				case 5:// 签到次数
				case 6:
					GetRewardString[2]="签到次数超过"+sp.text+"次";
					break;
				}
				GetRewardString[3]=ShowLimitNum.text;
			}
			else
			{
				ShowLimitNum.gameObject.SetActive(false);
				GetRewardString[2]="无";
				GetRewardString[3]=string.Empty;
			}
		}
	}

	/// <summary>
	/// Index 0 puts the highlight at y 0 beside the score row; any other index puts it at y -110
	/// beside the requirement row.
	/// </summary>
	public void RefrashGetRewardAnim(int Index)
	{
		AnimFlashRankGet.gameObject.SetActive(true);
		if(Index==0)
		{
			AnimFlashRankGet.transform.localPosition=CTools.getVector3(50,0f,0f);
		}
		else
		{
			AnimFlashRankGet.transform.localPosition=CTools.getVector3(50,-110f,0f);
		}
	}

	/// <summary>
	/// Returns true only when it opens a popup. A rank above the last recorded rank opens prefab
	/// 121 first. Otherwise, a met requirement whose reward is unclaimed opens prefab 119. Both
	/// paths block clicks on this panel and save the rank. With no popup, only the highlight is
	/// shown.
	/// </summary>
	bool ShowGameGetReward()
	{
		int myScore = GlobalGameDate.ModeCount_Score[0];
		int checkLevel=GameFlashRankControler.CheckLevelNum(myScore);
		
		if(checkLevel>0)
		{
			if(checkLevel > GlobalGameDate.GameFlashLevel_GetRewardIndex)
			{
					GlobalGameDate.GameFlashLevel_GetRewardIndex=checkLevel;
					CTools.SetButtonCanOnClick(gameObject,false);
					
					GameObject obj=gameGui.CreateGUIPrefab(121);
					GameFlashLevelGetControler gameFlashGet=obj.GetComponent<GameFlashLevelGetControler>();
					gameFlashGet.CobjControler=gameObject;
					GameFlashLevelGetControler.CurSelectView=1;
					GlobalGameDate.SaveFlashRank();
					return true;
			}
		}

		if(isGetRewardok>0)
		{
			// Example: stored rank 3, index 0, current rank 3 gives the popup; afterwards the
			// index is 1 or 2, so rank 3 does not offer it again.
			if(GlobalGameDate.GameFlashRank_GetReward < checkLevel ||
			   ((GlobalGameDate.GameFlashRank_GetReward == checkLevel)&&GlobalGameDate.GameFlashRank_GetRewardIndex==0))
			{
				CTools.SetBoxCollider(gameObject,false);
				GameObject RewardObj=gameGui.CreateGUIPrefab(119);
				GameFlashRankRewardControler getReward=RewardObj.GetComponent<GameFlashRankRewardControler>();
				getReward.TypeIndex=isGetRewardok-1;
				getReward.CobjControler=gameObject;
				getReward.InitStart(GetRewardString);
				GlobalGameDate.GameFlashRank_GetReward=checkLevel;
				GlobalGameDate.GameFlashRank_GetRewardIndex=isGetRewardok;
				GlobalGameDate.SaveFlashRank();
				return true;
			}
		}

		if(isGetRewardok>0)
		{
			RefrashGetRewardAnim(isGetRewardok-1);
		}
		return false;
	}
	
	private void Update()
	{
		// 退出游戏
		if(Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Menu))
		{
			if(CTools.GetCanOnClick(GameWin_Exit))
				ExitOnClick(null);
		}
		if(showtime<ShowTimeMax)
		{
			showtime+=Time.deltaTime;
			// This runs once, on the frame showtime first reaches ShowTimeMax, and is skipped if
			// another popup has made ExitButton unclickable.
			if(showtime>=ShowTimeMax && CTools.GetCanOnClick(ExitButton))
			{
				bool isShow=ShowGameGetReward();
				if(isShow==false)
				{
					// Random.Range(0,100) yields 0–99, so this is a 50% chance.
					if(UnityEngine.Random.Range(0,100)<50 && GlobalGameDate.ModeCount_Score[0]>=10000)
					{
						GameBuyGoldControler.ShowGameFlashGift(gameGui,gameObject);
					}	
				}
			}
		}
		if(isShowOver)
			return;
	}
	
		
	//--------------------------------------按钮----------------

	public void ExitOnClick(GameObject button)
	{
		if(GameWin_State!=0)
		return;
		isClose=1;
		Close(null);
	}
	/// <summary>
	/// Also reached by every reward button through GetRewardOnClick.
	/// </summary>
	public void GotoGameFlashRankGet()
	{
		isClose=3;
		Close(null);
	}

	void GetRewardOnClick(GameObject button)
	{
		GotoGameFlashRankGet();
	}
	
	public void StartAnimOver(GameObject AnimCobj)
	{
		// The flag is cleared here so a later panel does not replay the highest-score animation.
		if(GameChallengePass.GameHighest)
		{
			UISprite_score.SetActive(false);
			GameChallengePass.GameHighest=false;
			GameAnim_highest.gameObject.SetActive(true);
			GameAnim_highest.setPressState();
			
			bool isShow=GamePetsControler.CheckGamePetSkill_Lottery();
			if(isShow)
			{
				CTools.SetButtonCanOnClick(gameObject,false); // 当前不能点击
				GameObject obj=gameGui.CreateGUIPrefab(51);
				GameGoodsLockOKControler LockOk=obj.GetComponent<GameGoodsLockOKControler>();
				// Opens prefab 51 with one goods entry, id 15 and count 1, while this panel's
				// buttons stay locked.
				LockOk.Init(gameObject,1,true,new int[]{15},new int[]{1});
				LockOk.GoodsName.text="宠物技能奖励";
			}
		}
		
		for(int i=0;i<NumberShow_Score.Length;i++)
		{
			NumberShow_Score[i].gameObject.SetActive(true);
		}
		
		// The pet index is GameUsePet-1, so GameUsePet counts from 1. Example: GameWin_GetExp 200
		// with a factor of 0.25 gives ExpAdd 50 and expNumber 150, and the two counters add back
		// up to 200.
		int ExpAdd  = (int)((int)GameWinControler.GameWin_GetExp * GamePetsControler.GetPetsCurLevelAddPro(1,(int)GlobalGameDate.GameUsePet-1,1, (int)GlobalGameDate.GamePetsLevel[(int)GlobalGameDate.GameUsePet-1]));
		int MoneyAdd = (int)((int)GameWinControler.GameWin_GetMoney * GamePetsControler.GetPetsCurLevelAddPro(1,(int)GlobalGameDate.GameUsePet-1,0, (int)GlobalGameDate.GamePetsLevel[(int)GlobalGameDate.GameUsePet-1]));
		int expNumber = (int)GameWinControler.GameWin_GetExp-ExpAdd;
		int moneyNumber = (int)GameWinControler.GameWin_GetMoney-MoneyAdd;
		
		// Shows this run's score from gameManager, unlike the stored best used for ranking.
		NumberShow_Score[NumberShow_ScoreID].SetSlowAdd((int)gameRun.gameManager.mGameScore); // 最强奖励
		NumberShow_Score[NumberShow_MoneyID].SetSlowAdd(moneyNumber); // 普通银币获得
		NumberShow_Score[NumberShow_ExpID].SetSlowAdd(expNumber);  // 普通经验
		NumberShow_Score[NumberShow_AddMoneyID].SetSlowAdd(MoneyAdd);  // 宠物加成钱
		NumberShow_Score[NumberShow_AddExpID].SetSlowAdd(ExpAdd);  // 宠物加成经验
				
		gameGui.gameMusicContronler.PlayEffectSound(9); // play Music
		
		if(GameChallengePass.ChallengeWin)
		{
			GameChallengePass.ChallengeWin=false;
		}
		
		GameNewYearGiftControler.CheckActOver_LevelOrFlash(); // isWin
		GameNewYearGiftControler.CheckActOver_Flash();

	}
	
	/// <summary>
	/// 读取游戏场景
	/// </summary>
	IEnumerator LoadGame(int LoadType)
	{
		// Waits until the end of the frame before cancelling the run and showing the loading
		// screen.
		yield return new WaitForEndOfFrame();
		gameRun.GameOverCancel(null);
		GameGUIControler.FormGameRun=true; // 在游戏场景里打开窗口
		GameLoadGameRun.LoadType=LoadType;
		
		gameGui.ShowGameLoad();
		CTools.CreatObj(CloudShow,0f,0f,1100,gameGui.GUIParent); // 显示一个祥云
	}

	/// <summary>
	/// Each positive reward is added to the player's totals and its static field is zeroed, so a
	/// second call adds nothing more.
	/// </summary>
	void SaveData()
	{
		// 银币数量
		if((int)GameWinControler.GameWin_GetMoney>0)
		{
			int getMoney=(int)GameWinControler.GameWin_GetMoney;
			GlobalGameDate.Game_Gold+=(int)GameWinControler.GameWin_GetMoney;
			GlobalGameDate.Count_Silver+=(int)GameWinControler.GameWin_GetMoney;
			GameWinControler.GameWin_GetMoney=0;
			
			// The analytics event fires only when crystals or gold are at or below limits that
			// scale with BuyGoldTimes+1; with BuyGoldTimes 1, those limits are 2000 crystals or
			// 500000 gold.
			if(GlobalGameDate.Game_Crystal <= 1000*(GlobalGameDate.BuyGoldTimes+1) || GlobalGameDate.Game_Gold <= 250000*(GlobalGameDate.BuyGoldTimes+1))
			{
				//统计数据 -- SilverType --- "过关获得"
				{
					GameTalkingData.getInstance().OnEvent("GetSilver", "SilverNum", getMoney, "SilverType", "过关获得");
				}
			}
		}
		// 经验值
		if((int)GameWinControler.GameWin_GetExp>0)
		{
			GlobalGameDate.GameCurExp+=(int)GameWinControler.GameWin_GetExp;
			GameWinControler.GameWin_GetExp=0;
			// 是否升级了
			while((int) GlobalGameDate.GameCurExp>= GlobalGameDate.GetMaxExp((int)GlobalGameDate.GameHeroLevel))
			{
				GlobalGameDate.SetLevel();
			}
		}
		if((int)GameWinControler.GameWin_GetJingli>0)
		{
			int _before=(int)GlobalGameDate.GameEnergy;
			GlobalGameDate.GameEnergy+=(int)GameWinControler.GameWin_GetJingli;
			// Energy is capped at 40.
			if(GlobalGameDate.GameEnergy >= 40)
				GlobalGameDate.GameEnergy = 40;
			GameWinControler.GameWin_GetJingli=0;
		}
		if((int)GameWinControler.GameWin_GetHonor>0)
		{	
			GlobalGameDate.GameHonors+=(int)GameWinControler.GameWin_GetHonor;
			GlobalGameDate.TaskCount(15,(int)GameWinControler.GameWin_GetHonor);
			GameWinControler.GameWin_GetHonor=0;
		}


		GlobalGameDate.SaveGold();
    		GlobalGameDate.SaveLevel();
        	GlobalGameDate.SaveOnlineValue(GlobalGameDate.Online_GameTime);   
		StartCoroutine(Server_Player.UpdatePlayerDate());
	}

	public void Close(GameObject Cobj)
	{
		// Winnings are saved before any scene change, whichever branch follows.
		SaveData();
		if(isClose==1)
		{
			StartCoroutine(LoadGame(2));//再来一局
		}
        else if (isClose == 2)
        {
            gameRun.SetNewLevel(GlobalGameDate.GameLevel,2);
        }
		else if(isClose==3)
		{
			StartCoroutine(LoadGame(3));
		}
		else
		{
			gameRun.GameOverReStart(null);
		}
		// Started by name; it waits until the end of the frame before destroying the panel.
		StartCoroutine("CloseGameObject");
	}
	IEnumerator CloseGameObject()
	{
		yield return new WaitForEndOfFrame();
		Destroy(gameObject);
	}
}
