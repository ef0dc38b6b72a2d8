/*
 * Returns 1000 times the sum of GlobalGameDate.BuyGoldTimes and Times.
 */
using UnityEngine;

/// <summary>
/// 金币商城：金币数量统计档位（每多买一次金币，档位提高1000）
/// </summary>
public class VPGoldShopControler : MonoBehaviour
{
	public static int GetShopGoldCount(int Times)
	{
		return 1000 * ((int)GlobalGameDate.BuyGoldTimes + Times);
	}
}
