/*
 * Shows a panel listing up to three goods the player picked but lacks, totals their silver prices,
 * and lets the player buy them all, leave, or start anyway. InitStart fills the slots from
 * GoodType1 to GoodType3 and sums their prices into PriceNum. OpenNowOnClick spends PriceNum from
 * Game_Gold and adds one of each good, or opens a confirm dialog when silver is short. Exiting,
 * buying, starting and confirming the dialog all go through Close, which re-enables the parent's
 * buttons, restarts the parent's start flow when isClose is 2 or 3, and destroys this panel once
 * the frame ends.
 */
using UnityEngine;
using System.Collections;

public class GameReadyGoodNotEnoughControler : MonoBehaviour
{
		public UIEventListener Button_Exit;
		public UIEventListener Button_OpenNow;
		public UIEventListener Button_Start;
	
		public UILabel GoldShow;
		public UILabel AllPrice;
		public UISprite[] GoodIcon;
		public UILabel[] GoodNum;	
		public UILabel[] GoodName;
	
		/// <summary>
		/// The readiness panel that opened this one; while it is null, InitStart fills nothing and
		/// Close only destroys this panel.
		/// </summary>
		[HideInInspector]public GameReadyControler ReadyControler;
		[HideInInspector]public GameObject CobjControler;
		/// <summary>
		/// 1-based indexes into GlobalGameDate.GameGood and the GameReadyControler name, sprite and
		/// price tables; a value of 0 or less leaves that slot unused. The layout in InitStart
		/// shows icon slots from the first one by count alone, whichever fields are set.
		/// </summary>
		[HideInInspector]public int GoodType1;
		[HideInInspector]public int GoodType2;
		[HideInInspector]public int GoodType3;
	
		/// <summary>
		/// Total silver cost of every set slot, computed in InitStart and charged in
		/// OpenNowOnClick.
		/// </summary>
		private int PriceNum;
	
		private GameGUIControler gameGui;
		private Animator anim;	
	
