/*
 * Advances the falling-tile queue, scores cleared lines, turns touches into tile moves and decides
 * game over for the GameRunControler partial class. SetCurrentTile and SerCurrentTile1 fill the
 * first preview slot from pending skill tiles, the recorded VideoList, the teaching sequence or a
 * new TileShow, in that order of priority. SetCurrentTile also first promotes the previews toward
 * the current tile. TouchEvent reads Input.touches on each call and routes each touch, by phase,
 * TouchState and GlobalGameDate.Game_Operation, to onKeyDown, onKeyDownMode3 or onKeyLong. Those
 * handlers raycast the UI camera for a "TouchControler" collider and step the current tile toward
 * that column. isGameOver clears rows instead of ending while a rescue flag holds, and
 * SetGameLevelLock turns the final score into a saved star level.
 */
using System;
using UnityEngine;
using LitJson;

public partial class GameRunControler : MonoBehaviour
{
	/****************************************************
	 * 移动的核心代码
	 * ************************************************/

	void SetCurrentTile()
	{
        // Particle_SanshuObjIndex counts down once per new tile, and the particle object is hidden
        // when it reaches 0. The check at the skill branch below runs after this decrement: a
        // count of 4 becomes 3 and holds the skill tile back; the next call (3 to 2) releases it.
        if (Particle_SanshuObjIndex > 0)
        {
            Particle_SanshuObjShow = true;
            Particle_SanshuObjIndex--;
            if (Particle_SanshuObjIndex <= 0)
            {
                Particle_Sanshu1Obj.SetActive(false);
            }
        }
        // The tile in the last preview slot becomes the current tile. The other two shift one slot
        // along, and mNextTile1 is refilled below, so the three slots always hold a tile.
        mCurrentTile = mNextTile3;
		mHoldCurrentTile = mCurrentTile;
		mCurrentTile.SetTileParent(PaintParent);

		mNextTile3 = mNextTile2;
		mNextTile3.SetTileParent (NextParent [2]);
		mNextTile2 = mNextTile1;
		mNextTile2.SetTileParent (NextParent [1]);

        // Only the two shifted previews are repainted here. A freshly built tile in slot 1 goes
        // through InitBlockType instead, and recorded replay tiles get neither.
        mNextTile3.InitPaint();
        mNextTile2.InitPaint();

        if (mNextSkill3 != null)
        {
            // While the counter is still 3 or more, mNextSkill3 stays pending and a TileShow built
            // with argument 0 is shown instead, offset upward in the preview.
            if (Particle_SanshuObjIndex >= 3)
            {
                mNextTile1 = new TileShow(NextParent[0], Block, 0,gameManager);
                mNextTile1.UpOffsetNextTile();
                InitBlockType(mNextTile1);
            }
            else
            {
                mNextTile1 = mNextSkill3;
                mNextTile1.SetTileParent(NextParent[0]);
                mNextSkill3 = null;
            }
		} else if (mNextSkill2 != null) {
			mNextTile1 = mNextSkill2;
			mNextTile1.SetTileParent (NextParent [0]);
			mNextSkill2 = null;
		} else if (mNextSkill1 != null) {
            mNextTile1 = mNextSkill1;
			mNextTile1.SetTileParent (NextParent [0]);
			mNextSkill1 = null;
        }
        //录像系统
        else if (VideoType == 2)
        {
            // VideoStep is pre-incremented, so each call reads the next recorded entry. Past the
            // end of VideoList, random tiles are produced but still stamped with the step number.
            VideoStep++;
            if (VideoStep < VideoList.Count)
            {
                mNextTile1 = new TileShow(NextParent[0], Block, gameManager, VideoList[VideoStep].mShape,
                    VideoList[VideoStep].mColor,
                    VideoList[VideoStep].mTileType,
                    VideoList[VideoStep].mInitIndex,
                    VideoList[VideoStep].mFuwenIndex);
                mNextTile1.VideoStep = VideoStep;
            }
            else
            {
                mNextTile1 = new TileShow(NextParent[0], Block, gameManager);
                mNextTile1.VideoStep = VideoStep;
            }
        }
        else
        {
            // Teaching tiles are taken from TeachBlock in order, one per call, until the array
            // runs out. After that, tiles are built normally.
            if (UseTeachBlock && TeachBlockIndex < TeachBlock.Length)
            {
                mNextTile1 = new TileShow(NextParent[0], Block, TeachBlock[TeachBlockIndex],gameManager);
                TeachBlockIndex++;
            }
            else {
                mNextTile1 = new TileShow(NextParent[0], Block, gameManager);
            }
            InitBlockType(mNextTile1);
		}
	}
	/// <summary>
	/// Refills only the first preview slot and promotes nothing. Unlike SetCurrentTile, it checks
	/// pending skills in the order 1, 2, 3, and the countdown hold applies to mNextSkill1.
	/// </summary>
	void SerCurrentTile1()
	{
        if (Particle_SanshuObjIndex > 0)
        {
            Particle_SanshuObjShow = true;
            Particle_SanshuObjIndex--;
            if (Particle_SanshuObjIndex <= 0) {
                Particle_Sanshu1Obj.SetActive(false);
            }
        }
        if (mNextSkill1 != null)
        {
            if (Particle_SanshuObjIndex >= 3)
            {
                mNextTile1 = new TileShow(NextParent[0], Block, 0, gameManager);
                mNextTile1.UpOffsetNextTile();
                InitBlockType(mNextTile1);
            }
            else
            {
                mNextTile1 = mNextSkill1;
                mNextTile1.SetTileParent(NextParent[0]);
                mNextSkill1 = null;
            }
        }
        else if (mNextSkill2 != null)
        {
            mNextTile1 = mNextSkill2;
            mNextTile1.SetTileParent(NextParent[0]);
            mNextSkill2 = null;
		} else if (mNextSkill3 != null) {
			mNextTile1 = mNextSkill3;
			mNextTile1.SetTileParent (NextParent [0]);
			mNextSkill3 = null;
		}
        //录像系统
        else if (VideoType == 2)
        {
            VideoStep++;
            if (VideoStep < VideoList.Count)
            {
                mNextTile1 = new TileShow(NextParent[0], Block, gameManager, VideoList[VideoStep].mShape,
                    VideoList[VideoStep].mColor,
                    VideoList[VideoStep].mTileType,
                    VideoList[VideoStep].mInitIndex,
                    VideoList[VideoStep].mFuwenIndex);
            }
            else
            {
                mNextTile1 = new TileShow(NextParent[0], Block, gameManager);
            }
            // The step is stamped on both recorded and fallback tiles, matching SetCurrentTile.
            mNextTile1.VideoStep = VideoStep;
        }
        else
        {
            if(UseTeachBlock && TeachBlockIndex < TeachBlock.Length)
            {
                mNextTile1 = new TileShow(NextParent[0], Block, TeachBlock[TeachBlockIndex],gameManager);
                TeachBlockIndex++;
            }
            else{
                mNextTile1 = new TileShow(NextParent[0], Block, gameManager);
            }
            InitBlockType(mNextTile1);
        }
	}
    
