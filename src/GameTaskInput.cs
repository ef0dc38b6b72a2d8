using UnityEngine;

/// <summary>
/// 各关卡的任务类型表（准备界面显示任务用）
/// </summary>
public class GameTaskInput : MonoBehaviour
{
	public int[] TaskTypeShow = new int[90];
}
