/*
 * Displays one row of a level-goal task list and lets the player claim its reward. Init stores the
 * row index and the owning list controller, then draws the row. Update redraws it every frame from
 * GlobalGameDate.GameLevelTask_State[CurIndex] and the static task tables on
 * GameLevelTaskControler, so state changes made elsewhere appear without any call. A click in
 * state 4 or 5 opens the reward prefab with the reward amounts, halved in state 5, then sets state
 * 6 and saves.
 */
using UnityEngine;
using System;
using Holoville.HOTween;
using CodeStage.AntiCheat.ObscuredTypes;

public class GameLevelTaskItem : MonoBehaviour {

	public UIEventListener				Button_OnClick;
	public UISprite						ItemBg;
	public UILabel						ShowMuBiaoLevel;
	public UISprite						ShowMuBiaoDays;
	public UILabel						LockLabel;
	public GameObject					WaitLock;
	public UILabel						WaitLockTime;
	public GameObject					UnLock;
	public UILabel						UnLockOverTime;
	public UISprite[]					RewardIcon;
	public UILabel[]					RewardNum;
	public UISprite 					GetBg;
	public GameObject					GetOverObj;
	public UILabel						GetOverLevel;

	/// <summary>
	/// Row index into the static task tables and the shared state array; set by Init.
	/// </summary>
	public int							CurIndex = 0;

	[HideInInspector]
	public GameLevelTaskControler		LevelTaskControler;

	private GameGUIControler			gameGui;




	// Use this for initialization
	void Start () {
		if(Button_OnClick != null)
		{
			Button_OnClick.onClick = ButtonOnClick;
		}
		// Looked up by the object name "GameGUI"; ButtonOnClick needs it to create the reward
		// popup.
		gameGui = GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
	}

	public void Init(int Index, GameLevelTaskControler Cobj)
	{
		CurIndex = Index;
		LevelTaskControler = Cobj;

		RefrashItem();
	}
	
	/// <summary>
	/// Hides every optional part first, then shows only those for the current state. Because this
	/// runs every frame, the reset is what stops parts shown for an earlier state from staying
	/// visible.
	/// </summary>
	void RefrashItem () {
		ItemBg.spriteName = "phb-2a";
		CTools.SetUISpriteColor(ShowMuBiaoDays, 255, 255, 255, 255);
		ShowMuBiaoDays.spriteName = "XSRW0_" + GameLevelTaskControler.taskDays[CurIndex];
		ShowMuBiaoLevel.text = "通关第" + GameLevelTaskControler.taskMuBiao[CurIndex] + "关";
		GetOverLevel.text = "通关第" + GameLevelTaskControler.taskMuBiao[CurIndex] + "关";
		
		// Each taskReward row holds pairs: column 2*i is a goods type used to index
		// CurGoodsSpriteName, and column 2*i+1 is its amount. Two icons read columns 0 to 3.
		for(int SumI = 0; SumI < RewardIcon.Length; SumI++)
		{
			RewardIcon[SumI].spriteName = GameReadyControler.CurGoodsSpriteName[GameLevelTaskControler.taskReward[CurIndex, 2 * SumI]];
			RewardNum[SumI].text = "+" + GameLevelTaskControler.taskReward[CurIndex, 2 * SumI + 1];
		}

		LockLabel.gameObject.SetActive(false);
		WaitLock.SetActive(false);
		UnLock	.SetActive(false);
		GetOverObj	.SetActive(false);
		GetBg		.gameObject.SetActive(false);

		switch(GlobalGameDate.GameLevelTask_State[CurIndex])
		{
		case 0:		// 未解锁
			LockLabel.gameObject.SetActive(true);
			break;
		case 1:		// 正在等待解锁
		{
			CTools.SetUISpriteColor(ShowMuBiaoDays, 255, 255, 255, 128);
			UnLockOverTime.gameObject.SetActive(false);
			WaitLock.SetActive(true);
			UnLock	.SetActive(true);
			
			// A single shared OpenTime in seconds is split into hours, minutes and seconds. For
			// example, 3725 gives hour 1, a remainder of 125, minute 2 and second 5.
			int 	SumI 		= (int)GlobalGameDate.GameLevelTask_OpenTime;
			int 	hour 		= SumI / 3600;
			int 	SumJ 		= SumI % 3600;
			int 	minute 		= SumJ / 60;
			int 	second 		= SumJ % 60;
			
			WaitLockTime.text = CTools.getNumString(hour.ToString(), 2) + ":" + CTools.getNumString(minute.ToString(), 2) + ":" + CTools.getNumString(second.ToString(), 2) + "后开启";
			break;
		}
		case 2:		// 正在做目标
		case 3:		// 超时目标
			UnLock					.SetActive(true);
			UnLockOverTime			.gameObject.SetActive(true);
			
			if(GlobalGameDate.GameLevelTask_State[CurIndex] == 3)
			{
				UnLockOverTime.text = "已超时，奖励减半";
				for(int SumI = 0; SumI < RewardIcon.Length; SumI++)
				{
					// Timed-out rewards show half the amount with integer division, so an odd
					// amount rounds down, for example 5 becomes 2.
					RewardNum[SumI].text = "+" + GameLevelTaskControler.taskReward[CurIndex, 2 * SumI + 1] / 2;
				}
			}
			else
			{
				// Unlike the shared OpenTime, the end countdown is read per task from
				// GameLevelTask_OverTime[CurIndex].
				int 	SumI 		= (int)GlobalGameDate.GameLevelTask_OverTime[CurIndex];
				int 	hour 		= SumI / 3600;
				int 	SumJ 		= SumI % 3600;
				int 	minute 		= SumJ / 60;
				int 	second 		= SumJ % 60;
				UnLockOverTime.text	= CTools.getNumString(hour.ToString(), 2) + ":" + CTools.getNumString(minute.ToString(), 2) + ":" + CTools.getNumString(second.ToString(), 2) + "后结束";
			}
			break;
		case 4:		// 目标完成
		case 5:		// 超时完成
			// Completed states show the claimable background and GetBg, which signal that a click
			// will pay out.
			ItemBg.spriteName = "XSDB";

			if(GlobalGameDate.GameLevelTask_State[CurIndex] == 5)
			{
				for(int SumI = 0; SumI < RewardIcon.Length; SumI++)
				{
					RewardNum[SumI].text = "+" + GameLevelTaskControler.taskReward[CurIndex, 2 * SumI + 1] / 2;
				}
			}

			UnLockOverTime		.gameObject.SetActive(false);

			GetBg				.gameObject.SetActive(true);
			UnLock				.SetActive(true);
			break;
		case 6:		// 已成功领取
			CTools.SetUISpriteColor(ShowMuBiaoDays, 255, 255, 255, 128);

			GetOverObj			.SetActive(true);
			break;
		default:
			break;
		}
	}

