/*
 * Shows one entry of the single-player flash ranking together with a silver reward the viewer can
 * claim for that friend. Init copies the friend's name, head and score, computes the reward, picks
 * a medal and tint for the top three, then calls RefrashButton to set the claim area from
 * GlobalGameDate.GameFlashRank_Get. Clicking a claimable entry marks it claimed, adds the gold,
 * saves both values, disables the rank controller's buttons and opens a reward dialog.
 */
using UnityEngine;

public class GameFlashRankItem : MonoBehaviour
{
    public UILabel playerName;
	public UISprite playerIcon;
	public UILabel playerScore;
	public UILabel GetSilver;
	public UISprite RewardBg;
	public UISprite getRewardBg;
	public UISprite ShowRank;
	public UISprite ShowRankColor;
	public UIEventListener getButton;

	private MyFriends CurFriend;
	private int rankIndex;
	private GameGUIControler gameGui;
	private GameFlashRankControler FlashRankControler;
	
	void Start ()
	{
        gameGui = GameObject.Find("GameGUI").GetComponent<GameGUIControler>();	
        UIEventListener.Get(getButton.gameObject).onClick = getButtonOnClick;
	}
	
	void getButtonOnClick(GameObject button)
	{
		// The entry whose PlayerID is "me" can never be claimed; RefrashButton shows it with the
		// "zb-73a" marker instead.
		if(CurFriend.PlayerID == "me")
		{
			return;
		}
		int index = GameFlashWorldRankSelectControler.CheckSelectMyFriend(CurFriend.PlayerID);
		// A state of 1 means claimable, and it is set to 2 before the gold is added, so a repeated
		// click finds nothing to claim. The reward uses integer division: a score of 35000 pays
		// FlashGetSilent times 3, and any score below 10000 pays nothing.
		if(GlobalGameDate.GameFlashRank_Get[index] == 1)
		{
			GlobalGameDate.GameFlashRank_Get[index]  = 2;
			GlobalGameDate.Game_Gold += (GameFlashRankControler.FlashGetSilent * (CurFriend.PlayerScoreFlash/10000));
			GlobalGameDate.SaveGold();
			GlobalGameDate.SaveFlashRank();
			// The rank controller's buttons are switched off while the reward dialog (GUI prefab
			// 51) is open, and that dialog is handed FlashRankControler.gameObject.
			CTools.SetButtonCanOnClick(FlashRankControler.gameObject , false);
			GameObject Cobj = gameGui.CreateGUIPrefab(51);
			GameGoodsLockOKControler controler = Cobj.GetComponent<GameGoodsLockOKControler>();
			controler.Init(FlashRankControler.gameObject , 1 , true , new int[]{14} , new int[]{GameFlashRankControler.FlashGetSilent * (CurFriend.PlayerScoreFlash/10000)});
			RefrashButton();
		}
	}
	
	void RefrashButton()
	{
		int index = GameFlashWorldRankSelectControler.CheckSelectMyFriend(CurFriend.PlayerID);
		if(CurFriend.PlayerID == "me")
		{
			RewardBg.spriteName = "zb-71a";
			getRewardBg.gameObject.SetActive(true);
			getRewardBg.spriteName = "zb-73a";
			GetSilver.gameObject.SetActive(false);
		}
		else if(GlobalGameDate.GameFlashRank_Get[index] == 2)
		{
			RewardBg.spriteName = "zb-71a";
			getRewardBg.gameObject.SetActive(true);
			getRewardBg.spriteName = "zb-72a";
			GetSilver.gameObject.SetActive(false);
		}
		else if(GlobalGameDate.GameFlashRank_Get[index] == 1)
		{
			RewardBg.spriteName = "zb-50a";
			getRewardBg.gameObject.SetActive(false);
			GetSilver.gameObject.SetActive(true);
		}
		else
		{
			RewardBg.spriteName = "zb-70a";
			getRewardBg.gameObject.SetActive(false);
			GetSilver.gameObject.SetActive(true);
		}
	}
	
	public void Init( MyFriends friend , int Rank , GameFlashRankControler RankControler )
	{
		CurFriend = friend;
		rankIndex = Rank;
		FlashRankControler = RankControler;
		
		playerName.text = friend.PlayerName;
		playerIcon.spriteName = "GameSet_Head" + friend.PlayerHead;
		playerScore.text = friend.PlayerScoreFlash.ToString();
		GetSilver.text = (GameFlashRankControler.FlashGetSilent * (friend.PlayerScoreFlash/10000)).ToString();
		if(rankIndex < 3)
		{
			ShowRank.gameObject.SetActive(true);
			ShowRank.spriteName = "zb-"+ (52+rankIndex) + "a";
			ShowRankColor.gameObject.SetActive(true);
			// Ranks 0, 1 and 2 each get their own tint. Any lower rank keeps ShowRankColor active
			// with whatever colour it already has.
			switch(rankIndex)
			{
			case 0:
				ShowRankColor.color = new Color(254/255.0f , 241/255.0f , 25/255.0f );
				break;
			case 1:
				ShowRankColor.color = new Color(255/255.0f , 255/255.0f , 255/255.0f );
				break;
			case 2:
				ShowRankColor.color = new Color(237/255.0f , 166/255.0f , 28/255.0f );
				break;
			}
		}
		else
		{
			ShowRank.gameObject.SetActive(false);
			ShowRankColor.gameObject.SetActive(true);
		}
		RefrashButton();
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
}
