/*
 * Displays one row of the flash ranking built by GameFlashWorldRankControler. Init stores the row
 * index, player record and controller, then RefrashItem draws the rank badge, head, name, score,
 * an own-row marker, and a score-level frame with a star. Clicking the row opens the add-friend
 * dialog and disables the controller's buttons.
 */
using UnityEngine;
//世界排行中的 item 班子
public class GameFlashWorldItem : MonoBehaviour
{
	public UIEventListener Button_OnClick;
	public UISprite RankTop3;
	public NumberUISprite RankNum;
	public UISprite RankHead;
	public UILabel RankName;
	public NumberUISprite RankScore;
	public UISprite ShowMe;
	public UISprite RankBg;
	public UISprite FlashLevelBg;
	public UISprite FlashLevelStar;
	
	public int CurIndex;//此方块在世界中生成的序列，用来初始化数据的位置
	public MyFriends mFriend;//此方块初始化的数据
	public GameFlashWorldRankControler WorldRankControler;
	private GameGUIControler gameGui;
	
	void Start ()
	{
		if(Button_OnClick != null)
		{
			UIEventListener.Get(Button_OnClick.gameObject).onClick = ButtonOnClick;
		}
		gameGui = GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
	}

	// 个人头像界面初始化
	public void Init(int Index , MyFriends friend , GameFlashWorldRankControler Cobj)
	{
		CurIndex = Index;
		mFriend = friend;
		WorldRankControler = Cobj;
		
		RefrashItem();
	}

	// 刷新头像
	void RefrashItem()
	{
		// Rows 0 to 2 use the medal sprites "zb-52a" to "zb-54a". Later rows show CurIndex + 1, so
		// row 3 reads 4.
		if(CurIndex < 3)
		{
			RankTop3.gameObject.SetActive(true);
			RankNum.gameObject.SetActive(false);
			RankTop3.spriteName = "zb-" + (52 + CurIndex) + "a";
		}
		else
		{
			RankTop3.gameObject.SetActive(false);
			RankNum.gameObject.SetActive(true);
			RankNum.SetNumber(CurIndex + 1);
		}
		
		//判断个人头像和但前用户ID一致，显示彩板方块
		RankHead.spriteName = "GameSet_Head" + mFriend.PlayerHead;
		RankName.text = mFriend.PlayerName;
		RankScore.SetNumber(mFriend.PlayerScoreFlash);
		
		int cindex = GameFlashWorldRankSelectControler.CheckSelectMyFriend(mFriend.PlayerID);
		// ShowMe starts hidden. Only the row whose id equals GlobalGameDate.PlayerID shows it,
		// together with the "phb-1a" background.
		ShowMe.gameObject.SetActive(false);
		if(mFriend.PlayerID.Equals((string)GlobalGameDate.PlayerID))    
		{
			ShowMe.gameObject.SetActive(true);
			RankBg.spriteName = "phb-1a";
		}
		else
		{
			RankBg.spriteName = "phb-2a";
		}
		
		int showscorelevelnum = GameFlashRankControler.CheckFriendLevelNum(mFriend.PlayerScoreFlash);
		FlashLevelBg.spriteName = GameFlashRankControler.scoreLevelName1[showscorelevelnum];
		// Level 0 sets the star sprite name to "null". A level n above 0 uses "dw-" + (48 - n), so
		// level 1 gives "dw-47a" and level 3 gives "dw-45a".
		if(showscorelevelnum > 0)
		{
			FlashLevelStar.spriteName = "dw-"+ (47 - showscorelevelnum+1) + "a";
		}
		else
		{
			FlashLevelStar.spriteName = "null";
		}
	}
	
	private void ButtonOnClick(GameObject button)
	{
		GameObject Cobj = gameGui.ShowGameAddFriend();
		CTools.SetButtonCanOnClick(WorldRankControler.gameObject , false);
		GameAddFriendControler friendControler = Cobj.GetComponent<GameAddFriendControler>();
		// Only ControlerObj is set on the add-friend controller, pointing at this row's rank
		// screen. The other three controller references are cleared.
		friendControler.FriendControler = null;
		friendControler.RankControler = null;
		friendControler.SettingControler = null;
		friendControler.ControlerObj = WorldRankControler.gameObject;
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
}
