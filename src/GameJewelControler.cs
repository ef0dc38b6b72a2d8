/*
 * A Unity panel for a weekly diamond match. On start it wires the button callbacks, places a
 * marker along a diamond-progress track, and marks each reward box as claimed, claimable or locked
 * from the GlobalGameDate statics. Pressing Get launches a flying object for every claimable box,
 * and Update waits until all of them have landed. Update then opens one result prefab for each
 * queued box index before playing a sign animation. Start either opens a buy-gold prefab or
 * destroys the panel and opens the game-ready screen; exiting sets the animator's Close bool, and
 * Close destroys the panel a frame later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class GameJewelControler : MonoBehaviour {
	/// <summary>
	/// A value of 0 selects the first event title, icon and mode 1/match 1; any other value selects
	/// the second title and mode 3/match 2.
	/// </summary>
	public int TypeId;
	
	public UIEventListener Button_Exit;
	public UIEventListener Button_Get;
	public UIEventListener[] Button_Box;
	public UIEventListener Button_Start;
	
	public UILabel JewelName;
	public UISprite JewelIcon;
	
	public UINumberShow Mydemond;
	public GameObject MydemondPos;
	public UIAnimationButton Button_GetAnim;
	
	public UILabel JewelTimes;
	
	public UILabel MyGold;
	public UILabel JewelGold;
	
	public GameObject FlyObj;
	public UIAnimationButton Anim_Sign;
		
	[HideInInspector]
	public GameMapControler MapControler;
	
	private GameGUIControler gameGui;
	private Animator anim;
	private int isClose;
	
	/// <summary>
	/// Filled only by GetFriendBeforeWeekRank, from the first entry of the server's rank array.
	/// </summary>
	private string FriendRankWeekName;
	private int FriendRankWeekHead;
	private int FriendRankWeekLevel;
	CodeStage.AntiCheat.ObscuredTypes.ObscuredInt FriendRankWeekDiamond;
	private GameObject ShowTitle;
	
	/// <summary>
	/// Number of flying objects still travelling; each is added in GetOnClick and removed in FlyOK.
	/// </summary>
	private int FlyCount;
	/// <summary>
	/// Stays true from the first box launched in GetOnClick until Update has drained FlyList, and
	/// blocks further Get presses meanwhile.
	/// </summary>
	private bool isFly;
	private static Dictionary<string, int> jz;
	
	private float[] GetBoxX = {-215f,-140f,8f,250f,223f};
	private float[] GetBoxY = {-94f,-94f,-94f,-94f,-270f};

	/// <summary>
	/// Paired with DiamondNum: DiamondLength[i] is the track x where diamonds equal DiamondNum[i].
	/// Indices 0-5 run along the top row and 7-9 run back along the bottom row. Index 6 is the
	/// vertical segment at x 260.
	/// </summary>
	private float[] DiamondLength = {-280f, -242f, -133f, -3f, 106f, 219f, 260f, 260f, 174f, 66f, -55f};
	private int[] DiamondNum = { 0, 15, 30, 50, 80, 120, 130, 170, 240, 320, 1000 };
	/// <summary>
	/// Tooltip positions per box index 0-8, used by BoxOnClick; GetOnClick reuses the x values as
	/// the start of each flying object.
	/// </summary>
	private float[] ShowBoxX = { -240f, -133f, -3f, 106f, 219f, 260f, 174f, 66f, -55f };
	private float[] ShowBoxY = { -10f, -10f, -10f,-10f, -5f, -120f,-120f,-120f,-120f };


	/// <summary>
	/// Box indices claimed in one Get press, in ascending order, consumed front-first by Update.
	/// </summary>
	private List<int> FlyList = new List<int>();

	// Use this for initialization
	void Start () {
		// Depends on a scene object named exactly "GameGUI" carrying GameGUIControler.
		gameGui = GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
		anim = GetComponent<Animator>();
		
		Button_Exit.onClick = ExitOnClick;
		Button_Start.onClick = StartOnClick;
		Button_Get.onClick = GetOnClick;
		for(int i = 0;i < Button_Box.Length;i++)
		{
			Button_Box[i].onClick = BoxOnClick;
		}
		
		// InitStart is public so the panel can be refreshed again after Start has run.
		InitStart();
	}
	
	public void InitStart()
	{
		FlyCount = 0;
		isFly = false;
		Anim_Sign.gameObject.SetActive(false);
		
		isClose = 0;
		// Without MapControler only the fly state resets; labels, marker and boxes are left
		// untouched.
		if(MapControler != null)
		{
			if(gameGui != null)
			{
				gameGui.gameMusicContronler.PlayEffectSound(54);
			}
			if(MapControler.GetBoxOpen())
			{
				Button_Get.gameObject.SetActive(true);
			}
			else
			{
				Button_Get.gameObject.SetActive(false);
			}
			Mydemond.HpNumber = GlobalGameDate.Game_Diamond;
			Mydemond.Init();
			int DiamondIndex = 0;
			int MyDm = GlobalGameDate.Game_Diamond;
			// Scans from the highest threshold down to find the largest DiamondNum not above the
			// diamond count; a negative count leaves index 0.
			for(int i = DiamondNum.Length - 1;i >= 0;i--)
			{
				if(MyDm >= DiamondNum[i])
				{
					DiamondIndex = i;
					break;
				}
			}
			// Index 6 moves the marker down instead of across: 150 diamonds gives 20 of a 40 span,
			// so y = -66 + (-117 * 0.5) = -124.5 at x 260.
			if(DiamondIndex == 6)
			{
				float MyDm1 = (float)(MyDm - DiamondNum[DiamondIndex]);
				float MyDm2 = (float)(DiamondNum[DiamondIndex + 1] - DiamondNum[DiamondIndex]);
				float MyDm3 = -117f * MyDm1 / MyDm2;
				MydemondPos.transform.localPosition = CTools.getVector3(DiamondLength[DiamondIndex],-66f + MyDm3,0f);
			}
			else if(DiamondIndex == DiamondNum.Length - 1)
			{
				MydemondPos.transform.localPosition = CTools.getVector3(DiamondLength[DiamondIndex],-177f,0f);
			}
			else if(DiamondIndex > 6)
			{
				float MyDm1 = (float)(MyDm - DiamondNum[DiamondIndex]);
				float MyDm2 = (float)(DiamondNum[DiamondIndex + 1] - DiamondNum[DiamondIndex]);
				float MyDm3 = DiamondLength[DiamondIndex] + (DiamondLength[DiamondIndex + 1] - DiamondLength[DiamondIndex]) * MyDm1 / MyDm2;
				MydemondPos.transform.localPosition = CTools.getVector3(MyDm3,-177f,0f);
			}
			else
			{
				// Linear interpolation on the top row: 40 diamonds gives index 2, 10 of 20, so x =
				// -133 + 130 * 0.5 = -68 at y -60.
				float MyDm1 = (float)(MyDm - DiamondNum[DiamondIndex]);
				float MyDm2 = (float)(DiamondNum[DiamondIndex + 1] - DiamondNum[DiamondIndex]);
				float MyDm3 = DiamondLength[DiamondIndex] + (DiamondLength[DiamondIndex + 1] - DiamondLength[DiamondIndex]) * MyDm1 / MyDm2;
				MydemondPos.transform.localPosition = CTools.getVector3(MyDm3,-60f,0f);
			}
			
			// Game_MatchGetBox[i] of 0 means unclaimed. ButtonType 2 means claimable (enough
			// diamonds), 0 means locked and 1 means already claimed.
			for(int i = 0;i < GlobalGameDate.Game_MatchGetBox.Length;i++)
			{
				UIAnimationLockButton imageLockButton = Button_Box[i].GetComponent<UIAnimationLockButton>();
				if(imageLockButton != null)
				{
					if(GlobalGameDate.Game_MatchGetBox[i] == 0)
					{
						if(GlobalGameDate.Game_Diamond >= GameMapControler.DiamondGetBox[i])
						{
							imageLockButton.ButtonType = 2;
							imageLockButton.setNormalState();
						}
						else
						{
							imageLockButton.ButtonType = 0;
							imageLockButton.setNormalState();
						}
					}
					else
					{
						imageLockButton.ButtonType = 1;
						imageLockButton.setNormalState();
					}
				}
				UISprite MySprite = Button_Box[i].GetComponentInChildren<UISprite>();
				if(MySprite != null)
				{
					if(GlobalGameDate.Game_MatchGetBox[i] == 0)
					{
						MySprite.spriteName = "GameJewel27";
					}
					else
					{
						MySprite.spriteName = "GameJewel28";
					}
				}
			}
			// With no free tries left the panel shows the 20-crystal entry cost, which matches the
			// check in StartOnClick.
			if(GlobalGameDate.Game_MatchTimes <= 0)
			{
				JewelGold.transform.parent.gameObject.SetActive(true);
				JewelTimes.transform.parent.gameObject.SetActive(false);
				JewelGold.text = "20";
			}
			else
			{
				JewelGold.transform.parent.gameObject.SetActive(false);
				JewelTimes.transform.parent.gameObject.SetActive(true);
				JewelTimes.text = GlobalGameDate.Game_MatchTimes.ToString();
			}
			if(TypeId == 0)
			{
				JewelName.text = "本周赛事：无双乱舞";
				JewelIcon.spriteName = "GameJewel21";
			}
			else
			{
				JewelName.text = "本周赛事：生死时速";
				JewelIcon.spriteName = "GameJewel23";
			}
		}
	}
	
	/// <summary>
	/// Decrements only while positive, so extra calls cannot push FlyCount below zero; each arrival
	/// replays the Get button's press state.
	/// </summary>
	private void FlyOK(GameObject Cobj)
	{
		if(FlyCount > 0)
		{
			FlyCount--;
			Button_GetAnim.setPressState();
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Refreshed every frame so crystal changes made by other panels show at once.
		MyGold.text = GlobalGameDate.Game_Crystal.ToString();
		if(Input.GetKeyDown(KeyCode.Escape)||Input.GetKeyDown(KeyCode.Home))
		{
			if(CTools.GetCanOnClick(Button_Exit))
			{
				ExitOnClick(null);
			}
		}
		// Clicks on this panel are disabled before each result popup, so the next queued index is
		// handled only after Button_Exit becomes clickable again.
		if(isFly && FlyCount == 0 && CTools.GetCanOnClick(Button_Exit))
		{
			if(FlyList.Count > 0)
			{
				// This local shadows the TypeId field and holds a box index, not the event type.
				int TypeId = FlyList[0];
				CTools.SetButtonCanOnClick(gameObject,false);
				GameObject goodOk = gameGui.CreateGUIPrefab(69);
				GameGoodsJewelOKControler jewelOK = goodOk.GetComponent<GameGoodsJewelOKControler>();
				jewelOK.CobjControler = gameObject;
				jewelOK.TypeId = TypeId;
				jewelOK.InitStart();
				
				// Remove drops the first matching value; each index is added at most once per
				// press, so this removes the entry just shown.
				FlyList.Remove(TypeId);
			}
			else
			{
				Button_Get.gameObject.SetActive(false);
				Anim_Sign.gameObject.SetActive(true);
				gameGui.gameMusicContronler.PlayEffectSound(41);
				Anim_Sign.setPressArrayState(1.ToString());
				Anim_Sign.transform.localPosition = CTools.getVector3(-207f,-244f,0f);
				isFly = false;
			}
		}
	}
	
	private void ExitOnClick(GameObject button)
	{
		if(ShowTitle != null && ShowTitle.activeSelf)
		{
			Destroy(ShowTitle);
			ShowTitle = null;
		}
		isClose = 1;
		anim.SetBool("Close",true);
	}
	
	/// <summary>
	/// Restores the collider, then either closes this panel and opens the gold shop when
	/// BuyGoldGift is positive, or opens the buy-gold prefab owned by this panel.
	/// </summary>
	private void UI_SureDialog_ResultOK()
	{
		CTools.SetBoxCollider(gameObject,true);
		if(GlobalGameDate.BuyGoldGift > 0)
		{
			Close(null);
			gameGui.GoldShophGame();
		}
		else
		{
			CTools.SetButtonCanOnClick(gameObject,false);
			GameObject goldGame = gameGui.CreateGUIPrefab(10);
			GameBuyGoldControler buyGold = goldGame.GetComponent<GameBuyGoldControler>();
			buyGold.CobjControler = gameObject;
		}
	}
	
	private void UI_SureDialog_ResultCancel()
	{
		CTools.SetBoxCollider(gameObject,true);
	}
	
	private void StartOnClick(GameObject button)
	{
		if(ShowTitle != null && ShowTitle.activeSelf)
		{
			Destroy(ShowTitle);
			ShowTitle = null;
		}
		// The empty branch lets the match start when tries are out but at least 20 crystals
		// remain; remaining tries also fall through. Only zero tries with fewer than 20 crystals
		// opens the buy prefab and stops.
		if(GlobalGameDate.Game_MatchTimes <= 0 && GlobalGameDate.Game_Crystal >= 20)
		{
		}
		else
		{
			if(GlobalGameDate.Game_MatchTimes <= 0)
			{
				CTools.SetButtonCanOnClick(gameObject,false);
				GameObject goldGame = gameGui.CreateGUIPrefab(10);
				GameBuyGoldControler buyGold = goldGame.GetComponent<GameBuyGoldControler>();
				buyGold.CobjControler = gameObject;
				return;
			}
		}
		
		// Unity defers destruction to the end of the frame, so the rest of this method still runs.
		Destroy(gameObject);
		if(TypeId == 0)
		{
			GlobalGameDate.GameLevel = 4;
			GlobalGameDate.GameMode = 1;
			GlobalGameDate.GameMatch = 1;
			GameObject gameReady = gameGui.UI_GameReady();
			GameReadyControler gameR = gameReady.GetComponent<GameReadyControler>();
			gameR.mapControler = MapControler;
			gameR.ControlerObj = null;
			gameR.gameRun = null;
			GameReadyControler.FromGameRun = 0;
		}
		else
		{
			GlobalGameDate.GameLevel = 4;
			GlobalGameDate.GameMode = 3;
			GlobalGameDate.GameMatch = 2;
			GameObject gameReady = gameGui.UI_GameReady();
			GameReadyControler gameR = gameReady.GetComponent<GameReadyControler>();
			gameR.mapControler = MapControler;
			gameR.ControlerObj = null;
			gameR.gameRun = null;
			GameReadyControler.FromGameRun = 0;
		}
	}
	
	/// <summary>
	/// Marks the box claimed, adds its crystal, gold and energy rewards from the
	/// GameGoodsJewelOKControler tables, then saves.
	/// </summary>
	public void GetGoods(int Index)
	{
		GlobalGameDate.Game_MatchGetBox[Index] = 1;
		GlobalGameDate.Game_Crystal += GameGoodsJewelOKControler.GetGolds[Index];
		GlobalGameDate.Count_Gold += GameGoodsJewelOKControler.GetGolds[Index];//记录金币
		GlobalGameDate.Game_Gold += GameGoodsJewelOKControler.GetSliver[Index];
		GlobalGameDate.Count_Silver += GameGoodsJewelOKControler.GetSliver[Index];//记录银币
		GlobalGameDate.GameEnergyGood[GameGoodsJewelOKControler.GetEnergyType[Index]] += GameGoodsJewelOKControler.GetEnergy[Index];
		// Analytics are sent only while totals stay under caps that grow with purchases: with
		// BuyGoldTimes 0 the caps are 1000 crystals and 250000 gold.
		if(GlobalGameDate.Game_Crystal <= 1000 * (GlobalGameDate.BuyGoldTimes + 1) && 
			GlobalGameDate.Game_Gold <= 250000 * (GlobalGameDate.BuyGoldTimes + 1))
		{
			GameTalkingData.getInstance().OnReward(GameGoodsJewelOKControler.GetGolds[Index], "宝石周赛");
			GameTalkingData.getInstance().OnEvent("GetSilver","SilverNum", GameGoodsJewelOKControler.GetSliver[Index],"SilverType","宝石周赛");
		}
		GlobalGameDate.SaveGold();
		GlobalGameDate.SaveGoods();
		GlobalGameDate.SaveDiamond();
		if(MapControler != null)
		{
			MapControler.UpdateJewelButton();
		}
	}
	
	private void GetOnClick(GameObject button)
	{
		if(isFly)
		{
			return;
		}
		// Every eligible box is launched in the same press. Boxes 0-4 start from y -113 and later
		// boxes from y -237, all flying to the Get button at z 1100.
		for(int i = 0;i < GlobalGameDate.Game_MatchGetBox.Length;i++)
		{
			if(GlobalGameDate.Game_MatchGetBox[i] == 0 && GlobalGameDate.Game_Diamond >= GameMapControler.DiamondGetBox[i])
			{
				int BoxY;
				if(i <= 4)
				{
					BoxY = -113;
				}
				else
				{
					BoxY = -237;
				}

				GameObject ShowObj = CTools.CreatObj(FlyObj,ShowBoxX[i],BoxY,1100f,gameGui.GUIParent);
				MoveObject MyMove = ShowObj.GetComponent<MoveObject>();
				MyMove.isMove = true;
				MyMove.SetVector(CTools.getVector3(Button_Get.transform.position.x,Button_Get.transform.position.y,1100f));
				FlyCount++;
				isFly = true;
				// OpenBox changes only the button visuals; the claim flag in GlobalGameDate is
				// written by GetGoods.
				OpenBox(i);
				FlyList.Add(i);
			}
		}
	}
	
	private void OpenBox(int Index)
	{
		UIAnimationLockButton imageLockButton = Button_Box[Index].GetComponent<UIAnimationLockButton>();
		if(imageLockButton != null)
		{
			imageLockButton.ButtonType = 1;
			imageLockButton.setPressState();
		}
		UISprite MySprite = Button_Box[Index].GetComponentInChildren<UISprite>();
		if(MySprite != null)
		{
			MySprite.spriteName = "GameJewel28";
		}
	}
	
	private void GameOpenBoxAnimOver(GameObject button)
	{
		
	}
	
	private void BoxOnClick(GameObject button)
	{
		
		int BoxIndex = 0;
		// Maps the clicked object's name to its box index; an unmatched name falls back to box 0.
		switch(button.name)
		{
		case "Box1" :
			BoxIndex = 0;
			break;
		case "Box2" :
			BoxIndex = 1;
			break;
		case "AnimationButton1" :
			BoxIndex = 2;
			break;
		case "Box3" :
			BoxIndex = 3;
			break;
		case "AnimationButton2" :
			BoxIndex = 4;
			break;
		case "Box4" :
			BoxIndex = 5;
			break;
		case "AnimationButton3" :
			BoxIndex = 6;
			break;
		case "Box5" :
			BoxIndex = 7;
			break;
		case "AnimationButton4" :
			BoxIndex = 8;
			break;
		}

		// Only one reward tooltip exists at a time; an open one is destroyed before the new one is
		// made.
		if(ShowTitle != null && ShowTitle.activeSelf)
		{
			Destroy(ShowTitle);
			ShowTitle = null;
		}
		ShowTitle = gameGui.CreateGUIPrefab(59);
		
		ShowTitle.transform.localPosition = CTools.getVector3(ShowBoxX[BoxIndex],ShowBoxY[BoxIndex],1100f);
		GameTileControler gameTile = ShowTitle.GetComponent<GameTileControler>();
		gameTile.SignInControler = gameObject;
		gameTile.TextShow.text = "宝箱奖励";
		// Energy type 2 uses the shop sprite as background; every other type uses the energy
		// background.
		if(GameGoodsJewelOKControler.GetEnergyType[BoxIndex] == 2)
		{
			gameTile.ShowBg[0].spriteName = "GameShop_Buy2";
		}
		else
		{
			gameTile.ShowBg[0].spriteName = "GameEnergy_bg4";
		}
		gameTile.ShowNum[0].text = "X" + GameGoodsJewelOKControler.GetEnergy[BoxIndex];
		gameTile.ShowNum[1].text = "X" + GameGoodsJewelOKControler.GetGolds[BoxIndex];
		gameTile.ShowNum[2].text = "X" + GameGoodsJewelOKControler.GetSliver[BoxIndex];
	}
	
	public void StartAnimOver(GameObject AnimCobj)
	{
		
	}
	
	/// <summary>
	/// If the device is online, the server address is empty and InitLink is 1, the coroutine waits
	/// one second once before posting UserID and Type.
	/// </summary>
	public IEnumerator GetFriendBeforeWeekRank(int RankTypeID)
	{
		if(Application.internetReachability != NetworkReachability.NotReachable
			&& string.IsNullOrEmpty(Server_Player.IPaddtress)
			&& GameGUIControler.InitLink == 1)
		{
			yield return new WaitForSeconds(1f);
		}
		if(string.IsNullOrEmpty(GlobalGameDate.PlayerID))
		{
			yield return 0;
		}
		
		WWWForm form = new WWWForm();
		form.AddField("UserID", GlobalGameDate.PlayerID);
		form.AddField("Type", RankTypeID.ToString());
		WWW www = new WWW(Server_Player.IPaddtress + Server_Player.url_FriendRankBeforeWeek,form);
		yield return www;
		if(www.error != null)
		{
			print(www.error);
		}
		else
		{
			print(www.text);
			if(!string.IsNullOrEmpty(www.text))
			{
				JsonData jarr = JsonMapper.ToObject(www.text);
				if(jarr.IsArray)
				{
					// The loop reads only jarr[0] and breaks, so just the top entry is stored;
					// int.Parse throws on non-numeric fields.
					for(int i = 0;i < jarr.Count;++i)
					{
						FriendRankWeekName = jarr[0]["NickName"].ToString();
						FriendRankWeekHead = int.Parse(jarr[0]["UserHead"].ToString());
						FriendRankWeekLevel = int.Parse(jarr[0]["HeroLevel"].ToString());
						FriendRankWeekDiamond = int.Parse(jarr[0]["Score"].ToString());
						break;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Clears the Close bool so the animation does not replay, and resizes the map.
	/// </summary>
	public void Close(GameObject AnimCobj)
	{
		anim.SetBool("Close",false);
		// Started by name, so the string must match the coroutine method below.
		StartCoroutine("CloseGameObject");
		if(MapControler != null)
		{
			MapControler.InitSize();
		}
	}
	
	/// <summary>
	/// Waits for the end of the frame before destroying the panel.
	/// </summary>
	private IEnumerator CloseGameObject(){
		//等待一帧
		yield return new WaitForEndOfFrame();
		Destroy(gameObject);
	}
}
