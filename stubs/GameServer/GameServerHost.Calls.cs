// Stand-in for the game's server: the MyTetrisCopy/... calls, in the reply shapes the game parses.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;

public partial class GameServerHost
{
	public class Activity
	{
		public int ID;
		public string Channel;
		public DateTime Begin, End;
		public string Type, Num;
	}

	// set by the one who runs the server: the newest game version and where to get it, the gift button, the activities
	public int VersionCode;
	public string UpdateUrl = "";
	public int GiftButton, GiftID;
	public List<Activity> Activities = new List<Activity>();
	public int MaxFriends = 50, MaxMails = 50;
	public const int FriendRequestMail = 1;

	class Account
	{
		public string Id, Pass, Name, Sign = "";
		public int Head = 1, MaxLevel = 1, HeroLevel = 1, Stars, Honors, LoginDays, SignDays;
		public DateTime LastDay, SignDay;
		public int[] Score = new int[3], Combo = new int[3], Line = new int[3], Speed = new int[3];
		public List<string> Friends = new List<string>(), Asks = new List<string>();
	}

	class Mail
	{
		public int Id, Type, ItemId, ItemCount;
		public string To, From, Title, Content, Other;
	}

	class Notice
	{
		public int Type, Head;
		public string From, Content;
	}

	class Desc
	{
		public int Id, Level, Praise;
		public string UserID, UserName, Text;
	}

	long lastId = 100000000000;
	int lastMail, lastDesc;
	readonly Random random = new Random();
	Dictionary<string, Account> accounts = new Dictionary<string, Account>();
	List<Mail> mails = new List<Mail>();
	List<Notice> notices = new List<Notice>();
	List<Desc> descs = new List<Desc>();
	Dictionary<int, Dictionary<string, int>> levelScores = new Dictionary<int, Dictionary<string, int>>();
	Dictionary<string, byte[]> saves = new Dictionary<string, byte[]>();
	Dictionary<string, Dictionary<string, string>> tables = new Dictionary<string, Dictionary<string, string>>();

	// what the data file keeps: the players' data above
	class Store
	{
		public long LastId;
		public int LastMail, LastDesc;
		public Dictionary<string, Account> Accounts;
		public List<Mail> Mails;
		public List<Notice> Notices;
		public List<Desc> Descs;
		public Dictionary<int, Dictionary<string, int>> LevelScores;
		public Dictionary<string, byte[]> Saves;
		public Dictionary<string, Dictionary<string, string>> Tables;
	}

	void Load(string text)
	{
		Store s = JsonSerializer.Deserialize<Store>(text, jsonOptions);
		lastId = s.LastId;
		lastMail = s.LastMail;
		lastDesc = s.LastDesc;
		accounts = s.Accounts;
		mails = s.Mails;
		notices = s.Notices;
		descs = s.Descs;
		levelScores = s.LevelScores;
		saves = s.Saves;
		tables = s.Tables;
	}