		/// <summary>
		/// Records how the panel is closing: 0 still open or dialog path, 1 exit, 2 bought, 3 start
		/// anyway; Close starts the level only for 2 and 3.
		/// </summary>
		private int isClose;
		void Start ()
		{
				gameGui = GameObject.Find ("GameGUI").GetComponent<GameGUIControler> ();
				anim = GetComponent<Animator> ();
				Button_Exit.onClick = new UIEventListener.VoidDelegate (ExitOnClick);
				Button_OpenNow.onClick = new UIEventListener.VoidDelegate (OpenNowOnClick);
				Button_Start.onClick = new UIEventListener.VoidDelegate (StartOnClick);
				InitStart ();
		}
		public void InitStart ()
		{
		    // Looked up again so InitStart does not depend on Start having already run.
		    gameGui = GameObject.Find ("GameGUI").GetComponent<GameGUIControler> ();
				isClose = 0;
				if (ReadyControler != null) {
					    if(gameGui!=null)
					    {gameGui.gameMusicContronler.PlayEffectSound(48);}
						// Reset so a repeated InitStart does not add onto the earlier total.
						PriceNum = 0;
						if (GoodType1 > 0) {
								// Example: GoodType1 = 3 reads index 2 of each table, shows the
								// owned count and adds GoodPrice[2] to the total.
								GoodNum [0].text = GlobalGameDate.GameGood [GoodType1 - 1] + "";
								GoodName [0].text = GameReadyControler.CurGoodsShowName [GoodType1 - 1];
								GoodIcon [0].spriteName = GameReadyControler.CurGoodsSpriteName [GoodType1 - 1];
								PriceNum += GameReadyControler.GoodPrice [GoodType1 - 1];
						}
						if (GoodType2 > 0) {
								GoodNum [1].text = GlobalGameDate.GameGood [GoodType2 - 1] + "";
								GoodName [1].text = GameReadyControler.CurGoodsShowName [GoodType2 - 1];
								GoodIcon [1].spriteName = GameReadyControler.CurGoodsSpriteName [GoodType2 - 1];
								PriceNum += GameReadyControler.GoodPrice [GoodType2 - 1];
						}
						if (GoodType3 > 0) {
								GoodNum [2].text = GlobalGameDate.GameGood [GoodType3 - 1] + "";
								GoodName [2].text = GameReadyControler.CurGoodsShowName [GoodType3 - 1];
								GoodIcon [2].spriteName = GameReadyControler.CurGoodsSpriteName [GoodType3 - 1];
								PriceNum += GameReadyControler.GoodPrice [GoodType3 - 1];
						}
						AllPrice.text = PriceNum + "";
	
						// Spreads the visible icons around x = 0 at y = 303: three at -170, 0,
						// 170, two at -85, 85, one at 0, and hides the rest. A count of 0 falls
						// into the last branch and still shows icon 0.
						if (GetBuyNum () == 3) {
								GoodIcon [0].transform.localPosition = CTools.getVector3 (-170, 303, 0);
								GoodIcon [1].transform.localPosition = CTools.getVector3 (0, 303, 0);
								GoodIcon [2].transform.localPosition = CTools.getVector3 (170, 303, 0);
							
								GoodIcon [0].gameObject.SetActive (true);
								GoodIcon [1].gameObject.SetActive (true);
								GoodIcon [2].gameObject.SetActive (true);
						} else if (GetBuyNum () == 2) {
								GoodIcon [0].transform.localPosition = CTools.getVector3 (-85, 303, 0);
								GoodIcon [1].transform.localPosition = CTools.getVector3 (85, 303, 0);
								GoodIcon [0].gameObject.SetActive (true);
								GoodIcon [1].gameObject.SetActive (true);
								GoodIcon [2].gameObject.SetActive (false);
						} else {
								GoodIcon [0].transform.localPosition = CTools.getVector3 (0, 303, 0);
								GoodIcon [0].gameObject.SetActive (true);
								GoodIcon [1].gameObject.SetActive (false);
								GoodIcon [2].gameObject.SetActive (false);
						}
				}
		}
	
		private int GetBuyNum ()
		{
				int BuyNum = 0;
				if (GoodType1 > 0) {
						BuyNum++;
				}
				if (GoodType2 > 0) {
						BuyNum++;
				}
				if (GoodType3 > 0) {
						BuyNum++;
				}
				return BuyNum;
		}
	
		// Update is called once per frame
		void Update ()
		{
				// The back or menu key acts as Exit, but only while CTools.GetCanOnClick allows
				// clicks on the Exit button.
				if (Input.GetKeyDown (KeyCode.Escape) || Input.GetKeyDown (KeyCode.Menu)) {
					if(CTools.GetCanOnClick(Button_Exit)){
				     	ExitOnClick (null);
						}
				}
				// Refreshed every frame so the label follows any change to Game_Gold while the
				// panel is open.
				GoldShow.text = "我的银币：" + GlobalGameDate.Game_Gold + "";
		}
	
		private void ExitOnClick (GameObject button)
		{
				isClose = 1;
                Close (null);
		}

        /// <summary>
        /// Confirming the not-enough-silver dialog turns this panel's collider back on, closes it
        /// with isClose still 0 so the level is not started, exits the parent and calls
        /// gameGui.ShowGameGlodSliverShop.
        /// </summary>
        private void UI_SureDialog_ResultOK()
        {
            CTools.SetBoxCollider(this.gameObject, true);
            if (ReadyControler != null)
            {
                    Close(null);
                    ReadyControler.ExitNow();
                    gameGui.ShowGameGlodSliverShop(1);                
                
            }
        }

        /// <summary>
        /// Cancelling only restores this panel's collider so it takes clicks again.
        /// </summary>
        private void UI_SureDialog_ResultCancel()
        {
            CTools.SetBoxCollider(this.gameObject, true);
        }

