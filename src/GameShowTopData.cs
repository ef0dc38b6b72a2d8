/*
 * Drives the top status bar. Each frame it advances the shared countdowns held in GlobalGameDate:
 * online reward time, level task time, unlimited energy and energy regeneration. It saves when a
 * timed value changes, then rewrites the labels from that state. Start must run first, so the add
 * buttons open the shop through GameGUIControler and the experience bar is drawn once; later
 * experience changes need RefrashExp or SetExpTiao.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

// 顶部数据栏：金币、银币、精力、经验；并计算在线倒计时、精力回复等随时间变化的数据
public class GameShowTopData : MonoBehaviour
{
	public GameObject[] TopData = new GameObject[0];			// 0 顶部栏，1 金币银币，2 精力
	public UILabel GoldNum;					// 金币
	public UILabel SliverNum;				// 银币
	public GameObject Jingli;				// 精力图标（精力飞行的目标）
	public UILabel JingliNum;				// 精力
	public UILabel JingliTime;				// 精力回复倒计时
	public UILabel ExpLevel;				// 等级
	public UILabel ExpNum;					// 经验
	public UISlider ExpTiao;				// 经验条
	public UIEventListener[] Button_Add = new UIEventListener[0];	// GoldButton / SliverButton / JingliButton

	private GameGUIControler gameGui;

	void Start()
	{
		gameGui = GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
		for (int i = 0; i < Button_Add.Length; i++)
		{
			// Every add button shares one handler, which tells them apart by GameObject name.
			Button_Add[i].onClick = AddOnClick;
		}
		RefrashExp();
	}

	void AddOnClick(GameObject button)
	{
		// A button whose name matches no case does nothing.
		switch (button.name)
		{
		case "GoldButton":
			gameGui.ShowGameGlodSliverShop(GameGoldSliverShopControler.ViewID_Gold);
			break;
		case "SliverButton":
			gameGui.ShowGameGlodSliverShop(GameGoldSliverShopControler.ViewID_Sliver);
			break;
		case "JingliButton":
			gameGui.ShowGameGlodSliverShop(GameGoldSliverShopControler.ViewID_Energy);
			break;
		}
	}

	public void SetButtonCanOnClick(bool CanOnClick)
	{
		CTools.SetButtonCanOnClick(gameObject, CanOnClick);
	}

	public void SetTopDataVisible(int Index, bool isShow)
	{
		// Out-of-range indexes and empty slots are ignored rather than throwing.
		if (Index >= 0 && Index < TopData.Length && TopData[Index] != null)
		{
			TopData[Index].SetActive(isShow);
		}
	}

	public void RefrashExp()
	{
		SetExpTiao((int)GlobalGameDate.GameCurExp);
	}

	// 显示经验条（经验值为当前等级内的经验）
	public void SetExpTiao(int Exp)
	{
		int MaxExp = GlobalGameDate.GetMaxExp((int)GlobalGameDate.GameHeroLevel);
		if (ExpLevel != null)
		{
			ExpLevel.text = GlobalGameDate.GameHeroLevel.ToString();
		}
		if (ExpNum != null)
		{
			ExpNum.text = Exp + "/" + MaxExp;
		}
		if (ExpTiao != null)
		{
			// A MaxExp of 0 shows an empty bar instead of dividing by zero; Exp 150 of 100 fills
			// the bar to 1 while the text still reads 150/100.
			ExpTiao.value = MaxExp > 0 ? Mathf.Clamp01((float)Exp / MaxExp) : 0f;
		}
	}

	void Update()
	{
		float dt = Time.deltaTime;
		// 在线奖励倒计时
		if (GlobalGameDate.Online_GameTime > 0)
		{
			GlobalGameDate.Online_GameTime = Mathf.Max(0f, GlobalGameDate.Online_GameTime - dt);
		}
		// 关卡任务时间
		GlobalGameDate.UpdateGameLevelTaskTime(dt);
		// 无限精力
		if ((int)GlobalGameDate.GameUnlimitedEnergy == 1)
		{
			GlobalGameDate.GameUnlimitedEnergyNow -= dt;
			// On expiry the flag is cleared and saved, so the regeneration countdown takes over
			// the timer label.
			if (GlobalGameDate.GameUnlimitedEnergyNow <= 0)
			{
				GlobalGameDate.GameUnlimitedEnergyNow = 0f;
				GlobalGameDate.GameUnlimitedEnergy = 0;
				GlobalGameDate.SaveUnlimitedEnergy();
			}
		}
		// 精力回复
		if ((int)GlobalGameDate.GameEnergy < 40)
		{
			// Energy regenerates only below the cap of 40, at most one point per frame.
			GlobalGameDate.GameEnergyCoolingTime -= dt;
			if (GlobalGameDate.GameEnergyCoolingTime <= 0)
			{
				GlobalGameDate.GameEnergy = GlobalGameDate.GameEnergy + 1;
				// Adding rather than resetting keeps the overshoot: a time of -0.02 with a
				// constant of 300 becomes 299.98.
				GlobalGameDate.GameEnergyCoolingTime = GlobalGameDate.GameEnergyCoolingTime + GlobalGameDate.GameEnergyConstCoolingTime;
				GlobalGameDate.SaveEnergyTime();
				GlobalGameDate.SaveGold();
			}
		}
		else
		{
			// At the cap the timer rests at a full interval, so the first point after spending
			// takes the whole constant.
			GlobalGameDate.GameEnergyCoolingTime = GlobalGameDate.GameEnergyConstCoolingTime;
		}
		RefrashLabel();
	}

	void RefrashLabel()
	{
		if (GoldNum != null)
		{
			// The gold label is filled from Game_Crystal and the silver label from Game_Gold.
			GoldNum.text = GlobalGameDate.Game_Crystal.ToString();
		}
		if (SliverNum != null)
		{
			SliverNum.text = GlobalGameDate.Game_Gold.ToString();
		}
		if (JingliNum != null)
		{
			JingliNum.text = (int)GlobalGameDate.GameUnlimitedEnergy == 1 ? "∞" : GlobalGameDate.GameEnergy + "/" + 40;
		}
		if (JingliTime != null)
		{
			float Time = (int)GlobalGameDate.GameUnlimitedEnergy == 1 ? (float)GlobalGameDate.GameUnlimitedEnergyNow : (float)GlobalGameDate.GameEnergyCoolingTime;
			bool isShow = (int)GlobalGameDate.GameUnlimitedEnergy == 1 || (int)GlobalGameDate.GameEnergy < 40;
			// The remaining seconds are split into minutes and seconds: 125.7 gives 2 and 5, each
			// passed to getNumString with width 2. The label is blank when energy is full and not
			// unlimited.
			JingliTime.text = isShow ? CTools.getNumString(((int)Time / 60).ToString(), 2) + ":" + CTools.getNumString(((int)Time % 60).ToString(), 2) : string.Empty;
		}
	}
}
