/*
 * Runs per-round HUD and play-state logic for this controller: a combo counter popup, moves
 * between play modes 0, 1 and 2 as GamePowerIndex fills or drains, the remaining-time or
 * remaining-steps readout with its warning sound, pet pose and animation, an opening fill-up of
 * the timer bar that ends by setting up the level task, and a pet skill animation every 30
 * seconds. The methods share fields of the partial class, such as GameCurMode, GamePowerIndex,
 * mPlayType, TimeWarnTime, TimeWarnIndex, isShowPetSad, TimeWarnSoundPlay, GameTimeWarnObj and
 * StartTime, plus static GlobalGameDate values. The combo display and the warning object are made
 * from prefabs on first need, cached in fields, and later only reactivated and updated. The active
 * pet is always PetsAim[GameUsePet - 1].
 */
using System;
using UnityEngine;
public partial class GameRunControler : MonoBehaviour
{
    /// <summary>
    /// Number is the current combo length; the method keeps the best combo, counts combo events and
    /// shows Number in a NumberShow popup that is built once and then reused.
    /// </summary>
    public void CreatComboScore(int Number)
    {
        // The maximum only ever rises: with Count_MaxCombo at 5, a call with 3 leaves it at 5 and
        // a call with 7 sets it to 7.
        if (GlobalGameDate.Count_MaxCombo < Number)
        {
            GlobalGameDate.Count_MaxCombo = Number;
        }
        // Raised by one on every call whatever Number is, so it counts combo events rather than
        // combo length.
        GlobalGameDate.Count_Combo++;
        // The first call builds the popup from prefab LoadObjName[8]; later calls take the else
        // branch and reuse the cached ComboFont.
        if (ComboFont == null)
        {
            GameObject obj = UnityEngine.Object.Instantiate(this.myResourcesManager.GetObj(GameRunControler.LoadObjName[8])) as GameObject;
            // Setting transform.parent keeps the world position, so the local position, rotation
            // and scale are set afterwards to put the popup at a fixed spot under the GUI root.
            obj.transform.parent = gameGui.GUIParent;
            obj.transform.localPosition = CTools.getVector3(150f, 200f, 1100f);
            obj.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
            obj.transform.localScale = CTools.getVector3(1f, 1f, 1f);
            if (ComboFont == null)
            {
                ComboFont = obj.GetComponent<NumberShow>();
            }
            ComboFont.HpNumber = Number;
        }
        else
        {
            // The reused popup may have been deactivated, so it is switched on again, given the
            // new number and Init is called to redraw it.
            ComboFont.gameObject.SetActive(true);
            ComboFont.HpNumber = Number;
            ComboFont.Init();
            // Each UIAnimationButton under the popup, and then the one on the popup itself, is put
            // into its press state so every new combo plays its animation.
            UIAnimationButton[] Children = ComboFont.GetComponentsInChildren<UIAnimationButton>();
            foreach (UIAnimationButton Child in Children)
            {
                Child.setPressState();
            }
            UIAnimationButton com = ComboFont.gameObject.GetComponent<UIAnimationButton>();
            com.setPressState();
        }
    }

