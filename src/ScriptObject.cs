using UnityEngine;

public class ScriptObject
{
	public static int EffectScreen_TeleportHero = 0;		// 传送特效状态，0 为结束
	public static bool GlobleScriptInit = false;			// 剧本是否已初始化
	public static float SetScreenSize = 400f;				// 镜头目标大小（400 为原始大小）
	public static float SetScreenSizeMaxTime = 0f;			// 镜头缩放时间
	public static int isSetScreenSize = 0;					// 0 不缩放，1 缩放，2 还原
}
