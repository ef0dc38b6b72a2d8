/*
 * Handles the in-game item buttons during play, covering the timed goods, the four paid skills and
 * the tutorial presses that route through the same buttons. A press first tries to consume owned
 * stock. If there is none, a timed good is bought with crystals at TimeGoodsPrice and then
 * consumed, while a paid skill opens a confirm dialog and records which purchase it is in the
 * shared field result. The dialog calls back UI_SureDialog_ResultOK or UI_SureDialog_ResultCancel,
 * which read result to start the matching payment or gift offer, clear mIsPaused where needed and
 * re-enable this object's box collider. HoldTeach1 and HoldTeach2 run the hold-tile swaps for the
 * tutorial steps and advance GlobalGameDate.TeachingStep.
 */
using UnityEngine;
using System;
using LitJson;
using CodeStage.AntiCheat.ObscuredTypes;

public partial class GameRunControler : MonoBehaviour
{
    /// <summary>
    /// Confirm handler for dialogs opened with this object as callback target; it switches on the
    /// result code set by the button that opened the dialog. Codes 1 to 4 start a payment, code 5
    /// offers a gift pack, and anything else resumes play. In the payment branches mIsPaused stays
    /// set here and only result is cleared, at the end; the success and fail handler names are
    /// passed to the payment call.
    /// </summary>
    private void UI_SureDialog_ResultOK()
    {
        // Result code n (1 to 4) maps to pay table index n + 5, the same index the analytics names
        // use in Button_Buy. For example, result 3 from "Button3" sends payPrece[8] and payName[8]
        // with success handler "MiPayOKN".
        if (result == 1)
        {
            gameGui.MiPay.MiPay(new string[] {
                "BP00000007",
                MiPayControler.payPrece[6].ToString(),
                MiPayControler.payName[6],
                "0"
            }, base.gameObject, "MiPayOKS", "MiPayFail");
        }
        else if (result == 2)
        {
            gameGui.MiPay.MiPay(new string[] {
                "BP00000008",
                MiPayControler.payPrece[7].ToString(),
                MiPayControler.payName[7],
                "0"
            }, base.gameObject, "MiPayOKE", "MiPayFail");
        }
        else if (result == 3)
        {
            gameGui.MiPay.MiPay(new string[] {
                "BP00000009",
                MiPayControler.payPrece[8].ToString(),
                MiPayControler.payName[8],
                "0"
            }, base.gameObject, "MiPayOKN", "MiPayFail");
        }
        else if (result == 4)
        {
            gameGui.MiPay.MiPay(new string[] {
                "BP00000010",
                MiPayControler.payPrece[9].ToString(),
                MiPayControler.payName[9],
                "0"
            }, base.gameObject, "MiPayOKT", "MiPayFail");
        }
        else if (result == 5)
        {
            // Code 5 comes from a failed crystal purchase of a timed good. Until BuyFirstGift is
            // set the first-purchase gift is offered, and after that the hot-sale gift.
            result = 0;
            if (!(bool)GlobalGameDate.BuyFirstGift)
            {
                // When the gift screen opens, the top bar's buttons are locked while it is up.
                // When it cannot open, play resumes exactly as on cancel so the board is not left
                // paused.
                if (GameBuyGoldControler.ShowGameFirstGift(gameGui, this.gameObject, true))
                {
                    gameGui.ShowTopData.SetButtonCanOnClick(false);
                }
                else
                {
                    mIsPaused = false;
                    CTools.SetBoxCollider(this.gameObject, true);
                }
            }
            else
            {
                if (GameBuyGoldControler.ShowGameHotSaleGift(gameGui, this.gameObject, true))
                {
                    gameGui.ShowTopData.SetButtonCanOnClick(false);
                }
                else
                {
                    mIsPaused = false;
                    CTools.SetBoxCollider(this.gameObject, true);
                }
            }
        }
        else
        {
            // Covers code 0, which is what remains when a dialog was opened without setting a
            // code, such as the free-version notice. Confirming it simply resumes play.
            mIsPaused = false;
            result = 0;
            CTools.SetBoxCollider(this.gameObject, true);
        }
        // Cleared on every path so a later dialog never acts on a stale code.
        result = 0;
    }

    /// <summary>
    /// Cancel handler shared by every dialog here: resumes play, drops any pending purchase code
    /// and re-enables input on this object's collider.
    /// </summary>
    public void UI_SureDialog_ResultCancel()
    {
        mIsPaused = false;
        result = 0;
        CTools.SetBoxCollider(this.gameObject, true);
    }

