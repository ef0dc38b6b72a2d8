// Stand-in for UnityEngine.WWW, WWWForm and AssetBundle over HttpClient.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWWForm
	{
		readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
		public byte[] data
		{
			get
			{
				var sb = new StringBuilder();
				foreach (var f in fields)
					sb.Append(sb.Length > 0 ? "&" : "").Append(WebUtility.UrlEncode(f.Key)).Append('=').Append(WebUtility.UrlEncode(f.Value));
				return Encoding.UTF8.GetBytes(sb.ToString());
			}
		}
	}

	// The request runs in the background; at the start of each frame the engine waits for the requests made
	// before it, so a WWW is done exactly one frame after it was made (runs repeat).
	public class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		static readonly List<WWW> pending = new List<WWW>();
		readonly CancellationTokenSource cts = new CancellationTokenSource();
		readonly Task task;
		bool published;
		byte[] result;
		string err;

		public WWW(string url) : this(url, null, false) { }
		public WWW(string url, WWWForm form) : this(url, form == null ? null : form.data, form != null) { }
		public WWW(string url, byte[] postData) : this(url, postData, postData != null) { }
		WWW(string url, byte[] body, bool post)
		{
			this.url = url;
			task = Task.Run(() => Fetch(body, post));
			pending.Add(this);
		}

		public string url { get; private set; }
		public bool isDone
		{
			get
			{
				if (!published && !EngineHost.inFrame && task.IsCompleted) published = true;
				return published;
			}
		}
		public string error { get { return isDone ? err : null; } }
		public byte[] bytes { get { return isDone && result != null ? result : new byte[0]; } }
		public string text
		{
			get
			{
				byte[] b = bytes;
				int skip = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString(b, skip, b.Length - skip);
			}
		}
		// the bundle's main asset is the view named after the file (see Resources)
		public AssetBundle assetBundle
		{
			get
			{
				// Unity builds the bundle from the downloaded bytes, but this stub ignores them
				// and looks the file name up in Resources.
				if (!isDone || err != null) return null;
				string file = Path.GetFileNameWithoutExtension(url.Split('?')[0].TrimEnd('/'));
				return new AssetBundle { name = file, mainAsset = Resources.Load(file) };
			}
		}
		/// <summary>
		/// The version is ignored and nothing is cached, so every call downloads again, unlike
		/// Unity, which reuses a cached copy of the same version.
		/// </summary>
		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }
		public void Dispose() { cts.Cancel(); }

		async Task Fetch(byte[] body, bool post)
		{
			try
			{
				if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
				{
					result = File.ReadAllBytes(new Uri(url).LocalPath);
					return;
				}
				var req = new HttpRequestMessage(post ? HttpMethod.Post : HttpMethod.Get, url);
				if (post)
				{
					req.Content = new ByteArrayContent(body);
					req.Content.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
				}
				using (HttpResponseMessage resp = await client.SendAsync(req, cts.Token))
				{
					result = await resp.Content.ReadAsByteArrayAsync();
					if (!resp.IsSuccessStatusCode) err = (int)resp.StatusCode + " " + resp.ReasonPhrase;
				}
			}
			catch (Exception e) { err = e.Message; }
		}

		internal static void Settle()
		{
			foreach (WWW w in pending.ToArray())
			{
				try { w.task.Wait(TimeSpan.FromSeconds(15)); } catch (AggregateException) { }
				if (!w.task.IsCompleted) { w.err = "Request timed out"; w.cts.Cancel(); }
				w.published = true;
			}
			pending.Clear();
		}
		internal static void Clear()
		{
			foreach (WWW w in pending) w.cts.Cancel();
			pending.Clear();
		}
	}

	public class AssetBundle : Object
	{
		public Object mainAsset { get; internal set; }
		public void Unload(bool unloadAllLoadedObjects) { if (unloadAllLoadedObjects) mainAsset = null; }
	}
}