    //设置为闪烁预设块
    void SetYuSheTileFlicker(TileShow YuSheTile,  TileShow CurrentTile)
    {
        // Copies the current tile's shape and column into the preview tile. The row comes from the
        // court-aware flicker variant of the drop calculation.
        YuSheTile.SetMTile(CurrentTile.getShape());
        YuSheTile.setOffset(CurrentTile.getOffsetX(),
            CurrentTile.GetfastDropOnCourtFlicker(mCourt));
        
    }
    //设置为预设块
    void SetYuSheTile(TileShow YuSheTile,  TileShow CurrentTile)
    {
        // Same as the flicker version but uses GetfastDropOnCourt for the row, so the preview sits
        // where that calculation places the current tile on mCourt.
        YuSheTile.SetMTile(CurrentTile.getShape());
        YuSheTile.setOffset(CurrentTile.getOffsetX(),
            CurrentTile.GetfastDropOnCourt(mCourt));
    }

    //设置为预设块
    void SetYuSheTile(TileShow YuSheTile, TileShow CurrentTile, bool isrorate)
    {

    }


    /// <summary>
    /// Fills the energy gauge to its cap of 7 and redraws it without animation flag.
    /// </summary>
    void setGameTeachPower()
    {
		GamePowerIndex = 7;
        ShowEnergyAnim(false, GamePowerIndex);
    }