	// written whole to a new file, then put in the old one's place
	void Keep()
	{
		var s = new Store { LastId = lastId, LastMail = lastMail, LastDesc = lastDesc, Accounts = accounts, Mails = mails, Notices = notices, Descs = descs, LevelScores = levelScores, Saves = saves, Tables = tables };
		Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(dataFile)));
		File.WriteAllText(dataFile + ".new", Json(s));
		File.Move(dataFile + ".new", dataFile, true);
	}

	object Call(string path, NameValueCollection f, byte[] body)
	{
		switch (path)
		{
			case "MyTetrisCopy/MyIP.jsp": return BaseUrl;
			case "MyTetrisCopy/fastregist.jsp": return Regist();
			case "MyTetrisCopy/login.jsp": return Login(f);
			case "MyTetrisCopy/UpdateUserDate.jsp": return UpdateUser(f);
			case "MyTetrisCopy/sign.jsp": return SignIn(f);
			case "MyTetrisCopy/updateScore.jsp": return UpdateScore(f);
			case "MyTetrisCopy/friendList.jsp": return string.Join("&", User(f).Friends.Select(id => Record(accounts[id])));
			case "MyTetrisCopy/recommend1Friend.jsp": return Recommend(f);
			case "MyTetrisCopy/requestFriend.jsp": return RequestFriend(f);
			case "MyTetrisCopy/agreementFriend.jsp": return AgreeFriend(f);
			case "MyTetrisCopy/deleteFriend.jsp": return DeleteFriend(f);
			case "MyTetrisCopy/mailList.jsp": return MailList(f);
			case "MyTetrisCopy/sendMail.jsp": return SendMail(f);
			case "MyTetrisCopy/noticeList.jsp": return NoticeList(f);
			case "MyTetrisCopy/getPro.jsp": return GetPro(f);
			case "MyTetrisCopy/updatePro.jsp": return UpdatePro(f);
			case "MyTetrisCopy/updateAllPro.jsp": Row(Get(f, "TableName"), Get(f, "TableId"))[Get(f, "TablePro")] = Get(f, "TableScore"); return "1";
			case "MyTetrisCopy/TopList.jsp": return TopList(f);
			case "MyTetrisCopy/getRank.jsp": return Json(new[] { new { Rank = Rank(User(f), Mode(f)) }, new { Rank = Rank(Other(Get(f, "UserName")), Mode(f)) } });
			case "MyTetrisCopy/getFriendTop.jsp": return FriendTop(f);
			case "MyTetrisCopy/randomMatch.jsp": return RandomMatch(f);
			case "MyTetrisCopy/UpdateLevelInfo.jsp": return UpdateLevelInfo(f);
			case "MyTetrisCopy/getLevelInfo.jsp": return LevelInfo(f);
			case "MyTetrisCopy/InsertLevelDesc.jsp": return InsertDesc(f);
			case "MyTetrisCopy/getLevelDesc.jsp": return LevelDesc(f);
			case "MyTetrisCopy/PraiseLevelDesc.jsp": return Praise(f);
			case "MyTetrisCopy/ActivityControl.jsp": return ActivityList(f);
			case "MyTetrisCopy/giftControl.jsp": return Json(new[] { GiftButton, GiftID });
			case "MyTetrisCopy/version.jsp": return Json(new object[] { VersionCode, UpdateUrl });
			case "MyTetris/version.jsp": return VersionCode.ToString();
			case "MyTetrisCopy/Upload": return Upload(body);
			case "MyTetrisCopy/Download":
				if (!saves.TryGetValue(Get(f, "fileName"), out byte[] save))
					throw new Fail(404, "no save " + f["fileName"]);
				return save;
		}
		throw new Fail(404, "no call " + path);
	}

	Account User(NameValueCollection f)
	{
		return Other(Get(f, "UserID"));
	}

	Account Other(string id)
	{
		if (!accounts.TryGetValue(id, out Account a))
			throw new Fail(404, "no player " + id);
		return a;
	}

	static int Mode(NameValueCollection f)
	{
		int t = Int(f, "Type");
		if (t < 0 || t > 2)
			throw new Fail(400, "no mode " + t);
		return t;
	}

	// counts the first login of each day: the days in a row
	static void NewDay(Account a)
	{
		DateTime today = DateTime.Today;
		if (a.LastDay == today)
			return;
		a.LoginDays = a.LastDay == today.AddDays(-1) ? a.LoginDays + 1 : 1;
		a.LastDay = today;
	}

	// 1 while the day's sign-in is still open
	static int NeedSign(Account a)
	{
		return a.SignDay == DateTime.Today ? 0 : 1;
	}

	// the day's sign-in: 1 recorded, 0 already signed today
	string SignIn(NameValueCollection f)
	{
		Account a = Auth(f);
		if (NeedSign(a) == 0)
			return "0";
		a.SignDays++;
		a.SignDay = DateTime.Today;
		return "1";
	}

	static int Week()
	{
		return ISOWeek.GetWeekOfYear(DateTime.Now);
	}

	string Regist()
	{
		var a = new Account { Id = (++lastId).ToString(), Pass = random.Next(100000, 1000000).ToString() };
		a.Name = a.Id;
		accounts[a.Id] = a;
		NewDay(a);
		return Json(new { UserID = a.Id, UserPassWord = a.Pass, LoginDays = a.LoginDays, NeedSign = NeedSign(a), ClearTime = a.SignDays, Signature = a.Sign, weekTime = Week(), monthTime = DateTime.Now.Month });
	}

	Account Auth(NameValueCollection f)
	{
		if (!accounts.TryGetValue(Get(f, "UserID"), out Account a) || a.Pass != Get(f, "UserPassWord"))
			throw new Fail(403, "wrong UserID or UserPassWord");
		return a;
	}

	string Login(NameValueCollection f)
	{
		Account a = Auth(f);
		NewDay(a);
		DateTime now = DateTime.Now;
		return Json(new { LoginDays = a.LoginDays, NeedSign = NeedSign(a), ClearTime = a.SignDays, Signature = a.Sign, weekTime = Week(), monthTime = now.Month, Year = now.Year, Month = now.Month - 1, Day = now.Day, Hour = now.Hour, Minute = now.Minute });
	}

	string UpdateUser(NameValueCollection f)
	{
		Account a = Auth(f);
		if (Get(f, "NewUserID") != a.Id)
			return "0";
		a.Pass = Get(f, "NewUserPassWord");
		a.Name = Get(f, "UserName");
		a.Head = Int(f, "UserHead");
		a.MaxLevel = Int(f, "MaxLevel");
		a.HeroLevel = Int(f, "HeroLevel");
		a.Stars = Int(f, "Stars");
		a.Honors = Int(f, "Honors");
		string[] keys = { "Score_Flash", "Score_Classics", "Score_Quick" };
		for (int t = 0; t < 3; t++)
			a.Score[t] = Math.Max(a.Score[t], Int(f, keys[t]));
		a.Sign = Get(f, "Signature");
		return "1";
	}

	// 0: a new best, kept; 1: not above the best
	string UpdateScore(NameValueCollection f)
	{
		Account a = User(f);
		int t = Mode(f), score = Int(f, "Score");
		if (score <= a.Score[t])
			return "1";
		a.Score[t] = score;
		a.Combo[t] = Int(f, "Combo");
		a.Line[t] = Int(f, "Line");
		a.Speed[t] = Int(f, "Speed");
		notices.Add(new Notice { Type = 1, From = a.Id, Head = a.Head, Content = a.Name + "刷新了最高分：" + score });
		if (Rank(a, t) == 1)
			notices.Add(new Notice { Type = 0, From = a.Id, Head = a.Head, Content = a.Name + "以" + score + "分登上了排行榜第一名！" });
		return "0";
	}

	static string Clean(string s)
	{
		return s.Replace(',', '，').Replace('&', '＆').Replace("\r", " ").Replace("\n", " ");
	}

	// 20 fields, ',' between them
	static string Record(Account a)
	{
		var v = new List<object> { a.Id, Clean(a.Name), a.Head, a.MaxLevel, a.HeroLevel, a.Stars, a.Honors, a.Score[0], a.Score[1], a.Score[2], Clean(a.Sign) };
		v.AddRange(a.Combo.Cast<object>());
		v.AddRange(a.Line.Cast<object>());
		v.AddRange(a.Speed.Cast<object>());
		return string.Join(",", v);
	}

	string Recommend(NameValueCollection f)
	{
		Account a = User(f);
		var list = accounts.Values.Where(b => b != a && !a.Friends.Contains(b.Id) && !a.Asks.Contains(b.Id) && !b.Asks.Contains(a.Id))
			.OrderBy(b => Math.Abs(b.HeroLevel - a.HeroLevel)).ThenByDescending(b => long.Parse(b.Id)).Take(20);
		return string.Join("&", list.Select(Record));
	}

	void MakeFriends(Account a, Account b)
	{
		a.Asks.Remove(b.Id);
		b.Asks.Remove(a.Id);
		a.Friends.Add(b.Id);
		b.Friends.Add(a.Id);
		mails.RemoveAll(m => m.Type == FriendRequestMail && (m.To == a.Id && m.From == b.Id || m.To == b.Id && m.From == a.Id));
	}

	// 1 sent, -1 already asked, -2 no such player, -3 already friends, 0 failed, -100 my list full, -101 theirs full
	string RequestFriend(NameValueCollection f)
	{
		if (!accounts.TryGetValue(Get(f, "UserID"), out Account a))
			return "0";
		if (!accounts.TryGetValue(Get(f, "FriendName").Trim(), out Account b))
			return "-2";
		if (a == b)
			return "0";
		if (a.Friends.Contains(b.Id))
			return "-3";
		if (b.Asks.Contains(a.Id))
			return "-1";
		if (a.Friends.Count >= MaxFriends)
			return "-100";
		if (b.Friends.Count >= MaxFriends)
			return "-101";
		if (a.Asks.Contains(b.Id))
		{
			MakeFriends(a, b);
			return "1";
		}
		b.Asks.Add(a.Id);
		mails.Add(new Mail { Id = ++lastMail, Type = FriendRequestMail, To = b.Id, From = a.Id, Title = "好友申请", Content = a.Name + "请求添加你为好友", Other = "", ItemId = -1 });
		return "1";
	}

	string AgreeFriend(NameValueCollection f)
	{
		Account a = User(f);
		if (!a.Asks.Contains(Get(f, "FriendName")) || !accounts.TryGetValue(f["FriendName"], out Account b))
			return "0";
		if (a.Friends.Count >= MaxFriends)
			return "-100";
		if (b.Friends.Count >= MaxFriends)
			return "-101";
		MakeFriends(a, b);
		return "1";
	}

	string DeleteFriend(NameValueCollection f)
	{
		Account a = User(f);
		string id = Get(f, "FriendName");
		if (!a.Friends.Remove(id))
			return "0";
		if (accounts.TryGetValue(id, out Account b))
			b.Friends.Remove(a.Id);
		return "1";
	}

	// the mails sent to UserID (none before the player is registered)
	string MailList(NameValueCollection f)
	{
		string id = Get(f, "UserID");
		return Json(mails.Where(m => m.To == id).Select(m =>
		{
			accounts.TryGetValue(m.From, out Account from);
			return new { Id = m.Id, type = m.Type, title = m.Title, content = m.Content, state = 0, itemId = m.ItemId, itemCount = m.ItemCount, from = m.From, NickName = from == null ? "" : from.Name, UserHead = from == null ? 0 : from.Head, other = m.Other };
		}));
	}

	// 1 sent; 0 no such player or the mailbox is full
	string SendMail(NameValueCollection f)
	{
		string to = Get(f, "To");
		if (!accounts.ContainsKey(to) || mails.Count(m => m.To == to) >= MaxMails)
			return "0";
		mails.Add(new Mail { Id = ++lastMail, To = to, From = Get(f, "From"), Title = Get(f, "Title"), Content = Get(f, "Content"), Other = Get(f, "other"), ItemId = Int(f, "ItemId"), ItemCount = Int(f, "ItemCount"), Type = Int(f, "Type") });
		return "1";
	}

	// the newest type 0 notice (for everyone), then the friends' type 1 notices, newest first
	string NoticeList(NameValueCollection f)
	{
		accounts.TryGetValue(Get(f, "UserID"), out Account a);
		var list = notices.Where(n => n.Type == 0).TakeLast(1).Concat(notices.Where(n => n.Type == 1 && a != null && a.Friends.Contains(n.From)).Reverse().Take(10));
		return Json(list.Select(n => new { type = n.Type, content = n.Content, UserHead = n.Head }));
	}

	Dictionary<string, string> Row(string table, string id)
	{
		string key = table.ToLowerInvariant() + "/" + id;
		if (!tables.TryGetValue(key, out var row))
			tables[key] = row = new Dictionary<string, string>();
		return row;
	}

	string GetPro(NameValueCollection f)
	{
		var row = Row("pro", Get(f, "UserID"));
		var o = new Dictionary<string, string>();
		for (int i = 1; i <= Int(f, "Count"); i++)
		{
			string k = Get(f, "Key" + i);
			o[k] = row.TryGetValue(k, out string v) ? v : "0";
		}
		return Json(o);
	}

	// the player's (UserID) game statistics into the pro table, one column each
	string UpdatePro(NameValueCollection f)
	{
		var row = Row("pro", Get(f, "UserID"));
		foreach (string k in new[] { "Count_Score", "Count_Line", "Count_Combo", "GameTime", "sliver", "coins", "demond", "winCount" })
			row[k] = Int(f, k).ToString();
		return "1";
	}

	// place among those with a score in mode t (1 = best)
	int Rank(Account a, int t)
	{
		return 1 + accounts.Values.Count(b => b.Score[t] > a.Score[t]);
	}

	object Entry(Account a, int t)
	{
		return new { UserID = a.Id, NickName = a.Name, UserHead = a.Head, HeroLevel = a.HeroLevel, Honors = a.Honors, Score = a.Score[t], signature = a.Sign, Combo = a.Combo[t], Line = a.Line[t], Speed = a.Speed[t], Rank = Rank(a, t) };
	}

	IEnumerable<Account> Ranked(IEnumerable<Account> list, int t)
	{
		return list.Where(b => b.Score[t] > 0).OrderByDescending(b => b.Score[t]).ThenBy(b => long.Parse(b.Id));
	}

	// a page (Index) of 50 entries of mode Type, then { Rank, Score } of the caller
	string TopList(NameValueCollection f)
	{
		Account a = User(f);
		int t = Mode(f);
		var list = Ranked(accounts.Values, t).Skip(50 * Int(f, "Index")).Take(50).Select(b => Entry(b, t)).ToList();
		list.Add(new { Rank = Rank(a, t), Score = a.Score[t] });
		return Json(list);
	}

	string FriendTop(NameValueCollection f)
	{
		Account a = User(f);
		int t = Mode(f);
		return Json(Ranked(a.Friends.Select(id => accounts[id]).Append(a), t).Select(b => Entry(b, t)));
	}

	// the other player whose score in mode Type is nearest to Score; -1 when there is none
	string RandomMatch(NameValueCollection f)
	{
		Account a = User(f);
		int t = Mode(f), score = Int(f, "Score");
		Account b = Ranked(accounts.Values, t).Where(x => x != a).OrderBy(x => Math.Abs((long)x.Score[t] - score)).FirstOrDefault();
		return b == null ? "-1" : Json(Entry(b, t));
	}

	string UpdateLevelInfo(NameValueCollection f)
	{
		int level = Int(f, "LevelID"), score = Int(f, "Score");
		string id = Get(f, "UserID");
		if (!levelScores.TryGetValue(level, out var scores))
			levelScores[level] = scores = new Dictionary<string, int>();
		if (scores.TryGetValue(id, out int old) && old >= score)
			return "0";
		scores[id] = score;
		return "1";
	}

	string LevelInfo(NameValueCollection f)
	{
		if (!levelScores.TryGetValue(Int(f, "LevelID"), out var scores) || scores.Count == 0)
			return "-1";
		return Json(scores.OrderByDescending(p => p.Value).Select(p =>
		{
			accounts.TryGetValue(p.Key, out Account a);
			return new { UserID = p.Key, UserName = a == null ? "" : a.Name, UserHead = a == null ? 0 : a.Head, Score = p.Value };
		}));
	}

	string InsertDesc(NameValueCollection f)
	{
		var d = new Desc { Id = ++lastDesc, Level = Int(f, "LevelID"), UserID = Get(f, "UserID"), UserName = Get(f, "UserName"), Text = Get(f, "Text") };
		descs.Add(d);
		return d.Id.ToString();
	}

	string LevelDesc(NameValueCollection f)
	{
		int level = Int(f, "LevelID");
		var list = descs.Where(d => d.Level == level).OrderByDescending(d => d.Praise).ThenBy(d => d.Id).ToList();
		if (list.Count == 0)
			return "-1";
		return Json(list.Select(d => new { Id = d.Id, PraiseCount = d.Praise, UserID = d.UserID, UserName = d.UserName, LevelDesc = d.Text }));
	}

	// Add 1: one more praise; 0: one taken back. Answers the count.
	string Praise(NameValueCollection f)
	{
		int id = Int(f, "ID");
		Desc d = descs.FirstOrDefault(x => x.Id == id);
		if (d == null)
			return "-1";
		d.Praise = Math.Max(0, d.Praise + (Int(f, "Add") == 1 ? 1 : -1));
		return d.Praise.ToString();
	}

	string ActivityList(NameValueCollection f)
	{
		string channel = f["ChannelID"];
		DateTime now = DateTime.Now;
		const string form = "yyyy-MM-dd HH:mm:ss";
		return Json(Activities.Where(x => x.Channel == null || x.Channel == channel).Select(x => new
		{
			ActID = x.ID, ActCurTime = now.ToString(form), ActTime1 = x.Begin.ToString(form), ActTime2 = x.End.ToString(form),
			ActDays = Math.Max(0, (now.Date - x.Begin.Date).Days + 1), ActType = x.Type, ActNum = x.Num
		}));
	}

	// header: two strings (2-byte big-endian length + UTF-8), the player id and "SavaFile"; kept as "id_SavaFile"
	string Upload(byte[] body)
	{
		int at = 0;
		string ReadString()
		{
			if (at + 2 > body.Length)
				throw new Fail(400, "no save header");
			int n = body[at] << 8 | body[at + 1];
			if (at + 2 + n > body.Length)
				throw new Fail(400, "no save header");
			string s = Encoding.UTF8.GetString(body, at + 2, n);
			at += 2 + n;
			return s;
		}
		string name = ReadString() + "_" + ReadString();
		saves[name] = body.Skip(at).ToArray();
		return "1";
	}
}
