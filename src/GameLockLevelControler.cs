/*
 * Shows the player's total stars against the stars needed to unlock, refreshed every frame, and
 * starts InitIndex at the minimum lock length.
 */
using UnityEngine;
using Holoville.HOTween;
using CodeStage.AntiCheat.ObscuredTypes;

public class GameLockLevelControler : MonoBehaviour {

	public UIAnimationShowButton	ShowButton;
	
	public int						GameLockLength_Min;
	public int						GameLockLength_Max;

	public int						UnLockStars;
	public UILabel					StarsShow;

	public int						InitIndex;
	
	void Start () {
		InitIndex	= GameLockLength_Min;
	}
	
	// Update is called once per frame
	void Update () {
		StarsShow.text = "" + GlobalGameDate.GameStars + "/" + UnLockStars;
	}
}
