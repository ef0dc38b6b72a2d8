/*
 * Draws one row of the level-reward list and forwards its button click to the controller's
 * GetItemGoods with the row's TypeID. Init must run before any click, since it stores the
 * controller. Init sets the row's sprites, percentage, claim state, unlock conditions and lock
 * icon from TypeID, the controller's CurFlashLevel and GlobalGameDate. It then has the controller
 * lay out the reward icons.
 */
using UnityEngine;

public class GameFlashLevelGetItem : MonoBehaviour {
	
	public int TypeID ;
	
	public UIEventListener getButton ;
	
	public UISprite SpLevel ;
	
	public UISprite SpName ;
	
	public UISprite SpIcon ;
	
	public UISprite SpStars ;
	
	public UILabel LaShowNum ;
	
	public UILabel LaShowTitle1 ;
	
	public UILabel LaShowTitle2 ;
	
	public UISprite SpShowTitle1 ;
	
	public UISprite SpShowTitle2 ;
	
	public UISprite[] SpsShowGet ;

	public UISprite[] SpsBg ; 

	public UISprite[] SpsButtonBg ; 

	public UISprite SpTitleGet ;

	public UISprite SpLock ;

	
	/// <summary>
	/// Percentage passed in by the controller, shown in front of the reached-players text.
	/// </summary>
	private int progressNum ;
	
	
	private GameFlashLevelGetControler FlashLevelGetControler ;
	
	
	// Use this for initialization
	void Start () 
	{
		getButton.onClick = GetOnClick ;
	}
	
