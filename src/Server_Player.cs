/*
 * Wraps every call the game makes to its HTTP backend and copies the replies into static state
 * that UI controllers read. Most requests join the base address IPaddtress with a relative path
 * from the fields below. IPaddtress starts as GameServerSetting.Url() and Get_MyIP can replace it
 * with the trimmed text the server returns. Requests use one of two styles: Unity's WWW, which the
 * coroutine yields on, or MyHttpsHelper, whose success and failure delegates fire while the
 * coroutine calls onUpdate every 0.1 seconds until IsBeginRequest is false. Replies are written
 * into GlobalGameDate, the static lists here, or flags on other controllers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

/// <summary>
/// Every member is static, so all callers share one base address, one set of status codes and one
/// copy of each cached list.
/// </summary>
public class Server_Player {
	
	/// <summary>
	/// GetPro fills this list with one value per requested key, in the order the keys were
	/// requested. It is cleared only when a reply arrives without an error.
	/// </summary>
	public static  List<string> mlist = new List<string>(); 
	/// <summary>
	/// Get_LevelInfo rebuilds this list for the level it was last asked about. An empty reply or
	/// "-1" leaves the previous contents in place, so the list can still hold another level's
	/// entries.
	/// </summary>
	public static  List<LevelInfo> mLevelInfoList = new List<LevelInfo> (); 
	/// <summary>
	/// Keyed by level ID. Get_LevelDesc stores a level's description list here the first time the
	/// server returns one. Later calls for that level read this entry and send no request.
	/// </summary>
	public static  Dictionary<int, List<LevelDescInfo>> mLevelDescInfoList = new Dictionary<int,List<LevelDescInfo>>();
	//登录注册
	public static  int Player_LoginOK = 0;
	public static  bool Player_SignInOK;
	//好友，邮件，排行榜，失败记录
	public static  List<MyFriends> MyFriendList = new List<MyFriends>();
	public static  List<MyFriends> recommendFriendList = new List<MyFriends>();
	/// <summary>
	/// Static fields initialise in textual order, so url_MyIP is built from this value once, when
	/// the class loads. Changing MyIPaddtress later does not change url_MyIP.
	/// </summary>
	public static  string MyIPaddtress = GameServerSetting.Url();
	/// <summary>
	/// Prefix for every request except Get_MyIP. It is plain concatenation with no separator added,
	/// so the base value must end where the relative paths below can be appended directly.
	/// </summary>
	public static  string IPaddtress = GameServerSetting.Url();
	public static  List<MyMail> MyMailList = new List<MyMail>();
	public static  List<NoticeList> MyNoticeList = new List<NoticeList> ();

	//读取我的IP
	public static string url_MyIP = MyIPaddtress + "MyTetrisCopy/MyIP.jsp";

	/// <summary>
	/// Relative paths only. Each request coroutine prepends IPaddtress when it creates the request,
	/// so a new address from Get_MyIP takes effect on the next call.
	/// </summary>
	public static string url_login = "MyTetrisCopy/login.jsp";
	public static string url_regist = "MyTetrisCopy/fastregist.jsp";
	public static string url_update = "MyTetrisCopy/UpdateUserDate.jsp";
	//签到
	public static string url_updateSignIn = "MyTetrisCopy/sign.jsp";


	//好友
	public static string url_Friends = "MyTetrisCopy/friendList.jsp";
	public static string url_requestFriend = "MyTetrisCopy/requestFriend.jsp";
	public static string url_agreementFriend = "MyTetrisCopy/agreementFriend.jsp";
	public static string url_deleteFriend = "MyTetrisCopy/deleteFriend.jsp";
	public static string url_recommendFriend = "MyTetrisCopy/recommend1Friend.jsp";






	//邮箱
	public static string url_MailList = "MyTetrisCopy/mailList.jsp";
	public static string url_UpdateMail = "MyTetrisCopy/mailUpdate.jsp";
	public static string url_SendMail = "MyTetrisCopy/sendMail.jsp";
	/// <summary>
	/// UpLoadSaveFile sends raw bytes to this path. DownLoadSaveFile posts a fileName field to
	/// url_DownLoad and passes the reply bytes to GlobalGameDate.DownLoadingGameDate.
	/// </summary>
	public static string url_UpLoad = "MyTetrisCopy/Upload";
	public static string url_DownLoad = "MyTetrisCopy/Download";



	//排行榜
	public static string url_RankList = "MyTetrisCopy/TopList.jsp";
	public static string url_RankBeforeWeek = "MyTetrisCopy/getTopRec.jsp";
	public static string url_FriendRankBeforeWeek = "MyTetrisCopy/getFriendTop.jsp";
	//活动
	public static string url_Notice = "MyTetrisCopy/noticeList.jsp";
	public static string url_Gift = "MyTetrisCopy/giftControl.jsp";
	public static string url_UpdatePro = "MyTetrisCopy/updatePro.jsp";
	public static string url_UpdateProScore = "MyTetrisCopy/updateScore.jsp";
	public static string url_GetPro = "MyTetrisCopy/getPro.jsp";
	public static string url_UpdateAllPro = "MyTetrisCopy/updateAllPro.jsp";


	//更新
	public static string url_UpdateXX = "MyTetrisCopy/updateXX.jsp";
	public static string url_CanUpdate = "MyTetrisCopy/version.jsp";

	//随机匹配
	public static string url_RandChallenge = "MyTetrisCopy/randomMatch.jsp";
	//开灯人数
	public static string url_GetRank = "MyTetrisCopy/getRank.jsp";
	//活动相关信息
	public static string url_GetActivity = "MyTetrisCopy/ActivityControl.jsp";

	//点赞相关
	public static string url_UpdateLevelInfo = "MyTetrisCopy/UpdateLevelInfo.jsp";
	public static string url_GetLevelInfo = "MyTetrisCopy/getLevelInfo.jsp";
	public static string url_InsertLevelDesc = "MyTetrisCopy/InsertLevelDesc.jsp";
	public static string url_GetLevelDesc = "MyTetrisCopy/getLevelDesc.jsp";
	public static string url_PraiseLevelDesc = "MyTetrisCopy/PraiseLevelDesc.jsp";

	/// <summary>
	/// Private and only ever set to true in this class. Registration and login failures therefore
	/// set GameSignInControler.InitOpenTask at most once per run, no matter how many requests fail.
	/// </summary>
	private static bool ShowDayOK = false;



	//设置超时
	public static  float WWW_TimeOut = 10.0f;


	/// <summary>
	/// GetPro progress for pollers: it is set to 0 when the request starts, -1 on a network error
	/// and 1 once a reply arrives.
	/// </summary>
	public static int UpdateOK;
	//提示文字（Localization 的键）
	public static string GoldNotEnough = "金币不足！是否购买？";

	//获取我的IP
	public static IEnumerator Get_MyIP(GameMainMenuControler Cobj){
		// Helper variant. Obj in the success delegate must be a GameMainMenuControler, because it
		// is cast directly. IPaddtress is assigned before InitServer starts, so server
		// initialisation already sees the new address.
		MyHttpsHelper www = new MyHttpsHelper();
		
		// The reply is trimmed in two passes, first line feeds and then spaces. A trailing newline
		// from the server would otherwise become part of every URL built from IPaddtress.
		www.WWW(url_MyIP,Cobj, delegate( string text,MonoBehaviour Obj ) {
			Debug.Log(text);
			string TempString = CTools.GetStringNoLinefeed(text);
			string TempString1 = CTools.GetStringNoSpace(TempString);
			IPaddtress = TempString1;
			GameMainMenuControler ControlerObj = (GameMainMenuControler)Obj;
			ControlerObj.StartCoroutine(ControlerObj.InitServer());
        }, delegate (string text, MonoBehaviour Obj)
        {
            Debug.Log(text);
		});
		
		
		
		
		// MyHttpsHelper makes progress only when onUpdate is called. Each 0.1 second wait is
		// followed by onUpdate(0.1f), and the loop ends on the first check that finds
		// IsBeginRequest false. The delegates run inside those onUpdate calls.
		bool isok = true;
		
		while(isok)
		{						
			yield return new WaitForSeconds(0.1f);
			www.onUpdate(0.1f);
			if(!www.IsBeginRequest){
				isok = false;
			}
		}
		
		
		www = null;
		
		yield return 0;
	}
	
	/// <summary>
	/// Plain WWW variant that reports through GameGUIControler.InitLink: 0 on a network error, 2 on
	/// success. The other coroutines pause once while InitLink is 1, the network is reachable and
	/// IPaddtress is empty.
	/// </summary>
	public static IEnumerator Get_MyIP(){
		
		WWW www = new WWW(url_MyIP);
		yield return www;
		
		if (www.error != null) {
			GameGUIControler.InitLink = 0;
			Debug.Log (www.error);

		} else {
			GameGUIControler.InitLink = 2;
			Debug.Log (www.text);
			string TempString = CTools.GetStringNoLinefeed (www.text);
			string TempString1 = CTools.GetStringNoSpace (TempString);
			IPaddtress = TempString1;
		}
		
		
	}
	
	
	//注册
	public static IEnumerator Player_Regist(MonoBehaviour Cobj){
		// This is a single one-second pause, not a retry loop. After it the request is sent with
		// whatever IPaddtress holds at that moment. Nothing pauses when the device reports no
		// network.
		if(Application.internetReachability != NetworkReachability.NotReachable && string.IsNullOrEmpty(IPaddtress) && GameGUIControler.InitLink == 1){
			yield return new WaitForSeconds (1f);
		}
		
		// Registration is a GET with no form fields. The server creates the account and returns
		// the new ID and password, which are the values Player_Login later posts.
		WWW www = new WWW(IPaddtress+url_regist);
		yield return www;
		// On a network error nothing in GlobalGameDate changes. The only results are the -1 status
		// and, the first time, the sign-in task flag.
		if (www.error != null) {
			if(!ShowDayOK){
				ShowDayOK = true;
				GameSignInControler.InitOpenTask = true;
			}
			Player_LoginOK = -1;
			

		}else {
			Player_LoginOK = 1;
			Debug.Log("注册成功");
			// The reply must be a JSON object with every key read below. int.Parse throws on a
			// non-numeric value, which stops the coroutine; fields assigned before that point keep
			// their new values, but nothing is saved.
			JsonData jarr = JsonMapper.ToObject(www.text);
			GlobalGameDate.PlayerID = jarr["UserID"].ToString();
			GlobalGameDate.PlayerPassWord = jarr["UserPassWord"].ToString();
			GlobalGameDate.PlayerLoginDays = int.Parse(jarr["LoginDays"].ToString());
			// PlayerNeedSignIn is only ever switched on here. Any NeedSign value other than 1
			// leaves the flag as it was.
			if(int.Parse(jarr["NeedSign"].ToString()) == 1){
				GlobalGameDate.PlayerNeedSignIn = true;
			}
			GlobalGameDate.PlayerSignInDays = int.Parse(jarr["ClearTime"].ToString());
			GlobalGameDate.PlayerSignature = jarr["Signature"].ToString();
			GlobalGameDate.GameFriendRankTime = int.Parse(jarr["weekTime"].ToString());
			GlobalGameDate.GameNetWorkRankTime = int.Parse(jarr["monthTime"].ToString());

			// Saves run after all fields are assigned, so the stored copy holds the server's
			// values. The player's own entry is then refreshed in the friend data, and the
			// analytics account is set to the new ID.
			GlobalGameDate.SavePlayer ();
			GlobalGameDate.SaveSignIn();
			GlobalGameDate.UpdateMySelfToFriendList();
			SetPlayerTDGAAccount();

			// These eight keys are sent to GetPro as Key1 through Key8. GetPro has to be started
			// through Cobj because a static class cannot run a coroutine itself. The values arrive
			// in mlist in this same order.
			List<string> TempList = new List<string>();
			TempList.Add("MatchDemond");
			TempList.Add("MatchType");
			TempList.Add("MatchTimes");
			TempList.Add("MatchRefresh");
			TempList.Add("WeekTopThree");
			TempList.Add("MonthTopThree");
			TempList.Add("MonthFirst");
			TempList.Add("DayRefresh");
			Cobj.StartCoroutine(GetPro(TempList));
		}
	}
	//登陆
	public static IEnumerator Player_Login(){
		if(Application.internetReachability != NetworkReachability.NotReachable && string.IsNullOrEmpty(IPaddtress) && GameGUIControler.InitLink == 1){
			yield return new WaitForSeconds (1f);
		}
		
		
		// Player_Regist is what sets PlayerID in this class. With an empty ID nothing is sent and
		// Player_LoginOK keeps its earlier value.
		if (GlobalGameDate.PlayerID != string.Empty) {
			
			// The credentials go out as POST form fields exactly as they were stored after
			// registration.
			WWWForm form = new WWWForm();
			form.AddField("UserID",(string)GlobalGameDate.PlayerID);
			form.AddField("UserPassWord",(string)GlobalGameDate.PlayerPassWord);
			WWW www = new WWW(IPaddtress + url_login,form);
			yield return www;
			// A failed login still calls UpdateMySelfToFriendList, so the player's own entry is
			// refreshed from local data. It also sets the sign-in task flag, but only the first
			// time.
			if (www.error != null) {
				Player_LoginOK = -2;
				if(!ShowDayOK){
					ShowDayOK = true;
					GameSignInControler.InitOpenTask = true;
				}
				GlobalGameDate.UpdateMySelfToFriendList();

			}else {

				Player_LoginOK = 2;
				Debug.Log("登录成功");
				Debug.Log(www.text);
				JsonData jarr = JsonMapper.ToObject(www.text);
				GlobalGameDate.PlayerLoginDays = int.Parse(jarr["LoginDays"].ToString());
				if(int.Parse(jarr["NeedSign"].ToString()) == 1){
					GlobalGameDate.PlayerNeedSignIn = true;
				}
				// A LoginDays value of 0 from the server also resets PlayerReplenishSignIn to 0.
				if((int)GlobalGameDate.PlayerLoginDays == 0){
					GlobalGameDate.PlayerReplenishSignIn = 0;
				}
				GlobalGameDate.PlayerSignInDays = int.Parse(jarr["ClearTime"].ToString());
				GlobalGameDate.PlayerSignature = jarr["Signature"].ToString();
				GlobalGameDate.GameFriendRankTime = int.Parse(jarr["weekTime"].ToString());
				GlobalGameDate.GameNetWorkRankTime = int.Parse(jarr["monthTime"].ToString());
				// Server time goes into a six-slot array of year, month, day, hour, minute and
				// second. The +1 turns a zero-based month into DateTime's 1 to 12 range; for
				// example, a reply of 11 becomes 12. Seconds are always set to 59.
				GlobalGameDate.ReadGameEnergyInterNetTime[0] = int.Parse(jarr["Year"].ToString());
				GlobalGameDate.ReadGameEnergyInterNetTime[1] = int.Parse(jarr["Month"].ToString()) + 1;
				GlobalGameDate.ReadGameEnergyInterNetTime[2] = int.Parse(jarr["Day"].ToString());
				GlobalGameDate.ReadGameEnergyInterNetTime[3] = int.Parse(jarr["Hour"].ToString());
				GlobalGameDate.ReadGameEnergyInterNetTime[4] = int.Parse(jarr["Minute"].ToString());
				GlobalGameDate.ReadGameEnergyInterNetTime[5] = 59;
				// dt1 comes from the locally stored ReadGameEnergyTime and dt2 from the server
				// values above. The DateTime constructor throws if any part is out of range, for
				// example month 0 or day 32, and that would stop the coroutine before anything is
				// saved.
				DateTime dt1 = new DateTime(GlobalGameDate.ReadGameEnergyTime[0],GlobalGameDate.ReadGameEnergyTime[1],GlobalGameDate.ReadGameEnergyTime[2],GlobalGameDate.ReadGameEnergyTime[3],GlobalGameDate.ReadGameEnergyTime[4],GlobalGameDate.ReadGameEnergyTime[5]);
				DateTime dt2 = new DateTime(GlobalGameDate.ReadGameEnergyInterNetTime[0],GlobalGameDate.ReadGameEnergyInterNetTime[1],GlobalGameDate.ReadGameEnergyInterNetTime[2],GlobalGameDate.ReadGameEnergyInterNetTime[3],GlobalGameDate.ReadGameEnergyInterNetTime[4],GlobalGameDate.ReadGameEnergyInterNetTime[5]);
				GlobalGameDate.CompareTimeRuselt = CTools.CompareTime(dt1, dt2);
				SetPlayerTDGAAccount();

				// Gender is reported only when an ID exists and PlayerGender is not -1. A value of
				// -1 skips the call.
				if(!string.IsNullOrEmpty((string)GlobalGameDate.PlayerID) && (int)GlobalGameDate.PlayerGender != -1){
					SetGenderTDGAAccount();
				}

				// This flag is set only after a successful login. GameMapControler reads it.
				GameMapControler.UpLoadSave = 1;
				
				GlobalGameDate.SavePlayer ();
				GlobalGameDate.SaveSignIn();
				GlobalGameDate.UpdateMySelfToFriendList();
			}
		}
	}
	//设置玩家账户
	public static void SetPlayerTDGAAccount(){
		GameTalkingData.getInstance().SetAccount(GlobalGameDate.PlayerID);


		GameTalkingData.getInstance().SetAccountType(AccountType.ANONYMOUS);


		GameTalkingData.getInstance().SetAccountName(GlobalGameDate.PlayerName);

		GameTalkingData.getInstance().SetLevel(GlobalGameDate.GameHeroLevel);

	}

	//设置性别
	public static void SetGenderTDGAAccount(){
		// 0 maps to male and every other value maps to female. The -1 case is filtered out by the
		// login caller before this method runs.
		if((int)GlobalGameDate.PlayerGender == 0){
			GameTalkingData.getInstance().SetGender(Gender.MALE);
		}else{
			GameTalkingData.getInstance().SetGender(Gender.FEMALE);
		}
	}
	//设置玩家等级
	public static void SetLevelTDGAAccount(){
		// Sends only the hero level. SetPlayerTDGAAccount sends the same value along with the
		// account details.
		GameTalkingData.getInstance().SetLevel(GlobalGameDate.GameHeroLevel);
	}


	//更新玩家属性
	public static IEnumerator UpdatePlayerDate(){
		Debug.Log ("更新属性失败Test");


		if(Application.internetReachability != NetworkReachability.NotReachable && string.IsNullOrEmpty(IPaddtress) && GameGUIControler.InitLink == 1){
			yield return new WaitForSeconds (1f);
		}

		if (string.IsNullOrEmpty (GlobalGameDate.PlayerID)) {
			yield return 0;
		}
		// The current ID and password are sent both as the old credentials and as the new ones,
		// together with the profile and best-score fields.
		WWWForm form = new WWWForm();
		form.AddField("UserID",(string)GlobalGameDate.PlayerID);
		form.AddField("UserPassWord",(string)GlobalGameDate.PlayerPassWord);
		form.AddField("NewUserID",(string)GlobalGameDate.PlayerID);
		form.AddField("NewUserPassWord",(string)GlobalGameDate.PlayerPassWord);
		form.AddField("UserName",(string)GlobalGameDate.PlayerName);
		form.AddField("UserHead",GlobalGameDate.PlayerHead.ToString());
		form.AddField("MaxLevel",GlobalGameDate.GameMaxLevel.ToString());
		form.AddField("HeroLevel",GlobalGameDate.GameHeroLevel.ToString());
		form.AddField("Stars",GlobalGameDate.GameStars.ToString());
		form.AddField("Honors",GlobalGameDate.GameHonors.ToString());
		form.AddField("Score_Flash",GlobalGameDate.PlayerScore_Flash.ToString());
		form.AddField("Score_Classics",GlobalGameDate.PlayerScore_Classics.ToString());
		form.AddField("Score_Quick",GlobalGameDate.PlayerScore_Quick.ToString());
		form.AddField("Signature",(string)GlobalGameDate.PlayerSignature);

		WWW www = new WWW(IPaddtress + url_update, form);
		yield return www;
		// Both branches save locally. GlobalGameDate.SavePlayer and SaveSignIn therefore run
		// whether or not the server was reached.
		if (www.error != null) {
			Debug.Log("更新属性失败url_update" + www.error);
			GlobalGameDate.SavePlayer ();
			GlobalGameDate.SaveSignIn();
		}else {
			
			Debug.Log("更新属性成功url_update" + www.text);

			GlobalGameDate.SavePlayer ();
			GlobalGameDate.SaveSignIn();
		}
	}

	//更新分数排行
	public static IEnumerator UpdateGameScoreDate(int TypeId,int TempScore,int Combo,int Line,int Speed){
		if(Application.internetReachability != NetworkReachability.NotReachable && string.IsNullOrEmpty(IPaddtress) && GameGUIControler.InitLink == 1){
			yield return new WaitForSeconds (1f);
		}
		
		if (string.IsNullOrEmpty (GlobalGameDate.PlayerID)) {
			yield return 0;
		}
		// TypeId chooses the score field to update: 0 for Flash, 1 for Classics and 2 for Quick.
		// Combo, line and speed are sent as well.
		WWWForm form = new WWWForm();
		form.AddField("UserID",(string)GlobalGameDate.PlayerID);
		form.AddField("Type",TypeId.ToString());
		form.AddField("Score",TempScore.ToString());
		form.AddField("Combo",Combo.ToString());
		form.AddField("Line",Line.ToString());
		form.AddField("Speed",Speed.ToString());		
		
		WWW www = new WWW(IPaddtress + url_UpdateProScore, form);
		yield return www;
		if (www.error != null) {
			Debug.Log(www.error);
		}else {
			Debug.Log(www.text);
			// The reply must be an integer, otherwise int.Parse throws. Only a reply of 0 changes
			// local data. For example, TypeId 1 with reply "0" stores TempScore in
			// PlayerScore_Classics, while any other number leaves every field unchanged.
			if(int.Parse(www.text) == 0){
				switch(TypeId){
				case 0:
					GlobalGameDate.PlayerScore_Flash = TempScore;
					break;
				case 1:
					GlobalGameDate.PlayerScore_Classics = TempScore;
					break;
				case 2:
					GlobalGameDate.PlayerScore_Quick = TempScore;
					break;
				}
				// These arrays are indexed by GlobalGameDate.GameMode - 1, not by TypeId. GameMode
				// 1 writes slot 0, and GameMode must stay within 1 to the array length.
				GlobalGameDate.ModeCount_Combo[GlobalGameDate.GameMode - 1] = Combo;
				GlobalGameDate.ModeCount_Line[GlobalGameDate.GameMode - 1] = Line;
				GlobalGameDate.ModeCount_Speed[GlobalGameDate.GameMode - 1] = Speed;
				
				GlobalGameDate.SaveLevel();				
			}
		}
	}


	/// <summary>
	/// Uploads the lifetime play counters. They are saved locally only when the server replies
	/// without an error.
	/// </summary>
	public static IEnumerator UpdateGameDate(){
		Debug.Log ("更新属性Test");
		
		
		if(Application.internetReachability != NetworkReachability.NotReachable && string.IsNullOrEmpty(IPaddtress) && GameGUIControler.InitLink == 1){
			yield return new WaitForSeconds (1f);
		}
		
		if (string.IsNullOrEmpty (GlobalGameDate.PlayerID)) {
			yield return 0;
		}
		WWWForm form = new WWWForm();
		form.AddField("UserID", (string)GlobalGameDate.PlayerID);
		// Count_Score is divided by 10000 before sending, so the server receives the score in
		// units of ten thousand. The other counters are sent unscaled.
		form.AddField("Count_Score", (GlobalGameDate.Count_Score / 10000).ToString());
		form.AddField("Count_Line", GlobalGameDate.Count_Line);
		form.AddField("Count_Combo", GlobalGameDate.Count_Combo);
		// The cast drops any fractional part of Count_GameTime before the int overload of AddField
		// sends it.
		form.AddField("GameTime", (int)GlobalGameDate.Count_GameTime);
		form.AddField("sliver", GlobalGameDate.Count_Silver);
		form.AddField("coins", GlobalGameDate.Count_Gold);
		form.AddField("demond", GlobalGameDate.Count_Diamond);
		form.AddField("winCount", GlobalGameDate.Count_ChallengeWins);

		
		WWW www = new WWW(IPaddtress + url_UpdatePro, form);
		yield return www;
		if (www.error != null) {
			Debug.Log("更新属性失败" + www.error);
		}else {
			
			Debug.Log("更新属性成功" + www.text);
			GlobalGameDate.SaveGameCountDate();
		}
	}


	//检查更新
	public static IEnumerator CheckGameUpdate(){

		if(Application.internetReachability != NetworkReachability.NotReachable && string.IsNullOrEmpty(IPaddtress) && GameGUIControler.InitLink == 1){
			yield return new WaitForSeconds (1f);
		}





		// The reply must be a JSON array holding the remote version code first and a download
		// address second. The address is stored in GameUpdateControler.url_update whether or not
		// it is newer.
		WWW www = new WWW(IPaddtress + url_CanUpdate);
		yield return www;
		if (www.error != null) {
			Debug.Log (www.error);
			
		} else {
			Debug.Log (www.text);
			
			JsonData jarr = JsonMapper.ToObject (www.text);
			int VersionCode = int.Parse (jarr [0].ToString ());



			GameUpdateControler.url_update = jarr [1].ToString ();
			// Only a strictly greater code sets the flag. For example, a remote 12 against a local
			// 11 sets CanUpdateGame, while 11 against 11 leaves it unchanged.
			if(VersionCode > MiPayControler.Instance.GetVersionCode()){
				GameMainMenuControler.CanUpdateGame = true;
			}
	
		}
	}

	//检查礼品活动
	public static IEnumerator CheckGameGift(){
		
		if(Application.internetReachability != NetworkReachability.NotReachable && string.IsNullOrEmpty(IPaddtress) && GameGUIControler.InitLink == 1){
			yield return new WaitForSeconds (1f);
		}

		
		
		
		
		WWW www = new WWW(IPaddtress + url_Gift);
		yield return www;
		if (www.error != null) {
			Debug.Log (www.error);
			
		} else {
			Debug.Log (www.text);
			
			// The reply must be a JSON array whose first two elements parse as integers. Otherwise
			// int.Parse throws and the coroutine stops.
			JsonData jarr = JsonMapper.ToObject (www.text);
			int buttonID = int.Parse (jarr [0].ToString ());
			int GiftID = int.Parse (jarr [1].ToString ());
		}		
	}
	//新年活动：后台操作
	public static IEnumerator UpdateAllPro(string TableName,string TableId,string TableScore,string TablePro){
		if(Application.internetReachability != NetworkReachability.NotReachable && string.IsNullOrEmpty(IPaddtress) && GameGUIControler.InitLink == 1){
			yield return new WaitForSeconds (1f);
		}
		if (string.IsNullOrEmpty (GlobalGameDate.PlayerID)) {
			yield return 0;
		}
		// Posts the four caller-supplied strings unchanged, with no user ID attached. The reply is
		// only logged.
		WWWForm form = new WWWForm();
		form.AddField("TableName",TableName);
		form.AddField("TableId",TableId);
		form.AddField("TableScore",TableScore);
		form.AddField("TablePro",TablePro);
		WWW www = new WWW(IPaddtress + url_UpdateAllPro, form);
		yield return www;
		if (www.error != null) {
			Debug.Log (www.error);
			
		} else {
			Debug.Log (www.text);



		}

	}


	//上传存档
	public static IEnumerator UpLoadSaveFile(byte[] mbyte){
		
		
		if(Application.internetReachability != NetworkReachability.NotReachable && string.IsNullOrEmpty(IPaddtress) && GameGUIControler.InitLink == 1){
			yield return new WaitForSeconds (1f);
		}
		
		if (string.IsNullOrEmpty (GlobalGameDate.PlayerID)) {
			yield return 0;
		}
		
		// Passing a byte array makes WWW send a POST whose body is exactly mbyte, with no form
		// fields.
		WWW www = new WWW(IPaddtress + url_UpLoad, mbyte);
		yield return www;
		if (www.error != null) {
			Debug.Log (www.error);
			
		} else {
			Debug.Log ("UpLoadSaveFile:" + www.text);	
		}
	}
	
	public static IEnumerator DownLoadSaveFile(string FileName){
		
		
		if(Application.internetReachability != NetworkReachability.NotReachable && string.IsNullOrEmpty(IPaddtress) && GameGUIControler.InitLink == 1){
			yield return new WaitForSeconds (1f);
		}
		
		if (string.IsNullOrEmpty (GlobalGameDate.PlayerID)) {
			yield return 0;
		}
		
		WWWForm form = new WWWForm();
		form.AddField("fileName",FileName);
		
		// The reply body is read as raw bytes and handed unchanged to
		// GlobalGameDate.DownLoadingGameDate. This happens only when there is no network error.
		WWW www = new WWW(IPaddtress + url_DownLoad, form);
		yield return www;
		if (www.error != null) {
			Debug.Log (www.error);
			
		} else {
			Debug.Log ("DownLoadSaveFile OK");

			GlobalGameDate.DownLoadingGameDate(www.bytes);
		}
	}

	//好友相关
	public static IEnumerator GetFriends(){
		if(Application.internetReachability != NetworkReachability.NotReachable && string.IsNullOrEmpty(IPaddtress) && GameGUIControler.InitLink == 1){
			yield return new WaitForSeconds (1f);
		}
		
		if (string.IsNullOrEmpty (GlobalGameDate.PlayerID)) {
			yield return 0;
		}
		
		WWWForm form = new WWWForm();
		form.AddField("UserID",(string)GlobalGameDate.PlayerID);
		
		
		
		WWW www = new WWW(IPaddtress + url_Friends, form);
		yield return www;
		if (www.error != null) {
			Debug.Log(www.error);
		}else {
			Debug.Log(www.text);

			// The list is cleared and SetMySelfToFriendList runs before parsing. Whatever that
			// call adds therefore comes before every server record. If the request fails, the list
			// is left untouched.
			MyFriendList.Clear();

			GlobalGameDate.SetMySelfToFriendList ();

			// Format: records are separated by '&' and fields by ','. Each record needs at least
			// 20 fields: ID, name, head, max level, hero level, stars, honors, three mode scores,
			// signature, then three combo, three line and three speed values. No field may contain
			// ',' or '&'.
			string TempString = CTools.GetStringNoLinefeed(www.text);

			if(!string.IsNullOrEmpty(www.text)){

				string[] friends = TempString.Split ('&');
				for(int i = 0 ; i < friends.Length ; i++){
					// Empty pieces are skipped. A trailing '&' or a doubled separator therefore
					// adds no friend.
					if (!string.IsNullOrEmpty (friends [i])) {
						MyFriends myfriend = new MyFriends ();
						string[] friendsPat = friends [i].Split (',');
						myfriend.PlayerID = friendsPat [0];
						myfriend.PlayerName = friendsPat [1];
						myfriend.PlayerHead = int.Parse (friendsPat [2]);
						myfriend.PlayerMaxLevel = int.Parse (friendsPat [3]);
						myfriend.PlayerHeroLevel = int.Parse (friendsPat [4]);
						myfriend.PlayerMaxStar = int.Parse (friendsPat [5]);
						myfriend.PlayerMaxHonors = int.Parse (friendsPat [6]);
						myfriend.PlayerScoreFlash = int.Parse (friendsPat [7]);
						myfriend.PlayerScoreClassics = int.Parse (friendsPat [8]);
						myfriend.PlayerScoreQuick = int.Parse (friendsPat [9]);
						myfriend.PlayerSignature = friendsPat [10];
						myfriend.PlayerCombo[0] = int.Parse(friendsPat[11]);
						myfriend.PlayerCombo[1] = int.Parse(friendsPat[12]);
						myfriend.PlayerCombo[2] = int.Parse(friendsPat[13]);
						myfriend.PlayerLine[0] = int.Parse(friendsPat[14]);
						myfriend.PlayerLine[1] = int.Parse(friendsPat[15]);
						myfriend.PlayerLine[2] = int.Parse(friendsPat[16]);
						myfriend.PlayerSpeed[0] = int.Parse(friendsPat[17]);
						myfriend.PlayerSpeed[1] = int.Parse(friendsPat[18]);
						myfriend.PlayerSpeed[2] = int.Parse(friendsPat[19]);

						MyFriendList.Add (myfriend);
						// The refresh flags are set only when at least one record is added. An
						// empty reply leaves them as they were.
						GameFriendControler.IsRefreshFriend = true;
						GameRankControler.IsRefresh = true;
					}
				}

			}

			// Runs after every successful reply, even an empty one, so an empty friend list is
			// saved as well.
			GlobalGameDate.SaveGameFriends();
		}
	}



	/// <summary>
	/// The reply is an integer code. 1 reports success, and 0, -1, -2, -3, -100 and -101 each show
	/// their own message. Any other code, for example 2, reaches neither SendOK nor SendError. A
	/// network error shows one of two messages, depending on whether the device reports a
	/// connection.
	/// </summary>
	public static IEnumerator requestFriend(GameAddFriendControler AddFriendControler,string FriendName){
		if(Application.internetReachability != NetworkReachability.NotReachable && string.IsNullOrEmpty(IPaddtress) && GameGUIControler.InitLink == 1){
			yield return new WaitForSeconds (1f);
		}
		
		if (string.IsNullOrEmpty (GlobalGameDate.PlayerID)) {
			yield return 0;
		}
		
		WWWForm form = new WWWForm();
		form.AddField("UserID",(string)GlobalGameDate.PlayerID);
		form.AddField("FriendName",(string)FriendName);
		
		
		WWW www = new WWW(IPaddtress + url_requestFriend, form);
		yield return www;
		if (www.error != null) {
			if(Application.internetReachability == NetworkReachability.NotReachable){
				AddFriendControler.SendError("网络异常，请检查网络！");
			}else{
				AddFriendControler.SendError("连接服务器失败，请稍后再试！");
			}
			Debug.Log(www.error);
		}else {
			int result = int.Parse(www.text);
			switch(result){
			case 1:			
				AddFriendControler.SendOK();
				break;
			case -1:
				AddFriendControler.SendError("无法重新申请，请等待对方回复！");
				break;
			case -2:
				AddFriendControler.SendError("该玩家不存在，请检查账号输入是否正确！");
				break;
			case -3:
				AddFriendControler.SendError("该玩家已经是您的好友，不需要再次添加！");
				break;
			case 0:
				AddFriendControler.SendError("发送失败，请稍后再试！");
				break;
			case -100:
				AddFriendControler.SendError("您的好友已达上限，无法再添加了哦！");
				break;
			case -101:
				AddFriendControler.SendError("对方好友已达上限，无法再添加了哦！");
				break;
			}
			Debug.Log(www.text);
		}
	}
	public static IEnumerator agreementFriend(string FriendName){
		if(Application.internetReachability != NetworkReachability.NotReachable && string.IsNullOrEmpty(IPaddtress) && GameGUIControler.InitLink == 1){
			yield return new WaitForSeconds (1f);
		}
		
		if (string.IsNullOrEmpty (GlobalGameDate.PlayerID)) {
			yield return 0;
		}
		
		WWWForm form = new WWWForm();
		form.AddField("UserID",(string)GlobalGameDate.PlayerID);
		form.AddField("FriendName",(string)FriendName);
		
		WWW www = new WWW(IPaddtress + url_agreementFriend, form);
		yield return www;
		if (www.error != null) {
			Debug.Log(www.error);
		}else {
			// This coroutine does not modify MyFriendList, so the saved data changes only after
			// GetFriends runs again.
			GlobalGameDate.SaveGameFriends();
			Debug.Log(www.text);
		}
		
		
	}
	public static IEnumerator deleteFriend(string FriendName){
		if(Application.internetReachability != NetworkReachability.NotReachable && string.IsNullOrEmpty(IPaddtress) && GameGUIControler.InitLink == 1){
			yield return new WaitForSeconds (1f);
		}
		
		if (string.IsNullOrEmpty (GlobalGameDate.PlayerID)) {
			yield return 0;
		}
		
		WWWForm form = new WWWForm();
		form.AddField("UserID",(string)GlobalGameDate.PlayerID);
		form.AddField("FriendName",(string)FriendName);
		
		WWW www = new WWW(IPaddtress + url_deleteFriend, form);
		yield return www;
		if (www.error != null) {
			Debug.Log(www.error);
		}else {
			// As with agreementFriend, the local list is left as it is, and the deleted friend
			// stays in MyFriendList until GetFriends runs again.
			GlobalGameDate.SaveGameFriends();
			Debug.Log(www.text);
		}
		
		
	}
	
	//邮件相关
	public static IEnumerator GetMails(){
		Debug.Log ("打完一关邮件Test");
		if(Application.internetReachability != NetworkReachability.NotReachable && string.IsNullOrEmpty(IPaddtress) && GameGUIControler.InitLink == 1){
			yield return new WaitForSeconds (1f);
		}
		if (string.IsNullOrEmpty (GlobalGameDate.PlayerID)) {
			yield return 0;
		}
		// The reply must be a JSON array of mail objects. MyMailList is cleared only when a reply
		// arrives, so a failed request keeps the old mails.
		WWWForm form = new WWWForm();
		form.AddField("UserID",(string)GlobalGameDate.PlayerID);
		WWW www = new WWW(IPaddtress + url_MailList, form);
		yield return www;
		if (www.error != null) {
			Debug.Log(www.error);
		}else {
			Debug.Log(  "打完一关邮件？" + www.text  );
			MyMailList.Clear();
			JsonData jarr = JsonMapper.ToObject (www.text);
			for (int i = 0; i < jarr.Count; i++) {
				// Assigned inside the loop, so it ends up equal to the array length. An empty
				// array leaves PlayerMailCount at its previous value.
				GlobalGameDate.PlayerMailCount = jarr.Count;
				MyMail tempMail = new MyMail();
				tempMail.MailID = int.Parse(jarr[i]["Id"].ToString());
				tempMail.MailType = int.Parse(jarr[i]["type"].ToString());
				tempMail.MailTitle = jarr[i]["title"].ToString();
				tempMail.MailContent = jarr[i]["content"].ToString();
				tempMail.MailState = int.Parse(jarr[i]["state"].ToString());
				tempMail.MailGoodId = int.Parse(jarr[i]["itemId"].ToString());
				tempMail.MailGoodCount = int.Parse(jarr[i]["itemCount"].ToString());
				tempMail.MailForm = jarr[i]["from"].ToString();
				tempMail.MailFormName = jarr[i]["NickName"].ToString();
				tempMail.MailFormHead = int.Parse(jarr[i]["UserHead"].ToString());
				tempMail.MailOther = jarr[i]["other"].ToString();
				
				MyMailList.Add(tempMail);




				// A type 6 mail from a sender who is not yet recorded puts the sender ID into the
				// first slot that is empty or "0", and saves at once. For example, slots
				// ["a","0",""] receive the ID at index 1. When every slot is taken, the sender is
				// not recorded.
				if(tempMail.MailType == 6 && !GlobalGameDate.LevelLockFriendIdExist(tempMail.MailForm)){
					for(int h = 0 ; h < GlobalGameDate.OpenLevelLockFriendId.Length ; h++){
						if(string.IsNullOrEmpty(GlobalGameDate.OpenLevelLockFriendId[h]) || GlobalGameDate.OpenLevelLockFriendId[h].Equals("0")){
							GlobalGameDate.OpenLevelLockFriendId[h] = tempMail.MailForm;
							GlobalGameDate.SaveLevelLockFriendId();
							break;
						}

					}
				}
			}
		}
	}
	
	
	/// <summary>
	/// Every argument is already a string and is posted as given. The sender is always the local
	/// PlayerID, and the reply is only logged.
	/// </summary>
	public static IEnumerator SendMail(string mailTitle,string mailContent,string FriendName,string other,string ItemId,string ItemCount,string mailType){
		if(Application.internetReachability != NetworkReachability.NotReachable && string.IsNullOrEmpty(IPaddtress) && GameGUIControler.InitLink == 1){
			yield return new WaitForSeconds (1f);
		}
		
		if (string.IsNullOrEmpty (GlobalGameDate.PlayerID)) {
			yield return 0;
		}
		
		WWWForm form = new WWWForm();
		form.AddField("Title",mailTitle);
		form.AddField("Content",mailContent);
		form.AddField("From",(string)GlobalGameDate.PlayerID);
		form.AddField("To",FriendName);
		form.AddField("other",other);
		form.AddField("ItemId",ItemId);
		form.AddField("ItemCount",ItemCount);
		form.AddField("Type",mailType);
		
		WWW www = new WWW(IPaddtress +url_SendMail , form);
		yield return www;
		if (www.error != null) {
			Debug.Log(www.error);
		}else {
			Debug.Log(www.text);
		}		
	}
	//广播
	public static IEnumerator GetNotice(){
		if(Application.internetReachability != NetworkReachability.NotReachable && string.IsNullOrEmpty(IPaddtress) && GameGUIControler.InitLink == 1){
			yield return new WaitForSeconds (1f);
		}
		
		if (string.IsNullOrEmpty (GlobalGameDate.PlayerID)) {
			yield return 0;
		}
		
		WWWForm form = new WWWForm();
		form.AddField("UserID",(string)GlobalGameDate.PlayerID);
		WWW www = new WWW(IPaddtress + url_Notice, form);
		yield return www;
		if (www.error != null) {
			Debug.Log(www.error);
		}else {
			Debug.Log(www.text);
			// The list is cleared before the array check. A reply that is valid JSON but not an
			// array therefore leaves MyNoticeList empty, and LinkNoticeCanShow is set only if at
			// least one notice is added.
			MyNoticeList.Clear();
			JsonData jarr = JsonMapper.ToObject (www.text);
			if (jarr.IsArray) {
				for (int i = 0; i < jarr.Count; i++) {
					NoticeList TempNotice = new NoticeList ();
					TempNotice.NoticeTypeId = int.Parse (jarr [i] ["type"].ToString ());
					TempNotice.NoticeContent = jarr [i] ["content"].ToString ();
					TempNotice.NoticeHeadId = int.Parse (jarr [i] ["UserHead"].ToString ());
					MyNoticeList.Add (TempNotice);
					GameMainMenuControler.LinkNoticeCanShow = true;
				}
			}
		}
	}
	
	//获取属性
	public static IEnumerator GetPro(List<string> Templist){
		if(Application.internetReachability != NetworkReachability.NotReachable && string.IsNullOrEmpty(IPaddtress) && GameGUIControler.InitLink == 1){
			yield return new WaitForSeconds (1f);
		}
		
		if (string.IsNullOrEmpty (GlobalGameDate.PlayerID)) {
			yield return 0;
		}
		// UpdateOK is reset before the request, so anything polling it reads 0 while the request
		// is in flight.
		UpdateOK = 0;
		WWWForm form = new WWWForm();
		form.AddField("UserID",(string)GlobalGameDate.PlayerID);
		form.AddField("Count",Templist.Count.ToString());
		// Keys are numbered from 1. The eight registration keys go out as Count=8,
		// Key1=MatchDemond through Key8=DayRefresh.
		for(int i = 0 ; i < Templist.Count ; i++){
			form.AddField("Key" + (i + 1),Templist[i]);						
		}

		WWW www = new WWW(IPaddtress + url_GetPro, form);
		yield return www;
		if (www.error != null) {
			UpdateOK = -1;
			Debug.Log(www.error);
		}else {
			Debug.Log("获取属性:" + www.text);
			UpdateOK = 1;
			JsonData jarr = JsonMapper.ToObject (www.text);
			mlist.Clear();
			// The loop runs jarr.Count times but looks each value up by requested key name. The
			// reply object must therefore hold every requested key, and no more entries than were
			// requested. mlist[i] then matches Templist[i].
			for(int i = 0 ; i < jarr.Count ; i++){
				mlist.Add(jarr[Templist[i]].ToString());
				Debug.Log(Templist[i] + ":" + jarr[Templist[i]].ToString());
			}
		}		

	}
	
	/// <summary>
	/// Linear search by ID that returns the first match, or null when the ID is not in
	/// MyFriendList.
	/// </summary>
	public static MyFriends GetMyFriends(string playerId){
		for(int i = 0 ; i < MyFriendList.Count ; i++){
			if(MyFriendList[i].PlayerID.Equals(playerId)){
				return MyFriendList[i];
			}
		}
		return null;
	}

	/// <summary>
	/// Returns the position in MyFriendList, which includes any entry SetMySelfToFriendList placed
	/// there, or -1 when the ID is absent.
	/// </summary>
	public static int GetMyFriendsRankId(string playerId){
		for(int i = 0 ; i < MyFriendList.Count ; i++){
			if(MyFriendList[i].PlayerID.Equals(playerId)){
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// Same search as GetMyFriends, but over any list the caller passes, such as
	/// recommendFriendList.
	/// </summary>
	public static MyFriends GetFriendsExist(List<MyFriends> lists,string playerId){
		for(int i = 0 ; i < lists.Count ; i++){
			if(lists[i].PlayerID.Equals(playerId)){
				return lists[i];
			}
		}
		return null;
	}

	//活动用
	public static IEnumerator Get_Activity(){//礼品活动检查
		Debug.Log ("获取活动相关信息");
		// Unlike most requests, this one has no address pause and no PlayerID check. It posts only
		// the channel value read from the application metadata key TD_CHANNELID.
		MyHttpsHelper www = new MyHttpsHelper();
		WWWForm form = new WWWForm();
		form.AddField("ChannelID",MiPayControler.Instance.getApplicationMetaData("TD_CHANNELID"));
		
		www.WWW(IPaddtress + url_GetActivity,form, delegate( string text ,MonoBehaviour Obj) {
			Debug.Log(text);
			JsonData jarr = JsonMapper.ToObject (text);
			// Each ActID indexes ActOpen and CurActDays, so it must lie within those arrays. IDs 0
			// and 1 also run InitActivity with the same arguments, and other IDs are only marked
			// open with their day count. CheckActOver_Devil runs after each entry.
			for(int i = 0 ; i < jarr.Count ; i++){
				int ActID = int.Parse(jarr[i]["ActID"].ToString());
				GameNewYearGiftControler.ActOpen[ActID] = 1;
				string ActCurTime = jarr[i]["ActCurTime"].ToString();
				string ActTime1 = jarr[i]["ActTime1"].ToString();
				string ActTime2 = jarr[i]["ActTime2"].ToString();
				int ActDays = int.Parse(jarr[i]["ActDays"].ToString());
				GameNewYearGiftControler.CurActDays[ActID] = ActDays;
				string ActType = jarr[i]["ActType"].ToString();
				string ActNum = jarr[i]["ActNum"].ToString();
				switch(ActID){
				case 0://恶魔来袭两天
					GameNewYearGiftControler.InitActivity(ActID,ActCurTime,ActTime1,ActTime2,ActType,ActNum);
					break;
				case 1://恶魔来袭三天
					GameNewYearGiftControler.InitActivity(ActID,ActCurTime,ActTime1,ActTime2,ActType,ActNum);
					break;
				}
				GameNewYearGiftControler.CheckActOver_Devil();
			}
		}, delegate( string text ,MonoBehaviour Obj) {
			
			Debug.Log(text);
		});		
		
		
		
		
		bool isok = true;
		
		while(isok)
		{						
			yield return new WaitForSeconds(0.1f);
			www.onUpdate(0.1f);
			if(!www.IsBeginRequest){
				isok = false;
			}
		}
		
		
		www = null;

		yield return 0;
	}

	//上传关卡分数
	public static IEnumerator Update_LevelInfo(int LevelID,int score){
		if(Application.internetReachability != NetworkReachability.NotReachable && string.IsNullOrEmpty(IPaddtress) && GameGUIControler.InitLink == 1){
			yield return new WaitForSeconds (1f);
		}
		
		// In this coroutine the request is inside the else branch, so an empty PlayerID sends
		// nothing.
		if (string.IsNullOrEmpty (GlobalGameDate.PlayerID)) {
			yield return 0;
		}else{

			Debug.Log ("上传关卡分数");
			MyHttpsHelper www = new MyHttpsHelper();
			
			WWWForm form = new WWWForm();
			form.AddField("LevelID",LevelID.ToString());
			form.AddField("UserID",(string)GlobalGameDate.PlayerID);
			form.AddField("Score",score.ToString());
			
			www.WWW(IPaddtress + url_UpdateLevelInfo,form, delegate( string text ,MonoBehaviour Obj) {
				Debug.Log(text);
				Debug.Log("上传关卡分数成功");
			}, delegate( string text ,MonoBehaviour Obj) {
				Debug.Log(text);
				Debug.Log("上传关卡分数失败");
			});		
			
			
			
			
			bool isok = true;
			
			while(isok)
			{						
				yield return new WaitForSeconds(0.1f);
				www.onUpdate(0.1f);
				if(!www.IsBeginRequest){
					isok = false;
				}
			}
			
			
			www = null;
			
			yield return 0;
		}
	}
	//获取关卡分数
	public static IEnumerator Get_LevelInfo(int LevelID){
		


		Debug.Log ("获取关卡分数");
		// No PlayerID is needed, because the form carries only the level ID. The results replace
		// mLevelInfoList.
		MyHttpsHelper www = new MyHttpsHelper();
		
		WWWForm form = new WWWForm();
		form.AddField("LevelID",LevelID.ToString());
	

		www.WWW(IPaddtress + url_GetLevelInfo,form, delegate( string text ,MonoBehaviour Obj) {
			Debug.Log(text);
			Debug.Log("获取关卡分数成功");
			string TempString = CTools.GetStringNoLinefeed(text);
			string TempString1 = CTools.GetStringNoSpace(TempString);
			// The check runs on the trimmed text, but parsing uses the original text. An empty
			// reply or "-1" means no scores, and the previous list is kept.
			if(string.IsNullOrEmpty(TempString1) || TempString1.Equals("-1")){
				Debug.Log("本关没有成绩保存");
			}else{
				mLevelInfoList.Clear();
				JsonData jarr = JsonMapper.ToObject (text);
				for(int i = 0 ; i < jarr.Count ; i++){
					LevelInfo TempInfo = new LevelInfo();
					TempInfo.UserID = jarr[i]["UserID"].ToString();
					TempInfo.UserName = jarr[i]["UserName"].ToString();
					TempInfo.UserHead = int.Parse(jarr[i]["UserHead"].ToString());
					TempInfo.LevelScore = int.Parse(jarr[i]["Score"].ToString());
					mLevelInfoList.Add(TempInfo);
				}
			}
		}, delegate( string text ,MonoBehaviour Obj) {
			Debug.Log(text);
			Debug.Log("获取关卡分数失败");
		});		
		
		
		
		
		bool isok = true;
		
		while(isok)
		{						
			yield return new WaitForSeconds(0.1f);
			www.onUpdate(0.1f);
			if(!www.IsBeginRequest){
				isok = false;
			}
		}
		
		
		www = null;
		
		yield return 0;

	}


	//插入心得
	public static IEnumerator Insert_LevelDesc(int LevelID,string desc,MonoBehaviour Cobj){
		Debug.Log ("上传关卡攻略");
		// Cobj is captured by both delegates, and only a GamePraiseControler receives a callback.
		// The cached descriptions in mLevelDescInfoList are not touched, so a later Get_LevelDesc
		// call for this level returns the cached list without the new text.
		MyHttpsHelper www = new MyHttpsHelper();
		
		WWWForm form = new WWWForm();
		form.AddField("LevelID",LevelID.ToString());
		form.AddField("UserID",(string)GlobalGameDate.PlayerID);
		form.AddField("UserName",(string)GlobalGameDate.PlayerName);
		form.AddField("Text",desc);
		
		www.WWW(IPaddtress + url_InsertLevelDesc,form, delegate( string text ,MonoBehaviour Obj) {
			Debug.Log(text);
			Debug.Log("上传关卡攻略成功");
			GamePraiseControler Controler = Cobj as GamePraiseControler;
			if(Controler != null){
				Controler.InsertDescOver();
			}
		}, delegate( string text ,MonoBehaviour Obj) {
			Debug.Log(text);
			Debug.Log("上传关卡攻略失败");
			GamePraiseControler Controler = Cobj as GamePraiseControler;
			if(Controler != null){
				Controler.ServerBackError(true);
			}
		});		
		
		
		
		
		bool isok = true;
		
		while(isok)
		{						
			yield return new WaitForSeconds(0.1f);
			www.onUpdate(0.1f);
			if(!www.IsBeginRequest){
				isok = false;
			}
		}
		
		
		www = null;
		
		yield return 0;
	}
	//获取心得
	public static IEnumerator Get_LevelDesc(int LevelID,MonoBehaviour Cobj){
		// Cache hit: the ready and win controllers refresh immediately and no request is sent.
		// GamePraiseControler.GetDescOver is not called on this path.
		if(mLevelDescInfoList.ContainsKey(LevelID)){
			GameReadyControler ReadyControler = Cobj as GameReadyControler;
			if(ReadyControler != null){
				ReadyControler.RefrashPraiseButton();
			}
			GameWinControler WinControler = Cobj as GameWinControler;
			if(WinControler != null){
				WinControler.RefrashPraiseButton();
			}
			yield return 0;
		}else{
			Debug.Log ("获取关卡攻略");
			MyHttpsHelper www = new MyHttpsHelper();
			
			WWWForm form = new WWWForm();
			form.AddField("LevelID",LevelID.ToString());
			
			
			www.WWW(IPaddtress + url_GetLevelDesc,form, delegate( string text ,MonoBehaviour Obj) {
				Debug.Log(text);
				Debug.Log("获取关卡攻略成功");
				string TempString = CTools.GetStringNoLinefeed(text);
				string TempString1 = CTools.GetStringNoSpace(TempString);
				// An empty reply or "-1" stores nothing and calls no controller. The next call for
				// this level therefore sends the request again.
				if(string.IsNullOrEmpty(TempString1) || TempString1.Equals("-1")){
					Debug.Log("没有攻略");
				}else{
					List<LevelDescInfo> TempList = new List<LevelDescInfo>();
					JsonData jarr = JsonMapper.ToObject (text);
					for(int i = 0 ; i < jarr.Count ; i++){
						LevelDescInfo TempInfo = new LevelDescInfo();
						TempInfo.ID = int.Parse(jarr[i]["Id"].ToString());
						TempInfo.PraiseCount = int.Parse(jarr[i]["PraiseCount"].ToString());
						TempInfo.UserID = jarr[i]["UserID"].ToString();
						TempInfo.UserName = jarr[i]["UserName"].ToString();
						TempInfo.DescText = jarr[i]["LevelDesc"].ToString();
						TempList.Add(TempInfo);
					}
					// The level's list is cached before any controller is notified, so their
					// refresh code can read it from mLevelDescInfoList.
					mLevelDescInfoList.Add(LevelID,TempList);
					GameReadyControler ReadyControler = Cobj as GameReadyControler;
					if(ReadyControler != null){
						ReadyControler.RefrashPraiseButton();
					}
					GameWinControler WinControler = Cobj as GameWinControler;
					if(WinControler != null){
						WinControler.RefrashPraiseButton();
					}
					GamePraiseControler PraiseControler = Cobj as GamePraiseControler;
					if(PraiseControler != null){
						PraiseControler.GetDescOver();
					}
				}
			}, delegate( string text ,MonoBehaviour Obj) {
				Debug.Log(text);
				Debug.Log("获取关卡攻略失败");
				GamePraiseControler PraiseControler = Cobj as GamePraiseControler;
				if(PraiseControler != null){
					PraiseControler.ServerBackError(true);
				}
			});		
			
			
			
			
			bool isok = true;
			
			while(isok)
			{						
				yield return new WaitForSeconds(0.1f);
				www.onUpdate(0.1f);
				if(!www.IsBeginRequest){
					isok = false;
				}
			}
			
			
			www = null;
			
			yield return 0;
		}

	}

	//点赞或踩心得
	public static IEnumerator Praise_LevelDesc(int ID,int isAdd){
		Debug.Log ("点赞关卡攻略");
		// ID is the description's Id from LevelDescInfo.ID, and isAdd is posted as the Add field.
		// The cached PraiseCount in mLevelDescInfoList is not updated, and both outcomes are only
		// logged.
		MyHttpsHelper www = new MyHttpsHelper();
		
		WWWForm form = new WWWForm();
		form.AddField("ID",ID.ToString());
		form.AddField("Add",isAdd.ToString());
		
		www.WWW(IPaddtress + url_PraiseLevelDesc,form, delegate( string text ,MonoBehaviour Obj) {
			Debug.Log(text);
			Debug.Log("点赞关卡攻略成功");


			
		}, delegate( string text ,MonoBehaviour Obj) {
			Debug.Log(text);
			Debug.Log("点赞关卡攻略失败");


		});		
		
		
		
		
		bool isok = true;
		
		while(isok)
		{						
			yield return new WaitForSeconds(0.1f);
			www.onUpdate(0.1f);
			if(!www.IsBeginRequest){
				isok = false;
			}
		}
		
		
		www = null;
		
		yield return 0;
	}
	
}
