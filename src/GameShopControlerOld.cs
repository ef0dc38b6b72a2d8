/*
 * Runs the in-game shop screen. It has three pages on one horizontally sliding strip:
 * crystal-priced gift packs, silver-priced items with three daily bargains, and paid crystal
 * top-ups. Start wires the button listeners, then InitStart resets the drag state and prices the
 * daily bargains into the shared static Scroll2Price table. After that, Update runs every frame:
 * it refreshes the crystal label, applies touch drags, and eases the strip and the page indicator
 * toward the selected page. Purchases either change GlobalGameDate directly, open a confirm
 * dialog, or hand off to gameGui.MiPay, whose string-named callbacks come back into the MiPay
 * handlers here.
 */
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using CodeStage.AntiCheat.Common;


public class GameShopControlerOld : MonoBehaviour
{

	/// <summary>
	/// Left clamp for the strip: PressMove never lets MoveMapObject's local x go below -MapLength.
	/// </summary>
	private const float MapLength = 2048;
	public UIEventListener Button_Exit;
	public UIEventListener Button_Select1;
	public UIEventListener Button_Select2;
	public UIEventListener Button_Select3;
	public UIEventListener Button_BuyGold;
	public UIEventListener[] Button_ScrollItem1;
	public UIEventListener[] Button_ScrollItem2;
	public UIEventListener[] Button_ScrollItem3;
	public GameObject MoveMapObject;
	public UIScrollView ScrollGood1;
	public UIScrollView ScrollGood2;
	public UIScrollView ScrollGood3;
	public UISprite[] DayBargain_Icon;
	public UILabel[] DayBargain_Price;
	public UILabel[] DayBargain_Num;
	public UILabel[] DayBargain_PrePrice;
	public UILabel Gold;
	public UILabel Good1Text, Good2Text, Good3Text, ScrollItem3Price;
	public UISprite ShowSelectIndex;
	
