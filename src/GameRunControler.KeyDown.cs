/*
 * Routes one touch or key press for the block-dropping game through tutorial steps, an end-of-run
 * bonus and normal piece control, in that order. The first part checks pairs of GameLevel and
 * save-step values in GlobalGameDate; when TeachingStep matches, it advances the step, drives
 * TeachObj's animations and usually returns, so the press does nothing else. A press that no
 * tutorial step takes is next checked against the game-over states for a one-time bonus. Otherwise
 * the press is raycast through the UI camera: GUI-layer hits are dropped, YuShe-layer tile hits
 * drop a piece along a path, and anything else is read as a keyCode. State is shared through
 * static GlobalGameDate fields and the instance fields PressLeft, isTeachPause and mIsGameOver.
 */
using UnityEngine;

public partial class GameRunControler : MonoBehaviour
{
    /// <summary>
    /// Handles one press at screen position pos. From the final switch, keyCode 0 rotates left, 1
    /// rotates right, 2 moves down, 3 moves left, 4 moves right, 5 fast-drops and 6 holds; -1
    /// rotates right only under the Game_Operation checks near the end. ischeck gates both
    /// raycasts: when it is false, no tile hit is possible and the press goes straight to keyCode
    /// handling.
    /// </summary>
    public void onKeyDown(Vector3 pos, int keyCode, bool ischeck)
    {
        // This block has no return, so after moving m_TeachStep from 2 to 3 and hiding the
        // teaching prompt, the same press still runs through every check below.
        if (m_TeachInvincible && GlobalGameDate.IsInTeaching && m_TeachStep == 2)
        {
            m_TeachStep = 3;
            m_TeachObj.TextShow.gameObject.SetActive(false);
            m_TeachObj.AnimBg.setPressState1();
            m_TeachObj.SetAnimPressClose();
            m_TeachObj.SetTeachDisAppear();
        }

        // Tutorial with GameLevel -1. Only steps 3, 80, 65 and 159 take the press here. Other
        // steps fall through, and taps on YuShe tiles for this tutorial are handled in the raycast
        // section further down.
        if (GlobalGameDate.GameLevel == -1 && GlobalGameDate.IsInTeaching && GlobalGameDate.TeachingSaveStep == -1)
        {
            if (GlobalGameDate.TeachingStep == 3)
            {
                // Step 3 jumps to 5 and resumes the tutorial. SetYuSheTeach(1) runs after
                // CheckYuShe, so the YuShe tiles are refreshed before the first one is marked for
                // teaching.
                GlobalGameDate.TeachingStep = 5;

                SetTeachContinue();
                TeachObj.SetAnimBgCloseOpen(1);
                TeachObj.Anim.gameObject.SetActive(true);

                // The current tile is set up again only when CheckTileVisible reports it hidden.
                // The same guard is repeated at steps 80 and in the main-menu tutorial before each
                // CheckYuShe call.
                if (!mCurrentTile.CheckTileVisible())
                {
                    InitCurrentTile();
                }

                CheckYuShe();
                SetYuSheTeach(1);
                return;
            }
            else if (GlobalGameDate.TeachingStep == 80)
            {
                TeachObj.Anim.gameObject.SetActive(true);

                TeachObj.Anim.setNormalState();
                // Moves the hint animation to a fixed local point before step 85. At step 85, the
                // YuShe-tap section below waits for tile 1.
                TeachObj.Anim.transform.localPosition = CTools.getVector3(256f, -321, 0.0f);

                GlobalGameDate.TeachingStep = 85;
                TeachObj.SetAnimPressClose();

                if (!mCurrentTile.CheckTileVisible())
                {
                    InitCurrentTile();
                }

                CheckYuShe();
                return;
            }
            else if (GlobalGameDate.TeachingStep == 65)
            {
                // Only the first press at step 65 advances to 154, because PressLeft is raised to
                // 1. Later presses at 65 are still taken by the return and do nothing.
                if (PressLeft == 0)
                {
                    PressLeft++;

                    GlobalGameDate.TeachingStep = 154;
                    TeachObj.SetAnimPressClose();
                    TeachObj.SetTeachDisAppear();
                }

                return;
            }
            else if (GlobalGameDate.TeachingStep == 159)
            {
                // Every press at step 159 is taken and ignored.
                return;
            }
        }
        else if (GlobalGameDate.GameLevel == 2 && GlobalGameDate.TeachingSaveStep == 5)
        {
            // Level 2 tutorial: one press moves step 5 to 10. It shows HeadTitle for 6 seconds at
            // an offset of (+84, -158) from block 3 of mYuSheTile1, so CurBlock must hold at least
            // four entries. Step 20 is handled later by the YuShe-tap section.
            if (GlobalGameDate.TeachingStep == 5)
            {
                GlobalGameDate.TeachingStep = 10;
                TeachObj.AnimBg.setPressState1();
                TeachObj.SetAnimPressClose();

                HeadTime = 6f;
                HeadTitle.gameObject.SetActive(true);
                HeadTitle.transform.localPosition = CTools.getVector3(mYuSheTile1.CurBlock[3].transform.localPosition.x + 84f, mYuSheTile1.CurBlock[3].transform.localPosition.y - 158f, 0f);
                return;
            }
        }
        else if (GlobalGameDate.GameLevel == 3 && GlobalGameDate.TeachingSaveStep == 6 && gameManager.IsTeaching)
        {
            // Level 3 tutorial, active only while gameManager.IsTeaching is true. Presses at steps
            // 10, 30 and 60 hide the text and move to 11, 31 and 61. Steps 10 and 60 also start
            // the same SetMoveUISprite motion from y 800 to y -700.
            if (GlobalGameDate.TeachingStep == 10)
            {
                if (PressLeft == 0)
                {
                    PressLeft = 0;
                    TeachObj.TextShow.gameObject.SetActive(false);
                    TeachObj.AnimBg.setPressState1();
                    TeachObj.PetAnim.setPressState1();
                    TeachObj.SetAnimPressClose();

                    GlobalGameDate.TeachingStep = 11;
                    TeachObj.SetMoveUISprite(1500f, CTools.getVector3(0, 800, 0f), CTools.getVector3(0, -700, 0f), 1500f);
                }

                return;
            }
            else if (GlobalGameDate.TeachingStep == 30)
            {
                TeachObj.TextShow.gameObject.SetActive(false);
                TeachObj.AnimBg.setPressState1();
                TeachObj.PetAnim.setPressState1();
                TeachObj.SetAnimPressClose();

                GlobalGameDate.TeachingStep = 31;
                return;
            }
            else if (GlobalGameDate.TeachingStep == 60)
            {
                if (PressLeft == 0)
                {
                    PressLeft = 0;
                    TeachObj.TextShow.gameObject.SetActive(false);
                    TeachObj.AnimBg.setPressState1();
                    TeachObj.PetAnim.setPressState1();
                    TeachObj.SetAnimPressClose();

                    TeachObj.SetMoveUISprite(1500f, CTools.getVector3(0, 800, 0f), CTools.getVector3(0, -700, 0f), 1500f);
                    GlobalGameDate.TeachingStep = 61;
                }

                return;
            }
        }
        else if (GlobalGameDate.GameLevel == 1 && GlobalGameDate.TeachingSaveStep == 0)
        {
            // Level 1 tutorial: successive presses move steps 5 to 6 to 10 to 15, and 45 to 50.
            // Steps 5 and 6 each log one analytics event, labelled "8" and "9".
            if (GlobalGameDate.TeachingStep == 5)
            {
                TeachObj.SetAnimBgCloseOpen(1);
                GlobalGameDate.TeachingStep = 6;
                GameTalkingData.getInstance().OnEvent("GameTeachStep", "TeachStep", "8");
                return;
            }
            else if (GlobalGameDate.TeachingStep == 6)
            {
                TeachObj.SetAnimBgCloseOpen(2);
                GlobalGameDate.TeachingStep = 10;
                GameTalkingData.getInstance().OnEvent("GameTeachStep", "TeachStep", "9");
                return;
            }else if (GlobalGameDate.TeachingStep == 10)
            {
                TeachObj.AnimBg.setPressState1();
                TeachObj.SetAnimPressClose();
                GlobalGameDate.TeachingStep = 15;
                return;
            }
            else if (GlobalGameDate.TeachingStep == 45)
            {
                TeachObj.AnimBg.setPressState1();
                TeachObj.SetAnimPressClose();
                GlobalGameDate.TeachingStep = 50;
                return;
            }
        }
        else if (GlobalGameDate.GameLevel == 17 && GlobalGameDate.TeachingSaveStep == 1)
        {
            // Level 17 tutorial: a press at step 5 closes the prompt and moves to step 10.
            if (GlobalGameDate.TeachingStep == 5)
            {
                TeachObj.AnimBg.setPressState1();
                TeachObj.SetAnimPressClose();
                GlobalGameDate.TeachingStep = 10;
                return;
            }
        }
        else if (GlobalGameDate.GameLevel == 7 && GlobalGameDate.TeachingSaveStep == 7)
        {
            // Level 7 tutorial: a press at step 3 with PressLeft 0 hides the text and moves to
            // step 4. Any press at step 3 is taken.
            if (GlobalGameDate.TeachingStep == 3)
            {
                if (PressLeft == 0)
                {
                    PressLeft = 0;
                    TeachObj.TextShow.gameObject.SetActive(false);
                    TeachObj.AnimBg.setPressState1();
                    TeachObj.SetAnimPressClose();

                    GlobalGameDate.TeachingStep = 4;
                }

                return;
            }
        }
        else if (GlobalGameDate.GameMode == 1 && GlobalGameDate.TeachingSaveStepForMainMenu ==
                 35)
        {
            // Main-menu tutorial in GameMode 1. The first press at step 10 sets new text and
            // switches the animation set. It forces Game_Operation to 0, rebuilds buttons and the
            // current tile, and moves to step 20.
            if (GlobalGameDate.TeachingStep == 10)
            {
                if (PressLeft == 0)
                {
                    TeachObj.TextShow.text = "[520f0f]时间紧急，我们只有两分钟，让我们尽快获得[-][ff0000]更多积分[-][520f0f]吧！[-]";
                    TeachObj.SetAnimBgCloseOpen(4);
                    TeachObj.SetAnimPressClose();

                    TeachObj.SetAnimPetClose();
                    TeachObj.PetAnim.gameObject.SetActive(true);
                    TeachObj.PetAnim.setPressState();

                    TeachObj.Anim.gameObject.SetActive(true);
                    GlobalGameDate.TeachingStep = 20;

                    // Both branches leave Game_Operation at 0 and call initModleState(0). The only
                    // difference is ChangeModeAnim.ButtonType: 2 when the mode was already 0, 3
                    // when it had been something else.
                    if (GlobalGameDate.Game_Operation == 0)
                    {
                        GlobalGameDate.Game_Operation = 0;
                        initModleState(GlobalGameDate.Game_Operation);

                        ChangeModeAnim.ButtonType = 2;
                        ChangeModeAnim.setPressState();
                    }
                    else
                    {
                        GlobalGameDate.Game_Operation = 0;
                        initModleState(GlobalGameDate.Game_Operation);

                        ChangeModeAnim.ButtonType = 3;
                        ChangeModeAnim.setPressState();
                    }

                    ResetButton();

                    if (!mCurrentTile.CheckTileVisible())
                    {
                        InitCurrentTile();
                    }

                    CheckYuShe();
                    // SetAnimBgCloseOpen runs a second time here, with 5, after CheckYuShe. The
                    // background state therefore follows the refreshed tiles, not the value 4 set
                    // above.
                    TeachObj.SetAnimBgCloseOpen(5);

                    TeachObj.AnimPress.gameObject.SetActive(true);
                    TeachObj.AnimPress.setPressState();

                    TeachObj.PetAnim.gameObject.SetActive(true);
                    TeachObj.PetAnim.setPressState();

                    TeachObj.Anim.gameObject.SetActive(false);

                    TeachObj.SetMoveUISprite(1500f, CTools.getVector3(0, 500, 0f), CTools.getVector3(0, -500, 0f),
                        1500f);
                    GameTalkingData.getInstance().OnEvent("GameTeachStep", "TeachStep", "35");
                }

                return;
            }
            else if (GlobalGameDate.TeachingStep == 21)
            {
                // Step 21 moves to 25. It hides the text but keeps the pet animation showing and
                // pressed.
                GlobalGameDate.TeachingStep = 25;
                TeachObj.TextShow.gameObject.SetActive(false);

                TeachObj.PetAnim.gameObject.SetActive(true);
                TeachObj.PetAnim.setPressState();

                TeachObj.AnimBg.setPressState1();
                TeachObj.SetAnimPressClose();
                return;
            }
            else if (GlobalGameDate.TeachingStep == 75)
            {
                // Step 75 moves to 80 and logs event "37". The next press then closes the
                // background only if its animation has settled, as checked below.
                GlobalGameDate.TeachingStep = 80;
                TeachObj.SetAnimBgCloseOpen(7);
                GameTalkingData.getInstance().OnEvent("GameTeachStep", "TeachStep", "37");
                return;
            }
            else if (GlobalGameDate.TeachingStep == 80 && TeachObj.AnimBg.isNormal())
            {
                // Reached only when AnimBg.isNormal() is true. While it is still animating, a
                // step-80 press is not taken here and goes on to the game-over and raycast
                // handling below.
                GlobalGameDate.TeachingStep = 85;
                TeachObj.AnimBg.setPressState1();
                TeachObj.SetAnimPressClose();
                return;
            }
        }
        else if (GlobalGameDate.GameMode == 1 && GlobalGameDate.TeachingSaveStepForFlash == 1)
        {
            // Flash-mode tutorial: a press at step 215 closes the prompt and moves to 225.
            if (GlobalGameDate.TeachingStep == 215)
            {
                GlobalGameDate.TeachingStep = 225;

                TeachObj.AnimBg.setPressState1();
                TeachObj.SetAnimPressClose();
                return;
            }
        }
        else if ((GlobalGameDate.GameLevel == 11
                  && GlobalGameDate.TeachingSaveStep == 85) ||
                 (GlobalGameDate.GameLevel == 14 &&
                  GlobalGameDate.TeachingSaveStep == 100) ||
                 (GlobalGameDate.GameLevel == 18 &&
                  GlobalGameDate.TeachingSaveStep == 110) ||
                 (GlobalGameDate.GameLevel == 24 &&
                  GlobalGameDate.TeachingSaveStep == 130) ||
                 (GlobalGameDate.GameLevel == 28 &&
                  GlobalGameDate.TeachingSaveStep == 140) ||
                 (GlobalGameDate.GameLevel == 33 &&
                  GlobalGameDate.TeachingSaveStep == 150))
        {
            // These six level and save-step pairs share one script. A press at step 10 moves to
            // 15, and at 45 moves to 50; both hide AnimPress. The step-25 tile tap for them is
            // handled in the raycast section.
            if (GlobalGameDate.TeachingStep == 10)
            {
                GlobalGameDate.TeachingStep = 15;
                TeachObj.AnimPress.gameObject.SetActive(false);
                TeachObj.AnimBg.setPressState1();
                return;
            }
            else if (GlobalGameDate.TeachingStep == 45)
            {
                GlobalGameDate.TeachingStep = 50;
                TeachObj.AnimPress.gameObject.SetActive(false);
                TeachObj.AnimBg.setPressState1();
                return;
            }
        }
        else if ((GlobalGameDate.GameLevel == 13 &&
                  GlobalGameDate.TeachingSaveStep == 95) ||
                 (GlobalGameDate.GameLevel == 12 &&
                  GlobalGameDate.TeachingSaveStep == 105) ||
                 (GlobalGameDate.GameLevel == 8 &&
                  GlobalGameDate.TeachingSaveStep == 120) ||
                 (GlobalGameDate.GameLevel == 6 &&
                  GlobalGameDate.TeachingSaveStep == 135))
        {
            // These four level and save-step pairs use PressLeft as a two-press dialog at step 10.
            // The first press (0 to 1) shows new text and the pet and logs event "50". The second
            // press (at 1) hides the text and moves to step 15.
            if (GlobalGameDate.TeachingStep == 10 && TeachObj != null)
            {
                if (PressLeft == 0)
                {
                    PressLeft++;
                    TeachObj.TextShow.text = "[520f0f]让我送你两个[-][ff0000] 全屏分离[-][520f0f]宝物。\n我们来试试宝物的威力吧！[-]";
                    TeachObj.SetAnimBgCloseOpen(1);
                    TeachObj.PetAnim.gameObject.SetActive(true);
                    GameTalkingData.getInstance().OnEvent("GameTeachStep", "TeachStep", "50");
                }
                else if (PressLeft == 1)
                {
                    GlobalGameDate.TeachingStep = 15;
                    TeachObj.TextShow.gameObject.SetActive(false);
                    TeachObj.AnimBg.setPressState1();
                    TeachObj.SetAnimPressClose();
                }

                return;
            }
            else if(GlobalGameDate.TeachingStep == 60)
            {
                // At step 60, moving to 65 needs PressLeft to be 0. Otherwise the press is taken
                // and nothing changes.
                if (PressLeft == 0)
                {
                    GlobalGameDate.TeachingStep = 65;
                    TeachObj.TextShow.gameObject.SetActive(false);

                    TeachObj.AnimBg.setPressState1();
                    TeachObj.SetAnimPressClose();
                }

                return;
            }
        }
        else if (GlobalGameDate.GameLevel == 4 && GlobalGameDate.TeachingSaveStep == 8)
        {
            // Level 4 tutorial. At step 10, PressLeft counts three text pages. Presses at 0 and 1
            // change the text. The press at 1 also starts the hand and sprite animations, resets
            // PressLeft to 0 and moves to step 15.
            if (GlobalGameDate.TeachingStep == 10)
            {
                if (PressLeft == 0)
                {
                    PressLeft++;
                    TeachObj.TextShow.text = "[520f0f]注意：一个[-][ff0000]非常重要[-][520f0f]的技巧！\n“利用[-][ff0000]HOLD[-][520f0f]，[-][ff0000]储存[-][520f0f]方块”。[-]";
                    TeachObj.SetAnimBgCloseOpen();
                }
                else if (PressLeft == 1)
                {
                    PressLeft++;
                    TeachObj.TextShow.text = "[520f0f]点击[-][ff0000]HOLD区域[-][520f0f]或[-][ff0000]向右划屏[-][520f0f]，\n存储方块备用。[-]";
                    TeachObj.SetAnimBgCloseOpen();

                    TeachObj.Anim.gameObject.SetActive(true);
                    TeachObj.Anim.transform.localPosition = CTools.getVector3(0f, 0f, 0f);
                    // Euler (0, 180, 0) turns Anim half a turn around Y before it is moved toward
                    // (250, 160) at speed 350.
                    TeachObj.Anim.transform.localRotation = Quaternion.Euler(CTools.getVector3(0f, 180f, 0f));
                    TeachObj.setAnimMove(CTools.getVector3(250f, 160f, 0f), 350f);
                    TeachObj.SetAnimPressClose();

                    TeachObj.SetMoveUISprite(1500f, CTools.getVector3(0, 500, 0f), CTools.getVector3(0, -315, 0f), 1500f);
                    PressLeft = 0;
                    GlobalGameDate.TeachingStep = 15;
                }

                return;
            }
            else if (GlobalGameDate.TeachingStep == 15)
            {
                // Presses at step 15 are taken and ignored; the step moves on elsewhere.
                return;
            }
            else if (GlobalGameDate.TeachingStep == 25)
            {
                // Step 25 marks YuShe tile 1 for teaching and shows HeadTitle at the same offset
                // as the level 2 case. It then moves to step 30, where the raycast section waits
                // for a tap on tile 1.
                SetYuSheTeach(1);
                TeachObj.TextShow.text = "[520f0f]点击[-][ff0000]白色线框区域[-][520f0f]，\n以实现[-][ff0000]“三行消”[-][520f0f]。[-]";
                TeachObj.SetAnimBgCloseOpen(2);
                TeachObj.SetAnimPressClose();

                HeadTime = 6f;
                HeadTitle.gameObject.SetActive(true);
                HeadTitle.transform.localPosition = CTools.getVector3(mYuSheTile1.CurBlock[3].transform.localPosition.x + 84f, mYuSheTile1.CurBlock[3].transform.localPosition.y - 158f, 0f);

                GlobalGameDate.TeachingStep = 30;
                GameTalkingData.getInstance().OnEvent("GameTeachStep", "TeachStep", "24");
                return;
            }
            else if (GlobalGameDate.TeachingStep == 45)
            {
                // Presses at step 45 are taken and ignored.
                return;
            }
            else if (GlobalGameDate.TeachingStep == 65)
            {
                // Steps 65, 95 and 110 each close the prompt and move on by 10 or 5. Only 110 to
                // 115 also calls SetTeachDisAppear, which ends the visible tutorial here.
                GlobalGameDate.TeachingStep = 75;
                TeachObj.TextShow.gameObject.SetActive(false);
                TeachObj.AnimBg.setPressState1();
                TeachObj.SetAnimPressClose();
                return;
            }
            else if (GlobalGameDate.TeachingStep == 95)
            {
                GlobalGameDate.TeachingStep = 100;
                TeachObj.TextShow.gameObject.SetActive(false);
                TeachObj.AnimBg.setPressState1();
                TeachObj.SetAnimPressClose();
                return;
            }
            else if (GlobalGameDate.TeachingStep == 110)
            {
                GlobalGameDate.TeachingStep = 115;
                TeachObj.TextShow.gameObject.SetActive(false);
                TeachObj.AnimBg.setPressState1();
                TeachObj.SetAnimPressClose();
                TeachObj.SetTeachDisAppear();
                return;
            }
        }
        else if (GlobalGameDate.GameLevel == 23 && GlobalGameDate.TeachingSaveStep == 125)
        {
            // Level 23: one press at step 10 dismisses the tutorial and sets step 20.
            if (GlobalGameDate.TeachingStep == 10)
            {
                GlobalGameDate.TeachingStep = 20;
                TeachObj.SetTeachDisAppear();
                return;
            }
        }
        else if (GlobalGameDate.GameLevel == 31 && GlobalGameDate.TeachingSaveStep == 145)
        {
            // Level 31 takes two presses. Step 10 shows one extra text page and moves to 16; step
            // 16 dismisses the tutorial and moves to 20.
            if (GlobalGameDate.TeachingStep == 10)
            {
                GlobalGameDate.TeachingStep = 16;

                TeachObj.TextShow.text = "[520f0f]这里的方块非常不稳固，会[-][ff0000]自动移动[-][520f0f]！[-]";

                TeachObj.SetAnimBgCloseOpen(1);
                return;
            }
            else if (GlobalGameDate.TeachingStep == 16)
            {
                GlobalGameDate.TeachingStep = 20;
                TeachObj.SetTeachDisAppear();
                return;
            }
        }
        else if (GlobalGameDate.GameLevel == 38 && GlobalGameDate.TeachingSaveStep == 155)
        {
            // Level 38: one press at step 10 dismisses the tutorial and sets step 20.
            if (GlobalGameDate.TeachingStep == 10)
            {
                GlobalGameDate.TeachingStep = 20;
                TeachObj.SetTeachDisAppear();
                return;
            }
        }

        // End-of-run bonus. It applies when mIsGameOver is in 3..8 and the touch prompt is shown,
        // and is reached only if no tutorial branch returned.
        if (mIsGameOver >= 3 && mIsGameOver <= 8 &&
            ShowTouchPress.gameObject.activeSelf)
        {
            ShowTouchPress.gameObject.SetActive(false);

            int mShowTimeBlock = mCourt.GetShowTimeBlock();
            // Bonus = 200 × blocks × mRate (cut to an integer) × (1 + hero percent / 100) × (1 +
            // pet factor). For example, 5 blocks, mRate 2.7, hero 10 and pet 0.5 give 200 × 5 × 2
            // = 2000, then × 1.1 = 2200, then × 1.5 = 3300.
            int ScoreInt = (int)(200 * mShowTimeBlock * (int)mRate * (1f + GlobalGameDate.GameHeroLevelAddScore / 100f) * (1f + GlobalGameDate.GameUsePetAddScore));

            CreatNormalScore(ScoreLength.gameObject.transform, 230f, -1100f, ScoreInt);

            // Integer halving, so 5 blocks become 2. The halved count, not the raw one, feeds
            // MaxComboFontIndex and the combo experience.
            mShowTimeBlock /= 2;

            if ((int)MaxComboFontIndex < mShowTimeBlock)
            {
                MaxComboFontIndex = mShowTimeBlock;
            }

            GameWinControler.GameWin_GetComboExp += CTools.getSn(1, mShowTimeBlock, 1);

            mCourt.MoveClearCourt();
            CreatAssistEffect(myResourcesManager.GetObj(LoadObjName[LoadObjName_AssistEffect_ShowTimeOver]));

            if (GameTimeWarnObj != null)
            {
                GameTimeWarnObj.gameObject.SetActive(false);
            }

            // Setting 9 moves the state out of the 3..8 range, so this bonus cannot be paid twice.
            // A value of 9 is not blocked by the next check, so later presses reach normal input.
            mIsGameOver = 9;
            return;
        }
        else if (mIsGameOver == -100 
                 || mIsGameOver > 10 
                 || mIsPaused)
        {
            // Input is dropped when mIsGameOver is -100 or above 10, or while paused. States 9 and
            // 10 and the range 0..2 still go on.
            return;
        }

        // The ray is cast from the UI camera through the screen point, so hits are tested against
        // objects that camera renders.
        Ray YearRay_Layer = gameGui.UICamera.ScreenPointToRay(pos);
        LayerMask mLayer =(LayerMask) (1 << LayerMask.NameToLayer("GUI"));
        RaycastHit hitInfo_Layer;

        // A hit on any GUI-layer collider within 10000 units takes the press, so taps on on-screen
        // controls are not also read as tile taps or keys.
        if (ischeck && Physics.Raycast(YearRay_Layer,out hitInfo_Layer, 10000f, mLayer.value))
        {
            return;
        }
        
        // Same ray, now masked to the YuShe layer only, to find which tile was tapped.
        Ray YearRay = gameGui.UICamera.ScreenPointToRay(pos);
        LayerMask mExceptLayer =(LayerMask) (1 << LayerMask.NameToLayer("YuShe"));
        RaycastHit hitInfo;

        if (ischeck && Physics.Raycast(YearRay, out hitInfo, 10000f, mExceptLayer.value))
        {
            // YuSheIndex is 1-based. Each drop below reads tempCheckItem[YuSheIndex - 1], so tile
            // 1 maps to element 0.
            BlockTile mBlockTile = hitInfo.collider.gameObject.GetComponent<BlockTile>();
            // This check has no GameLevel test: any level at save step 0 and step 20 accepts tile
            // 1. It drops along Path2, clears isTeachPause and IsInTeaching, and sets
            // newIsInTeaching.
            if (GlobalGameDate.TeachingSaveStep == 0
                && GlobalGameDate.TeachingStep == 20
                && mBlockTile.YuSheIndex == 1)
            {
                fastDrop(tempCheckItem[mBlockTile.YuSheIndex - 1], Path2);
                isTeachPause = false;
                GlobalGameDate.IsInTeaching = false;

                GlobalGameDate.newIsInTeaching = true;
                return;
            }
            else if (GlobalGameDate.GameLevel == 2
                     && GlobalGameDate.TeachingSaveStep == 5
                     && GlobalGameDate.TeachingStep == 20
                     && mBlockTile.YuSheIndex == 1)
            {
                // Level 2 step 20 ends like the case above, but first records step 25.
                GlobalGameDate.TeachingStep = 25;
                isTeachPause = false;
                GlobalGameDate.IsInTeaching = false;

                GlobalGameDate.newIsInTeaching = true;
                fastDrop(tempCheckItem[mBlockTile.YuSheIndex - 1], Path2);
                return;
            }
            else if (GlobalGameDate.GameLevel == 3
                     && GlobalGameDate.TeachingSaveStep == 6
                     && gameManager.IsTeaching
                     && GlobalGameDate.TeachingStep == 40
                     && mBlockTile.YuSheIndex == 1)
            {
                // Level 3 step 40, while gameManager.IsTeaching is true, ends teaching and drops
                // tile 1 along Path2. TeachingStep is left unchanged here.
                isTeachPause = false;
                GlobalGameDate.IsInTeaching = false;

                GlobalGameDate.newIsInTeaching = true;
                fastDrop(tempCheckItem[mBlockTile.YuSheIndex - 1], Path2);
                return;
            }
            else if (GlobalGameDate.GameLevel == 4 &&
                     GlobalGameDate.TeachingSaveStep == 8 &&
                     GlobalGameDate.TeachingStep == 30 &&
                     mBlockTile.YuSheIndex == 1)
            {
                // Level 4 step 30 with tile 1 calls fastDrop() with no item or path, unlike the
                // tile-specific drops. It resets PressDown, vibrates for 50, hides the hand
                // animation and moves to step 35.
                fastDrop();
                PressDown = 0;
                gameGui.MiPay.SetVibrate(50);
                TeachObj.Anim.gameObject.SetActive(false);

                isTeachPause = false;
                GlobalGameDate.TeachingStep = 35;
                return;
            }
            else if ((GlobalGameDate.GameLevel == 11
                      && GlobalGameDate.TeachingSaveStep == 85) ||
                     (GlobalGameDate.GameLevel == 14 &&
                      GlobalGameDate.TeachingSaveStep == 100)  ||
                     (GlobalGameDate.GameLevel == 18 &&
                      GlobalGameDate.TeachingSaveStep == 110) ||
                     (GlobalGameDate.GameLevel == 24 &&
                      GlobalGameDate.TeachingSaveStep == 130) ||
                     (GlobalGameDate.GameLevel == 28 &&
                      GlobalGameDate.TeachingSaveStep == 140) ||
                     (GlobalGameDate.GameLevel == 33 &&
                      GlobalGameDate.TeachingSaveStep == 150))
            {
                // For these six pairs, any YuShe tap at step 25 counts, whichever tile index was
                // hit. It uses the same parameterless fastDrop as the level 4 case and moves to
                // step 30.
                if (GlobalGameDate.TeachingStep == 25)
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
                    // At other steps, a hand animation in its normal state is switched to
                    // setNormalState1. Control then falls through to the checks below.
                    if (TeachObj!=null && (TeachObj.Anim.curAnimName == TeachObj.Anim.anim_normal))
                    {
                        TeachObj.Anim.setNormalState1();
                    }
                }
            }

            // Level -1 tile taps. Each listed step waits for one tile index (index 2 at step 95,
            // index 1 otherwise) and advances by 5 when it is tapped. A tap on the wrong tile at a
            // listed step is taken and does nothing.
            if (GlobalGameDate.GameLevel == -1 && GlobalGameDate.TeachingSaveStep == -1)
            {
                if (GlobalGameDate.TeachingStep == 5)
                {
                    if (mBlockTile.YuSheIndex == 1)
                    {
                        GlobalGameDate.TeachingStep = 10;
                        isTeachPause = false;
                        fastDrop(tempCheckItem[mBlockTile.YuSheIndex - 1], Path2);
                    }

                    return;
                }
                else if (GlobalGameDate.TeachingStep == 20)
                {
                    if (mBlockTile.YuSheIndex == 1)
                    {
                        GlobalGameDate.TeachingStep = 25;
                        // From step 20 onward, this tutorial drops along Path3. Only the step-5
                        // tap uses Path2.
                        fastDrop(tempCheckItem[mBlockTile.YuSheIndex - 1], Path3);
                    }

                    return;
                }
                else if (GlobalGameDate.TeachingStep == 50)
                {
                    if (mBlockTile.YuSheIndex == 1)
                    {
                        GlobalGameDate.TeachingStep = 55;
                        TeachObj.Anim.gameObject.SetActive(false);
                        fastDrop(tempCheckItem[mBlockTile.YuSheIndex - 1], Path3);
                    }

                    return;
                }
                else if (GlobalGameDate.TeachingStep == 85)
                {
                    if (mBlockTile.YuSheIndex == 1)
                    {
                        GlobalGameDate.TeachingStep = 90;
                        fastDrop(tempCheckItem[mBlockTile.YuSheIndex - 1], Path3);
                    }

                    return;
                }
                else if (GlobalGameDate.TeachingStep == 95)
                {
                    if (mBlockTile.YuSheIndex == 2)
                    {
                        GlobalGameDate.TeachingStep = 100;
                        fastDrop(tempCheckItem[mBlockTile.YuSheIndex - 1], Path3);
                    }

                    return;
                }
                else if (GlobalGameDate.TeachingStep == 105)
                {
                    if (mBlockTile.YuSheIndex == 1)
                    {
                        TeachObj.Anim.gameObject.SetActive(false);
                        // Hides the hand and starts a two-part sprite motion, each part with its
                        // own start and end point and speed 1500, before the last scripted drop at
                        // step 110.
                        TeachObj.SetMoveUISprite(CTools.getVector3(0f, 169, 0f), CTools.getVector3(0f, -150, 0f), 1500f,
                            CTools.getVector3(0f, 169, 0f), CTools.getVector3(0f, -421, 0f), 1500f);
                        GlobalGameDate.TeachingStep = 110;

                        fastDrop(tempCheckItem[mBlockTile.YuSheIndex - 1], Path3);
                    }

                    return;
                }
            }
            else if (GlobalGameDate.GameLevel == 4 && GlobalGameDate.TeachingSaveStep == 8)
            {
                // At step 30 with tile 1, the level 4 branch above has already returned. So here
                // step 30 takes taps on other YuShe tiles without acting; step 50 with tile 1
                // moves to 55.
                if (GlobalGameDate.TeachingStep == 30)
                {
                    if (mBlockTile.YuSheIndex == 1)
                    {
                        isTeachPause = false;
                        TeachObj.Anim.gameObject.SetActive(false);
                        GlobalGameDate.TeachingStep = 35;

                        fastDrop(tempCheckItem[mBlockTile.YuSheIndex - 1], Path3);
                    }

                    return;
                }
                else if (GlobalGameDate.TeachingStep == 50)
                {
                    if (mBlockTile.YuSheIndex == 1)
                    {
                        isTeachPause = false;
                        TeachObj.Anim.gameObject.SetActive(false);
                        GlobalGameDate.TeachingStep = 55;

                        fastDrop(tempCheckItem[mBlockTile.YuSheIndex - 1], Path3);
                    }

                    return;
                }
            }
            else if (GlobalGameDate.GameMode == 1
                && GlobalGameDate.TeachingSaveStepForMainMenu == 35)
            {
                // Main-menu tutorial tile taps: tile 1 along Path3 moves 35 to 60, 45 to 50 and 55
                // to 60. Each also hides HeadTitle and clears isTeachPause.
                if (GlobalGameDate.TeachingStep == 35)
                {
                    if (mBlockTile.YuSheIndex == 1)
                    {
                        isTeachPause = false;
                        HeadTitle.gameObject.SetActive(false);
                        GlobalGameDate.TeachingStep = 60;

                        fastDrop(tempCheckItem[mBlockTile.YuSheIndex - 1], Path3);
                    }

                    return;
                }
                else if (GlobalGameDate.TeachingStep == 45)
                {
                    if (mBlockTile.YuSheIndex == 1)
                    {
                        isTeachPause = false;
                        HeadTitle.gameObject.SetActive(false);
                        GlobalGameDate.TeachingStep = 50;

                        fastDrop(tempCheckItem[mBlockTile.YuSheIndex - 1], Path3);
                    }

                    return;
                }
                else if (GlobalGameDate.TeachingStep == 55)
                {
                    if (mBlockTile.YuSheIndex == 1)
                    {
                        isTeachPause = false;
                        HeadTitle.gameObject.SetActive(false);
                        GlobalGameDate.TeachingStep = 60;

                        fastDrop(tempCheckItem[mBlockTile.YuSheIndex - 1], Path3);
                    }

                    return;
                }
            }
            else if ((GlobalGameDate.GameLevel == 11
                      && GlobalGameDate.TeachingSaveStep == 85) ||
                     (GlobalGameDate.GameLevel == 14 &&
                      GlobalGameDate.TeachingSaveStep == 100)  ||
                     (GlobalGameDate.GameLevel == 18 &&
                      GlobalGameDate.TeachingSaveStep == 110) ||
                     (GlobalGameDate.GameLevel == 24 &&
                      GlobalGameDate.TeachingSaveStep == 130) ||
                     (GlobalGameDate.GameLevel == 28 &&
                      GlobalGameDate.TeachingSaveStep == 140) ||
                     (GlobalGameDate.GameLevel == 33 &&
                      GlobalGameDate.TeachingSaveStep == 150))
            {
                // Step-25 tile taps for the six shared pairs: tile 1 clears the pause, hides the
                // hand and drops along Path3.
                if (GlobalGameDate.TeachingStep == 25)
                {
                    if (mBlockTile.YuSheIndex == 1)
                    {
                        isTeachPause = false;
                        TeachObj.Anim.gameObject.SetActive(false);
                        GlobalGameDate.TeachingStep = 30;

                        fastDrop(tempCheckItem[mBlockTile.YuSheIndex - 1], Path3);
                    }

                    return;
                }
            }

            // While a tutorial pause is active, YuShe taps that no branch above took are ignored.
            if (isTeachPause)
            {
                return;
            }
            else
            {
                // Reached for level 3 step 40 only when gameManager.IsTeaching is false, since the
                // earlier branch returns when it is true. The normal drop below still runs.
                if (GlobalGameDate.GameLevel == 3 &&
                      GlobalGameDate.TeachingSaveStep == 6
                      && GlobalGameDate.TeachingStep == 40
                      && mBlockTile.YuSheIndex == 1)
                {
                    GlobalGameDate.TeachingStep = 45;
                }

                // Only Game_Operation 0 turns tile taps into drops. Index n uses tempCheckItem[n -
                // 1] and path n, so index 3 drops tempCheckItem[2] along Path3. Indexes outside
                // 1..4 do nothing.
                if (GlobalGameDate.Game_Operation == 0)
                {
                    switch (mBlockTile.YuSheIndex)
                    {
                        case 1:
                            fastDrop(tempCheckItem[mBlockTile.YuSheIndex - 1], Path1);
                            break;
                        case 2:
                            fastDrop(tempCheckItem[mBlockTile.YuSheIndex - 1], Path2);
                            break;
                        case 3:
                            fastDrop(tempCheckItem[mBlockTile.YuSheIndex - 1], Path3);
                            break;
                        case 4:
                            fastDrop(tempCheckItem[mBlockTile.YuSheIndex - 1], Path4);
                            break;
                        default:
                            break;
                    }
                }
            }
        }
        else
        {
            // Reached when ischeck is false or no YuShe tile was hit. During teaching, such
            // presses are ignored.
            if (GlobalGameDate.IsInTeaching)
            {
                return;
            }

            // In Game_Operation 0 outside GameModes 2 and 3, only keyCode -1 (rotate right) acts
            // and the method returns. keyCode 6 is left out of this guard, so hold still reaches
            // the switch.
            if (GlobalGameDate.Game_Operation == 0 && GlobalGameDate.GameMode != 2 &&
                GlobalGameDate.GameMode != 3 && keyCode != 6)
            {
                if (keyCode == -1 && !mIsPaused)
                {
                    rotate_right();
                }

                return;
            }
            else if (GlobalGameDate.Game_Operation == 2 && GlobalGameDate.GameMode != 2 &&
                     GlobalGameDate.GameMode != 3 && keyCode != 6)
            {
                // In Game_Operation 2, keyCode -1 rotates right without returning. The switch
                // below then has no case for -1, so nothing more happens, while other keys go on
                // normally.
                if (keyCode == -1 && !mIsPaused)
                {
                    rotate_right();
                }
            }

            // Each action is skipped while paused, although the earlier mIsPaused check has
            // already returned for paused presses.
            switch (keyCode)
            {
                case 0:
                    if (!mIsPaused)
                    {
                        rotate_left();
                    }

                    break;
                case 1:
                    if (!mIsPaused)
                    {
                        rotate_right();
                    }

                    break;
                case 6:
                    if (!mIsPaused)
                    {
                        AddHold();
                    }

                    break;
                case 2:
                    if (!mIsPaused)
                    {
                        // In GameMode 2, each successful step down adds mSpeed to both the game
                        // score and Count_Score. For example, with mSpeed 3 and a score of 100,
                        // both grow by 3 to give 103.
                        bool mMoveDown = moveDown();

                        if (GlobalGameDate.GameMode == 2 && mMoveDown)
                        {
                            gameManager.mGameScore += mSpeed;
                            GlobalGameDate.Count_Score += mSpeed;

                            // The Mode_Flash display is only pushed forward when it shows less
                            // than the score, by the missing amount. For example, a display of 98
                            // and a score of 103 gives SetSlowAdd(5).
                            if (Mode_Flash.GetNum() < gameManager.mGameScore)
                            {
                                Mode_Flash.SetSlowAdd(gameManager.mGameScore - Mode_Flash.GetNum());
                                Mode_Flash.SetAnim_Press();
                            }
                        }
                    }

                    break;
                case 3:
                    if (!mIsPaused)
                    {
                        moveLeft();
                    }

                    break;
                case 4:
                    if (!mIsPaused)
                    {
                        moveRight();
                    }

                    break;
                case 5:
                    if (!mIsPaused)
                    {
                        fastDrop();
                    }

                    break;
                default:
                    break;
            }
        }
    }
}
