// Stand-in for the game's server: HttpListener on 127.0.0.1 answering MyTetrisCopy/... from what it was sent, kept in
// memory and, when given a data file, in that file (read at start, written after each call).
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

public partial class GameServerHost
{
	class Fail : Exception
	{
		public int Status;
		public Fail(int status, string msg) : base(msg) { Status = status; }
	}

	readonly HttpListener listener = new HttpListener();
	readonly object gate = new object();
	static readonly JsonSerializerOptions jsonOptions = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping, IncludeFields = true };
	public int Port { get; }
	public string BaseUrl { get { return "http://127.0.0.1:" + Port + "/"; } }
	readonly string dataFile;

	// port 0: a free port is chosen; dataFile: where the players' data is kept across runs (null: in memory only)
	public GameServerHost(int port, string dataFile = null)
	{
		this.dataFile = dataFile;
		if (dataFile != null && File.Exists(dataFile))
			Load(File.ReadAllText(dataFile));
		if (port == 0)
		{
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
		}
		Port = port;
		listener.Prefixes.Add(BaseUrl);
		listener.Prefixes.Add("http://localhost:" + port + "/");
	}

	public void Start()
	{
		listener.Start();
		Task.Run(Loop);
	}

	public void Stop()
	{
		if (listener.IsListening)
			listener.Stop();
	}

	async Task Loop()
	{
		while (listener.IsListening)
		{
			HttpListenerContext c;
			try { c = await listener.GetContextAsync(); }
			catch (Exception) { return; }
			_ = Task.Run(() => Serve(c));
		}
	}

	void Serve(HttpListenerContext c)
	{
		byte[] reply;
		try
		{
			var body = new MemoryStream();
			c.Request.InputStream.CopyTo(body);
			string path = c.Request.Url.AbsolutePath.TrimStart('/');
			var f = new NameValueCollection(c.Request.QueryString);
			if (!path.EndsWith("/Upload"))
				ReadForm(c.Request.ContentType, body.ToArray(), f);
			object r;
			lock (gate)
			{
				r = Call(path, f, body.ToArray());
				if (dataFile != null)
					Keep();
			}
			reply = r as byte[] ?? Encoding.UTF8.GetBytes((string)r);
			c.Response.ContentType = r is byte[] ? "application/octet-stream" : "text/plain; charset=utf-8";
		}
		catch (Exception e)
		{
			c.Response.StatusCode = e is Fail fail ? fail.Status : e is FormatException ? 400 : 500;
			reply = Encoding.UTF8.GetBytes(e.Message);
		}
		try
		{
			c.Response.ContentLength64 = reply.Length;
			c.Response.OutputStream.Write(reply, 0, reply.Length);
			c.Response.Close();
		}
		catch (Exception) { }
	}

	// urlencoded or multipart/form-data body
	static void ReadForm(string type, byte[] body, NameValueCollection f)
	{
		string text = Encoding.UTF8.GetString(body);
		var b = Regex.Match(type ?? "", "boundary=\"?([^\";]+)\"?");
		if (b.Success)
		{
			foreach (string part in text.Split("--" + b.Groups[1].Value))
			{
				int gap = part.IndexOf("\r\n\r\n", StringComparison.Ordinal);
				var name = Regex.Match(gap < 0 ? "" : part.Substring(0, gap), "name=\"?([^\";\r\n]+)\"?");
				if (name.Success)
					f[name.Groups[1].Value] = part.Substring(gap + 4, Math.Max(0, part.Length - gap - 6));
			}
			return;
		}
		foreach (string pair in text.Split('&', StringSplitOptions.RemoveEmptyEntries))
		{
			int eq = pair.IndexOf('=');
			string k = eq < 0 ? pair : pair.Substring(0, eq), v = eq < 0 ? "" : pair.Substring(eq + 1);
			f[WebUtility.UrlDecode(k)] = WebUtility.UrlDecode(v);
		}
	}

	static string Get(NameValueCollection f, string key)
	{
		string v = f[key];
		if (v == null)
			throw new Fail(400, "missing field " + key);
		return v;
	}

	static int Int(NameValueCollection f, string key)
	{
		return int.Parse(Get(f, key).Trim());
	}

	static string Json(object o)
	{
		return JsonSerializer.Serialize(o, jsonOptions);
	}
}
