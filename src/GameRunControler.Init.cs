/*
 * Sets up the game-run controller for a new round and reports its start. Init resets the round's
 * counters, picks where falling tiles come from (a fixed teaching sequence, recorded VideoList
 * entries, or the default TileShow constructor), and builds the current tile, three next tiles and
 * five preview tiles. It then sets Next/Hold counts from the pet setting, resets scores, places
 * the star-threshold markers and destroys objects left from the previous round. It fills the HUD
 * for the active GameMode, clears the court and, when asked, starts play. Several steps depend on
 * earlier ones: the preview tiles copy mCurrentTile, case 6 writes into the ClearHeightMObj array
 * allocated just before it, and the star markers read the score thresholds defaulted above them.
 * InitEventStartLevel separately sends start-of-level analytics when the player's crystal or gold
 * is at or below a limit.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using CodeStage.AntiCheat.Storage;
/// <summary>
/// 游戏运行控制
/// </summary>
public partial class GameRunControler : MonoBehaviour
{
    /// <summary>
    /// Resets and rebuilds all per-round state; isStart controls only whether InitGameStart runs at
    /// the end. Tiles and the Court are created only when their fields are null, so objects from an
    /// earlier round are reused and never rebuilt here.
    /// </summary>
    private void Init(bool isStart)
    {
        FuwenCount = 0;
			m_TeachInvincible = false;
		m_TeachStep = 0;
        // VideoType 2 is left as it is; any other value becomes 1 for GameMode 1 with no match and
        // 0 otherwise. The tile-building code below treats 0 and 1 the same and reads from
        // VideoList only when the value is 2.
        if (VideoType != 2)
        {
            if (GlobalGameDate.GameMode == 1 && GlobalGameDate.GameMatch == 0)
            {
                VideoType = 1;
            }
            else
            {
                VideoType = 0;
            }
        }

        // The recorded lists are emptied only when VideoType is 0 or 1, so under VideoType 2 they
        // keep their entries for the tile creation further down.
        if (VideoType <= 1)
        {
            VideoList.Clear();
            VideoCrazyList.Clear();
            VideoGoodJiguangList.Clear();
            VideoGoodYunshiList.Clear();
            VideoXuyuanList.Clear();
            VideoSkillList.Clear();
        }

        // All read positions go back to 0 in every mode, so under VideoType 2 playback starts from
        // the first entry of each list.
        VideoStep = 0;
        VideoCrazyStep = 0;
        VideoGoodJiguangStep = 0;
        VideoGoodYunshiStep = 0;
        VideoXuyuanStep = 0;
        VideoSkillStep = 0;

		GlobalGameDate.TeachingStep = 0;
		PressLeft = 0;
		
	    isTeachPause = false;

        GamePower = 0;
        GamePowerIndex = 0;
        GamePowerIndexStep = 0;
        TeachBlockIndex = 0;
        UseTeachBlock = false;
        GlobalGameDate.TeachingStep = 0;
        PressLeft = 0;

        // The earlier assignment of false is replaced by the game manager's flag, so a fixed block
        // sequence is used exactly when gameManager.isUseFixedBlock is set.
        UseTeachBlock = gameManager.isUseFixedBlock;
        if (UseTeachBlock)
        {
            TeachBlock = gameManager.FixedBlockArray;
            // Each entry is multiplied by 4 in place before it is passed as the shape argument to
            // TileShow, so an entry of 2 becomes 8. TeachBlock holds the same array reference as
            // FixedBlockArray, so the scaling is written into that array.
            for (int i = 0; i < TeachBlock.Length; i++)
            {
                TeachBlock[i] = TeachBlock[i] * 4;
            }
        }

        // Only the first matching level/step pair in this else-if chain takes effect. Each branch
        // sets Game_Operation to 0 and applies it through initModleState, and some branches also
        // set IsInTeaching.
        if (GlobalGameDate.GameLevel == 1 && GlobalGameDate.TeachingSaveStep == 0)
        {
            GlobalGameDate.Game_Operation = 0;
            initModleState(GlobalGameDate.Game_Operation);
        }
        else if (GlobalGameDate.GameLevel == 5 && GlobalGameDate.TeachingSaveStep == 1)
        {
            GlobalGameDate.Game_Operation = 0;
            initModleState(GlobalGameDate.Game_Operation);
        }
        else if (GlobalGameDate.GameLevel == 2 && GlobalGameDate.TeachingSaveStep == 5)
        {
            GlobalGameDate.Game_Operation = 0;
            initModleState(GlobalGameDate.Game_Operation);
        }
        else if (GlobalGameDate.GameLevel == -1 && gameManager.IsTeaching && GlobalGameDate.TeachingSaveStep == -1)
        {
            GlobalGameDate.Game_Operation = 0;
            initModleState(GlobalGameDate.Game_Operation);
            GlobalGameDate.IsInTeaching = true;
        }
        else if (GlobalGameDate.GameLevel == 3 && gameManager.IsTeaching)
        {
            if (GlobalGameDate.TeachingSaveStep == 6)
            {
                GlobalGameDate.Game_Operation = 0;
                initModleState(GlobalGameDate.Game_Operation);
                GlobalGameDate.IsInTeaching = true;
            }
        }
        else if (GlobalGameDate.GameLevel == 7 && GlobalGameDate.TeachingSaveStep == 7)
        {
            // The current operation value is stored in pre_Operation before it is overwritten with
            // 0. This is done only for levels 7, 4 and the 85–150 group.
            pre_Operation = GlobalGameDate.Game_Operation;
            GlobalGameDate.Game_Operation = 0;
            initModleState(GlobalGameDate.Game_Operation);
        }
        else if (GlobalGameDate.GameMode == 1 && GlobalGameDate.TeachingSaveStepForMainMenu == 17)
        {
            GlobalGameDate.Game_Operation = 0;
            initModleState(GlobalGameDate.Game_Operation);
            GlobalGameDate.IsInTeaching = true;
        }
        else if (GlobalGameDate.GameLevel == 4 && GlobalGameDate.TeachingSaveStep == 8)
        {
            pre_Operation = GlobalGameDate.Game_Operation;

            GlobalGameDate.Game_Operation = 0;
            initModleState(GlobalGameDate.Game_Operation);
        }
        else if (GlobalGameDate.GameLevel == 85 && GlobalGameDate.TeachingSaveStep == 85 ||
            GlobalGameDate.GameLevel == 100 && GlobalGameDate.TeachingSaveStep == 100 ||
            GlobalGameDate.GameLevel == 110 && GlobalGameDate.TeachingSaveStep == 110 ||
            GlobalGameDate.GameLevel == 130 && GlobalGameDate.TeachingSaveStep == 130 ||
            GlobalGameDate.GameLevel == 140 && GlobalGameDate.TeachingSaveStep == 140 ||
               GlobalGameDate.GameLevel == 150 && GlobalGameDate.TeachingSaveStep == 150
            )
        {
            pre_Operation = GlobalGameDate.Game_Operation;
            GlobalGameDate.Game_Operation = 0;
            initModleState(GlobalGameDate.Game_Operation);
        }
        // The task button starts every round hidden.
        TaskShowButton.gameObject.SetActive(false);
        if (VideoType <= 1)
        {
            if (mCurrentTile == null)
            {
                // The current tile's source is chosen in this order: the flash-teach case
                // (GameTeachFlash 2 in GameMode 1, shape 4), then a pending teach-goods value,
                // then the next fixed teaching block, and finally the default constructor.
                if (GlobalGameDate.GameTeachFlash == 2 && GlobalGameDate.GameMode == 1)
                {
                    mCurrentTile = new TileShow(PaintParent, Block, 4, gameManager);
                }
                else if(GameTeachData.IsTeachGoods > 0)
                {
                    // The teach-goods value is passed as 2 plus its value, so 1 becomes 3. It is
                    // then zeroed, so it affects only one tile.
                    mCurrentTile = new TileShow(PaintParent, Block, 1, gameManager, 2+ GameTeachData.IsTeachGoods);
                    GameTeachData.IsTeachGoods = 0;
                }
                else if (UseTeachBlock && TeachBlockIndex < TeachBlock.Length)
                {
    
                    // In the listed teaching levels, the fixed block gets an extra constructor
                    // argument chosen per level. Other levels use the four-argument form.
                    if (GlobalGameDate.GameLevel == 85 && GlobalGameDate.TeachingSaveStep == 85)
                    {
                        mCurrentTile = new TileShow(PaintParent, Block, TeachBlock[TeachBlockIndex], gameManager
                            , 8);
                    }
                    else if (GlobalGameDate.GameLevel == 100 && GlobalGameDate.TeachingSaveStep == 100)
                    {
                        mCurrentTile = new TileShow(PaintParent, Block, TeachBlock[TeachBlockIndex], gameManager
                         , 7);
                    }
                    else if (GlobalGameDate.GameLevel == 110 && GlobalGameDate.TeachingSaveStep == 110)
                    {
                        mCurrentTile = new TileShow(PaintParent, Block, TeachBlock[TeachBlockIndex], gameManager, 5);
                    }
                    else if (GlobalGameDate.GameLevel == 130 && GlobalGameDate.TeachingSaveStep == 130)
                    {
                        mCurrentTile = new TileShow(PaintParent, Block, TeachBlock[TeachBlockIndex], gameManager, 3);
                    }
                    else if (GlobalGameDate.GameLevel == 140 && GlobalGameDate.TeachingSaveStep == 140)
                    {
                        mCurrentTile = new TileShow(PaintParent, Block, TeachBlock[TeachBlockIndex], gameManager, 6);
                    }
                    else if (GlobalGameDate.GameLevel == 150 && GlobalGameDate.TeachingSaveStep == 150)
                    {
                        mCurrentTile = new TileShow(PaintParent, Block, TeachBlock[TeachBlockIndex], gameManager, 4);
                    }
                    else
                    {
                        mCurrentTile = new TileShow(PaintParent, Block, TeachBlock[TeachBlockIndex], gameManager);
                    }
                    // The fixed sequence is read in the order current tile, mNextTile3,
                    // mNextTile2, mNextTile1. With four or more entries, entries 0–3 go to those
                    // tiles in that order. Each read checks the index against the array length, so
                    // a shorter array falls back to the default constructor.
                    TeachBlockIndex++;
                }
                else
                {
                    mCurrentTile = new TileShow(PaintParent, Block, gameManager);
                }
                // The hold reference starts out pointing at the same TileShow object as the
                // current tile.
                mHoldCurrentTile = mCurrentTile;
                mCurrentTile.SetTileVisible(false);
                InitBlockType(mCurrentTile);
            }

            if (mNextTile3 == null)
            {
                if (GlobalGameDate.GameTeachFlash == 2 && GlobalGameDate.GameMode == 1)
                {
                    mNextTile3 = new TileShow(PaintParent, Block, 4, gameManager);
                }
                else if (UseTeachBlock && TeachBlockIndex < TeachBlock.Length)
                {
                    mNextTile3 = new TileShow(NextParent[2], Block, TeachBlock[TeachBlockIndex], gameManager);
                    TeachBlockIndex++;
                }
                else
                {
                    mNextTile3 = new TileShow(NextParent[2], Block, gameManager);
                }
                mNextTile3.UpOffsetNextTile();
                InitBlockType(mNextTile3);
            }

            if (mNextTile2 == null)
            {
                // In the flash-teach case this tile uses shape 0 with an extra argument of 6,
                // while mNextTile3 uses shape 4.
                if (GlobalGameDate.GameTeachFlash == 2 && GlobalGameDate.GameMode == 1)
                {
                    mNextTile2 = new TileShow(PaintParent, Block, 0, gameManager, 6);
                }
                else if (UseTeachBlock && TeachBlockIndex < TeachBlock.Length)
                {
                    mNextTile2 = new TileShow(NextParent[1], Block, TeachBlock[TeachBlockIndex], gameManager);
                    TeachBlockIndex++;
                }
                else
                {
                    mNextTile2 = new TileShow(NextParent[1], Block, gameManager);
                }
                mNextTile2.UpOffsetNextTile();
                InitBlockType(mNextTile2);
            }

            // mNextTile1 has no flash-teach case, so in that mode it comes from the fixed sequence
            // or the default constructor.
            if (mNextTile1 == null)
            {
                if (UseTeachBlock && TeachBlockIndex < TeachBlock.Length)
                {
                    mNextTile1 = new TileShow(NextParent[0], Block, TeachBlock[TeachBlockIndex], gameManager);
                    TeachBlockIndex++;
                }
                else
                {
                    mNextTile1 = new TileShow(NextParent[0], Block, gameManager);
                }
                mNextTile1.UpOffsetNextTile();
                InitBlockType(mNextTile1);
            }
        }
        else
        {
            if (mCurrentTile == null)
            {
                // VideoStep was reset to 0 above, so the current tile is built from VideoList[0].
                // When all four tiles are null, VideoList must hold at least four entries or the
                // indexing at steps 1–3 throws.
                mCurrentTile = new TileShow(PaintParent, Block, gameManager, VideoList[VideoStep].mShape, VideoList[VideoStep].mColor, VideoList[VideoStep].mTileType
                    , VideoList[VideoStep].mInitIndex, VideoList[VideoStep].mFuwenIndex
                    );

                mHoldCurrentTile = mCurrentTile;
                mCurrentTile.SetTileVisible(false);
                mCurrentTile.VideoStep = VideoStep;
                InitBlockType(mCurrentTile);
            }

            if (mNextTile3 == null)
            {
                // VideoStep is moved forward before indexing, so the next tiles take entries 1, 2
                // and 3. Each tile stores the index it came from. If all four tiles are created,
                // VideoStep ends at 3.
                VideoStep = 1;
                mNextTile3 = new TileShow(NextParent[2], Block, gameManager, VideoList[VideoStep].mShape, VideoList[VideoStep].mColor, VideoList[VideoStep].mTileType
                    , VideoList[VideoStep].mInitIndex, VideoList[VideoStep].mFuwenIndex
                    );
                mNextTile3.UpOffsetNextTile();
                mNextTile3.VideoStep = VideoStep;
                InitBlockType(mNextTile3);
            }

            if (mNextTile2 == null)
            {
                VideoStep = 2;
                mNextTile2 = new TileShow(NextParent[1], Block, gameManager, VideoList[VideoStep].mShape, VideoList[VideoStep].mColor, VideoList[VideoStep].mTileType
                    , VideoList[VideoStep].mInitIndex, VideoList[VideoStep].mFuwenIndex
                    );
                mNextTile2.UpOffsetNextTile();
                mNextTile2.VideoStep = VideoStep;
                InitBlockType(mNextTile2);
            }

            if (mNextTile1 == null)
            {
                VideoStep = 3;
                mNextTile1 = new TileShow(NextParent[0], Block, gameManager, VideoList[VideoStep].mShape, VideoList[VideoStep].mColor, VideoList[VideoStep].mTileType
                    , VideoList[VideoStep].mInitIndex, VideoList[VideoStep].mFuwenIndex
                    );
                mNextTile1.UpOffsetNextTile();
                mNextTile1.VideoStep = VideoStep;
                InitBlockType(mNextTile1);
            }
        }
        // Each preview tile is built from mCurrentTile, which the branches above always set when
        // it was null. The first preview uses the BlockYuShe1 prefab, and the other four use
        // BlockYuShe with indices 1–4, so two previews share index 1.
        if (mYuSheTile == null)
        {
            mYuSheTile = new TileShow(PaintParent, BlockYuShe1, mCurrentTile);
            mYuSheTile.SetYuSheIndex(1);
            mYuSheTile.SetTileVisible(false);
            mYuSheTile.SetAnimationYuSheDaoju(mCurrentTile, false);

        }
        if (mYuSheTile1 == null)
        {
            mYuSheTile1 = new TileShow(PaintParent, BlockYuShe, mCurrentTile);
            mYuSheTile1.SetYuSheIndex(1);
            mYuSheTile1.SetTileVisible(false);
            mYuSheTile1.SetAnimationYuSheDaoju(mCurrentTile, false);
        }
        if (mYuSheTile2 == null)
        {
            mYuSheTile2 = new TileShow(PaintParent, BlockYuShe, mCurrentTile);
            mYuSheTile2.SetYuSheIndex(2);
            mYuSheTile2.SetTileVisible(false);
            mYuSheTile2.SetAnimationYuSheDaoju(mCurrentTile, false);
        }
        if (mYuSheTile3 == null)
        {
            mYuSheTile3 = new TileShow(PaintParent, BlockYuShe, mCurrentTile);
            mYuSheTile3.SetYuSheIndex(3);
            mYuSheTile3.SetTileVisible(false);
            mYuSheTile3.SetAnimationYuSheDaoju(mCurrentTile, false);
        }
        if (mYuSheTile4 == null)
        {
            mYuSheTile4 = new TileShow(PaintParent, BlockYuShe, mCurrentTile);
            mYuSheTile4.SetYuSheIndex(4);
            mYuSheTile4.SetTileVisible(false);
            mYuSheTile4.SetAnimationYuSheDaoju(mCurrentTile, false);
        }

        // The Court object is created once and kept across rounds. Its contents are cleared near
        // the end of Init.
        if (mCourt == null)
        {
            mCourt = new Court();
        }

        // For every row i, the removal position is set to the horizontal middle, COURT_WIDTH / 2
        // with integer division (an odd width rounds down), and to y = i. BlockRomovePos needs at
        // least COURT_HEIGHT slots.
        for (int i = 0; i < Court.COURT_HEIGHT; i++)
        {
            if (BlockRomovePos[i] == null)
            {
                BlockRomovePos[i] = new IntVector2();
            }
            BlockRomovePos[i].X = Court.COURT_WIDTH / 2;
            BlockRomovePos[i].Y = i;
        }

        // In crazy mode every energy object is shown with ShowIndex 0, and both crazy and oracle
        // power are set to 7. Otherwise each one is hidden with ShowIndex 7. If Energy is empty,
        // neither power value is touched.
        for (int i = 0; i < Energy.Length; i++)
        {
            if (gameManager.GameMode_Crazy)
            {
                Energy[i].gameObject.SetActive(true);
                Energy[i].ShowIndex = 0;
                Energy[i].setNormalState();
                gameManager.GameMode_CrazyPower = 7;
                gameManager.GameMode_OraclePower = 7;
            }
            else
            {
                Energy[i].gameObject.SetActive(false);
                Energy[i].ShowIndex = 7;
                Energy[i].setNormalState();
            }
        }


        // GameUsePet is cast to int and compared against this table of Next and Hold counts. Any
        // value not listed uses the game manager's start counts.
        if ((int)GlobalGameDate.GameUsePet == 1)
        {
            NextNum = gameManager.StartNextNum;
            if (NextNum > 3)
                NextNum = 3;
            HoldNum = gameManager.StartHoldNum;
            if (HoldNum > 3)
                HoldNum = 3;
            // For pet 1 the counts end as one next slot and one hold slot.
            NextNum = 1;
            HoldNum = 1;

        }
        else if ((int)GlobalGameDate.GameUsePet == 2)
        {
            NextNum = 1;
            HoldNum = 2;
        }
        else if ((int)GlobalGameDate.GameUsePet == 3)
        {
            NextNum = 3;
            HoldNum = 3;
        }
        else if ((int)GlobalGameDate.GameUsePet == 4)
        {
            NextNum = 2;
            HoldNum = 3;
        }
        else if ((int)GlobalGameDate.GameUsePet == 5)
        {
            NextNum = 2;
            HoldNum = 2;
            // For PassLevelType 0, each pass parameter is lowered by 10% of itself. With integer
            // values the product is divided after multiplying, so 1005 becomes 1005 − 1005*10/100
            // = 1005 − 100 = 905. The change is written back to gameManager.
            if (gameManager.PassLevelType == 0)//1000分 通关，多个设置项
            {
                gameManager.PassLevelParameter1 -= gameManager.PassLevelParameter1 * 10 / 100;
                gameManager.PassLevelParameter2 -= gameManager.PassLevelParameter2 * 10 / 100;
                gameManager.PassLevelParameter3 -= gameManager.PassLevelParameter3 * 10 / 100;
            }

        }
		 else if ((int)GlobalGameDate.GameUsePet == 6)
        {
            NextNum = 3;
            HoldNum = 3;
        }

        else
        {
            NextNum = gameManager.StartNextNum; ;
            HoldNum = gameManager.StartHoldNum;
        }

        // setLevel runs here, before the GameMode 2 block below writes mSpeed into Mode_Speed.
        this.setLevel(gameManager.BlockSpeed);

        

        // Score, star power, time, tile and step counters and the win rewards are cleared for the
        // new round. mGameStarPower is assigned twice, and the result is still 0.
        gameManager.mGameScore = 0;
        gameManager.mGameStarPower = 0;
        gameManager.mGameTime = 0;
        gameManager.mGameTile = 0;
        gameManager.mGameStep = 0;
        gameManager.mGameStarPower = 0;
        gameManager.mGameStarPower1 = 0;
        gameManager.mGameStarPower2 = 0;
        gameManager.GameViewMoveStep = 0;
        gameManager.GameViewMoveTime = 0;
        GameCurMode = gameManager.GameModeType;
        PressDown = 0;
        ResetRotateButton();
        LevelBaoshiCount = 0;
        GameWinControler.GameWin_GetMoney = 0;
        GameWinControler.GameWin_GetJingli = 0;
        GameWinControler.GameWin_GetExp = 0;
        GameWinControler.GameWin_GetComboExp = 0;
        OverIsOK = false;


        // A first threshold of 0 means no thresholds were set, so defaults of 1000, 5000 and 10000
        // are used. The marker positions below divide by GameThirdScore.
        if (gameManager.GameFirstScore == 0)
        {
            gameManager.GameFirstScore = 1000;
            gameManager.GameSecondScore = 5000;
            gameManager.GameThirdScore = 10000;
        }



        //------------------------------级别设置显示-------------------------------
        if (GlobalGameDate.GameMode == 0)//常规模式
        {
            if (gameManager.PassLevelType == 1)//闪烁
            {
                // Fail counts are read at GameLevel − 1, so GameLevel is treated as 1-based. After
                // five or more failures, a flashing-type level shows a rate of 2, and a type-6
                // level gets 3 added to GameOverParameter.
                if ((int)GlobalGameDate.GameLevelFailTimes[GlobalGameDate.GameLevel - 1] >= 5)
                {
                    mRate = 2;
                    ShowBeiji.HpNumber = (int)mRate;
                    ShowBeiji.Init();
                }
            }
            else if (gameManager.PassLevelType == 6)//消除指定目标
            {
                if ((int)GlobalGameDate.GameLevelFailTimes[GlobalGameDate.GameLevel - 1] >= 5)
                {
                    gameManager.GameOverParameter += 3;
                }
            }
		
        }

		Stats[0].setNormalState();
		Stats[1].setNormalState();
		Stats[2].setNormalState();

     
       
       
        

        // Each marker's height is −60 plus 164 times its threshold's share of the third threshold,
        // computed in float. With the defaults, the first marker is at −60 + 16.4 = −43.6 and the
        // second at −60 + 82 = 22. Stats[2] is not moved here.
        float offsetY = -60 + (164 * gameManager.GameFirstScore / (float)gameManager.GameThirdScore);
		Stats[0].gameObject.transform.localPosition = CTools.getVector3(-15, offsetY, Stats[0].gameObject.transform.localPosition.z);
        offsetY = -60 + (164 * gameManager.GameSecondScore / (float)gameManager.GameThirdScore);
		Stats[1].gameObject.transform.localPosition =CTools.getVector3(-15, offsetY, Stats[1].gameObject.transform.localPosition.z);

        // All star-press flags and AllClear are cleared. AllClear is set again only by
        // PassLevelType 3 below.
        for (int i = 0; i < StarsSetPressOK.Length; i++)
        {
            StarsSetPressOK[i] = false;
        }
        AllClear = false;
        //-------------------------------------------------------------------------

         if (TaskControler != null)
        {
            // Objects left from the previous round are destroyed and their fields nulled. Unity's
            // Destroy removes an object at the end of the frame, but the field is nulled right
            // away.
            Destroy(TaskControler.gameObject);
            TaskControler = null;
            gameGui.CloseGameTask();
        }

        if (ComboJiangliNum != null)
        {
            Destroy(ComboJiangliNum.gameObject);
            ComboJiangliNum = null;
        }

		if (ComboJiangliAnim != null)
        {
            Destroy(ComboJiangliAnim.gameObject);
            ComboJiangliAnim = null;
        }

        if (m_FuhuoObj != null)
        {
            Destroy(m_FuhuoObj);
            m_FuhuoObj = null;
        }

        if (m_TimeOutObj != null)
        {
            Destroy(m_TimeOutObj);
            m_TimeOutObj = null;
        }

        for (int i = 0; i < FuwenObj.Length; i++)
        {
            if (FuwenObj[i] != null)
            {
                Destroy(FuwenObj[i].gameObject);
                FuwenObj[i] = null;
            }
        }

        for (int i = 0; i < ClearHeightObj.Length; i++)
        {
            if (ClearHeightObj[i] != null)
            {
                Destroy(ClearHeightObj[i].gameObject);
                ClearHeightObj[i] = null;
            }
        }
        if(ClearHeightMObj!=null)
        {
           for (int i = 0; i < ClearHeightMObj.Length; i++)
           {
               if (ClearHeightMObj[i] != null)
               {
                   Destroy(ClearHeightMObj[i]);
                   ClearHeightMObj[i] = null;
               }
           }
        }
        // The row-target marker array is always dropped. It is reallocated with one slot per
        // m_Hang entry only for PassLevelType 6, which case 6 of the switch below needs before it
        // can write into it.
        ClearHeightMObj=null;
        if (gameManager.PassLevelType == 6)
        {
            ClearHeightMObj =new GameObject[gameManager.m_Hang.Length];
        }

        if (Mubiao_Obj != null)
        {
            Destroy(Mubiao_Obj.gameObject);
            Mubiao_Obj = null;
        }
        if (Mubiao_CObj != null)
        {
            Destroy(Mubiao_CObj);
            Mubiao_CObj = null;
        }
        
		if (PayObj != null)
        {
            Destroy(PayObj);
            PayObj = null;
        }
		if (PayObj1 != null)
        {
            Destroy(PayObj1);
            PayObj1 = null;
        }
		if (PayObj2 != null)
        {
            Destroy(PayObj2);
            PayObj2 = null;
        }



        if (GlobalGameDate.GameMode == 0)
        {
            GameLevel.text = "第 " + GlobalGameDate.GameLevel + " 关";
            // Levels up to and including InvincibleLevel set both invincibility flags.
            if (GlobalGameDate.GameLevel <= GlobalGameDate.InvincibleLevel)
            {
				m_Invincible= true;
				m_TeachInvincible= true;
            }

            Mode_Flash.HpNumber = 0;
            Mode_Flash.Init();
            //------------------------------根据类型设置游戏显示-------------------------------

            switch (gameManager.PassLevelType)
            {
                case 0://1000

                    // When all three pass parameters are positive, aims 0–2 are shown. Any two
                    // positive show aims 0 and 1, and a single positive one shows only aim 1.
                    if (gameManager.PassLevelParameter1 > 0 && gameManager.PassLevelParameter2 > 0 && gameManager.PassLevelParameter3 > 0)
                    {
                        GameAim[0].gameObject.SetActive(true);
                        GameAim[1].gameObject.SetActive(true);
                        GameAim[2].gameObject.SetActive(true);
                    }
                    else if (gameManager.PassLevelParameter1 > 0 && gameManager.PassLevelParameter2 > 0)
                    {
                        GameAim[0].gameObject.SetActive(true);
                        GameAim[1].gameObject.SetActive(true);

                    }
                    else if (gameManager.PassLevelParameter1 > 0 && gameManager.PassLevelParameter3 > 0)
                    {
                        GameAim[0].gameObject.SetActive(true);
                        GameAim[1].gameObject.SetActive(true);
                    }
                    else if (gameManager.PassLevelParameter2 > 0 && gameManager.PassLevelParameter3 > 0)
                    {
                        GameAim[0].gameObject.SetActive(true);
                        GameAim[1].gameObject.SetActive(true);
                    }
                    else if (gameManager.PassLevelParameter1 > 0)
                    {
                        GameAim[1].gameObject.SetActive(true);
                    }
                    else if (gameManager.PassLevelParameter2 > 0)
                    {
                        GameAim[1].gameObject.SetActive(true);
                    }
                    else if (gameManager.PassLevelParameter3 > 0)
                    {
                        GameAim[1].gameObject.SetActive(true);
                    }
                    break;
                case 1://1积分+1个方块
                    GameAim[3].gameObject.SetActive(true);
                    break;

                case 2: //消除目标方块
                    GameAim[3].gameObject.SetActive(true);
                    break;
                case 3: //消除所有方块
                    AllClear = true;
                    GameAim[3].gameObject.SetActive(true);
                    break;
                case 4:
                    //10秒       
                    GameAim[1].gameObject.SetActive(true);
                    break;
                case 5:
                    //20点后续最后        
                    GameAim[1].gameObject.SetActive(true);
                    break;
                case 6:
                    // Each row target shows an aim chosen by its type (0→aim 1, 1→aim 0, 2→aim 2)
                    // and places a marker at x 230, y −((m_hang + 1) * 20). For example, m_hang 4
                    // gives y −100. Other types leave their slot null.
                    for (int i = 0; i < gameManager.m_Hang.Length; i++)
                    {
                        if (gameManager.m_Hang[i].m_Type == 0)
                        {
                            GameAim[1].gameObject.SetActive(true);
                            ClearHeightMObj[i] = CreatObj(myResourcesManager.GetObj("Mubiao/", LoadObjName[LoadObjName_Mubiao_ClearHeightTishi1]),
                                 230, -((gameManager.m_Hang[i].m_hang + 1) * 20), 0, PaintParent);
                        }
                        else if (gameManager.m_Hang[i].m_Type == 1)
                        {
                            GameAim[0].gameObject.SetActive(true);
                            ClearHeightMObj[i] = CreatObj(myResourcesManager.GetObj("Mubiao/", LoadObjName[LoadObjName_Mubiao_ClearHeightTishi2]),
                                 230, -((gameManager.m_Hang[i].m_hang + 1) * 20), 0, PaintParent);
                        }
                        else if (gameManager.m_Hang[i].m_Type == 2)
                        {
                            GameAim[2].gameObject.SetActive(true);
                            ClearHeightMObj[i] = CreatObj(myResourcesManager.GetObj("Mubiao/", LoadObjName[LoadObjName_Mubiao_ClearHeightTishi3]),
                                 230, -((gameManager.m_Hang[i].m_hang + 1) * 20), 0, PaintParent);
                        }
                    }
                    break;

            }

            //----------------------------------------------------------------------
        }
        else if (GlobalGameDate.GameMode == 1)
        {
            Mode_Flash.HpNumber = 0;
            Mode_Flash.Init();
            // Play in GameMode 1 is always invincible. Match 1 shows the gem counter starting at 3
            // instead of the best-score line.
            m_Invincible = true;
            if (GlobalGameDate.GameMatch == 1)
            {
                LevelBaoshiCount = 3;
                GameLevel.text = "宝石周赛";

                GameAim[1].gameObject.SetActive(true);
                BaoshiCount.gameObject.SetActive(true);
                BaoshiCount.HpNumber = (int)LevelBaoshiCount;
                BaoshiCount.Init();

            }
            else
            {
                GameLevel.text = "闪电战";

                Mode_Flash.gameObject.SetActive(true);
                Mode_Flash.SetAnim1_Normal();

                Mode_FriendPK.gameObject.SetActive(true);
                Mode_FriendPK.text = "最高成绩：" + GameRankControler.ChallengeFriend.PlayerScoreFlash;
            }

        }
        else if (GlobalGameDate.GameMode == 2)
        {
            Mode_Flash.HpNumber = 0;
            Mode_Flash.Init();

            GameLevel.text = "经典俄罗斯";
            Mode_Flash.gameObject.SetActive(true);
            Mode_Flash.SetAnim1_Normal();

            Mode_FriendPK.gameObject.SetActive(true);
            Mode_FriendPK.text = "对手成绩：" + GameRankControler.ChallengeFriend.PlayerScoreClassics;

            Mode_Speed.gameObject.SetActive(true);
            Mode_Speed.text = mSpeed + "";
        }
        else if (GlobalGameDate.GameMode == 3)
        {
            Mode_Flash.HpNumber = 0;
            Mode_Flash.Init();
            
            // GameMode 3 uses match 2, not match 1, for its gem-contest layout. It is not made
            // invincible here.
            if (GlobalGameDate.GameMatch == 2)
            {
                LevelBaoshiCount = 3;
                GameLevel.text = "宝石周赛";

                GameAim[1].gameObject.SetActive(true);
                BaoshiCount.gameObject.SetActive(true);
                BaoshiCount.HpNumber = (int)LevelBaoshiCount;
                BaoshiCount.Init();

            }
            else
            {
                GameLevel.text = "超速俄罗斯";
                Mode_Flash.gameObject.SetActive(true);
                Mode_Flash.SetAnim1_Normal();

                Mode_FriendPK.gameObject.SetActive(true);
                Mode_FriendPK.text = "对手成绩：" + GameRankControler.ChallengeFriend.PlayerScoreQuick;
            }
        }

        // Writes isStart to the log.
        Debug.Log("1111111111111   " + isStart);
        // The court is cleared before InitGameBlock runs, so the level's starting blocks are
        // placed on an empty board.
        mCourt.clearCourt();//刷关卡
        InitGameBlock();

        // Play starts only when Init was asked to start and the teaching state is not 1.
        if (isStart && GameTeachData.IsTeachState !=1)
        {
            InitGameStart();
        }
    }
    /// <summary>
    /// Sends start-of-level analytics. It does nothing unless the player's crystal or gold is at or
    /// below a limit that grows with BuyGoldTimes.
    /// </summary>
    private void InitEventStartLevel()
    {
        // With BuyGoldTimes 0 the limits are 1000 crystal and 250000 gold. With 1 they are 2000
        // and 500000. Only one of the two needs to hold.
        if (GlobalGameDate.Game_Crystal <= 1000 * (GlobalGameDate.BuyGoldTimes + 1) || GlobalGameDate.Game_Gold <= 250000 * (GlobalGameDate.BuyGoldTimes + 1))
        {
			
            if (GlobalGameDate.GameMode == 0 && GlobalGameDate.GameLevel <= 10)
            {
                int saveInitGame = 0;
                if (PlayerPrefsX.HasKey(GameCGControler.SaveInitGame))
                {
                    saveInitGame = PlayerPrefsX.GetInt(GameCGControler.SaveInitGame);
                }
                // The stored step is raised to GameLevel + 3 and reported only when it is at most
                // GameLevel + 2. For example, at level 4 a stored 0 becomes 7 and is reported. A
                // later start of level 4 finds 7 > 6 and reports nothing, while level 5 finds 7 ≤
                // 7 and raises it to 8.
                if (saveInitGame <= GlobalGameDate.GameLevel + 2)
                {
                    saveInitGame = GlobalGameDate.GameLevel + 3;
                    GameTalkingData.getInstance().OnEvent("InitGameStep", "Step", saveInitGame.ToString(), saveInitGame.ToString(), Fps.GetFps().ToString());
                    PlayerPrefsX.SetInt(GameCGControler.SaveInitGame, saveInitGame);

                }
            }
			


            // GameMode 0 is checked first, then any match, then the other modes, so a match run is
            // labelled as a gem contest whatever its mode, unless the mode is 0.
            if (GlobalGameDate.GameMode == 0)
            {
                GameTalkingData.getInstance().OnBegin("第" + GlobalGameDate.GameLevel + "关");
            }
            else if (GlobalGameDate.GameMatch > 0)
            {
                GameTalkingData.getInstance().OnBegin("宝石周赛");
            }
            else if (GlobalGameDate.GameMode == 1)
            {
                GameTalkingData.getInstance().OnBegin("闪电战");
            }
            else if (GlobalGameDate.GameMode == 2)
            {
                GameTalkingData.getInstance().OnBegin("经典俄罗斯");
            }
            else if (GlobalGameDate.GameMode == 3)
            {
                GameTalkingData.getInstance().OnBegin("超速俄罗斯");
            }


        }
    }


}
