/*
 * Turns player input and timer steps into actions on the falling piece: putting it into one of up
 * to four hold slots, rotating it, shifting it sideways, stepping it down or hard-dropping it,
 * plus the drop pass for every block on the court, periodic repainting and the speed setting.
 * Rotation and sideways moves refresh the landing preview tiles (mYuSheTile and mYuSheTile1-4),
 * and rotation keeps a 1-based counter, mRotateIndex, to choose which preview to show. Landing
 * takes two stages. The first failed step down sets mIsComboLock and resets GameTime; the next one
 * sets mIsCombo, and from then on the move, rotate and drop methods do nothing. While the lock is
 * set, moving or rotating clears the removal particles and resets GameTime, except in Sprint mode.
 * Several steps also advance the tutorial state kept in GlobalGameDate.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

// Tetris logic controler class
public partial class GameRunControler : MonoBehaviour
{
    /*完成消除回调函数*/
    public delegate void RemoveOverDelegate(GameObject Cobj);
    /*完成逻辑回调函数*/
    public delegate void GameLogicOverDelegate(GameObject Cobj,int Index);

    private void AddHold()
    {
        // A positive PressDown blocks holding entirely, before any tutorial handling.
        if (PressDown > 0)
            return;
		// Two steps of the level 4 tutorial route the hold request into their own handlers instead
		// of the normal slot logic.
		if(GlobalGameDate.GameLevel == 4 && GlobalGameDate.TeachingSaveStep == 8 && GlobalGameDate.TeachingStep == 15)
		{
            HoldTeach1();
            return;
        }
        if (GlobalGameDate.GameLevel == 4 && GlobalGameDate.TeachingSaveStep == 8 && (GlobalGameDate.TeachingStep == 45||GlobalGameDate.TeachingStep == 80))
        {
            HoldTeach2();
            return;
        }
        // A nonzero play type, an active paid skill or any tutorial state prevents a normal hold.
        // Only the tutorial animation may be reset here.
        if (mPlayType != 0 || PaySkillIndex != 0||GlobalGameDate.IsInTeaching)
        {

            if (GlobalGameDate.IsInTeaching && TeachObj != null)
            {
                // The teaching animation is switched only when it is currently playing its normal
                // clip.
                if (TeachObj.Anim.curAnimName == TeachObj.Anim.anim_normal)
                {
                    TeachObj.Anim.setNormalState1();
                }
            }
            return;
        }

        // The task counter is bumped only once every guard above has passed.
        GlobalGameDate.TaskCount(5, 0);

        // Picks the first empty slot among the first HoldNum slots; when all of them are filled,
        // slot 1 is used again. Example: HoldNum 3 with slots 1 and 2 filled and slot 3 null calls
        // Add_Hold(3).
        switch (HoldNum)
        {
            case 1:
                Add_Hold(1);
                break;
            case 2:
                if (mHoldTile1 == null)
                    Add_Hold(1);
                else if (mHoldTile2 == null)
                    Add_Hold(2);
                else
                    Add_Hold(1);
                break;
            case 3:
                if (mHoldTile1 == null)
                    Add_Hold(1);
                else if (mHoldTile2 == null)
                    Add_Hold(2);
                else if (mHoldTile3 == null)
                    Add_Hold(3);
                else
                    Add_Hold(1);
                break;
            case 4:
                if (mHoldTile1 == null)
                    Add_Hold(1);
                else if (mHoldTile2 == null)
                    Add_Hold(2);
                else if (mHoldTile3 == null)
                    Add_Hold(3);
                else if (mHoldTile4 == null)
                    Add_Hold(4);
                else
                    Add_Hold(1);
                break;

        }
    }
	/// <summary>
	/// Uses the same first-empty-slot search as AddHold but with no guards and no fallback. When
	/// every slot up to HoldNum is filled, or HoldNum is outside 1-4, nothing is held.
	/// </summary>
	private void AddHold_Video()
	{
		switch (HoldNum) {
		case 1:
			if (mHoldTile1 == null)
				Add_Hold (1);
			break;
		case 2:
			if (mHoldTile1 == null)
				Add_Hold (1);
			else if (mHoldTile2 == null)
				Add_Hold (2);
			break;
		case 3:
			if (mHoldTile1 == null)
				Add_Hold (1);
			else if (mHoldTile2 == null)
				Add_Hold (2);
			else if (mHoldTile3 == null)
				Add_Hold (3);
			break;
		case 4:
			if (mHoldTile1 == null)
				Add_Hold (1);
			else if (mHoldTile2 == null)
				Add_Hold (2);
			else if (mHoldTile3 == null)
				Add_Hold (3);
			else if (mHoldTile4 == null)
				Add_Hold (4);
			break;
		}
	}

    private void rotate_right()
    {
        // Rotation is ignored once the game is over; rotate_left has no such check.
        if (mIsGameOver != 0)
            return;
		//是否可以进行方块旋转判定
		if( !mIsCombo && !mCourt.CheckBlockIsMove() && !mCurrentTile.CheckBlockIsMove() &&mCourt.CheckBlockIsCheck() )
		{
			//清除预设信息
			ClearYushe();

            gameGui.gameMusicContronler.PlayEffectSound(GameMusicAudioContronler.EffectSound_ModeFastRotation);

			mCurrentTile.rotateOnCourt(mCourt , 1);

			// The preview is updated only before the first failed step down, that is, while the
			// landing lock is not set.
			if(!mIsComboLock)
			{
				mRotateIndex ++;
				
				// Shapes in the range [ShapeFlickerStart, ShapeFlickerStart+4) cycle mRotateIndex
				// through 1-3, and all other shapes through 1-4. Example: a flicker shape at 3
				// goes to 4 and wraps to 1.
				if(mCurrentTile.getShape() >= TileShow.ShapeFlickerStart && mCurrentTile.getShape()<TileShow.ShapeFlickerStart + 4)
				{
					if (mRotateIndex > 3 ) {
						mRotateIndex = 1 ;
					}	
				}
				else if (mRotateIndex > 4 ) {
                    mRotateIndex = 1;
				}
				
				// With mRotateCanRotate set, the preview is chosen directly by index. Otherwise
				// the mRotateOK table, indexed 0-3 through mRotateIndex-1, decides which preview
				// call is made.
				if(mRotateCanRotate)
				{
					SetCurrentYuSheIndex(mRotateIndex) ;
				}
				else
				{
				
					if ( mRotateOK[mRotateIndex-1] == 1) {
						//判断能否旋转如果方块不可以旋转 预设信息中显示无法旋转
						SetYuSheOK();
                        
				     }	
					else 	{
						
						// For flicker shapes this return also skips the tutorial stepping below.
						if(mCurrentTile.getShape() >= TileShow.ShapeFlickerStart && mCurrentTile.getShape()<TileShow.ShapeFlickerStart + 4)
						{
							SetYuSheFlicker() ;
							return;
						}
						else
						{
							SetYuShe() ;
						}
					}
				}
				
			}

			// During the landing lock, a rotation removes the clearing particles and resets
			// GameTime to 0, as moveDown does when it first sets the lock. Sprint mode keeps its
			// timer.
			if (mIsComboLock) {
				//清除消除动画
				DestroyRomoveParticle(); 
				if(GlobalGameDate.GameMode!=ConstantDefine.ModeType_Sprint)
				GameTime = 0 ;

			}
			
			// In the level -1 tutorial each right rotation moves TeachingStep one stage: 35 to 40,
			// 40 to 45, 91 to 92 and 92 to 95, repositioning the guide animation along the way.
			if(GlobalGameDate.GameLevel == -1 && GlobalGameDate.TeachingSaveStep == -1)
			{
				if(GlobalGameDate.TeachingStep == 35)
				{
					TeachObj.ClearAnimMove();
					TeachObj.Anim.transform.localPosition = CTools.getVector3(222.0f,-530.0f,0.0f);
					GlobalGameDate.TeachingStep = 40;
				}
				else if(GlobalGameDate.TeachingStep == 40)
				{
					GlobalGameDate.TeachingStep =45;
					TeachObj.SetTeachDisAppear();
					TeachObj.SetAnimPressClose();
				}
				else if(GlobalGameDate.TeachingStep == 91)
				{
					TeachObj.ClearAnimMove();
					TeachObj.Anim.transform.localPosition = CTools.getVector3(222.0f,-530.0f,0.0f);
					SetYuSheTeach(0);
					GlobalGameDate.TeachingStep = 92;
				}
				else if(GlobalGameDate.TeachingStep == 92)
				{
					SetYuSheTeach(2);
					isTeachPause = false;
					TeachObj.Anim.transform.localRotation = Quaternion.Euler(CTools.getVector3(0.0f,0.0f,0.0f));
					TeachObj.Anim.transform.localPosition = CTools.getVector3(0.0f,-304.0f,0.0f);
					GlobalGameDate.TeachingStep = 95;
				}
			}
		}
    }

    /// <summary>
    /// Mirrors rotate_right, with a decreasing counter and no tutorial stepping.
    /// </summary>
    private void rotate_left()
    {
		//是否可以进行方块旋转判定
		if( ! mIsCombo && !mCourt.CheckBlockIsMove() && !mCurrentTile.CheckBlockIsMove() && mCourt.CheckBlockIsCheck() )
		{
			//清除预设信息
			ClearYushe();

            gameGui.gameMusicContronler.PlayEffectSound(GameMusicAudioContronler.EffectSound_ModeFastRotation);

            mCurrentTile.rotateOnCourt(mCourt , 0);
			 

			 
			if(!mIsComboLock)
			{
				mRotateIndex -- ;
				// Going below 1 wraps to 4, or to 3 for flicker shapes. Example: a flicker shape
				// at 1 drops to 0 and becomes 3.
				if (mRotateIndex < 1) {
					mRotateIndex = 4;
					if(mCurrentTile.getShape() >= TileShow.ShapeFlickerStart && mCurrentTile.getShape()<TileShow.ShapeFlickerStart + 4)
					{
						mRotateIndex = 3 ;
					}	
				}
			
				
				if(mRotateCanRotate)
				{
					SetCurrentYuSheIndex(mRotateIndex) ;
				}
				else
				{
					
				
					if ( mRotateOK[mRotateIndex-1] == 1) {
						//判断能否旋转如果方块不可以旋转 预设信息中显示无法旋转
						SetYuSheOK();
				
				    }	
					else 	{
									
						if(mCurrentTile.getShape() >= TileShow.ShapeFlickerStart && mCurrentTile.getShape()<TileShow.ShapeFlickerStart + 4)
						{
							SetYuSheFlicker() ;
							return;
						}
						else
						{
							SetYuShe() ;
						}
					}
				}
				
			}
			if (mIsComboLock) {
				//清除消除动画
				DestroyRomoveParticle();

				if(GlobalGameDate.GameMode!=ConstantDefine.ModeType_Sprint)
				GameTime = 0 ;

			}
		}
    }

    /**
     * 向下移动所有方块
     * @return
     */
    private bool moveDownAllTile()
    {
        // Three full bottom-to-top passes are made. The first clears drop and check flags, the
        // second decides for each block whether it can fall, and the third offsets the blocks
        // marked to fall. Keeping them separate means every decision in the second pass is made on
        // positions as they stood before any block in this call moved.
        int i, j;
        bool result = false;
        for (i = Court.COURT_HEIGHT - 1; i >= 0; i--)
        {
            for (j = 0; j < Court.COURT_WIDTH ; j++)
            {

                //如果这个格子内存在一个方块
                if (mCourt.getMatrix()[j, i].mCourt > 0)
                {
                    //先清理每个方块的掉落状态为0未处理
                    mCourt.getMatrix()[j, i].DropFlag = 0;
                    //清除碰撞状态
                    mCourt.getMatrix()[j, i].mBlock.ClearChcekFlag();
                    //清除移动状态
                    mCourt.getMatrix()[j, i].mBlock.ClearSetFlag();
                }
            }
        }
        // SetDropAll receives 0 when the whole block can fall one cell and 1 when it cannot.
        for (i = Court.COURT_HEIGHT - 1; i >= 0; i--)
        {
            for (j = 0; j < Court.COURT_WIDTH ; j++)
            {

                //如果这个格子内存在一个方块
                if (mCourt.getMatrix()[j, i].mCourt > 0)
                {
                    //清理这个方块内所有小块的设置过状态
                    mCourt.getMatrix()[j, i].mBlock.ClearSetFlagAll();
                    //检查判断这个方块整体是否能掉落
                    if (mCourt.getMatrix()[j, i].mBlock.CheckmoveDownOnCourtAll(mCourt))
                    {
                        //如果能掉落则设置这个方块可以掉落1格
                        mCourt.getMatrix()[j, i].mBlock.SetDropAll(mCourt , 0);
                    }
                    else
                    {
                        //如果不能掉落则设置这个方块为不能掉落 掉落0格
                        mCourt.getMatrix()[j, i].mBlock.SetDropAll(mCourt , 1);
                    }

                }
            }
        }
        
        // Only cells whose DropFlag is still 0 after the second pass are offset.
        for (i = Court.COURT_HEIGHT - 1; i >= 0; i--)
        {
            for (j = 0; j < Court.COURT_WIDTH ; j++)
            {

                //如果这个格子内存在一个方块且这个方块可以掉落
                if (mCourt.getMatrix()[j, i].mCourt > 0 && mCourt.getMatrix()[j, i].DropFlag == 0)
                {
                    //设置这个方块往下掉落一定距离
                    mCourt.getMatrix()[j, i].mBlock.SetOffsetAll(mCourt);
                    //向下落一段距离后返回true
                    result = true;

                }
            }
        }

        // True when at least one block was moved, so the caller can repeat the call until it
        // returns false.
        return result;
    }

    /**
     * 方块下落
     * @return
     */
    private bool moveDown()
    {
        
        // Returns false without acting once mIsCombo is set or when the current tile is not
        // visible.
        bool result = false;
        if ( ! mIsCombo && mCurrentTile.CheckTileVisible())
        {
            result = mCurrentTile.moveDownOnCourt(mCourt);
            // The first failure arms the landing lock and the second consecutive failure turns it
            // into mIsCombo. Example: blocked, then blocked again, gives mIsComboLock true, then
            // false with mIsCombo true.
            if (!result)
            {
                ClearYushe();
                if (!mIsComboLock)
                {
                    mPlaySoundID = 1;
                    mIsComboLock = true;
                    GameTime = 0;
                }
                else
                {
                    mIsComboLock = false;
                    mIsCombo = true;
                    GameTime = 0;
                    Particle_SanshuObjShow = false;
                }
            }
            else
            {
                // A successful step clears the lock, so a piece that slides off a ledge gets a
                // fresh first stage.
                mIsComboLock = false;
            }

            return result;
        }
        return result;
    }

    /**
     * 方块左移
     * @return
     */
    private bool moveLeft()
	{

		// Returns whether the tile actually moved. The move sound plays even when the tile is
		// blocked.
		bool result = false;
		if ( ! mIsCombo && !mCourt.CheckBlockIsMove() && !mCurrentTile.CheckBlockIsMove() && mCourt.CheckBlockIsCheck()) {


            gameGui.gameMusicContronler.PlayEffectSound(GameMusicAudioContronler.EffectSound_ModeMove);

            result = mCurrentTile.moveLeftOnCourt (mCourt);
			//判断所有方块消除动画判定是否在预设中
			CheckYuShe1();
			// While the landing lock is set, a sideways move clears the particles and resets
			// GameTime, except in Sprint mode.
			if (mIsComboLock) {
				//清除消除动画
				DestroyRomoveParticle () ;
				if(GlobalGameDate.GameMode!=ConstantDefine.ModeType_Sprint)
				GameTime = 0 ;
			}
		}
		
        return result;
    }

    /**
     * 方块右移
     * @return
     */
    private bool moveRight()
    {

		// Same as moveLeft, but toward the right.
		bool result = false;
		if ( ! mIsCombo && !mCourt.CheckBlockIsMove() && !mCurrentTile.CheckBlockIsMove() && mCourt.CheckBlockIsCheck()) {


            gameGui.gameMusicContronler.PlayEffectSound(GameMusicAudioContronler.EffectSound_ModeMove);

			result = mCurrentTile.moveRightOnCourt(mCourt);
			//判断所有方块消除动画判定是否在预设中
			CheckYuShe1();
			if (mIsComboLock) {
				//清除消除动画
				DestroyRomoveParticle () ;
				if(GlobalGameDate.GameMode!=ConstantDefine.ModeType_Sprint)
				GameTime = 0 ;
			}
		}

        return result;
    }
	//隐藏所有物体
	public void SetAllDisVisible()
	{
        // Deactivates every entry of ActiveObj; SetAllVisible turns them back on.
        for (int i = 0; i < ActiveObj.Length; i++)
        {
            ActiveObj[i].SetActive(false);
        }
    }

    /*显示所有物体并重置得分条*/
    public void SetAllVisible()
   	{
        for (int i = 0; i < ActiveObj.Length; i++)
        {
            ActiveObj[i].SetActive(true);
        }

        // The score bar is capped at GameThirdScore. Example: a score of 1200 with a third
        // threshold of 1000 sets the length to 1000.
        if((int)gameManager.mGameScore <= gameManager.GameThirdScore)
        {
            ScoreLength.SetLengthNormal((int)gameManager.mGameScore);
        }
        else
        {
            ScoreLength.SetLengthNormal(gameManager.GameThirdScore);
        }
        ScoreLength.SetAnimPress(ScoreLength.anim_press);
  
   	}

    /*设置全局调整层级*/
    public void SetAllMubiaoSorting(string Index)
    {
        // The index arrives as text and is parsed with int.Parse, which throws on non-numeric
        // input. Only cells whose block has CanMuBiao above 0 get the sort id, and a block
        // covering several cells receives the call once per cell.
        int Temp_Index = int.Parse(Index);
        for (int i = 0; i < Court.COURT_HEIGHT; i++)
        {
			for (int j = 0; j < Court.COURT_WIDTH; j++)
			{
				if(mCourt.getMatrix()[j, i].mBlock != null && mCourt.getMatrix()[j, i].mBlock.CanMuBiao > 0)
				{
					mCourt.getMatrix()[j, i].mBlock.SetSortId(Temp_Index);
				}
			}
        }
    }
	/*暂停游戏接口*/
	private void SetGamePause()
    {
		mIsPaused = true;
    }
    /*游戏暂停恢复*/
    private void SetGameRusume()
    {
		mIsPaused = false;
    }

	/*游戏提示界面*/
    private void SetGameLayoutPause()
	{
        // GameLayoutPause is a flag separate from mIsPaused.
        GameLayoutPause = true;
	}
	/*游戏提示恢复*/
    private void SetGameLayoutRusume()
	{
        GameLayoutPause = false;
    }
	
	//设置教程参数
	private void SetGameTeachMuBiaoNum(string ObjName)
	{
        // The lookup and number update run in a coroutine after the end of the current frame, not
        // immediately.
        StartCoroutine(SetGameTeachMuBiaoNumDalay(ObjName));
	}
    private IEnumerator SetGameTeachMuBiaoNumDalay(string ObjName)
    {
        yield return new WaitForEndOfFrame();
        GameObject Cobj = GameObject.Find(ObjName);
        NumberShow temptext = Cobj.GetComponent<NumberShow>();

        temptext.SetNumber(gameManager.PassLevelParameter);
    }
	//设置回调函数
	private void SetGameTeachYuSheVisible(string Index)
	{
		// 0 hides preview tiles 2-4 and any other number shows them. Preview tile 1 is never
		// touched here.
		int TmpIndex = int.Parse(Index);
		if(TmpIndex == 0)
		{
			mYuSheTile2.SetTileVisible(false);
			mYuSheTile3.SetTileVisible(false);
			mYuSheTile4.SetTileVisible(false);
		}
		else
		{
			mYuSheTile2.SetTileVisible(true);
			mYuSheTile3.SetTileVisible(true);
			mYuSheTile4.SetTileVisible(true);
		}
	}
	private void SetGameTeachYuSheFront(string Index)
	{
		int TmpIndex = int.Parse(Index);
		// Layer 1000 brings the chosen preview to the front and SetGameTeachYuSheBack returns it
		// to 10. Indexes outside 1-4 change nothing.
		switch (TmpIndex) {
			case 1:
				mYuSheTile1.SetLayer(1000);
				break;
			case 2:
				mYuSheTile2.SetLayer(1000);
				break;
			case 3:
				mYuSheTile3.SetLayer(1000);
				break;
			case 4:
				mYuSheTile4.SetLayer(1000);
				break;
		}
	}
	private void SetGameTeachYuSheBack(string Index)
	{
		int TmpIndex = int.Parse(Index);
		switch (TmpIndex) {
		case 1:
			mYuSheTile1.SetLayer(10);
			break;
		case 2:
			mYuSheTile2.SetLayer(10);
			break;
		case 3:
			mYuSheTile3.SetLayer(10);
			break;
		case 4:
			mYuSheTile4.SetLayer(10);
			break;
		}
	}
    private void SetNextYuSheTeach(string Index)
	{
		// The parsed value is only stored here.
		mRotateCanRotateIndex = int.Parse(Index);
	}

    private void SetYuSheTeachDrop(string Index)
	{
		int TmpIndex = int.Parse (Index) ;
		// Index n (1-4) drops along tempCheckItem[n-1] with the matching PathN. Other values do
		// nothing.
		switch (TmpIndex) {
			case 1:
			fastDrop(tempCheckItem[TmpIndex-1] , Path1);
			break;
			case 2:
			fastDrop(tempCheckItem[TmpIndex-1] , Path2);
			break;
			case 3:
			fastDrop(tempCheckItem[TmpIndex-1] , Path3);
			break;
			case 4:
			fastDrop(tempCheckItem[TmpIndex-1] , Path4);
			break;
		}
	}
    /// <summary>
    /// Hides the head title and all five preview tiles.
    /// </summary>
    private void ClearYushe()
    {
        HeadTitle.gameObject.SetActive(false);
        mYuSheTile.SetTileVisible(false);
		mYuSheTile1.SetTileVisible(false); 
		mYuSheTile2.SetTileVisible(false);
		mYuSheTile3.SetTileVisible(false);
		mYuSheTile4.SetTileVisible(false);
    }
    /// <summary>
    /// Hides the same set as ClearYushe.
    /// </summary>
    private void ClearDaojuYushe()
    {

        HeadTitle.gameObject.SetActive(false);
        mYuSheTile.SetTileVisible(false);
        mYuSheTile.SetTileVisible(false);
        mYuSheTile1.SetTileVisible(false); 
		mYuSheTile2.SetTileVisible(false);
		mYuSheTile3.SetTileVisible(false);
		mYuSheTile4.SetTileVisible(false);
    }

	/*按下方块后使方块直接下落*/
	private void fastDrop(CheckItem tile , int[,] path)
    {
        // Places the tile along the given preview path instead of sliding it down cell by cell.
        if (!mIsCombo)
        {
            mIsFast = true;
            mPlaySoundID = 1;
            // HeadTime is restarted only for normal operation outside the Exceed and Sprint modes.
            if(GlobalGameDate.Game_Operation == ConstantDefine.GameOperation_nomal && GlobalGameDate.GameMode != ConstantDefine.ModeType_Exceed && GlobalGameDate.GameMode != ConstantDefine.ModeType_Sprint)
            {
                HeadTime = 0 ;
                HeadTime += Time.deltaTime;
            }
            ClearDaojuYushe();
			mCurrentTile.SetYuShePath(tile ,path);
			// mIsFast is set just above, so the removal particles are always initialised in this
			// branch.
			if (mIsFast)
			{
				mIsFast = false;             
                InitRomoveParticle();
			}
			// Enters the landing lock with GameTime 0 unless the lock is already set.
			if (!mIsComboLock)
			{
				mIsComboLock = true;
				GameTime = 0;
			}
        }
    }
    
	private void MoveYushe(Vector3 Pos)
	{
		// The first call of a long press records the tile's offset and the touch position as the
		// anchor.
		if (!mIsCombo) 
		{
			if(!isPressLong)
			{
				isPressLong = true;
                HeadTime = 0;
				ClearYushe();
				TempPressTileOffsetX = mCurrentTile.getOffsetX();
				PressLongPos = Pos;
			}
			// The anchor moves once the touch has gone 46 units or more horizontally in either
			// direction. Example: from x=100, a touch at 150 re-anchors but one at 130 does not.
			if(Pos.x - PressLongPos.x >= 46)
			{
				TempPressTileOffsetX = mCurrentTile.getOffsetX();
				PressLongPos = Pos;
			}
			else if (Pos.x - PressLongPos.x <= -46)
			{
				TempPressTileOffsetX = mCurrentTile.getOffsetX();
				PressLongPos = Pos;
			}
            // Shows preview 1 and recomputes it for the current long-press position on every call.
            mYuSheTile1.SetTileVisible(true);
			CheckYuSheOnLong();
		}
	}

    private void MoveYushe1(Vector3 Pos)
    {
        // Same anchor tracking as MoveYushe, with no preview shown or recomputed.
        if (!mIsCombo)
        {
            if (!isPressLong)
            {
                isPressLong = true;
                HeadTime = 0;
                ClearYushe();
                TempPressTileOffsetX = mCurrentTile.getOffsetX();
                PressLongPos = Pos;
            }
            if (Pos.x - PressLongPos.x >= 46)
            {
                TempPressTileOffsetX = mCurrentTile.getOffsetX();
                PressLongPos = Pos;
            }
            else if (Pos.x - PressLongPos.x <= -46)
            {
                TempPressTileOffsetX = mCurrentTile.getOffsetX();
                PressLongPos = Pos;
            }
        }
    }

    /*按下方块后使方块直接下落*/
    private void fastDrop()
    {
        if (!mIsCombo)
        {
            /*清除预设*/
            ClearYushe();
            
            // fastDropOnCourt returns a number that, in Exceed mode only, is multiplied by speed+1
            // and added to the score. Example: 12 at speed 4 adds 60.
            int SoreNum = mCurrentTile.fastDropOnCourt(mCourt);
            if (GlobalGameDate.GameMode ==ConstantDefine.ModeType_Exceed)
            {
                gameManager.mGameScore += SoreNum * ((int)mSpeed + 1);
                GlobalGameDate.Count_Score += SoreNum * ((int)mSpeed + 1);
                // The flash counter animates upward only when its shown value is below the new
                // score.
                if (Mode_Flash.GetNum() < (int)gameManager.mGameScore)
                {

                    Mode_Flash.SetSlowAdd((int)gameManager.mGameScore - Mode_Flash.GetNum());
                    Mode_Flash.SetAnim_Press();
                }
            }

            mPlaySoundID = 2;         
            mIsFast = true;
            // Both flags are set and then cleared at once, so every hard drop shakes the screen
            // and starts the removal particles.
            mIsShake = true;
            if (mIsShake)
            {
                mIsShake = false;
                SetShake();
            }
			if (mIsFast)
			{
				mIsFast = false;             
                InitRomoveParticle();
			}
			if (!mIsComboLock)
			{
				mIsComboLock = true;
                // Unlike the other entry points, a hard drop starts the lock with GameTime 0.3
                // instead of 0.
                GameTime = 0.3f;
			}
        }
    }

    /**
     * 重绘整个游戏(包含方块图案)
     */
    private void paintGame()
    {
		// The preview tiles repaint on every call. Everything below repaints only once every
		// GameDrawUpdateTimes calls. Example: with 3, calls 1 and 2 return here and call 3 paints
		// and resets the counter.
		mYuSheTile.paintTile(true);
		mYuSheTile1.paintTile(true);
		mYuSheTile2.paintTile(true);
		mYuSheTile3.paintTile(true);
		mYuSheTile4.paintTile(true);

		LateUpdateTimes++;
		if(LateUpdateTimes >= GlobalGameDate.GameDrawUpdateTimes)
		{
			LateUpdateTimes = 0;
		}
		else
		{
			return;
		}

        if(mCurrentTile != null)
        {
		    mCurrentTile.SetLayer(10);
		    mCurrentTile.paintTile(true);
        }
        mCourt.paintCourt();
        // Next tiles are drawn only when all three exist. NextNum 1 shows only tile 3, 2 shows
        // tiles 2 and 3, and 3 shows all three. Any other value leaves visibility unchanged.
        if (mNextTile1 != null && mNextTile2 != null && mNextTile3 != null)
        {
            switch(NextNum)
            {
                case 1:
                    // Per-shape offsets from TileStore position each shape inside its box.
                    mNextTile3.paintNextTile(TileStore.TileOffsetX[mNextTile3.getShape()] , TileStore.TileOffsetY [ mNextTile3.getShape() ] ,false);
                    mNextTile3.SetTileVisible(true);
					mNextTile1.SetTileVisible(false);
					mNextTile2.SetTileVisible(false);

					mNextTile3.SetLayer(20);
                    break;
                case 2:
                    mNextTile2.paintNextTile(TileStore.TileOffsetX[mNextTile2.getShape()] , TileStore.TileOffsetY [ mNextTile2.getShape() ] ,false);
                    mNextTile3.paintNextTile(TileStore.TileOffsetX[mNextTile3.getShape()] , TileStore.TileOffsetY [ mNextTile3.getShape() ] ,false);
					mNextTile1.SetTileVisible(false);
					mNextTile2.SetTileVisible(true);
					mNextTile3.SetTileVisible(true);

					mNextTile2.SetLayer(20);
					mNextTile3.SetLayer(20);
					break;
                case 3:
                    mNextTile1.paintNextTile(TileStore.TileOffsetX[mNextTile1.getShape()] , TileStore.TileOffsetY [ mNextTile1.getShape() ] ,false);
                    mNextTile2.paintNextTile(TileStore.TileOffsetX[mNextTile2.getShape()] , TileStore.TileOffsetY [ mNextTile2.getShape() ] ,false);
                    mNextTile3.paintNextTile(TileStore.TileOffsetX[mNextTile3.getShape()] , TileStore.TileOffsetY [ mNextTile3.getShape() ] ,false);
					mNextTile1.SetTileVisible(true);
					mNextTile2.SetTileVisible(true);
					mNextTile3.SetTileVisible(true);

					mNextTile1.SetLayer(20);
					mNextTile2.SetLayer(20);
					mNextTile3.SetLayer(20);
					break;
                default :
                    
                    break;
            }
        }
        // Each hold slot that holds a tile is drawn, whatever HoldNum is.
        if (mHoldTile1 != null)
        {
			mHoldTile1.SetLayer(20);
            mHoldTile1.paintNextTile(TileStore.TileOffsetX[mHoldTile1.getShape()], TileStore.TileOffsetY[mHoldTile1.getShape()], false);
        }
        if (mHoldTile2 != null)
        {
			mHoldTile2.SetLayer(20);
            mHoldTile2.paintNextTile(TileStore.TileOffsetX[mHoldTile2.getShape()], TileStore.TileOffsetY[mHoldTile2.getShape()], false);
        }
        if (mHoldTile3 != null)
        {
            mHoldTile3.SetLayer(20);
            mHoldTile3.paintNextTile(TileStore.TileOffsetX[mHoldTile3.getShape()], TileStore.TileOffsetY[mHoldTile3.getShape()], false);
        }

        if (mHoldTile4 != null)
        {
			mHoldTile4.SetLayer(20);
            mHoldTile4.paintNextTile(TileStore.TileOffsetX[mHoldTile4.getShape()], TileStore.TileOffsetY[mHoldTile4.getShape()], false);
        }
        
        

    }

    /**
     * 方块方格的宽度
     * @param blockNum
     * @return
     */
    private float getBlockDistance(float blockNum)
    {
        // Converts a cell count to a distance using Court.BLOCK_WIDTH.
        return blockNum * Court.BLOCK_WIDTH;
    }


    /**
     * 取方块右边到画布右边的距离
     * @return
     */
    private float getRightMarginToCourt()
    {
        return 10;
    }

    /**
     * 绘制暂停界面
     */
    private void paintPause()
    {
    }

    /**
     * 游戏结束界面
     */
    private void paintOver()
    {
    }

    /**
     * 游戏设置速度
     * @param index
     */
    public void setLevel(int level)
    {
        // The guard tests the current mSpeed before the new level is assigned, so once mSpeed is
        // above 15, later calls only refresh the text.
        if (mSpeed <= 15)
        {
            //增加难度新增速度类型 13、14、15速    控制显示速度
            mSpeed = level;
            if(mSpeed < 10)
            {
				// Below 10 the delay falls linearly from 3. Example: speed 0 gives 3, 5 gives 1.5
				// and 9 gives 0.3.
				mMoveDelay = 3f * (1 - ((int)mSpeed) * 1.0f / 10) ;
            }
            else if (mSpeed < 13)
            {
                // Speeds 10-12 step down by 0.05 from 0.25, so 12 gives 0.15.
                mMoveDelay = 0.25F - ((int)mSpeed - 10) * 0.05f;
            }
            else
            {
                // From 13 the delay steps down by 0.025 from 0.05, so 14 gives 0.025 and 15 gives
                // 0.
                mMoveDelay = 0.05f - ((int)mSpeed - 13) * 0.025f;
            }
            Debug.Log(mSpeed);
        }
        
        // The speed label is updated on every call, even when the guard above skipped the change.
        Mode_Speed.text = "" + mSpeed;
    }
    
    /**
     * 游戏设置声音
     */
	public void setVoice( bool isVoice )
	{
		mIsVoice = isVoice;
	}
	
}