    /// <summary>
    /// Steps the play-mode state machine once: 0 can go to 1 or 2, 1 can go to 2, and 2 can go back
    /// to 1. It returns true only when mode 1 or 2 is entered; leaving mode 2 and doing nothing
    /// both return false.
    /// </summary>
    private bool GamePowerControl()
        {
            switch (GameCurMode)
            {
                case 0:
                    // The oracle check comes before the crazy check, so when both are enabled and
                    // power covers both costs, mode 1 is entered first and mode 2 can follow on a
                    // later call from case 1.
                    if (gameManager.GameMode_Oracle && GamePowerIndex >= gameManager.GameMode_OraclePower)
                    {
                        GameCurMode = 1;
                        // Entering mode 1 spends its cost: with GamePowerIndex 120 and
                        // GameMode_OraclePower 100, 20 is left toward the crazy threshold.
                        GamePowerIndex -= gameManager.GameMode_OraclePower;
                        return true;
                    }
                    // Crazy mode also needs mPlayType to be 0. It is set to 2 below, so this
                    // branch cannot fire again until mPlayType is 0 once more. GamePowerIndex is
                    // not reduced here.
                    if (gameManager.GameMode_Crazy && GamePowerIndex >= gameManager.GameMode_CrazyPower && this.mPlayType == 0)
                    {
                        GameCurMode = 2;
                        CreatCrazyModeShow(false);
                        this.gameGui.gameMusicContronler.PlayEffectSound(37);
                        this.gameGui.gameMusicContronler.PlayGameBgMusic(2);
                        this.mPlayType = 2;
                        // In GameMode 1 the Mode_Flash animation is switched to match the new
                        // mode.
                        if (GlobalGameDate.GameMode == 1)
                        {
                            this.Mode_Flash.SetAnim2_Normal();
                        }
                        return true;
                    }
                    break;
                case 1:
                    // Same crazy entry as in case 0: banner, sound 37, background music 2,
                    // mPlayType 2 and the Mode_Flash switch in GameMode 1.
                    if (gameManager.GameMode_Crazy && GamePowerIndex >= gameManager.GameMode_CrazyPower && this.mPlayType == 0)
                    {
                        GameCurMode = 2;
                        CreatCrazyModeShow(false);
                        this.gameGui.gameMusicContronler.PlayEffectSound(37);
                        this.gameGui.gameMusicContronler.PlayGameBgMusic(2);
                        this.mPlayType = 2;
                        if (GlobalGameDate.GameMode == 1)
                        {
                            this.Mode_Flash.SetAnim2_Normal();
                        }
                        return true;
                    }
                    break;
                case 2:
                    // Mode 2 is left only when the oracle flag is on and power has dropped to zero
                    // or below. It returns to mode 1, not 0, and mPlayType is left at 2.
                    if (gameManager.GameMode_Oracle && GamePowerIndex <= 0)
                    {
                        // Hides the crazy-mode banner and animations and returns the court to its
                        // normal animation before the mode and music are changed.
                        if (this.CrazyModeObj != null)
                        {
                            this.CrazyModeObj.gameObject.SetActive(false);
                        }
                        this.SetCrazyAnimVisiblefalse();
                        this.mCourt.SetAnimCrazyNormal();
                        GameCurMode = 1;
                        if (GlobalGameDate.GameMode == 1)
                        {
                            this.Mode_Flash.SetAnim1_Normal();
                        }
                        // Background music after crazy mode: track 4 when Game_Operation is 1,
                        // otherwise the 5, 6, 11 set in GameMode 0, otherwise track 1. Effect 38
                        // plays in every case.
                        if (GlobalGameDate.Game_Operation == 1)
                        {
                            this.gameGui.gameMusicContronler.PlayGameBgMusic(4);
                        }
                        else if (GlobalGameDate.GameMode == 0)
                        {
                            this.gameGui.gameMusicContronler.SetArrayBGMusicPlay(5, 6, 11);
                        }
                        else
                        {
                            this.gameGui.gameMusicContronler.PlayGameBgMusic(1);
                        }
                        this.gameGui.gameMusicContronler.PlayEffectSound(38);
                    }
                    break;
            }
            return false;
        }