        private void OpenNowOnClick(GameObject button)
        {
            // Game_Gold is compared and reduced as an int; for example 1200 silver and a PriceNum
            // of 900 leaves 300 and buys one of each set good.
            if ((int)GlobalGameDate.Game_Gold >= PriceNum)
            {
                GlobalGameDate.Game_Gold = (int)GlobalGameDate.Game_Gold - PriceNum;
                    if (GoodType1 > 0)
                    {
                        GlobalGameDate.GameGood[GoodType1 - 1]++;
                        // The analytics event is sent only while crystals are at most 1000 or
                        // silver at most 250000 times (BuyGoldTimes + 1), checked after the
                        // deduction; with BuyGoldTimes 1 the limits are 2000 and 500000. Each
                        // event reports the whole PriceNum, not that good's own price.
                        if ((int)GlobalGameDate.Game_Crystal <= 1000 * ((int)GlobalGameDate.BuyGoldTimes + 1) || (int)GlobalGameDate.Game_Gold <= 250000 * ((int)GlobalGameDate.BuyGoldTimes + 1))
                        {
                            GameTalkingData.getInstance().OnEvent("UseSilver", "SilverNum", PriceNum, "SilverType", GameReadyControler.CurGoodsShowName[GoodType1 - 1]);
                        }
                    }
                    if (GoodType2 > 0)
                    {
                        GlobalGameDate.GameGood[GoodType2 - 1]++;
                        if ((int)GlobalGameDate.Game_Crystal <= 1000 * ((int)GlobalGameDate.BuyGoldTimes + 1) || (int)GlobalGameDate.Game_Gold <= 250000 * ((int)GlobalGameDate.BuyGoldTimes + 1))
                        {
                            GameTalkingData.getInstance().OnEvent("UseSilver", "SilverNum", PriceNum, "SilverType", GameReadyControler.CurGoodsShowName[GoodType2 - 1]);
                        }
                    }
                    if (GoodType3 > 0)
                    {
                        GlobalGameDate.GameGood[GoodType3 - 1]++;
                        if ((int)GlobalGameDate.Game_Crystal <= 1000 * ((int)GlobalGameDate.BuyGoldTimes + 1) || (int)GlobalGameDate.Game_Gold <= 250000 * ((int)GlobalGameDate.BuyGoldTimes + 1))
                        {
                            GameTalkingData.getInstance().OnEvent("UseSilver", "SilverNum", PriceNum, "SilverType", GameReadyControler.CurGoodsShowName[GoodType3 - 1]);
                        }
                    }
                    // isClose 2 makes Close start the level with the parent's goods check skipped.
                    isClose = 2;
                    Close(null);
            }
            else
            {
                // Not enough silver: opens a confirm dialog owned by this panel, naming the two
                // methods above as its OK and cancel handlers.
                gameGui.UI_SureBuy(this.gameObject, 50, "银币不足！是否购买？", 100, "UI_SureDialog_ResultOK", "UI_SureDialog_ResultCancel");
            }
        }
	
		private void StartOnClick (GameObject button)
		{
				isClose = 3;
				Close (null);
		}
		
		public void StartAnimOver (GameObject AnimCobj)
		{
		}
	
		/// <summary>
		/// Destroy is deferred to the end of the frame by the coroutine, so the steps below still
		/// run with this object alive. The parent panel and the top bar get their buttons back, and
		/// for isClose 2 or 3 the parent skips its goods-count check and runs StartOnClick.
		/// </summary>
		public void Close (GameObject AnimCobj)
		{
				StartCoroutine ("CloseGameObject");
				if (ReadyControler != null) {
						CTools.SetButtonCanOnClick (ReadyControler.gameObject, true);
						gameGui.ShowTopData.SetButtonCanOnClick (true);
						if (isClose == 3 || isClose == 2) {
								ReadyControler.NotCheckGoodNum = true;
								ReadyControler.StartOnClick (null);
						}
				}
		}

        IEnumerator CloseGameObject()
        {
            yield return new WaitForEndOfFrame();
            Destroy(this.gameObject);
        }
}
