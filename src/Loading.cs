using UnityEngine;

public class Loading
{
	// 场景编号：0 开场动画，1 主菜单
	public const int LoadMainMeun = 1;
}