	/*******************************************
	 * 计分系统
	 * ****************************************/
	int countScore(int line,int LineType,int CurRate) {
		//动能计算
		if (GameCurMode == 1 && this.gameManager.GameMode_Crazy && GamePowerIndex < 7) {
			// In mode 1 with crazy mode, each cleared line adds one energy step, clamped to 7. For
			// example, 5 plus 3 lines gives 7, not 8.
			GamePowerIndex += line;
			if (this.GamePowerIndex >= 7) {
				this.GamePowerIndex = 7;
			}
            ShowEnergyAnim(false, GamePowerIndex);
		}




		// The multiplier is mRate truncated to int, times CurRate. Mode 2 doubles it, and pet
		// skill 6 doubles it again. For example, mRate 1 and CurRate 2 in mode 2 with the skill
		// gives 8.
		int score = (int)mRate* CurRate ;
		if (GameCurMode == 2) {
			score*= 2;
			if (GamePetsControler.CheckGamePetSkill (6)) {
				score*= 2;
			}
		}
		int AddScore=0;
        int BaseScore = 0;
		// Modes 2 and 3 use the table 100/200/400/800, capped at 800 above four lines, and also
		// multiply by the integer speed. For example, 3 lines at multiplier 1 and speed 5 gives
		// 400*1*5 = 2000.
		if (GlobalGameDate.GameMode == 2 || GlobalGameDate.GameMode == 3)
		{
			switch (line) {
			case 1:
				BaseScore = 100;
				break;
			case 2:
                    BaseScore = 200;
				break;
			case 3:
                    BaseScore = 400;
				break;
			case 4:
                    BaseScore = 800;
				break;
			default:
                    BaseScore = 800;
				break;
			}
            AddScore = BaseScore * score * (int)mSpeed;
		}
        else if(LineType==0)
        {
            // LineType 0 uses 200/600/1000/1400 and adds a tenth of the base to GamePower, scaled
            // by the multiplier.
            switch (line)
            {
                case 1:
                    BaseScore = 200;
					GamePower+= 20*score ;
                    break;
                case 2:
                    BaseScore = 600;
                    GamePower += 60 * score;
                    break;
                case 3:
                    BaseScore = 1000;
                    GamePower += 100 * score;
                    break;
                case 4:
                    BaseScore = 1400;
                    GamePower += 140 * score;
                    break;
                default:
                    BaseScore = 1400;
					GamePower += 140 * score;
                    break;
            }
			AddScore = BaseScore * score;
        }
		else
		{
            // Other line types use a formula: 1 line gives 100, 2 give 300, 3 give 600 and 0 give
            // 0. GamePower grows by a tenth of each, 10/30/60 times the multiplier.
            BaseScore = 100 + 50 * (line + 2) * (line - 1);
            GamePower += (10+5 * (line + 2) * (line - 1)) * score;
			AddScore = BaseScore * score;
		}

		// Levels up once cleared lines reach 15 times the current speed. For example, speed 3
		// needs 45 lines.
		if (this.gameManager.SpeedCanAdd && (int)mDeLine >= (int)mSpeed*15) {
			setLevel ((int)mSpeed+1);
		}

		// The hero bonus is a percentage and the pet bonus a fraction. For example, 1000 with hero
		// 20 and pet 0.5 gives 1000*1.2*1.5 = 1800, truncated toward zero.
		AddScore = (int)(AddScore * (1f + (float)GlobalGameDate.GameHeroLevelAddScore / 100f) * (1f + (float)GlobalGameDate.GameUsePetAddScore));
		return AddScore;
	}