    /// <summary>
    /// Called with GameOverType 1 (time limit), 2 (step limit) or anything else (no limit). For
    /// types 1 and 2 the readout and bar always update. TempCheckTime gates the warning logic,
    /// which uses TimeWarnTime, TimeWarnIndex and isShowPetSad carried across calls.
    /// </summary>
    private void CheckWarnTime(bool TempCheckTime)
    {
        if (gameManager.GameOverType == 1)
        {
            // The court's highest stack height drives the overflow warning; 17 is the warning
            // threshold in every branch below.
            int curMaxHeight = this.mCourt.CheckCourtMaxHeight();
            // Whole seconds left, truncated and clamped at zero: GameOverParameter 90 with
            // mGameTime 85.7 gives 4.
            int showTimeNumber = (int)(this.gameManager.GameOverParameter - (float)this.gameManager.mGameTime);
            if (showTimeNumber < 0)
            {
                showTimeNumber = 0;
            }
            // Splits the seconds into minutes and seconds, e.g. 125 becomes 2 and 5. They are
            // formatted by CTools.getNumString with lengths 1 and 2, joined and parsed back into
            // one int for the three-digit NumberShow.
            int number1 = showTimeNumber / 60;
            int number2 = showTimeNumber % 60;
            this.StartTime.HpNumber = int.Parse(CTools.getNumString(number1.ToString(), 1) + CTools.getNumString(number2.ToString(), 2));
            this.StartTime.SetLength = 3;
            this.StartTime.Init();
            // Fraction of time left for the bar, e.g. limit 60 with 45 used gives 0.25. It is
            // clamped at 0 so the bar stays empty once time is up.
            float timeParameter = (this.gameManager.GameOverParameter - (float)this.gameManager.mGameTime) / this.gameManager.GameOverParameter;
            if (timeParameter < 0f)
            {
                timeParameter = 0f;
            }
            this.GameTimeSprite.value = timeParameter;
            if (TempCheckTime)
            {
                // The last-10-seconds warning takes priority over the height warning; the height
                // check runs only when more time is left.
                if (this.gameManager.GameOverParameter - (float)this.gameManager.mGameTime <= 10f)
                {
                    // isShowPetSad latches for the length of a warning, so the 50 percent roll for
                    // the pet's worried pose happens once per warning, not once per frame. The
                    // latch clears in the final else branch.
                    if (!this.isShowPetSad)
                    {
                        isShowPetSad = true;
                        if (UnityEngine.Random.Range(0, 100) < 50 && GlobalGameDate.GameUsePet > 0)
                        {
                            this.PetsAim[(int)GlobalGameDate.GameUsePet - 1].setNormalState1();
                        }
                    }
                    // TimeWarnIndex is set to 0 just before the test, so the threshold here is 1.2
                    // s and tick sound 15 plays about every 1.2 s.
                    this.TimeWarnTime += Time.deltaTime;
                    this.TimeWarnIndex = 0;
                    if (this.TimeWarnTime >= 1.2f - 0.1f * this.TimeWarnIndex)
                    {
                        this.TimeWarnIndex++;
                        this.TimeWarnTime = 0f;
                        if (this.TimeWarnIndex >= 8)
                        {
                            this.TimeWarnIndex = 8;
                        }
                        this.gameGui.gameMusicContronler.PlayEffectSound(15);
                    }
                    // At the start of a warning, sounds 15 and 8 play together once;
                    // TimeWarnSoundPlay keeps them from repeating while it stays true.
                    if (!this.TimeWarnSoundPlay)
                    {
                        this.TimeWarnSoundPlay = true;
                        this.gameGui.gameMusicContronler.PlayEffectSound(15);
                        this.gameGui.gameMusicContronler.PlayEffectSound(8);
                    }
                    // The warning animation is built once from prefab LoadObjName[56] at a fixed
                    // GUI position, then only shown again on later warnings.
                    if (this.GameTimeWarnObj == null)
                    {
                        GameObject TimeWarnObjObject = CreatObj(this.myResourcesManager.GetObj(GameRunControler.LoadObjName[56]), 12f, -45f, 1100f, this.gameGui.GUIParent);
                        this.GameTimeWarnObj = TimeWarnObjObject.GetComponent<UIAnimationButton>();
                        // Integer math speeds the animation up as time runs out: 10 s left gives 6
                        // - 5 = 1, 4 s gives 4 and 0 s gives 6.
                        this.GameTimeWarnObj.skeletonAnimation.timeScale = 6 - (int)(gameManager.GameOverParameter - gameManager.mGameTime) /2;
                    }
                    else
                    {
                        this.GameTimeWarnObj.gameObject.SetActive(true);
                        this.GameTimeWarnObj.skeletonAnimation.timeScale = 6 - (int)(gameManager.GameOverParameter - gameManager.mGameTime) /2;
                    }
                }
                else if (curMaxHeight >= 17 && !this.m_Invincible && PaySkillIndex == 0)
                {
                    if (!this.isShowPetSad)
                    {
                        isShowPetSad = true;
                        if (UnityEngine.Random.Range(0, 100) < 50 && GlobalGameDate.GameUsePet > 0)
                        {
                            this.PetsAim[(int)GlobalGameDate.GameUsePet - 1].setNormalState1();
                        }
                    }
                    this.TimeWarnTime += Time.deltaTime;
                    // The tick interval comes from stack height: height 17 gives index 10 and 0.5
                    // s, height 20 gives index 7 and 0.8 s.
                    this.TimeWarnIndex = 10 - (curMaxHeight - 17);
                    if (this.TimeWarnTime >= 1.5f - 0.1f * this.TimeWarnIndex)
                    {
                        this.TimeWarnTime = 0f;
                        this.gameGui.gameMusicContronler.PlayEffectSound(15);
                    }
                    if (!this.TimeWarnSoundPlay)
                    {
                        this.TimeWarnSoundPlay = true;
                        this.gameGui.gameMusicContronler.PlayEffectSound(15);
                        this.gameGui.gameMusicContronler.PlayEffectSound(8);
                    }
                    if (this.GameTimeWarnObj == null)
                    {
                        GameObject TimeWarnObjObject = this.CreatObj(this.myResourcesManager.GetObj(GameRunControler.LoadObjName[56]), 12f, -45f, 1100f, this.gameGui.GUIParent);
                        this.GameTimeWarnObj = TimeWarnObjObject.GetComponent<UIAnimationButton>();
                        // The animation speed grows with height: 17 gives 1 and 20 gives 4.
                        this.GameTimeWarnObj.skeletonAnimation.timeScale = 1 + (curMaxHeight - 17);
                    }
                    else
                    {
                        this.GameTimeWarnObj.gameObject.SetActive(true);
                        this.GameTimeWarnObj.skeletonAnimation.timeScale = 1 + (curMaxHeight - 17);
                    }
                }
                else
                {
                    // No warning applies: the latch is cleared, a pet still in anim_normal1 goes
                    // back to its normal state and the warning object is hidden. TimeWarnTime
                    // keeps its value.
                    this.isShowPetSad = false;
                    if (GlobalGameDate.GameUsePet > 0 && this.PetsAim[(int)GlobalGameDate.GameUsePet - 1].curAnimName == this.PetsAim[(int)GlobalGameDate.GameUsePet - 1].anim_normal1)
                    {
                        this.PetsAim[(int)GlobalGameDate.GameUsePet - 1].setNormalState();
                    }
                    if (this.GameTimeWarnObj != null)
                    {
                        this.GameTimeWarnObj.gameObject.SetActive(false);
                    }
                }
            }
        }
        else if (gameManager.GameOverType == 2)
        {
            // Step-limited mode reads the same height and uses the same warning structure,
            // counting moves left instead of seconds.
            int curMaxHeight = this.mCourt.CheckCourtMaxHeight();
            // Steps left are shown as a plain number, not split into minutes, and are not clamped
            // at zero.
            this.StartTime.HpNumber = this.gameManager.GameOverParameter - (int)this.gameManager.mGameStep;
            this.StartTime.SetLength = 3;
            this.StartTime.Init();
            // Multiplying by 1f forces float division: a limit of 30 with 12 steps used gives 0.6.
            float timeParameter = 1f * (this.gameManager.GameOverParameter - (int)this.gameManager.mGameStep) / this.gameManager.GameOverParameter;
            this.GameTimeSprite.value = timeParameter;
            if (TempCheckTime)
            {
                if (this.gameManager.GameOverParameter - (int)this.gameManager.mGameStep <= 10)
                {
                    if (!this.isShowPetSad)
                    {
                        isShowPetSad = true;
                        if (UnityEngine.Random.Range(0, 100) < 50 && GlobalGameDate.GameUsePet > 0)
                        {
                            this.PetsAim[(int)GlobalGameDate.GameUsePet - 1].setNormalState1();
                        }
                    }
                    this.TimeWarnTime += Time.deltaTime;
                    // Ticks speed up as steps run out: 10 left gives index 0 and 1.5 s, 3 left
                    // gives index 7 and 0.8 s.
                    this.TimeWarnIndex = 10 - (gameManager.GameOverParameter - (int)gameManager.mGameStep);
                    if (this.TimeWarnTime >= 1.5f - 0.1f * this.TimeWarnIndex)
                    {
                        this.TimeWarnTime = 0f;
                        this.gameGui.gameMusicContronler.PlayEffectSound(15);
                    }
                    if (!this.TimeWarnSoundPlay)
                    {
                        this.TimeWarnSoundPlay = true;
                        this.gameGui.gameMusicContronler.PlayEffectSound(15);
                        this.gameGui.gameMusicContronler.PlayEffectSound(8);
                    }
                    if (this.GameTimeWarnObj == null)
                    {
                        GameObject TimeWarnObjObject = CreatObj(this.myResourcesManager.GetObj(GameRunControler.LoadObjName[56]), 12f, -45f, 1100f, this.gameGui.GUIParent);
                        this.GameTimeWarnObj = TimeWarnObjObject.GetComponent<UIAnimationButton>();
                        // 10 steps left gives timeScale 1, 2 left gives 5.
                        this.GameTimeWarnObj.skeletonAnimation.timeScale = 6 - (gameManager.GameOverParameter - (int)gameManager.mGameStep) /2;
                    }
                    else
                    {
                        this.GameTimeWarnObj.gameObject.SetActive(true);
                        this.GameTimeWarnObj.skeletonAnimation.timeScale = 6 - (gameManager.GameOverParameter - (int)gameManager.mGameStep) /2;
                    }
                }
                else if (curMaxHeight >= 17 && !this.m_Invincible && PaySkillIndex == 0)
                {
                    if (!this.isShowPetSad)
                    {
                        isShowPetSad = true;
                        if (UnityEngine.Random.Range(0, 100) < 50 && GlobalGameDate.GameUsePet > 0)
                        {
                            this.PetsAim[(int)GlobalGameDate.GameUsePet - 1].setNormalState1();
                        }
                    }
                    this.TimeWarnTime += Time.deltaTime;
                    this.TimeWarnIndex = 10 - (curMaxHeight - 17);
                    if (this.TimeWarnTime >= 1.5f - 0.1f * this.TimeWarnIndex)
                    {
                        this.TimeWarnTime = 0f;
                        this.gameGui.gameMusicContronler.PlayEffectSound(15);
                    }
                    if (!this.TimeWarnSoundPlay)
                    {
                        this.TimeWarnSoundPlay = true;
                        this.gameGui.gameMusicContronler.PlayEffectSound(15);
                        this.gameGui.gameMusicContronler.PlayEffectSound(8);
                    }
                    if (this.GameTimeWarnObj == null)
                    {
                        GameObject TimeWarnObjObject = this.CreatObj(this.myResourcesManager.GetObj(GameRunControler.LoadObjName[56]), 12f, -45f, 1100f, this.gameGui.GUIParent);
                        this.GameTimeWarnObj = TimeWarnObjObject.GetComponent<UIAnimationButton>();
                        this.GameTimeWarnObj.skeletonAnimation.timeScale = 1 + (curMaxHeight - 17);
                    }
                    else
                    {
                        this.GameTimeWarnObj.gameObject.SetActive(true);
                        this.GameTimeWarnObj.skeletonAnimation.timeScale = 1 + (curMaxHeight - 17);
                    }
                }
                else
                {
                    this.isShowPetSad = false;
                    if (GlobalGameDate.GameUsePet > 0 && this.PetsAim[(int)GlobalGameDate.GameUsePet - 1].curAnimName == this.PetsAim[(int)GlobalGameDate.GameUsePet - 1].anim_normal1)
                    {
                        this.PetsAim[(int)GlobalGameDate.GameUsePet - 1].setNormalState();
                    }
                    if (this.GameTimeWarnObj != null)
                    {
                        this.GameTimeWarnObj.gameObject.SetActive(false);
                    }
                }
            }
        }
        else if (TempCheckTime)
        {
            // Without a time or step limit there is no readout to update; only the stack-height
            // warning runs, and only when TempCheckTime is set.
            int curMaxHeight = this.mCourt.CheckCourtMaxHeight();
            if (curMaxHeight >= 17 && !this.m_Invincible && PaySkillIndex == 0)
            {
                if (!this.isShowPetSad)
                {
                    isShowPetSad = true;
                    if (UnityEngine.Random.Range(0, 100) < 50 && GlobalGameDate.GameUsePet > 0)
                    {
                        this.PetsAim[(int)GlobalGameDate.GameUsePet - 1].setNormalState1();
                    }
                }
                this.TimeWarnTime += Time.deltaTime;
                // Same tick rule as the limited modes: height 18 gives index 9 and a 0.6 s
                // interval.
                this.TimeWarnIndex = 10 - (curMaxHeight - 17);
                if (this.TimeWarnTime >= 1.5f - 0.1f * this.TimeWarnIndex)
                {
                    this.TimeWarnTime = 0f;
                    this.gameGui.gameMusicContronler.PlayEffectSound(15);
                }
                if (!this.TimeWarnSoundPlay)
                {
                    this.TimeWarnSoundPlay = true;
                    this.gameGui.gameMusicContronler.PlayEffectSound(15);
                    this.gameGui.gameMusicContronler.PlayEffectSound(8);
                }
                if (this.GameTimeWarnObj == null)
                {
                    GameObject TimeWarnObjObject = this.CreatObj(this.myResourcesManager.GetObj(GameRunControler.LoadObjName[56]), 12f, -45f, 1100f, this.gameGui.GUIParent);
                    this.GameTimeWarnObj = TimeWarnObjObject.GetComponent<UIAnimationButton>();
                    this.GameTimeWarnObj.skeletonAnimation.timeScale = 1 + (curMaxHeight - 17);
                }
                else
                {
                    this.GameTimeWarnObj.gameObject.SetActive(true);
                    this.GameTimeWarnObj.skeletonAnimation.timeScale = 1 + (curMaxHeight - 17);
                }
            }
            else
            {
                this.isShowPetSad = false;
                // Skipped when no pet is in use, since GameUsePet 0 would index PetsAim at -1.
                if(GlobalGameDate.GameUsePet > 0){
                if (this.PetsAim[(int)GlobalGameDate.GameUsePet - 1].curAnimName == this.PetsAim[(int)GlobalGameDate.GameUsePet - 1].anim_normal1)
                {
                    this.PetsAim[(int)GlobalGameDate.GameUsePet - 1].setNormalState();
                }
                }
                if (this.GameTimeWarnObj != null)
                {
                    this.GameTimeWarnObj.gameObject.SetActive(false);
                }
            }
        }
    }
    /// <summary>
    /// Plays the opening count-up while StartTimeShow is positive. The bar fills and the readout
    /// climbs from 0 to GameOverParameter over one second while the digits blink, then the task
    /// panel or game start is set up and StartTimeShow becomes -2, which stops further runs.
    /// </summary>
    private void ShowTimeLogic()
    {
            if (this.StartTimeShow > 0)
            {
                // Two accumulators: StartTimeShowIndex times the blink and is reset every 0.1 s,
                // while StartTimeShowTime times the fill and is capped at 1 s.
                this.StartTimeShowIndex += Time.deltaTime;

                this.StartTimeShowTime += Time.deltaTime;
                if (this.StartTimeShowTime >= 1f)
                {
                    this.StartTimeShowTime = 1f;
                }
                // The shown value grows linearly: half a second into a 120 limit gives 60.
                // Dividing back gives StartTimeShowTime itself, so the bar goes from 0 to 1.
                this.StartTimeShowParameter = this.StartTimeShowTime * this.gameManager.GameOverParameter / 1f;
                float timeParameter = this.StartTimeShowParameter / this.gameManager.GameOverParameter;

                this.GameTimeSprite.value = timeParameter;

                // Digits are hidden from 0.05 s into each blink cycle and shown again at 0.1 s,
                // unless the fill has finished, when the finishing block runs instead.
                if (this.StartTimeShowIndex >= 0.05f)
                {
                    if (this.StartTimeShowTime >= 1f)
                    {
                        this.StartTimeShowIndex = 0f;
                        this.StartTimeShowTime = 0f;
                        // Any value not above zero stops this method; resetting both timers first
                        // leaves them ready for another count-up.
                        this.StartTimeShow = -2;
                        // Match games 1 and 2 use task type GameMatch + 6, e.g. 7 for match 1.
                        // When Game_ShowTask is 0 the panel stays open and clicks on this object
                        // are turned off. Otherwise the panel is built, initialized and hidden,
                        // and ShowGameTask is called.
                        if (GlobalGameDate.GameMatch == 1 || GlobalGameDate.GameMatch == 2)
                        {
                            if (GlobalGameDate.Game_ShowTask == 0)
                            {
                                CTools.SetButtonCanOnClick(this.gameObject, false);
                                GameObject TempTaskObj = this.gameGui.ShowGameTask();
                                GameTaskControler Tempcontroler = TempTaskObj.GetComponent<GameTaskControler>();
                                Tempcontroler.gameRun = this;
                                Tempcontroler.Init(GlobalGameDate.GameMatch + 6);
                                this.TaskControler = Tempcontroler;
                            }
                            else
                            {
                                GameObject TempTaskObj = this.gameGui.ShowGameTask();
                                GameTaskControler Tempcontroler = TempTaskObj.GetComponent<GameTaskControler>();
                                Tempcontroler.gameRun = this;
                                Tempcontroler.Init(GlobalGameDate.GameMatch + 6);
                                TempTaskObj.SetActive(false);
                                this.ShowGameTask();
                                this.TaskControler = Tempcontroler;
                            }
                        }
                        else if (GlobalGameDate.GameMode == 0)
                        {
                            // In GameMode 0, four level and teaching-step pairs always take the
                            // hidden-panel path and two always take the open-panel path, whatever
                            // Game_ShowTask is. Every other level falls back to the Game_ShowTask
                            // choice.
                            if (GlobalGameDate.GameLevel == -1 && GlobalGameDate.TeachingSaveStep == -1)
                            {
                                GameObject TempTaskObj = this.gameGui.ShowGameTask();
                                GameTaskControler Tempcontroler = TempTaskObj.GetComponent<GameTaskControler>();
                                Tempcontroler.gameRun = this;
                                Tempcontroler.Init(gameManager.PassLevelType);
                                TempTaskObj.SetActive(false);
                                this.ShowGameTask();
                                this.TaskControler = Tempcontroler;
                            }
                            else if (GlobalGameDate.GameLevel == 3 && GlobalGameDate.TeachingSaveStep == 6)
                            {
                                GameObject TempTaskObj = this.gameGui.ShowGameTask();
                                GameTaskControler Tempcontroler = TempTaskObj.GetComponent<GameTaskControler>();
                                Tempcontroler.gameRun = this;
                                Tempcontroler.Init(gameManager.PassLevelType);
                                TempTaskObj.SetActive(false);
                                this.ShowGameTask();
                                this.TaskControler = Tempcontroler;
                            }
                            else if (GlobalGameDate.GameLevel == 1 && GlobalGameDate.TeachingSaveStep == 0)
                            {
                                GameObject TempTaskObj = this.gameGui.ShowGameTask();
                                GameTaskControler Tempcontroler = TempTaskObj.GetComponent<GameTaskControler>();
                                Tempcontroler.gameRun = this;
                                Tempcontroler.Init(gameManager.PassLevelType);
                                TempTaskObj.SetActive(false);
                                this.ShowGameTask();
                                this.TaskControler = Tempcontroler;
                            }
                            else if (GlobalGameDate.GameLevel == 17 && GlobalGameDate.TeachingSaveStep == 1)
                            {
                                GameObject TempTaskObj = this.gameGui.ShowGameTask();
                                GameTaskControler Tempcontroler = TempTaskObj.GetComponent<GameTaskControler>();
                                Tempcontroler.gameRun = this;
                                Tempcontroler.Init(gameManager.PassLevelType);
                                TempTaskObj.SetActive(false);
                                this.ShowGameTask();
                                this.TaskControler = Tempcontroler;
                            }
                            else if (GlobalGameDate.GameLevel == 15 && GlobalGameDate.TeachingSaveStep == 115)
                            {
                                CTools.SetButtonCanOnClick(this.gameObject, false);
                                GameObject TempTaskObj = this.gameGui.ShowGameTask();
                                GameTaskControler Tempcontroler = TempTaskObj.GetComponent<GameTaskControler>();
                                Tempcontroler.gameRun = this;
                                Tempcontroler.Init(gameManager.PassLevelType);
                                this.TaskControler = Tempcontroler;
                            }
                            else if (GlobalGameDate.GameLevel == 9 && GlobalGameDate.TeachingSaveStep == 75)
                            {
                                CTools.SetButtonCanOnClick(this.gameObject, false);
                                GameObject TempTaskObj = this.gameGui.ShowGameTask();
                                GameTaskControler Tempcontroler = TempTaskObj.GetComponent<GameTaskControler>();
                                Tempcontroler.gameRun = this;
                                Tempcontroler.Init(gameManager.PassLevelType);
                                this.TaskControler = Tempcontroler;
                            }
                            else
                            {
                                if (GlobalGameDate.Game_ShowTask == 0)
                                {
                                    CTools.SetButtonCanOnClick(this.gameObject, false);
                                    GameObject TempTaskObj = this.gameGui.ShowGameTask();
                                    GameTaskControler Tempcontroler = TempTaskObj.GetComponent<GameTaskControler>();
                                    Tempcontroler.gameRun = this;
                                    Tempcontroler.Init(gameManager.PassLevelType);
                                    this.TaskControler = Tempcontroler;
                                }
                                else
                                {
                                    GameObject TempTaskObj = this.gameGui.ShowGameTask();
                                    GameTaskControler Tempcontroler = TempTaskObj.GetComponent<GameTaskControler>();
                                    Tempcontroler.gameRun = this;
                                    Tempcontroler.Init(gameManager.PassLevelType);
                                    TempTaskObj.SetActive(false);
                                    this.ShowGameTask();
                                    this.TaskControler = Tempcontroler;
                                }
                            }
                        }
                        else
                        {
                            // Other modes have no task panel and start the game right away.
                            this.CreatStartGame();
                        }

                        // Ends on the full limit: with StartShowType 0 a limit of 90 is split into
                        // 1 and 30 for the minutes and seconds form, with StartShowType 1 it is
                        // shown as is, and the bar is set full.
                        this.StartTime.SetVisible(true);
                        if (this.StartShowType == 0)
                        {
                            int ShowNum = this.gameManager.GameOverParameter;
                            int gameover_number1 = ShowNum / 60;
                            int gameover_number2 = ShowNum % 60;
                            this.StartTime.HpNumber = int.Parse(CTools.getNumString(gameover_number1.ToString(), 1) + CTools.getNumString(gameover_number2.ToString(), 2));
                            this.StartTime.Init();
                        }
                        else if (this.StartShowType == 1)
                        {
                            this.StartTime.HpNumber = this.gameManager.GameOverParameter;
                            this.StartTime.Init();
                        }
                        this.GameTimeSprite.value = 1f;
                    }
                    else
                    {
                        this.StartTime.SetVisible(false);
                    }
                }
                if (this.StartTimeShowIndex >= 0.1f)
                {
                    this.StartTimeShowIndex = 0f;
                    this.StartTime.SetVisible(true);
                }
                // Runs every frame of the count-up, including the finishing one. There
                // StartTimeShowParameter still equals GameOverParameter, so it writes the same
                // full value and sets the length to 3.
                if (this.StartShowType == 0)
                {
                    int ShowNum = (int)this.StartTimeShowParameter;
                    int gameover_number1 = ShowNum / 60;
                    int gameover_number2 = ShowNum % 60;
                    this.StartTime.HpNumber = int.Parse(CTools.getNumString(gameover_number1.ToString(), 1) + CTools.getNumString(gameover_number2.ToString(), 2));
                    this.StartTime.SetLength = 3;
                    this.StartTime.Init();
                }
                else if (this.StartShowType == 1)
                {
                    this.StartTime.HpNumber = (int)this.StartTimeShowParameter;
                    this.StartTime.SetLength = 3;
                    this.StartTime.Init();
                }
            }
    }
    /// <summary>
    /// Only pets 2, 4 and 6 have this timed skill. It fires once in each whole second of play time
    /// that is a multiple of 30, skipping second 0.
    /// </summary>
    private void chuckPetReleaseSkillAnimation()
    {
            if ((int)GlobalGameDate.GameUsePet == 2 || (int)GlobalGameDate.GameUsePet == 4 || (int)GlobalGameDate.GameUsePet == 6)
            {
                int temp = (int)gameManager.mGameTime;
                // At mGameTime 30.4, temp is 30 and num is 0, so the skill can fire; at 31.0 num
                // is 1, which clears the latch for the next multiple of 30.
                int num = temp % 30;
                if (num != 0)
                {
                    GlobalGameDate.GameUsePetReleaseSkill = false;
                }
                // GameUsePetReleaseSkill latches within the firing second, so the frames from 30.0
                // to 30.99 trigger the skill only once.
                if (num == 0 && temp != 0 && GlobalGameDate.GameUsePetReleaseSkill == false)
                {
                    GlobalGameDate.GameUsePetReleaseSkill = true;
                    // The pet is moved to petSkillTageObj's position before its skill animation
                    // plays.
                    PetsAim[(int)GlobalGameDate.GameUsePet - 1].transform.position = petSkillTageObj.transform.position;
                    if ((int)GlobalGameDate.GameUsePet == 2 || (int)GlobalGameDate.GameUsePet == 4 || (int)GlobalGameDate.GameUsePet == 6)
                    {
                        GlobalGameDate.GameUsePetReleaseSkill = true;
                        // The xuyuan2 animation is skipped while the pet is in anim_normal1, the
                        // same animation CheckWarnTime checks before restoring the normal state;
                        // petSkillOpen is still set.
                        if (this.PetsAim[(int)GlobalGameDate.GameUsePet - 1].curAnimName != this.PetsAim[(int)GlobalGameDate.GameUsePet - 1].anim_normal1)
                        {
                            PetsAim[(int)GlobalGameDate.GameUsePet - 1].setPressArrayState("xuyuan2");
                        }
                        petSkillOpen = true;
                    }
                }
            }
    }
    /// <summary>
    /// Moves the active pet to the position of a neighbouring PetsAim entry: pet 1 takes entry 1's
    /// position, and any other pet takes the entry before it, e.g. GameUsePet 4 copies PetsAim[2]
    /// into PetsAim[3]. GameUsePet must be at least 1.
    /// </summary>
    private void restoreAnimationPostion()
    {
        if ((int)GlobalGameDate.GameUsePet - 1 == 0)
        {
            PetsAim[(int)GlobalGameDate.GameUsePet - 1].transform.position = PetsAim[(int)GlobalGameDate.GameUsePet].transform.position;
        }
        else
        {
            PetsAim[(int)GlobalGameDate.GameUsePet - 1].transform.position = PetsAim[(int)GlobalGameDate.GameUsePet - 2].transform.position;
        }
    }
}
