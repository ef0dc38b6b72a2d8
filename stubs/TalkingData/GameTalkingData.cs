// Stand-in for the TalkingData game analytics SDK wrapper (GameTalkingData): records every call in Recorded, sends nothing.
using System.Collections.Generic;

public enum AccountType { ANONYMOUS = 0, REGISTERED = 1, SINA_WEIBO = 2, QQ = 3, QQ_WEIBO = 4, ND91 = 5 }
public enum Gender { UNKNOW = 0, MALE = 1, FEMALE = 2 }

public class GameTalkingData
{
	public static readonly List<string> Recorded = new List<string>();
	static GameTalkingData instance;
	readonly List<string> dic = new List<string>();

	public static GameTalkingData getInstance()
	{
		if (instance == null) instance = new GameTalkingData();
		return instance;
	}

	static void Record(string call, params object[] args)
	{
		Recorded.Add(call + "(" + string.Join(", ", args) + ")");
	}

	public void AddDic(string key, object value) { dic.Add(key + "=" + value); }

	// OnEvent(id, key1, value1, key2, value2, ...); with no pairs it sends what AddDic gathered.
	public void OnEvent(string eventId, params object[] keyValues)
	{
		List<string> pairs = new List<string>();
		for (int i = 0; i + 1 < keyValues.Length; i += 2) pairs.Add(keyValues[i] + "=" + keyValues[i + 1]);
		if (keyValues.Length == 0)
		{
			pairs.AddRange(dic);
			dic.Clear();
		}
		Record("OnEvent", eventId, "{" + string.Join(", ", pairs) + "}");
	}

	public void OnStart() { Record("OnStart"); }
	public void OnBegin(string missionId) { Record("OnBegin", missionId); }
	public void OnFailed(string missionId, string cause) { Record("OnFailed", missionId, cause); }
	public void OnPurchase(string item, int itemNumber, double priceInVirtualCurrency) { Record("OnPurchase", item, itemNumber, priceInVirtualCurrency); }
	public void OnReward(double virtualCurrencyAmount, string reason) { Record("OnReward", virtualCurrencyAmount, reason); }
	public void OnUse(string item, int itemNumber) { Record("OnUse", item, itemNumber); }
	public void SetAccount(string accountId) { Record("SetAccount", accountId); }
	public void SetAccountName(string accountName) { Record("SetAccountName", accountName); }
	public void SetAccountType(AccountType type) { Record("SetAccountType", type); }
	public void SetGender(Gender gender) { Record("SetGender", gender); }
	public void SetLevel(int level) { Record("SetLevel", level); }
}
