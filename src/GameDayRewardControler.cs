/*
 * Runs an eight-slot reward panel that pays out as online time accumulates. Start hooks up the
 * claim buttons and records where each slider sits, InitStart fills in today's reward amounts, and
 * Update redraws every slot each frame from the shared GlobalGameDate state.
 * GlobalGameDate.Online_GameTime counts down, and a slot opens once it falls to that slot's
 * GetRewardTime threshold. Claiming a slot marks it in randGoodGetState, credits the goods through
 * addBag and saves the state, the day and the amounts, so reopening the panel on the same day
 * reloads the saved amounts instead of rolling new ones.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;

public class GameDayRewardControler : MonoBehaviour
{
	public int	TypeId;										///ID
	public UIEventListener	Button_Exit;					///返回按钮
	public UIEventListener[]	Button_Get;
	public UILabel[]		goodsInfo;
	public UILabel[]		timeNum;
	public UISprite[]		goodsIcon;
	public UISprite[]		buttonImage;
	public UISprite[]		buttonFontImage;
	public UISlider[]		sliderArr;
	public UILabel[]		sliderFont;
	public UILabel  		goldLabel;
	public UILabel  		SilverLabel;
	[HideInInspector]
	public GameObject						CobjControler;	///控制器句柄
	
	///游戏面板类
	private GameGUIControler					gameGui;									///GUI控制器管理
	
	/// <summary>
	/// Original slider positions captured in addListionHandle, so there is room for at most eight
	/// Get buttons.
	/// </summary>
	private Vector3[]		resUISliderXY	=	new Vector3[8];
	/// <summary>
	/// Each threshold equals 3600 minus the matching GetRewardTimeData entry, for example 3600 -
	/// 180 = 3420 for slot 1.
	/// </summary>
	public static int[]		GetRewardTime = new int[]{3540, 3420,3240, 3000,2700, 2100, 1200, 0};			///倒计时
	public static int[]		GetRewardTimeData = new int[]{60, 180,360, 600,900, 1500, 2400, 3600};			///倒计时Value
	public static ObscuredFloat			GetTime = 0.0f;										///倒计时
	private int[]			RewardGoods = new int[]{14, 10, 4, 13, 2, 11, 3,12};
	/// <summary>
	/// Min and max per slot for Random.Range; the int overload excludes the max, so slot 0 rolls
	/// 1000 to 1999 and slot 7 always rolls 1.
	/// </summary>
	private int[,]			RewardRoundNum = new int[,] { {1000, 2000}, {1, 5}, {2, 5}, {5, 15}, {3, 5}, {1, 3}, {3, 5}, {1,2} };
	private ObscuredInt[] randGoodNum = new ObscuredInt[8];
	/// <summary>
	/// Far off-screen position used to hide a slider without disabling it.
	/// </summary>
	private Vector3 newXY=new Vector3(10000,10000,0);
	private int			ShowIndex;									///当前显示格子下标
	private int			StartMove;									///开始移动 0未移动 1移动中
	private float		MoveTime;									///移动时间
	private float		MoveMaxTime;									///移动最大时间
	private int			MoveIndex;									///移动下标
	// Use this for initialization
	void Start ()
	{
		gameGui			= GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
		addListionHandle();
		InitStart();
		
	}
	
	private void addListionHandle()
	{
		// Slot buttons are matched by GameObject name in GetButtonHandle, so they must be named
		// Button_Get1 to Button_Get8.
		Button_Exit.onClick = Shop_Exit;
		for(int i=0;i<Button_Get.Length;i++)
		{
			Button_Get[i].onClick = GetButtonHandle;
			resUISliderXY[i]=sliderArr[i].transform.position;
		}
	}
	
	public void StartAnimOver(GameObject AnimCobj)
	{
	}
	

	public void GetButtonHandle(GameObject Cobj)
	{
		for(int i=0;i<Button_Get.Length;i++)
		{
			// Returns after the first name match, whether or not the claim went through.
			if(Cobj.name=="Button_Get"+(i+1))
			{
				// A slot pays only once its threshold is reached and it has not been claimed.
				if (GlobalGameDate.Online_GameTime - GetRewardTime[i] <= 0 && GlobalGameDate.randGoodGetState[i] != 1)
			{
				GlobalGameDate.randGoodGetState[i] = 1;
			
				/// 判断是否收获完毕星星道具
				GlobalGameDate.hasOnLineGift=false;
				// hasOnLineGift stays true while any slot is open and unclaimed, for example a
				// slot reached but not yet taken.
				for(int j=0;j<GlobalGameDate.randGoodGetState.Length;j++)
				{
					if(GlobalGameDate.randGoodGetState[j]==0 && GlobalGameDate.Online_GameTime <= GetRewardTime[j]){
						GlobalGameDate.hasOnLineGift= true;
					}
				}
				addBag(RewardGoods[i] ,randGoodNum[i]    );

				// Saving today's day-of-year makes chuckNeedRefreshData keep these amounts for the
				// rest of the day.
				GlobalGameDate.getRewardDayOfYear = System.DateTime.Today.DayOfYear;
				GlobalGameDate.SaveRewardDayOfYearHandle();
				GlobalGameDate.SaveOnlineTimeGetStateHandle(GlobalGameDate.randGoodGetState);
				GlobalGameDate.SaveOnlineGoodsNum(randGoodNum);
				GlobalGameDate.SaveOnlineValue(GlobalGameDate.Online_GameTime);
			}
			return ;
			}
		}
		
	}
	
	private void addBag(int goodsIndex , int goodsNum){
		// Zero or negative amounts add nothing, even to pets.
		if(goodsNum<=0)return ;
		if (goodsIndex >= 0 && goodsIndex <= 5) {
			GlobalGameDate.GameGood[goodsIndex] += goodsNum;
		}

		if (goodsIndex > 5 && goodsIndex <= 9) {
			GlobalGameDate.GameMoneyGood[goodsIndex-6] += goodsNum;
		}

		if (goodsIndex > 9 && goodsIndex <= 12) {
			GlobalGameDate.GameEnergyGood[goodsIndex-10] += goodsNum;
		}

		// A pet index unlocks the pet; if it is already owned, pet 1 gives 150 Count_Gold, pet 2
		// gives 300 and pet 0 gives nothing.
		if (goodsIndex > 14 && goodsIndex <= 17) {
			if(GlobalGameDate.GamePets[goodsIndex-15] == 1){
				if( goodsIndex -15 == 1) {
					GlobalGameDate.Count_Gold+=150;
				}else if( goodsIndex -15 == 2){
					GlobalGameDate.Count_Gold+=300;
				}
			}else{
				GlobalGameDate.GamePets[goodsIndex-15] = 1;
			}
		}

		if (goodsIndex == 13) {
			GlobalGameDate.Game_Crystal += goodsNum;
			GlobalGameDate.Count_Gold+=goodsNum;
		}
		
		if (goodsIndex == 14) {
			GlobalGameDate.Game_Gold += goodsNum;
			GlobalGameDate.Count_Silver+=goodsNum;
		}

	
	}

	/// 初始化显示
	public void InitStart()
	{
		ShowIndex=0;
		gameGui			= GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
		if(gameGui!=null)
			gameGui.gameMusicContronler.PlayEffectSound(53);
		ResetReward();
		goldLabel.text=GlobalGameDate.Game_Crystal.ToString();
		SilverLabel.text=GlobalGameDate.Game_Gold.ToString();
	}

	/// <summary>
	/// Returns true when the stored day differs from today; otherwise it loads the saved amounts
	/// into randGoodNum before returning false.
	/// </summary>
	private bool chuckNeedRefreshData(){
		if(GlobalGameDate.getRewardDayOfYear!=System.DateTime.Today.DayOfYear){
			return true;
		}
		GlobalGameDate.ReadOnlineTimeGoodsNumHandle(randGoodNum);
		return false;
	}
	private void ResetReward(){
		bool needRefresh = chuckNeedRefreshData();
		for (int i=0; i<8; i++) {
			if(needRefresh){
				// Rolls new amounts only on a new day and saves them after the loop, so every
				// later open that day shows the same numbers.
				int randNum = Random.Range(RewardRoundNum[i,0], RewardRoundNum[i,1]);
				randGoodNum[i] = randNum;
			}
			goodsIcon[i].spriteName=GameReadyControler.CurGoodsSpriteName[RewardGoods[i]];
			goodsInfo[i].text=(GameReadyControler.CurGoodsShowName[RewardGoods[i]])+"+"+randGoodNum[i];
			// Label minutes come from the wait length, for example 1500 / 60 = 25.
			timeNum[i].text="在线"+GetRewardTimeData[i]/60+"分钟";
		}

		if(needRefresh){
			GlobalGameDate.SaveOnlineGoodsNum(randGoodNum);
		}
	}

	private void setItemData(int index, int state){
		if(state==0)
		{
		buttonImage[index].spriteName= "rewardBImage";		
		buttonFontImage[index].spriteName= "rewardgetFont";		
		// States: 0 means claimable with the slider hidden, 1 means counting down with the slider
		// shown, and 2 means claimed.
		sliderArr[index].transform.position=newXY;
		}
		if(state==1)
		{
		sliderArr[index].transform.position=resUISliderXY[index];
		ShowGameTimeHandle(index);
		}
		if(state==2)
		{
		buttonImage[index].spriteName= "rewardGr";	
		buttonFontImage[index].spriteName= "rewardFontGR";		
		sliderArr[index].transform.position=newXY;
		}
	}

	private void RefreshHandle(){
	
	for(int i=0;i<8;i++)
	{
	if (GlobalGameDate.Online_GameTime - GetRewardTime[i] <= 0){//在线时长达到值后，设置成可领取
		setItemData(i, 0);
	}else//显示时长倒数
	{
		setItemData(i, 1);
	}
	// Checked after the first branch so that a claimed slot always ends up drawn in state 2,
	// whatever its time.
	if (GlobalGameDate.randGoodGetState[i] == 1){//领取完奖品设置成
		setItemData(i, 2);
	}
	}}

	///关闭游戏面板
	public void Close(GameObject Cobj)
	{
		
		// Destruction waits until the end of the frame, so the caller's clicks are restored and
		// InitSize runs first.
		StartCoroutine(CloseGameObject());
		if(CobjControler!=null)
		{
			CTools.SetButtonCanOnClick(CobjControler ,true);
			GameMapControler Gc  =      (GameMapControler)CobjControler.GetComponent(typeof(GameMapControler));
			if(Gc!=null){
				
				Gc.InitSize();
				
			}
			
		}

	}

	private IEnumerator CloseGameObject()
	{
		yield return new WaitForEndOfFrame();
		GameObject.Destroy(gameObject);
	}

	private void Shop_Exit(GameObject button)
	{
		Close(null);
		
	}

	private void Shop_Get(GameObject button)
	{
		// Starts the move only when GetTime has run out, no move is in progress and claims remain
		// below the number of thresholds.
		if(GetTime<=0&&StartMove==0&&GlobalGameDate.GameGetReward<GetRewardTime.Length)
		{
			StartMove=1;
			ShowIndex=0;
			MoveTime=0.0f;
			MoveMaxTime=0.0f;
			MoveIndex=0;
		}
		
	}
	
	/// <summary>
	/// Yields Index when it appears in GameGetRewardPos and 0 otherwise.
	/// </summary>
	private int GetGoodIndex(int Index)
	{
		for(int i=0;i<GlobalGameDate.GameGetRewardPos.Length;i++)
		{
			if(GlobalGameDate.GameGetRewardPos[i]==Index)
			{
				return GlobalGameDate.GameGetRewardPos[i];
			}
		}
		return 0;
	}
	
	
	private void GetRewardOK(int Index)
	{
		// With RewardType fixed at 13, the crystal branch is taken; Reward is 100, or 1000 when
		// Index is 11.
		int RewardType = 13;
		int Reward = 100;
		if(Index==11)Reward*=10;//惊喜加值
		if(RewardType<6)
		{
			GlobalGameDate.GameGood[RewardType] += Reward;//获取奖励
		}
		else if(RewardType<10)
		{
			GlobalGameDate.GameMoneyGood[RewardType-6] += Reward;//获取金钱
		}
		else if(RewardType<13)
		{
			
			GlobalGameDate.GameEnergyGood[RewardType-10] += Reward;//获取精力
			
		}
		else if(RewardType==13)
		{
			
			GlobalGameDate.Game_Crystal += Reward;
			GlobalGameDate.Count_Gold+=Reward;
			// With BuyGoldTimes 0, the event is reported while crystals are at most 1000 or gold
			// is at most 250000.
			if(GlobalGameDate.Game_Crystal <= 1000*(GlobalGameDate.BuyGoldTimes + 1) ||GlobalGameDate.Game_Gold <= 250000*(GlobalGameDate.BuyGoldTimes+ 1)){
				GameTalkingData.getInstance().OnReward( Reward, "每日奖励" );
			}
			
		}
		else if(RewardType==14)
		{
			
			GlobalGameDate.Game_Gold += Reward;
			GlobalGameDate.Count_Silver+=Reward;
			
			if(GlobalGameDate.Game_Crystal <= 1000*(GlobalGameDate.BuyGoldTimes+ 1) ||GlobalGameDate.Game_Gold <= 250000*(GlobalGameDate.BuyGoldTimes+ 1)){
				GameTalkingData.getInstance().OnEvent( "GetSilver", "SilverNum", Reward,"SilverType" ,"每日奖励");
			}
			
		}
	
		GlobalGameDate.GameGetRewardTime=CTools.GetTime(GlobalGameDate.GameGetRewardTime,System.DateTime.Now);
		GlobalGameDate.GameGetReward++;
		// GetTime is set to the next threshold only while claims remain within GetRewardTime.
		if(GetRewardTime.Length>GlobalGameDate.GameGetReward)
		{
			GetTime=GetRewardTime[GlobalGameDate.GameGetReward];//下次领取时间
		}
		
		//保存属性
		GlobalGameDate.SaveGold();
		GlobalGameDate.SaveGoods();
		
		goldLabel.text=GlobalGameDate.Game_Crystal.ToString();
		SilverLabel.text=GlobalGameDate.Game_Gold.ToString();
		
		gameGui.gameMusicContronler.PlayEffectSound(41);
		
		// The panel's clicks are disabled while the result popup from prefab 51 is shown.
		CTools.SetButtonCanOnClick(gameObject,false);
		GameObject Cobj =  gameGui.CreateGUIPrefab(51);
		GameGoodsLockOKControler com =  (GameGoodsLockOKControler) Cobj.GetComponent<GameGoodsLockOKControler>();
		com.Init(this.gameObject,1,true,new int[]{RewardType},new int[]{Reward});
	}
	
	/**
	 * 时间处理函数
	 */
	private void ShowGameTimeHandle(int index){
		int leftSecond = (int) GlobalGameDate.Online_GameTime;
		// Remaining seconds = Online_GameTime - threshold; with Online_GameTime 3500 and slot 1,
		// 3500 - 3420 = 80 shows 00:01:20.
		int hour = (leftSecond - GetRewardTime[index]) / 3600;
		int min = (leftSecond - GetRewardTime[index]) % 3600 / 60;
		int second = (leftSecond - GetRewardTime[index]) % 3600 % 60;
		
		sliderFont[index].text = CTools.getNumString(hour+"", 2) + ":" + CTools.getNumString(min + "", 2) + ":" + CTools.getNumString(second + "", 2);
		

		// The fraction waited for slot 1 is 80 / 180 ≈ 0.44, so the slider shows ≈ 0.56; values at
		// or below 0 are clamped to 0.
		float value = (float)(leftSecond - GetRewardTime[index]) / (float)GetRewardTimeData[index];
		
		float leftValue = 1 - value;
		if(leftValue<=0){
			sliderArr[index].value = 0;
		}else{
			sliderArr[index].value = leftValue;
		}
	}
	
	
	
	// Update is called once per frame
	void Update ()
	{
		
		if(Input.GetKeyDown(KeyCode.Escape)||Input.GetKeyDown(KeyCode.Home))
		{
			// Escape or Home closes the panel only while the exit button is clickable, so it is
			// blocked while the popup is open.
			if(CTools.GetCanOnClick(Button_Exit))Shop_Exit(null);
		}
		RefreshHandle();
	}
}
