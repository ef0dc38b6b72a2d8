/*
 * Routes a purchase from the game to Billing.BillingSdk and back. MiPay records the target object
 * and the success and failure message names, then either opens a confirmation panel or calls pay
 * directly. The SDK callback only stores the code and the result. Update handles that result on a
 * later frame: it updates the weekly first-recharge flags, passes the pay code to
 * GameNewYearGiftControler.ActGetGolds and sends the chosen message to the target. Instance finds
 * or creates the component on demand, and the remaining methods pass straight through to the SDK.
 */
using UnityEngine;
using System;
using System.Globalization;
using Billing;

// 支付：游戏一侧。手机一侧（计费 SDK）由 Billing.BillingSdk 承担
public class MiPayControler : MonoBehaviour
{
	// 计费版本：1 短信计费，3 带广告条，4 特价版
	public static readonly int PaySDKType = 1;
	public static readonly bool PaySDKType_Free = false;			// 免费体验版（不支持充值）
	public static readonly bool PaySDKType_UsePaySure = false;		// 支付前弹出二次确认
	public static bool m_Init = false;								// 计费初始化完成

	// 计费点：下标 = 计费码 BP000000xx 的 xx - 1
	public const int payIndex_Gold = 17;
	public const int payIndex_Gift1 = 18;
	public const int payIndex_Gift2 = 19;
	public const int payIndex_Gift3 = 20;
	public static readonly string[] payName = {
		"新手礼包", "超值礼包", "豪华礼包", "精力礼包", "解锁关卡", "复活礼包",
		"地震技能", "许愿技能", "雪崩技能", "增加25x3",
		"120金币", "200金币", "400金币", "160金币", "300金币", "1000金币", "600金币",
		"首充礼包", "财富礼包", "畅玩基金礼包", "环球尊享基金礼包", "新年礼包", "春节礼包",
		"闯关礼包", "闪电战礼包", "休闲礼包", "活力礼包", "闪电礼包", "经验礼包" };
	public static readonly int[] payPrece = {
		2, 6, 10, 4, 2, 2,
		2, 2, 2, 4,
		6, 10, 20, 8, 15, 50, 30,
		10, 20, 8, 30, 6, 6,
		10, 10, 6, 6, 10, 10 };

	private static MiPayControler mInstance = null;
	/// <summary>
	/// Lookup order is the component on the GameGUI object, then a new component added to it, and
	/// only when no GameGUI exists a new object named MiPay. Awake also overwrites mInstance, so
	/// the most recently awakened component becomes the instance.
	/// </summary>
	public static MiPayControler Instance
	{
		get
		{
			if (mInstance == null)
			{
				GameObject Cobj = GameObject.Find("GameGUI");
				if (Cobj != null)
				{
					mInstance = Cobj.GetComponent<MiPayControler>();
					if (mInstance == null)
					{
						mInstance = Cobj.AddComponent<MiPayControler>();
					}
				}
				else
				{
					mInstance = new GameObject("MiPay").AddComponent<MiPayControler>();
				}
			}
			return mInstance;
		}
	}

	private GameObject m_PayTarget;
	private string m_OkMessage;
	private string m_FailMessage;
	private string m_PayCode;
	private string m_PayResult;			// 计费 SDK 的回复，下一帧交给界面
	private GameObject m_SureExit;

	void Awake()
	{
		mInstance = this;
		m_Init = true;
	}

	void OnDestroy()
	{
		// The static is cleared only when it points at this component, so destroying another copy
		// keeps the live one.
		if (mInstance == this)
		{
			mInstance = null;
		}
	}

	/// <summary>
	/// Example: "BP00000018" gives Substring "00000018", which parses to 18 and returns index 17,
	/// payIndex_Gold. A code without the BP prefix, one that doesn't parse, or one outside
	/// 1..payPrece.Length returns 0, the same index as code 1.
	/// </summary>
	public static int GetPayCodeIndex(string PayCode)
	{
		int Code;
		if (!string.IsNullOrEmpty(PayCode) && PayCode.StartsWith("BP") && int.TryParse(PayCode.Substring(2), out Code) && Code >= 1 && Code <= payPrece.Length)
		{
			return Code - 1;
		}
		return 0;
	}

