// Stand-in for the phone billing SDK behind MiPayControler (pay, exit, vibrate, banner, version, manifest metadata).
using System;
using System.Collections.Generic;

namespace Billing
{
	public static class BillingSdk
	{
		// Only a test's own code may set this; the game and the start never do.
		public static bool TestAnswerPaid;
		public static readonly List<string> Calls = new List<string>();
		public static int VersionCode = 1;
		public static bool BannerShown;
		public static readonly Dictionary<string, string> MetaData = new Dictionary<string, string> { { "TD_CHANNELID", "local" } };

		// Answers at once: unpaid unless a test set TestAnswerPaid.
		public static void Pay(string payCode, string orderId, Action<bool> done)
		{
			Calls.Add("Pay " + payCode + " " + orderId);
			if (done != null) done(TestAnswerPaid);
		}

		public static void Vibrate(long milliseconds) { Calls.Add("Vibrate " + milliseconds); }

		public static void Exit()
		{
			Calls.Add("Exit");
			UnityEngine.Application.Quit();
		}

		public static void ShowBanner(bool show)
		{
			Calls.Add("ShowBanner " + show);
			BannerShown = show;
		}

		public static string GetMetaData(string key)
		{
			string value;
			return key != null && MetaData.TryGetValue(key, out value) ? value : null;
		}
	}
}
