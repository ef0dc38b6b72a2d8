/*
 * Shared static flags, both false at start, which other code sets and checks.
 */
using UnityEngine;

public class ScriptGlobleDate
{
	public static bool ScriptIsRunning = false;		// 剧本（特效）正在运行
	public static bool CameraIsRunning = false;		// 镜头缩放正在运行
}
