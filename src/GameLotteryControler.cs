/*
 * Runs a lucky-draw wheel. StartOnClick spends a ticket, and GameLotteryStartOK picks a weighted
 * prize index and starts the spin animation. Update waits a random 3 to 5 seconds, rotates the
 * wheel onto the prize and plays the stop animation. When that animation reaches its normal state,
 * Update opens reward prefab 51 with the prize's type and amount. StartLotter is 0 when idle, 1
 * while spinning, and -2 or -1 when a spin is accepted but not yet started.
 */
using UnityEngine;
using System;
using System.Collections;
using Holoville.HOTween;
using CodeStage.AntiCheat.ObscuredTypes;

public class GameLotteryControler : MonoBehaviour {

	public UIEventListener			Button_Exit;
	public UIEventListener			Button_Start;
	public UIAnimationButton 		Anim_Bg;
	public UIAnimationButton 		Anim_Start;
	public UIAnimationButton 		Anim_Click;
	public NumberUISprite			ShowLotteryTimes;
	[HideInInspector]
	public GameRunControler			gameRun;
	[HideInInspector]
	public GameObject				CobjControler		= null;
	[HideInInspector]
	public int						isClose				= 0;
	

	private GameGUIControler		gameGui;
	private Animator 				anim;

	private int						StartLotter;
	private float					LotterTime;
	private float 					LotterMaxTime;
	private ObscuredInt				LotterGetIndex;
	
	/// <summary>
	/// These are parallel per-sector tables: weight, goods type and amount. The weights total 1000,
	/// and index i is also the wheel rotation of -60*i degrees, so the six entries match six
	/// 60-degree sectors.
	/// </summary>
	private int[]					LotterRand	= {250, 400, 250, 10, 50, 40};
	private int[]					LotterType	= {13, 14, 11, 13, 14, 10};
	private int[]					LotterNum	= {8, 888, 5, 88, 8888, 10};
	
	// Use this for initialization
	void Start () {
		Button_Exit 			.onClick 		= ExitOnClick;
		Button_Start 			.onClick 		= StartOnClick;

		gameGui 									= GameObject.Find("GameGUI").GetComponent<GameGUIControler>();

		anim = GetComponent<Animator>();

		InitStart();
	}

	/// <summary>
	/// 当在其它GUI中需要调用该物体时候，先初始化状态变量
	/// </summary>
	public void InitStart()
	{
		StartLotter		= 0;
		LotterTime 		= 0;
		LotterMaxTime 	= 0;

		// An analytics event fires when crystals or gold are at or below thresholds scaled by
		// BuyGoldTimes+1. For example, with BuyGoldTimes 1 the thresholds are 2000 crystals or
		// 500000 gold.
		if(GlobalGameDate.Game_Crystal <= (1000 * (GlobalGameDate.BuyGoldTimes+1)) || GlobalGameDate.Game_Gold <= (250000 * (GlobalGameDate.BuyGoldTimes+1)))
		{
			GameTalkingData.getInstance().OnEvent("ShowLotteryTimes", "ShowLevel", GlobalGameDate.GameLevel.ToString());
		}

		// InitStart can be called by other GUIs before Start has found gameGui; in that case the
		// sound is skipped.
		if(gameGui != null)
		{
			gameGui.gameMusicContronler.PlayEffectSound(54);
		}
		if(GlobalGameDate.GameLotterTimes > 0)
		{
			Anim_Click.setPressState();
		}
		else
		{
			Anim_Click.setPressState1();
		}
		ShowLotteryTimes.SetNumber(GlobalGameDate.GameLotterTimes);
 	}

	private void ExitOnClick(GameObject button)
	{
			// Exit is ignored while a spin is in progress.
			if(StartLotter == 0)
			{
			Close(null);
			}
	}

	public void ExitNow()
	{
		Close(null);
	}

	public void GetOver(int TypeId, int Num)
	{
		Debug.Log("GetOver");
	}

