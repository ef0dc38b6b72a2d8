/*
 * Returns 250000 × (BuyGoldTimes + Times); for example, 2 earlier buys and Times 1 give 750000.
 */
using UnityEngine;

/// <summary>
/// 银币商城：银币数量统计档位（每多买一次金币，档位提高250000）
/// </summary>
public class SilverGoldShopControler : MonoBehaviour
{
	public static int GetShopSilverCount(int Times)
	{
		return 250000 * ((int)GlobalGameDate.BuyGoldTimes + Times);
	}
}
