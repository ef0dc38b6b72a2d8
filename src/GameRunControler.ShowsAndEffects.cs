/*
 * Builds the game's on-screen effects and handles the callbacks that fire when those effects
 * finish. It also works out the star rating and rewards at the end of a level. The Creat* methods
 * instantiate a prefab, reparent it under gameGui.GUIParent or PaintParent, and reset its
 * transform; some keep the result in shared fields such as StartTime, OverTime, PayObj1, PayObj2
 * and ReadyGoObj. The *OK callbacks receive the finished effect object, often destroy it, and then
 * move shared state along: BlockType_* counters, mIsPaused, mPlayType, mIsGameOver and teaching
 * steps. Score and target popups are created inactive and queued in FuwenList. UpdateFuwenList
 * then releases them one at a time. GameCreatScoreIndex counts popups that have been created, and
 * GameRunBlockMuBiao decrements it when a target popup arrives.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Spine;
using AnimationState = Spine.AnimationState;
using CodeStage.AntiCheat.ObscuredTypes;

public partial class GameRunControler : MonoBehaviour
{
    /// <summary>
    /// Picks the star count by testing mGameScore against the three thresholds from highest to
    /// lowest, then writes the reward statics on GameWinControler. Money is base × (1 +
    /// GameHeroLevelAddSilver / 100) × (1 + GameUsePetAddMoney), truncated to int; for example,
    /// base 90 with AddSilver 20 and pet bonus 0 gives 90 × 1.2 × 1 = 108.
    /// </summary>
    public void SetWinStars(GameWinControler winObj)
    {
        // A score below GameFirstScore matches no branch, so StarNum and every reward static keep
        // whatever values they already had.
        if (gameManager.mGameScore >= gameManager.GameThirdScore)
        {
            winObj.StarNum = 3;
            GameWinControler.GameWin_GetJingli = 5;
            // The lock entry for the current level is read at GameLevel - 1, so GameLevel is
            // treated as 1-based here; when that entry equals 7, the base money is 900 instead of
            // 90 and FirstThreeStar is set.
            if ((int)GlobalGameDate.GameLevelLock[GlobalGameDate.GameLevel - 1] == 7)
            {
                winObj.FirstThreeStar = true;
                GameWinControler.GameWin_GetMoney = (int)((float)900 * (1 + (float)GlobalGameDate.GameHeroLevelAddSilver / 100) * (float)(1 + (float)GlobalGameDate.GameUsePetAddMoney));
            }
            else
            {
                GameWinControler.GameWin_GetMoney = (int)((float)90 * (1 + (float)GlobalGameDate.GameHeroLevelAddSilver / 100) * (float)(1 + (float)GlobalGameDate.GameUsePetAddMoney));
            }

            // Experience is scaled in place by (1 + GameUsePetAddExp), so the unscaled amount must
            // already be stored on entry; for example, 100 with a pet bonus of 0.5 becomes 150.
            GameWinControler.GameWin_GetExp = (int)((int)GameWinControler.GameWin_GetExp * (float)(1 + (float)GlobalGameDate.GameUsePetAddExp));
            GameWinControler.GameWin_GetComboExp = (int)((int)GameWinControler.GameWin_GetComboExp * (float)(1 + (float)GlobalGameDate.GameUsePetAddExp));
        }
        else if (gameManager.mGameScore >= gameManager.GameSecondScore)
        {
            winObj.StarNum = 2;
            GameWinControler.GameWin_GetJingli = 0;
            GameWinControler.GameWin_GetExp = (int)((int)GameWinControler.GameWin_GetExp * (float)(1 + (float)GlobalGameDate.GameUsePetAddExp));
            GameWinControler.GameWin_GetComboExp = (int)((int)GameWinControler.GameWin_GetComboExp * (float)(1 + (float)GlobalGameDate.GameUsePetAddExp));
            // The two-star tier uses the same pattern with lock value 5 and bases 600 or 60.
            if ((int)GlobalGameDate.GameLevelLock[GlobalGameDate.GameLevel - 1] == 5)
            {
                GameWinControler.GameWin_GetMoney = (int)((float)600 * (1 + (float)GlobalGameDate.GameHeroLevelAddSilver / 100) * (float)(1 + (float)GlobalGameDate.GameUsePetAddMoney));
            }
            else
            {
                GameWinControler.GameWin_GetMoney = (int)((float)60 * (1 + (float)GlobalGameDate.GameHeroLevelAddSilver / 100) * (float)(1 + (float)GlobalGameDate.GameUsePetAddMoney));
            }
        }
        else if (gameManager.mGameScore >= gameManager.GameFirstScore)
        {
            winObj.StarNum = 1;
            // The one-star tier checks for lock value 3 and uses bases 300 or 30.
            if ((int)GlobalGameDate.GameLevelLock[GlobalGameDate.GameLevel - 1] == 3)
            {
                GameWinControler.GameWin_GetMoney = (int)((float)300 * (1 + (float)GlobalGameDate.GameHeroLevelAddSilver / 100) * (float)(1 + (float)GlobalGameDate.GameUsePetAddMoney));
            }
            else
            {
                GameWinControler.GameWin_GetMoney = (int)((float)30 * (1 + (float)GlobalGameDate.GameHeroLevelAddSilver / 100) * (float)(1 + (float)GlobalGameDate.GameUsePetAddMoney));
            }
            // Only the one-star tier zeroes experience and combo experience; the higher tiers
            // scale them instead.
            GameWinControler.GameWin_GetJingli = 0;

            GameWinControler.GameWin_GetExp = 0;
            GameWinControler.GameWin_GetComboExp = 0;
        }

    }
    /// <summary>
    /// Called when the start countdown effect ends. It marks the start display as finished
    /// (StartTimeShow = 1, where CreatStartTime set -1) and shows a zero time.
    /// </summary>
    private void StartTimeOK(GameObject CObject)
    {
        gameGui.gameMusicContronler.PlayEffectSound(GameMusicAudioContronler.EffectSound_StartGameTimeOver);
        StartTimeShow = 1;
        // Zero seconds splits into B = 0 minutes and S = 0 seconds; the two formatted strings are
        // joined and parsed back into one int for the number display.
        int EndNum = 0;
        int B = EndNum / 60;
        int S = EndNum % 60;
        StartTime.HpNumber = int.Parse(CTools.getNumString(B.ToString(), 1) + CTools.getNumString(S.ToString(), 2));
        StartTime.SetLength = 3;
        StartTime.Init();
        StartTime.SetAnim_Normal1();
    }
    /// <summary>
    /// Called when the closing countdown effect ends; it sets mIsGameOver to -3 and starts the
    /// display's normal animation.
    /// </summary>
    private void OverTimeOK(GameObject CObject)
    {
        gameGui.gameMusicContronler.PlayEffectSound(GameMusicAudioContronler.EffectSound_StartGameTimeOver);
        mIsGameOver = -3;
        OverTime.SetAnim_Normal1();
    }
    /// <summary>
    /// The effect object is destroyed before the teaching check starts, so the check never touches
    /// the removed object.
    /// </summary>
    private void RemoveShowOK(GameObject CObject)
    {
        Destroy(CObject);
        StartCoroutine(ChuckHasTeaching());
    }
    /// <summary>
    /// Runs only while newIsInTeaching is set. It waits 0.1 s and then checks the teaching step.
    /// The flag is cleared at the end, so one raised flag leads to at most one pass.
    /// </summary>
    IEnumerator ChuckHasTeaching()
    {
        if (GlobalGameDate.newIsInTeaching)
        {
            yield return new WaitForSeconds(0.1f);
            if (GlobalGameDate.TeachingSaveStep == 0 && GlobalGameDate.TeachingStep == 20)
            {
            }
            if (GlobalGameDate.GameLevel == 2 && GlobalGameDate.TeachingSaveStep == 5 && GlobalGameDate.TeachingStep == 20)
            {
            }
            // On level 3 at saved step 6, with teaching active and TeachingStep at 40, the step
            // moves to 45 and the teaching pause is released.
            if (GlobalGameDate.GameLevel == 3 && GlobalGameDate.TeachingSaveStep == 6 && gameManager.IsTeaching && GlobalGameDate.TeachingStep == 40)
            {
                GlobalGameDate.TeachingStep = 45;
                isTeachPause = false;
            }

            GlobalGameDate.newIsInTeaching = false;
        }
    }
    private void FenliShowOK(GameObject CObject)
    {
        Destroy(CObject);
    }
    /// <summary>
    /// Acts only when BlockType_Xuyuan is -1, the marker that PaySkillShowOK case 2 sets. Changing
    /// it to 1 means a repeated callback will not cast the skill again.
    /// </summary>
    private void XuyuanShowOK(GameObject CObject)
    {
        if (BlockType_Xuyuan == -1)
        {
            BlockType_Xuyuan = 1;
            mCourt.ShowXuyuanSkill(5, 0, Block, PaintParent, this);
            if (GlobalGameDate.GameMode == 0 && gameManager.GameBlockStar_Lan > 0)
            {
                // Random.Range with int arguments returns 0 to 99, so "<= 50" matches 51 of 100
                // values, a 51% chance.
                if (UnityEngine.Random.Range(0, 100) <= 50)
                {
                    mCourt.ShowXuyuanSkillFuwen(Block, PaintParent, this);
                }
            }
        }
        Destroy(CObject);
    }
    /// <summary>
    /// Unpauses and fills three rows (j = 2, 1, 0) across the columns from InitSteelLeftLength up
    /// to, but not including, 10 - InitSteelRightLength. For example, with left and right lengths
    /// of 1, columns 1 to 8 give 8 blocks per row and 24 in all.
    /// </summary>
    private void XuebengShowOK(GameObject CObject)
    {
        mIsPaused = false;
        for (int j = 2; j >= 0; j--)
        {
            for (int i = gameManager.InitSteelLeftLength; i < 10 - gameManager.InitSteelRightLength; i++)
            {
                GameObject temp = Instantiate(BlockXuebeng.gameObject) as GameObject;
                temp.transform.parent = PaintParent;
                // Each block starts at local (0, 200, 0) under PaintParent; placeBlock then
                // assigns its grid cell.
                temp.transform.localPosition = CTools.getVector3(0, 200, 0);
                temp.transform.localRotation = Quaternion.Euler(0, 0, 0);
                temp.transform.localScale = CTools.getVector3(1, 1, 1);
                BlockTile newBlock = temp.GetComponent<BlockTile>();
                newBlock.mColor = 1;
                newBlock.IsMove = true;
                // Only row 0 gets the YunshiDown animation and Skill_Yunshi = 1.
                if (j == 0)
                {
                    newBlock.SetAnimationDaoju_YunshiDown();
                    newBlock.Skill_Yunshi = 1;
                }
                mCourt.placeBlock(newBlock, i, j, 0, 1000);
            }
        }
    }
    private void PaySkillShowOKOver(GameObject CObject)
    {
        Destroy(CObject);
    }
    /// <summary>
    /// Starts the paid skill chosen by PaySkillIndex, but only when that skill's counter is 0.
    /// Afterwards it spends one charge from the first positive counter. Indices 4, 5 and any other
    /// value start nothing, yet the steps after the switch still run.
    /// </summary>
    private void PaySkillShowOK(GameObject CObject)
    {
        switch (PaySkillIndex)
        {
            case 1:
                if (BlockType_Fenli == 0)
                {
                    mIsPaused = true;
                    BlockType_Fenli = 1;
                    gameGui.gameMusicContronler.PlayEffectSound(GameMusicAudioContronler.EffectSound_RMBDaoju1);
                    CreatAssistEffect(myResourcesManager.GetObj(LoadObjName[LoadObjName_AssistEffect_Dizhenbo]));
                    GameObject temp = CreatObj(myResourcesManager.GetObj(LoadObjName[LoadObjName_PaySkill_Fenli]), 0, 0, 1100, gameGui.GUIParent);
                    PayObj1 = temp;
                }
                break;
            case 2:
                if (BlockType_Xuyuan == 0)
                {
                    mIsPaused = true;
                    // -1 is not greater than 0, so the charge chain below skips Xuyuan this time;
                    // XuyuanShowOK later turns -1 into 1.
                    BlockType_Xuyuan = -1;
                    gameGui.gameMusicContronler.PlayEffectSound(GameMusicAudioContronler.EffectSound_RMBDaoju2);
                    CreatAssistEffect(myResourcesManager.GetObj(LoadObjName[LoadObjName_AssistEffect_Xuyuan]));
                    CreatAnim(myResourcesManager.GetObj(LoadObjName[LoadObjName_XuyuanAnim]), 0, 150);
                }
                break;
            case 3:
                if (BlockType_Xuebeng == 0)
                {
                    // Unlike Fenli and Xuyuan, this skill leaves the game unpaused and creates no
                    // effect object here.
                    mIsPaused = false;
                    gameGui.gameMusicContronler.PlayEffectSound(GameMusicAudioContronler.EffectSound_RMBDaoju3);
                    BlockType_Xuebeng = 3;
                }
                break;
            case 4:
                break;
            case 5:
                break;
        }
        // The order Fenli, Xuyuan, Xuebeng decides which counter is spent first; for example, case
        // 3 sets Xuebeng to 3, which gives DaojuIndex 4 and leaves 2 charges.
        if (BlockType_Fenli > 0)
        {
            DaojuIndex = 1;
            BlockType_Fenli--;
        }
        else if (BlockType_Xuyuan > 0)
        {
            DaojuIndex = 3;
            BlockType_Xuyuan--;
        }
        else if (BlockType_Xuebeng > 0)
        {
            DaojuIndex = 4;
            BlockType_Xuebeng--;
        }
        // These steps run on every call, even when no case started a skill. They switch the play
        // type, hide the current tile and clear the preview.
        mPlayType = -3;
        mCurrentTile.SetTileVisible(false);
        ClearYushe();
    }
    public void Particle_HengOver(GameObject Obj)
    {
        ParticleOver Particle = Obj.GetComponent<ParticleOver>();
    }
    public void CreatXuyuanBao(float posX, float posY)
    {
        // Uses the same creation pattern as CreatObj: reparent first, then set local position,
        // rotation and scale, so the position is relative to PaintParent.
        GameObject temp = Instantiate(myResourcesManager.GetObj(LoadObjName[LoadObjName_XuyuanBaoAnim])) as GameObject;
        temp.transform.parent = PaintParent;
        temp.transform.localPosition = CTools.getVector3(posX, posY, 0);
        temp.transform.localRotation = Quaternion.Euler(0, 0, 0);
        temp.transform.localScale = CTools.getVector3(1, 1, 1);
    }

    #region ===MODE.3
    private void CrazyModeShowOK(GameObject CObject)
    {
    }
    #endregion MODE.3


    #region ===GameFuncController.2
    private void SetBeijiFly(GameObject CObject)
    {
        SetBeijiShow(CObject);
    }

    /// <summary>
    /// Spawns LoadObjName[0] at (0, -60, 1100) under the GUI parent.
    /// </summary>
    private void SetBeijiBomb(GameObject CObject)
    {
        CreatObj(myResourcesManager.GetObj(LoadObjName[0]), 0, -60, 1100, gameGui.GUIParent);
    }

    /// <summary>
    /// Adds the arriving popup's number to both mRate and ShowBeiji, capping both at 99. For
    /// example, 95 + 7 = 102, so both become 99. The display is then refreshed and each child
    /// button is set to its pressed state.
    /// </summary>
    private void SetBeijiShow(GameObject CObject)
    {
        NumberShow mNumberShow = CObject.GetComponent<NumberShow>();
        mRate += mNumberShow.HpNumber;
        ShowBeiji.HpNumber += mNumberShow.HpNumber;
        if(mRate >= 99)
        {
            mRate = 99;
            ShowBeiji.HpNumber = 99;
        }

        ShowBeiji.Init();
        UIAnimationButton[] scales = ShowBeiji.gameObject.GetComponentsInChildren<UIAnimationButton>();
        foreach(UIAnimationButton temp in scales)
        {
            temp.setPressState();
        }
    }
    /// <summary>
    /// Sets every crazy-mode animation to isVisible and every ButtonBg to the opposite, so only one
    /// of the two sets is shown at a time.
    /// </summary>
    private void SetCrazyAnimVisible(bool isVisible)
    {
        for (int i = 0; i < CrazyModeAnimation.Length; i++)
        {
            if (!CrazyModeAnimation[i].gameObject.activeSelf)
            {
            }
            CrazyModeAnimation[i].gameObject.SetActive(isVisible);
        }
        for (int i = 0; i < ButtonBg.Length; i++)
        {
            ButtonBg[i].SetActive(!isVisible);
        }
        
    }
    /// <summary>
    /// Resets the press state of inactive animations before they are shown. When
    /// SetShopButtonVisible is true, entries 4, 5, 6 and 12 are left in their current active state.
    /// </summary>
    private void SetCrazyAnimVisible(bool isVisible, bool   SetShopButtonVisible)
    {
        for (int i = 0; i < CrazyModeAnimation.Length; i++)
        {
            if (!CrazyModeAnimation[i].gameObject.activeSelf)
            {
                CrazyModeAnimation[i].setPressState();
            }
            if (SetShopButtonVisible)
            {
                if (!(i == 4 || i == 5 || i == 6 || i == 12))
                {
                    CrazyModeAnimation[i].gameObject.SetActive(isVisible);
                }
            }
            else
            {
                CrazyModeAnimation[i].gameObject.SetActive(isVisible);
            }
        }
    }
    /// <summary>
    /// Hides CrazyModeObj when it is assigned, then uses the one-argument overload, which also
    /// brings the button backgrounds back.
    /// </summary>
    private void CrazyAnimationOver(GameObject Cobj)
    {
        if (CrazyModeObj != null)
        {
            CrazyModeObj.gameObject.SetActive(false);
        }
        SetCrazyAnimVisible(false);
    }
    /// <summary>
    /// Changes only the press state of each animation; active states stay as they are.
    /// </summary>
    private void SetCrazyAnimVisiblefalse()
    {
        for (int i = 0; i < CrazyModeAnimation.Length; i++)
        {
            CrazyModeAnimation[i].setPressState1();
        }
    }
    /// <summary>
    /// GameUsePet is a 1-based index into PetsAim, and 0 skips the pet animation. Pet skill 6 is
    /// checked only in GameMode 1 when the shop buttons are not kept visible.
    /// </summary>
    public void CreatCrazyModeShow(bool SetShopButtonVisible)
    {
        if (GlobalGameDate.GameUsePet > 0)
        {
            PetsAim[GlobalGameDate.GameUsePet - 1].setPressArrayState(PetsAim[GlobalGameDate.GameUsePet - 1].anim_pressArray[0]);
        }
        if (!SetShopButtonVisible && GlobalGameDate.GameMode == 1)
        {
            CheckGamePetPlaySkill(6);
        }
        SetCrazyAnimVisible(true, SetShopButtonVisible);
    }
    #endregion GameFuncController.2

    #region ===Creat_xx
    /// <summary>
    /// The parent is set before the local transform values, so X, Y and Z are measured in Parent's
    /// space.
    /// </summary>
    public GameObject CreatObj(GameObject CObj, float X, float Y, float Z, Transform Parent)
    {
        GameObject temp = Instantiate(CObj) as GameObject;
        temp.transform.parent = Parent;
        temp.transform.localPosition = CTools.getVector3(X, Y, Z);
        temp.transform.localRotation = Quaternion.Euler(0, 0, 0);
        temp.transform.localScale = CTools.getVector3(1, 1, 1);
        return temp;
    }
    /// <summary>
    /// The effect is always placed at (0, -475, 1100) under the GUI parent. PayObj2 keeps only the
    /// most recent one, since each call overwrites it.
    /// </summary>
    public void CreatAssistEffect(GameObject CObj)
    {
        GameObject temp = Instantiate(CObj) as GameObject;
        temp.transform.parent = gameGui.GUIParent;
        temp.transform.localPosition = CTools.getVector3(0, -475, 1100);
        temp.transform.localRotation = Quaternion.Euler(0, 0, 0);
        temp.transform.localScale = CTools.getVector3(1, 1, 1);
        PayObj2 = temp;
    }
    /// <summary>
    /// ReadyGoObj keeps the created start effect so other code can reach it later.
    /// </summary>
    public void CreatStartGame()
    {
        gameGui.gameMusicContronler.PlayEffectSound(GameMusicAudioContronler.EffectSound_StartGame123);
        GameObject temp = Instantiate(myResourcesManager.GetObj(LoadObjName[LoadObjName_Start123])) as GameObject;
        temp.transform.parent = gameGui.GUIParent;
        temp.transform.localPosition = CTools.getVector3(0, 235, 1100);
        temp.transform.localRotation = Quaternion.Euler(0, 0, 0);
        temp.transform.localScale = CTools.getVector3(1, 1, 1);
        ReadyGoObj = temp;
    }
    public void CreatShowTime()
    {
        gameGui.gameMusicContronler.PlayEffectSound(GameMusicAudioContronler.EffectSound_ShowTime);
        // Clicks on this object are switched off before the show effect appears.
        CTools.SetButtonCanOnClick(this.gameObject, false);
        GameObject temp = Instantiate(myResourcesManager.GetObj(LoadObjName[LoadObjName_ShowTime])) as GameObject;
        temp.transform.parent = gameGui.GUIParent;
        temp.transform.localPosition = CTools.getVector3(0, 100, 1100);
        temp.transform.localRotation = Quaternion.Euler(0, 0, 0);
        temp.transform.localScale = CTools.getVector3(1, 1, 1);
    }
    /// <summary>
    /// Creates the starting countdown display. Prefabs named "StartStep" or "StartTime" sit lower,
    /// at y = -507 instead of -485.
    /// </summary>
    public void CreatStartTime(GameObject CObj, int CreatID)
    {
        gameGui.gameMusicContronler.PlayEffectSound(GameMusicAudioContronler.EffectSound_StartGameTime);
        GameObject temp = Instantiate(CObj) as GameObject;
        temp.transform.parent = gameGui.GUIParent;
        temp.transform.localPosition = CTools.getVector3(0, -485, 1100);
        if (CObj.name == "StartStep" || CObj.name == "StartTime")
        {
            temp.transform.localPosition = CTools.getVector3(0, -507, 1100);
        }
        temp.transform.localRotation = Quaternion.Euler(0, 0, 0);
        temp.transform.localScale = CTools.getVector3(1, 1, 1);
        // StartTime is bound only once; later calls create new instances but keep writing to the
        // first NumberShow.
        if (StartTime == null)
        {
            StartTime = temp.GetComponent<NumberShow>();
        }
        StartTimeShow = -1;
        if (CreatID == 0)
        {
            StartShowType = 0;

            // In time mode, GameOverParameter is treated as seconds; for example, 125 gives B = 2
            // and S = 5, whose formatted strings are joined and parsed into one number.
            int GameOverParameter = (int)gameManager.GameOverParameter;
            int B = GameOverParameter / 60;
            int S = GameOverParameter % 60;
            StartTime.HpNumber = int.Parse(CTools.getNumString(B.ToString(), 1) + CTools.getNumString(S.ToString(), 2));
            StartTime.SetLength = 3;
        }
        else
        {
            // In any other mode, the raw GameOverParameter is shown without a minute and second
            // split.
            StartShowType = 1;
            StartTime.HpNumber = (int)gameManager.GameOverParameter;
            StartTime.SetLength = 3;
        }
    }
    /// <summary>
    /// Creates the remaining-limit display and binds OverTime on the first call only, in the same
    /// way as StartTime.
    /// </summary>
    public void CreatOverTime(GameObject CObj, int CreatID)
    {
        GameObject temp2 = Instantiate(CObj) as GameObject;
        temp2.transform.parent = gameGui.GUIParent;
        temp2.transform.localPosition = CTools.getVector3(0, -485, 1100);
        temp2.transform.localRotation = Quaternion.Euler(0, 0, 0);
        temp2.transform.localScale = CTools.getVector3(1, 1, 1);
        if (OverTime == null)
        {
            OverTime = temp2.GetComponent<NumberShow>();
        }
        if (CreatID == 0)
        {
            #region ++ temp2 ++
            StartShowType = 0;
            // Remaining time is truncated and clamped at 0; for example, 90 - 32.6 = 57.4 gives
            // 57, so B = 0 and S = 57.
            int GameOverParameter = (int)(gameManager.GameOverParameter - gameManager.mGameTime);
            if (GameOverParameter < 0)
            {
                GameOverParameter = 0;
            }
            int B = GameOverParameter / 60;
            int S = GameOverParameter % 60;
            OverTime.HpNumber = int.Parse(CTools.getNumString(B.ToString(), 1) + CTools.getNumString(S.ToString(), 2));
            OverTime.SetLength = 3;
            #endregion
        }
        else
        {
            StartShowType = 1;
            // Remaining steps are GameOverParameter minus mGameStep, with no clamp.
            OverTime.HpNumber = (int)gameManager.GameOverParameter - (int)gameManager.mGameStep;
            OverTime.SetLength = 3;
        }
    }
    public void CreatGameOverDie()
    {
        GameObject temp2 = Instantiate(myResourcesManager.GetObj(LoadObjName[LoadObjName_GameOverDieObj])) as GameObject;
        temp2.transform.parent = gameGui.GUIParent;
        temp2.transform.localPosition = CTools.getVector3(0, -507, 1100);
        temp2.transform.localRotation = Quaternion.Euler(0, 0, 0);
        temp2.transform.localScale = CTools.getVector3(1, 1, 1);
    }
    public void CreatBeiji(int Number)
    {
        GameObject temp2 = Instantiate(myResourcesManager.GetObj(LoadObjName[9])) as GameObject;
        temp2.transform.parent = gameGui.GUIParent;
        temp2.transform.localPosition = CTools.getVector3(0, -130, 1100);
        temp2.transform.localRotation = Quaternion.Euler(0, 0, 0);
        temp2.transform.localScale = CTools.getVector3(1, 1, 1);
        // The count shown is capped at 9; no lower bound is applied.
        if (Number >= 9)
        {
            Number = 9;
        }
        NumberShow mNumberShow = temp2.GetComponent<NumberShow>();
        mNumberShow.HpNumber = Number;
    }
    public void CreatRomoveParticle(Transform Parent, float posX, float posY, int ColorType)
    {
        // Type values at or above ShapeGoodsStart are shifted down by 24. The result is 1-based,
        // so type 3 uses RomoveParticle[2].
        if (ColorType >= TileShow.ShapeGoodsStart)
        {
            ColorType -= 24;
        }
        GameObject temp = Instantiate(RomoveParticle[ColorType - 1]) as GameObject;
        temp.transform.parent = Parent;
        temp.transform.localPosition = CTools.getVector3(23, 0, 0);
        temp.transform.localRotation = Quaternion.Euler(0, 0, 0);
        temp.transform.localScale = CTools.getVector3(1, 1, 1);
        // Each particle is kept at the running index, which this method only ever increments.
        RomoveParticleObj[RomoveParticleObjIndex] = temp;
        RomoveParticleObjIndex++;
    }
    public void CreatRomoveAnim(int posY)
    {
        GameObject temp = Instantiate(RomoveAnim) as GameObject;
        temp.transform.parent = PaintParent;
        temp.transform.localPosition = CTools.getVector3(250, posY, 0);
        temp.transform.localRotation = Quaternion.Euler(0, 0, 0);
        temp.transform.localScale = CTools.getVector3(1, 1, 1);
        // While mIsGameOver is 2 or more, each call speeds up the Spine animation by 1 +
        // min(RemoveCount / 20, 1); the 5th call runs at 1.25 and every call from the 20th on runs
        // at 2. Any call outside that state resets the count.
        if (mIsGameOver >= 2)
        {
            RemoveCount++;
            SkeletonAnimation mSkeletonAnimation = temp.GetComponent<SkeletonAnimation>();
            float timeScale = ((float)RemoveCount / 20);
            if (timeScale >= 1)
            {
                timeScale = 1;
            }
            mSkeletonAnimation.timeScale = 1 + timeScale;
        }
        else
        {
            RemoveCount = 0;
        }

    }
    public void CreatJiguangAnim(int posY)
    {
        gameGui.gameMusicContronler.PlayEffectSound(GameMusicAudioContronler.EffectSound_DaojuRemove_Jiguang);
        GameObject temp = Instantiate(myResourcesManager.GetObj(LoadObjName[LoadObjName_JiguangAnim])) as GameObject;
        temp.transform.parent = PaintParent;
        temp.transform.localPosition = CTools.getVector3(460, posY, 0);
        temp.transform.localRotation = Quaternion.Euler(0, 0, 0);
        temp.transform.localScale = CTools.getVector3(1, 1, 1);
    }
    public void CreatAnim(GameObject CObj, int posX, int posY)
    {
        GameObject temp = Instantiate(CObj) as GameObject;
        temp.transform.parent = gameGui.GUIParent;
        temp.transform.localPosition = CTools.getVector3(posX, posY, 1100);
        temp.transform.localRotation = Quaternion.Euler(0, 0, 0);
        temp.transform.localScale = CTools.getVector3(1, 1, 1);
        PayObj1 = temp;
    }

    /// <summary>
    /// The popup scale grows with the number: below 1000 it is 1, below 10000 it is 1.1, below
    /// 100000 it is 1.2, and otherwise 1.3. For example, 25000 gets 1.2.
    /// </summary>
    public void CreatNormalScore(Transform Destination, float posX, float posY, int Number)
    {
        GameCreatScoreIndex++;
        GameObject temp = Instantiate(myResourcesManager.GetObj(LoadObjName[1])) as GameObject;
        temp.transform.parent = PaintParent;
        temp.transform.localPosition = CTools.getVector3(posX, posY, 0);
        temp.transform.localRotation = Quaternion.Euler(0, 0, 0);
        if (Number < 1000)
        {
            temp.transform.localScale = CTools.getVector3(1, 1, 1);
        }
        else if (Number < 10000)
        {
            temp.transform.localScale = CTools.getVector3(1.1f, 1.1f, 1.1f);
        }
        else if (Number < 100000)
        {
            temp.transform.localScale = CTools.getVector3(1.2f, 1.2f, 1.2f);
        }
        else
        {
            temp.transform.localScale = CTools.getVector3(1.3f, 1.3f, 1.3f);
        }

        NumberShow mNumberShow = temp.GetComponent<NumberShow>();
        mNumberShow.HpNumber = Number;
        if (GameCurMode == 2)
        {
            mNumberShow.SetAnim_Normal2();
        }
        MoveObject mm = temp.GetComponent<MoveObject>();
        // The flight target depends on the mode. GameMode 0, or modes 1 and 2 when GameMatch is at
        // least 1, use ScoreLength; otherwise modes 1 and 2 use Mode_Flash. Any other mode sets no
        // target.
        if (GlobalGameDate.GameMode == 0)
        {
            // MoveObject receives the target's world position as it stands at creation time, while
            // ScaleCObject receives the transform itself.
            mm.SetVector(CTools.getVector3(ScoreLength.gameObject.transform.position.x, ScoreLength.gameObject.transform.position.y, ScoreLength.gameObject.transform.position.z));
            ScaleCObject mScale = temp.GetComponent<ScaleCObject>();
            if (mScale != null)
            {
                mScale.Destination = ScoreLength.gameObject.transform;
            }

        }
        else if (GlobalGameDate.GameMode == 1 || GlobalGameDate.GameMode == 2)
        {
            if (GlobalGameDate.GameMatch >= 1)
            {
                mm.SetVector(CTools.getVector3(ScoreLength.gameObject.transform.position.x, ScoreLength.gameObject.transform.position.y, ScoreLength.gameObject.transform.position.z));
                ScaleCObject mScale = temp.GetComponent<ScaleCObject>();
                if (mScale != null)
                {
                    mScale.Destination = ScoreLength.gameObject.transform;
                }
            }
            else
            {
                mm.SetVector(CTools.getVector3(Mode_Flash.gameObject.transform.position.x, Mode_Flash.gameObject.transform.position.y, Mode_Flash.gameObject.transform.position.z));
                ScaleCObject mScale = temp.GetComponent<ScaleCObject>();
                if (mScale != null)
                {
                    mScale.Destination = Mode_Flash.gameObject.transform;
                }
            }
        }
    }
    /// <summary>
    /// Created inactive and queued, so it appears only when UpdateFuwenList releases it.
    /// </summary>
    public void CreatFuwenScore(GameObject CObj, Transform Destination, float posX, float posY, int Number)
    {
        GameCreatScoreIndex++;
        GameObject temp = Instantiate(CObj) as GameObject;
        temp.transform.parent = PaintParent;
        temp.transform.localPosition = CTools.getVector3(posX, posY, 0);
        temp.transform.localRotation = Quaternion.Euler(0, 0, 0);
        temp.transform.localScale = CTools.getVector3(1, 1, 1);
        NumberShow mNumberShow = temp.GetComponent<NumberShow>();
        mNumberShow.HpNumber = Number;
        MoveObject mm = temp.GetComponent<MoveObject>();
        mm.Destination = Destination;
        temp.SetActive(false);
        FuwenList.Add(temp);
    }
    /// <summary>
    /// Reached through the string "GameRunBlockMuBiao" that CreatBlockMuBiao sets as the
    /// MoveObject's callback name, so renaming this method breaks that link. It shows the remaining
    /// target clamped at 0; for example, target 30 with 28 already collected plus a popup of 5
    /// gives -3, shown as 0.
    /// </summary>
    private void GameRunBlockMuBiao(GameObject CObject)
    {
        GameCreatScoreIndex--;
        NumberShow mNumberShow = CObject.GetComponent<NumberShow>();
        gameManager.mGameTile += mNumberShow.HpNumber;
        NumberShow allMubiao = Mubiao_Obj;
        allMubiao.HpNumber = gameManager.PassLevelParameter - (int)gameManager.mGameTile;
        if (allMubiao.HpNumber < 0)
        {
            allMubiao.HpNumber = 0;
        }
        allMubiao.Init();
        SetFuwenObjPlayAnim(allMubiao.gameObject);
    }
    /// <summary>
    /// Flies toward Mubiao_Obj and calls GameRunBlockMuBiao on arrival. Like CreatFuwenScore, it
    /// waits in FuwenList until released.
    /// </summary>
    public void CreatBlockMuBiao(GameObject CObj, float posX, float posY, int Number)
    {
        GameCreatScoreIndex++;
        GameObject temp = Instantiate(CObj) as GameObject;
        temp.transform.parent = PaintParent;
        temp.transform.localPosition = CTools.getVector3(posX, posY, 0);
        temp.transform.localRotation = Quaternion.Euler(0, 0, 0);
        temp.transform.localScale = CTools.getVector3(1, 1, 1);
        NumberShow mNumberShow = temp.GetComponent<NumberShow>();
        mNumberShow.HpNumber = Number;
        MoveObject mm = temp.GetComponent<MoveObject>();
        mm.Destination = Mubiao_Obj.transform;
        mm.functionName = "GameRunBlockMuBiao";
        mm.isMove = true;
        temp.SetActive(false);
        FuwenList.Add(temp);
    }
    /// <summary>
    /// Releases at most one queued object per call, then waits 0.03 s before the next. At 60 fps
    /// (about 0.0167 s per frame) the timer goes 0.03, 0.0133, -0.0033, so one object appears every
    /// second frame. An empty list resets the timer, so the next queued object appears on the first
    /// call.
    /// </summary>
    public void UpdateFuwenList()
    {
        if (FuwenList.Count > 0)
        {
            if (FuwenListTime <= 0)
            {
                FuwenListTime = 0.03f;
                FuwenList[0].SetActive(true);
                FuwenList.Remove(FuwenList[0]);
            }
            FuwenListTime -= Time.deltaTime;
        }
        else
        {
            FuwenListTime = 0;
        }
    }
    public void CreatBeizengScore(float posX, float posY, int Number)
    {
        // With pet skill 8 active, the score is multiplied by GameBeizengBeiji, which then grows
        // by 1. The cap of 5 + 2 × pet level applies only below level 10; for example, at level 2
        // the multiplier stops at 9.
        if (GamePetsControler.CheckGamePetSkill(8))
        {
            int MaxBeiZeng = 5 + 2 * (int)GlobalGameDate.GamePetsLevel[8];
            Number *= GameBeizengBeiji;
            GameBeizengBeiji++;
            if (GameBeizengBeiji > MaxBeiZeng && (int)GlobalGameDate.GamePetsLevel[8] < 10)
            {
                GameBeizengBeiji = MaxBeiZeng;
            }
            CheckGamePetPlaySkill(8);
        }
        gameGui.gameMusicContronler.PlayEffectSound(GameMusicAudioContronler.EffectSound_DaojuRemove_Beizeng);
        // Each multiplier popup adds 6 to the popup count instead of 1.
        GameCreatScoreIndex += 6;
        GameObject temp = Instantiate(myResourcesManager.GetObj(LoadObjName[LoadObjName_Beizeng])) as GameObject;
        temp.transform.parent = PaintParent;
        temp.transform.localPosition = CTools.getVector3(posX, posY, 0);
        temp.transform.localRotation = Quaternion.Euler(0, 0, 0);
        temp.transform.localScale = CTools.getVector3(1, 1, 1);
        BeizengControler mBeizengControler = temp.GetComponent<BeizengControler>();
        // Mode 0 sends the popup to GetScore, and modes 1 and 2 send it to Mode_Flash; for any
        // other mode, Init is not called.
        if (GlobalGameDate.GameMode == 0)
        {
            mBeizengControler.Init(Number, GetScore.gameObject.transform);
        }
        else if (GlobalGameDate.GameMode == 1 || GlobalGameDate.GameMode == 2)
        {
            mBeizengControler.Init(Number, Mode_Flash.gameObject.transform);
        }
    }
    #endregion Creat_xx
}
