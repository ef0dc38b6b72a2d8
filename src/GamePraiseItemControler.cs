/*
 * Displays one tip row with its author, text and like count, and toggles the player's like. A
 * click adds or removes the entry's ID in GlobalGameDate.GamePraiseList, changes the local
 * PraiseCount without letting it drop below 0, saves, and sends the change to the server with 1
 * for a like and 0 for an unlike.
 */
using UnityEngine;

public class GamePraiseItemControler : MonoBehaviour {

	public UIEventListener getButton;
	
	public UILabel LevelDesc;
	public UILabel LevelPraise;
	public UISprite PraiseSelect;
	
	private GamePraiseControler PraiseControler;
	private LevelDescInfo mlevelDescInfo;
	private float onclickTime = 0f;
	// Use this for initialization
	void Start () {
		getButton.onClick = GetOnClick;
	}
	//创建界面
	public void Init(LevelDescInfo levelDescInfo,GamePraiseControler GetControler)
	{
		PraiseControler = GetControler;
		
		mlevelDescInfo = levelDescInfo;
		LevelDesc.text = mlevelDescInfo.UserName+":"+mlevelDescInfo.DescText;
		LevelPraise.text = mlevelDescInfo.PraiseCount+"";
		RefrashItem();
	}
	void RefrashItem()
	{
		LevelPraise.text = mlevelDescInfo.PraiseCount+"";
		if(GlobalGameDate.GamePraiseList.Contains(mlevelDescInfo.ID) )
		{
			// pr_2a marks a tip the player has liked and pr_1a one they have not.
			PraiseSelect.spriteName = "pr_2a";
				
		}else{
			PraiseSelect.spriteName = "pr_1a";
		}
	}
	void GetOnClick(GameObject button)
	{
		if( onclickTime <= 0 )
		{
			// After each toggle, clicks are ignored for 10 seconds; Update counts this down.
			onclickTime = 10;
			if(GlobalGameDate.GamePraiseList.Contains(mlevelDescInfo.ID) )
			{
				mlevelDescInfo.PraiseCount--;
				if( mlevelDescInfo.PraiseCount < 0 ) mlevelDescInfo.PraiseCount = 0;
				GlobalGameDate.GamePraiseList.Remove(mlevelDescInfo.ID);
				GlobalGameDate.SaveGamePraise();
				StartCoroutine(Server_Player.Praise_LevelDesc(mlevelDescInfo.ID,0));
			}
			else
			{
				mlevelDescInfo.PraiseCount++;
				GlobalGameDate.GamePraiseList.Add(mlevelDescInfo.ID);
				GlobalGameDate.SaveGamePraise();
				StartCoroutine(Server_Player.Praise_LevelDesc(mlevelDescInfo.ID,1));
			}
			RefrashItem();
		}
	}
	
	void Update()
	{
		if( onclickTime > 0 )
		{
			onclickTime -= Time.deltaTime;
		}
	}
}