	// payCode: 计费码，价格，名称，数量
	public void MiPay(string[] payCode, GameObject Target, string OkMessage, string FailMessage)
	{
		m_PayTarget = Target;
		m_OkMessage = OkMessage;
		m_FailMessage = FailMessage;
		// payCode needs at least one entry, and its first entry is the code passed back with the
		// result message.
		m_PayCode = payCode[0];
		// Clearing any pending result stops Update from delivering an earlier outcome to the new
		// target.
		m_PayResult = null;
		if (PaySDKType_UsePaySure)
		{
			GameObject Cobj = GetComponent<GameGUIControler>().CreateGUIPrefab(GameGUIControler.GUIID_GamePaySure);
			Cobj.GetComponent<GamePaySureControler>().Init(payCode, Target);
		}
		else
		{
			pay(payCode);
		}
	}

	// 交给计费 SDK
	public void pay(string[] payCode)
	{
		string PayCode = payCode[0];
		m_PayCode = PayCode;
		// The tick count makes the order id differ between repeated buys of the same code.
		string OrderId = PayCode + "_" + DateTime.Now.Ticks;
		BillingSdk.Pay(PayCode, OrderId, delegate(bool isPaid)
		{
			// The callback only records state; all game-side reactions happen in Update.
			finishPayProcessCode(PayCode);
			finishPayProcess(isPaid ? "1" : "0");
		});
	}

	public void finishPayProcessCode(string PayCode)
	{
		m_PayCode = PayCode;
	}

	// 支付结果：1 成功，其它（0 失败，2 取消）失败
	public void finishPayProcess(string Code)
	{
		m_PayResult = Code;
	}

	void Update()
	{
		if (m_PayResult == null)
		{
			return;
		}
		// The result and target are copied and the fields cleared before anything else runs, so
		// each result is handled once, even if a message handler starts another payment.
		string Result = m_PayResult;
		GameObject Target = m_PayTarget;
		string Message = Result == "1" ? m_OkMessage : m_FailMessage;
		m_PayResult = null;
		m_PayTarget = null;
		// Weeks start on Monday, and week 1 is the week that contains January 1. Comparing the
		// number with lastFlushWeekNum sets the flag at most once per week number.
		int Week = new GregorianCalendar().GetWeekOfYear(DateTime.Now, CalendarWeekRule.FirstDay, DayOfWeek.Monday);
		if (Result == "1" && GlobalGameDate.curryWeekIsFlush == 0 && GlobalGameDate.lastFlushWeekNum != Week)
		{
			// 本周首次充值：首充奖励可领取（GameFirstFlush）
			GlobalGameDate.curryWeekIsFlush = 1;
			GlobalGameDate.lastFlushWeekNum = Week;
			GlobalGameDate.SaveCurryWeekFlushHandle(1);
		}
		if (Result == "1")
		{
			GameNewYearGiftControler.ActGetGolds(m_PayCode);	// 活动期间的首次充值返利
		}
		// A null target or an empty message skips the notice, and DontRequireReceiver lets a
		// target without that method ignore it.
		if (Target != null && !string.IsNullOrEmpty(Message))
		{
			Target.SendMessage(Message, m_PayCode, SendMessageOptions.DontRequireReceiver);
		}
	}

	public void SetVibrate(int Time)
	{
		BillingSdk.Vibrate(Time);
	}

	// 返回键：确认退出
	public void GameSureExit()
	{
		// While a confirm panel exists, further back presses do nothing. Without a
		// GameGUIControler on this object the game exits at once.
		if (m_SureExit != null)
		{
			return;
		}
		GameGUIControler gameGui = GetComponent<GameGUIControler>();
		if (gameGui == null)
		{
			JDExit();
			return;
		}
		m_SureExit = gameGui.CreateGUIPrefab(GameGUIControler.GUIID_GameSureExit);
	}

	public void JDExit()
	{
		BillingSdk.Exit();
	}

	public void showBanner()
	{
		BillingSdk.ShowBanner(true);
	}

	public int GetVersionCode()
	{
		return BillingSdk.VersionCode;
	}

	public string getApplicationMetaData(string Key)
	{
		return BillingSdk.GetMetaData(Key);
	}
}
