/*
 * One row of the rival-selection lists. Init stores the row's rank index, player and owning
 * screen, fills the visuals and syncs the selection highlight. Clicking a row with a visible
 * select marker toggles its player in the GlobalGameDate.GameFlashRank_* slots. Clicking any other
 * row, such as the player's own or a rival already got, opens the add-friend screen instead.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class GameFlashWorldRankSelectItem : MonoBehaviour
{
	private void Start()
	{
		this.Button_OnClick.onClick = new UIEventListener.VoidDelegate(this.ButtonOnClick);
		this.gameGui = GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
	}

	/// <summary>
	/// SelectControler must be set before SetSelectItem, which updates that screen's label.
	/// </summary>
	public void Init(int Index, MyFriends friend, GameFlashWorldRankSelectControler Cobj)
	{
		this.CurIndex = Index;
		this.mFriend = friend;
		this.SelectControler = Cobj;
		this.RefrashItem();
		this.SetSelectItem();
	}

	private void RefrashItem()
	{
		// Indexes 0 to 2 use a sprite built from the index, so index 1 gives zb-53a; later rows
		// show index + 1 as a number.
		if (this.CurIndex < 3)
		{
			this.RankTop3.gameObject.SetActive(true);
			this.RankNum.gameObject.SetActive(false);
			this.RankTop3.spriteName = "zb-" + (52 + this.CurIndex) + "a";
		}
		else
		{
			this.RankTop3.gameObject.SetActive(false);
			this.RankNum.gameObject.SetActive(true);
			this.RankNum.SetNumber(this.CurIndex + 1);
		}
		this.RankHead.spriteName = "GameSet_Head" + this.mFriend.PlayerHead;
		this.RankName.text = this.mFriend.PlayerName;
		this.RankScore.SetNumber(this.mFriend.PlayerScoreFlash);
		// The reward is FlashGetSilent times the whole 10000s of the score, using integer
		// division; a score of 25000 with FlashGetSilent 5 gives 10.
		this.RankSilver.SetNumber(GameFlashRankControler.FlashGetSilent * (this.mFriend.PlayerScoreFlash / 10000));
		int num = GameFlashWorldRankSelectControler.CheckSelectMyFriend(this.mFriend.PlayerID);
		this.RankSelect.gameObject.SetActive(false);
		this.RankSilver.transform.parent.gameObject.SetActive(false);
		this.ShowMe.gameObject.SetActive(false);
		this.ShowGetOK.gameObject.SetActive(false);
		// The player's own row hides the reward and select marker. Other rows show the got marker
		// when their slot's flag is set, and the select marker otherwise.
		if (this.mFriend.PlayerID.Equals(GlobalGameDate.PlayerID))
		{
			this.ShowMe.gameObject.SetActive(true);
		}
		else
		{
			this.RankSilver.transform.parent.gameObject.SetActive(true);
			if (num >= 0 && (int)GlobalGameDate.GameFlashRank_Get[num] > 0)
			{
				this.ShowGetOK.gameObject.SetActive(true);
			}
			else
			{
				this.RankSelect.gameObject.SetActive(true);
			}
		}
	}

	/// <summary>
	/// SelectIndex 1 means the player holds a slot. Selected rows and unselected rows each get
	/// their own pair of marker and background sprites.
	/// </summary>
	private void SetSelectItem()
	{
		if (GameFlashWorldRankSelectControler.CheckSelectMyFriend(this.mFriend.PlayerID) >= 0)
		{
			this.SelectIndex = 1;
			this.RankSelect.spriteName = "phb-11a";
			this.RankBg.spriteName = "phb-1a";
		}
		else
		{
			this.SelectIndex = 0;
			this.RankSelect.spriteName = "phb-12a";
			this.RankBg.spriteName = "phb-2a";
		}
		this.SelectControler.RefreshSelectNum();
	}

	private void ButtonOnClick(GameObject button)
	{
		// Only rows whose select marker is visible toggle a pick; the rest open the add-friend
		// screen and disable the owning screen's buttons.
		if (this.mFriend != null && this.RankSelect.gameObject.activeSelf)
		{
			int num = GameFlashWorldRankSelectControler.CheckSelectMyFriend(this.mFriend.PlayerID);
			if (this.SelectIndex == 1)
			{
				// A slot whose reward is already got cannot be cleared. Clearing empties the ID,
				// name, icon and score, but leaves the got flag as it is.
				if ((int)GlobalGameDate.GameFlashRank_Get[num] > 0)
				{
					return;
				}
				GlobalGameDate.GameFlashRank_ID[num] = null;
				GlobalGameDate.GameFlashRank_Name[num] = null;
				GlobalGameDate.GameFlashRank_Icon[num] = 0;
				GlobalGameDate.GameFlashRank_Score[num] = 0;
				this.SetSelectItem();
			}
			else
			{
				// Fills the first free slot; when no slot is free the click is ignored.
				num = GameFlashWorldRankSelectControler.CheckCanAddSelectMyFriend();
				if (num >= 0)
				{
					GlobalGameDate.GameFlashRank_ID[num] = this.mFriend.PlayerID;
					GlobalGameDate.GameFlashRank_Name[num] = this.mFriend.PlayerName;
					GlobalGameDate.GameFlashRank_Icon[num] = this.mFriend.PlayerHead;
					GlobalGameDate.GameFlashRank_Score[num] = this.mFriend.PlayerScoreFlash;
					this.SetSelectItem();
				}
			}
		}
		else
		{
			GameObject gameObject = this.gameGui.ShowGameAddFriend();
			CTools.SetButtonCanOnClick(this.SelectControler.gameObject, false);
			GameAddFriendControler component = gameObject.GetComponent<GameAddFriendControler>();
			component.FriendControler = null;
			component.RankControler = null;
			component.SettingControler = null;
			component.ControlerObj = this.SelectControler.gameObject;
		}
	}

	private void Update()
	{
	}

	public UIEventListener Button_OnClick;

	public UISprite RankTop3;

	public NumberUISprite RankNum;

	public UISprite RankHead;

	public UILabel RankName;

	public NumberUISprite RankScore;

	public NumberUISprite RankSilver;

	public UISprite RankSelect;

	public UISprite ShowMe;

	public UISprite ShowGetOK;

	public UISprite RankBg;

	/// <summary>
	/// Position in the sorted list, used for the top-three sprite and for the displayed rank
	/// number.
	/// </summary>
	public int CurIndex;

	public int SelectIndex;

	public MyFriends mFriend;

	public GameFlashWorldRankSelectControler SelectControler;

	private GameGUIControler gameGui;
}