	bool TouchEvent()
	{
        bool ret = false;
        // Touches are ignored entirely while a teaching state is active.
        if (GameTeachData.IsTeachState > 0)
        {
            return false;
        }
        foreach (Touch touch in Input.touches)
        {
            switch (touch.phase)
            {
                case TouchPhase.Began:
                    // A new touch marks a possible tap with MouseTouchTimes, records its start and
                    // enters TouchState 1. Operation mode 3 moves the tile immediately.
                    MouseTouchTimes = 10f;
                    StartPos = touch.position;
                    Pos = touch.position;
                    TouchState = 1;
                    if (GlobalGameDate.Game_Operation == 3)
                    {
                        onKeyDownMode3(touch.position, true);
                    }
                    StartCoroutine(this.chuckSlideTimeHandle());
                    break;
                case TouchPhase.Moved:
                    // Any movement cancels the tap mark. Hold time still accumulates, so after 0.5
                    // s the touch acts as a long press in game modes 0 and 1.
                    MouseTouchTimes = 0;
                    MouseTouchOnLongTimes += Time.deltaTime;
                    if (GlobalGameDate.Game_Operation == 3)
                    {
                        
                        onKeyDownMode3(touch.position, true);
                    }
                    else if (MouseTouchOnLongTimes  > 0.5f)
                    {
                        
						if(GlobalGameDate.GameMode == 0 || GlobalGameDate.GameMode == 1){
							//按下预设并且按下方向键
							if(GlobalGameDate.Game_Operation == 0 || GlobalGameDate.Game_Operation == 2)
							{
								onKeyLong(touch.position, -1,true);
							}
						}
                    }
                    // Pos changes from the absolute start position to the offset from it. A touch
                    // that never moves therefore ends with an absolute, non-negative Pos and
                    // cannot register as a downward swipe.
                    Pos = touch.position - StartPos;
                    break;
                case TouchPhase.Stationary:
                    // A held finger also counts toward the 0.5 s long press. Operation 2 clears
                    // the preview before each long-press update.
                    MouseTouchOnLongTimes += Time.deltaTime;
                    if (MouseTouchOnLongTimes > 0.5f)
                    {
						
						if(GlobalGameDate.GameMode == 0 || GlobalGameDate.GameMode == 1){
							//按下预设并且按下方向键
							if(GlobalGameDate.Game_Operation == 0 || GlobalGameDate.Game_Operation == 2)
							{
                                if (TouchState == 2)
                                {
                                    TouchState = 3;
                                }
								if(GlobalGameDate.Game_Operation == 2)
								{
									ClearYushe ();
								}
								onKeyLong (touch.position, -1,true);
							}
						}
                    }
                    break;
                case TouchPhase.Ended:
                case TouchPhase.Canceled:
                    touchPos = touch.position;
                    if (GlobalGameDate.Game_Operation == 3)
                    {
                        // In operation mode 3, lifting the finger releases the press.
                        // onKeyDownMode3 drops the tile if a preview was showing.
                        onKeyDownMode3(touch.position, false);
                    }
                    else if(TouchState == 2)
                    {
                        TouchState = 3;
                        TouchCheck(touch.position);
                    }else if(TouchState == 1)
                    {
                        TouchState = 2;
                        // A first release that swiped at least 30 pixels down, within 300 pixels
                        // sideways, is sent as key 5. Any other release is treated as a tap at
                        // that point.
                        if (Pos.y < -30 && Mathf.Abs(Pos.x) < 300)
                        {
                           //快速下落
                            onKeyDown(Pos,5,false);
                        }
                        else
                        {
                            TouchCheck(touch.position);
                        }
                    }
                    if (isPressLong)
                    {
                        // A long press released off every collider on the "GUI" layer cancels the
                        // preview flags. A release over a GUI element leaves them set.
                        Ray ray = gameGui.UICamera.ScreenPointToRay(touch.position);
                        LayerMask touchGameGUILayerMask = 1 << LayerMask.NameToLayer("GUI");
                        RaycastHit hit;
                        if (!Physics.Raycast(ray, out hit, 10000f, touchGameGUILayerMask.value))
                        {
                            //取消预设
                            isPressMode3 = false;
                            isPressLong = false;
                            if (TouchState == 2)
                            {
                                TouchState = 3;
                            }
                        }
                    }else if (MouseTouchTimes > 0)
                    {
                        Debug.Log("MouseTouchTimes");
                    }
					// Both timers reset at the end of every touch, so the next touch starts fresh.
					MouseTouchTimes = 0;
                    MouseTouchOnLongTimes = 0;
                    break;
            }
        }
        return ret;
	}

