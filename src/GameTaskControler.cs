/*
 * Shows the task text selected by index from TaskName. On close, it either resumes a game in
 * progress or hands control back to gameRun.ShowGameTask. Init sets the type for the opening
 * display. InitReset clears the type so that Start works it out from the current match or level.
 */
using UnityEngine;

/// <summary>
/// 游戏任务界面：开局时显示本关任务，关闭后开始游戏；游戏中再次查看任务，关闭后继续游戏
/// </summary>
public class GameTaskControler : MonoBehaviour
{
	public UIEventListener Button_Close;
	public UILabel TaskShow;
	public string[] TaskName = new string[] {
		"任务目标：收集足够目标能量",
		"任务目标：达到目标积分",
		"任务目标：保持存活",
		"任务目标：消除所有布局方块",
		"任务目标：完成指定次数的目标任务",
		"任务目标：使用指定方块完成消除任务",
		"任务目标：与指定高度完成消除任务",
		"任务目标：消除指定方块",
		"任务目标：消除指定数量行" };
	[HideInInspector]
	public GameRunControler gameRun;
	private int TaskType = -1;
	private bool isReset = false;	//游戏中再次查看

	void Start()
	{
		Button_Close.onClick = CloseOnClick;
		if (TaskType < 0 && gameRun != null)
		{
			// A match above 0 uses GameMatch + 6, so match 1 shows entry 7. Otherwise the level's
			// PassLevelType is used.
			TaskType = GlobalGameDate.GameMatch > 0 ? GlobalGameDate.GameMatch + 6 : gameRun.gameManager.PassLevelType;
		}
		ShowTask();
	}

	/// <summary>
	/// 开局显示任务
	/// </summary>
	public void Init(int Type)
	{
		isReset = false;
		TaskType = Type;
		ShowTask();
	}

	/// <summary>
	/// 游戏中再次查看任务（任务取自当前关卡）
	/// </summary>
	public void InitReset(int Type)
	{
		isReset = true;
		TaskType = -1;
	}

	void ShowTask()
	{
		// A type outside the TaskName range leaves the label unchanged.
		if (TaskShow != null && TaskType >= 0 && TaskType < TaskName.Length)
		{
			TaskShow.text = TaskName[TaskType];
		}
	}

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape) && CTools.GetCanOnClick(Button_Close))
		{
			CloseOnClick(null);
		}
	}

	void CloseOnClick(GameObject button)
	{
		// At the start of a game the view is only hidden here, not destroyed.
		gameObject.SetActive(false);
		if (gameRun == null)
		{
			Destroy(gameObject);
			return;
		}
		CTools.SetButtonCanOnClick(gameRun.gameObject, true);
		if (isReset)
		{
			gameRun.GameRusume();
			Destroy(gameObject);
		}
		else
		{
			gameRun.ShowGameTask();
		}
	}
}
