/*
 * A tile for one item slot in the flash-mode item picker. Init must run before any click, since it
 * stores the slot index, the lock-bypass flag and the owning controller. A click equips or
 * unequips the item in GlobalGameDate's use list. SetButtonState then redraws the tile, the
 * controller rebuilds its goods bar, and the use list is copied into the saved equipment. The help
 * button opens a detail panel for the item.
 */
using UnityEngine;
using System;

//闪电模式道具
public class GameFlashRankGoodsItem : MonoBehaviour
{
	public UIEventListener HelpButton;
	public UIEventListener OnClickItem;
	public UISprite GoodsName;
	public UISprite GoodsIcon;
	public UILabel GoodsNum;
	public UISprite LockSprite;
	public UISprite ButtonStateSprite;
	public UILabel UseGold;
	public UILabel LockLevel;
	public UISprite SelectItem;
	public UISprite SelectBg;
	public int ItemIndex;
	
	/// <summary>
	/// Sprite names indexed by ItemIndex; six entries, so ItemIndex must be 0 to 5.
	/// </summary>
	private static string[] NameArray = new string[]{"zbdj-3a","zbdj-2a" , "zbdj-7a","zbdj-5a","zbdj-4a" ,"zbdj-6a"};
	private bool NotCheckItemLock;
	private GameFlashRankControler FlashRankControler;
	private GameGUIControler gameGui;
	
	void Start ()
	{
		gameGui = GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
		UIEventListener.Get(OnClickItem.gameObject).onClick = OnClickItemButton;
		UIEventListener.Get(HelpButton.gameObject).onClick = OnClickHelpButton;
	}
	
	/// <summary>
	/// Called by name from the dialog opened in OnSelectItem; it re-enables the clicks disabled
	/// there, then shows the not-enough-gold prompt.
	/// </summary>
	void UI_SureDialog_ResultOK ()
	{
		CTools.SetBoxCollider(FlashRankControler.gameObject,true);
		CTools.SetButtonCanOnClick(FlashRankControler.gameObject , true);
		CTools.SetBoxCollider(gameObject,true);
		gameGui.ShowGameGoldNotEnough(FlashRankControler.gameObject);
	}
	
	void UI_SureDialog_ResultCancel ()
	{
		CTools.SetBoxCollider(FlashRankControler.gameObject,true);
		CTools.SetButtonCanOnClick(FlashRankControler.gameObject , true);
		CTools.SetBoxCollider(gameObject,true);
	}
	
	private void OnSelectItem()
	{
		// Returns the item's slot in the use list, or -1 when it is not equipped.
		int cindex = GlobalGameDate.CheckGoodsUse(ItemIndex);
		if(cindex == -1)
		{
			// With three items already carried, the controller's clicks are disabled and a dialog
			// is shown; its two callbacks restore them.
			if(GlobalGameDate.CheckGoodsUseNum() >= 3)
			{
				CTools.SetBoxCollider(FlashRankControler.gameObject,false);
				CTools.SetButtonCanOnClick(FlashRankControler.gameObject , false);
				gameGui.UI_SureBuy(this.gameObject , 28 , "最多可同时携带三种道具方块" , 100 , "UI_SureDialog_ResultOK","UI_SureDialog_ResultCancel");
			}
			int index = GlobalGameDate.AddGoodsUse(ItemIndex);
			SetButtonState();
		}
		else
		{
			// Zeroing the slot unequips the item.
			GlobalGameDate.GameGoodUse[cindex] = 0;
			SetButtonState();
		}
		//刷新道具栏
		FlashRankControler.InitGameGoodsBar();
		// Runs after the change so the saved equipment matches the current use list.
		CTools.ArrayCopy( GlobalGameDate.GameEquipGoodSave , GlobalGameDate.GameGoodUse );
	}
	
	private void OnClickItemButton(GameObject button)
	{
		// Owned, unlocked or lock-bypassed items toggle; a locked item with none owned ignores the
		// click.
		if(GlobalGameDate.GameGood[ItemIndex] > 0)
		{    
			OnSelectItem();
		}
		else if(GlobalGameDate.GameGoodLock[ItemIndex] > 0 || NotCheckItemLock)
		{
			OnSelectItem();
		}
	}
	
	private void OnClickHelpButton(GameObject button)
	{
		CTools.SetButtonCanOnClick(FlashRankControler.gameObject , false);
		GameObject Cobj = gameGui.CreateGUIPrefab(47);
		GameGoodsLockControler controler = Cobj.GetComponent<GameGoodsLockControler>();
		controler.CobjControler = FlashRankControler.gameObject;
		// The help panel takes the goods type id mapped from the slot index, not the raw index.
		controler.TypeId = GameReadyControler.GetGoodsIndex(ItemIndex);
	}
	
	public void Init(int Index , bool NotCheckLock , GameFlashRankControler RankControler)
	{
		ItemIndex = Index;
		NotCheckItemLock = NotCheckLock;
		FlashRankControler = RankControler;
		
		GoodsName.spriteName = NameArray[ItemIndex];
		GoodsIcon.spriteName = GameReadyControler.CurGoodsSpriteName[ItemIndex];
		GoodsNum.text = GlobalGameDate.GameGood[ItemIndex].ToString();
		SetButtonState();
	}
	
	private void SetButtonState()
	{
		// Every optional marker is hidden first, so only the branch chosen below shows its own.
		UseGold.gameObject.SetActive(false);
		LockLevel.gameObject.SetActive(false);
		SelectItem.gameObject.SetActive(false);
		LockSprite.gameObject.SetActive(false);
		
		SelectBg.spriteName = "cw-36a";

		// Owned items show their count and a red "free" label; others show the price in white.
		if(GlobalGameDate.GameGood[ItemIndex] > 0)
		{
			GoodsNum.parent.gameObject.SetActive(true);
			UseGold.text = "免费";
			CTools.SetUILabelColor(UseGold , 255 , 0 , 0 , 255);
		}
		else
		{
			GoodsNum.parent.gameObject.SetActive(false);
			UseGold.text = GameReadyControler.GoodPrice[ItemIndex].ToString();
			CTools.SetUILabelColor(UseGold , 255 , 255 , 255 , 255);
		}
		
		// Priority order: equipped, then owned, then locked unless bypassed, and otherwise buyable
		// at the price.
		if(GlobalGameDate.CheckGoodsUse(ItemIndex) >= 0)
		{
			SelectItem.gameObject.SetActive(true);
			ButtonStateSprite.spriteName = "zbdj-16a";
			SelectBg.spriteName = "cw-35a";
		}
		else if(GlobalGameDate.GameGood[ItemIndex] > 0)
		{
			UseGold.gameObject.SetActive(true);
			ButtonStateSprite.spriteName = "zbdj-10a";
		}
		else if(GlobalGameDate.GameGoodLock[ItemIndex] <= 0 && !NotCheckItemLock)
		{
			LockSprite.gameObject.SetActive(true);
			ButtonStateSprite.spriteName = "zbdj-19a";
			LockLevel.gameObject.SetActive(true);
			LockLevel.text = GameReadyControler.GoodsUnLockLevel[ItemIndex].ToString();
		}
		else
		{
			UseGold.gameObject.SetActive(true);
			ButtonStateSprite.spriteName = "zbdj-10a";
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
}