    void onKeyDownMode3(Vector3 pos,bool ispress)
    {
        int keyCode = 0;
        Ray ray = gameGui.UICamera.ScreenPointToRay(pos);
        RaycastHit[] TouchHits = Physics.RaycastAll(ray);
        // A column is read only when the ray hits exactly one collider. The text after the
        // 14-character "TouchControler" prefix is parsed as the column, so "TouchControler5" gives
        // 5. int.Parse throws if that suffix is not an integer.
        if (TouchHits.Length == 1)
        {
            for (int i = 0; i < TouchHits.Length; i++)
            {
                GameObject gameObject = TouchHits[i].collider.gameObject;
                if (gameObject.name.StartsWith("TouchControler"))
                {
                    string GameObjectName = gameObject.name.Substring(14, gameObject.name.Length - 14);
                    int KeyIndex = int.Parse(GameObjectName);
                    keyCode = KeyIndex;
                    break;
                }
            }
        }
        if (keyCode>0 && ispress)
        {
            Debug.Log("onKeyDownMode3:"+keyCode);
            bool ismove = true;
            int moveOffset = BlockMoveOffset[mCurrentTile.getShape()];
            // The target column is the key minus the shape's offset from BlockMoveOffset. The tile
            // steps one column at a time until it reaches the target or a move returns false. For
            // example, key 5 with offset 1 and the tile at column 7 takes three moveLeft calls.
            while (ismove && keyCode - moveOffset != mCurrentTile.getOffsetX())
            {
                if (keyCode - moveOffset < mCurrentTile.getOffsetX())
                {
                    ismove = moveLeft();
                }
                else
                {
                    ismove = moveRight();
                }
            }

            SetYuSheTile(mYuSheTile, mCurrentTile);
            mYuSheTile.SetTileVisible(true);
            isPressMode3 = true;
        }
        else
        {
            // This branch runs on release and also on a press that hits no column. Either way, a
            // showing preview is dropped and then hidden.
            if (isPressMode3)
            {
                fastDrop();
            }
            mYuSheTile.SetTileVisible(false);
            isPressMode3 = false;
        }
    }

    void onKeyLongMode3(Vector3 pos)
    {
    }
	void TouchCheck(Vector3 Pos){
		// A tap is passed on with key -1 and checking enabled, so onKeyDown works from the
		// position alone.
		onKeyDown(Pos,-1,true);
	}

    public bool isGameOver()
    {
        // Acts only the first time the court reports overflow. Once mIsGameOver is set to -1,
        // later calls return false. The rescue branches clear rows from the bottom index 0 upward
        // instead of ending the game.
        if (mCourt.isGameOver() && mIsGameOver==0)
        {
            if (PaySkillIndex==3) {
                // PaySkillIndex 3 is not reset here, so this rescue repeats on every overflow.
                for (int i = 0; i < Court.COURT_HEIGHT-20-1; i++)
                {
                    mCourt.eliminateRowsOver(i, 1, this);
                }
            }
            else if (PaySkillOver)
            {
                PaySkillOver = false;
                for (int i = 0; i < Court.COURT_HEIGHT - 20 + 4; i++)
                {
                    mCourt.eliminateRowsOver(i, 1, this);
                }
            }
            else if (m_Invincible)
            {//无敌
                if (m_TeachInvincible)
                {
                    // Invincibility clears extra rows, and two more per speed level above 10. For
                    // example, speed 12 adds 4 rows.
                    int off = Court.COURT_HEIGHT - 20 + 10;
                    if ((int)mSpeed >= 10)
                    {
                        off += ((int)mSpeed - 10)*2;
                    }
                    for (int i = 0; i < off; i++)
                    {
                        mCourt.eliminateRowsOver(i, 1, this);
                    }
                }
                else
                {
                    int off = Court.COURT_HEIGHT - 20 + 4;
                    if ((int)mSpeed >= 10)
                    {
                        off += ((int)mSpeed - 10) * 2;
                    }
                    for (int i = 0; i < off; i++)
                    {
                        mCourt.eliminateRowsOver(i, 1, this);
                    }
                }
                // The first invincible rescue in the teaching flow, outside an active lesson,
                // signals state 4 to GameTeachData.
                if (m_TeachInvincible && m_TeachStep==0 && !GlobalGameDate.IsInTeaching)
                {
                    GameTeachData.IsGameRun = 4;
                    Debug.Log("m_TeachInvincible");
                }
            }
            else if (GlobalGameDate.GameUsePetCanHelp)
            {
                // Pet help is one-shot: the flag is cleared before rows are removed.
                GlobalGameDate.GameUsePetCanHelp = false;
                for (int i = 0; i < Court.COURT_HEIGHT - 20 + 4; i++)
                {
                    mCourt.eliminateRowsOver(i, 1, this);
                }
            }
            else
            {
                // With no rescue left, the game ends and the teaching state is set to 3.
                OverIsOK = true;
                GameTeachData.IsGameRun = 3;
                mIsGameOver = -1;
                return true;
            }
        }
        return false;
    }

