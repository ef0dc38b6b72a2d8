/*
 * One selectable entry for a timed good in the pre-level panel; ItemIndex indexes
 * GlobalGameDate.GameTimeGood and, offset by 16, the GameReadyControler name and sprite tables.
 * Init has to run before any click, since it sets the index and the parent ReadyControler that the
 * handlers use. A click toggles the good in GlobalGameDate's in-use list, redraws this entry with
 * SetButtonState, and has the parent rebuild its goods bar and save the selection; the help button
 * opens an info prefab for the good.
 */
using UnityEngine;

public class GameReadyGoodsItem : MonoBehaviour
{
		public UIEventListener HelpButton;
		public UIEventListener OnClickItem;
	
		public UILabel GoodsName;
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
		/// When true, the level-unlock check is skipped and the good can be chosen at any level.
		/// </summary>
		private bool NotCheckItemLock;
		private GameReadyControler ReadyControler;
		private GameGUIControler gameGui;
	
		void Start ()
		{
				gameGui = GameObject.Find ("GameGUI").GetComponent<GameGUIControler> ();
				OnClickItem.onClick = new UIEventListener.VoidDelegate (OnClickItemButton);
				HelpButton.onClick = new UIEventListener.VoidDelegate (OnClickHelpButton);
		}

        /// <summary>
        /// OK on the three-goods dialog re-enables the parent and this entry, then calls
        /// gameGui.ShowGameGoldNotEnough for the parent.
        /// </summary>
        private void UI_SureDialog_ResultOK()
        {
            CTools.SetBoxCollider(ReadyControler.gameObject, true);
            CTools.SetButtonCanOnClick(ReadyControler.gameObject, true);
            CTools.SetBoxCollider(this.gameObject, true);
            gameGui.ShowGameGoldNotEnough(ReadyControler.gameObject);
        }

        private void UI_SureDialog_ResultCancel()
        {
            CTools.SetBoxCollider(ReadyControler.gameObject, true);
            CTools.SetButtonCanOnClick(ReadyControler.gameObject, true);
            CTools.SetBoxCollider(this.gameObject, true);            
        }

		private void OnSelectItem ()
		{
				// CheckGoodsUse returns this good's slot in GameGoodUse, or -1 when it is not in
				// use; a selected good is deselected by zeroing its slot.
				int index = GlobalGameDate.CheckGoodsUse (ItemIndex);
				if (index == -1) {
	// With three goods already in use, the parent's colliders and buttons are turned off until one
	// of the dialog handlers turns them back on.
	if (GlobalGameDate.CheckGoodsUseNum() >= 3)
	{
    CTools.SetBoxCollider(ReadyControler.gameObject, false);
                CTools.SetButtonCanOnClick(ReadyControler.gameObject, false);
                gameGui.UI_SureBuy(this.gameObject, 28, "最多可同时携带三种道具", 100, "UI_SureDialog_ResultOK", "UI_SureDialog_ResultCancel");
				}
						GlobalGameDate.AddGoodsUse (ItemIndex);
						SetButtonState ();
				} else {
						GlobalGameDate.GameGoodUse [index] = 0;
						SetButtonState ();
				}
				// Runs on both paths so the parent's bar and saved selection match GameGoodUse.
				ReadyControler.InitGameGoodsBar ();
				ReadyControler.SaveGoodsSelect ();
		}

		private void OnClickItemButton (GameObject button)
		{
				// An owned good can always be toggled; otherwise it can be toggled once
				// GameMaxLevel reaches GoodsTimeUnLockLevel[ItemIndex] or the lock check is off.
				// Example: unlock level 5 with max level 4 ignores the click.
				if ((int)GlobalGameDate.GameTimeGood [ItemIndex] > 0) {
						OnSelectItem ();
				} else if (!((int)GlobalGameDate.GameMaxLevel < GameReadyControler.GoodsTimeUnLockLevel [ItemIndex] && !NotCheckItemLock)) {
						OnSelectItem ();
				}
		}

		private void OnClickHelpButton (GameObject button)
		{
				// The parent's buttons stay off while the prefab is open; the prefab gets the
				// parent as CobjControler and the good's type from GetGoodsIndex.
				CTools.SetButtonCanOnClick (ReadyControler.gameObject, false);
                
            GameObject PriceBuyTime = gameGui.CreateGUIPrefab(47);  
	        PriceBuyTime.GetComponent<GameGoodsLockControler>().CobjControler = ReadyControler.gameObject ;  
	        PriceBuyTime.GetComponent<GameGoodsLockControler>().TypeId =GameReadyControler.GetGoodsIndex(ItemIndex);  
		
		}

		public void Init (int Index, bool NotCheckLock, GameReadyControler parentControler)
		{
				ItemIndex = Index;
				NotCheckItemLock = NotCheckLock;
				ReadyControler = parentControler;
				// Timed goods start at index 16 in the shared name and sprite tables, so ItemIndex
				// 0 reads entry 16.
				GoodsName.text = GameReadyControler.CurGoodsShowName [16 + ItemIndex];
				GoodsIcon.spriteName = GameReadyControler.CurGoodsSpriteName [16 + ItemIndex];
				GoodsNum.text = GlobalGameDate.GameTimeGood [ItemIndex] + "";
				SetButtonState ();
		}

		private void SetButtonState ()
		{
        // Every optional part is hidden first, and the branches below turn on only what applies.
        UseGold.gameObject.SetActive(false);
        LockLevel.gameObject.SetActive(false);
        SelectItem.gameObject.SetActive(false);        
        LockSprite.gameObject.SetActive(false);
		SelectBg.spriteName ="cw-36a";
         
				// An owned count above zero shows the count with a free label in red; otherwise
				// the count is hidden and the GoodTimePrice price is shown in white.
				if ((int)GlobalGameDate.GameTimeGood [ItemIndex] > 0) {
  					GoodsNum.parent.gameObject.SetActive (true);  
  					UseGold.text = "免费";
  					CTools.SetUILabelColor (UseGold, 255, 0, 0, 255);
				} else {
    				GoodsNum.parent.gameObject.SetActive (false);  
    				UseGold.text = GameReadyControler.GoodTimePrice [ItemIndex] + "";
  					CTools.SetUILabelColor (UseGold, 255, 255, 255, 255);
				}

				// Order of priority: selected, then owned, then locked, then buyable; exactly one
				// branch sets the button sprite.
				if (GlobalGameDate.CheckGoodsUse (ItemIndex) >= 0) {
    		SelectItem.gameObject.SetActive(true);
				ButtonStateSprite.spriteName = "zbdj-16a";
				SelectBg.spriteName ="cw-35a";
				} else if ((int)GlobalGameDate.GameTimeGood [ItemIndex] > 0) {      
    		UseGold.gameObject.SetActive(true);
					ButtonStateSprite.spriteName = "zbdj-10a";
				} else if ((int)GlobalGameDate.GameMaxLevel < GameReadyControler.GoodsTimeUnLockLevel [ItemIndex] && !NotCheckItemLock) {
    		LockSprite.gameObject.SetActive(true);
				ButtonStateSprite.spriteName = "zbdj-19a";
    		LockLevel.gameObject.SetActive(true);
    		// Shows the unlock level plus one, so a GoodsTimeUnLockLevel of 4 reads as level 5.
    		LockLevel.text = "第" +( GameReadyControler.GoodsTimeUnLockLevel [ItemIndex] + 1)+"关解锁";
				} else {
    		UseGold.gameObject.SetActive(true);
				ButtonStateSprite.spriteName = "zbdj-10a";
				}             
		}
	
		// Update is called once per frame
		void Update ()
		{
		}
}