    /// <summary>
    /// Tries to use one timed good, where Index 0 and 1 select the two kinds. It returns true and
    /// applies the effect when a free use is pending or stock is above 0. It returns false and
    /// changes nothing when neither holds, which lets callers fall back to buying.
    /// </summary>
    private bool CheckUseTimeGoods(int Index)
    {
        if (GlobalGameDate.GameTimeGood[Index] > 0 || GoodTimeCanShow[Index])
        {
            // A pending free use (GoodTimeCanShow) is consumed before stock, so stock is only
            // decremented when no free use remains. Only the free use sends the per-kind analytics
            // event.
            if (GoodTimeCanShow[Index])
            {
                GoodTimeCanShow[Index] = false;
                if (Index == 0)
                {
                    GameTalkingData.getInstance().OnEvent("TimeGoodsLiuxing", "Liuxing", "1");
                }
                else if (Index == 1)
                {
                    GameTalkingData.getInstance().OnEvent("TimeGoodsJiguang", "Jiguang", "1");
                }
            }
            else
            {
                GlobalGameDate.GameTimeGood[Index]--;
            }
            // UI slots are offset by one from the timed-good index, because slot 0 belongs to the
            // first paid skill. For example, Index 1 refreshes GoodMoneyNum[2] and
            // GoodButtonAnim[2] and calls CheckTimeGoodsNumShow(2, …), which reads
            // GameTimeGood[1].
            GoodMoneyNum[Index + 1].HpNumber = (int)GlobalGameDate.GameTimeGood[Index];
            GoodMoneyNum[Index + 1].Init();
            CheckTimeGoodsNumShow(Index + 1, true);
            // Button art state 1 is shown while stock remains and state 0 once it is empty.
            if (GlobalGameDate.GameTimeGood[Index] > 0)
            {
                GoodButtonAnim[Index + 1].setNormalArrayState(GoodButtonAnim[Index + 1].anim_normalArray[1]);
            }
            else
            {
                GoodButtonAnim[Index + 1].setNormalArrayState(GoodButtonAnim[Index + 1].anim_normalArray[0]);
            }
            // Each use increments the matching block counter, Yunshi for Index 0 and Jiguang for
            // Index 1. Other Index values change neither counter.
            switch (Index)
            {
                case 0:
                    BlockType_Yunshi++;
                    break;
                case 1:
                    BlockType_Jiguang++;
                    break;
            }
            // Setting mPlayType away from 0 makes Button_Buy's guard reject paid-skill presses.
            // The current tile is hidden and ClearYushe runs while the good takes effect.
            mPlayType = -3;
            mCurrentTile.SetTileVisible(false);
            ClearYushe();
            // Gold and goods are both saved because the buy paths change Game_Crystal before
            // calling this method.
            GlobalGameDate.SaveGold();
            GlobalGameDate.SaveGoods();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Toggles a slot between showing its owned count and showing the add button (plus a price
    /// label for timed goods). Slots 1 and 2 are timed goods and read GameTimeGood[Index - 1];
    /// every other slot reads GameMoneyGood[Index]. Passing isVisible false hides the count and add
    /// icons.
    /// </summary>
    private void CheckTimeGoodsNumShow(int Index, bool isVisible)
    {
        if (!isVisible)
        {
            GoodMoneyNum[Index].gameObject.SetActive(false);
            TimeGoodsShowAdd[Index].gameObject.SetActive(false);
            // Only slots 1 and 2 have price labels, stored from 0, hence Index - 1.
            if (Index >= 1 && Index <= 2)
            {
                TimeGoodsShowPrice[Index - 1].SetActive(false);
            }
        }
        else
        {
            if (Index >= 1 && Index <= 2)
            {
                // A pending free use counts as available, so the count is shown even when stock is
                // 0, matching the rule CheckUseTimeGoods applies.
                if (GlobalGameDate.GameTimeGood[Index - 1] > 0 || GoodTimeCanShow[Index - 1])
                {
                    GoodMoneyNum[Index].gameObject.SetActive(true);
                    TimeGoodsShowAdd[Index].gameObject.SetActive(false);
                    TimeGoodsShowPrice[Index - 1].SetActive(false);
                }
                else
                {
                    GoodMoneyNum[Index].gameObject.SetActive(false);
                    TimeGoodsShowAdd[Index].gameObject.SetActive(true);
                    TimeGoodsShowPrice[Index - 1].SetActive(true);
                }
            }
            else
            {
                // Paid-skill slots have no price label, so only the count and add icons are
                // toggled.
                if (GlobalGameDate.GameMoneyGood[Index] > 0)
                {
                    GoodMoneyNum[Index].gameObject.SetActive(true);
                    TimeGoodsShowAdd[Index].gameObject.SetActive(false);
                }
                else
                {
                    GoodMoneyNum[Index].gameObject.SetActive(false);
                    TimeGoodsShowAdd[Index].gameObject.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Tutorial path for timed good 0. It runs the same use-or-buy logic as "Button2" in
    /// Button_TimeGoodsUse but skips the CheckUICanPress gate.
    /// </summary>
    private void Button_TimeGoodsUseTeach1()
    {
        var IsUseGoods = CheckUseTimeGoods(0);
        if (!IsUseGoods)
        {
            // Buying spends crystals, adds one to stock and then immediately uses it. For example,
            // with crystals 100, price 30 and stock 0, crystals become 70 and stock goes 0 to 1
            // and back to 0.
            if (GlobalGameDate.Game_Crystal >= TimeGoodsPrice[0])
            {
                GlobalGameDate.Game_Crystal = (int)GlobalGameDate.Game_Crystal - TimeGoodsPrice[0];
                GameTalkingData.getInstance().OnEvent("UseGolds", "GoldsNum", TimeGoodsPrice[0], "GoldsType", "购买限时流星");
                GameNewYearGiftControler.CheckActOver_Pet5(TimeGoodsPrice[0]);
                GlobalGameDate.GameTimeGood[0]++;
                // This second call cannot fail, because stock was just raised above 0, so the
                // bought unit is consumed at once.
                CheckUseTimeGoods(0);
            }
            else
            {
                // Code 5 makes the confirm handler offer a gift pack instead of a direct payment.
                // The game is paused until the dialog closes.
                result = 5;
                mIsPaused = true;
                gameGui.UI_SureBuy(base.gameObject, 50, "金币不足！是否购买？", 100, "UI_SureDialog_ResultOK", "UI_SureDialog_ResultCancel");
            }
        }
    }

    private void Button_TimeGoodsUseTeach2()
    {
        var IsUseGoods = CheckUseTimeGoods(1);
        if (!IsUseGoods)
        {
            if (GlobalGameDate.Game_Crystal >= TimeGoodsPrice[1])
            {
                GlobalGameDate.Game_Crystal = (int)GlobalGameDate.Game_Crystal - TimeGoodsPrice[1];
                GameTalkingData.getInstance().OnEvent("UseGolds", "GoldsNum", TimeGoodsPrice[1], "GoldsType", "购买限时激光");
                GameNewYearGiftControler.CheckActOver_Pet5(TimeGoodsPrice[1]);
                GlobalGameDate.GameTimeGood[1]++;
                CheckUseTimeGoods(1);
            }
            else
            {
                result = 5;
                mIsPaused = true;
                gameGui.UI_SureBuy(base.gameObject, 50, "金币不足！是否购买？", 100, "UI_SureDialog_ResultOK", "UI_SureDialog_ResultCancel");
            }
        }
    }

    /// <summary>
    /// Entry for the timed-good buttons, gated by CheckUICanPress. "Button2" selects timed good 0
    /// and "Button3" selects timed good 1; any other name does nothing.
    /// </summary>
    private void Button_TimeGoodsUse(GameObject button)
    {
        if (!CheckUICanPress(button))
        {
            return;
        }
        switch (button.name)
        {
            case "Button2":
                var IsUseGoods = CheckUseTimeGoods(0);
                if (!IsUseGoods)
                {
                    if (GlobalGameDate.Game_Crystal >= TimeGoodsPrice[0])
                    {
                        GlobalGameDate.Game_Crystal = (int)GlobalGameDate.Game_Crystal - TimeGoodsPrice[0];
                        GameTalkingData.getInstance().OnEvent("UseGolds", "GoldsNum", TimeGoodsPrice[0], "GoldsType", "购买限时流星");
                        GameNewYearGiftControler.CheckActOver_Pet5(TimeGoodsPrice[0]);
                        GlobalGameDate.GameTimeGood[0]++;
                        CheckUseTimeGoods(0);
                    }
                    else
                    {
                        result = 5;
                        mIsPaused = true;
                        gameGui.UI_SureBuy(base.gameObject, 50, "金币不足！是否购买？", 100, "UI_SureDialog_ResultOK", "UI_SureDialog_ResultCancel");
                    }
                }
                break;
            case "Button3":
                var IsUseGoods1 = CheckUseTimeGoods(1);
                if (!IsUseGoods1)
                {
                    if (GlobalGameDate.Game_Crystal >= TimeGoodsPrice[1])
                    {
                        GlobalGameDate.Game_Crystal = (int)GlobalGameDate.Game_Crystal - TimeGoodsPrice[1];
                        GameTalkingData.getInstance().OnEvent("UseGolds", "GoldsNum", TimeGoodsPrice[1], "GoldsType", "购买限时激光");
                        GameNewYearGiftControler.CheckActOver_Pet5(TimeGoodsPrice[1]);
                        GlobalGameDate.GameTimeGood[1]++;
                        CheckUseTimeGoods(1);
                    }
                    else
                    {
                        result = 5;
                        mIsPaused = true;
                        gameGui.UI_SureBuy(base.gameObject, 50, "金币不足！是否购买？", 100, "UI_SureDialog_ResultOK", "UI_SureDialog_ResultCancel");
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Entry for the paid-skill buttons and two info buttons. It first filters tutorial and
    /// non-playing states, then applies CheckUICanPress, then dispatches on the button's name.
    /// </summary>
    private void Button_Buy(GameObject button)
    {
        // Presses are only acted on during normal play: mPlayType 0, not game over, not paused and
        // not in the tutorial. Every other state returns below, except that tutorial presses can
        // advance TeachingStep.
        if (mPlayType != 0 || mIsGameOver != 0 || mIsPaused
            || GlobalGameDate.IsInTeaching)
        {
            if (GlobalGameDate.IsInTeaching)
            {
                // Each of these four tutorial lessons waits at TeachingStep 35 for one specific
                // button. The pairs are level 13 with "Button1", 12 with "Button2", 8 with
                // "Button3" and 6 with "Button4". The expected press moves to step 40 and closes
                // the prompt; presses on other buttons are swallowed.
                if (GlobalGameDate.GameLevel == 13 && GlobalGameDate.TeachingSaveStep == 95)
                {
                    if (GlobalGameDate.TeachingStep == 35 && button.name == "Button1")
                    {
                        GlobalGameDate.TeachingStep = 40;
                        TeachObj.TextShow.gameObject.SetActive(false);
                        TeachObj.Anim.gameObject.SetActive(false);
                        TeachObj.AnimBg.setPressState1();
                        TeachObj.SetAnimPressClose();
                    }
                    return;
                }
                if (GlobalGameDate.GameLevel == 12 && GlobalGameDate.TeachingSaveStep == 105)
                {
                    if (GlobalGameDate.TeachingStep == 35 && button.name == "Button2")
                    {
                        GlobalGameDate.TeachingStep = 40;
                        TeachObj.TextShow.gameObject.SetActive(false);
                        TeachObj.Anim.gameObject.SetActive(false);
                        TeachObj.AnimBg.setPressState1();
                        TeachObj.SetAnimPressClose();
                    }
                    return;
                }
                if (GlobalGameDate.GameLevel == 8 && GlobalGameDate.TeachingSaveStep == 120)
                {
                    if (GlobalGameDate.TeachingStep == 35 && button.name == "Button3")
                    {
                        GlobalGameDate.TeachingStep = 40;
                        TeachObj.TextShow.gameObject.SetActive(false);
                        TeachObj.Anim.gameObject.SetActive(false);
                        TeachObj.AnimBg.setPressState1();
                        TeachObj.SetAnimPressClose();
                    }
                    return;
                }
                if (GlobalGameDate.GameLevel == 6 && GlobalGameDate.TeachingSaveStep == 135)
                {
                    if (GlobalGameDate.TeachingStep == 35 && button.name == "Button4")
                    {
                        GlobalGameDate.TeachingStep = 40;
                        TeachObj.TextShow.gameObject.SetActive(false);
                        TeachObj.Anim.gameObject.SetActive(false);
                        TeachObj.AnimBg.setPressState1();
                        TeachObj.SetAnimPressClose();
                    }
                    return;
                }
                // In this lesson and the level 4 one below, any button press rewinds or advances
                // the step and puts the current tile back at its start. The button's name is not
                // checked.
                if (GlobalGameDate.GameLevel == 3 && GlobalGameDate.TeachingSaveStep == 6 && GlobalGameDate.TeachingStep == 40)
                {
                    GlobalGameDate.TeachingStep = 25;
                    ClearYushe();
                    // The column is computed with integer division. For example, with COURT_WIDTH
                    // 10 it is (10 - 5) / 2 + 1 = 3, at row 8.
                    mCurrentTile.setOffset((Court.COURT_WIDTH - 5) / 2 + 1, 8);
                    return;
                }
                if (GlobalGameDate.GameLevel == 4 && GlobalGameDate.TeachingSaveStep == 8 && GlobalGameDate.TeachingStep == 80)
                {
                    GlobalGameDate.TeachingStep = 85;
                    ClearYushe();
                    mCurrentTile.setOffset((Court.COURT_WIDTH - 5) / 2 + 1, 8);
                    return;
                }
                // Any other tutorial press only resets the guide animation when it is in its
                // normal clip.
                if (TeachObj != null && TeachObj.Anim.curAnimName == TeachObj.Anim.anim_normal)
                {
                    TeachObj.Anim.setNormalState1();
                }
            }
            return;
        }
        if (!CheckUICanPress(button))
        {
            return;
        }

        switch (button.name)
        {
            case "Button1":
                // PaySkillIndex 0 means no paid skill is active; while one is active, further
                // paid-skill presses are ignored. Each button n sets PaySkillIndex to n.
                if (PaySkillIndex == 0)
                {
                    // Owned stock is consumed immediately and saved before the skill plays out.
                    // Count_GoodsNum counts total uses.
                    if (GlobalGameDate.GameMoneyGood[0] > 0)
                    {
                        mIsPaused = true;
                        GlobalGameDate.GameMoneyGood[0]--;
                        GlobalGameDate.Count_GoodsNum++;
                        PaySkillIndex = 1;
                        // The skill's effect object is spawned under the board parent, kept in
                        // PayObj, and given ButtonType n + 1 (2 here) to select its variant.
                        GameObject tempPayObj = CreatObj(myResourcesManager.GetObj(LoadObjName[LoadObjName_PaySkill]),
                            250f, -750, 0, PaintParent);
                        PayObj = tempPayObj;
                        UIAnimationLockButton TempPayShow = tempPayObj.GetComponent<UIAnimationLockButton>();
                        TempPayShow.ButtonType = 2;
                        TempPayShow.setPressState();
                        GlobalGameDate.SaveGoods();
                        GoodMoneyNum[0].HpNumber = (int)GlobalGameDate.GameMoneyGood[0];
                        GoodMoneyNum[0].Init();
                        gameGui.gameMusicContronler.PlayEffectSound(GameMusicAudioContronler.EffectSound_RMBDaojuUse);
                        mCurrentTile.SetTileVisible(false);
                        ClearYushe();
                        // When VideoType is 1, each use is logged with its skill id and game time
                        // in VideoSkillList, and VideoSkillStep counts the entries.
                        if (VideoType == 1)
                        {
                            VideoSkillControler tempVideo = new VideoSkillControler();
                            tempVideo.SkillId = 1;
                            tempVideo.SkillTime = (float)gameManager.mGameTime;
                            VideoSkillList.Add(tempVideo);
                            VideoSkillStep++;
                        }
                        // Usage analytics are sent only while the player is low on crystals or
                        // gold, with limits that scale with BuyGoldTimes + 1. For example, with
                        // BuyGoldTimes 2, crystals at or below 3000 or gold at or below 750000
                        // send the event.
                        if ((int)GlobalGameDate.Game_Crystal <= 1000 * ((int)GlobalGameDate.BuyGoldTimes + 1) ||
                            (int)GlobalGameDate.Game_Gold <= 250000 * ((int)GlobalGameDate.BuyGoldTimes + 1))
                        {
                            GameTalkingData.getInstance().OnUse(
                                   GameReadyControler.CurGoodsShowName[6], 1);
                            GameTalkingData.getInstance().AddDic("GoodName",
                                    GameReadyControler.CurGoodsShowName[6]);
                            GameTalkingData.getInstance().AddDic("GoodNum", 1);
                            // The level label is chosen in a fixed order: a match label when
                            // GameMatch is positive, otherwise a mode label for GameMode 1,
                            // otherwise the level number.
                            if (GlobalGameDate.GameMatch > 0)
                            {
                                GameTalkingData.getInstance().AddDic("UseLevel",
                                    "宝石周赛");
                            }
                            else
                            {
                                if (GlobalGameDate.GameMode == 1)
                                {
                                    GameTalkingData.getInstance().AddDic("UseLevel", "闪电战");
                                }
                                else
                                {
                                    GameTalkingData.getInstance().AddDic("UseLevel",
                                        "第" + GlobalGameDate.GameLevel + "关");
                                }

                            }
                            GameTalkingData.getInstance().OnEvent("UseMoneyGood");
                        }
                    }
                    else
                    {
                        // With no stock the game pauses for a dialog. In the free build only a
                        // notice is shown and no result code is set; otherwise the code for this
                        // skill is set and its price from payPrece[6] is shown.
                        mIsPaused = true;
                        if (MiPayControler.PaySDKType_Free)
                        {
                            gameGui.UI_SureBuy(base.gameObject, 28, "亲！此版本为免费体验版，暂不支持充值哦！",
                         100, "UI_SureDialog_ResultOK", "UI_SureDialog_ResultCancel");
                            return;
                        }
                        // Code 1 tells the confirm handler to pay for pay table entry 6.
                        result = 1;
                        gameGui.UI_SureBuy(base.gameObject, 50,
                            "购买“地震技能”，价格" + MiPayControler.payPrece[6] + "元",
                          100, "UI_SureDialog_ResultOK", "UI_SureDialog_ResultCancel");
                    }
                }
                break;
            case "Button2":
                if (PaySkillIndex == 0)
                {
                    if (GlobalGameDate.GameMoneyGood[1] > 0)
                    {
                        mIsPaused = true;
                        GlobalGameDate.GameMoneyGood[1]--;
                        GlobalGameDate.Count_GoodsNum++;
                        PaySkillIndex = 2;
                        GameObject tempPayObj = CreatObj(myResourcesManager.GetObj(LoadObjName[LoadObjName_PaySkill]),
                            250f, -750, 0, PaintParent);
                        PayObj = tempPayObj;
                        UIAnimationLockButton TempPayShow = tempPayObj.GetComponent<UIAnimationLockButton>();
                        TempPayShow.ButtonType = 3;
                        TempPayShow.setPressState();
                        GlobalGameDate.SaveGoods();
                        GoodMoneyNum[1].HpNumber = (int)GlobalGameDate.GameMoneyGood[1];
                        GoodMoneyNum[1].Init();
                        gameGui.gameMusicContronler.PlayEffectSound(GameMusicAudioContronler.EffectSound_RMBDaojuUse);
                        mCurrentTile.SetTileVisible(false);
                        ClearYushe();
                        if (VideoType == 1)
                        {
                            VideoSkillControler tempVideo = new VideoSkillControler();
                            tempVideo.SkillId = 2;
                            tempVideo.SkillTime = (float)gameManager.mGameTime;
                            VideoSkillList.Add(tempVideo);
                            VideoSkillStep++;
                        }
                        if ((int)GlobalGameDate.Game_Crystal <= 1000 * ((int)GlobalGameDate.BuyGoldTimes + 1) ||
                            (int)GlobalGameDate.Game_Gold <= 250000 * ((int)GlobalGameDate.BuyGoldTimes + 1))
                        {
                            GameTalkingData.getInstance().OnUse(
                                   GameReadyControler.CurGoodsShowName[7], 1);
                            GameTalkingData.getInstance().AddDic("GoodName",
                                    GameReadyControler.CurGoodsShowName[7]);
                            GameTalkingData.getInstance().AddDic("GoodNum", 1);
                            if (GlobalGameDate.GameMatch > 0)
                            {
                                GameTalkingData.getInstance().AddDic("UseLevel",
                                    "宝石周赛");
                            }
                            else
                            {
                                if (GlobalGameDate.GameMode == 1)
                                {
                                    GameTalkingData.getInstance().AddDic("UseLevel", "闪电战");
                                }
                                else
                                {
                                    GameTalkingData.getInstance().AddDic("UseLevel",
                                        "第" + GlobalGameDate.GameLevel + "关");
                                }
                            }
                            GameTalkingData.getInstance().OnEvent("UseMoneyGood");
                        }
                    }
                    else
                    {
                        mIsPaused = true;
                        if (MiPayControler.PaySDKType_Free)
                        {
                            mIsPaused = true;
                            gameGui.UI_SureBuy(base.gameObject, 28, "亲！此版本为免费体验版，暂不支持充值哦！",
                          100, "UI_SureDialog_ResultOK", "UI_SureDialog_ResultCancel");
                            return;
                        }
                        result = 2;
                        gameGui.UI_SureBuy(base.gameObject, 50,
                            "购买“许愿技能”，价格" + MiPayControler.payPrece[7] + "元",
                          100, "UI_SureDialog_ResultOK", "UI_SureDialog_ResultCancel");
                    }
                }
                break;
            case "Button3":
                if (PaySkillIndex == 0)
                {
                    if (GlobalGameDate.GameMoneyGood[2] > 0)
                    {
                        mIsPaused = true;
                        GlobalGameDate.GameMoneyGood[2]--;
                        GlobalGameDate.Count_GoodsNum++;
                        PaySkillIndex = 3;
                        GameObject tempPayObj = CreatObj(myResourcesManager.GetObj(LoadObjName[LoadObjName_PaySkill]),
                            250f, -750, 0, PaintParent);
                        PayObj = tempPayObj;
                        UIAnimationLockButton TempPayShow = tempPayObj.GetComponent<UIAnimationLockButton>();
                        TempPayShow.ButtonType = 4;
                        TempPayShow.setPressState();
                        GlobalGameDate.SaveGoods();
                        GoodMoneyNum[2].HpNumber = (int)GlobalGameDate.GameMoneyGood[2];
                        GoodMoneyNum[2].Init();
                        gameGui.gameMusicContronler.PlayEffectSound(GameMusicAudioContronler.EffectSound_RMBDaojuUse);
                        mCurrentTile.SetTileVisible(false);
                        ClearYushe();
                        if (VideoType == 1)
                        {
                            VideoSkillControler tempVideo = new VideoSkillControler();
                            tempVideo.SkillId = 3;
                            tempVideo.SkillTime = (float)gameManager.mGameTime;
                            VideoSkillList.Add(tempVideo);
                            VideoSkillStep++;
                        }
                        if ((int)GlobalGameDate.Game_Crystal <= 1000 * ((int)GlobalGameDate.BuyGoldTimes + 1) ||
                        (int)GlobalGameDate.Game_Gold <= 250000 * ((int)GlobalGameDate.BuyGoldTimes + 1))
                        {
                            GameTalkingData.getInstance().OnUse(
                                   GameReadyControler.CurGoodsShowName[8], 1);
                            GameTalkingData.getInstance().AddDic("GoodName",
                                    GameReadyControler.CurGoodsShowName[8]);
                            GameTalkingData.getInstance().AddDic("GoodNum", 1);
                            if (GlobalGameDate.GameMatch > 0)
                            {
                                GameTalkingData.getInstance().AddDic("UseLevel",
                                    "宝石周赛");
                            }
                            else
                            {
                                if (GlobalGameDate.GameMode == 1)
                                {
                                    GameTalkingData.getInstance().AddDic("UseLevel", "闪电战");
                                }
                                else
                                {
                                    GameTalkingData.getInstance().AddDic("UseLevel",
                                        "第" + GlobalGameDate.GameLevel + "关");
                                }
                            }
                            GameTalkingData.getInstance().OnEvent("UseMoneyGood");
                        }
                    }
                    else
                    {
                        mIsPaused = true;
                        if (MiPayControler.PaySDKType_Free)
                        {
                            mIsPaused = true;
                            gameGui.UI_SureBuy(base.gameObject, 28, "亲！此版本为免费体验版，暂不支持充值哦！",
                          100, "UI_SureDialog_ResultOK", "UI_SureDialog_ResultCancel");
                            return;
                        }
                        result = 3;
                        gameGui.UI_SureBuy(base.gameObject, 50,
                            "购买“雪崩技能”，价格" + MiPayControler.payPrece[8] + "元",
                          100, "UI_SureDialog_ResultOK", "UI_SureDialog_ResultCancel");
                    }
                }
                break;
            case "Button4":
                // This skill also requires a non-zero GameOverType, which selects whether it adds
                // time or steps below.
                if (PaySkillIndex == 0 && gameManager.GameOverType != 0)
                {
                    if (GlobalGameDate.GameMoneyGood[3] > 0)
                    {
                        // Unlike buttons 1 to 3, the tile is hidden and the slot refreshed through
                        // CheckTimeGoodsNumShow(3) right away, so the add icon replaces the count
                        // as soon as stock hits 0.
                        mCurrentTile.SetTileVisible(false);
                        ClearYushe();
                        mIsPaused = true;
                        GlobalGameDate.GameMoneyGood[3]--;
                        GlobalGameDate.Count_GoodsNum++;
                        CheckTimeGoodsNumShow(3, true);
                        PaySkillIndex = 4;
                        // The button is hidden once stock reaches 0 unless gift flag 13 equals 2.
                        if ((int)GlobalGameDate.GameGiftsOpen[13] != 2
                            && (int)GlobalGameDate.GameMoneyGood[3] == 0)
                        {
                            GoodButtonAnim[3].gameObject.SetActive(false);
                        }
                        if (VideoType == 1)
                        {
                            VideoSkillControler tempVideo = new VideoSkillControler();
                            tempVideo.SkillId = 4;
                            tempVideo.SkillTime = (float)gameManager.mGameTime;
                            VideoSkillList.Add(tempVideo);
                            VideoSkillStep++;
                        }
                        // GameOverType 1 spawns the added-time effect and 2 spawns the added-steps
                        // effect on the GUI layer, stored in PayObj1. Any other non-zero type
                        // spawns nothing.
                        if (gameManager.GameOverType == 1)
                        {
                            GameObject tempPayObj1 = CreatObj(myResourcesManager.GetObj(LoadObjName[LoadObjName_PaySkill_Add25Time]),
                                0, 50, 1100, gameGui.GUIParent);
                            PayObj1 = tempPayObj1;
                        }
                        else if (gameManager.GameOverType == 2)
                        {
                            GameObject tempPayObj1 = CreatObj(myResourcesManager.GetObj(LoadObjName[LoadObjName_PaySkill_Add25Step]),
                                0, 50, 1100, gameGui.GUIParent);
                            PayObj1 = tempPayObj1;
                        }
                        if ((int)GlobalGameDate.Game_Crystal <= 1000 * ((int)GlobalGameDate.BuyGoldTimes + 1) ||
                            (int)GlobalGameDate.Game_Gold <= 250000 * ((int)GlobalGameDate.BuyGoldTimes + 1))
                        {
                            GameTalkingData.getInstance().OnUse(
                                   GameReadyControler.CurGoodsShowName[9], 1);
                            GameTalkingData.getInstance().AddDic("GoodName",
                                GameReadyControler.CurGoodsShowName[9]);
                            GameTalkingData.getInstance().AddDic("GoodNum", 1);
                            if (GlobalGameDate.GameMatch > 0)
                            {
                                GameTalkingData.getInstance().AddDic("UseLevel",
                                    "宝石周赛");
                            }
                            else
                            {
                                if (GlobalGameDate.GameMode == 1)
                                {
                                    GameTalkingData.getInstance().AddDic("UseLevel", "闪电战");
                                }
                                else
                                {
                                    GameTalkingData.getInstance().AddDic("UseLevel",
                                        "第" + GlobalGameDate.GameLevel + "关");
                                }
                            }
                            GameTalkingData.getInstance().OnEvent("UseMoneyGood");
                        }
                        // Here saving and the count refresh come after analytics, but they read
                        // the already-decremented stock, so the result matches the other buttons.
                        GlobalGameDate.SaveGoods();
                        GoodMoneyNum[3].HpNumber = (int)GlobalGameDate.GameMoneyGood[3];
                        GoodMoneyNum[3].Init();
                        gameGui.gameMusicContronler.PlayEffectSound(GameMusicAudioContronler.EffectSound_RMBDaojuUse);
                    }
                    else
                    {
                        mIsPaused = true;
                        if (MiPayControler.PaySDKType_Free)
                        {
                            mIsPaused = true;
                            gameGui.UI_SureBuy(base.gameObject, 28, "亲！此版本为免费体验版，暂不支持充值哦！",
                        100, "UI_SureDialog_ResultOK", "UI_SureDialog_ResultCancel");
                            return;
                        }
                        result = 4;
                        gameGui.UI_SureBuy(base.gameObject, 50,
                            "购买“增加25x3”，价格" + MiPayControler.payPrece[9] + "元",
                          100, "UI_SureDialog_ResultOK", "UI_SureDialog_ResultCancel");
                    }
                }

                break;

            // Opens the score-target popup from GUI prefab 27 and fills in the three score
            // thresholds from gameManager.
            case "ShowScoreAnim":
                GameObject obj11 = gameGui.CreateGUIPrefab(27);
                obj11.transform.localPosition = CTools.getVector3(-295, 462, 1100);
                GameTileControler objshow = obj11.GetComponent<GameTileControler>();
                objshow.TextShow.text = "=" + gameManager.GameFirstScore + "分";
                objshow.TextShow1.text = "=" + gameManager.GameSecondScore + "分";
                objshow.TextShowMore[0].text = "=" + gameManager.GameThirdScore + "分";
                break;
            // Opens GUI prefab 26 at ShowBeiji's x and y position, with z fixed at 1100.
            case "BeijiButton":
                {
                    GameObject obj = gameGui.CreateGUIPrefab(26);
                    obj.transform.localPosition = CTools.getVector3(ShowBeiji.transform.position.x, ShowBeiji.transform.position.y, 1100);
                    break;
                }
            default:
                break;

        }
    }

    /// <summary>
    /// Tutorial hold step: the current tile moves into hold slot 0 and the preview queue shifts
    /// forward. mNextTile3, the one in NextParent[2], becomes the current tile, and each preview
    /// moves up one slot.
    /// </summary>
    private void HoldTeach1()
    {
        mHoldTile1 = mCurrentTile;
        mHoldTile1.SetTileParent(HoldParent[0].gameObject.transform);
        mHoldTile1.InitPaint();
        // The order matters: each field is reassigned only after its old tile has been handed on,
        // so no tile reference is lost. mNextTile1 is not reassigned here.
        mCurrentTile = mNextTile3;
        mCurrentTile.SetTileParent(PaintParent);
        mNextTile3 = mNextTile2;
        mNextTile3.SetTileParent(NextParent[2]);
        mNextTile2 = mNextTile1;
        mNextTile2.SetTileParent(NextParent[1]);
        // After the shift, the new current tile is set up, and CheckYuShe updates the preview for
        // its new shape.
        SerCurrentTile1();
        InitCurrentTile();
        CheckYuShe();
        // Moves the tutorial to step 20 and shows the prompt and movement hint for the next
        // action. Analytics records step "23".
        GlobalGameDate.TeachingStep = 20;
        TeachObj.TextShow.text = "[520f0f]原本的[-][ff0000]L方块[-][520f0f]已经被[-][ff0000]HOLD[-][520f0f]。\n这样我们就可以先用[-][ff0000]I方块[-][520f0f]完成一次[-][ff0000]“三行消”[-][520f0f]任务。[-]";
        TeachObj.SetAnimBgCloseOpen(1);
        TeachObj.AnimPress.gameObject.SetActive(true);
        TeachObj.PetAnim.gameObject.SetActive(true);
        TeachObj.SetMoveUISprite(1500f,
            CTools.getVector3(0, 90, 0),
            CTools.getVector3(0, -470, 0),
            1500f);
        TeachObj.ClearAnimMove();
        TeachObj.Anim.gameObject.SetActive(false);
        TeachObj.Anim.transform.localPosition = CTools.getVector3(350, -470, 0);
        TeachObj.Anim.transform.localRotation = Quaternion.Euler(CTools.getVector3(0, 0, 0));
        GameTalkingData.getInstance().OnEvent("GameTeachStep", "TeachStep", "23");
    }

    /// <summary>
    /// Tutorial swap of the current tile with the held tile. The incoming tile takes the outgoing
    /// tile's board offset, so it appears where the other one was.
    /// </summary>
    private void HoldTeach2()
    {
        // The outgoing tile is kept in a local because mCurrentTile is overwritten before its
        // offset is read.
        TileShow hold = mCurrentTile;
        mCurrentTile = mHoldTile1;
        mCurrentTile.SetTileParent(PaintParent);
        mCurrentTile.setOffset(mCourt, hold.getOffsetX(), hold.getOffsetY());
        mHoldTile1 = hold;
        mHoldTile1.SetTileParent(HoldParent[0].gameObject.transform);

        CheckYuShe();
        // At step 80 the swap happens outside the tutorial overlay. The tutorial is re-entered
        // with a pause and a full appear animation, and the method returns before the lighter
        // prompt below.
        if (GlobalGameDate.TeachingStep == 80)
        {
            GlobalGameDate.TeachingStep = 105;
            isTeachPause = true;
            GlobalGameDate.IsInTeaching = true;
            TeachObj.gameObject.SetActive(true);
            TeachObj.TextShow.text = "[520f0f]干得好！\n再将I放置到[-][ff0000]缺口处[-][520f0f]。[-]";
            TeachObj.PetAnim.gameObject.SetActive(true);
            TeachObj.TextShow.gameObject.SetActive(false);
            TeachObj.SetAnimShowText(6);
            TeachObj.AnimBg.gameObject.SetActive(false);
            TeachObj.Anim.gameObject.SetActive(false);
            TeachObj.SetMoveUISprite(
                CTools.getVector3(0, 700, 0),
                CTools.getVector3(0, -700, 0),
                3000,
                CTools.getVector3(0, 450, 0),
                CTools.getVector3(0, -450, 0),
                3000);
            TeachObj.SetTeachAppear();
            return;
        }

        // In the other case the overlay is already up: the step moves to 105 and only the prompt,
        // hint and preview highlight are updated.
        GlobalGameDate.TeachingStep = 105;
        TeachObj.ClearAnimMove();
        TeachObj.TextShow.text = "[520f0f]点击放至[-][ff0000]缺口处[-][520f0f]！[-]";
        TeachObj.SetAnimBgCloseOpen(4);
        TeachObj.SetMoveUISprite(1500f,
            CTools.getVector3(0, 90, 0),
            CTools.getVector3(0, -470, 0),
            1500f);
        TeachObj.Anim.gameObject.SetActive(false);
        TeachObj.PetAnim.gameObject.SetActive(true);
        TeachObj.PetAnim.setPressState();
        // Highlights preview 1 for the player to tap, then analytics records step "26".
        SetYuSheTeach(1);
        GameTalkingData.getInstance().OnEvent("GameTeachStep", "TeachStep", "26");
    }
}
