/*
 * Fills one ranking row from a friend and its list position, and passes the challenge click to the
 * owning GameRankControler.
 */
using UnityEngine;

/// <summary>
/// 挑战排行中的一名好友：名次、头像、名字、当前模式成绩，点击挑战
/// </summary>
public class GameRankItemControler : MonoBehaviour
{
	public UILabel Item_Rank;
	public UISprite Item_PlayerHead;
	public UILabel Item_PlayerName;
	public UILabel Item_Score;
	public UIEventListener Button_Challenge;

	[HideInInspector]
	public MyFriends m_Player;
	private GameRankControler RankControler;

	public void Init(int Index, MyFriends player, GameRankControler rank)
	{
		m_Player = player;
		RankControler = rank;
		Item_Rank.text = (Index + 1).ToString();
		Item_PlayerHead.spriteName = "GameSet_Head" + player.PlayerHead;
		Item_PlayerName.text = player.PlayerName;
		// The score is shown in seconds in mode 3 and in points in every other mode.
		Item_Score.text = GameRankControler.GetModeScore(player).ToString() + (GlobalGameDate.GameMode == 3 ? "秒" : "分");
		// Hides the challenge button on the player's own row, found by matching the player id.
		Button_Challenge.gameObject.SetActive(!player.PlayerID.Equals((string)GlobalGameDate.PlayerID));
		Button_Challenge.onClick = ChallengeOnClick;
	}

	void ChallengeOnClick(GameObject button)
	{
		RankControler.Challenge(m_Player);
	}
}
