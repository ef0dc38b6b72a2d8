/*
 * Advances the in-game tutorial one step at a time from Unity's LateUpdate, which runs each frame
 * after every Update call, and then redraws through paintGame. A chain of else-if branches keyed
 * on GlobalGameDate.GameLevel (or GameMode) and the saved tutorial progress picks the one script
 * that applies this frame. Inside that script, GlobalGameDate.TeachingStep is the fine-grained
 * step, and each step waits on the tutorial object's animation state before it moves on. Finishing
 * a script destroys the tutorial object, clears the pause flags and saves the next progress value
 * through SaveTeach.
 */
using UnityEngine;

public partial class GameRunControler : MonoBehaviour
{
	/// <summary>
	/// Each inner step tests the current TeachingStep together with a readiness check:
	/// AnimBg.isNormal(), !GetMove() or GetTeachType() == 0. The checks are in else-if form, so at
	/// most one step changes per frame inside a branch. A jump such as 10 → 20 therefore takes
	/// effect on a later frame, even when the new step also has a matching case. Several steps have
	/// no case here at all, and this method just waits on them.
	/// </summary>
	private void LateUpdate ()
	{
		// Returning here skips both the tutorial logic and paintGame. This happens when the
		// controller is not initialised, when mIsGameOver equals -100, or when mIsGameOver is
		// above 10.
		if (mIsGameOver == -100 || mIsGameOver > 10 || !m_init) {
			return;
		}
		// This smaller sequence uses its own m_TeachObj and m_TeachStep. Here the step only moves
		// from 1 to 2 and from 3 to 4. It does not return, so the level-based chain below still
		// runs in the same frame.
		if (GlobalGameDate.IsInTeaching && m_TeachInvincible) {
			// m_TeachObj is destroyed and set to null only when leaving step 3. It must therefore
			// still exist while m_TeachStep is 1 or 3.
			if (m_TeachStep == 1 && m_TeachObj.AnimBg.isNormal ()) {
				m_TeachStep = 2;
			} else if (m_TeachStep == 3 && m_TeachObj.GetTeachType () == 0) {
				isTeachPause = false;
				GlobalGameDate.IsInTeaching = false;
				m_TeachStep = 4;
				Destroy (m_TeachObj.gameObject);
				m_TeachObj = null;
			}
		}
		// Only the first matching branch of this chain runs. The chain is ordered levels first,
		// then the two GameMode 1 branches, so a level match takes precedence. TeachingSaveStep
		// values link the branches in sequence: one branch saves a value, and a later level
		// requires that value. For example, level 1 saves 5, level 2 needs 5 and saves 6, and
		// level 3 needs 6.
		if (GlobalGameDate.GameLevel == -1 && GlobalGameDate.TeachingSaveStep == -1) {
			// The pet is hidden as soon as its animation returns to normal. The step advances only
			// once the sprite has stopped moving and the pet is inactive. Because of this two-part
			// wait, it can take several frames.
			if (GlobalGameDate.TeachingStep == 122) {
				if (TeachObj.PetAnim.isNormal ()) {
					TeachObj.PetAnim.gameObject.SetActive (false);
				}
				if (!TeachObj.GetMove () && !TeachObj.PetAnim.gameObject.activeSelf) {
					GlobalGameDate.TeachingStep = 123;
					TeachObj.gameObject.SetActive (false);
					// Button_Pause is called with a null sender after the tutorial object has been
					// hidden, which moves the game into its pause flow from step 123.
					Button_Pause (null);
				}
				// While the step is 122, this return skips paintGame on every frame, including the
				// frame that advances to 123.
				return;
			}
			else if (GlobalGameDate.TeachingStep == 154) {
				// Finishing this step leaves teaching mode. It forces Game_Operation to 0 and then
				// rebuilds the control mode with initModleState before it adjusts the rotate
				// buttons.
				if (!TeachObj.GetMove () && TeachObj.GetTeachType () == 0) {
                    GlobalGameDate.TeachingStep = 156;
                    TeachObj.gameObject.SetActive (false);
					isTeachPause = false;
					GlobalGameDate.IsInTeaching = false;
                    GlobalGameDate.Game_Operation = 0;
                    initModleState(GlobalGameDate.Game_Operation);
                    // Game_Operation was just set to 0, so each rotate button and RotateBg are
                    // hidden, except when GameMode is 2 or 3, where they stay as they were.
                    for (int i = 0; i < RotateButton.Length; i++) {
                        if (GlobalGameDate.Game_Operation == 0&&GlobalGameDate.GameMode!=2&&GlobalGameDate.GameMode!=3)
                        {
                            RotateButton[i].gameObject.SetActive(false);
                            RotateBg.SetActive(false);
                        }
                        if (GlobalGameDate.Game_Operation == 1)
                        {
                            RotateButton[i].gameObject.SetActive(true);
                            RotateBg.SetActive(true);
                        }
                        if (GlobalGameDate.Game_Operation == 2)
                        {
                            RotateBg.SetActive(false);
                            RotateBg.SetActive(false);
                        }
                    }
					// The current tile is recreated only if it is not visible. CheckYuShe runs
					// after that, so it always sees a current tile. The same pair of calls closes
					// several other sequences below.
					if (!mCurrentTile.CheckTileVisible ())
						InitCurrentTile ();
					CheckYuShe ();
				}
			}
			else if (GlobalGameDate.TeachingStep == 160) {
				// The object is destroyed but TeachObj is not set to null. No case in this branch
				// uses it after step 162.
				if (!TeachObj.GetMove () && TeachObj.GetTeachType () == 0) {
					GlobalGameDate.TeachingStep = 162;
					TeachObj.gameObject.SetActive (false);
					isTeachPause = false;
					Destroy (TeachObj.gameObject);
					ShowPause ();
				}
			}
		}
		else if (GlobalGameDate.GameLevel == 2 && GlobalGameDate.TeachingSaveStep == 5) {
			// Level 2 script, entered when the saved progress is 5, which level 1 writes when it
			// finishes. SetTeachDisAppear starts the object's exit, and later steps wait for
			// GetTeachType() to return 0 before they treat the exit as done.
			if (GlobalGameDate.TeachingStep == 10 && TeachObj.AnimBg.isNormal ()) {
				GlobalGameDate.TeachingStep = 20;
				TeachObj.SetTeachDisAppear ();
				TeachObj.Anim.gameObject.SetActive (false);
			} else if (GlobalGameDate.TeachingStep == 15 && TeachObj.GetTeachType () == 0) {
				GlobalGameDate.TeachingStep = 20;
				TeachObj.Anim.gameObject.SetActive (true);
			} else if (GlobalGameDate.TeachingStep == 35 && TeachObj.GetTeachType () == 0) {
				GlobalGameDate.TeachingStep = 40;
				TeachObj.SetAnimShowText (2);
				TeachObj.AnimBg.gameObject.SetActive (true);
				TeachObj.AnimBg.setPressState ();
				// Sends an analytics event labelled "13" for this tutorial step, through the
				// game's GameTalkingData wrapper.
				GameTalkingData.getInstance ().OnEvent ("GameTeachStep", "TeachStep", "13");
			} else if (GlobalGameDate.TeachingStep == 45 && TeachObj.AnimBg.isNormal ()) {
				GlobalGameDate.TeachingStep = 50;
				TeachObj.SetTeachDisAppear ();
			} else if (GlobalGameDate.TeachingStep == 50 && TeachObj.GetTeachType () == 0) {
				GlobalGameDate.TeachingStep = 55;
				Destroy (TeachObj.gameObject);
				isTeachPause = false;
				GlobalGameDate.IsInTeaching = false;
				GlobalGameDate.TeachingSaveStep = 6;
				GlobalGameDate.SaveTeach ();
			}
		}
        else if (GlobalGameDate.GameLevel == 1 && GlobalGameDate.TeachingSaveStep == 0)
        {
            // Level 1 script, entered with saved progress 0. HeadTime is set to 6 and HeadTitle is
            // placed relative to block 3 of mYuSheTile1: x + 84 and y - 158. A block at local
            // (100, 200) puts the title at (184, 42, 0).
            if (GlobalGameDate.TeachingStep == 15 && TeachObj.AnimBg.isNormal())
            {
                GlobalGameDate.TeachingStep = 20;
                TeachObj.SetAnimPetClose();
                TeachObj.SetAnimPressClose();
                TeachObj.bg.gameObject.SetActive(false);
                TeachObj.AnimBg.gameObject.SetActive(false);
                HeadTime = 6f;
                HeadTitle.gameObject.SetActive(true);
                HeadTitle.transform.localPosition = CTools.getVector3(mYuSheTile1.CurBlock[3].transform.localPosition.x + 84, mYuSheTile1.CurBlock[3].transform.localPosition.y - 158, 0);
            }
            else if (GlobalGameDate.TeachingStep == 40 && TeachObj.GetTeachType() == 0)
            {
                GlobalGameDate.TeachingStep = 41;
                TeachObj.SetAnimShowText(3);
                TeachObj.AnimBg.gameObject.SetActive(true);
                TeachObj.AnimBg.setPressState();
            }
            else if (GlobalGameDate.TeachingStep == 44 && TeachObj.AnimBg.isNormal())
            {
                GlobalGameDate.TeachingStep = 45;
            }
            else if (GlobalGameDate.TeachingStep == 50 && TeachObj.AnimBg.isNormal())
            {
                GlobalGameDate.TeachingStep = 55;
                Destroy(TeachObj.gameObject);
                isTeachPause = false;
                GlobalGameDate.IsInTeaching = false;
                // Ending the level 1 script also sets TeachingForMainMenu to 2 and saves progress
                // 5 together with it. That is the value the level 2 branch above requires.
                if (!mCurrentTile.CheckTileVisible()) {
                    InitCurrentTile();
                }
                CheckYuShe();
                GlobalGameDate.TeachingForMainMenu = 2;
                GlobalGameDate.TeachingSaveStep = 5;
                GlobalGameDate.SaveTeach();
            }
        }
        else if (GlobalGameDate.GameLevel == 17 && GlobalGameDate.TeachingSaveStep == 1) {
			// Level 17 has a one-step script. When AnimBg settles, it ends teaching and saves
			// progress 110, which the level 18 entry of the shared hint group requires.
			if (GlobalGameDate.TeachingStep == 10 && TeachObj.AnimBg.isNormal ()) {
				GlobalGameDate.TeachingStep = 15;
				Destroy (TeachObj.gameObject);
				isTeachPause = false;
				GlobalGameDate.IsInTeaching = false;
				GlobalGameDate.TeachingSaveStep = 110;
				GlobalGameDate.SaveTeach ();
			}
		}
		else if (GlobalGameDate.GameLevel == 3 && GlobalGameDate.TeachingSaveStep == 6 && gameManager.IsTeaching) {
			if (GlobalGameDate.TeachingStep == 11) {
				if (TeachObj.PetAnim.isNormal ()) {
					TeachObj.PetAnim.gameObject.SetActive (false);
				}
				// Step 11 swaps the tutorial object. It destroys the current one and creates
				// prefab 38 outside the GUI list. It then sets the hint text, keeps the text
				// hidden, and starts SetMoveUISprite with two start/end position pairs and
				// durations 1500 and 3000. The text is shown at step 12 once AnimBg settles.
				if (TeachObj.AnimBg.isNormal () && !TeachObj.PetAnim.gameObject.activeSelf) {
					GlobalGameDate.TeachingStep = 12;
					Destroy (TeachObj.gameObject);
					TeachObj = null;
					GameObject go = gameGui.CreateGUIPrefabNoInList (38);
					TeachObj = go.GetComponent<GameTileTeachControler> ();
					TeachObj.TextShow.text = "[520f0f]小提示：点击这里可以看到本任务的[-][ff0000]技巧说明！[-]";
					TeachObj.TextShow.gameObject.SetActive (false);
					TeachObj.SetMoveUISprite (CTools.getVector3 (0, 700, 0), CTools.getVector3 (0, -700, 0), 1500, CTools.getVector3 (0, 620, 0), CTools.getVector3 (0, 450, 0), 3000);
					GameTalkingData.getInstance ().OnEvent ("GameTeachStep", "TeachStep", "15");
				}
				// As with step 122, this return skips paintGame on every frame while the step is
				// 11.
				return;
			}
			else if (GlobalGameDate.TeachingStep == 12 && TeachObj.AnimBg.isNormal ()) {
				GlobalGameDate.TeachingStep = 15;
				TeachObj.TextShow.gameObject.SetActive (true);
			}
			else if (GlobalGameDate.TeachingStep == 16 && TeachObj.AnimBg.isNormal ()) {
				GlobalGameDate.TeachingStep = 17;
				Destroy (TeachObj.gameObject);
				TeachObj = null;
				Button_TaskShow (null);
			}
			else if (GlobalGameDate.TeachingStep == 31) {
				if (TeachObj.PetAnim.isNormal ()) {
					TeachObj.PetAnim.gameObject.SetActive (false);
				}
				// The object's child animations are hidden before the coroutine starts and before
				// the object is destroyed. TeachObj itself is not cleared here.
				if (TeachObj.AnimBg.isNormal () && !TeachObj.PetAnim.gameObject.activeSelf) {
					GlobalGameDate.TeachingStep = 35;
					TeachObj.Anim.gameObject.SetActive (false);
					if (!mCurrentTile.CheckTileVisible ())
						InitCurrentTile ();
					CheckYuShe ();
					TeachObj.AnimBg.gameObject.SetActive (false);
					TeachObj.AnimPress.gameObject.SetActive (false);
					StartCoroutine (chuckTeachIsSection ());
					Destroy (TeachObj.gameObject);
				}
			}
			else if (GlobalGameDate.TeachingStep == 61) {
				if (TeachObj.PetAnim.isNormal ()) {
					TeachObj.PetAnim.gameObject.SetActive (false);
				}
				// Closing level 3 saves progress 8, which the level 4 script requires. It also
				// spawns prefab 26 with isAutoInVisible set. Its local position takes the world x
				// and y of ShowBeiji and a z of 1100.
				if (TeachObj.AnimBg.isNormal () && !TeachObj.PetAnim.gameObject.activeSelf) {
					GlobalGameDate.TeachingStep = 65;
					GlobalGameDate.TeachingSaveStep = 8;
					GlobalGameDate.IsInTeaching = false;
					isTeachPause = false;
					Destroy (TeachObj.gameObject);
					TeachObj = null;
					if (!mCurrentTile.CheckTileVisible ())
						InitCurrentTile ();
					CheckYuShe ();
					GlobalGameDate.SaveTeach ();
					GameObject paySkill = gameGui.CreateGUIPrefab (26);
                    GameTileControler script = paySkill.GetComponent<GameTileControler>();
                    script.isAutoInVisible = true;
                    paySkill.transform.localPosition = CTools.getVector3(ShowBeiji.transform.position.x, ShowBeiji.transform.position.y, 1100);
				}
				// The return sits inside the step 61 case, so paintGame is skipped on every frame
				// while the step is 61, including the frame that finishes it.
				return;
			}
		}
		else if (GlobalGameDate.GameLevel == 7 && GlobalGameDate.TeachingSaveStep == 7) {
			// This is the pet-exit pattern used throughout. AnimBg is hidden, the pet gets its
			// second press state, and SetMoveUISprite starts a move between (0, 800, 0) and (0,
			// -700, 0) with 1500 on each side. The next step waits until the move has finished and
			// the pet has been hidden.
			if (GlobalGameDate.TeachingStep == 4 && TeachObj.AnimBg.isNormal ()) {
				GlobalGameDate.TeachingStep = 5;
				TeachObj.AnimBg.gameObject.SetActive (false);
				TeachObj.PetAnim.setPressState1 ();
				TeachObj.SetMoveUISprite (1500, CTools.getVector3 (0, 800, 0), CTools.getVector3 (0, -700, 0), 1500);
			} else if (GlobalGameDate.TeachingStep == 5) {
				if (TeachObj.PetAnim.isNormal ()) {
					TeachObj.PetAnim.gameObject.SetActive (false);
				}
				if (!TeachObj.GetMove () && !TeachObj.PetAnim.gameObject.activeSelf) {
					GlobalGameDate.TeachingStep = 6;
					TeachObj.gameObject.SetActive (false);
					isTeachPause = false;
					GlobalGameDate.IsInTeaching = false;
					Destroy (TeachObj.gameObject);
					if (!mCurrentTile.CheckTileVisible ())
						InitCurrentTile ();
					CheckYuShe ();
					// Level 7 ends with progress 120, which the level 8 entry of the paid-item
					// group below requires.
					GlobalGameDate.TeachingSaveStep = 120;
					GlobalGameDate.SaveTeach ();
				}
				// The return skips paintGame on every frame while the level 7 step is 5.
				return;
			}
		}
		else if (GlobalGameDate.GameMode == 1 && GlobalGameDate.TeachingSaveStepForMainMenu == 35) {
			if (GlobalGameDate.TeachingStep == 6 && !TeachObj.GetMove ()) {
				GlobalGameDate.TeachingStep = 7;
				TeachObj.AnimBg.gameObject.SetActive (true);
				TeachObj.AnimPress.gameObject.SetActive (true);
			} else if (GlobalGameDate.TeachingStep == 7 && TeachObj.AnimBg.isNormal ()) {
				GlobalGameDate.TeachingStep = 10;
				TeachObj.TextShow.gameObject.SetActive (true);
			} else if (GlobalGameDate.TeachingStep == 20 && TeachObj.AnimBg.isNormal ()) {
				GlobalGameDate.TeachingStep = 21;
				TeachObj.PetAnim.gameObject.SetActive (true);
				TeachObj.PetAnim.setPressState ();
			} else if (GlobalGameDate.TeachingStep == 25 && TeachObj.AnimBg.isNormal ()) {
				GlobalGameDate.TeachingStep = 30;
				TeachObj.AnimBg.gameObject.SetActive (false);
				TeachObj.PetAnim.setPressState1 ();
				TeachObj.SetMoveUISprite (1500, CTools.getVector3 (0, 800, 0), CTools.getVector3 (0, -700, 0), 1500);
			} else if (GlobalGameDate.TeachingStep == 30) {
				if (TeachObj.PetAnim.isNormal ()) {
					TeachObj.PetAnim.gameObject.SetActive (false);
				}
				// Unlike the level branches, this placement of HeadTitle does not reset HeadTime.
				// The position uses the same +84 / -158 offset from block 3.
				if (!TeachObj.GetMove () && !TeachObj.PetAnim.gameObject.activeSelf) {
					GlobalGameDate.TeachingStep = 35;
					HeadTitle.gameObject.SetActive (true);
					HeadTitle.transform.localPosition = CTools.getVector3 (mYuSheTile1.CurBlock [3].transform.localPosition.x + 84, mYuSheTile1.CurBlock [3].transform.localPosition.y - 158, 0);
				}
			} else if (GlobalGameDate.TeachingStep == 65 && !TeachObj.GetMove ()) {
				GlobalGameDate.TeachingStep = 70;
				TeachObj.AnimBg.gameObject.SetActive (true);
				TeachObj.AnimBg.setPressState ();
				TeachObj.AnimPress.gameObject.SetActive (true);
				TeachObj.AnimPress.setPressState ();
			} else if (GlobalGameDate.TeachingStep == 70 && TeachObj.AnimBg.isNormal ()) {
				GlobalGameDate.TeachingStep = 75;
			} else if (GlobalGameDate.TeachingStep == 85 && TeachObj.AnimBg.isNormal ()) {
				GlobalGameDate.TeachingStep = 90;
				TeachObj.SetTeachDisAppear ();
			} else if (GlobalGameDate.TeachingStep == 90 && TeachObj.GetTeachType () == 0) {
				GlobalGameDate.TeachingStep = 95;
				Destroy (TeachObj.gameObject);
				isTeachPause = false;
				GlobalGameDate.IsInTeaching = false;
				GlobalGameDate.TeachingSaveStepForMainMenu = 125;
				GlobalGameDate.TeachingSaveStepForFlash = 1;
				CheckYuShe ();
				GlobalGameDate.SaveTeach ();
			}
		}
		else if (GlobalGameDate.GameMode == 1 && GlobalGameDate.TeachingSaveStepForFlash == 1) {
			if (GlobalGameDate.TeachingStep == 205 && !TeachObj.GetMove ()) {
				GlobalGameDate.TeachingStep = 210;
				TeachObj.AnimBg.gameObject.SetActive (true);
				TeachObj.AnimPress.gameObject.SetActive (true);
			} else if (GlobalGameDate.TeachingStep == 210 && TeachObj.AnimBg.isNormal ()) {
				GlobalGameDate.TeachingStep = 215;
			} else if (GlobalGameDate.TeachingStep == 225 && TeachObj.AnimBg.isNormal ()) {
				GlobalGameDate.TeachingStep = 230;
				TeachObj.SetTeachDisAppear ();
			} else if (GlobalGameDate.TeachingStep == 230 && TeachObj.GetTeachType () == 0) {
				GlobalGameDate.TeachingStep = 235;
				Destroy (TeachObj.gameObject);
				isTeachPause = false;
				GlobalGameDate.IsInTeaching = false;
				GlobalGameDate.TeachingSaveStepForFlash = 2;
				GlobalGameDate.SaveTeach ();
			}
		}
		else if ((GlobalGameDate.GameLevel == 11 && GlobalGameDate.TeachingSaveStep == 85) || (GlobalGameDate.GameLevel == 14 && GlobalGameDate.TeachingSaveStep == 100) || (GlobalGameDate.GameLevel == 18 && GlobalGameDate.TeachingSaveStep == 110) || (GlobalGameDate.GameLevel == 24 && GlobalGameDate.TeachingSaveStep == 130) || (GlobalGameDate.GameLevel == 28 && GlobalGameDate.TeachingSaveStep == 140) || (GlobalGameDate.GameLevel == 33 && GlobalGameDate.TeachingSaveStep == 150)) {
			if (GlobalGameDate.TeachingStep == 5 && !TeachObj.GetMove ()) {
				GlobalGameDate.TeachingStep = 10;
				TeachObj.SetAnimShowText (0);
				TeachObj.AnimPress.gameObject.SetActive (true);
				TeachObj.AnimBg.gameObject.SetActive (true);
			} else if (GlobalGameDate.TeachingStep == 15 && TeachObj.AnimBg.isNormal ()) {
				GlobalGameDate.TeachingStep = 20;
				TeachObj.SetTeachDisAppear ();
			} else if (GlobalGameDate.TeachingStep == 20 && TeachObj.GetTeachType () == 0) {
				GlobalGameDate.TeachingStep = 25;
				// This step shows HeadTitle for HeadTime 6 at the block-3 offset and hands the
				// rest to SetYuSheTeach(1).
				HeadTime = 6f;
				HeadTitle.gameObject.SetActive (true);
				HeadTitle.transform.localPosition = CTools.getVector3 (mYuSheTile1.CurBlock [3].transform.localPosition.x + 84, mYuSheTile1.CurBlock [3].transform.localPosition.y - 158, 0);
				SetYuSheTeach (1);
			}
            else if (GlobalGameDate.TeachingStep == 40 && !TeachObj.GetMove())
            {
				GlobalGameDate.TeachingStep = 45;
                TeachObj.SetAnimShowText(1);
                TeachObj.AnimPress.gameObject.SetActive(true);
                TeachObj.AnimBg.gameObject.SetActive(true);
                TeachObj.PetAnim.gameObject.SetActive(true);
                TeachObj.PetAnim.setPressState();
			}
			else if (GlobalGameDate.TeachingStep == 50 && TeachObj.AnimBg.isNormal ()) {
				GlobalGameDate.TeachingStep = 55;
				TeachObj.SetTeachDisAppear ();
			} else if (GlobalGameDate.TeachingStep == 55 && TeachObj.GetTeachType () == 0) {
				GlobalGameDate.TeachingStep = 60;
				Destroy (TeachObj.gameObject);
				TeachObj = null;
				isTeachPause = false;
				GlobalGameDate.IsInTeaching = false;
				if (GlobalGameDate.TeachingSaveStep == 85) {
					GlobalGameDate.TeachingSaveStep = 105;
				} else if (GlobalGameDate.TeachingSaveStep == 100) {
					GlobalGameDate.TeachingSaveStep = 115;
				} else if (GlobalGameDate.TeachingSaveStep == 110) {
					GlobalGameDate.TeachingSaveStep = 125;
				} else if (GlobalGameDate.TeachingSaveStep == 130) {
					GlobalGameDate.TeachingSaveStep = 140;
				} else if (GlobalGameDate.TeachingSaveStep == 75) {
					GlobalGameDate.TeachingSaveStep = 80;
				} else if (GlobalGameDate.TeachingSaveStep == 140) {
					GlobalGameDate.TeachingSaveStep = 145;
				} else if (GlobalGameDate.TeachingSaveStep == 150) {
					GlobalGameDate.TeachingSaveStep = 155;
				}
				GlobalGameDate.SaveTeach ();
			}
		}
		else if ((GlobalGameDate.GameLevel == 13 && GlobalGameDate.TeachingSaveStep == 95) || (GlobalGameDate.GameLevel == 12 && GlobalGameDate.TeachingSaveStep == 105) || (GlobalGameDate.GameLevel == 8 && GlobalGameDate.TeachingSaveStep == 120) || (GlobalGameDate.GameLevel == 6 && GlobalGameDate.TeachingSaveStep == 135)) {
			if (GlobalGameDate.TeachingStep == 5 && !TeachObj.GetMove ()) {
				GlobalGameDate.TeachingStep = 6;
				TeachObj.AnimBg.gameObject.SetActive (true);
				TeachObj.AnimPress.gameObject.SetActive (true);
			} else if (GlobalGameDate.TeachingStep == 6 && TeachObj.AnimBg.isNormal ()) {
				GlobalGameDate.TeachingStep = 10;
				TeachObj.TextShow.gameObject.SetActive (true);
			} else if (GlobalGameDate.TeachingStep == 15 && TeachObj.AnimBg.isNormal ()) {
				GlobalGameDate.TeachingStep = 16;
				TeachObj.AnimBg.gameObject.SetActive (false);
				TeachObj.PetAnim.setPressState1 ();
				TeachObj.SetMoveUISprite (1500, CTools.getVector3 (0, 800, 0), CTools.getVector3 (0, -700, 0), 1500);
			} else if (GlobalGameDate.TeachingStep == 16) {
				if (TeachObj.PetAnim.isNormal ()) {
					TeachObj.PetAnim.gameObject.SetActive (false);
				}
				// The tutorial object is only hidden here, not destroyed, because steps 30 onward
				// reuse it. Buttons on this game object are disabled before the item-unlock prefab
				// 51 is created and initialised with this object as its owner.
				if (!TeachObj.GetMove () && !TeachObj.PetAnim.gameObject.activeSelf) {
					GlobalGameDate.TeachingStep = 20;
					TeachObj.gameObject.SetActive (false);
					CTools.SetButtonCanOnClick (this.gameObject, false);
					GameObject go = gameGui.CreateGUIPrefab (51);
					GameGoodsLockOKControler tmp = go.GetComponent<GameGoodsLockOKControler> ();
					if (GlobalGameDate.GameLevel == 13 && GlobalGameDate.TeachingSaveStep == 95) {
						tmp.Init (this.gameObject, 1, false, new int[]{ 6 }, new int[]{ 1 });
						// GameRunFreeMoneyGood rises only when it holds the value expected for
						// this level: 0 for 13, 1 for 12, 2 for 8 and 3 for 6. For example, at
						// level 12 it goes from 1 to 2 only if level 13 already raised it to 1, so
						// each level adds at most one.
						if (GlobalGameDate.GameRunFreeMoneyGood == 0) {
							GlobalGameDate.GameRunFreeMoneyGood ++;
							GlobalGameDate.SaveFreeMoneyGood ();
						}
					} else if (GlobalGameDate.GameLevel == 12 && GlobalGameDate.TeachingSaveStep == 105) {
						tmp.Init (this.gameObject, 1, false, new int[]{ 7 }, new int[]{ 1 });
						if (GlobalGameDate.GameRunFreeMoneyGood == 1) {
							GlobalGameDate.GameRunFreeMoneyGood ++;
							GlobalGameDate.SaveFreeMoneyGood ();
						}
					} else if (GlobalGameDate.GameLevel == 8 && GlobalGameDate.TeachingSaveStep == 120) {
						tmp.Init (this.gameObject, 1, false, new int[]{ 8 }, new int[]{ 1 });
						if (GlobalGameDate.GameRunFreeMoneyGood == 2) {
							GlobalGameDate.GameRunFreeMoneyGood ++;
							GlobalGameDate.SaveFreeMoneyGood ();
						}
					} else if (GlobalGameDate.GameLevel == 6 && GlobalGameDate.TeachingSaveStep == 135) {
						tmp.Init (this.gameObject, 1, false, new int[]{ 9 }, new int[]{ 1 });
						if (GlobalGameDate.GameRunFreeMoneyGood == 3) {
							GlobalGameDate.GameRunFreeMoneyGood ++;
							GlobalGameDate.SaveFreeMoneyGood ();
						}
					}
				}
			}
			else if (GlobalGameDate.TeachingStep == 30 && !TeachObj.GetMove ()) {
				GlobalGameDate.TeachingStep = 31;
				TeachObj.AnimBg.gameObject.SetActive (true);
			} else if (GlobalGameDate.TeachingStep == 31 && TeachObj.AnimBg.isNormal ()) {
				GlobalGameDate.TeachingStep = 35;
				TeachObj.TextShow.gameObject.SetActive (true);
				TeachObj.Anim.gameObject.SetActive (true);
			}
			else if (GlobalGameDate.TeachingStep == 40 && TeachObj.AnimBg.isNormal ()) {
				GlobalGameDate.TeachingStep = 41;
				TeachObj.AnimBg.gameObject.SetActive (false);
				TeachObj.PetAnim.setPressState1 ();
				TeachObj.SetMoveUISprite (1500, CTools.getVector3 (0, 800, 0), CTools.getVector3 (0, -700, 0), 1500);
			} else if (GlobalGameDate.TeachingStep == 41) {
				if (TeachObj.PetAnim.isNormal ()) {
					TeachObj.PetAnim.gameObject.SetActive (false);
				}
				// When the pet exit finishes, the step becomes 45 and the pause is lifted, but
				// IsInTeaching stays true. If the item count in the slot is 0, the rest is skipped
				// and nothing is consumed.
				if (!TeachObj.GetMove () && !TeachObj.PetAnim.gameObject.activeSelf) {
					GlobalGameDate.TeachingStep = 45;
					TeachObj.gameObject.SetActive (false);
					isTeachPause = false;
					if (GlobalGameDate.GameLevel == 13 && GlobalGameDate.TeachingSaveStep == 95) {
                        // One item is taken from slot 0 and the goods are saved. The on-screen
                        // count is refreshed by copying the new total into HpNumber and calling
                        // Init. The current tile is hidden and the YuShe tiles are cleared to make
                        // way for the paid skill.
                        if (GlobalGameDate.GameMoneyGood[0] > 0) {
                            GlobalGameDate.GameMoneyGood[0]--;
                            // The analytics use event is sent only when Crystal is at most 1000 ×
                            // (BuyGoldTimes + 1), or Gold is at most 250000 × (BuyGoldTimes + 1).
                            // With BuyGoldTimes 2, the limits are 3000 crystal and 750000 gold.
                            if (GlobalGameDate.Game_Crystal <= 1000 * (GlobalGameDate.BuyGoldTimes + 1) || GlobalGameDate.Game_Gold <= 250000 * (GlobalGameDate.BuyGoldTimes + 1))
                                GameTalkingData.getInstance().OnUse(GameReadyControler.CurGoodsShowName[6], 1);
							PaySkillIndex = 1;
							// The paid-skill button is created at local (250, -750) under
							// PaintParent and stored in PayObj. It is set to press state with
							// ButtonType 2.
							GameObject go3 = CreatObj (myResourcesManager.GetObj (LoadObjName [LoadObjName_PaySkill]), 250, -750, 0, PaintParent);
							PayObj = go3;
							UIAnimationLockButton script1 = go3.GetComponent<UIAnimationLockButton> ();
							script1.ButtonType = 2;
							script1.setPressState ();
							GlobalGameDate.SaveGoods ();
							GoodMoneyNum [0].HpNumber = GlobalGameDate.GameMoneyGood [0];
							GoodMoneyNum [0].Init ();
							gameGui.gameMusicContronler.PlayEffectSound (GameMusicAudioContronler.EffectSound_RMBDaojuUse);
							mCurrentTile.SetTileVisible (false);
							ClearYushe ();
						}
					}
					else if (GlobalGameDate.GameLevel == 12 && GlobalGameDate.TeachingSaveStep == 105) {
						if (GlobalGameDate.GameMoneyGood [1] > 0) {
							GlobalGameDate.GameMoneyGood [1]--;
							if (GlobalGameDate.Game_Crystal <= 1000 * (GlobalGameDate.BuyGoldTimes + 1) || GlobalGameDate.Game_Gold <= 250000 * (GlobalGameDate.BuyGoldTimes + 1))
								GameTalkingData.getInstance ().OnUse (GameReadyControler.CurGoodsShowName [7], 1);
							PaySkillIndex = 2;
							GameObject go3 = CreatObj (myResourcesManager.GetObj (LoadObjName [LoadObjName_PaySkill]), 250, -750, 0, PaintParent);
							PayObj = go3;
							UIAnimationLockButton script1 = go3.GetComponent<UIAnimationLockButton> ();
							script1.ButtonType = 3;
							script1.setPressState ();
							GlobalGameDate.SaveGoods ();
							GoodMoneyNum [1].HpNumber = GlobalGameDate.GameMoneyGood [1];
							GoodMoneyNum [1].Init ();
							gameGui.gameMusicContronler.PlayEffectSound (GameMusicAudioContronler.EffectSound_RMBDaojuUse);
							mCurrentTile.SetTileVisible (false);
							ClearYushe ();
						}
					}
					else if (GlobalGameDate.GameLevel == 8 && GlobalGameDate.TeachingSaveStep == 120) {
						if (GlobalGameDate.GameMoneyGood [2] > 0) {
							GlobalGameDate.GameMoneyGood [2]--;
							if (GlobalGameDate.Game_Crystal <= 1000 * (GlobalGameDate.BuyGoldTimes + 1) || GlobalGameDate.Game_Gold <= 250000 * (GlobalGameDate.BuyGoldTimes + 1))
								GameTalkingData.getInstance ().OnUse (GameReadyControler.CurGoodsShowName [8], 1);
							PaySkillIndex = 3;
							GameObject go3 = CreatObj (myResourcesManager.GetObj (LoadObjName [LoadObjName_PaySkill]), 250, -750, 0, PaintParent);
							PayObj = go3;
							UIAnimationLockButton script1 = go3.GetComponent<UIAnimationLockButton> ();
							script1.ButtonType = 4;
							script1.setPressState ();
							GlobalGameDate.SaveGoods ();
							GoodMoneyNum [2].HpNumber = GlobalGameDate.GameMoneyGood [2];
							GoodMoneyNum [2].Init ();
							gameGui.gameMusicContronler.PlayEffectSound (GameMusicAudioContronler.EffectSound_RMBDaojuUse);
							mCurrentTile.SetTileVisible (false);
							ClearYushe ();
						}
					}
					else if (GlobalGameDate.GameLevel == 6 && GlobalGameDate.TeachingSaveStep == 135) {
						if (GlobalGameDate.GameMoneyGood [3] > 0) {
							GlobalGameDate.GameMoneyGood [3]--;
							if (GlobalGameDate.Game_Crystal <= 1000 * (GlobalGameDate.BuyGoldTimes + 1) || GlobalGameDate.Game_Gold <= 250000 * (GlobalGameDate.BuyGoldTimes + 1))
								GameTalkingData.getInstance ().OnUse (GameReadyControler.CurGoodsShowName [9], 1);
							PaySkillIndex = 4;
							// Level 6 does not create the paid-skill button. It spawns the
							// add-time prefab when GameOverType is 1 and the add-step prefab when
							// it is 2, both at (0, 50, 1100) under GUIParent, and stores the
							// result in PayObj1. With any other GameOverType, nothing is spawned,
							// but the item is still consumed.
							if (gameManager.GameOverType == 1) {
								GameObject go3 = CreatObj (myResourcesManager.GetObj (LoadObjName [LoadObjName_PaySkill_Add25Time]), 0, 50, 1100, gameGui.GUIParent);
								PayObj1 = go3;
							} else if (gameManager.GameOverType == 2) {
								GameObject go3 = CreatObj (myResourcesManager.GetObj (LoadObjName [LoadObjName_PaySkill_Add25Step]), 0, 50, 1100, gameGui.GUIParent);
								PayObj1 = go3;
							}
							GlobalGameDate.SaveGoods ();
							GoodMoneyNum [3].HpNumber = GlobalGameDate.GameMoneyGood [3];
							GoodMoneyNum [3].Init ();
							gameGui.gameMusicContronler.PlayEffectSound (GameMusicAudioContronler.EffectSound_RMBDaojuUse);
							mCurrentTile.SetTileVisible (false);
							ClearYushe ();
						}
					}
				}
			}
			else if (GlobalGameDate.TeachingStep == 55 && !TeachObj.GetMove ()) {
				GlobalGameDate.TeachingStep = 56;
				TeachObj.AnimBg.gameObject.SetActive (true);
				TeachObj.AnimPress.gameObject.SetActive (true);
			} else if (GlobalGameDate.TeachingStep == 56 && TeachObj.AnimBg.isNormal ()) {
				// PressLeft is reset to 0 as the pet and text reappear for the final part of the
				// paid-item script.
				GlobalGameDate.TeachingStep = 60;
				PressLeft = 0;
				TeachObj.PetAnim.gameObject.SetActive (true);
				TeachObj.PetAnim.setPressState ();
				TeachObj.TextShow.gameObject.SetActive (true);
			}
			else if (GlobalGameDate.TeachingStep == 65 && TeachObj.AnimBg.isNormal ()) {
				GlobalGameDate.TeachingStep = 66;
				TeachObj.AnimBg.gameObject.SetActive (false);
				TeachObj.PetAnim.setPressState1 ();
				TeachObj.SetMoveUISprite (1500, CTools.getVector3 (0, 800, 0), CTools.getVector3 (0, -700, 0), 1500);
			} else if (GlobalGameDate.TeachingStep == 66) {
				if (TeachObj.PetAnim.isNormal ()) {
					TeachObj.PetAnim.gameObject.SetActive (false);
				}
				// The paid-item script ends at step 70 by destroying the tutorial object and
				// clearing both teaching flags.
				if (!TeachObj.GetMove () && !TeachObj.PetAnim.gameObject.activeSelf) {
					GlobalGameDate.TeachingStep = 70;
					Destroy (TeachObj.gameObject);
					TeachObj = null;
					isTeachPause = false;
					GlobalGameDate.IsInTeaching = false;
				}
			}
		}
		else if (GlobalGameDate.GameLevel == 4 && GlobalGameDate.TeachingSaveStep == 8) {
			// Level 4 script, entered with progress 8 from level 3. At step 6, Anim is placed at
			// the origin, turned 180 degrees about Y, and sent by setAnimMove toward (250, 160, 0)
			// with 350 as its second argument.
			if (GlobalGameDate.TeachingStep == 5 && !TeachObj.GetMove ()) {
				GlobalGameDate.TeachingStep = 6;
				TeachObj.AnimBg.gameObject.SetActive (true);
			} else if (GlobalGameDate.TeachingStep == 6 && TeachObj.AnimBg.isNormal ()) {
				GlobalGameDate.TeachingStep = 15;
				TeachObj.Anim.gameObject.SetActive (true);
				TeachObj.Anim.transform.localPosition = CTools.getVector3 (0, 0, 0);
				TeachObj.Anim.transform.localRotation = Quaternion.Euler (CTools.getVector3 (0, 180, 0));
				TeachObj.setAnimMove (CTools.getVector3 (250, 160, 0), 350);
				TeachObj.TextShow.gameObject.SetActive (true);
			} else if (GlobalGameDate.TeachingStep == 20 && TeachObj.AnimBg.isNormal ()) {
				GlobalGameDate.TeachingStep = 25;
			} else if (GlobalGameDate.TeachingStep == 75 && TeachObj.AnimBg.isNormal ()) {
				GlobalGameDate.TeachingStep = 76;
				TeachObj.AnimBg.gameObject.SetActive (false);
				TeachObj.PetAnim.setPressState1 ();
				TeachObj.SetMoveUISprite (1500, CTools.getVector3 (0, 800, 0), CTools.getVector3 (0, -700, 0), 1500);
			} else if (GlobalGameDate.TeachingStep == 76) {
				if (TeachObj.PetAnim.isNormal ()) {
					TeachObj.PetAnim.gameObject.SetActive (false);
				}
				// After this pet exit, Anim is placed directly at (250, 160, 0) with the same
				// rotation, and the pause is lifted while teaching stays on.
				if (!TeachObj.GetMove () && !TeachObj.PetAnim.gameObject.activeSelf) {
					GlobalGameDate.TeachingStep = 80;
					TeachObj.Anim.gameObject.SetActive (true);
					TeachObj.Anim.transform.localRotation = Quaternion.Euler (CTools.getVector3 (0, 180, 0));
					TeachObj.Anim.transform.localPosition = CTools.getVector3 (250, 160, 0);
					isTeachPause = false;
				}
			} else if (GlobalGameDate.TeachingStep == 90 && !TeachObj.GetMove ()) {
				GlobalGameDate.TeachingStep = 91;
				TeachObj.AnimBg.gameObject.SetActive (true);
				TeachObj.AnimPress.gameObject.SetActive (true);
			} else if (GlobalGameDate.TeachingStep == 91 && TeachObj.AnimBg.isNormal ()) {
				GlobalGameDate.TeachingStep = 95;
				TeachObj.TextShow.gameObject.SetActive (true);
			} else if (GlobalGameDate.TeachingStep == 100 && TeachObj.AnimBg.isNormal ()) {
				GlobalGameDate.TeachingStep = 101;
				TeachObj.AnimBg.gameObject.SetActive (false);
				TeachObj.PetAnim.setPressState1 ();
				TeachObj.SetMoveUISprite (1500, CTools.getVector3 (0, 800, 0), CTools.getVector3 (0, -700, 0), 1500);
			} else if (GlobalGameDate.TeachingStep == 101) {
				if (TeachObj.PetAnim.isNormal ()) {
					TeachObj.PetAnim.gameObject.SetActive (false);
				}
				// Step 101 also sets the step back to 80, the same value step 76 produces, so the
				// counter here can decrease. This exit additionally refreshes the current tile and
				// runs CheckYuShe.
				if (!TeachObj.GetMove () && !TeachObj.PetAnim.gameObject.activeSelf) {
					GlobalGameDate.TeachingStep = 80;
					TeachObj.Anim.gameObject.SetActive (true);
					TeachObj.Anim.transform.localRotation = Quaternion.Euler (CTools.getVector3 (0, 180, 0));
					TeachObj.Anim.transform.localPosition = CTools.getVector3 (250, 160, 0);
					isTeachPause = false;
					if (!mCurrentTile.CheckTileVisible ())
						InitCurrentTile ();
					CheckYuShe ();
				}
			} else if (GlobalGameDate.TeachingStep == 105 && TeachObj.GetTeachType () == 0) {
				GlobalGameDate.TeachingStep = 110;
			} else if (GlobalGameDate.TeachingStep == 115 && TeachObj.GetTeachType () == 0) {
				GlobalGameDate.TeachingStep = 120;
				TeachObj.gameObject.SetActive (false);
				Destroy (TeachObj.gameObject);
				TeachObj = null;
				GlobalGameDate.IsInTeaching = false;
				isTeachPause = false;
				GlobalGameDate.TeachingSaveStep = 90;
				GlobalGameDate.SaveTeach ();
			}
		}
		else if (GlobalGameDate.GameLevel == 23 && GlobalGameDate.TeachingSaveStep == 125) {
			// Levels 23, 31 and 38 share this short script. SetTeachAppear runs at step 5, the
			// script waits for GetTeachType() to return 0, and a slide with durations of 3000
			// starts at step 20. When the slide stops, the object is destroyed and progress is
			// saved.
			if (GlobalGameDate.TeachingStep == 5 && !TeachObj.GetMove ()) {
				GlobalGameDate.TeachingStep = 6;
				TeachObj.SetTeachAppear ();
			} else if (GlobalGameDate.TeachingStep == 6 && TeachObj.GetTeachType () == 0) {
				GlobalGameDate.TeachingStep = 10;
			} else if (GlobalGameDate.TeachingStep == 20 && TeachObj.GetTeachType () == 0) {
				GlobalGameDate.TeachingStep = 21;
				TeachObj.SetMoveUISprite (3000, CTools.getVector3 (0, 800, 0), CTools.getVector3 (0, -700, 0), 3000);
			} else if (GlobalGameDate.TeachingStep == 21 && !TeachObj.GetMove ()) {
				GlobalGameDate.TeachingStep = 25;
				TeachObj.gameObject.SetActive (false);
				Destroy (TeachObj.gameObject);
				TeachObj = null;
				GlobalGameDate.IsInTeaching = false;
				isTeachPause = false;
				// Level 23 saves 130, which the level 24 entry of the shared hint group requires.
				GlobalGameDate.TeachingSaveStep = 130;
				GlobalGameDate.SaveTeach ();
			}
		}
		else if (GlobalGameDate.GameLevel == 31 && GlobalGameDate.TeachingSaveStep == 145) {
			if (GlobalGameDate.TeachingStep == 5 && !TeachObj.GetMove ()) {
				GlobalGameDate.TeachingStep = 6;
				TeachObj.SetTeachAppear ();
			} else if (GlobalGameDate.TeachingStep == 6 && TeachObj.GetTeachType () == 0) {
				GlobalGameDate.TeachingStep = 10;
			} else if (GlobalGameDate.TeachingStep == 20 && TeachObj.GetTeachType () == 0) {
				GlobalGameDate.TeachingStep = 21;
				TeachObj.SetMoveUISprite (3000, CTools.getVector3 (0, 800, 0), CTools.getVector3 (0, -700, 0), 3000);
			} else if (GlobalGameDate.TeachingStep == 21 && !TeachObj.GetMove ()) {
				GlobalGameDate.TeachingStep = 25;
				TeachObj.gameObject.SetActive (false);
				Destroy (TeachObj.gameObject);
				TeachObj = null;
				GlobalGameDate.IsInTeaching = false;
				isTeachPause = false;
				// Level 31 saves 150, which the level 33 entry of the shared hint group requires.
				GlobalGameDate.TeachingSaveStep = 150;
				GlobalGameDate.SaveTeach ();
			}
		}
		else if (GlobalGameDate.GameLevel == 38 && GlobalGameDate.TeachingSaveStep == 155) {
			if (GlobalGameDate.TeachingStep == 5 && !TeachObj.GetMove ()) {
				GlobalGameDate.TeachingStep = 6;
				TeachObj.SetTeachAppear ();
			} else if (GlobalGameDate.TeachingStep == 6 && TeachObj.GetTeachType () == 0) {
				GlobalGameDate.TeachingStep = 10;
			} else if (GlobalGameDate.TeachingStep == 20 && TeachObj.GetTeachType () == 0) {
				GlobalGameDate.TeachingStep = 21;
				TeachObj.SetMoveUISprite (3000, CTools.getVector3 (0, 800, 0), CTools.getVector3 (0, -700, 0), 3000);
			} else if (GlobalGameDate.TeachingStep == 21 && !TeachObj.GetMove ()) {
				GlobalGameDate.TeachingStep = 25;
				TeachObj.gameObject.SetActive (false);
				Destroy (TeachObj.gameObject);
				TeachObj = null;
				GlobalGameDate.IsInTeaching = false;
				isTeachPause = false;
				// Level 38 saves 160. No branch of this chain matches that value.
				GlobalGameDate.TeachingSaveStep = 160;
				GlobalGameDate.SaveTeach ();
			}
		}
		// Reached on every frame except those cut short by the guard at the top or by the returns
		// at level -1 step 122, level 3 steps 11 and 61, and level 7 step 5.
		paintGame ();
	}
}
