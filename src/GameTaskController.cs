using UnityEngine;

/// <summary>
/// 每日任务类型（GlobalGameDate.TaskCount的类型序号）
/// </summary>
public class GameTaskController : MonoBehaviour
{
	public enum TaskType
	{
		TaskType_Star = 0,			//闯关首次3星
		TaskType_Combo = 1,			//连击
		TaskType_Fuwen = 2,			//消除符文/冰方块
		TaskType_Goods = 3,			//消除道具方块
		TaskType_Block = 4,			//使用指定方块消除
		TaskType_Hold = 5,			//使用HOLD
		TaskType_Hand = 6,			//手动模式消除
		TaskType_Ju = 7,			//随机挑战获胜
		TaskType_PK = 8,			//PK任意玩家
		TaskType_Quick = 9,			//经典超速坚持
		TaskType_Score = 10,		//积分超过
		TaskType_Baoshi = 11,		//宝石周赛收集宝石
		TaskType_Energy = 12,		//消耗精力
		TaskType_AddFriend = 13,	//添加好友
		TaskType_Help = 14,			//回复好友求助
		TaskType_Honor = 15			//获得荣誉
	}
}
