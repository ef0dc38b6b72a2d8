/*
 * Shows the player's running totals from GlobalGameDate in a fixed list of labels and closes
 * through the exit button or the Escape or Menu key. Closing destroys the window at end of frame
 * and re-enables the window that opened it.
 */
using UnityEngine;
using System.Collections;

public class GameDateControler : MonoBehaviour {
	
	public UIEventListener Button_Exit;
		
	/// <summary>
	/// Needs at least 18 labels; each index is bound to one statistic in InitStart.
	/// </summary>
	public UILabel[] Lable_Count;

	[HideInInspector]
	public GameObject CobjControler;
	Animator anim;
	GameGUIControler gameGui;


	void Start () {
		Button_Exit.onClick=ExitOnClick;
		
		gameGui=GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
		anim=GetComponent<Animator>();	
		InitStart();
	}
	
	public void InitStart()
	{
		// gameGui is looked up again here, so InitStart also works when called apart from Start.
		gameGui=GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
		// 获取数据
		Lable_Count[0].text=GlobalGameDate.Count_Line+" 行";
		Lable_Count[1].text=GlobalGameDate.Count_MaxCombo+" 次";
		// Seconds are turned into whole minutes, e.g. 150 becomes 2 分.
		Lable_Count[2].text=(int) (GlobalGameDate.Count_GameTime / 60d)+" 分";
		Lable_Count[3].text=GlobalGameDate.Count_GoodsNum+" 个";
		Lable_Count[4].text=GlobalGameDate.Count_Gold.ToString();
		// Experience is shown through GetCountExp for the current hero level, not as a stored
		// counter.
		Lable_Count[5].text=GlobalGameDate.GetCountExp((int)GlobalGameDate.GameHeroLevel).ToString();
		Lable_Count[6].text=GlobalGameDate.Count_Silver.ToString();
		Lable_Count[7].text=GlobalGameDate.Count_Diamond.ToString();
		Lable_Count[8].text=GlobalGameDate.GameStars.ToString();
		Lable_Count[9].text=GlobalGameDate.GameHonors.ToString();
		Lable_Count[10].text=GlobalGameDate.Count_LevelWins+" 次";
		Lable_Count[11].text=GlobalGameDate.Count_ChallengeWins+" 次";
		Lable_Count[12].text=GlobalGameDate.Count_WeekTimes+" 次";
		Lable_Count[13].text=GlobalGameDate.Count_MonthTimes+" 次";
		Lable_Count[14].text=GlobalGameDate.Count_MonthFirstTimes+" 次";
		// Entries 15–17 are the best results of modes 0–2; mode 2 is shown in seconds, not points.
		Lable_Count[15].text=GlobalGameDate.ModeCount_Score[0]+" 分";
		Lable_Count[16].text=GlobalGameDate.ModeCount_Score[1]+" 分";
		Lable_Count[17].text=GlobalGameDate.ModeCount_Score[2]+" 秒";
	}

	void ExitOnClick(GameObject button)
	{
		Close(null);
	}

	public void StartAnimOver(GameObject Cobj)
	{

	}
	//-----------------------------------------------关闭界面----------------
	public void Close(GameObject Cobj)
	{
		// The Close bool is set to false here, and the object is destroyed at end of frame.
		anim.SetBool("Close",false);
		StartCoroutine(CloseGameObject());
		if(CobjControler!=null)
		{
			CTools.SetButtonCanOnClick(CobjControler,true);
		}
	}
	IEnumerator CloseGameObject()
	{
		yield return new WaitForEndOfFrame();
		Destroy(gameObject);
	}
	//------------------------------------快捷关闭界面------------------
	private void Update()
	{
		// Escape or Menu act like the exit button, but only while that button is clickable.
		if(Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Menu))
		{
			if(CTools.GetCanOnClick(Button_Exit))
			ExitOnClick(null);
		}
	}
}
