/*
 * Drives the in-game controls: pausing, tap and hold handling for the rotate, move and drop
 * buttons, scripted tutorial steps, fly-in animations for granted items, and payment callbacks
 * that credit an item and then use one at once. The methods share controller state: mIsPaused and
 * mIsGamePaused for pause, PaySkillIndex for the active paid skill, PressDown and PressDownTime
 * for held buttons, and FlyObj, FlyObjTime and MoveNum for the fly-in queue. GetMoneyGoods fills
 * FlyObj with parked objects and sets MoveNum. UpdateFlyObjList, called repeatedly, starts them
 * one at a time, and each GetMoneyGoodsOK call counts one off. Tutorial progress is kept in
 * GlobalGameDate.TeachingStep and checked against GameLevel and TeachingSaveStep.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LitJson;
using CodeStage.AntiCheat.ObscuredTypes;

public partial class GameRunControler : MonoBehaviour
{
    /// <summary>
    /// Stops background music, disables clicks on this object's buttons, hides the falling tile,
    /// hides the time warning, destroys any ready-go object and calls ClearYushe. It then opens the
    /// pause panel. Both branches do the same teardown; only the first records a pause code in
    /// mIsGamePaused.
    /// </summary>
    private void ShowPause()
    {
        if (mIsGameOver != 0)
        {
        }
        // A zero mIsGamePaused means no pause code is recorded yet, so this entry sets one; a
        // nonzero code is kept unchanged while the panel is shown again.
        if (mIsGamePaused == 0)
        {
            gameGui.gameMusicContronler.BGMusicPause();
            CTools.SetButtonCanOnClick(gameObject, false);

            if (mCurrentTile != null)
            {
                mCurrentTile.SetTileVisible(false);
            }
            if (GameTimeWarnObj != null)
            {
                GameTimeWarnObj.gameObject.SetActive(false);
            }
            if (ReadyGoObj != null)
            {
                Destroy(ReadyGoObj);
            }
            ClearYushe();

            // Pause code choice: StartTimeShow of -2 gives 2, any other nonzero StartTimeShow
            // gives 3, and zero gives 2 or 1 depending on mIsPaused. For example, StartTimeShow 3
            // gives 3, and StartTimeShow 0 with mIsPaused false gives 1.
            if (StartTimeShow == -2)
            {
                mIsGamePaused = 2;
            }
            else if (StartTimeShow != 0)
            {
                mIsGamePaused = 3;
            }
            else
            {
                // mIsPaused is already true here when play was halted by something else, for
                // example a paid skill started in MiPayOK. Such a pause gets code 2 and this
                // method leaves the flag as it is.
                if (mIsPaused)
                {
                    mIsGamePaused = 2;
                }
                else
                {
                    // Only this branch claims mIsPaused itself, and code 1 marks that the flag was
                    // set by the pause.
                    mIsPaused = true;
                    mIsGamePaused = 1;
                }
            }
            // The panel is created first, and its GamePauseControler then gets this controller as
            // gameRun so it can call back. The prefab must carry that component, or GetComponent
            // returns null and the next line throws.
            GameObject temp = gameGui.ShowGamePause();
            GamePauseControler temp1 = temp.GetComponent<GamePauseControler>();
            temp1.gameRun = this;
        }
        else
        {
            gameGui.gameMusicContronler.BGMusicPause();
            CTools.SetButtonCanOnClick(gameObject, false);

            if (mCurrentTile != null)
            {
                mCurrentTile.SetTileVisible(false);
            }
            if (GameTimeWarnObj != null)
            {
                GameTimeWarnObj.gameObject.SetActive(false);
            }
            if (ReadyGoObj != null)
            {
                Destroy(ReadyGoObj);
            }
            ClearYushe();
            GameObject temp = gameGui.ShowGamePause();
            GamePauseControler temp1 = temp.GetComponent<GamePauseControler>();
            temp1.gameRun = this;

        }

    }

    /// <summary>
    /// Handles one tap. While IsInTeaching is set, only the button the current scripted step
    /// expects acts: it moves the tile, advances TeachingStep and repositions or hides the hint.
    /// Every tutorial path returns before normal input. Outside the tutorial, a tap is ignored when
    /// mPlayType is nonzero, a paid skill is active, the game is paused, a countdown is running, a
    /// long press is in progress, or CheckUICanPress rejects the button.
    /// </summary>
    private void Button_Rotate(GameObject button)
    {
        if (GlobalGameDate.IsInTeaching)
        {
            if (GlobalGameDate.GameLevel == 1 && GlobalGameDate.TeachingSaveStep == 0)
            {
                // Level 1 lesson: three Left taps in a row, at steps 20, 21 and 22, each move one
                // column and add one to the step. For example, the tap at step 22 makes it 23 and
                // moves the hint to the rotate button.
                if (GlobalGameDate.TeachingStep >= 20 && GlobalGameDate.TeachingStep <= 22 && button.name == "Left")
                {
                    GlobalGameDate.TeachingStep++;
                    moveLeft();
                    PressDown = 0;
                    gameGui.MiPay.SetVibrate(50);
                    TeachObj.ClearAnimMove();
                    // The hint is first put back on the Left button and only moved on once the
                    // step has reached 23, so the first two taps keep it in place.
                    TeachObj.Anim.transform.localPosition = CTools.getVector3(-187f, -654f, 0f);
                    if (GlobalGameDate.TeachingStep == 23)
                    {
                        TeachObj.Anim.transform.localPosition = CTools.getVector3(180f, -654f, 0f);
                    }

                }
                else if (GlobalGameDate.TeachingStep == 23 && (button.name == "RightRotate" || button.name == "TouchRightRotate"))
                {
                    GlobalGameDate.TeachingStep = 24;
                    rotate_right();
                    PressDown = 0;
                    gameGui.MiPay.SetVibrate(50);
                    TeachObj.Anim.transform.localPosition = CTools.getVector3(-187f, -654f, 0f);
                }
                else if (GlobalGameDate.TeachingStep == 24 && button.name == "Left")
                {
                    GlobalGameDate.TeachingStep = 25;
                    moveLeft();
                    PressDown = 0;
                    gameGui.MiPay.SetVibrate(50);
                    TeachObj.Anim.transform.localPosition = CTools.getVector3(355f, -475f, 0f);
                }
                else if (GlobalGameDate.TeachingStep == 25 && button.name == "FastDown")
                {
                    // The drop ends this lesson: the step jumps to 30 and isTeachPause is cleared
                    // so the game runs on.
                    GlobalGameDate.TeachingStep = 30;
                    fastDrop();
                    PressDown = 0;
                    gameGui.MiPay.SetVibrate(50);
                    TeachObj.Anim.gameObject.SetActive(false);
                    isTeachPause = false;
                }
                else if (GlobalGameDate.TeachingStep == 41)
                {
                    rotate_right();
                    GlobalGameDate.TeachingStep = 42;
                    TeachObj.Anim.gameObject.SetActive(false);
                    TeachObj.AnimBg.setPressState1();
                    TeachObj.SetAnimPressClose();
                }
                else
                {
                    if (TeachObj != null && TeachObj.Anim.curAnimName == TeachObj.Anim.anim_normal)
                    {
                        TeachObj.Anim.setNormalState1();
                    }
                }
            }
            else if (GlobalGameDate.GameLevel == 2 && GlobalGameDate.TeachingSaveStep == 5)
            {
                // Level 2 lesson: at step 40 any button rotates right and the step jumps straight
                // to 45.
                if (GlobalGameDate.TeachingStep == 40)
                {
                    rotate_right();
                    GlobalGameDate.TeachingStep = 45;
                    TeachObj.Anim.gameObject.SetActive(false);
                    TeachObj.AnimBg.setPressState1();
                    TeachObj.SetAnimPressClose();
                }
                else if (GlobalGameDate.TeachingStep == 20 && button.name == "FastDown")
                {
                }
                else
                {
                    if (TeachObj != null && TeachObj.Anim.curAnimName == TeachObj.Anim.anim_normal)
                    {
                        TeachObj.Anim.setNormalState1();
                    }
                }
            }
            else if (GlobalGameDate.GameLevel == 3 && GlobalGameDate.TeachingSaveStep == 6)
            {
                // Level 3 lesson: two Left taps take the step from 40 to 41 to 42. The hint moves
                // to the drop button only after the second tap.
                if (GlobalGameDate.TeachingStep >= 40 && GlobalGameDate.TeachingStep <= 41 && button.name == "Left")
                {
                    GlobalGameDate.TeachingStep++;
                    moveLeft();
                    PressDown = 0;
                    gameGui.MiPay.SetVibrate(50);
                    if (GlobalGameDate.TeachingStep == 42)
                    {
                        TeachObj.Anim.transform.localPosition = CTools.getVector3(350f, -470f, 0f);
                    }
                }
                // This is a separate if, not an else: after a Left tap reaches 42 the button is
                // still Left, so the else below also runs its hint check in the same call.
                if (GlobalGameDate.TeachingStep == 42 && button.name == "FastDown")
                {
                    GlobalGameDate.TeachingStep = 45;
                    fastDrop();
                    PressDown = 0;
                    gameGui.MiPay.SetVibrate(50);
                    TeachObj.Anim.gameObject.SetActive(false);
                    // Destroy takes effect at the end of the frame. Afterwards Unity's overloaded
                    // comparison reports TeachObj as null, which the TeachObj != null checks in
                    // later calls depend on.
                    Destroy(TeachObj.gameObject);
                    isTeachPause = false;
                }
                else
                {
                    if (TeachObj != null && TeachObj.Anim.curAnimName == TeachObj.Anim.anim_normal)
                    {
                        TeachObj.Anim.setNormalState1();
                    }
                }
            }
            else
            {
                // The level 4 block, the shared-lesson block and the level -1 block are checked
                // one after another. Only their successful actions return early, so a wrong tap
                // can call setNormalState1 more than once.
                if (GlobalGameDate.GameLevel == 4 && GlobalGameDate.TeachingSaveStep == 8)
                {
                    if (GlobalGameDate.TeachingStep == 30 && button.name == "FastDown")
                    {
                        fastDrop();
                        PressDown = 0;
                        gameGui.MiPay.SetVibrate(50);
                        TeachObj.Anim.gameObject.SetActive(false);
                        isTeachPause = false;
                        GlobalGameDate.TeachingStep = 35;
                        return;
                    }
                    else if (GlobalGameDate.TeachingStep == 80)
                    {
                        // At step 80 any button moves on to 85, clears via ClearYushe and places
                        // the tile at column (COURT_WIDTH - 5) / 2 + 1, row 8. With a width of 10,
                        // integer division gives 5 / 2 = 2, so the column is 3.
                        GlobalGameDate.TeachingStep = 85;
                        ClearYushe();
                        mCurrentTile.setOffset((Court.COURT_WIDTH - 5) / 2 + 1, 8);
                        return;
                    }
                    else
                    {
                        if (TeachObj != null && TeachObj.Anim.curAnimName == TeachObj.Anim.anim_normal)
                        {
                            TeachObj.Anim.setNormalState1();
                        }
                    }
                }
                // Six level and save-step pairs share one lesson: a FastDown tap at step 25 drops
                // the tile, resumes play and sets the step to 30.
                if ((GlobalGameDate.GameLevel == 11 && GlobalGameDate.TeachingSaveStep == 85) ||
                    (GlobalGameDate.GameLevel == 14 && GlobalGameDate.TeachingSaveStep == 100) ||
                    (GlobalGameDate.GameLevel == 18 && GlobalGameDate.TeachingSaveStep == 110) ||
                    (GlobalGameDate.GameLevel == 24 && GlobalGameDate.TeachingSaveStep == 130) ||
                    (GlobalGameDate.GameLevel == 28 && GlobalGameDate.TeachingSaveStep == 140) ||
                    (GlobalGameDate.GameLevel == 33 && GlobalGameDate.TeachingSaveStep == 150))
                {

                    if (GlobalGameDate.TeachingStep == 25 && button.name == "FastDown")
                    {

                        fastDrop();
                        PressDown = 0;
                        gameGui.MiPay.SetVibrate(50);
                        isTeachPause = false;
                        TeachObj.Anim.gameObject.SetActive(false);
                        GlobalGameDate.TeachingStep = 30;
                        return;
                    }
                    else
                    {
                        if (TeachObj != null && TeachObj.Anim.curAnimName == TeachObj.Anim.anim_normal)
                        {
                            TeachObj.Anim.setNormalState1();
                        }
                    }
                }
                // For level -1 at these listed steps with save step -1, the hint animation is left
                // untouched.
                if (GlobalGameDate.GameLevel == -1 && (
                    GlobalGameDate.TeachingStep == 35 ||
                    GlobalGameDate.TeachingStep == 40 ||
                    GlobalGameDate.TeachingStep == 91 ||
                    GlobalGameDate.TeachingStep == 92 ||
                    GlobalGameDate.TeachingStep == 135 ||
                    GlobalGameDate.TeachingStep == 140) &&
                    GlobalGameDate.TeachingSaveStep == -1)
                {

                }
                else
                {
                    if (TeachObj != null && TeachObj.Anim.curAnimName == TeachObj.Anim.anim_normal)
                    {
                        TeachObj.Anim.setNormalState1();
                    }

                }
            }
            // This return keeps every tutorial tap, matched or not, away from the normal control
            // switch below.
            return;
        }
        if (mPlayType != 0 || PaySkillIndex != 0 || GlobalGameDate.IsInTeaching || mIsPaused || StartTimeShow > 0 || isPressLong)
        {
            return;
        }
        if (!CheckUICanPress(button))
        {
            return;
        }
        if (!mIsPaused)
        {
            // Each action clears PressDown so that any held-button repeat set in
            // Button_RotatePress stops, and it vibrates for 50.
            switch (button.name)
            {
                case "TouchRightRotate":
                case "RightRotate":
                    // In the level -1 guided section with save step -1, rotation is ignored at
                    // steps 135 and 140, so only the buttons being taught respond.
                    if (GlobalGameDate.GameLevel == -1)
                    {
                        if (GlobalGameDate.TeachingStep == 135 || GlobalGameDate.TeachingStep == 140)
                        {
                            if (GlobalGameDate.TeachingSaveStep == -1)
                            {
                                return;
                            }
                        }
                    }
                    rotate_right();
                    PressDown = 0;
                    gameGui.MiPay.SetVibrate(50);
                    break;
                case "LeftRotate":
                    if (GlobalGameDate.GameLevel == -1)
                    {
                        if (GlobalGameDate.TeachingStep == 135 || GlobalGameDate.TeachingStep == 140)
                        {
                            if (GlobalGameDate.TeachingSaveStep == -1)
                            {
                                return;
                            }
                        }
                    }
                    rotate_left();
                    PressDown = 0;
                    gameGui.MiPay.SetVibrate(50);
                    break;
                case "Left":
                    // At step 140 only the drop is allowed, so a Left tap returns here without
                    // moving.
                    if (GlobalGameDate.GameLevel == -1 && GlobalGameDate.TeachingStep == 140 && GlobalGameDate.TeachingSaveStep == -1)
                    {
                        return;
                    }
                    if (GlobalGameDate.GameLevel == -1 && GlobalGameDate.TeachingStep == 135 && GlobalGameDate.TeachingSaveStep == -1)
                    {
                        // At step 135 PressLeft counts Left taps. Only the second tap sets step
                        // 140, shows the drop instruction and moves the hint to the drop button;
                        // later Left taps are stopped by the check above.
                        PressLeft++;
                        if (PressLeft == 2)
                        {
                            GlobalGameDate.TeachingStep = 140;
                            TeachObj.TextShow.text = "点击快速下落按钮，将方块放入目标位置";
                            TeachObj.Anim.gameObject.SetActive(true);
                            TeachObj.Anim.transform.localPosition = CTools.getVector3(359f, -657f, 0f);
                        }
                    }
                    moveLeft();
                    PressDown = 0;
                    gameGui.MiPay.SetVibrate(50);
                    break;
                case "Right":
                    if (GlobalGameDate.GameLevel == -1)
                    {
                        if (GlobalGameDate.TeachingStep == 135 || GlobalGameDate.TeachingStep == 140)
                        {
                            if (GlobalGameDate.TeachingSaveStep == -1)
                            {
                                return;
                            }
                        }
                    }
                    moveRight();
                    PressDown = 0;
                    gameGui.MiPay.SetVibrate(50);
                    break;
                case "FastDown":
                    // At step 135 the drop is blocked until the two Left taps are done. At step
                    // 140 it completes the guided section.
                    if (GlobalGameDate.GameLevel == -1 && GlobalGameDate.TeachingStep == 135 && GlobalGameDate.TeachingSaveStep == -1)
                    {
                        return;
                    }
                    if (GlobalGameDate.GameLevel == -1 && GlobalGameDate.TeachingStep == 140 && GlobalGameDate.TeachingSaveStep == -1)
                    {
                        GlobalGameDate.TeachingStep = 145;
                        // The hint's bg1 and Anim children are switched on while their parent
                        // TeachObj is switched off. They stay invisible until the parent is
                        // activated again, and then show without further setup.
                        TeachObj.bg1.gameObject.SetActive(true);
                        TeachObj.Anim.gameObject.SetActive(true);
                        TeachObj.gameObject.SetActive(false);
                        // Clearing IsInTeaching sends every later tap through the normal path
                        // instead of the tutorial branch above.
                        GlobalGameDate.IsInTeaching = false;
                    }
                    PressDown = 0;
                    fastDrop();
                    gameGui.MiPay.SetVibrate(50);
                    break;
                // Down has no tutorial guard and works at every level -1 step.
                case "Down":
                    moveDown();
                    PressDown = 0;
                    gameGui.MiPay.SetVibrate(50);
                    break;
            }
        }
    }
    /// <summary>
    /// 按下与抬起时运行，用于PC操作
    /// </summary>
    /// <param name="button"></param>
    /// <param name="press"></param>
    private void Button_RotatePress(GameObject button, bool press)
    {
        // A press first runs the full tap logic in Button_Rotate; a release skips it and only
        // updates hold state and sprites below.
        if (press)
        {
            Button_Rotate(button);
        }
        // During the tutorial no hold state is recorded. Level 4 step 80 moves on once: a press is
        // handled by Button_Rotate, which sets 85 first, so this branch acts when the step is
        // still 80 on release.
        if (GlobalGameDate.IsInTeaching)
        {
            if (GlobalGameDate.GameLevel == 4 && GlobalGameDate.TeachingSaveStep == 8 && GlobalGameDate.TeachingStep == 80)
            {
                GlobalGameDate.TeachingStep = 85;
                ClearYushe();
                mCurrentTile.setOffset((Court.COURT_WIDTH - 5) / 2 + 1, 8);
            }
            else
            {
                if (TeachObj != null && TeachObj.Anim.curAnimName == TeachObj.Anim.anim_normal)
                {
                }
            }
            return;
        }
        // Holds are gated by CheckUICanPressOnMode, a different check from the CheckUICanPress
        // used for taps.
        if (!CheckUICanPressOnMode(button))
        {
            return;
        }
        if (!mIsPaused)
        {
            switch (button.name)
            {
                // Holding sets PressDown to a direction code (3 down, 1 left, 2 right) with
                // PressDownTime 0.2; releasing zeroes both. RotateButtonBg indexes are 0 rotate, 2
                // left, 3 right, 4 down and 5 fast down, with sprite suffix 2 for pressed and 1
                // for released.
                case "Down":
                    if (press)
                    {
                        PressDownTime = 0.2f;
                        PressDown = 3;
                        RotateButtonBg[4].spriteName = "GameRun_down2";
                    }
                    else
                    {
                        PressDownTime = 0f;
                        PressDown = 0;
                        RotateButtonBg[4].spriteName = "GameRun_down1";
                    }
                    break;
                case "Left":
                    if (press)
                    {
                        PressDownTime = 0.2f;
                        PressDown = 1;
                        RotateButtonBg[2].spriteName = "GameRun_left2";
                    }
                    else
                    {
                        PressDownTime = 0f;
                        PressDown = 0;
                        RotateButtonBg[2].spriteName = "GameRun_left1";
                    }
                    break;
                case "Right":
                    if (press)
                    {
                        PressDownTime = 0.2f;
                        PressDown = 2;
                        RotateButtonBg[3].spriteName = "GameRun_right2";
                    }
                    else
                    {
                        PressDownTime = 0f;
                        PressDown = 0;
                        RotateButtonBg[3].spriteName = "GameRun_right1";
                    }
                    break;
                // Rotation and the fast drop get only the sprite swap; they set no PressDown code,
                // so holding them does not repeat.
                case "TouchRightRotate":
                case "RightRotate":
                    if (press)
                    {
                        RotateButtonBg[0].spriteName = "GameRun_rotate2";
                    }
                    else
                    {
                        RotateButtonBg[0].spriteName = "GameRun_rotate1";
                    }
                    break;
                case "FastDown":

                    if (press)
                    {
                        RotateButtonBg[5].spriteName = "GameRun_fastdown2";
                    }
                    else
                    {
                        RotateButtonBg[5].spriteName = "GameRun_fastdown1";
                    }
                    break;
                // Any other button name clears the direction code but sets PressDownTime to 0.2.
                default:
                    PressDownTime = 0.2f;
                    PressDown = 0;
                    break;
            }
        }
    }
    /// <summary>
    /// Puts every control background back to its base name plus "1", the same released suffix used
    /// above. RotateButtonBgSprite must have at least as many entries as RotateButtonBg.
    /// </summary>
    private void ResetRotateButton()
    {
        for (int k = 0; k < RotateButtonBg.Length; k++)
        {
            RotateButtonBg[k].spriteName = RotateButtonBgSprite[k] + "1";
        }
    }

    /// <summary>
    /// Each call counts one arrived item off MoveNum. Only the call that brings it to exactly zero
    /// can advance the listed tutorial lessons from step 20 to 25. For example, after GetMoneyGoods
    /// with Num 3, the third call does this; extra calls take MoveNum below zero and do not trigger
    /// it again.
    /// </summary>
    public void GetMoneyGoodsOK()
    {
        MoveNum--;

        if (MoveNum == 0)
        {
            if ((GlobalGameDate.GameLevel == 13 && GlobalGameDate.TeachingSaveStep == 95) ||
                (GlobalGameDate.GameLevel == 12 && GlobalGameDate.TeachingSaveStep == 105) ||
                (GlobalGameDate.GameLevel == 8 && GlobalGameDate.TeachingSaveStep == 120) ||
                (GlobalGameDate.GameLevel == 6 && GlobalGameDate.TeachingSaveStep == 135))
            {
                if (GlobalGameDate.TeachingStep == 20)
                {
                    GlobalGameDate.TeachingStep = 25;
                }
            }
        }
    }
    /// <summary>
    /// Index 物品种类
    /// number 个数
    /// </summary>
    /// <param name="Index"></param>
    /// <param name="Num"></param>
    public void GetMoneyGoods(int Index, int Num)
    {
        // Clearing mIsPaused lets play go on while the granted items fly to their buttons.
        mIsPaused = false;

        // The counter is refreshed from the stored stock when the items are granted, not when each
        // animation arrives.
        GoodMoneyNum[Index].HpNumber = (int)GlobalGameDate.GameMoneyGood[Index];
        GoodMoneyNum[Index].Init();

        // MoveNum is reset rather than added to, so a new grant replaces any count still pending
        // from an earlier one.
        MoveNum = (int)Num;

        for (int k = 0; k < Num; k++)
        {
            // One half-scale object per item is created at depth 1100 under GUIParent. Its
            // ButtonType is Index + 2, the same mapping MiPayOK uses, where item 0 is type 2.
            GameObject temNew = CreatObj(myResourcesManager.GetObj(LoadObjName[LoadObjName_PaySkill]), 0, 0, 1100, gameGui.GUIParent);
            temNew.transform.localScale = CTools.getVector3(0.5f, 0.5f, 1f);
            UIAnimationLockButton UIbuttonTem = temNew.GetComponent<UIAnimationLockButton>();
            UIbuttonTem.ButtonType = Index + 2;
            UIbuttonTem.setNormalState();

            MoveObject MoveSkill = temNew.GetComponent<MoveObject>();
            MoveSkill.Destination = GoodButtonAnim[Index].gameObject.transform;
            // The flight ends 40 units above the item's button, while Destination still points at
            // the button itself.
            MoveSkill.SetVector(CTools.getVector3(GoodButtonAnim[Index].gameObject.transform.position.x, GoodButtonAnim[Index].gameObject.transform.position.y + 40, 1100));
            MoveSkill.MoveType = -1;
            // Objects start parked with isMove false; UpdateFlyObjList releases them in order from
            // the front of FlyObj.
            MoveSkill.isMove = false;
            FlyObj.Add(MoveSkill);
        }
    }

    /// <summary>
    /// Meant to run each frame. When the timer is at or below zero it starts the first queued
    /// object, removes it and rearms the timer at 0.2 seconds, so a batch spreads out about 0.2
    /// seconds apart. For example, a timer of 0 releases at once and drops to 0.2 minus the frame
    /// time. An empty list resets the timer to 0 so the next batch starts at once.
    /// </summary>
    public void UpdateFlyObjList()
    {
        //根据时间判断FlyObj是否移动
        if (FlyObj.Count > 0)
        {
            if (FlyObjTime <= 0)
            {
                FlyObjTime = 0.2f;
                FlyObj[0].isMove = true;
                FlyObj.Remove(FlyObj[0]);
            }
            FlyObjTime -= UnityEngine.Time.deltaTime;
        }
        else
        {
            FlyObjTime = 0;
        }
    }

    #region 支付SDK

    /// <summary>
    /// Each of these four entry points stores its own pay code in codeNumber and passes it to
    /// MiPayOK.
    /// </summary>
    void MiPayOKS()
    {
        codeNumber = "BP00000007";
        MiPayOK(codeNumber);
    }
    void MiPayOKE()
    {
        codeNumber = "BP00000008";
        MiPayOK(codeNumber);
    }
    void MiPayOKN()
    {
        codeNumber = "BP00000009";
        MiPayOK(codeNumber);
    }
    void MiPayOKT()
    {
        codeNumber = "BP00000010";
        MiPayOK(codeNumber);
    }
    /// <summary>
    /// Maps the pay code to item index 0 to 3, turns box colliders back on, adds three to that
    /// item's stock, and then tries to use one item straight away. An unrecognised code credits
    /// nothing but leaves Index at 0, so the item-0 use attempt below still runs against existing
    /// stock.
    /// </summary>
    void MiPayOK(string paycode)
    {


        int Index = 0;
        if (paycode.Equals("BP00000007"))
        {
            Index = 0;
            CTools.SetBoxCollider(gameObject, true);
            // The obscured value is read as int, increased and wrapped back. For example, a stock
            // of 2 becomes 5.
            GlobalGameDate.GameMoneyGood[Index] = (ObscuredInt)(((int)GlobalGameDate.GameMoneyGood[Index]) + 3);
            Debug.Log("payCode7 成功");
        }
        else if (paycode.Equals("BP00000008"))
        {
            Index = 1;
            CTools.SetBoxCollider(gameObject, true);
            GlobalGameDate.GameMoneyGood[Index] = (ObscuredInt)(((int)GlobalGameDate.GameMoneyGood[Index]) + 3);
            Debug.Log("payCode8 成功");
        }
        else if (paycode.Equals("BP00000009"))
        {
            Index = 2;
            CTools.SetBoxCollider(gameObject, true);
            GlobalGameDate.GameMoneyGood[Index] = (ObscuredInt)(((int)GlobalGameDate.GameMoneyGood[Index]) + 3);
            Debug.Log("payCode9 成功");
        }
        else if (paycode.Equals("BP00000010"))
        {
            Index = 3;
            CTools.SetBoxCollider(gameObject, true);
            GlobalGameDate.GameMoneyGood[Index] = (ObscuredInt)(((int)GlobalGameDate.GameMoneyGood[Index]) + 3);
            Debug.Log("payCode10 成功");

            // Only item 3 refreshes its time-goods display here, before the use attempt, which
            // refreshes it again after taking one.
            CheckTimeGoodsNumShow(Index, true);
        }


        // A use needs PaySkillIndex at 0, so only one paid skill runs at a time, and stock above
        // zero. It pauses play, takes one item, counts it in Count_GoodsNum and sets PaySkillIndex
        // to the index plus one.
        switch (Index)
        {
            case 0:
                if (PaySkillIndex == 0 && (int)GlobalGameDate.GameMoneyGood[0] > 0)
                {
                    mIsPaused = true;
                    GlobalGameDate.GameMoneyGood[0]--;
                    GlobalGameDate.Count_GoodsNum++;
                    PaySkillIndex = 1;
                    // The skill object is placed at (250, -750) under PaintParent and kept in
                    // PayObj. It is shown pressed with ButtonType 2.
                    GameObject temNew = CreatObj(myResourcesManager.GetObj(LoadObjName[LoadObjName_PaySkill]), 250, -750, 0, PaintParent);
                    PayObj = temNew;
                    UIAnimationLockButton UIbuttonTem = temNew.GetComponent<UIAnimationLockButton>();
                    UIbuttonTem.ButtonType = 2;
                    UIbuttonTem.setPressState();
                    GlobalGameDate.SaveGoods();
                    GoodMoneyNum[0].HpNumber = (int)GlobalGameDate.GameMoneyGood[0];
                    GoodMoneyNum[0].Init();
                    gameGui.gameMusicContronler.PlayEffectSound(GameMusicAudioContronler.EffectSound_RMBDaojuUse);
                    mCurrentTile.SetTileVisible(false);
                    ClearYushe();

                    // The use is reported only while crystal is at most 1000 × (BuyGoldTimes + 1)
                    // or gold is at most 250000 × (BuyGoldTimes + 1). For example, with
                    // BuyGoldTimes 1 the limits are 2000 crystal and 500000 gold.
                    if ((int)GlobalGameDate.Game_Crystal <= 1000 * ((int)GlobalGameDate.BuyGoldTimes + 1) ||
                        (int)GlobalGameDate.Game_Gold <= 250000 * ((int)GlobalGameDate.BuyGoldTimes + 1))
                    {
                        // The reported name for item index i is CurGoodsShowName[6 + i].
                        GameTalkingData.getInstance().OnUse(GameReadyControler.CurGoodsShowName[6], 1);
                        GameTalkingData.getInstance().AddDic("GoodName", GameReadyControler.CurGoodsShowName[6]);
                        GameTalkingData.getInstance().AddDic("GoodNum", 1);
                        // The UseLevel label is the match label when GameMatch is above zero, else
                        // the mode-1 label when GameMode is 1, else the level number written as
                        // 第N关.
                        if (GlobalGameDate.GameMatch > 0)
                        {
                            GameTalkingData.getInstance().AddDic("UseLevel", "宝石周赛");
                        }
                        else if (GlobalGameDate.GameMode == 1)
                        {
                            GameTalkingData.getInstance().AddDic("UseLevel", "闪电战");
                        }
                        else
                        {
                            GameTalkingData.getInstance().AddDic("UseLevel", "第" + GlobalGameDate.GameLevel + "关");
                        }
                        GameTalkingData.getInstance().OnEvent("UseMoneyGood");
                    }

                }
                break;
            // Same steps as item 0 for item 1, with PaySkillIndex 2, ButtonType 3 and report name
            // index 7.
            case 1:
                if (PaySkillIndex == 0 && (int)GlobalGameDate.GameMoneyGood[1] > 0)
                {
                    mIsPaused = true;
                    GlobalGameDate.GameMoneyGood[1]--;
                    GlobalGameDate.Count_GoodsNum++;
                    PaySkillIndex = 2;
                    GameObject temNew = CreatObj(myResourcesManager.GetObj(LoadObjName[LoadObjName_PaySkill]), 250, -750, 0, PaintParent);
                    PayObj = temNew;
                    UIAnimationLockButton UIbuttonTem = temNew.GetComponent<UIAnimationLockButton>();
                    UIbuttonTem.ButtonType = 3;
                    UIbuttonTem.setPressState();
                    GlobalGameDate.SaveGoods();
                    GoodMoneyNum[1].HpNumber = (int)GlobalGameDate.GameMoneyGood[1];
                    GoodMoneyNum[1].Init();
                    gameGui.gameMusicContronler.PlayEffectSound(GameMusicAudioContronler.EffectSound_RMBDaojuUse);
                    mCurrentTile.SetTileVisible(false);
                    ClearYushe();

                    if ((int)GlobalGameDate.Game_Crystal <= 1000 * ((int)GlobalGameDate.BuyGoldTimes + 1) ||
                        (int)GlobalGameDate.Game_Gold <= 250000 * ((int)GlobalGameDate.BuyGoldTimes + 1))
                    {
                        GameTalkingData.getInstance().OnUse(GameReadyControler.CurGoodsShowName[7], 1);
                        GameTalkingData.getInstance().AddDic("GoodName", GameReadyControler.CurGoodsShowName[7]);
                        GameTalkingData.getInstance().AddDic("GoodNum", 1);
                        if (GlobalGameDate.GameMatch > 0)
                        {
                            GameTalkingData.getInstance().AddDic("UseLevel", "宝石周赛");
                        }
                        else if (GlobalGameDate.GameMode == 1)
                        {
                            GameTalkingData.getInstance().AddDic("UseLevel", "闪电战");
                        }
                        else
                        {
                            GameTalkingData.getInstance().AddDic("UseLevel", "第" + GlobalGameDate.GameLevel + "关");
                        }
                        GameTalkingData.getInstance().OnEvent("UseMoneyGood");
                    }
                }
                break;
            // Same steps as item 0 for item 2, with PaySkillIndex 3, ButtonType 4 and report name
            // index 8.
            case 2:
                if (PaySkillIndex == 0 && (int)GlobalGameDate.GameMoneyGood[2] > 0)
                {
                    mIsPaused = true;
                    GlobalGameDate.GameMoneyGood[2]--;
                    GlobalGameDate.Count_GoodsNum++;
                    PaySkillIndex = 3;
                    GameObject temNew = CreatObj(myResourcesManager.GetObj(LoadObjName[LoadObjName_PaySkill]), 250, -750, 0, PaintParent);
                    PayObj = temNew;
                    UIAnimationLockButton UIbuttonTem = temNew.GetComponent<UIAnimationLockButton>();
                    UIbuttonTem.ButtonType = 4;
                    UIbuttonTem.setPressState();
                    GlobalGameDate.SaveGoods();
                    GoodMoneyNum[2].HpNumber = (int)GlobalGameDate.GameMoneyGood[2];
                    GoodMoneyNum[2].Init();
                    gameGui.gameMusicContronler.PlayEffectSound(GameMusicAudioContronler.EffectSound_RMBDaojuUse);
                    mCurrentTile.SetTileVisible(false);
                    ClearYushe();

                    if ((int)GlobalGameDate.Game_Crystal <= 1000 * ((int)GlobalGameDate.BuyGoldTimes + 1) ||
                        (int)GlobalGameDate.Game_Gold <= 250000 * ((int)GlobalGameDate.BuyGoldTimes + 1))
                    {
                        GameTalkingData.getInstance().OnUse(GameReadyControler.CurGoodsShowName[8], 1);
                        GameTalkingData.getInstance().AddDic("GoodName", GameReadyControler.CurGoodsShowName[8]);
                        GameTalkingData.getInstance().AddDic("GoodNum", 1);
                        if (GlobalGameDate.GameMatch > 0)
                        {
                            GameTalkingData.getInstance().AddDic("UseLevel", "宝石周赛");
                        }
                        else if (GlobalGameDate.GameMode == 1)
                        {
                            GameTalkingData.getInstance().AddDic("UseLevel", "闪电战");
                        }
                        else
                        {
                            GameTalkingData.getInstance().AddDic("UseLevel", "第" + GlobalGameDate.GameLevel + "关");
                        }
                        GameTalkingData.getInstance().OnEvent("UseMoneyGood");
                    }
                }
                break;
            case 3:
                // Item 3 is also used only when gameManager.GameOverType is nonzero. Type 1
                // creates the Add25Time object and type 2 the Add25Step object, both at (0, 50)
                // depth 1100 under GUIParent and kept in PayObj1. Any other nonzero type still
                // uses an item without creating an object.
                if (PaySkillIndex == 0 && gameManager.GameOverType != 0 && (int)GlobalGameDate.GameMoneyGood[3] > 0)
                {
                    mCurrentTile.SetTileVisible(false);
                    ClearYushe();
                    mIsPaused = true;
                    GlobalGameDate.GameMoneyGood[3]--;
                    GlobalGameDate.Count_GoodsNum++;
                    CheckTimeGoodsNumShow(3, true);
                    PaySkillIndex = 4;
                    if (gameManager.GameOverType == 1)
                    {
                        GameObject temNew = CreatObj(myResourcesManager.GetObj(LoadObjName[LoadObjName_PaySkill_Add25Time]), 0, 50, 1100, gameGui.GUIParent);
                        PayObj1 = temNew;
                    }
                    else if (gameManager.GameOverType == 2)
                    {
                        GameObject temNew = CreatObj(myResourcesManager.GetObj(LoadObjName[LoadObjName_PaySkill_Add25Step]), 0, 50, 1100, gameGui.GUIParent);
                        PayObj1 = temNew;
                    }

                    if ((int)GlobalGameDate.Game_Crystal <= 1000 * ((int)GlobalGameDate.BuyGoldTimes + 1) ||
                        (int)GlobalGameDate.Game_Gold <= 250000 * ((int)GlobalGameDate.BuyGoldTimes + 1))
                    {
                        GameTalkingData.getInstance().OnUse(GameReadyControler.CurGoodsShowName[9], 1);
                        GameTalkingData.getInstance().AddDic("GoodName", GameReadyControler.CurGoodsShowName[9]);
                        GameTalkingData.getInstance().AddDic("GoodNum", 1);
                        if (GlobalGameDate.GameMatch > 0)
                        {
                            GameTalkingData.getInstance().AddDic("UseLevel", "宝石周赛");
                        }
                        else if (GlobalGameDate.GameMode == 1)
                        {
                            GameTalkingData.getInstance().AddDic("UseLevel", "闪电战");
                        }
                        else
                        {
                            GameTalkingData.getInstance().AddDic("UseLevel", "第" + GlobalGameDate.GameLevel + "关");
                        }
                        GameTalkingData.getInstance().OnEvent("UseMoneyGood");
                    }

                    // Saving, the counter refresh and the sound come after the report here, where
                    // items 0 to 2 do them before it.
                    GlobalGameDate.SaveGoods();
                    GoodMoneyNum[3].HpNumber = (int)GlobalGameDate.GameMoneyGood[3];
                    GoodMoneyNum[3].Init();
                    gameGui.gameMusicContronler.PlayEffectSound(GameMusicAudioContronler.EffectSound_RMBDaojuUse);
                }
                break;
        }
    }

    /// <summary>
    /// A failed payment only resumes play and turns colliders back on. Stock and PaySkillIndex stay
    /// unchanged, and the pay code is not used.
    /// </summary>
    void MiPayFail(string paycode)
    {
        Debug.Log("payCode7  payCode8 payCode9 payCode10 失败");
        mIsPaused = false;
        CTools.SetBoxCollider(gameObject, true);
    }
    #endregion

}