	public void Init( int Index , GameFlashLevelGetControler GetControler , int proNum)
	{
		TypeID = Index ;
		
		FlashLevelGetControler = GetControler ;
		
		progressNum = proNum ;
		
		// Sprite names are built from TypeID: TypeID 2 gives "dw-6a" for the level and "dw-45a"
		// for the stars. The name and icon tables are read at TypeID + 1.
		SpLevel.spriteName = "dw-" + ( 4 + TypeID ) + "a" ;
		SpName.spriteName = GameFlashRankControler.scoreLevelName2[ TypeID + 1 ] ;		//名称
		SpIcon.spriteName = GameFlashRankControler.scoreLevelName1[ TypeID + 1] ;
		SpStars.spriteName = "dw-" + ( 47 - TypeID ) + "a" ;
		
		
		// Reached rows get the reached background and a title that follows the claim flag. It is
		// "dw-23a" at width 108 when claimed and "dw-22a" at width 146 when not.
		if( FlashLevelGetControler.CurFlashLevel > TypeID )
		{
			LaShowNum.text = "[ff0000]" + progressNum + "%[-][974d18]玩家已达成[-]" ;
			
			SpsBg[0].spriteName = "gflg_beijing_2" ;
			SpsButtonBg[0].spriteName = "dw-18-1a" ;
			
			if( GlobalGameDate.GameFlashLevel_GetReward[TypeID] > 0)
			{
				SpTitleGet.spriteName = "dw-23a" ;
				SpTitleGet.width = 108 ;
			}else {
				SpTitleGet.spriteName = "dw-22a" ;
				SpTitleGet.width = 146 ;
			}
			
		}else {
			
			LaShowNum.text = "[ff0000]" + progressNum + "%[-][005257]玩家已达成[-]" ;
			
			SpsBg[0].spriteName = "gflg_beijing_3" ;
			SpsButtonBg[0].spriteName = "dw-21-1a" ;
			
			SpTitleGet.spriteName = "dw-24a" ;
			SpTitleGet.width = 108 ;
		}
		

		
		int score = GlobalGameDate.ModeCount_Score[0] ;
		
		int scoreLimit = GameFlashRankControler.scoreLevelNum[ TypeID + 1] ;
		
		
		// Only the row equal to CurFlashLevel shows progress counts and check icons; every other
		// row shows just the requirement text.
		if( FlashLevelGetControler.CurFlashLevel == TypeID)
		{
			SpShowTitle1.gameObject.SetActive( true ) ;
			SpShowTitle2.gameObject.SetActive( true ) ;
			
			if( score >= scoreLimit)
			{
				// scoreLimit / 10000 is integer division for the 万 unit, so 150000 shows 15. Once
				// the score meets the limit, the count shows limit/limit instead of score/limit.
				LaShowTitle1.text = "1.最高分达到" + scoreLimit / 10000 + "万(" + scoreLimit + "/" + scoreLimit + ")" ;
				CTools.SetUILabelColor( LaShowTitle1 , 120f , 50f , 50f , 255f) ;
				SpShowTitle1.spriteName = "dw-25a" ;
			}else {
				LaShowTitle1.text = "1.最高分达到" + scoreLimit / 10000 + "万(" + score + "/" + scoreLimit + ")" ;
				CTools.SetUILabelColor( LaShowTitle1 , 255f , 0f , 0f , 255f) ;
				SpShowTitle1.spriteName = "dw-26a" ;
			}
			
			int LimitNum2 = GameFlashRankControler.LimitNum2[ TypeID + 1] ;
			
			bool isUnLimit = false ;
			
			// Level TypeID + 1 picks the second condition: levels 1-2 use hero level, 3-4 the
			// highest stage and 5-6 the sign-in count. Any other level has no condition and counts
			// as met.
			switch( TypeID + 1)
			{
			case 1:
			case 2:
				if( GlobalGameDate.GameHeroLevel >= LimitNum2 )
				{
					LaShowTitle2.text = "2.角色等级达到" + LimitNum2 + "级(" + LimitNum2 + "/" + LimitNum2 + ")" ;
					isUnLimit = true ;
				}else {
					LaShowTitle2.text = "2.角色等级达到" + LimitNum2 + "级(" + GlobalGameDate.GameHeroLevel + "/" + LimitNum2 + ")" ;
					isUnLimit = false ;
				}
				break ;
			case 3:
			case 4:
				if( GlobalGameDate.GameMaxLevel >= LimitNum2 )
				{
					LaShowTitle2.text = "2.关卡模式第" + LimitNum2 + "关(" + LimitNum2 + "/" + LimitNum2 + ")" ;
					isUnLimit = true ;
				}else {
					LaShowTitle2.text = "2.关卡模式第" + LimitNum2 + "关(" + GlobalGameDate.GameMaxLevel + "/" + LimitNum2 + ")" ;
					isUnLimit = false ;
				}
				break ;	
			case 5:
			case 6:
				LaShowTitle2.text = "2.签到次数超过" + LimitNum2 + "次" ;
				if( GlobalGameDate.SignDayNum >= LimitNum2)
				{
					LaShowTitle2.text = "2.签到次数超过" + LimitNum2 + "次(" + LimitNum2 + "/" + LimitNum2 + ")" ;
					isUnLimit = true ;
				}else {
					LaShowTitle2.text = "2.签到次数超过" + LimitNum2 + "次(" + GlobalGameDate.SignDayNum + "/" + LimitNum2 + ")" ;
					isUnLimit = false ;
				}
				break ;	
			default:
				LaShowTitle2.text = "2.无" ;
				isUnLimit = true ;
				break ;
			}
			
			
			// Met conditions use colour (120, 50, 50) with "dw-25a"; unmet ones use red with
			// "dw-26a".
			if( isUnLimit)
			{
				CTools.SetUILabelColor( LaShowTitle2 , 120f , 50f , 50f , 255f) ;
				SpShowTitle2.spriteName = "dw-25a" ;
			}else {
				CTools.SetUILabelColor( LaShowTitle2 , 255f , 0f , 0f , 255f) ;
				SpShowTitle2.spriteName = "dw-26a" ;
			}
		}else {
			
			CTools.SetUILabelColor( LaShowTitle1 , 120f , 50f , 50f , 255f) ;
			
			SpShowTitle1.gameObject.SetActive( false ) ;
			SpShowTitle2.gameObject.SetActive( false ) ;
			
			LaShowTitle1.text = "1.最高分达到" + scoreLimit / 10000 + "万" ;
			
			switch( TypeID + 1)
			{
			case 1:
			case 2:
				LaShowTitle2.text = "2.角色等级达到" + GameFlashRankControler.LimitNum2[ TypeID + 1] + "级" ;
				break ;	
			case 3:
			case 4:
				LaShowTitle2.text = "2.关卡模式第" + GameFlashRankControler.LimitNum2[ TypeID + 1] + "关" ;
				break ;	
			case 5:
			case 6:
				LaShowTitle2.text = "2.签到次数超过" + GameFlashRankControler.LimitNum2[ TypeID + 1] + "次" ;
				break ;	
			default:
				LaShowTitle2.text = "2.无" ;
				break ;
			}
		}
		
		
		// The lock sprite is shown whenever this row's reward has been claimed.
		if( GlobalGameDate.GameFlashLevel_GetReward[TypeID] > 0)
		{
			SpLock.gameObject.SetActive( true ) ;
		}else {
			SpLock.gameObject.SetActive( false ) ;
		}

		// Runs after TypeID is set, because the controller picks this row's reward table from it
		// when drawing into SpsShowGet.
		FlashLevelGetControler.RefrashItemGoods( TypeID , SpsShowGet ) ;

	}
	
	
	private void GetOnClick(GameObject button)
	{
		FlashLevelGetControler.GetItemGoods( TypeID ) ;
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
