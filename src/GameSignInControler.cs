/*
 * Counts today as signed when the stored day of the year equals today's. Signing in advances the
 * day count and picks the reward from RewardType and RewardNum, cycling through their entries. It
 * then pays the reward, saves, uploads the sign-in in the background and shows the reward window.
 * Close re-enables the map or another caller, and the top bar.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// 每日签到：每天可签到一次，记录签到天数、签到次数和签到日期，按签到天数领取奖励
/// </summary>
public class GameSignInControler : MonoBehaviour
{
	public static bool InitOpenTask = false;	//登录失败时仍打开当日任务

	public UIEventListener Button_SignIn;
	public UIEventListener Button_Exit;
	public UILabel SignDaysShow;
	public GameObject[] DaySigned = new GameObject[0];		//各天的已签到标记
	public int[] RewardType = new int[] { 14, 14, 14, 14, 14, 14, 13 };		//13 金币 14 银币
	public int[] RewardNum = new int[] { 2000, 3000, 4000, 5000, 6000, 8000, 20 };

	[HideInInspector]
	public GameMapControler MapControler;
	[HideInInspector]
	public GameObject CobjControler;

	private GameGUIControler gameGui;
	private Animator anim;

	void Start()
	{
		gameGui = GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
		anim = GetComponent<Animator>();
		Button_SignIn.onClick = SignInOnClick;
		Button_Exit.onClick = ExitOnClick;
		InitStart();
	}

	public static bool IsSignInToday()
	{
		// Compares only the day of the year, not the year itself.
		return GlobalGameDate.SignDayOfYear == DateTime.Today.DayOfYear;
	}

	void InitStart()
	{
		int days = GlobalGameDate.PlayerSignInDays;
		SignDaysShow.text = "已签到" + days + "天";
		// Counts the days in the current cycle. With 7 rewards, 7 days shows 7 marks, 8 days shows
		// 1, and 0 days shows none.
		int shown = days == 0 ? 0 : (days - 1) % RewardType.Length + 1;	//本轮已签到天数
		for (int i = 0; i < DaySigned.Length; i++)
		{
			// Every DaySigned entry must be set. The array's length does not have to match the
			// reward tables.
			DaySigned[i].SetActive(i < shown);
		}
		Button_SignIn.gameObject.SetActive(!IsSignInToday());
	}

	void SignInOnClick(GameObject button)
	{
		if (IsSignInToday())
		{
			return;
		}
		// The reward slot is taken from the count before it is incremented. The 7th sign-in takes
		// slot 6, and the 8th takes slot 0 again.
		int day = GlobalGameDate.PlayerSignInDays % RewardType.Length;
		GlobalGameDate.PlayerSignInDays++;
		GlobalGameDate.PlayerNeedSignIn = false;
		GlobalGameDate.SignDayNum++;
		GlobalGameDate.SignDayOfYear = DateTime.Today.DayOfYear;
		// Sign-in progress is saved before the reward is added, and SaveGold saves the reward
		// later.
		GlobalGameDate.SaveSignIn();
		GlobalGameDate.SaveSignDataHandle();

		// Type 13 adds to Game_Crystal and Count_Gold. Any other type adds to Game_Gold and
		// Count_Silver.
		if (RewardType[day] == 13)
		{
			GlobalGameDate.Game_Crystal += RewardNum[day];
			GlobalGameDate.Count_Gold += RewardNum[day];
		}
		else
		{
			GlobalGameDate.Game_Gold += RewardNum[day];
			GlobalGameDate.Count_Silver += RewardNum[day];
		}
		GlobalGameDate.SaveGold();
		GameTalkingData.getInstance().OnEvent("SignIn", "SignDays", (int)GlobalGameDate.PlayerSignInDays);
		// The upload coroutine runs on this object, so it stops if the object is destroyed first.
		StartCoroutine(SendSignIn());

		// Refreshes the marks and hides the sign-in button before the reward window opens.
		InitStart();
		//显示获得的奖励（已加入）
		GameObject goodsObj = gameGui.CreateGUIPrefab(51);
		GameGoodsLockOKControler goodsShow = goodsObj.GetComponent<GameGoodsLockOKControler>();
		if (goodsShow != null)
		{
			CTools.SetButtonCanOnClick(gameObject, false);
			goodsShow.Init(gameObject, 1, true, new int[] { RewardType[day] }, new int[] { RewardNum[day] });
		}
	}

	IEnumerator SendSignIn()
	{
		// Without a player id nothing is uploaded, but the local sign-in still stands.
		if (string.IsNullOrEmpty((string)GlobalGameDate.PlayerID))
		{
			yield break;
		}
		WWWForm form = new WWWForm();
		form.AddField("UserID", (string)GlobalGameDate.PlayerID);
		form.AddField("UserPassWord", (string)GlobalGameDate.PlayerPassWord);
		WWW www = new WWW(Server_Player.IPaddtress + Server_Player.url_updateSignIn, form);
		yield return www;
		// A failed upload is only logged and is not retried.
		if (www.error != null)
		{
			Debug.Log("签到上传失败" + www.error);
		}
	}

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape) && CTools.GetCanOnClick(Button_Exit))
		{
			ExitOnClick(null);
		}
	}

	void ExitOnClick(GameObject button)
	{
		if (anim != null)
		{
			anim.SetBool("Close", true);
		}
		else
		{
			Close(null);
		}
	}

	public void Close(GameObject AnimCobj)
	{
		Destroy(gameObject);
		if (MapControler != null)
		{
			CTools.SetButtonCanOnClick(MapControler.gameObject, true);
		}
		else if (CobjControler != null)
		{
			CTools.SetButtonCanOnClick(CobjControler, true);
		}
		// The top data bar is re-enabled in every case.
		if (gameGui.ShowTopData != null)
		{
			gameGui.ShowTopData.SetButtonCanOnClick(true);
		}
	}
}
