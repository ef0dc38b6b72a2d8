/*
 * Runs a loading screen that waits one second, clears all GUIs and opens the next screen chosen by
 * the static LoadType, then destroys itself. LoadStep moves from 0 to 1 to 2. For LoadType 0 it
 * opens the game run, moves the animation far off-screen, and after another second calls
 * GameRunShowOK on the created run. Other types are destroyed after 0.2 seconds.
 */
using UnityEngine;
using System;
using Spine;
using CodeStage.AntiCheat.ObscuredTypes;

public class GameLoadGameRun : MonoBehaviour {

	public SkeletonAnimation loadAnimation;

	private GameGUIControler		gameGui;
	
	private Vector3					RewardVector = new Vector3();

	private int						tipsIndex;
	
	/// <summary>
	/// This flag is static, so it persists across loading screens; only the first InitStart forces
	/// tip 0.
	/// </summary>
	private static bool 			m_init = false;
	/// <summary>
	/// In the code, 2 opens the flash rank screen, 3 opens the level-get screen, and any other
	/// non-zero value opens the map.
	/// </summary>
	public static int 				LoadType = 0;			// 0进入场景，1游戏过关时跳转
	
	private float					LoadTime;
	private int						LoadStep;
	private	GameObject				m_gameRun = null;
	
	string[] tips_name = {
		"首次进入时间较长，请耐心等待！", 
		"宝石周赛大酬宾，每局最少获得3枚宝石。", 
		"升级还可以获得“免费抽奖”哦！"};

	void Start () {
		gameGui 									= GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
		RewardVector = loadAnimation.transform.position;

		InitStart();
	}

	/// <summary>
	/// Inits the start.
	/// </summary>
	public void InitStart()
	{
		LoadTime = 0f;
		LoadStep = 0;

		tipsIndex = UnityEngine.Random.Range(0, tips_name.Length);
		
		if(!m_init){
			m_init = true;
			tipsIndex = 0;

		}

		GameTeachData.InitGameTeach();
	}

	// Update is called once per frame
	void Update () {
		if(LoadStep == 0)
		{
			LoadTime += Time.deltaTime;
			if(LoadTime >= 1f)
			{
				LoadTime = 0f;
				LoadStep = 1;
				gameGui.ShowTopData.SetTopDataVisible(0, false);

				gameGui.DestroyAllGUIs();
				if(LoadType == 0)
				{
					if(GlobalGameDate.IsInTeaching && GlobalGameDate.TeachingSaveStepForMainMenu == 35)
					{
						GlobalGameDate.IsInTeaching = false;								// 清空教学状态
					}

					m_gameRun = gameGui.ShowGameRun();
					loadAnimation.transform.position = new Vector3(-10100, -10100, 0);
				}
				else if(LoadType == 2)
				{
					GameFlashRankControler.ShowTimeMax = 1.5f;
					gameGui.ShowGameFlashRank(0);
				}
				else	if (LoadType == 3) {
						gameGui.ShowGameFlashLevelGet(0);
				}
				else
				{
					gameGui.ShowGameMap(false, false);
				}
			}
		}
		else if(LoadStep == 1)
		{
			LoadTime += Time.deltaTime;
			if(LoadType == 0)
			{
				if(LoadTime >= 1f)
				{
					// Destroy takes effect at the end of the frame, so the lines after it still
					// run. LoadStep 2 stops any further step in the meantime.
					Destroy(gameObject);
					LoadStep = 2;
					GameRunControler gr = m_gameRun.GetComponent<GameRunControler>();
					gr.GameRunShowOK(null);
				}
			}
			else
			{
				if(LoadTime >= 0.2f)
				{
					Destroy(gameObject);
					LoadStep = 2;
				}
			}
		}
	}
}