	private void ButtonOnClick(GameObject button)
	{
		// Only the claimable states 4 and 5 react to a click; every other state ignores it.
		if(GlobalGameDate.GameLevelTask_State[CurIndex] == 4 || GlobalGameDate.GameLevelTask_State[CurIndex] == 5)
		{
			// Exactly two reward pairs, columns 0 to 3, are paid here, whatever the length of
			// RewardIcon.
			int 		RewardType1 	= GameLevelTaskControler.taskReward[CurIndex, 0];
			int 		RewardNum1		= GameLevelTaskControler.taskReward[CurIndex, 1];
			int 		RewardType2 	= GameLevelTaskControler.taskReward[CurIndex, 2];
			int 		RewardNum2		= GameLevelTaskControler.taskReward[CurIndex, 3];

			if(GlobalGameDate.GameLevelTask_State[CurIndex] == 5)
			{
				RewardNum1 /= 2;
				RewardNum2 /= 2;
			}

			// Clicks on the list controller are turned off while the popup is open, and that
			// controller is passed as the popup's first Init argument.
			CTools.SetButtonCanOnClick(LevelTaskControler.gameObject, false);
			GameObject 	     	ShowObj			= gameGui.CreateGUIPrefab(51);
			GameGoodsLockOKControler	goodsShow	= ShowObj.GetComponent<GameGoodsLockOKControler>();
			goodsShow.Init(LevelTaskControler.gameObject, 2, false, new int[] {RewardType1, RewardType2}, new int[] {RewardNum1, RewardNum2});

			// Setting state 6 and saving right away means a second click finds state 6 and does
			// nothing. The next Update then draws the claimed look.
			GlobalGameDate.GameLevelTask_State[CurIndex] = (ObscuredInt)6;
			GlobalGameDate.SaveGameLevelTask();
		}
	}

	// Update is called once per frame
	void Update () {
		// Redrawing every frame keeps the countdown text and state display current.
		RefrashItem();
	}
}