	// 点击转动按钮
	private void StartOnClick(GameObject button)
	{
		if(StartLotter == 0)
		{
			if(GlobalGameDate.GameLotterTimes > 0)
			{
				GlobalGameDate.GameLotterTimes		= GlobalGameDate.GameLotterTimes - 1;
				// The value -2 marks a ticket as spent, which is what lets GameLotteryStartOK
				// accept the spin.
				StartLotter	= -2;
				
				GlobalGameDate.GameUseLotterTimes ++;
				// 开始游戏
				GameLotteryStartOK(null);
				ShowLotteryTimes.SetNumber(GlobalGameDate.GameLotterTimes);
			}
			else
			{
				gameGui.UI_SureBuy(gameObject, 28, "抽奖券不足，无法开启！", 100, "UI_SureDialog_ResultOK", "UI_SureDialog_ResultCancel");
			}
		}
	}

	private void GameLotteryStartOK(GameObject Cobj)
	{
		if(StartLotter == -1 || StartLotter == -2)
		{
			StartLotter	= 1;
	
			// 计算随机值
			int		MaxRand = 0;
			for(int SumI = 0; SumI < LotterRand.Length; SumI++)
			{
				MaxRand		+= LotterRand[SumI];
			}

			// 计算幸运值
			int		RandValue	= UnityEngine.Random.Range(0, MaxRand+1);
			MaxRand		= 0;
			for(int SumI = 0; SumI < LotterRand.Length; SumI++)
			{
				MaxRand		+= LotterRand[SumI];
				if(RandValue <= MaxRand)
				{
					LotterGetIndex = SumI;
					break;
				}
			}
			// 设置显示状态
			LotterTime		= 0;
			// Float Random.Range includes both ends, so a spin lasts 3 to 5 seconds.
			LotterMaxTime	= UnityEngine.Random.Range(3f, 5f);
			Anim_Bg.setPressState1();
			Anim_Start.setPressArrayState(Anim_Start.anim_pressArray[0]);
			Anim_Click.setPressState1();
		}
	}
	
	private void UI_SureDialog_ResultOK()
	{
		CTools.SetBoxCollider(gameObject, true);
	}
	
	private void UI_SureDialog_ResultCancel()
	{
		CTools.SetBoxCollider(gameObject, true);
	}

	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape)||Input.GetKeyDown(KeyCode.Home))
		{
			if(CTools.GetCanOnClick(Button_Exit))
			{
				ExitOnClick(null);
			}
		}

		if(StartLotter == 1)
		{
			LotterTime += Time.deltaTime;
			if(LotterTime >= LotterMaxTime)
			{
				// On the first frame past the time limit, the wheel snaps to the prize and the
				// stop animation starts. Later frames wait until the animation reports
				// anim_normalArray[1].
				if(Anim_Start.curAnimName == Anim_Start.anim_pressArray[0])
				{
					Anim_Start.transform.localRotation	= Quaternion.Euler(0, 0, -60 * LotterGetIndex);
					Anim_Start.setPressArrayState(Anim_Start.anim_pressArray[1]);
				}
				else if(Anim_Start.curAnimName == Anim_Start.anim_normalArray[1])
				{
					Anim_Bg.setNormalState();
					Anim_Start.setNormalState();

					if(GlobalGameDate.GameLotterTimes > 0)
					{
						Anim_Click.setPressState();
					}
					else
					{
						Anim_Click.setPressState1();
					}

					// This is reset before the popup opens so that Exit and a new spin work again
					// afterwards.
					StartLotter		= 0;

					// Clicks on this wheel are turned off while the popup is open, and the wheel
					// is passed as the popup's first Init argument.
					CTools.SetButtonCanOnClick(gameObject, false);
					GameObject 	     		goodsObj		= gameGui.CreateGUIPrefab(51);
					GameGoodsLockOKControler		goodsShow		= goodsObj.GetComponent<GameGoodsLockOKControler>();
					goodsShow.Init(gameObject, 1, false, new int[]{LotterType[LotterGetIndex]}, new int[] {LotterNum[LotterGetIndex]});
				}
			}
		}
	}

	public void StartAnimOver(GameObject Cobj)
	{
	}

	public void Close(GameObject Cobj)
	{
		if(CobjControler != null)
		{
			CTools.SetButtonCanOnClick(CobjControler, true);
		}
		gameGui.ShowTopData.SetButtonCanOnClick(true);
		// The coroutine is started by name and destroys the object after the current frame has
		// ended.
		StartCoroutine("CloseGameObject");
	}

	private IEnumerator CloseGameObject()
	{
		yield return new WaitForEndOfFrame();
		Destroy(gameObject);
	}
}
