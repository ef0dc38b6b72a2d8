/*
 * Sends an "AddItem" analytics event, setting the item id, count and reason as keyed values just
 * before the event.
 */
using UnityEngine;

/// <summary>
/// 统计：记录获得道具（道具序号、数量、来源）
/// </summary>
public class CAndroidAnaycControler : MonoBehaviour
{
	public static void BugssceAddItem(int ItemId, int ItemNum, string Reason)
	{
		GameTalkingData.getInstance().AddDic("ItemId", ItemId);
		GameTalkingData.getInstance().AddDic("ItemNum", ItemNum);
		GameTalkingData.getInstance().AddDic("Reason", Reason);
		GameTalkingData.getInstance().OnEvent("AddItem");
	}
}
