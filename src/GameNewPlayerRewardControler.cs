/*
 * Shows a new-player gift panel with seven reward tiers, numbered 0 to 6. The player can page
 * between tiers, and the claim button grants a tier's items only when the shared countdown GetTime
 * has reached zero and the shown tier equals the saved claim counter GlobalGameDate.GameGetReward.
 * Start wires the buttons and calls InitStart, which sets the layout and button sprites before
 * ResetReward fills the tier's labels. GetRewardOK adds the items to GlobalGameDate, advances the
 * counter, loads the next wait from GetRewardTime, saves and closes the panel. Update shows
 * GetTime as a countdown every frame.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class GameNewPlayerRewardControler : MonoBehaviour {


		/// <summary>
		/// Quantities indexed by tier and slot 0-2, each paired with the item id at the same
		/// position in GoodId.
		/// </summary>
		int[,] Num = new int [7,3]{{0,10,600},{2,20,3600},{3,10,20},
													{4,15,8000},{5,20,40},{6,30,12000},
													{7,40,60}};
		
	/// <summary>
	/// Item ids per tier and slot; GetRewardOK routes ids below 6 to GameGood, 6-9 to
	/// GameMoneyGood, 10-12 to GameEnergyGood, 13 to crystals and 14 to gold. Example: tier 3 slot
	/// 2 is id 14 with quantity 8000, so 8000 goes to Game_Gold and Count_Silver.
	/// </summary>
	int[,] GoodId = new int [7,3]{{0,10,14},{5,10,14},{4,11,13},
													{2,11,14},{0,11,13},{3,11,14},
													{1,11,13}};

	public int TypeId = 0;//0-6

	public UIEventListener Button_Exit;
	public UIEventListener Button_Right;
	public UIEventListener Button_Left;
	public UIEventListener Button_Get;
	
	public UILabel DaysTitle;

	public UILabel[] GoodName;
	public UISprite[] GoodIcon;
	public UILabel[] GoodDes;
	public UILabel[] GoodNum;

	public UILabel ShowGameTime;
	public UISprite ButtonBg1;
	public UISprite ButtonBg2;
	public GameObject[] DaysReward;
	public GameObject FlyObj;
	[HideInInspector]public GameObject CobjControler;

	Animator anim;

	/// <summary>
	/// Wait in seconds before each claim index; after a claim the counter rises and GetTime takes
	/// the entry at the new index, so after the first claim the wait is 1800. Once the counter
	/// reaches 7, no new wait is loaded.
	/// </summary>
	public static int[] GetRewardTime = new int[7]{0,1800,3600,10800,21600,43200,86400};
	/// <summary>
	/// Static, so the countdown outlives each panel instance; the anti-cheat type hides the value
	/// in memory.
	/// </summary>
	public static ObscuredFloat GetTime = 0;

	GameGUIControler gameGui;
	
	void Start () {

		Button_Exit.onClick = Shop_Exit;
		Button_Get.onClick = Shop_Get;
		Button_Right.onClick = MoveRight;
		Button_Left.onClick = MoveLeft;
		
		gameGui = GameObject.Find ("GameGUI").GetComponent<GameGUIControler> ();

		anim = GetComponent<Animator>();

		InitStart();


	}
	
	public void InitStart()//初始化
	{
		
		gameGui = GameObject.Find ("GameGUI").GetComponent<GameGUIControler> ();
		
		if(gameGui != null)
		{
			gameGui.gameMusicContronler.PlayEffectSound(GameMusicAudioContronler.EffectSound_UnLock);
		}
		
		ShowGameTime.gameObject.SetActive(false);

		if(TypeId == 0)
		{
			GameTalkingData.getInstance().OnEvent("GameTeachStep", "TeachStep", "3");
		}

		if(TypeId == 0)
		{
			DaysReward[0].SetActive(true);
			DaysReward[1].SetActive(false);
		}
		else
		{
			DaysReward[0].SetActive(false);
			DaysReward[1].SetActive(true);
		}

		// The length test means fewer than seven claims have been made; when a claim is ready the
		// exit button is hidden so the panel cannot be dismissed without claiming.
		if(GetTime <= 0 && GetRewardTime.Length > GlobalGameDate.GameGetReward)//所需领取时间到
		{
			Button_Exit.gameObject.SetActive(false);
			
			ButtonBg1.spriteName = "CommonButton2";
			ButtonBg2.spriteName = "GameReward11";
		}
		else
		{
			Button_Exit.gameObject.SetActive(true);
			
			ButtonBg1.spriteName = "GameReward10";
			ButtonBg2.spriteName = "GameReward12";
		}
		ResetReward();
	}

	public void Close(GameObject Cobj)
	{
		if(TypeId == 0)
		{
			GameTalkingData.getInstance().OnEvent("GameTeachStep", "TeachStep", "4");
		}

		// Destruction is deferred to the end of the frame by the coroutine rather than done
		// immediately.
		StartCoroutine(CloseGameObject());
		// Re-enables clicks on the object that opened the panel and, if it carries a map, has it
		// recompute its size.
		if(CobjControler != null)
		{
			CTools.SetButtonCanOnClick(CobjControler,true);
			GameMapControler map = CobjControler.GetComponent<GameMapControler>();
			if(map != null)
			{
				map.InitSize();
			}
		}
	}

	IEnumerator CloseGameObject()
	{
		yield return new WaitForEndOfFrame ();
		Destroy (gameObject);
	}



	void Shop_Exit(GameObject button)//关闭界面
	{
		Close (null);
	}

	void Shop_Get(GameObject button)//领取奖励
	{
		// Paging to any other tier leaves the button with no effect.
		if(GetTime <= 0 && TypeId == GlobalGameDate.GameGetReward)//所需领取时间到
		{
			GetRewardOK();
		}
		
	}

	void ResetReward()//刷新奖励列表
	{

		if(TypeId == 0)
		{
			DaysReward[0].SetActive(true);
			DaysReward[1].SetActive(false);
			DaysTitle.text = "这些是新手礼包,请您收下哦！";
		}
		else
		{
			// Stage numbers start at one for display, so TypeId 2 reads as stage 3.
			DaysTitle.text = "这些是第"+(TypeId+1)+"阶段礼包,请您收下哦！";
			DaysReward[0].SetActive(false);
			DaysReward[1].SetActive(true);
			for(int i =0;i<3;i++)
			{
				int getGoodId = GoodId[TypeId,i];
				int getNum = Num[TypeId,i];
				
				GoodName[i].text = GameReadyControler.CurGoodsShowName[getGoodId];
				GoodIcon[i].spriteName = GameReadyControler.CurGoodsSpriteName[getGoodId];
				GoodDes[i].text = getNum+"个"+GameReadyControler.CurGoodsShowName[getGoodId];
				GoodNum[i].text = "+"+getNum;
				
			}
		}



		// The arrows are hidden at the ends of the 0-6 range so TypeId cannot leave it.
		if(TypeId == 6)
		{
			Button_Left.gameObject.SetActive(true);
			Button_Right.gameObject.SetActive(false);
		}
		else if(TypeId == 0)
		{
			Button_Left.gameObject.SetActive(false);
			Button_Right.gameObject.SetActive(true);
		}
		else
		{
			Button_Left.gameObject.SetActive(true);
			Button_Right.gameObject.SetActive(true);
		}

		ButtonBg2.gameObject.SetActive(true);

		// Three states: the tier due next (ready or still counting down), tiers below the counter
		// that were already claimed, and later tiers.
		if(TypeId == GlobalGameDate.GameGetReward )
		{
			if(GetTime <= 0)
			{
				ShowGameTime.gameObject.SetActive(false);

				ButtonBg1.spriteName = "CommonButton2";
				ButtonBg2.spriteName = "GameReward11";
			}
			else
			{
				ShowGameTime.gameObject.SetActive(true);
				
				ButtonBg1.spriteName = "GameReward10";
				ButtonBg2.spriteName = "GameReward12";
				// While counting down, the second button sprite is hidden and the countdown label
				// takes its place.
				ButtonBg2.gameObject.SetActive(false);
			}
		}
		else if(TypeId < GlobalGameDate.GameGetReward )
		{
			ShowGameTime.gameObject.SetActive(false);

			ButtonBg1.spriteName = "GameReward10";
			ButtonBg2.spriteName = "GameReward12";
		}
		else
		{
			ShowGameTime.gameObject.SetActive(false);
			
			ButtonBg1.spriteName = "GameReward10";
			ButtonBg2.spriteName = "GameReward16";
		}
	}

	void MoveLeft(GameObject button)//查看上一个
	{

		// Paging is locked while a claim is ready, keeping the view on the claimable tier.
		if(GetTime <= 0 && GetRewardTime.Length > GlobalGameDate.GameGetReward)//所需领取时间到
		{
			return;
		}

		if(TypeId > 0)
		{
			TypeId--;
			ResetReward();
		}
	}

	void MoveRight(GameObject button)//查看下一个
	{

		if(GetTime <= 0 && GetRewardTime.Length > GlobalGameDate.GameGetReward)//所需领取时间到
		{
			return;
		}

		if(TypeId < 6)
		{
			TypeId++;
			ResetReward();
		}
	}

	

	void GetRewardOK()
	{

		if(TypeId == 0)
		{
			// 新手礼包
			
			GlobalGameDate.GameEnergyGood[0] += 10;
			GlobalGameDate.Game_Gold += 600;
			GlobalGameDate.Count_Silver += 600;
			// Analytics are sent only while balances stay under a bound that grows with
			// BuyGoldTimes; with no purchases that is crystals at most 1000 or gold at most
			// 250000.
			if(GlobalGameDate.Game_Crystal <= 1000*(GlobalGameDate.BuyGoldTimes+1) || GlobalGameDate.Game_Gold <= 250000*(GlobalGameDate.BuyGoldTimes+1) )
			{
				GameTalkingData.getInstance().OnEvent("GetSilver", "SilverNum", 600,"SilverType","新手奖励");
			}

			GlobalGameDate.GameUnlimitedEnergy = 1;
			GlobalGameDate.GameUnlimitedEnergyTime = CTools.GetTime(GlobalGameDate.GameUnlimitedEnergyTime,System.DateTime.Now);
			GlobalGameDate.GameUnlimitedEnergyNow = 3600f;
			
			GlobalGameDate.SaveGoods();

		}
		else
		{
			for(int i =0;i<3;i++)
			{
				int getGoodId = GoodId[TypeId,i];
				int getNum = Num[TypeId,i];

				if(getGoodId < 6)
				{
					GlobalGameDate.GameGood[getGoodId] += getNum;
				}
				else if(getGoodId < 10)
				{
					GlobalGameDate.GameMoneyGood[getGoodId-6] += getNum;
				}	
				else if(getGoodId < 13)
				{
					GlobalGameDate.GameEnergyGood[getGoodId-10] += getNum;
				}
				else if(getGoodId == 13)
				{
					GlobalGameDate.Game_Crystal += getNum;
					GlobalGameDate.Count_Gold += getNum;

					if(GlobalGameDate.Game_Crystal <= 1000*(GlobalGameDate.BuyGoldTimes+1) || GlobalGameDate.Game_Gold <= 250000*(GlobalGameDate.BuyGoldTimes+1) )
					{
						GameTalkingData.getInstance().OnReward(getNum,"新手奖励");
					}
					
				}	
				else if(getGoodId == 14)
				{
					GlobalGameDate.Game_Gold += getNum;
					GlobalGameDate.Count_Silver += getNum;
					
					if(GlobalGameDate.Game_Crystal <= 1000*(GlobalGameDate.BuyGoldTimes+1) || GlobalGameDate.Game_Gold <= 250000*(GlobalGameDate.BuyGoldTimes+1) )
					{
						GameTalkingData.getInstance().OnEvent("GetSilver", "SilverNum", getNum,"SilverType","新手奖励");
					}
				}
			}
		}



		// The counter is advanced first so the wait loaded below belongs to the next tier.
		GlobalGameDate.GameGetReward += 1;
		if(GetRewardTime.Length > GlobalGameDate.GameGetReward)
		{
			
			GetTime = GetRewardTime[GlobalGameDate.GameGetReward];
		}


		GlobalGameDate.SaveGold();
		GlobalGameDate.SaveGoods();

		Button_Exit.gameObject.SetActive(true);
		ButtonBg1.spriteName = "GameReward10";
		ButtonBg2.spriteName = "GameReward12";
		
		gameGui.gameMusicContronler.PlayEffectSound(GameMusicAudioContronler.EffectSound_GameGetMoney);

		

		// Moves the view to the next tier before the panel closes.
		if(TypeId < 6)
		{
			TypeId += 1;
			ResetReward();		
		}
		Shop_Exit(null);
	}
	
	void Update () {

		// Escape or Home closes the panel only when CTools reports the exit button clickable, so a
		// ready claim cannot be skipped this way.
		if(Input.GetKeyDown (KeyCode.Escape) || Input.GetKeyDown (KeyCode.Home))
		{
						
			if(CTools.GetCanOnClick(Button_Exit))
			{
				Shop_Exit (null);
			}
		}
		
		// Truncates to whole seconds and splits into hours, minutes and seconds; 3725.6 gives 1, 2
		// and 5, each passed to CTools.getNumString with width 2.
		int Now = (int)(float)GetTime;
		int fen1;
		int fen2;
		int fen3;
		fen1 = Now / 3600;
		fen2 = (Now % 3600) / 60;
		fen3 = Now % 3600 % 60;
		ShowGameTime.text = CTools.getNumString(fen1.ToString(),2)+":"+CTools.getNumString(fen2.ToString(),2)+":"+CTools.getNumString(fen3.ToString(),2)+"后领取";
	}
}
