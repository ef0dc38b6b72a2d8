/*
 * Reads the server base URL from GAME_SERVER_URL, or else a local default, and always ends it with
 * a slash.
 */
using System;

//游戏服务器地址：取自设置 GAME_SERVER_URL，没有时用本机
public static class GameServerSetting
{
	public static string Url()
	{
		string url = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
		if (string.IsNullOrEmpty(url))
		{
			url = "http://127.0.0.1:8080/";
		}
		return url.EndsWith("/") ? url : url + "/";
	}
}
