/*
 * Runs the play screen each frame and starts the paid pet skills. Update handles the back and home
 * keys and a frame counter that throttles display refreshes. It then passes through a chain of
 * early returns: global pause, the death sweep, the wish timer, the paused flag and the finished
 * states. Only after those does it run the timer, win and loss checks, forced view scrolling and
 * held-direction repeats. chuckPetSkillRelease pauses play for the active pet's paid skill, spawns
 * its button, logs the use and sets PaySkillIndex. Update's checks read that index together with
 * mIsPaused, mPlayType and mIsGameOver.
 */
using System;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public partial class GameRunControler : MonoBehaviour
{
		//////////////////////
		//宠物释放技能
		private void chuckPetSkillRelease()
		{
			if(!petSkillOpen)
				return;
			// PetsAim is indexed by GameUsePet-1, so this method needs a pet selected (GameUsePet
			// of at least 1). While that pet plays "xuyuan2", nothing is released.
			if(PetsAim[(int)GlobalGameDate.GameUsePet-1].curAnimName=="xuyuan2")
				return;
			
			//初雪充能
			if((int)GlobalGameDate.GameUsePet==2 && this.PaySkillIndex==0)
			{
				// Pet 2 maps to PaySkillIndex 2, ButtonType 3, money slot 1 and goods name 7. Each
				// of the three branches follows the same pattern with its own indices.
				GlobalGameDate.GameUsePetReleaseSkill = true;
				if(PetsAim[(int)GlobalGameDate.GameUsePet-1].curAnimName!="xuyuan2")
				{	
					restoreAnimationPostion();
					petSkillOpen = false;	
					mIsPaused=true;
					// A nonzero PaySkillIndex keeps the other branches from running. In Update it
					// also skips the pass, fail and forced-scroll checks until it is cleared
					// again.
					PaySkillIndex = 2;
					
					// The skill button is created at (250,-750,0) under PaintParent and kept in
					// PayObj.
					GameObject obj = this.CreatObj(this.myResourcesManager.GetObj(LoadObjName[LoadObjName_PaySkill]), 250, -750, 0, PaintParent);
					PayObj = obj;
					UIAnimationLockButton jg = obj.GetComponent<UIAnimationLockButton>();
					jg.ButtonType = 3;
					jg.setPressState();
				
					// The goods are saved first, then the on-screen count for slot 1 is reloaded
					// from GameMoneyGood[1].
					GlobalGameDate.SaveGoods();
					GoodMoneyNum[1].HpNumber = (int)GlobalGameDate.GameMoneyGood[1];
					GoodMoneyNum[1].Init();
				
					gameGui.gameMusicContronler.PlayEffectSound(GameMusicAudioContronler.EffectSound_RMBDaojuUse);
				
					// The falling tile is hidden and ClearYushe is called so that nothing stays in
					// play while the skill runs.
					mCurrentTile.SetTileVisible(false);
					ClearYushe();
		
					// With VideoType 1, a record of the skill id and the current game time is
					// appended, and VideoSkillStep counts it.
					if(GameRunControler.VideoType==1)
					{
						VideoSkillControler viSkill = new VideoSkillControler();
						viSkill.SkillId = 2;
						viSkill.SkillTime = (float)gameManager.mGameTime;
						GameRunControler.VideoSkillList.Add(viSkill);
						GameRunControler.VideoSkillStep+=1;
					}
				
					// Usage is logged only when crystals or gold are at or below a threshold that
					// grows with BuyGoldTimes. For example, BuyGoldTimes 2 gives limits of 3000
					// crystals or 750000 gold.
					if((int)GlobalGameDate.Game_Crystal <=1000*((int)GlobalGameDate.BuyGoldTimes+1) ||(int)GlobalGameDate.Game_Gold <= 250000*((int)GlobalGameDate.BuyGoldTimes+1))
					{
						GameTalkingData.getInstance().OnUse(GameReadyControler.CurGoodsShowName[7], 1);
						// The event label is picked in order: the match label when GameMatch is
						// above 0, else the mode-1 label, else a label built from GameLevel.
						if(GlobalGameDate.GameMatch>0)
						{
							GameTalkingData.getInstance().OnEvent("UseMoneyGood","GoodName",GameReadyControler.CurGoodsShowName[7],"GoodNum",1,"UseLevel","宝石周赛");
						}else
						{
							if(GlobalGameDate.GameMode==1)
							{
								GameTalkingData.getInstance().OnEvent("UseMoneyGood","GoodName",GameReadyControler.CurGoodsShowName[7],"GoodNum",1,"UseLevel","闪电战");
							}else
							{
								GameTalkingData.getInstance().OnEvent("UseMoneyGood","GoodName",GameReadyControler.CurGoodsShowName[7],"GoodNum",1,"UseLevel","第"+GlobalGameDate.GameLevel+"关");
							}
						}
					}
					
				}
			}
			
			//天使之羽
			if((int)GlobalGameDate.GameUsePet==4 && this.PaySkillIndex==0)
			{
				// Pet 4 maps to PaySkillIndex 1, ButtonType 2, money slot 0 and goods name 6.
				GlobalGameDate.GameUsePetReleaseSkill = true;
				if(PetsAim[(int)GlobalGameDate.GameUsePet-1].curAnimName!="xuyuan2")
				{	
					restoreAnimationPostion();
					petSkillOpen = false;	
					mIsPaused=true;
					PaySkillIndex = 1;
					
					GameObject obj = this.CreatObj(this.myResourcesManager.GetObj(LoadObjName[LoadObjName_PaySkill]), 250, -750, 0, PaintParent);
					PayObj = obj;
					UIAnimationLockButton jg = obj.GetComponent<UIAnimationLockButton>();
					jg.ButtonType = 2;
					jg.setPressState();
				
					GlobalGameDate.SaveGoods();
					GoodMoneyNum[0].HpNumber = (int)GlobalGameDate.GameMoneyGood[0];
					GoodMoneyNum[0].Init();
				
					gameGui.gameMusicContronler.PlayEffectSound(GameMusicAudioContronler.EffectSound_RMBDaojuUse);
				
					mCurrentTile.SetTileVisible(false);
					ClearYushe();
		
					if(GameRunControler.VideoType==1)
					{
						VideoSkillControler viSkill = new VideoSkillControler();
						viSkill.SkillId = 1;
						viSkill.SkillTime = (float)gameManager.mGameTime;
						GameRunControler.VideoSkillList.Add(viSkill);
						GameRunControler.VideoSkillStep+=1;
					}
				
					if((int)GlobalGameDate.Game_Crystal <=1000*((int)GlobalGameDate.BuyGoldTimes+1) ||(int)GlobalGameDate.Game_Gold <= 250000*((int)GlobalGameDate.BuyGoldTimes+1))
					{
						GameTalkingData.getInstance().OnUse(GameReadyControler.CurGoodsShowName[6], 1);
						if(GlobalGameDate.GameMatch>0)
						{
							GameTalkingData.getInstance().OnEvent("UseMoneyGood","GoodName",GameReadyControler.CurGoodsShowName[6],"GoodNum",1,"UseLevel","宝石周赛");
						}else
						{
							if(GlobalGameDate.GameMode==1)
							{
								GameTalkingData.getInstance().OnEvent("UseMoneyGood","GoodName",GameReadyControler.CurGoodsShowName[6],"GoodNum",1,"UseLevel","闪电战");
							}else
							{
								GameTalkingData.getInstance().OnEvent("UseMoneyGood","GoodName",GameReadyControler.CurGoodsShowName[6],"GoodNum",1,"UseLevel","第"+GlobalGameDate.GameLevel+"关");
							}
						}
					}
					
				}
			}
			
			//沃兰特炽焰
			if((int)GlobalGameDate.GameUsePet==6 && this.PaySkillIndex==0)
			{
				// Pet 6 maps to PaySkillIndex 3, ButtonType 4, money slot 2 and goods name 8.
				GlobalGameDate.GameUsePetReleaseSkill = true;
				if(PetsAim[(int)GlobalGameDate.GameUsePet-1].curAnimName!="xuyuan2")
				{	
					restoreAnimationPostion();
					petSkillOpen = false;	
					mIsPaused=true;
					PaySkillIndex = 3;
						
					GameObject obj = this.CreatObj(this.myResourcesManager.GetObj(LoadObjName[LoadObjName_PaySkill]), 250, -750, 0, PaintParent);
					PayObj = obj;
					UIAnimationLockButton jg = obj.GetComponent<UIAnimationLockButton>();
					jg.ButtonType = 4;
					jg.setPressState();
				
					GlobalGameDate.SaveGoods();
					GoodMoneyNum[2].HpNumber = (int)GlobalGameDate.GameMoneyGood[2];
					GoodMoneyNum[2].Init();
				
					gameGui.gameMusicContronler.PlayEffectSound(GameMusicAudioContronler.EffectSound_RMBDaojuUse);
				
					mCurrentTile.SetTileVisible(false);
					ClearYushe();
					
					if(GameRunControler.VideoType==1)
					{
						VideoSkillControler viSkill = new VideoSkillControler();
						viSkill.SkillId = 3;
						viSkill.SkillTime = (float)gameManager.mGameTime;
						GameRunControler.VideoSkillList.Add(viSkill);
						GameRunControler.VideoSkillStep+=1;
					}
					
					if((int)GlobalGameDate.Game_Crystal <=1000*((int)GlobalGameDate.BuyGoldTimes+1) ||(int)GlobalGameDate.Game_Gold <= 250000*((int)GlobalGameDate.BuyGoldTimes+1))
					{
						GameTalkingData.getInstance().OnUse(GameReadyControler.CurGoodsShowName[8], 1);
						if(GlobalGameDate.GameMatch>0)
						{
							GameTalkingData.getInstance().OnEvent("UseMoneyGood","GoodName",GameReadyControler.CurGoodsShowName[8],"GoodNum",1,"UseLevel","宝石周赛");
						}else
						{
							if(GlobalGameDate.GameMode==1)
							{
								GameTalkingData.getInstance().OnEvent("UseMoneyGood","GoodName",GameReadyControler.CurGoodsShowName[8],"GoodNum",1,"UseLevel","闪电战");
							}else
							{
								GameTalkingData.getInstance().OnEvent("UseMoneyGood","GoodName",GameReadyControler.CurGoodsShowName[8],"GoodNum",1,"UseLevel","第"+GlobalGameDate.GameLevel+"关");
							}
						}
					}
					
				}
			}
			
			
		}
		
		void Update()
		{
			// Back or home opens the pause only outside the teaching state and while the pause
			// button is clickable.
			if(Input.GetKeyDown(KeyCode.Escape)||Input.GetKeyDown(KeyCode.Home))
			{
				if(GameTeachData.IsTeachState==0)
				{
					if(CTools.GetCanOnClick(PauseButton))
						this.Button_Pause(null);
				}
			}	
			
			// UpdateTimes cycles from 0 to GameLogicUpdateTimes-1, and the work gated on 0 runs
			// once per cycle. With a value of 5, for example, the score text refreshes every fifth
			// frame.
			UpdateTimes+=1;
			if(UpdateTimes>=GlobalGameDate.GameLogicUpdateTimes)
				UpdateTimes = 0;
			
			if( isStart ){
				// Each frame the scale moves 10% of the way toward 1. Within 0.01 of 1 it snaps to
				// exactly 1 and the intro ends.
				this.transform.localScale = Vector3.Lerp(this.transform.localScale, CTools.getVector3(1f, 1f, 1f), 0.1f);
				if(Mathf.Abs(this.transform.localScale.x-1f)<=0.01f){
					isStart = false;
					this.transform.localScale = CTools.getVector3(1f, 1f, 1f);
				}
			}
			
			// Flying objects, the score text and everything below wait until initialisation and
			// while the global pause is on.
			if ((GlobalGameDate.isGamePause) || !m_init)
				return;
			
			this.UpdateFlyObjList();
			this.SetFenliDizhan();
			
			if(UpdateTimes==0)
			{
				GetScore.text = gameManager.mGameScore.ToString();
			}
			
			// A nonzero mIsGamePaused still lets the flying objects and the score update above
			// run.
			if (mIsGamePaused!=0)
				return;
			
			// The death sweep returns every frame until it ends. Every 0.05 s it lowers
			// mIsDieOverIndex by one and animates that row, until the index falls below
			// Court.ABOVE_VISIBLE_TOP.
			if ( mIsDieOver > 0 )
			{
				mIsDieOverTime-=Time.deltaTime;
				if ( mIsDieOverTime <= 0f)
				{
					mIsDieOverTime = 0.05f;
					mIsDieOverIndex-=1;
					if ( mIsDieOverIndex >= Court.ABOVE_VISIBLE_TOP )
					{
						mCourt.SetAnimDieOver( mIsDieOverIndex );
					}
					else
					{
						// -100 marks the run as over, so later frames only take touch input.
						mIsGameOver = -100;
						if(CrazyModeObj!=null)
							CrazyModeObj.gameObject.SetActive(false);
						
						this.SetCrazyAnimVisiblefalse();
						CTools.SetButtonCanOnClick(this.gameObject, false);
						// Only mode 0 shows the fail panel. The per-level counters use GameLevel-1
						// and change only for levels above 0.
						if(GlobalGameDate.GameMode==0)
						{
							GameObject obj = gameGui.ShowGameFail();
							//记录游戏的失败次数
							if(GlobalGameDate.GameLevel>0)
								GlobalGameDate.GameLevelFailTimes[GlobalGameDate.GameLevel-1]+=1;
							this.GameCountFailThenWin();
							
							//本关失败后
							if(GlobalGameDate.Game_Operation==1 && GlobalGameDate.GameLevel>0)
							{
								GlobalGameDate.GameLevelHeadFailTimes[GlobalGameDate.GameLevel-1]+=1;
							}
							
							GameWinControler gw = obj.GetComponent<GameWinControler>();
							if((int)GlobalGameDate.GameUsePet>0)
								PetsAim[(int)GlobalGameDate.GameUsePet-1].setNormalState1();
							mIsDieOver = 0;
							gw.gameRun = this;
							gw.GameWin_Start.gameObject.SetActive(true);
							gw.SetReviveObj(true);
							GlobalGameDate.SaveLevel();
						}
						
						if(GameTimeWarnObj!=null)
						{
							GameTimeWarnObj.gameObject.SetActive(false);
						}
					}
				}
				return;
			}
			
			ShowTimeLogic();
			
			// When the wish timer reaches zero, play resumes with mPlayType -3 and the current
			// tile is hidden.
			if(XuyuanTime>0)
			{
				XuyuanTime-=Time.deltaTime;
				if(XuyuanTime<=0)
				{
					XuyuanTime=0;
					mPlayType = -3;
					mIsPaused=false;
					mCurrentTile.SetTileVisible(false);
					ClearYushe();
				}
			}
			
			// The initial block movement runs even while mIsPaused is set; everything after it
			// does not.
			UpdateInitBlockMove();
			if (mIsPaused )
				return;
			UpdateFuwenList();
			
			//游戏结束后运行
			if (mIsGameOver == -100 || mIsGameOver>10)
			{
				TouchEvent();
				return;
			}
			
			// Touch is read here only while the press indicator is shown. The general read comes
			// later, when mPlayType is 0.
			if(ShowTouchPress.gameObject.activeSelf)
			{
				TouchEvent();
			}
			
			if (mIsGameOver == 0 || mIsGameOver == -1)
			{
				if(gameManager.PassLevelType == 2 && UpdateTimes==0)  //时间模式
				{
					// The remaining seconds are clamped at 0 and split into minutes and seconds;
					// 125 s gives 2 and 5. The two strings from getNumString are joined and parsed
					// as one number for the digit display.
					int mGameTimeShow = (int)(gameManager.PassLevelParameter-(float)gameManager.mGameTime);
					if(mGameTimeShow<0)
						mGameTimeShow=0;
					int mGameTimeMin = mGameTimeShow/60;
					int mGameTimeMS = mGameTimeShow%60;
					if(Mubiao_Obj!=null)
					{
						Mubiao_Obj.HpNumber = int.Parse(CTools.getNumString(mGameTimeMin+"", 1) + CTools.getNumString(mGameTimeMS+"", 2));
						Mubiao_Obj.Init();
					}
				}
				
			// The game clock stands still while the teaching pause is on.
			if(!isTeachPause)
			gameManager.mGameTime+=Time.deltaTime;
				
			//时间模式
			if(gameManager.GameOverType==1 && gameManager.mGameTime > gameManager.GameOverParameter)
				gameManager.mGameTime=(float)gameManager.GameOverParameter;
				
			// Without braces, the mode and teach check guards only the invincibility block. Its
			// limit is 40 s, less 6 s for each speed level above 10; mSpeed 12 gives 28 s.
			if(GlobalGameDate.GameMode!=1 && !m_TeachInvincible)
			if(m_Invincible)
			{
				m_InvincibleTime+=Time.deltaTime;
				float timeRun = 40f;
				if(mSpeed>=10)
				{
					timeRun -= (mSpeed-10)*6f;
				}
				if(m_InvincibleTime>timeRun)
				{
					m_InvincibleTime=0f;
					m_Invincible = false;
				}
			}
			// Mode 3 shows the elapsed whole seconds.
			if(GlobalGameDate.GameMode==3 && UpdateTimes==0)
			{
				Mode_Flash.HpNumber = (int)gameManager.mGameTime;
				Mode_Flash.Init();
			}
				
				if(PaySkillIndex==0 && mPlayType==0)
				{
					//表现富菲动画
					mFufeiTime+=Time.deltaTime;
					// The timer restarts at a random 5–10 s limit.
					if(mFufeiTime>=mFufeiMaxTime)
					{
						mFufeiTime=0f;
						mFufeiMaxTime = UnityEngine.Random.Range(5f,10f);
						
					}
					
					if(GlobalGameDate.Game_Operation==0 && GlobalGameDate.GameMode!=2 && GlobalGameDate.GameMode!=3 && !GlobalGameDate.IsInTeaching)
					{
						// A positive HeadTime counts up. After 5 s the title appears 84 right and
						// 158 down from block 0 for flicker shapes, or from block 3 for other
						// shapes.
						if(HeadTime>0)
						{
							HeadTime+=Time.deltaTime;
							if(HeadTime>=5f)
							{
								HeadTitle.gameObject.SetActive(true);
								if(mYuSheTile1.getShape()>=TileShow.ShapeFlickerStart && mYuSheTile1.getShape()<TileShow.ShapeFlickerStart+4)
								{
									HeadTitle.transform.localPosition = CTools.getVector3(mYuSheTile1.CurBlock[0].transform.localPosition.x+84, mYuSheTile1.CurBlock[0].transform.localPosition.y-158, 0);
								}else
								{
									HeadTitle.transform.localPosition = CTools.getVector3(mYuSheTile1.CurBlock[3].transform.localPosition.x+84, mYuSheTile1.CurBlock[3].transform.localPosition.y-158, 0);
								}
							}
						}
					}
					
					// The pass rule depends on PassLevelType. Type 2 also spawns the timeout
					// object. Type 3 needs all initial blocks placed (InitIndex equal to
					// InitBlockLength). Other types check the court alone.
					if(gameManager.PassLevelType == 2) //时间模式
					{
						if ( gameManager.CheckGamePass(mCourt) == 1 )
						{
							mIsGameOver = 1;
							if(gameManager.PassLevelType == 2) //时间模式
							{
								mCurrentTile.SetTileVisible(false);
								ClearYushe();
								m_TimeOutObjShow = true;
								gameGui.gameMusicContronler.PlayEffectSound(GameMusicAudioContronler.EffectSound_RMBDaojuUse);
								m_TimeOutObj = CTools.CreatObj(myResourcesManager.GetObj(LoadObjName[LoadObjName_TimeOut]),0,100,1100,gameGui.GUIParent);
							}
							return;
						}
					}else
					if(gameManager.PassLevelType==3)
					{
						if(InitIndex==gameManager.InitBlockLength && gameManager.CheckGamePass(mCourt) == 1)
						{
							mIsGameOver = 1;
							return;
						}
					}else
					{
						if ( gameManager.CheckGamePass(mCourt) == 1 )
						{
							mIsGameOver = 1;
							// On level -1 at teaching step 156, a pass moves the tutorial to step
							// 157 and sets up its pet prompt.
							if(GlobalGameDate.GameLevel==-1)
							{
								if(GlobalGameDate.TeachingSaveStep==-1 && GlobalGameDate.TeachingStep==156)
								{
									GlobalGameDate.TeachingStep = 157;
									ClearYushe();
									isTeachPause = true;
									GlobalGameDate.IsInTeaching = true;
									TeachObj.gameObject.SetActive(true);
									TeachObj.AnimPress.gameObject.SetActive(false);
									TeachObj.Anim.transform.localPosition = CTools.getVector3(330,400,0);
									TeachObj.Anim.gameObject.SetActive(false);
									TeachObj.SetAnimShowText(4);
									TeachObj.AnimBg.gameObject.SetActive(false);
									TeachObj.PetAnim.gameObject.SetActive(true);
									TeachObj.PetAnim.setPressState();
									TeachObj.SetMoveUISprite(CTools.getVector3(0,875,0),CTools.getVector3(0,-700,0),1500f, CTools.getVector3(0,700,0),CTools.getVector3(0,450,0), 3000f);
									
								}
							}
							return;
						}
					}
				
					// Game over needs the losing state to last more than 2 s without a break,
					// because a passing check resets the timer. With the teach shield, 25 is added
					// instead of ending the game.
					if ( gameManager.CheckGameOver(mCourt) == -1 )
					{
						mIsGameOverTime+=Time.deltaTime;
						if(mIsGameOverTime>2)
						{
							mIsGameOverTime = 0f;
							if(m_TeachInvincible)
							{
								if(m_TeachStep==0 && !GlobalGameDate.IsInTeaching && mIsGameOver==0)
								{
									GameTeachData.IsGameRun = 4;
									Debug.Log ("m_TeachInvincible");
									AddTimeOrStepNoShow(25);
								}else
								{
									AddTimeOrStepNoShow(25);
								}
								
							}else
							{
								mIsGameOver = -1;
								GameTeachData.IsGameRun = 3;
								// With IsTeachSpecial 1, mIsGameOver stays at -1 and GameOver is
								// left to other code.
								if(GameTeachData.IsTeachSpecial==1)
								{
									return;
								}
								GameOver(1);
							}
							return;
						}
					}else
					{
						mIsGameOverTime = 0f;
					}
				}
				if(UpdateTimes==0)
					this.CheckWarnTime(false);
			}
			
			//结束游戏
			if(mIsGameOver==-1 && GameCreatScoreIndex==0)
			{
				// Moving to -4 makes this run once. OverIsOK chooses between GameOver(0) and
				// GameOver(1).
				mIsGameOver = -4;
				if ( OverIsOK )
				{
					GameOver(0);
				}else
				{
					GameOver(1);
				}
			}
			
			//自由移动递减
			if(gameManager.GameViewMoveType>0 && gameManager.GameViewMoveType1==0 && !GlobalGameDate.IsInTeaching && mIsGameOver==0)
			{
			gameManager.GameViewMoveTime += Time.deltaTime;
			// The forced view move waits until its interval has passed and the tile, court, path
			// and combo are all idle.
			if ( gameManager.GameViewMoveTime >= gameManager.GameViewParameter && mPlayType == 0 
			&& PaySkillIndex==0 && !mIsComboLock && !mIsCombo && !mCourt.CheckBlockIsMove() 
			&& !mCurrentTile.MovePath && !mCurrentTile.CheckBlockIsMove() 
			&& ( mCourt.CheckBlockIsCheck() ) 
			)
			{
				// A positive drop lowers the tile's Y offset by that amount, so the tile keeps its
				// place on the court when the view shifts.
				int drop = mCurrentTile.CheckMoveDownOnCourt( mCourt, gameManager.GameViewMoveNGrid );
				 if (drop > 0)
		        {
		            mCurrentTile.setOffsetY(mCurrentTile.getOffsetY() - drop);
		        }
				UpdateGameView();
				gameManager.GameViewMoveTime = 0.0f;
				mPlayType = 0;
				// If the view shift ends the game, the tile is not set up again.
				if(isGameOver())
					return;
				if ( !mCurrentTile.CheckTileVisible() )
				{
					InitCurrentTile();
				}
				CheckYuShe();
			}
			}
			playGame();
			if(mPlayType == 0)
			{
				TouchEvent();
				// PressDown 1, 2 and 3 repeat left, right and down every 0.03 s. Because the timer
				// is zeroed on release, the first step fires on the next frame.
				if(PressDown>0)
				{
					PressDownTime-=Time.deltaTime;
					if(PressDownTime<=0)
					{
						PressDownTime=0.03f;
						switch(PressDown)
						{
						case 1:
							moveLeft();
							break;
						case 2:
							moveRight();
							break;
						case 3:
							bool IsScores = moveDown();
							// In mode 2 each successful down step adds mSpeed to the score. With
							// score 100, display 100 and mSpeed 3, the display animates +3.
							if(GlobalGameDate.GameMode==2 && IsScores)
							{
								gameManager.mGameScore+=mSpeed;
								GlobalGameDate.Count_Score+=mSpeed;
								if(Mode_Flash.GetNum()<(int)gameManager.mGameScore)
								{
									Mode_Flash.SetSlowAdd((int)gameManager.mGameScore-Mode_Flash.GetNum());
									Mode_Flash.SetAnim_Press();
								}
							}
							break;
						}
					}
				}else
				{
					PressDownTime = 0f;
				}
			}
			
			
		}
}
