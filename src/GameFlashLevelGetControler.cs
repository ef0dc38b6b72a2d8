/*
 * Builds a ten-row list of level rewards and pays out a row once the level derived from
 * ModeCount_Score[0] has passed it. Init clones parentItem into the shared FlashLevelItem list,
 * stacks and initialises the rows, and scrolls to the first unclaimed reached row. Each row calls
 * back GetItemGoods on click and RefrashItemGoods to draw its reward icons. A claim sets
 * GameFlashLevel_GetReward, adds the goods, opens a result popup and saves. CurSelectView chooses
 * between the list and the reward-opening view.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameFlashLevelGetControler : MonoBehaviour {

	public UIEventListener ExitButton ;
	
	public UIEventListener GotoButton ;
	
	public GameFlashLevelGetItem parentItem ;
	
	public GameObject FrontPaint ;
	
	public GameObject BackPaint ;

	public GameObject BgPaint ;
	
	public GameObject[] FrontObj ;
	
	public UIAnimationButton[] FrontAnimObj ;
	
	public GameObject[] ShowGoodsObj ;
	
	public UIAnimationButton AnimStart ;

	public GameProgressBarControler ScrollViewProgressBar ;

	public int CurFlashLevel ;
	
	private GameGUIControler gameGui ;
	
	/// <summary>
	/// Slot coordinates for reward icons in the opening view, one {x, y} per icon, chosen by icon
	/// count in getShowRewardPos.
	/// </summary>
	int[,] RewardPos1 = new int[,]{ { -55, -220},  } ;
	int[,] RewardPos2 = new int[,]{ { -160, -220},  { 60, -220},  } ;
	int[,] RewardPos4 = new int[,]{ { -160, -186},  { 60, -186}, { -160, -265},  { 60, -265},  } ;

	int[,] RewardGoodsItemPos1 = new int[,]{ { -133, 6},  } ;
	int[,] RewardGoodsItemPos2 = new int[,]{ { -133, 27},  { -133, -15},  } ;
	int[,] RewardGoodsItemPos4 = new int[,]{ { -167, 27},  { -167, -15}, { -55, 27},  { -55, -15},  } ;

	


	/// <summary>
	/// Rewards for levels 1-10 as {goods index, amount} rows. Level 1 gives 1000 of index 14
	/// (Game_Gold) and 3 of index 5 (GameGood[5]).
	/// </summary>
	int[,] RewardNum1 = new int[,]{ { 14, 1000}, {5, 3} } ;
	int[,] RewardNum2 = new int[,]{ { 14, 2000}, {5, 4} } ;
	int[,] RewardNum3 = new int[,]{ { 14, 3000}, {0, 5} } ;
	int[,] RewardNum4 = new int[,]{ { 14, 4000}, {13, 18} } ;
	int[,] RewardNum5 = new int[,]{ { 14, 5000}, {13, 28} } ;
	int[,] RewardNum6 = new int[,]{ { 14, 7000}, {13, 38} } ;
	int[,] RewardNum7 = new int[,]{ { 14, 10000}, {13, 88} } ;
	int[,] RewardNum8 = new int[,]{ { 14, 11000}, {13, 98} } ;
	int[,] RewardNum9 = new int[,]{ { 14, 12000}, {13, 188} } ;
	int[,] RewardNum10 = new int[,]{ { 14, 13000}, {13, 288} } ;
	
		
	
	
	/// <summary>
	/// Percentage shown on each row, indexed by row number, so it needs one entry for each of the
	/// ten rows.
	/// </summary>
	int[] ProgressNum = new int[]{ 99, 92, 83, 76, 67, 54, 48, 29, 17, 9 } ;
	
	[HideInInspector]
	public GameObject CobjControler ;
	
	private static List<GameFlashLevelGetItem> FlashLevelItem = new List<GameFlashLevelGetItem>() ;
	
	public static int CurSelectView = 0 ;			//0:ScrollView 1:OpenReward
	
	/// <summary>
	/// Indexed by goods index 0-16, the same numbering the reward tables use.
	/// </summary>
	public static string[] CurGoodsSpriteName = new string[]{ "tr-7a" , "tr-5a" , "tr-6a" , "tr-10a" , "tr-8a" , "tr-9a" , "zbdj-25a" , "zbdj-25a" , "zbdj-25a" , "zbdj-25a" , "zbdj-25a" , "zbdj-25a" , "zbdj-25a" , "tr-2a" , "tr-1a" , "tr-4a" , "tr-3a" } ;
	
	// Use this for initialization
	void Start () {
		gameGui = GameObject.Find ("GameGUI").GetComponent<GameGUIControler> ();

		ExitButton.onClick = ExitOnClick ;
		GotoButton.onClick = GotoOnClick ;
		
		Init () ;
	}
	
	
	private void Init()
	{
		// Row i is treated as reached when CurFlashLevel > i, and as the current target when the
		// two are equal.
		int score = GlobalGameDate.ModeCount_Score[0] ;
		
		int curLevel = GameFlashRankControler.CheckLevelNum( score ) ;
		
		CurFlashLevel = curLevel ;
		
		InitFlashLevelItem() ;
		
		RefrashFlashLevelItem() ;
		
		
		RefrashFlashLevelItemPos() ;
		

		
		// The opening view hides the list and the front objects. OpenStartAnimOver turns the front
		// objects back on and fills them.
		if( CurSelectView == 1)
		{
			if( gameGui != null)
			{
				gameGui.gameMusicContronler.PlayEffectSound( GameMusicControler.EffectSoundType.OpenReward);
			}

			BgPaint.SetActive( false ) ;
			BackPaint.SetActive( false ) ;
			FrontPaint.SetActive( true ) ;
			
			AnimStart.setPressState1() ;
			
			for( int i = 0 ; i < FrontObj.Length ; i++)
			{
				FrontObj[ i ].SetActive( false ) ;
			}
			
			for( int i = 0 ; i < FrontAnimObj.Length ; i++)
			{
				FrontAnimObj[ i ].gameObject.SetActive( false ) ;
			}
			
			
			
		}else {
			BgPaint.SetActive( true ) ;
			BackPaint.SetActive( true ) ;
			FrontPaint.SetActive( false ) ;
		}
	}
	
	private void InitFlashLevelItem()
	{
		ScrollViewProgressBar.MaxItem = 7 ;

		FlashLevelItem.Clear() ;
		
		// parentItem becomes row 0 and nine clones follow under the same parent. That makes ten
		// rows, matching ProgressNum and RewardNum1-10.
		FlashLevelItem.Add( parentItem ) ;
		
		for( int i = 0 ; i < 9 ; i++)
		{
			GameObject tempObj =  (GameObject)Instantiate( parentItem.gameObject )  ;
			tempObj.transform.parent = parentItem.transform.parent ;
			tempObj.transform.localScale = CTools.getVector3( 1, 1, 1) ;
			
			GameFlashLevelGetItem tempItem = tempObj.GetComponent<GameFlashLevelGetItem>() ;
			
			FlashLevelItem.Add( tempItem ) ;
		}
	}
	
	private void RefrashFlashLevelItem()
	{
		float ItemSize = parentItem.transform.parent.GetComponent<UIBetterGrid>().itemSize ;
		
		for( int i = 0 ; i < FlashLevelItem.Count ; i++)
		{
			GameFlashLevelGetItem tempItem = FlashLevelItem[i] ;
			
			// Rows stack downwards by the grid's item size. For example, with itemSize 100, row 3
			// sits at y = -300.
			tempItem.transform.localPosition = CTools.getVector3( 0, -ItemSize * i, 0) ;
			
			tempItem.Init( i , this , ProgressNum[i] ) ;
		}
	}


	public void RefrashFlashLevelItemPos()
	{
		bool isSelect = false ;
		
		// Scrolls to the first reached row that is still unclaimed. With CurFlashLevel 3 and
		// claims {1, 0, 0, ...} it picks row 1. If every reached row is claimed, it falls back to
		// row CurFlashLevel - 1.
		for( int i = 0 ; i < GlobalGameDate.GameFlashLevel_GetReward.Length ; i++)
		{
			if( CurFlashLevel > i && GlobalGameDate.GameFlashLevel_GetReward[i] == 0)
			{
				ScrollViewProgressBar.SetMoveIndex( i ) ;
				isSelect = true ;
				break ;
			}
		}
		
		if( !isSelect)
		{
			ScrollViewProgressBar.SetMoveIndex( CurFlashLevel - 1 ) ;
		}
	}
	
	public void GetItemGoods(int Index)
	{
		// Only a reached, unclaimed row pays out. The flag is set before the row is
		// re-initialised, so the row redraws as claimed.
		if( CurFlashLevel > Index && GlobalGameDate.GameFlashLevel_GetReward[Index] == 0)
		{
			GlobalGameDate.GameFlashLevel_GetReward[Index] = 1 ;

			FlashLevelItem[ Index ].Init( Index , this , ProgressNum[ Index ] ) ;

			RefrashFlashLevelItemPos() ;
			
			
			// Row Index uses level Index + 1, so row 0 reads RewardNum1.
			int[,] ShowReward = getShowRewardArray( Index + 1) ; 
			
			// Three slots hold the indices and amounts passed to the popup; each reward table has
			// two rows.
			int[] indexs = new int[3] ;
			int[] nums = new int[3] ;
			
			for( int j = 0 ; j < ShowReward.GetLength(0); j++)
			{
				int tempGoodsIndex = ShowReward[j,0] ;
				
				int tempGoodsNum = ShowReward[j,1] ;
				
				indexs[j] = tempGoodsIndex ;
				
				nums[j] = tempGoodsNum ;
				
				// Below 6 goes to GameGood, below 10 to GameMoneyGood and below 13 to
				// GameEnergyGood. Index 13 is crystal, 14 is gold, and 15 is energy capped at 40.
				if( tempGoodsIndex < 6)
				{
					GlobalGameDate.GameGood[ tempGoodsIndex ] += tempGoodsNum ;
				}else if( tempGoodsIndex < 10)
				{
					GlobalGameDate.GameMoneyGood[ tempGoodsIndex - 6] += tempGoodsNum ;
				}else if( tempGoodsIndex < 13)
				{
					GlobalGameDate.GameEnergyGood[ tempGoodsIndex - 10] += tempGoodsNum ;
				}else if( tempGoodsIndex == 13)
				{
					GlobalGameDate.Game_Crystal += tempGoodsNum ;
				}else if( tempGoodsIndex == 14)
				{
					GlobalGameDate.Game_Gold += tempGoodsNum ;
				}else if( tempGoodsIndex == 15)
				{
					GlobalGameDate.GameEnergy += tempGoodsNum ;
					if( GlobalGameDate.GameEnergy > 40) { GlobalGameDate.GameEnergy = 40 ; }
				}else if( tempGoodsIndex == 15)
				{
					GlobalGameDate.GameCurExp += tempGoodsNum ;
					while( GlobalGameDate.GameCurExp >= GlobalGameDate.GetMaxExp( GlobalGameDate.GameHeroLevel) )
					{
						GlobalGameDate.SetLevel() ;
					}
				}
			}
			
			// Clicks on this panel are switched off, then popup prefab 51 is given this
			// gameObject, the row count and the collected indices and amounts.
			CTools.SetButtonCanOnClick( gameObject , false) ;
			
			GameObject tempObj = gameGui.CreateGUIPrefab( 51 ) ;
			
			GameGoodsLockOKControler tempOKControler = tempObj.GetComponent<GameGoodsLockOKControler>() ;
			
			tempOKControler.Init( gameObject , ShowReward.GetLength(0) , true , indexs , nums ) ;

			GlobalGameDate.SaveGold() ;
			
			GlobalGameDate.SaveGoods() ;

			GlobalGameDate.SaveFlashRank() ;
		}
	}
	
	private int[,] getShowRewardArray( int level)
	{
		switch( level)
		{
			case 1:
				return RewardNum1 ;
			case 2:
				return RewardNum2 ;
			case 3:
				return RewardNum3 ;
			case 4:
				return RewardNum4 ;
			case 5:
				return RewardNum5 ;
			case 6:
				return RewardNum6 ;
			case 7:
				return RewardNum7 ;
			case 8:
				return RewardNum8 ;
			case 9:
				return RewardNum9 ;
			case 10:
				return RewardNum10 ;
			default:
				return null ;
		}
	}
	
	/// <summary>
	/// Three and four icons share the four-slot layout; any other count gives null.
	/// </summary>
	private int[,] getShowRewardPos( int length)
	{
		switch( length)
		{
			case 1:
				return RewardPos1 ;
			case 2:
				return RewardPos2 ;
			case 3:
				return RewardPos4 ;
			case 4:
				return RewardPos4 ;
			default:
				return null ;
		}
	}
	
	private int[,] getShowGoodsItemRewardPos( int length)
	{
		switch( length)
		{
			case 1:
				return RewardGoodsItemPos1 ;
			case 2:
				return RewardGoodsItemPos2 ;
			case 3:
				return RewardGoodsItemPos4 ;
			case 4:
				return RewardGoodsItemPos4 ;
			default:
				return null ;
		}
	}
	
	public void RefrashItemGoods( int Index , UISprite[] itemGets)
	{
		// All row icons are hidden, then one is shown per reward row. For example, Index 3 reads
		// RewardNum4, which has two rows: icon 0 goes to (-133, 27) with sprite 14 and "+4000",
		// and icon 1 to (-133, -15) with sprite 13 and "+18".
		int[,] ShowRewardArray = getShowRewardArray( Index + 1) ;
		
		int[,] ItemGoodsPos = getShowGoodsItemRewardPos( ShowRewardArray.GetLength(0)) ;
		
		for( int i = 0 ; i < itemGets.Length ; i++)
		{
			itemGets[i].gameObject.SetActive( false ) ;
		}
		
		for( int i = 0 ; i < ShowRewardArray.GetLength(0) ; i++)
		{
			itemGets[i].gameObject.SetActive( true ) ; 
			
			itemGets[i].transform.localPosition = CTools.getVector3( ItemGoodsPos[ i, 0] , ItemGoodsPos[ i , 1] , 0) ;
			
			itemGets[i].spriteName = CurGoodsSpriteName[ ShowRewardArray[ i , 0] ] ;
			
			UILabel label = itemGets[i].gameObject.GetComponentInChildren<UILabel>() ;
			
			label.text = "+" + ShowRewardArray[ i , 1] ;
		}
	}
	void OpenStartAnimOver(GameObject obj)
	{
		for( int i = 0 ; i < FrontObj.Length ; i++)
		{
			FrontObj[ i ].SetActive( true ) ;
		}
		
		// GameFlashLevel_GetRewardIndex is used directly as the level, without adding one. It also
		// names the skin of the first animated object below.
		int[,] ShowReward = getShowRewardArray( GlobalGameDate.GameFlashLevel_GetRewardIndex) ; 
		
		int[,] ShowRewardPos = getShowRewardPos( ShowReward.GetLength(0)) ;
		
		for( int i = 0 ; i < ShowGoodsObj.Length ; i++)
		{
			ShowGoodsObj[ i ].SetActive( false ) ;
		}
		
		for( int i = 0 ; i < ShowReward.GetLength(0) ; i++)
		{
			ShowGoodsObj[ i ].SetActive( true ) ; 
			
			GameObject tempShowObj = ShowGoodsObj[ i ] ;
			
			tempShowObj.transform.localPosition = CTools.getVector3( ShowRewardPos[ i, 0] , ShowRewardPos[ i , 1] , 0) ;
			
			UISprite tempChangeSprite = tempShowObj.GetComponent<UISprite>() ;
			
			tempChangeSprite.spriteName = CurGoodsSpriteName[ ShowReward[ i , 0] ] ;
			
			UILabel label = tempShowObj.GetComponentInChildren<UILabel>() ;
			
			label.text = "x" + ShowReward[ i , 1] ;
		}
		
		
		for( int i = 0 ; i < FrontAnimObj.Length ; i++)
		{
			FrontAnimObj[ i ].gameObject.SetActive( true ) ;
		}
		
		FrontAnimObj[0].SetSkin( GlobalGameDate.GameFlashLevel_GetRewardIndex.ToString() ) ;

		GameTeachLogic.CheckGameTeachConditionID( 1 ) ;
	}

	private void ExitOnClick(GameObject button)
	{
		gameGui.ShowGameFlashRank(0);
	}
	
	private void GotoOnClick(GameObject button)
	{
		Close( null ) ;

		GameTeachLogic.CheckGameTeachConditionID( 3 ) ;
	}
	
	// Update is called once per frame
	void Update () 
	{
		
		//按下返回
		if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown (KeyCode.Menu)) 
		{			
			// The back and menu keys act as the exit button only while CTools reports that button
			// as clickable.
			if( CTools.GetCanOnClick(ExitButton) )
			{
				ExitOnClick( null ) ;
			}
		}
	}
	
	public void Close( GameObject button)
	{
		// Re-enables clicks on the panel that opened this one. If that panel has a
		// GameChallengePass, it is sent on to GotoGameFlashRankGet before this panel is destroyed
		// at frame end.
		if( CobjControler != null )
		{
			CTools.SetButtonCanOnClick( CobjControler , true) ;
			
			GameChallengePass tempChallengePass = CobjControler.GetComponent<GameChallengePass>() ;
			
			if( tempChallengePass != null)
			{
				tempChallengePass.GotoGameFlashRankGet() ;
			}
		}
		
		StartCoroutine( CloseGameObject() ) ;
	}
	
	IEnumerator CloseGameObject()
	{
		yield return new WaitForEndOfFrame() ;
		
		GameObject.Destroy( gameObject ) ;
	}
	
	
}
