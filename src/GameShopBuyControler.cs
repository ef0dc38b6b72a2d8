/*
 * Handles one purchase paid in silver, for a shop or ready screen that fills in the public fields
 * and calls InitStart. BuyOnClick checks the daily limit first, then the balance. It then deducts
 * the price, adds the item, saves and closes. Either failed check opens a confirm dialog, whose
 * answer comes back through UI_SureDialog_ResultOK or UI_SureDialog_ResultCancel. The result field
 * records which check failed. Close re-enables whichever caller was set.
 */
using UnityEngine;

/// <summary>
/// 用银币购买一个道具：银币足够时扣除银币并增加道具，不足时提示购买银币
/// </summary>
public class GameShopBuyControler : MonoBehaviour
{
	public UIEventListener Button_Buy;
	public UIEventListener Button_Exit;
	public UILabel GoodName;
	public UILabel GoodNum;
	public UILabel GameGold;
	public UILabel GoodPrice;
	public UILabel GameGoodsDescribe;
	public UISprite GoodIcon;
	public UISprite GoodMoneyIcon;

	[HideInInspector]
	public GameShopControlerOld ShopControler;
	[HideInInspector]
	public GameReadyControler ReadyControler;
	[HideInInspector]
	public int BuyPrice;
	[HideInInspector]
	public int GoodIndex;
	[HideInInspector]
	public int BuyType;			//0 普通 1~3 每日特价（每日限购BuyMaxNum次）
	[HideInInspector]
	public int BuyMaxNum;

	//商城道具序号对应的许愿术、大雪崩、全屏分离、加25
	private static readonly int[] MoneyGoodIndex = new int[] { 1, 2, 0, 3 };

	private GameGUIControler gameGui;
	private Animator anim;
	private int result = 0;		//1 银币不足

	void Start()
	{
		gameGui = GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
		anim = GetComponent<Animator>();
		Button_Buy.onClick = BuyOnClick;
		Button_Exit.onClick = ExitOnClick;
	}

	public void InitStart()
	{
		result = 0;
		if (GoodPrice != null)
		{
			GoodPrice.text = BuyPrice.ToString();
		}
	}

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape) && CTools.GetCanOnClick(Button_Exit))
		{
			ExitOnClick(null);
		}
	}

	void BuyOnClick(GameObject button)
	{
		// A daily special with no purchases left is refused before the balance check. With result
		// set to 0, OK only closes the dialog.
		if (BuyType > 0 && BuyMaxNum <= 0)
		{
			result = 0;
			// Disables this window's colliders until the dialog is answered.
			CTools.SetBoxCollider(gameObject, false);
			gameGui.UI_SureBuy(gameObject, 28, "当前道具今天购买次数已达上限哦！", 100, "UI_SureDialog_ResultOK", "UI_SureDialog_ResultCancel");
			return;
		}
		if (GlobalGameDate.Game_Gold < BuyPrice)
		{
			result = 1;
			CTools.SetBoxCollider(gameObject, false);
			gameGui.UI_SureBuy(gameObject, 28, "银币不足，是否购买银币？", 100, "UI_SureDialog_ResultOK", "UI_SureDialog_ResultCancel");
			return;
		}
		// An equal balance is enough: 500 silver buys a 500 item and leaves 0.
		GlobalGameDate.Game_Gold -= BuyPrice;
		AddGoods();
		if (BuyType > 0)
		{
			// BuyType 1 to 3 decrements Game_BuyNum slots 0 to 2. BuyMaxNum itself is left
			// unchanged.
			GlobalGameDate.Game_BuyNum[BuyType - 1]--;
		}
		GlobalGameDate.SaveGold();
		GlobalGameDate.SaveGoods();
		GameTalkingData.getInstance().OnEvent("BuyGoods", "GoodName", GoodName.text, "Price", BuyPrice);
		if (gameGui.gameMusicContronler != null)
		{
			gameGui.gameMusicContronler.PlayEffectSound(12);
		}
		if (ReadyControler != null)
		{
			// Tells the ready screen which good changed, with no error if it has no handler.
			ReadyControler.SendMessage("RefreshGoodsList", GoodIndex.ToString(), SendMessageOptions.DontRequireReceiver);
		}
		ExitOnClick(null);
	}

	void AddGoods()
	{
		// Without a shop caller, GoodIndex indexes GameGood directly. With a shop, indices 0 and 1
		// go to energy slots 1 and 2, and 4 to 7 go through MoneyGoodIndex. Indices 2, 3 and 8 or
		// above add nothing.
		if (ShopControler == null)
		{
			GlobalGameDate.GameGood[GoodIndex]++;
		}
		else if (GoodIndex < 2)
		{
			GlobalGameDate.GameEnergyGood[GoodIndex + 1]++;
		}
		else if (GoodIndex >= 4 && GoodIndex < 4 + MoneyGoodIndex.Length)
		{
			GlobalGameDate.GameMoneyGood[MoneyGoodIndex[GoodIndex - 4]]++;
		}
	}

	void UI_SureDialog_ResultOK()
	{
		CTools.SetBoxCollider(gameObject, true);
		// Only the low-balance dialog leads on to the silver shop.
		if (result == 1)
		{
			result = 0;
			gameGui.ShowGameGlodSliverShop(GameGoldSliverShopControler.ViewID_Sliver);
		}
	}

	void UI_SureDialog_ResultCancel()
	{
		CTools.SetBoxCollider(gameObject, true);
		result = 0;
	}

	void ExitOnClick(GameObject button)
	{
		if (anim != null)
		{
			anim.SetBool("Close", true);
		}
		else
		{
			Close(null);
		}
	}

	public void Close(GameObject AnimCobj)
	{
		if (ReadyControler != null)
		{
			CTools.SetButtonCanOnClick(ReadyControler.gameObject, true);
		}
		else if (ShopControler != null)
		{
			CTools.SetButtonCanOnClick(ShopControler.gameObject, true);
		}
		Destroy(gameObject);
	}
}