	/// <summary>
	/// Scroll1Name and Scroll1Price are parallel arrays indexed by the gift-pack index that
	/// Shop_Scroll1 passes to ShopBuyGood (0 to 2).
	/// </summary>
	private string[] Scroll1Name = { "畅玩包", "探险包", "竞速包", "元旦套装" };
	private int[] Scroll1Price = { 258, 466, 666, 998 };
	/// <summary>
	/// Discount factor for each of the three daily-bargain slots, applied in InitStart: slot 0
	/// sells at half price, slots 1 and 2 at 80 percent.
	/// </summary>
	private float[] BargainNum = { 0.5f, 0.8f, 0.8f };
	/// <summary>
	/// Scroll2Name, Scroll2IconName and Scroll2Price are parallel arrays indexed by item id.
	/// InitStart overwrites price entries 0 to 2 with the discounted daily-bargain prices, so those
	/// three entries hold slot prices, not item prices.
	/// </summary>
	public static string[] Scroll2Name = { "特价", "优惠", "优惠", "中精力瓶", "大精力瓶", "小银币包", "大银币包", "许愿术包", "大雪崩包", " 全屏分离包", "加25包" };
	public static string[] Scroll2IconName = { "GameShop_Buy1", "GameShop_Buy2", "GameShop_Buy3", "GameShop_Buy1", "GameShop_Buy2", "GameShop_Buy3", "GameShop_Buy4", "GameShop_Buy12", "GameShop_Buy13", "GameShop_Buy11", "GameShop_Buy14" };
	public static int[] Scroll2Price = { 119, 119, 119, 15, 118, 21, 209, 89, 181, 263, 148 };
	/// <summary>
	/// Scroll3GetCrystal and Scroll3GetGold are parallel arrays indexed by top-up tier. MiPayOK
	/// credits both values for the tier that was paid.
	/// </summary>
	public static int[] Scroll3GetCrystal = { 30, 60, 120, 250, 500, 1000 };
	public static int[] Scroll3GetGold = { 0, 2000, 6000, 16000, 40000, 100000 };
	private int SelectIndex = 0;//当前选择页面
	/// <summary>
	/// newpos is the x target the strip eases toward; Update and UpdateMove rewrite it every frame
	/// they run.
	/// </summary>
	Vector3 newpos, premousepos = new Vector3(0, 0, 0), curmousepos = new Vector3(0, 0, 0);
	float newposMovespeed = 0;
	Vector3 offset;
	/// <summary>
	/// Set to 10 when a touch begins and back to 0 when it moves or ends.
	/// </summary>
	float MouseTouchTimes;
	bool isPress = false;
	bool isChange = false;//是否快速转换商店页面
	/// <summary>
	/// Axis lock for the current drag: 0 means no direction chosen yet, 1 means horizontal, 2 means
	/// vertical. UpdateMove resets it once the finger is up.
	/// </summary>
	int isSlide = 0;
	GameGUIControler gameGui;
	bool isShowObj = false;
	/// <summary>
	/// Listeners must be assigned before InitStart runs, and a GameObject named "GameGUI" must
	/// exist with a GameGUIControler, otherwise gameGui stays unusable.
	/// </summary>
	void Start()
	{
		Button_Exit.onClick = Shop_Exit;
		Button_Select1.onClick = Shop_Select1;
		Button_Select2.onClick = Shop_Select2;
		Button_Select3.onClick = Shop_Select3;
		Button_BuyGold.onClick = Shop_BuyGold;
		//出售道具滚动条按钮监听器
		for (int i = 0; i < Button_ScrollItem1.Length; i++)
		{
			Button_ScrollItem1[i].onClick = Shop_Scroll1;
		}
		for (int i = 0; i < Button_ScrollItem2.Length; i++)
		{
			Button_ScrollItem2[i].onClick = Shop_Scroll2;
		}
		for (int i = 0; i < Button_ScrollItem3.Length; i++)
		{
			Button_ScrollItem3[i].onClick = Shop_Scroll3;
		}
		gameGui = GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
		InitStart();
	}
	/// <summary>
	/// Puts the screen back to a neutral drag state and rebuilds the three daily-bargain slots from
	/// GlobalGameDate.DayBargain, which holds an item id per slot.
	/// </summary>
	public void InitStart()
	{
		newpos = Vector3.zero;
		newposMovespeed = 0;
		premousepos = Vector3.zero;
		curmousepos = Vector3.zero;
		offset = Vector3.zero;
		MouseTouchTimes = 0;
		isPress = false;
		isSlide = 0;
		int DayBargainPrice = 0;
		int DayBargain_OldPrice = 0;
		//初始化唯一限购商品
		for (int i = 0; i < 3; i++)
		{
			DayBargain_Icon[i].spriteName = Scroll2IconName[(int)GlobalGameDate.DayBargain[i]];
			// Only the amount label differs between cases; every branch sets the multiplier to 1.
			switch ((int)GlobalGameDate.DayBargain[i])
			{ case 3:
					DayBargain_Num[i].text = "";
					DayBargain_OldPrice = 1;
					break;
				case 4:
					DayBargain_Num[i].text = "";
					DayBargain_OldPrice = 1;
					break;
				case 5:
					DayBargain_Num[i].text = "+5000";
					DayBargain_OldPrice = 1;
					break;
				case 6:
					DayBargain_Num[i].text = "+5W";
					DayBargain_OldPrice = 1;
					break;
				default:
					DayBargain_Num[i].text = "+3";
					DayBargain_OldPrice = 1;
					break;
			}
			DayBargain_PrePrice[i].text = "（原价   " + (DayBargain_OldPrice * Scroll2Price[(int)GlobalGameDate.DayBargain[i]]) + "）";
			DayBargainPrice = (int)(DayBargain_OldPrice * Scroll2Price[(int)GlobalGameDate.DayBargain[i]] * BargainNum[i]);
			DayBargain_Price[i].text = DayBargainPrice.ToString();
			// Stores the sale price by slot index, so ShopBuyGood(1, 0..2) later charges the
			// discounted price for that slot.
			Scroll2Price[i] = DayBargainPrice;
		}
		// Needs Button_ScrollItem3 to have at least four entries.
		Button_ScrollItem3[3].gameObject.SetActive(true);
	}
	//设置商店选择页面
	public void SetSelectIndex(int Index)
	{
		SelectIndex = Index;
		isChange = true;
	}
	private void Shop_Exit(GameObject button)
	{
		// Leaves the shop through the GUI controller; Update also calls this with a null button on
		// Escape or Home.
		gameGui.ShowGameMap(true, true);
	}
	#region  购买银币
	public void Shop_BuyGold(GameObject button)
	{
		// Jumps to the top-up page, which is page 2.
		SetSelectIndex(2);
	}
	#endregion
	private void Shop_Select1(GameObject button)
	{
		isChange = true; SelectIndex = 0;
	}
	private void Shop_Select2(GameObject button)
	{
		isChange = true; SelectIndex = 1;
	}
	private void Shop_Select3(GameObject button)
	{
		isChange = true; SelectIndex = 2;
	}
	#region 善意录制添加效果动画
	/// <summary>
	/// Clears the busy flag so UpdateShowObj can take the next queued reward.
	/// </summary>
	public void ShowGoodsGetOver()
	{
		isShowObj = false;
	}
	int result = 0;
	string codeNumber;
	/// <summary>
	/// Queues a reward as a pair: X is the reward type code, Y is the amount.
	/// </summary>
	private void AddShowObj(int TempType, int Num)
	{
		IntVector2 temp = new IntVector2();
		temp.X = TempType;
		temp.Y = Num;
		ShowObj.Add(temp);
	}
	List<IntVector2> ShowObj = new List<IntVector2>();
	/// <summary>
	/// While no reward is showing, removes the oldest queued entry and marks one as showing.
	/// Further entries wait until ShowGoodsGetOver clears isShowObj.
	/// </summary>
	private void UpdateShowObj()//更新显示动画
	{
		if (!isShowObj && ShowObj.Count > 0)
		{
			isShowObj = true;
			ShowObj.Remove(ShowObj[0]);
		}
	}
	#endregion
	#region 购买任意商品
	/// <summary>
	/// TypeId 0 buys a crystal-priced gift pack immediately. Any other TypeId opens the silver
	/// purchase dialog and leaves the actual charge to GameShopBuyControler.
	/// </summary>
	private void ShopBuyGood(int TypeId, int Index)//0 金币，1银币
	{
		if (TypeId == 0)
		{
			// The crystal balance must cover the pack price; otherwise the buy-currency prompt
			// opens instead.
			if (GlobalGameDate.Game_Crystal >= Scroll1Price[Index])
			{
				switch (Index)
				{
					case 0://第一个礼包
						GlobalGameDate.GameEnergyGood[0] += 15;//发送15个5点精力包
						AddShowObj(10, 15);
						GlobalGameDate.GameEnergyGood[1] += 10;//10个40点精力包
						AddShowObj(11, 10);
						GlobalGameDate.Game_Gold += 25000; //得到银币25000
						GlobalGameDate.Count_Silver += 25000;
						AddShowObj(14, 25000);

						// Purchase analytics are sent only while a balance is under a threshold
						// that grows with BuyGoldTimes. With BuyGoldTimes = 0, that means crystal
						// at or below 1000, or gold at or below 250000, checked after the pack has
						// been granted.
						if (GlobalGameDate.Game_Crystal <= 1000 * (GlobalGameDate.BuyGoldTimes+1) || GlobalGameDate.Game_Gold <= 250000 * (GlobalGameDate.BuyGoldTimes+1))
						{
							GameTalkingData.getInstance().OnPurchase("购买大礼包1", 1, Scroll1Price[Index]);
							GameTalkingData.getInstance().OnEvent("GetSilver", "SilverNum", 25000, "SilverType", "购买获得");
						}


						
						break;
					case 1://第二个道具礼包
						GlobalGameDate.GameMoneyGood[0] += 4;//4个全屏炸弹
						AddShowObj(6, 4);
						GlobalGameDate.GameMoneyGood[1] += 5;//5个许愿术
						AddShowObj(7, 5);
						GlobalGameDate.GameMoneyGood[2] += 4;//4个大雪崩
						AddShowObj(8, 4);
						GlobalGameDate.GameMoneyGood[3] += 5;//5个加25
						AddShowObj(9, 5);
						if (GlobalGameDate.Game_Crystal <= 1000 * (GlobalGameDate.BuyGoldTimes+1) || GlobalGameDate.Game_Gold <= 250000 * (GlobalGameDate.BuyGoldTimes+1))
						{
							GameTalkingData.getInstance().OnPurchase("购买大礼包2", 1, Scroll1Price[Index]);
						}
						break;
					case 2://第三个超值礼包
						GlobalGameDate.GameEnergyGood[1] += 5;//5个40点精力
						AddShowObj(11, 5);
						GlobalGameDate.GameEnergyGood[2] += 2;//2个90点精力
						AddShowObj(12, 2);
						GlobalGameDate.GameMoneyGood[0] += 3;//3个全屏炸弹
						AddShowObj(6, 3);
						GlobalGameDate.GameMoneyGood[1] += 3;//3个许愿术
						AddShowObj(7, 3);
						GlobalGameDate.GameMoneyGood[2] += 3;//3个大雪崩
						AddShowObj(8, 3);
						GlobalGameDate.Game_Gold += 50000;//5W金币
						GlobalGameDate.Count_Silver += 50000;
						AddShowObj(14, 50000);
						if (GlobalGameDate.Game_Crystal <= 1000 * (GlobalGameDate.BuyGoldTimes+1) || GlobalGameDate.Game_Gold <= 250000 *(GlobalGameDate.BuyGoldTimes+1))
						{
							GameTalkingData.getInstance().OnPurchase("购买大礼包3", 1, Scroll1Price[Index]);
							GameTalkingData.getInstance().OnEvent("GetSilver", "SilverNum", 50000, "SilverType", "购买获得");
						}
						break;
				}
				
				// The price is deducted after the rewards are granted, in every pack case.
				GlobalGameDate.Game_Crystal -= Scroll1Price[Index];//减去金币
			}
			else//游戏币不足，弹出购买游戏币
			{
				// Disables this screen's buttons while the prompt is open. The prompt gets this
				// gameObject as CobjControler.
				CTools.SetButtonCanOnClick(gameObject, false);
				GameObject gui = gameGui.CreateGUIPrefab(10);
				GameBuyGoldControler temp1 = gui.GetComponent<GameBuyGoldControler>();
				temp1.CobjControler = gameObject;
				
			}
		}
		else//银币购买
		{
			// Buttons stay disabled while the confirm dialog is open.
			CTools.SetButtonCanOnClick(gameObject, false);
			GameObject SureBuy = gameGui.ShowGameShopBuy();
			GameShopBuyControler gameShopBuy = SureBuy.GetComponent<GameShopBuyControler>();
			gameShopBuy.ShopControler = this;
			gameShopBuy.ReadyControler = null;
			gameShopBuy.BuyPrice = Scroll2Price[Index];
			// Indices 0 to 2 are daily-bargain slots. The dialog is filled from the item id stored
			// in DayBargain for that slot, BuyType becomes slot + 1, and BuyMaxNum comes from the
			// slot's remaining daily purchases.
			if (Index < 3)
			{
				gameShopBuy.GoodIcon.spriteName = Scroll2IconName[GlobalGameDate.DayBargain[Index]];//设置图标
				gameShopBuy.GoodIndex = (int)GlobalGameDate.DayBargain[Index] - 3;
				gameShopBuy.GoodName.text = Scroll2Name[GlobalGameDate.DayBargain[Index]];//设置道具名称
				gameShopBuy.BuyType = Index + 1;
				gameShopBuy.BuyMaxNum = GlobalGameDate.Game_BuyNum[Index];
				if (GlobalGameDate.DayBargain[Index] < 5)
				{
					// Energy bottles map item id 3 to GameEnergyGood[1] and id 4 to
					// GameEnergyGood[2], so the array index is id - 3 + 1.
					gameShopBuy.GoodNum.text = "我的" + Scroll2Name[GlobalGameDate.DayBargain[Index]] + GlobalGameDate.GameEnergyGood[GlobalGameDate.DayBargain[Index] - 3 + 1] + "个";//设置道具数量
					gameShopBuy.GameGoodsDescribe.text = "";
					if (Index == 3)
					{
						gameShopBuy.GameGoodsDescribe.text = "使用后增加5点精力";
					}
					if (Index == 4)
					{
						gameShopBuy.GameGoodsDescribe.text = "使用后增加40点精力";
					}
				}
				else if (GlobalGameDate.DayBargain[Index] < 7)
				{
					gameShopBuy.GoodNum.text = "我的银币：" + GlobalGameDate.Game_Gold;
					gameShopBuy.GameGoodsDescribe.text = "";
				}
				else if (GlobalGameDate.DayBargain[Index] == 7)//许愿术包
				{
					gameShopBuy.GoodNum.text = "我的许愿术" + GlobalGameDate.GameMoneyGood[1] + "个";
					gameShopBuy.GameGoodsDescribe.text = "随机产出5个道具并立即生效";
				}
				else if (GlobalGameDate.DayBargain[Index] == 8)//大雪崩包
				{
					gameShopBuy.GoodNum.text = "我的大雪崩" + GlobalGameDate.GameMoneyGood[2] + "个";
					gameShopBuy.GameGoodsDescribe.text = "产生3波大雪崩";
				}
				else if (GlobalGameDate.DayBargain[Index] == 9)//全屏分离包
				{
					gameShopBuy.GoodNum.text = "我的 全屏分离" + GlobalGameDate.GameMoneyGood[0] + "个";
					gameShopBuy.GameGoodsDescribe.text = "可使全屏方块分离掉落";
				}
				else if (GlobalGameDate.DayBargain[Index] == 10)//加25包
				{
					gameShopBuy.GoodNum.text = "我的加25" + GlobalGameDate.GameMoneyGood[3] + "个";
					gameShopBuy.GameGoodsDescribe.text = "增加25步或者25秒";
				}
				else if (GlobalGameDate.DayBargain[Index] == 11)
				{
					gameShopBuy.GameGoodsDescribe.text = "";
				}
				else if (GlobalGameDate.DayBargain[Index] == 12)
				{
					gameShopBuy.GameGoodsDescribe.text = "";
				}
				else if (GlobalGameDate.DayBargain[Index] == 13)
				{
					gameShopBuy.GameGoodsDescribe.text = "";
				}
			}
			else
			{
				// A regular item: BuyType 0, and Index itself is the item id.
				gameShopBuy.BuyType = 0;
				gameShopBuy.GoodIcon.spriteName = Scroll2IconName[Index];//设置图标
				gameShopBuy.GoodIndex = Index - 3;
				gameShopBuy.GoodName.text = Scroll2Name[Index];//设置道具名称
				if (Index < 5)
				{
					gameShopBuy.GoodNum.text = "我的" + Scroll2Name[Index] + GlobalGameDate.GameEnergyGood[Index - 3 + 1] + "个";//设置道具数量
					gameShopBuy.GameGoodsDescribe.text = "";
					if (Index == 3)
					{
						gameShopBuy.GameGoodsDescribe.text = "使用后增加5点精力";
					}
					if (Index == 4)
					{
						gameShopBuy.GameGoodsDescribe.text = "使用后增加40点精力";
					}
				}
				else if (Index < 7)
				{
					gameShopBuy.GoodNum.text = "我的银币：" + GlobalGameDate.Game_Gold;
					gameShopBuy.GameGoodsDescribe.text = "";
				}
				else if (Index == 7)//许愿术包
				{
					gameShopBuy.GoodNum.text = "我的许愿术" + GlobalGameDate.GameMoneyGood[1] + "个";
					gameShopBuy.GameGoodsDescribe.text = "随机产出5个道具并立即生效";
				}
				else if (Index == 8)//大雪崩包
				{
					gameShopBuy.GoodNum.text = "我的大雪崩" + GlobalGameDate.GameMoneyGood[2] + "个";
					gameShopBuy.GameGoodsDescribe.text = "产生3波大雪崩";
				}
				else if (Index == 9)//全屏分离包
				{
					gameShopBuy.GoodNum.text = "我的 全屏分离" + GlobalGameDate.GameMoneyGood[0] + "个";
					gameShopBuy.GameGoodsDescribe.text = "可使全屏方块分离掉落";
				}
				else if (Index == 10)//加25包
				{
					gameShopBuy.GoodNum.text = "我的加25" + GlobalGameDate.GameMoneyGood[3] + "个";
					gameShopBuy.GameGoodsDescribe.text = "增加25步或者25秒";
				}
				else if (GlobalGameDate.DayBargain[Index] == 11)
				{
					gameShopBuy.GameGoodsDescribe.text = "";
				}
				else if (GlobalGameDate.DayBargain[Index] == 12)
				{
					gameShopBuy.GameGoodsDescribe.text = "";
				}
				else if (GlobalGameDate.DayBargain[Index] == 13)
				{
					gameShopBuy.GameGoodsDescribe.text = "";
				}
			}
			// The dialog is fully configured before InitStart is called on it.
			gameShopBuy.GameGold.text = "我的金币：" + GlobalGameDate.Game_Crystal;//设置本机拥有的金币
			gameShopBuy.GoodMoneyIcon.spriteName= "GameShop_5";
			gameShopBuy.InitStart();
		}

	}
	#endregion
	#region 银币购物不足弹出对话框确认询问
	/// <summary>
	/// Named callbacks for the notice dialog opened with UI_SureBuy. OK and Cancel both re-enable
	/// this screen's collider and reset result.
	/// </summary>
	void UI_SureDialog_ResultOK()
	{
		CTools.SetBoxCollider(gameObject, true);
		result = 0;
	}
	void UI_SureDialog_ResultCancel()
	{
		CTools.SetBoxCollider(gameObject, true);
		result = 0;
	}
	#endregion
	/// <summary>
	/// Maps the gift-pack button name to its pack index; names other than Item1 to Item3 do
	/// nothing.
	/// </summary>
	private void Shop_Scroll1(GameObject button)
	{

		switch (button.name)
		{
			case "Item1":
				ShopBuyGood(0, 0);
				break;
			case "Item2":
				ShopBuyGood(0, 1);
				break;
			case "Item3":
				ShopBuyGood(0, 2);
				break;
		}
	}
	/// <summary>
	/// A button named like "Item2" has its digits after the first four characters parsed as a
	/// 1-based column, and its parent's name picks the row. For example, "Item2" under parent
	/// "Item3" buys item 6 + 1 = 7.
	/// </summary>
	private void Shop_Scroll2(GameObject button)
	{
		int Index = int.Parse(button.name.Substring(4, button.name.Length - 4));
		switch (button.transform.parent.name)
		{
			case "Item1":
				// Row one holds the daily bargains. A slot with no purchases left today shows a
				// notice instead of opening the buy dialog.
				if (GlobalGameDate.Game_BuyNum[Index - 1] == 0)
				{
					result = 0;
					gameGui.UI_SureBuy(gameObject, 28, "当前道具今天购买次数已达上限哦！", 100, "UI_SureDialog_ResultOK", "UI_SureDialog_ResultCancel");
				}
				else
					ShopBuyGood(1, Index - 1);
				break;
			case "Item2":
				ShopBuyGood(1, 3 + (Index - 1));
				break;
			case "Item3":
				ShopBuyGood(1, 6 + (Index - 1));
				break;
			case "Item4":
				ShopBuyGood(1, 9 + (Index - 1));
				break;
		}
	}
	#region SDK返回方法
	/// <summary>
	/// Success callbacks named in Shop_Scroll3. Each records its pay code and credits the matching
	/// tier through MiPayOK.
	/// </summary>
	private void MiPayOKE()
	{
		codeNumber = "BP00000011";
		MiPayOK(codeNumber);
	}
	private void MiPayOKT()
	{
		codeNumber = "BP00000012";
		MiPayOK(codeNumber);
	}
	private void MiPayOKS()
	{
		codeNumber = "BP00000013";
		MiPayOK(codeNumber);
	}
	private void MiPayOKF()
	{
		codeNumber = "BP00000014";
		MiPayOK(codeNumber);
	}
	/// <summary>
	/// Maps the pay code to tier 0 to 3; an unmatched code falls back to tier 0. It then credits
	/// crystal and gold, counts the purchase, saves, and re-enables the collider that Shop_Scroll3
	/// disabled. For example, tier 2 adds 120 crystal and 6000 gold.
	/// </summary>
	private void MiPayOK(string paycode)
	{
		Debug.Log(paycode + "paycode 成功");
		int Index = 0;
		if (paycode.Equals("BP00000011"))
		{
			Index = 0;
		}
		else if (paycode.Equals("BP00000012"))
		{
			Index = 1;
		}
		else if (paycode.Equals("BP00000013"))
		{
			Index = 2;
		}
		else if (paycode.Equals("BP00000014"))
		{
			Index = 3;
		}
		GlobalGameDate.Game_Crystal += Scroll3GetCrystal[Index];
		GlobalGameDate.Count_Gold += Scroll3GetCrystal[Index];
		GlobalGameDate.Game_Gold += Scroll3GetGold[Index];
		GlobalGameDate.Count_Silver += Scroll3GetGold[Index];
		// Raising BuyGoldTimes also raises the analytics thresholds used in ShopBuyGood and just
		// below.
		GlobalGameDate.BuyGoldTimes++;
		GlobalGameDate.SaveGold();
		if (GlobalGameDate.Game_Crystal <= 1000 * (GlobalGameDate.BuyGoldTimes + 1) || GlobalGameDate.Game_Gold <= 250000 * (GlobalGameDate.BuyGoldTimes + 1))
		{
			Dictionary<string, object> eventobj = new Dictionary<string, object>();//打包数据
			eventobj.Add("SilverNum", Scroll3GetGold[Index]);
			eventobj.Add("SilverType", "购买获得");
		}
		CTools.SetBoxCollider(gameObject, true);
	}
	/// <summary>
	/// Failure callback for every tier; it only re-enables input.
	/// </summary>
	private void MiPayFail(string paycode)
	{
		Debug.Log("payCode11  payCode12 payCode13 payCode14 失败");
		CTools.SetBoxCollider(gameObject, true);
	}
	#endregion
	#region 小米支付调用入口
	/// <summary>
	/// The button name's digits give a 1-based tier. Tier n sends pay-table entry 9 + n and crystal
	/// amount Scroll3GetCrystal[n - 1]. For example, "Item3" uses payPrece[12] and 120 crystal.
	/// Names with other digits do nothing after the collider is disabled.
	/// </summary>
	private void Shop_Scroll3(GameObject button)
	{
		int Index = int.Parse(button.name.Substring(4, button.name.Length - 4));
		// In the free build, shows a notice and starts no payment.
		if (MiPayControler.PaySDKType_Free)
		{
			gameGui.UI_SureBuy(gameObject, 28, "亲！此版本为免费体验版，暂不支持充值哦！", 100, "UI_SureDialog_ResultOK", "UI_SureDialog_ResultCancel");
		}
		else
		{
			// Input stays off until MiPayOK or MiPayFail runs.
			CTools.SetBoxCollider(gameObject, false);
			switch (Index)
			{
				case 1:
					gameGui.MiPay.MiPay(new string[] { "BP00000011", MiPayControler.payPrece[10].ToString(), MiPayControler.payName[10], Scroll3GetCrystal[Index - 1].ToString() }, gameObject, "MiPayOKE", "MiPayFail");
					break;
				case 2:
					gameGui.MiPay.MiPay(new string[] { "BP00000012", MiPayControler.payPrece[11].ToString(), MiPayControler.payName[11], Scroll3GetCrystal[Index - 1].ToString() }, gameObject, "MiPayOKT", "MiPayFail");
					break;
				case 3:
					gameGui.MiPay.MiPay(new string[] { "BP00000013", MiPayControler.payPrece[12].ToString(), MiPayControler.payName[12], Scroll3GetCrystal[Index - 1].ToString() }, gameObject, "MiPayOKS", "MiPayFail");
					break;
				case 4:
					gameGui.MiPay.MiPay(new string[] { "BP00000014", MiPayControler.payPrece[13].ToString(), MiPayControler.payName[13], Scroll3GetCrystal[Index - 1].ToString() }, gameObject, "MiPayOKF", "MiPayFail");
					break;
			}
		}
	}
	#endregion
	// Update is called once per frame
	void Update()
	{
		Gold.text = GlobalGameDate.Game_Crystal.ToString();
		// Touch input and the back key are handled only while CTools.GetCanOnClick reports the
		// exit button clickable, which keeps drags from moving the strip behind an open dialog.
		if (CTools.GetCanOnClick(Button_Exit))
		{
			TouchMove();
		}
		UpdateShowObj();
		if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Home))
		{
			if (CTools.GetCanOnClick(Button_Exit))
				Shop_Exit(null);
		}
		// Each page branch moves the strip 20 percent of the remaining distance per frame. Going
		// from -874 to 0, one frame gives -699.2. The branch stops once it is within 0.001 of the
		// target. Page targets are 0, -874 and -1748, and the selected tab label is tinted and
		// scaled to 1.2.
		if (SelectIndex == 0 && false == isPress && true == isChange)//左
		{
			CTools.SetUILabelColor(Good1Text, 222, 97, 87, 255);
			Good1Text.transform.localScale = Vector3.Lerp(Good1Text.transform.localScale, CTools.getVector3(1.2f, 1.2f, 1), 0.2f);
			CTools.SetUILabelColor(Good2Text, 222, 160, 87, 255);
			Good2Text.transform.localScale = Vector3.Lerp(Good2Text.transform.localScale, CTools.getVector3(1f, 1f, 1), 0.2f);
			CTools.SetUILabelColor(Good3Text, 222, 160, 87, 255);
			Good3Text.transform.localScale = Vector3.Lerp(Good3Text.transform.localScale, CTools.getVector3(1f, 1, 1), 0.2f);
			Vector3 temppos = CTools.getVector3(-170f, 345.6382f, 0);//目标位置
			ShowSelectIndex.transform.localPosition = Vector3.Lerp(ShowSelectIndex.transform.localPosition, temppos, 0.2f);//显示块移动
			newpos = CTools.getVector3(0f, 0, 0);
			MoveMapObject.transform.localPosition = Vector3.Lerp(MoveMapObject.transform.localPosition, newpos, 0.2f);
			if (Mathf.Abs(MoveMapObject.transform.localPosition.x - newpos.x) < 0.001)
			{
				isChange = false;
			}
		}
		else if (SelectIndex == 1 && false == isPress && true == isChange)//中
		{
			CTools.SetUILabelColor(Good1Text, 222, 160, 87, 255);
			Good1Text.transform.localScale = Vector3.Lerp(Good1Text.transform.localScale, CTools.getVector3(1, 1, 1), 0.2f);
			CTools.SetUILabelColor(Good2Text, 222, 97, 87, 255);
			Good2Text.transform.localScale = Vector3.Lerp(Good2Text.transform.localScale, CTools.getVector3(1.2f, 1.2f, 1), 0.2f);
			CTools.SetUILabelColor(Good3Text, 222, 160, 87, 255);
			Good3Text.transform.localScale = Vector3.Lerp(Good3Text.transform.localScale, CTools.getVector3(1f, 1, 1), 0.2f);
			Vector3 temppos = CTools.getVector3(0, 345.6382f, 0);//目标位置
			ShowSelectIndex.transform.localPosition = Vector3.Lerp(ShowSelectIndex.transform.localPosition, temppos, 0.2f);//显示块移动
			newpos = CTools.getVector3(-874f, 0f, 0f);
			MoveMapObject.transform.localPosition = Vector3.Lerp(MoveMapObject.transform.localPosition, newpos, 0.2f);
			if (Mathf.Abs(MoveMapObject.transform.localPosition.x - newpos.x) < 0.001)
			{
				isChange = false;
			}
		}
		else if (SelectIndex == 2 && false == isPress && true == isChange)//右
		{
			CTools.SetUILabelColor(Good1Text, 222, 160, 87, 255);
			Good1Text.transform.localScale = Vector3.Lerp(Good1Text.transform.localScale, CTools.getVector3(1, 1, 1), 0.2f);
			CTools.SetUILabelColor(Good2Text, 222, 160, 87, 255);
			Good2Text.transform.localScale = Vector3.Lerp(Good2Text.transform.localScale, CTools.getVector3( 1f, 1f, 1), 0.2f);
			CTools.SetUILabelColor(Good3Text, 222, 97, 87, 255);
			Good3Text.transform.localScale = Vector3.Lerp(Good3Text.transform.localScale, CTools.getVector3(1.2f, 1.2f,  1), 0.2f);
			Vector3 temppos = CTools.getVector3(170, 345.6382f, 0);//目标位置
			ShowSelectIndex.transform.localPosition = Vector3.Lerp(ShowSelectIndex.transform.localPosition, temppos, 0.2f);//显示块移动
			newpos = CTools.getVector3(-1748f, 0f, 0f);
			MoveMapObject.transform.localPosition = Vector3.Lerp(MoveMapObject.transform.localPosition, newpos, 0.2f);
			if (Mathf.Abs(MoveMapObject.transform.localPosition.x - newpos.x) < 0.001)
			{
				isChange = false;
			}
		}
		else if (!isPress)
		{
			UpdateMove();
		}
	}
	/// <summary>
	/// Converts touch phases into the isPress flag and drags. Movement is multiplied by 5 before
	/// PressMove, so a 10-pixel swipe shifts the strip by 50.
	/// </summary>
	void TouchMove()
	{
		foreach (Touch touch in Input.touches)
		{
			switch (touch.phase)
			{
				case TouchPhase.Began:
					//开始按
					offset = CTools.getVector3(touch.deltaPosition.x, touch.deltaPosition.y, 0);
					MouseTouchTimes = 10;
					isPress = true;
					break;
				case TouchPhase.Moved:
					//按下滑动
					MouseTouchTimes = 0;
					isPress = true;
					offset = CTools.getVector3(touch.deltaPosition.x, touch.deltaPosition.y, 0);
					PressMove(CTools.getVector3(touch.deltaPosition.x * 5, touch.deltaPosition.y * 5, 0));
					break;
				case TouchPhase.Stationary:
					//按住
					offset = CTools.getVector3(touch.deltaPosition.x, touch.deltaPosition.y, 0);
					isPress = true;
					break;
				case TouchPhase.Ended:
				case TouchPhase.Canceled:
					//按下抬起
					Debug.Log("TouchPhase.Ended:" + touch.deltaPosition.x + "offset:" + offset.x);
					MouseTouchTimes = 0;
					isPress = false;
					break;
			}

		}
	}
	/// <summary>
	/// The first clear direction of a drag locks its axis in isSlide. Only a horizontal lock moves
	/// the strip, so a mostly vertical gesture cannot drag pages sideways.
	/// </summary>
	private void PressMove(Vector3 pos)
	{
		if (Mathf.Abs(pos.x) > Mathf.Abs(pos.y))//水平滑动
		{
			if (isSlide == 0 || isSlide == 1)
			{
				isSlide = 1;
				MoveMapObject.transform.Translate(pos.x, 0, 0);
				// Keeps the strip between -MapLength and 300.
				if (MoveMapObject.transform.localPosition.x <= -MapLength)
				{
					MoveMapObject.transform.localPosition = CTools.getVector3(-MapLength, 0, 0);
				}
				else if (MoveMapObject.transform.localPosition.x >= 300)
				{
					MoveMapObject.transform.localPosition = CTools.getVector3(300, 0, 0);
				}
				// -437 and -1311 lie halfway between the page positions 0, -874 and -1748. The
				// page the strip is nearest to becomes selected, and isChange makes Update snap to
				// it after release.
				if (MoveMapObject.transform.localPosition.x >= -437)//左
				{
					SelectIndex = 0;
					isChange = true;
				}
				else if (MoveMapObject.transform.localPosition.x < -1311)//右
				{
					SelectIndex = 2;
					isChange = true;
				}
				else//中
				{
					SelectIndex = 1;
					isChange = true;
				}
			}




		}
		else if (Mathf.Abs(pos.x) < Mathf.Abs(pos.y))
		{
			if (isSlide == 0 || isSlide == 2)
				isSlide = 2;

		}
	}
	/// <summary>
	/// Clears the axis lock and eases toward the nearest page, using the same halfway thresholds as
	/// PressMove. For example, an x of -1000 falls between -437 and -1311 and settles at -874.
	/// </summary>
	private void UpdateMove()//松手判断方向
	{
		isSlide = 0;
		if (MoveMapObject.transform.localPosition.x >= -437)//左
		{
			newpos = CTools.getVector3(0, 0, 0);
			MoveMapObject.transform.localPosition = Vector3.Lerp(MoveMapObject.transform.localPosition, newpos, 0.2f);
		}
		else if (MoveMapObject.transform.localPosition.x < -1311)//右
		{

			newpos = CTools.getVector3(-1748, 0, 0);
			MoveMapObject.transform.localPosition = Vector3.Lerp(MoveMapObject.transform.localPosition, newpos, 0.2f);
		}
		else//中
		{
			newpos = CTools.getVector3(-874, 0, 0);
			MoveMapObject.transform.localPosition = Vector3.Lerp(MoveMapObject.transform.localPosition, newpos, 0.2f);
		}
	}
}
