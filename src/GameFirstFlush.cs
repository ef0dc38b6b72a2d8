/*
 * Shows a fixed list of eight rewards and lets the player claim them while
 * GlobalGameDate.curryWeekIsFlush is 1. Start wires the buttons and fills the reward slots. A
 * claim passes each loopSignReward row through addBag into the GlobalGameDate counters, then
 * saves, clears the flag and closes. Close defers the destroy to frame end and resets MapControler
 * when one is set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Globalization;

public class GameFirstFlush : MonoBehaviour
{
	public UISprite[] ShowGoodImg ;

	public UILabel[] ShowGoodName ;

	public UILabel[] ShowsGoodNum ;
	
	public UIEventListener ExitButton ;
	
	public UIEventListener GetButton ;
	
	public UISprite getButtonBG ;
	
	public UISprite getButtonFont ;
	
	public UIEventListener RechargeButton ;
	
	private GameGUIControler gameGui;

	[HideInInspector]
	public GameMapControler MapControler ;
	
	//set the reward goods
	int[,] loopSignReward = new int[,]{ { 1, 3 } , { 7, 3 } , { 8, 3 } , { 9, 3 } , { 13, 88 } , { 14, 8888 } , { 2, 6 } , { 12, 1 } };
	

	// Use this for initialization
	void Start () 
	{
		gameGui = GameObject.Find ("GameGUI").GetComponent<GameGUIControler>();
		
		addListionHandle () ;
		
		fullRewardDataHandle () ;
	}

	private void addListionHandle()
	{
		ExitButton.onClick = Close ;
		GetButton.onClick = GetButtonHandle ;
		RechargeButton.onClick = RechargeButtonHandle ;
	}
	
	/*if you get the reward,the get button will been banned and you 
	*	received rewards 
	**/ 
	public void GetButtonHandle(GameObject Cobj)
	{
		// With the flag at 0 the click is ignored. The flag is set to 0 and saved below, so one
		// setting of the flag pays out only once.
		if( GlobalGameDate.curryWeekIsFlush == 0)
		{
			return ;
		}
		
		// Each row is {goods index, amount}. For example, {7, 3} adds 3 to GameMoneyGood[1].
		for( int i = 0 ; i < 8 ; i++)
		{
			int goodsIndex = loopSignReward[i , 0] ;
			int goodsNum = loopSignReward[i , 1] ;
			
			addBag( goodsIndex , goodsNum) ;
		}
		
		GlobalGameDate.SaveGold() ;
		
		GlobalGameDate.SaveGoods() ;
		
		GlobalGameDate.curryWeekIsFlush = 0 ;
		GlobalGameDate.SaveCurryWeekFlushHandle( 0 ) ;
		
		Close( null ) ;
	}
	
	public void RechargeButtonHandle(GameObject obj)
	{
		GameObject tempObj = gameGui.CreateGUIPrefab( 10 ) ;
		
		GameBuyGoldControler gameBuyGoldControler = tempObj.GetComponent<GameBuyGoldControler>() ;
	}
	
	/*goods type
	*
	*/ 
	private void addBag( int goodsIndex , int goodsNum)
	{
		// Index ranges pick the target: 0-5 GameGood, 6-9 GameMoneyGood, 10-12 GameEnergyGood, 13
		// crystal, 14 gold and 15-17 pets. Any other index changes nothing.
		if( goodsIndex >= 0 && goodsIndex <= 5)
		{
			GlobalGameDate.GameGood[ goodsIndex ] += goodsNum ;
		}
		
		if( goodsIndex > 5 && goodsIndex <= 9)
		{
			GlobalGameDate.GameMoneyGood[ goodsIndex - 6 ] += goodsNum ;
		}
		if( goodsIndex > 9 && goodsIndex <= 12)
		{
			GlobalGameDate.GameEnergyGood[ goodsIndex - 10 ] += goodsNum ;
		}
		
		// Pets 0-2 ignore goodsNum. An unowned pet becomes owned, while an owned pet 1 or 2 adds
		// 150 or 300 to Count_Gold if Count_Gold is below 830.
		if( goodsIndex > 14 && goodsIndex <= 17)
		{
			if( GlobalGameDate.GamePets[ goodsIndex - 15 ] == 1)
			{
				switch( goodsIndex - 15)
				{
				case 1:
					if( GlobalGameDate.Count_Gold < 830)
					{
						GlobalGameDate.Count_Gold += 150 ;
					}
					break ;
				case 2:
					if( GlobalGameDate.Count_Gold < 830)
					{
						GlobalGameDate.Count_Gold += 300 ;
					}
					break ;
				}
			}else {
				GlobalGameDate.GamePets[ goodsIndex - 15] = 1 ;
			}
		}
		
		if( goodsIndex == 13)
		{
			GlobalGameDate.Game_Crystal += goodsNum ;
			if( GlobalGameDate.Count_Gold < 830)
			{
				GlobalGameDate.Count_Gold += goodsNum ;
			}
		}
		
		// Index 14 also raises Count_Silver while it is under 830. So {14, 8888} adds 8888 to both
		// when Count_Silver starts at 0.
		if( goodsIndex == 14)
		{
			GlobalGameDate.Game_Gold += goodsNum ;
			if( GlobalGameDate.Count_Silver < 830)
			{
				GlobalGameDate.Count_Silver += goodsNum ;
			}
		}
	}
	
	private void fullRewardDataHandle()
	{
		for( int i = 0 ; i < 8 ; i++)
		{
			int goodsIndex = loopSignReward[i , 0] ;
			int goodsNum = loopSignReward[i , 1] ;
			
			showGoodsInfo( i , goodsIndex , goodsNum) ;
		}
		
		// Week 1 starts on January 1 and weeks begin on Monday. When the flag is 0 and
		// lastFlushWeekNum equals this week, the button gets the greyed sprites; otherwise it
		// keeps its prefab sprites.
		GregorianCalendar cal = new GregorianCalendar ();

		int weekNum = cal.GetWeekOfYear ( System.DateTime.Now, CalendarWeekRule.FirstDay, DayOfWeek.Monday ) ;

		if( GlobalGameDate.curryWeekIsFlush == 1)
		{
			getButtonBG.spriteName = "rewardBImage";
			getButtonFont.spriteName = "rewardgetFont";
		}else if( GlobalGameDate.lastFlushWeekNum == weekNum )
		{
			getButtonFont.spriteName = "rewardFontGR";
			getButtonBG.spriteName = "rewardGr";
		}
	}


	void Update () 
	{
		

		// Reapplied every frame, so a flag set to 1 after Start still switches the button to its
		// claimable sprites.
		if( GlobalGameDate.curryWeekIsFlush == 1)
		{
			getButtonBG.spriteName = "rewardBImage";
			getButtonFont.spriteName = "rewardgetFont";
		}
	}


	private void showGoodsInfo( int index , int goodsIndex , int num)
	{
		ShowGoodImg[index].spriteName = GameReadyControler.CurGoodsSpriteName[goodsIndex] ;
		ShowGoodName[index].text = GameReadyControler.CurGoodsShowName[goodsIndex] ;
		ShowsGoodNum[index].text = "+" + num ;
	}


	public void StartAnimOver( GameObject AnimCobj)
	{


	}
	
	IEnumerator CloseGameObject()
	{
		yield return new WaitForEndOfFrame();

		GameObject.Destroy( gameObject );
	}
	
	public void Close( GameObject Cobj )
	{
		// MapControler.InitSize still runs this frame, because the destroy waits for the frame's
		// end.
		StartCoroutine (CloseGameObject ()); 
		
		//if there is not the gameMapControler, you don't need to do this operation
		if( MapControler != null)
		{
			MapControler.InitSize() ;

		}
	}
}
