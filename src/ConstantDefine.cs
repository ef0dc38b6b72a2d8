using UnityEngine;

public class ConstantDefine
{
	// 操作方式
	public const int GameOperation_nomal = 0;
	// 挑战模式：1 闪电战，2 超越（经典），3 冲刺（限时）
	public const int ModeType_Exceed = 2;
	public const int ModeType_Sprint = 3;
}
