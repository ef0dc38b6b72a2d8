/*
 * Fills one row of the friend flash leaderboard from a MyFriends record. Init stores the row's
 * position, player data and owning rank controller, then RefrashItem draws the rank badge, head
 * sprite, name, flash score, own-row background and score-level frame. Start wires the click
 * handler and looks up the GUI controller.
 */
using UnityEngine;
using LitJson;

//单人版排行item
public class GameFlashRankFriendItem : MonoBehaviour
{
	public UIEventListener Button_OnClick;
	public UISprite RankTop3;
	public NumberUISprite RankNum;
	public UISprite RankHead;
	public UILabel RankName;
	public NumberUISprite RankScore;
	public UISprite RankBg;
	public UISprite FlashLevelBg;
	
	public int CurIndex;//此方块在世界中生成的序列，用来初始化数据的位置
	public MyFriends mFriend;//此方块初始化的数据
	public GameFlashRankControler FlashRankControler;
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
	public void Init(int Index , MyFriends friend , GameFlashRankControler Cobj)
	{
		CurIndex = Index;
		mFriend = friend;
		FlashRankControler = Cobj;
		
		RefrashItem();
	}

	private void RefrashItem()
	{
		// Positions 0 to 2 show a medal sprite instead of a number: index 0 gives "zb-52a" and
		// index 2 gives "zb-54a". From index 3 on the number is one-based, so index 3 displays 4.
		if(CurIndex < 3)
		{
			RankTop3.gameObject.SetActive(true);
			RankNum.gameObject.SetActive(false);
			RankTop3.spriteName = "zb-"+ (52+CurIndex) + "a";
		}
		else
		{
			RankTop3.gameObject.SetActive(false);
			RankNum.gameObject.SetActive(true);
			RankNum.SetNumber(CurIndex+1);
		}
		
		//判断个人头像和但前用户ID一致，显示彩板方块
		RankHead.spriteName = "GameSet_Head" + mFriend.PlayerHead;
		RankName.text = mFriend.PlayerName;
		RankScore.SetNumber(mFriend.PlayerScoreFlash);
		
		int cindex = GameFlashWorldRankSelectControler.CheckSelectMyFriend(mFriend.PlayerID);
		// The current player's own row is found by comparing ids with GlobalGameDate.PlayerID and
		// gets the "phb-1a" background; every other row gets "phb-2a".
		if(mFriend.PlayerID.Equals((string)GlobalGameDate.PlayerID))      
		{
			RankBg.spriteName = "phb-1a";
		}
		else
		{
			RankBg.spriteName = "phb-2a";
		}
		// The level number from CheckFriendLevelNum is used directly as an index into
		// scoreLevelName2.
		int showscorelevelnum = GameFlashRankControler.CheckFriendLevelNum(mFriend.PlayerScoreFlash);
		FlashLevelBg.spriteName = GameFlashRankControler.scoreLevelName2[showscorelevelnum];
	}
	
	private void ButtonOnClick(GameObject button)
	{
		
	}
	// Update is called once per frame
	void Update ()
	{
		
	}
}
