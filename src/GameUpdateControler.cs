/*
 * Keeps the update download address in one static string, shared by other code, which starts
 * empty.
 */
using UnityEngine;

/// <summary>
/// 游戏更新：服务器返回的新版本下载地址
/// </summary>
public class GameUpdateControler : MonoBehaviour
{
	public static string url_update = string.Empty;
}