    public bool SetGameLevelLock()
    {
        // GameLevelLock stores 3, 5 or 7 for one, two or three stars. The FailThenWin event is
        // logged before the star value below is raised.
        if (this.gameManager.mGameScore >= this.gameManager.GameFirstScore && GlobalGameDate.GameLevelLock[GlobalGameDate.GameLevel-1] < 3)
        {
            GameTalkingData.getInstance().OnEvent("FailThenWin", GlobalGameDate.GameLevel.ToString(), GlobalGameDate.GameLevelFailThenWin[GlobalGameDate.GameLevel - 1].ToString());
        }
        if (this.gameManager.mGameScore >= this.gameManager.GameThirdScore)
        {
            // Stars are only raised, never lowered. The task counter advances only the first time
            // a level reaches three stars.
            if (GlobalGameDate.GameLevelLock[GlobalGameDate.GameLevel - 1] < 7)
            {
                GameTalkingData.getInstance().OnEvent("LevelStars", GlobalGameDate.GameLevel.ToString(), "3");
                GlobalGameDate.GameLevelLock[GlobalGameDate.GameLevel-1] = 7;
                GlobalGameDate.TaskCount(0, 0);
            }
        }
        else if (this.gameManager.mGameScore >= this.gameManager.GameSecondScore)
        {
            if (GlobalGameDate.GameLevelLock[GlobalGameDate.GameLevel - 1] < 5)
            {
                GameTalkingData.getInstance().OnEvent("LevelStars", GlobalGameDate.GameLevel.ToString(), "2");
                GlobalGameDate.GameLevelLock[GlobalGameDate.GameLevel - 1] = 5;
            }
        }
        else if (this.gameManager.mGameScore >= this.gameManager.GameFirstScore)
        {
            if (GlobalGameDate.GameLevelLock[GlobalGameDate.GameLevel - 1] < 3)
            {
                GameTalkingData.getInstance().OnEvent("LevelStars", GlobalGameDate.GameLevel.ToString(), "1");
                GlobalGameDate.GameLevelLock[GlobalGameDate.GameLevel - 1] = 3;
            }
        }
        else
        {
            return false;
        }
        // Saves whenever at least one star was reached, even if the stored value did not change. A
        // score below the first threshold returns false without saving.
        GlobalGameDate.SaveGold();
        GlobalGameDate.SaveLevel();
        return true;
    }

    public void onKeyLong(Vector3 pos, int keyCode, bool ischeck)
    {
        // During a lesson, a long press only switches the teaching animation out of its normal
        // state.
        if (GlobalGameDate.IsInTeaching)
        {
			if (TeachObj != null && TeachObj.Anim.curAnimName == TeachObj.Anim.anim_normal) {
				TeachObj.Anim.setNormalState1 ();
			}
            return;
        }
		// Ignored in these two game-over states.
		if (mIsGameOver == -100 || mIsGameOver > 10)
        {
			return;
		}

        int KeyIndex = 0;
        Ray ray = gameGui.UICamera.ScreenPointToRay(pos);
        RaycastHit[] TouchHits = Physics.RaycastAll(ray);
        if (TouchHits.Length == 1)
        {

            for (int i = 0; i < TouchHits.Length; i++)
            {
                GameObject gameObject = TouchHits[i].collider.gameObject;
                if (gameObject.name.StartsWith("TouchControler"))
                {
                    string GameObjectName = gameObject.name.Substring(14, gameObject.name.Length - 14);
                    int i1 = int.Parse(GameObjectName);
                    KeyIndex = i1;
                    break;
                }
            }
        }
        // Uses the same column lookup and stepping as onKeyDownMode3, but shows no preview here.
        if (KeyIndex > 0)
        {
            bool ismove = true;
            int moveOffset = BlockMoveOffset[mCurrentTile.getShape()];
            while (ismove && KeyIndex - moveOffset != mCurrentTile.getOffsetX())
            {
                if (KeyIndex - moveOffset < mCurrentTile.getOffsetX())
                {
                    ismove = moveLeft();
                }
                else
                {
                    ismove = moveRight();
                }
            }
            isPressMode3 = true;
        }
		
		// Operation 0 moves the preview tile. On the first long-press update it keeps mYuSheTile1
		// in TempPressTile.
		if (GlobalGameDate.Game_Operation==0) {
			if (isPressLong) {
				MoveYushe (pos);
			}else
			{
				MoveYushe (pos);
				TempPressTile = mYuSheTile1;
			}
			
		}
		if (GlobalGameDate.Game_Operation==2) {
			MoveYushe1 (pos);
		}
	}

    public void SetTeachContinue()
    {
        // Rebuilds the current tile only when it is hidden, so a lesson can resume play.
        if (!mCurrentTile.CheckTileVisible())
        {
            InitCurrentTile();
        }
    }
}
