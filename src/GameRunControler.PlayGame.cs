/*
 * Runs one step of the falling-block game on each call and times itself with Time.deltaTime. A
 * tutorial layer goes first. It is keyed on GlobalGameDate level, save-step and TeachingStep
 * values and can return early. Next come the end-of-round sequences driven by mIsGameOver. Last is
 * a state machine on mPlayType and mIsCombo: it moves the current tile, locks it with placeTile,
 * removes lines through removeLines, scores, refills the court and spawns the next tile. All state
 * lives in fields of this partial class, in gameManager and in the static GlobalGameDate, so the
 * order of the branches within one call decides which phase wins.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using LitJson;

public partial class GameRunControler : MonoBehaviour
{
	/// <summary>
	/// Most states make at most one transition per call. Many branches return right after changing
	/// a field, so the next call picks up from the new value. Code below relies on that: the
	/// tutorial, game-over and mPlayType branches are checked in this order every call.
	/// </summary>
	public void playGame()
	{
		// Checked before anything else, so while mIsPaused is set no tutorial step, timer or tile
		// movement advances.
		if(mIsPaused) return;
		// Level -1 tutorial. It runs only while gameManager.IsTeaching is set and the save step is
		// -1. Each else-if tests TeachingStep. A branch either advances the step and returns,
		// which skips all gameplay for this call, or advances without returning and lets the pause
		// check further down decide. Steps with no branch here, such as 10, 25, 55, 65, 70, 90,
		// 100 and 110, are advanced by the post-landing hooks or the mIsComboLock branch further
		// down.
		if(GlobalGameDate.GameLevel == -1 && gameManager.IsTeaching && GlobalGameDate.TeachingSaveStep == -1)
		{
			// Step 0 opens the tutorial only when mPlayType is 0, the state in which a tile is
			// falling. It instantiates GUI prefab 80 and keeps its GameTileTeachControler in
			// TeachObj. Every later step of this level dereferences TeachObj, so this step has to
			// run first.
			if(GlobalGameDate.TeachingStep == 0 && mPlayType == 0)
			{
				// The tutorial SetYuSheTeach calls in this chain pass 0, 1 or 2 depending on the
				// step.
				SetYuSheTeach(1);
				// isTeachPause makes the pause check further down return, so play stays frozen
				// until a later step clears it.
				isTeachPause = true;
				GlobalGameDate.TeachingStep = 1;
				GameObject teachObj = gameGui.CreateGUIPrefabNoInList(80);
				TeachObj = teachObj.GetComponent<GameTileTeachControler>();
				TeachObj.Anim.transform.localPosition = CTools.getVector3(90, -288 , 0);
				TeachObj.Anim.gameObject.SetActive(false);
				TeachObj.SetAnimShowText(0);
				TeachObj.SetMoveUISprite(CTools.getVector3(0, 875), CTools.getVector3(0, -700), 1500f, CTools.getVector3(0, 445), CTools.getVector3(0, -270), 1500f);
				return;
			}
			else if(GlobalGameDate.TeachingStep == 1 && !TeachObj.GetMove())
			{
				// Steps 1, 2 and 3 chain the tutorial animations across calls. Step 1 waits until
				// TeachObj.GetMove() returns false, and step 2 waits until AnimBg.isNormal() is
				// true. Each then enables the next element. These branches do not return, so
				// control still reaches the pause check below.
				GlobalGameDate.TeachingStep = 2;
				TeachObj.AnimBg.gameObject.SetActive(true);
			}
			else if(GlobalGameDate.TeachingStep == 2 && TeachObj.AnimBg.isNormal())
			{
				GlobalGameDate.TeachingStep = 3;
				TeachObj.AnimPress.gameObject.SetActive(true);
			}
			else if(GlobalGameDate.TeachingStep == 5)
			{
				// Hold state. This method never moves away from step 5 and returns on every call,
				// so play stays frozen as long as TeachingStep is 5.
				return;
			}
			else if(GlobalGameDate.TeachingStep == 15)
			{
				// Step 15 moves the pointer animation to a new spot and enters step 20, which only
				// returns until TeachingStep changes.
				SetYuSheTeach(1);
				GlobalGameDate.TeachingStep = 20;
				TeachObj.Anim.transform.localPosition = CTools.getVector3(240, -300, 0);
				return;
			}
			else if(GlobalGameDate.TeachingStep == 20)
			{
				return;
			}
			else if(GlobalGameDate.TeachingStep == 30)
			{
				// Step 30 pauses play and hides the pointer. It calls SetAnimBgCloseOpen(2) and
				// starts a new UI slide, then moves to 31, which waits for AnimBg to settle.
				SetYuSheTeach(0);
				isTeachPause = true;
				GlobalGameDate.TeachingStep = 31;
				TeachObj.Anim.transform.localPosition = CTools.getVector3(0, 0, 0);
				TeachObj.Anim.gameObject.SetActive(false);
				TeachObj.SetAnimBgCloseOpen(2);
				TeachObj.SetMoveUISprite(1500f, CTools.getVector3(0, 445), CTools.getVector3(0, -500), 1500f);
				return;
			}
			else if(GlobalGameDate.TeachingStep == 31 && TeachObj.AnimBg.isNormal())
			{
				// Step 31 goes on only once AnimBg.isNormal() is true. It turns the pointer 180
				// degrees about Y and starts setAnimMove toward (222, -530). Because it does not
				// return, the pause check below still stops play this call.
				isTeachPause = true;
				GlobalGameDate.TeachingStep = 35;
				TeachObj.Anim.gameObject.SetActive(true);
				TeachObj.Anim.transform.localRotation = Quaternion.Euler(CTools.getVector3(0, 180, 0));
				TeachObj.setAnimMove(CTools.getVector3(222,-530,0), 350);
			}
			else if(GlobalGameDate.TeachingStep == 35 || GlobalGameDate.TeachingStep == 40)
			{
				// Steps 35 and 40 are holds that call SetYuSheTeach(0) again on every call before
				// returning.
				SetYuSheTeach(0);
				return;
			}
			else if(GlobalGameDate.TeachingStep == 45)
			{
				// Step 45 clears isTeachPause and resets the pointer rotation. Step 50, which it
				// enters, still returns on every call, so play only resumes once TeachingStep
				// moves on from 50.
				SetYuSheTeach(1);
				isTeachPause = false;
				GlobalGameDate.TeachingStep = 50;
				TeachObj.Anim.transform.localPosition = CTools.getVector3(-87, -270, 0);
				TeachObj.Anim.transform.localRotation = Quaternion.Euler(CTools.getVector3(0, 0, 0));
				return;
			}
			else if(GlobalGameDate.TeachingStep == 50)
			{
				return;
			}
			else if(GlobalGameDate.TeachingStep == 60)
			{
				// Step 60 is reached from 55 by the mIsComboLock branch further down. It swaps the
				// pointer for the press animation and pet animation and resets the pointer to its
				// first normal frame. It then moves to 65, where the post-landing hook sets
				// isTeachPause again.
				GlobalGameDate.TeachingStep = 65;
				TeachObj.Anim.gameObject.SetActive(false);
				TeachObj.AnimPress.gameObject.SetActive(true);
				TeachObj.SetAnimShowText(3);
				TeachObj.SetTeachAppear();
				TeachObj.Anim.setNormalArrayState(TeachObj.Anim.anim_normalArray[0]);
				TeachObj.Anim.transform.localPosition = CTools.getVector3(24, -250, 0);
				TeachObj.PetAnim.gameObject.SetActive(true);
				TeachObj.PetAnim.setPressState();
				TeachObj.SetMoveUISprite(CTools.getVector3(0, 875), CTools.getVector3(0, -700), 1500f, CTools.getVector3(0, 445), CTools.getVector3(0, -500), 1500f);
				return;
			}
			else if(GlobalGameDate.TeachingStep == 75)
			{
				// Step 75 is reached from 70 by the post-landing hook. It replaces the tutorial
				// text, reopens the background and moves to 80.
				SetYuSheTeach(1);
				GlobalGameDate.TeachingStep = 80;
				TeachObj.TextShow.text = "[ff0000]优化排列！！！！[-]" + "[520f0f]\n可以一次造成多次消除哦。[-]";
				TeachObj.SetAnimBgCloseOpen();
				TeachObj.Anim.setNormalArrayState(TeachObj.Anim.anim_normalArray[0]);
				TeachObj.Anim.transform.localPosition = CTools.getVector3(24, -250, 0);
				return;
			}
			else if(GlobalGameDate.TeachingStep == 80)
			{
				// Steps 80, 85, 95 and 105 are holds. Each one reapplies SetYuSheTeach with its
				// own argument and returns. Step 105 is entered from 100 by the post-landing hook.
				SetYuSheTeach(1);
				return;
			}
			else if(GlobalGameDate.TeachingStep == 85)
			{
				SetYuSheTeach(1);
				return;
			}
			else if(GlobalGameDate.TeachingStep == 95)
			{
				SetYuSheTeach(2);
				return;
			}
			else if(GlobalGameDate.TeachingStep == 105)
			{
				SetYuSheTeach(1);
				return;
			}
			else if(GlobalGameDate.TeachingStep == 115)
			{
				// Step 115 pauses play, shows new text and places the pointer near the top right
				// with unit scale and a mirrored rotation. It then waits in 120 until TeachingStep
				// becomes 121.
				isTeachPause = true;
				GlobalGameDate.TeachingStep = 120;
				TeachObj.TextShow.text = "[520f0f]进入[-][ff0000]暂停界面[-][520f0f]，可以切换[-][ff0000]操作方式。[-]";
				TeachObj.Anim.gameObject.SetActive(true);
				TeachObj.SetAnimBgCloseOpen();
				TeachObj.Anim.transform.localPosition = CTools.getVector3(260, 380);
				TeachObj.Anim.transform.localScale = CTools.getVector3(1,1,1);
				TeachObj.Anim.transform.localRotation = Quaternion.Euler(CTools.getVector3(0, 180, 0));
				TeachObj.SetMoveUISprite(1500f, CTools.getVector3(0, 800), CTools.getVector3(0, 485), 1500f);
				return;
			}
			else if(GlobalGameDate.TeachingStep == 121 && TeachObj.AnimBg.isNormal())
			{
				// Step 121 goes on to 122 once AnimBg has settled. It plays the pet's second press
				// state and slides the UI again.
				GlobalGameDate.TeachingStep = 122;
				TeachObj.PetAnim.setPressState1();
				TeachObj.SetMoveUISprite(1500f, CTools.getVector3(0, 800), CTools.getVector3(0, -700), 1500f);
				return;
			}
			else if(GlobalGameDate.TeachingStep == 130)
			{
				// Step 130 hides TeachObj and leaves tutorial mode by clearing both isTeachPause
				// and IsInTeaching, then moves to 150 and returns.
				GlobalGameDate.TeachingStep = 150;
				TeachObj.gameObject.SetActive(false);
				isTeachPause = false;
				GlobalGameDate.IsInTeaching = false;
				return;
			}
			else if(GlobalGameDate.TeachingStep == 150)
			{
				// On the next call, step 150 turns tutorial mode back on and clears the YuShe
				// display. It shows only the pet animation and moves to 151. This branch does not
				// return, but it has just set isTeachPause and IsInTeaching, so the pause check
				// below returns right away. No play runs between step 130 and this one.
				ClearYushe();
				isTeachPause = true;
				GlobalGameDate.IsInTeaching = true;
				TeachObj.gameObject.SetActive(true);
				GlobalGameDate.TeachingStep = 151;
				TeachObj.TextShow.text = "[520f0f]干的好，您真是太棒了！[-]";
				TeachObj.Anim.gameObject.SetActive(false);
				TeachObj.AnimBg.gameObject.SetActive(false);
				TeachObj.TextShow.gameObject.SetActive(false);
				TeachObj.PetAnim.gameObject.SetActive(true);
			}
			else if(GlobalGameDate.TeachingStep == 151 && !TeachObj.GetMove())
			{
				GlobalGameDate.TeachingStep = 152;
				TeachObj.AnimBg.gameObject.SetActive(true);
			}
			else if(GlobalGameDate.TeachingStep == 152 && TeachObj.AnimBg.isNormal())
			{
				// Steps 152 and 158 reset PressLeft to 0 as they show the next element. Steps
				// 151/152 and 157/158 use the same GetMove-then-isNormal wait as steps 1 and 2.
				GlobalGameDate.TeachingStep = 153;
				PressLeft = 0;
				TeachObj.TextShow.gameObject.SetActive(true);
				TeachObj.AnimPress.gameObject.SetActive(true);
			}
			else if(GlobalGameDate.TeachingStep == 157 && !TeachObj.GetMove())
			{
				GlobalGameDate.TeachingStep = 158;
				TeachObj.AnimBg.gameObject.SetActive(true);
			}
			else if(GlobalGameDate.TeachingStep == 158 && TeachObj.AnimBg.isNormal())
			{
				GlobalGameDate.TeachingStep = 159;
				PressLeft = 0;
				TeachObj.Anim.gameObject.SetActive(true);
			}

		}
		else if(GlobalGameDate.GameLevel == 2 && gameManager.IsTeaching && GlobalGameDate.TeachingSaveStep == 5)
		{
			if(GlobalGameDate.TeachingStep == 0 && mPlayType == 0)
			{
				isTeachPause = true;
				GlobalGameDate.IsInTeaching = true;
				GlobalGameDate.TeachingStep = 5;
				GameObject teachObj = gameGui.CreateGUIPrefabNoInList(99);
				TeachObj = teachObj.GetComponent<GameTileTeachControler>();
				TeachObj.Anim.transform.localPosition = CTools.getVector3(350, -480 , 0);
				TeachObj.Anim.gameObject.SetActive(false);
				TeachObj.SetAnimShowText(0);
				TeachObj.AnimBg.gameObject.SetActive(true);
				TeachObj.SetMoveUISprite(CTools.getVector3(0, 875), CTools.getVector3(0, -700), 1500f, CTools.getVector3(0, 445), CTools.getVector3(0, -270), 1500f);
				// Each GameTalkingData.OnEvent call in this method reports a fixed label under
				// "GameTeachStep"/"TeachStep". The labels are independent of TeachingStep values.
				GameTalkingData.getInstance().OnEvent("GameTeachStep", "TeachStep", "12");
				return;
			}
			else if(GlobalGameDate.TeachingStep == 30)
			{
				isTeachPause = true;
				GlobalGameDate.IsInTeaching = true;
				GlobalGameDate.TeachingStep = 35;
				TeachObj.Anim.gameObject.SetActive(true);
				TeachObj.Anim.transform.localPosition = CTools.getVector3(350, -480 , 0);
				TeachObj.AnimPress.gameObject.SetActive(false);
				TeachObj.PetAnim.gameObject.SetActive(true);
				TeachObj.PetAnim.setPressState();
				TeachObj.SetMoveUISprite(CTools.getVector3(0, 240), CTools.getVector3(0, -900), 1500f, CTools.getVector3(0, -220), CTools.getVector3(0, -440), 1500f);
				return;
			}
		}
		else if(GlobalGameDate.GameLevel == 1 && GlobalGameDate.TeachingSaveStep == 0)
		{
			// Level 1 at save step 0. Unlike levels -1, 2 and 3, this branch does not test
			// gameManager.IsTeaching. Step 0 creates prefab 96 and jumps to 5. Step 35 is reached
			// after the post-landing hook rotates the tile three times from step 20. Step 42 then
			// shows the fourth text with press animations.
			if(GlobalGameDate.TeachingStep == 0 && mPlayType == 0)
			{
				Debug.Log("第一条引导");
				SetYuSheTeach(1);
				isTeachPause = true;
				GlobalGameDate.IsInTeaching = true;
				GlobalGameDate.TeachingStep = 5;
				GameObject teachObj = gameGui.CreateGUIPrefabNoInList(96);
				TeachObj = teachObj.GetComponent<GameTileTeachControler>();
				TeachObj.PetAnim.gameObject.SetActive(true);
				TeachObj.AnimBg.gameObject.SetActive(true);
				TeachObj.AnimPress.gameObject.SetActive(true);
				GameTalkingData.getInstance().OnEvent("GameTeachStep", "TeachStep", "7");
				return;
			}
			else if(GlobalGameDate.TeachingStep == 35)
			{
				isTeachPause = true;
				GlobalGameDate.IsInTeaching = true;
				GlobalGameDate.TeachingStep = 40;
				TeachObj.bg.SetActive(true);
				TeachObj.Anim.gameObject.SetActive(true);
				TeachObj.Anim.transform.localPosition = CTools.getVector3(350, -480 , 0);
				TeachObj.AnimPress.gameObject.SetActive(false);
				TeachObj.PetAnim.gameObject.SetActive(true);
				TeachObj.PetAnim.setPressState();
				TeachObj.SetMoveUISprite(CTools.getVector3(0, 240), CTools.getVector3(0, -900), 1500f, CTools.getVector3(0, -220), CTools.getVector3(0, -440), 1500f);
				GameTalkingData.getInstance().OnEvent("GameTeachStep", "TeachStep", "10");
				return;
			}
			else if(GlobalGameDate.TeachingStep == 42)
			{
				isTeachPause = true;
				GlobalGameDate.IsInTeaching = true;
				GlobalGameDate.TeachingStep = 44;
				TeachObj.bg.gameObject.SetActive(true);
				TeachObj.PetAnim.gameObject.SetActive(true);
				TeachObj.PetAnim.setPressState();
				TeachObj.SetAnimShowText(4);
				TeachObj.AnimBg.gameObject.SetActive(true);
				TeachObj.AnimBg.setPressState();
				TeachObj.AnimPress.gameObject.SetActive(true);
				return;
			}
		}
		else if(GlobalGameDate.GameLevel == 17 && GlobalGameDate.TeachingSaveStep == 1)
		{
			// Level 17 at save step 1 has a single tutorial screen. It is shown at step 0 when a
			// tile is falling and then waits at step 5.
			if(GlobalGameDate.TeachingStep == 0 && mPlayType == 0)
			{
				SetYuSheTeach(1);
				isTeachPause = true;
				GlobalGameDate.IsInTeaching = true;
				GlobalGameDate.TeachingStep = 5;
				GameObject teachObj = gameGui.CreateGUIPrefabNoInList(97);
				TeachObj = teachObj.GetComponent<GameTileTeachControler>();
				TeachObj.PetAnim.gameObject.SetActive(true);
				TeachObj.AnimBg.gameObject.SetActive(true);
				TeachObj.AnimPress.gameObject.SetActive(true);
				GameTalkingData.getInstance().OnEvent("GameTeachStep", "TeachStep", "11");
				return;
			}
		}
		else if(GlobalGameDate.GameLevel == 3 && GlobalGameDate.TeachingSaveStep == 6 && gameManager.IsTeaching)
		{
			// Level 3 at save step 6 starts at step 5, not 0. On the first landing, the
			// post-landing hook turns 0 into 5 and returns before a tile spawns, so this branch
			// then fires with mPlayType 0. Step numbers here are not monotonic: 5 leads to 1, then
			// 10.
			if(GlobalGameDate.TeachingStep == 5 && mPlayType == 0)
			{
				isTeachPause = true;
				GlobalGameDate.TeachingStep = 1;
				GameObject teachObj = gameGui.CreateGUIPrefabNoInList(82);
				TeachObj = teachObj.GetComponent<GameTileTeachControler>();
				TeachObj.TextShow.text = "[520f0f]遗迹中的每一关，都有冒险者[-][ff0000]必须达到的目标[-][520f0f]。[-]";
				TeachObj.Anim.gameObject.SetActive(false);
				TeachObj.TextShow.gameObject.SetActive(false);
				TeachObj.SetAnimShowText(0);
				TeachObj.AnimBg.gameObject.SetActive(true);
				TeachObj.SetMoveUISprite(CTools.getVector3(0, 595), CTools.getVector3(0, -700), 1500f, CTools.getVector3(0, -140), CTools.getVector3(0, -370), 1500f);
				GameTalkingData.getInstance().OnEvent("GameTeachStep", "TeachStep", "14");
				return;
			}
			else if(GlobalGameDate.TeachingStep == 1 && TeachObj.AnimBg.isNormal())
			{
				GlobalGameDate.TeachingStep = 10;
				TeachObj.AnimPress.gameObject.SetActive(true);
				TeachObj.TextShow.gameObject.SetActive(true);
				return;
			}
			else if(GlobalGameDate.TeachingStep == 10 || GlobalGameDate.TeachingStep == 15)
			{
				return;
			}
			else if(GlobalGameDate.TeachingStep == 25)
			{
				// Step 25 destroys the previous tutorial object before creating a fresh prefab 82.
				// Otherwise two tutorial panels would be alive at once.
				if(TeachObj != null)
				{
					Destroy(TeachObj.gameObject);
					TeachObj = null;
				}
				GlobalGameDate.TeachingStep = 26;
				GameObject teachObj = gameGui.CreateGUIPrefabNoInList(82);
				TeachObj = teachObj.GetComponent<GameTileTeachControler>();
				TeachObj.TextShow.text = "[520f0f]试试看~[-]\n[ff0000]用I快消除四行[-][520f0f]，获得[-][ff0000]更多能量[-][520f0f]![-]";
				TeachObj.Anim.gameObject.SetActive(false);
				TeachObj.TextShow.gameObject.SetActive(false);
				TeachObj.SetAnimShowText(3);
				TeachObj.AnimBg.gameObject.SetActive(true);
				TeachObj.SetMoveUISprite(CTools.getVector3(0, 600), CTools.getVector3(0, -700), 1500f, CTools.getVector3(0, 100), CTools.getVector3(0, -200), 1500f);
				GameTalkingData.getInstance().OnEvent("GameTeachStep", "TeachStep", "18");
				return;
			}
			else if(GlobalGameDate.TeachingStep == 26 && TeachObj.AnimBg.isNormal())
			{
				GlobalGameDate.TeachingStep = 30;
				TeachObj.AnimPress.gameObject.SetActive(true);
				TeachObj.TextShow.gameObject.SetActive(true);
				return;
			}
			else if(GlobalGameDate.TeachingStep == 30)
			{
				return;
			}
			else if(GlobalGameDate.TeachingStep == 35)
			{
				// Step 35 moves to 40 without returning, so play continues if no pause is active.
				GlobalGameDate.TeachingStep = 40;
			}
			else if(GlobalGameDate.TeachingStep == 50)
			{
				// Step 50 is entered from 45 by the post-landing hook. It resets PressLeft,
				// pauses, and shows the closing panel with the fourth text. Step 56 waits for
				// AnimBg and then enables the press animation and the text at step 60.
				PressLeft = 0;
				isTeachPause = true;
				GlobalGameDate.TeachingStep = 56;
				GameObject teachObj = gameGui.CreateGUIPrefabNoInList(82);
				TeachObj = teachObj.GetComponent<GameTileTeachControler>();
				TeachObj.TextShow.text = "[520f0f]干的漂亮！！！！。[-]";
				TeachObj.Anim.gameObject.SetActive(false);
				TeachObj.TextShow.gameObject.SetActive(false);
				TeachObj.SetAnimShowText(4);
				TeachObj.AnimBg.gameObject.SetActive(true);
				TeachObj.SetMoveUISprite(CTools.getVector3(0, 600), CTools.getVector3(0, -700), 1500f, CTools.getVector3(0, 100), CTools.getVector3(0, -200), 1500f);
				GameTalkingData.getInstance().OnEvent("GameTeachStep", "TeachStep", "19");
				return;
			}
			else if(GlobalGameDate.TeachingStep == 56 && TeachObj.AnimBg.isNormal())
			{
				GlobalGameDate.TeachingStep = 60;
				TeachObj.AnimPress.gameObject.SetActive(true);
				TeachObj.TextShow.gameObject.SetActive(true);
				return;
			}
		}
		else if(GlobalGameDate.GameLevel == 7 && GlobalGameDate.TeachingSaveStep == 7)
		{
			// Level 7 at save step 7. While TeachingStep is 0, the post-landing hook returns
			// before a new tile spawns. This branch then builds prefab 83, and steps 1 to 3 reveal
			// the background, text and press animation one at a time.
			if(GlobalGameDate.TeachingStep == 0 && mPlayType == 0)
			{
				SetYuSheTeach(1);
				isTeachPause = true;
				GlobalGameDate.IsInTeaching = true;
				GlobalGameDate.TeachingStep = 1;
				GameObject teachObj = gameGui.CreateGUIPrefabNoInList(83);
				TeachObj = teachObj.GetComponent<GameTileTeachControler>();
				TeachObj.TextShow.text = "[520f0f]又是我，您最可爱的小助手~~提示：[-][ff0000]冰冻的方块会黏住[-][520f0f]哦！[-]";
				TeachObj.Anim.transform.localPosition = CTools.getVector3(90, -288 , 0);
				TeachObj.Anim.gameObject.SetActive(false);
				TeachObj.AnimBg.gameObject.SetActive(false);
				TeachObj.TextShow.gameObject.SetActive(false);
				TeachObj.SetMoveUISprite(CTools.getVector3(0, 700), CTools.getVector3(0, -700), 1500f, CTools.getVector3(0, 315), CTools.getVector3(0, -315), 1500f);
				GameTalkingData.getInstance().OnEvent("GameTeachStep", "TeachStep", "20");
				return;
			}
			else if(GlobalGameDate.TeachingStep == 1 && !TeachObj.GetMove())
			{
				GlobalGameDate.TeachingStep = 2;
				TeachObj.AnimBg.gameObject.SetActive(true);
			}
			else if(GlobalGameDate.TeachingStep == 2 && TeachObj.AnimBg.isNormal())
			{
				GlobalGameDate.TeachingStep = 3;
				TeachObj.TextShow.gameObject.SetActive(true);
				TeachObj.AnimPress.gameObject.SetActive(true);
			}
		}
		else if(GlobalGameDate.GameMode == 1 && GlobalGameDate.TeachingSaveStepForMainMenu == 35)
		{
			// Main-menu tutorial in GameMode 1. It opens at step 5 with prefab 85 and the third
			// text. The post-landing hook turns steps 40, 50 and 60 into 41, 51 and 61, which this
			// branch then handles.
			if(GlobalGameDate.TeachingStep == 5 && mPlayType == 0)
			{
				isTeachPause = true;
				GlobalGameDate.TeachingStep = 6;
				GameObject teachObj = gameGui.CreateGUIPrefabNoInList(85);
				TeachObj = teachObj.GetComponent<GameTileTeachControler>();
				TeachObj.TextShow.text = "[520f0f]这里蕴含充沛能量，[-]\n[ff0000]每消除一行[-][520f0f]即可获得一定能量[-]";
				TeachObj.TextShow.gameObject.SetActive(false);
				TeachObj.SetAnimShowText(3);
				TeachObj.AnimBg.gameObject.SetActive(false);
				TeachObj.Anim.gameObject.SetActive(false);
				TeachObj.bg1.transform.localPosition = CTools.getVector3(-115, -380, 0);
				TeachObj.SetMoveUISprite(CTools.getVector3(0, 700), CTools.getVector3(0, -700), 3000f, CTools.getVector3(0, 315), CTools.getVector3(0, -315), 3000f);
				GameTalkingData.getInstance().OnEvent("GameTeachStep", "TeachStep", "33");
				return;
			}
			else if(GlobalGameDate.TeachingStep == 10)
			{
				return;
			}
			else if(GlobalGameDate.TeachingStep == 41)
			{
				isTeachPause = true;
				GlobalGameDate.TeachingStep = 45;
				HeadTitle.gameObject.SetActive(true);
				// HeadTitle is placed relative to the fourth block of mYuSheTile1, 84 units right
				// and 158 down. A block at (100, -200) puts it at (184, -358).
				HeadTitle.transform.localPosition = CTools.getVector3(mYuSheTile1.CurBlock[3].transform.localPosition.x + 84f, mYuSheTile1.CurBlock[3].transform.localPosition.y - 158);
				return;
			}
			else if(GlobalGameDate.TeachingStep == 51)
			{
				isTeachPause = true;
				GlobalGameDate.TeachingStep = 55;
				HeadTitle.gameObject.SetActive(true);
				HeadTitle.transform.localPosition = CTools.getVector3(mYuSheTile1.CurBlock[3].transform.localPosition.x + 84f, mYuSheTile1.CurBlock[3].transform.localPosition.y - 158);
				return;
			}
			else if(GlobalGameDate.TeachingStep == 61)
			{
				isTeachPause = true;
				GlobalGameDate.TeachingStep = 65;
				TeachObj.SetAnimShowText(6);
				TeachObj.AnimBg.gameObject.SetActive(false);
				TeachObj.Anim.gameObject.SetActive(false);
				TeachObj.PetAnim.gameObject.SetActive(true);
				TeachObj.PetAnim.setPressState();
				TeachObj.SetMoveUISprite(CTools.getVector3(0, 700), CTools.getVector3(0, -700), 3000f, CTools.getVector3(0, 315), CTools.getVector3(0, -315), 3000f);
				GameTalkingData.getInstance().OnEvent("GameTeachStep", "TeachStep", "36");
				return;
			}
		}
		else if(GlobalGameDate.GameMode == 1 && GlobalGameDate.TeachingSaveStepForFlash == 1)
		{
			// Flash-mode tutorial. The post-landing hook sets TeachingStep to 200 once GameCurMode
			// reaches 2. This branch then shows prefab 85 with text index 8 and moves to 205.
			if(GlobalGameDate.TeachingStep == 200 && mPlayType == 0)
			{
				isTeachPause = true;
				GlobalGameDate.TeachingStep = 205;
				GameObject teachObj = gameGui.CreateGUIPrefabNoInList(85);
				TeachObj = teachObj.GetComponent<GameTileTeachControler>();
				TeachObj.SetAnimShowText(8);
				TeachObj.AnimBg.gameObject.SetActive(false);
				TeachObj.Anim.gameObject.SetActive(false);
				TeachObj.bg1.transform.localPosition = CTools.getVector3(-115, -380, 0);
				TeachObj.SetMoveUISprite(CTools.getVector3(0, 700), CTools.getVector3(0, -700), 3000f, CTools.getVector3(0, 315), CTools.getVector3(0, -315), 3000f);
				GameTalkingData.getInstance().OnEvent("GameTeachStep", "TeachStep", "38");
				return;
			}
		}
		else if(GlobalGameDate.GameLevel == 13 && GlobalGameDate.TeachingSaveStep == 95)
		{
			// Levels 13, 12, 8 and 6 follow the same three-screen flow with different prefabs and
			// coordinates. Step 0 goes to 5, step 25 to 30, and step 50 to 55. The step-25 and
			// step-50 branches do not return, so the pause check below stops play. The
			// post-landing hook turns step 45 into 50 for these four levels.
			if(GlobalGameDate.TeachingStep == 0 && mPlayType == 0)
			{
				isTeachPause = true;
				GlobalGameDate.IsInTeaching = true;
				GlobalGameDate.TeachingStep = 5;
				GameObject teachObj = gameGui.CreateGUIPrefabNoInList(89);
				TeachObj = teachObj.GetComponent<GameTileTeachControler>();
				TeachObj.TextShow.text = "[520f0f]呀！方块都堆这么高了！[-]";
				TeachObj.TextShow.gameObject.SetActive(false);
				TeachObj.SetAnimShowText(0);
				TeachObj.AnimBg.gameObject.SetActive(false);
				TeachObj.Anim.gameObject.SetActive(false);
				TeachObj.SetMoveUISprite(CTools.getVector3(0, 700), CTools.getVector3(0, -700), 3000f, CTools.getVector3(0, 450), CTools.getVector3(0, 10), 3000f);
				GameTalkingData.getInstance().OnEvent("GameTeachStep", "TeachStep", "49");
				return;
			}
			else if(GlobalGameDate.TeachingStep == 25)
			{
				isTeachPause = true;
				GlobalGameDate.IsInTeaching = true;
				GlobalGameDate.TeachingStep = 30;
				TeachObj.gameObject.SetActive(true);
				TeachObj.TextShow.text = "[520f0f]点击[-][ff0000] 全屏分离[-][520f0f]技能按钮，释放技能![-]";
				TeachObj.PetAnim.gameObject.SetActive(false);
				TeachObj.TextShow.gameObject.SetActive(false);
				TeachObj.SetAnimShowText(2);
				TeachObj.AnimBg.gameObject.SetActive(false);
				TeachObj.Anim.gameObject.SetActive(false);
				// The pointer target differs per level: y is -80 here, -226, -355 and -495 in the
				// other three. The UI slide rows shift by similar amounts.
				TeachObj.setAnimMove(CTools.getVector3(-236, -80, 0), 350);
				TeachObj.SetMoveUISprite(CTools.getVector3(0, 700), CTools.getVector3(0, -700), 3000f, CTools.getVector3(0, 110), CTools.getVector3(0, -40), 3000f);
				GameTalkingData.getInstance().OnEvent("GameTeachStep", "TeachStep", "51");
			}
			else if(GlobalGameDate.TeachingStep == 50)
			{
				isTeachPause = true;
				GlobalGameDate.IsInTeaching = true;
				GlobalGameDate.TeachingStep = 55;
				TeachObj.gameObject.SetActive(true);
				TeachObj.TextShow.text = "[520f0f]哇塞！你真是太厉害了[-]";
				TeachObj.TextShow.gameObject.SetActive(false);
				TeachObj.SetAnimShowText(3);
				TeachObj.AnimBg.gameObject.SetActive(false);
				TeachObj.Anim.gameObject.SetActive(false);
				TeachObj.SetMoveUISprite(CTools.getVector3(0, 700), CTools.getVector3(0, -700), 3000f, CTools.getVector3(0, 12), CTools.getVector3(0, -124), 3000f);
				GameTalkingData.getInstance().OnEvent("GameTeachStep", "TeachStep", "52");
			}
		}
		else if(GlobalGameDate.GameLevel == 12 && GlobalGameDate.TeachingSaveStep == 105)
		{
			if(GlobalGameDate.TeachingStep == 0 && mPlayType == 0)
			{
				isTeachPause = true;
				GlobalGameDate.IsInTeaching = true;
				GlobalGameDate.TeachingStep = 5;
				GameObject teachObj = gameGui.CreateGUIPrefabNoInList(105);
				TeachObj = teachObj.GetComponent<GameTileTeachControler>();
				TeachObj.TextShow.text = "[520f0f]呀！方块都堆这么高了！[-]";
				TeachObj.TextShow.gameObject.SetActive(false);
				TeachObj.SetAnimShowText(0);
				TeachObj.AnimBg.gameObject.SetActive(false);
				TeachObj.Anim.gameObject.SetActive(false);
				TeachObj.SetMoveUISprite(CTools.getVector3(0, 700), CTools.getVector3(0, -700), 3000f, CTools.getVector3(0, 450), CTools.getVector3(0, 10), 3000f);
				return;
			}
			else if(GlobalGameDate.TeachingStep == 25)
			{
				isTeachPause = true;
				GlobalGameDate.IsInTeaching = true;
				GlobalGameDate.TeachingStep = 30;
				TeachObj.gameObject.SetActive(true);
				TeachObj.TextShow.text = "[520f0f]点击[-][ff0000] 全屏分离[-][520f0f]技能按钮，释放技能![-]";
				TeachObj.PetAnim.gameObject.SetActive(false);
				TeachObj.TextShow.gameObject.SetActive(false);
				TeachObj.SetAnimShowText(2);
				TeachObj.AnimBg.gameObject.SetActive(false);
				TeachObj.Anim.gameObject.SetActive(false);
				TeachObj.setAnimMove(CTools.getVector3(-236, -226, 0), 350);
				TeachObj.SetMoveUISprite(CTools.getVector3(0, 700), CTools.getVector3(0, -700), 3000f, CTools.getVector3(0, -26), CTools.getVector3(0, -165), 3000f);
			}
			else if(GlobalGameDate.TeachingStep == 50)
			{
				isTeachPause = true;
				GlobalGameDate.IsInTeaching = true;
				GlobalGameDate.TeachingStep = 55;
				TeachObj.gameObject.SetActive(true);
				TeachObj.TextShow.text = "[520f0f]哇塞！你真是太厉害了[-]";
				TeachObj.TextShow.gameObject.SetActive(false);
				TeachObj.SetAnimShowText(3);
				TeachObj.AnimBg.gameObject.SetActive(false);
				TeachObj.Anim.gameObject.SetActive(false);
				TeachObj.SetMoveUISprite(CTools.getVector3(0, 700), CTools.getVector3(0, -700), 3000f, CTools.getVector3(0, 200), CTools.getVector3(0, -124), 3000f);
			}
		}
		else if(GlobalGameDate.GameLevel == 8 && GlobalGameDate.TeachingSaveStep == 120)
		{
			if(GlobalGameDate.TeachingStep == 0 && mPlayType == 0)
			{
				isTeachPause = true;
				GlobalGameDate.IsInTeaching = true;
				GlobalGameDate.TeachingStep = 5;
				GameObject teachObj = gameGui.CreateGUIPrefabNoInList(106);
				TeachObj = teachObj.GetComponent<GameTileTeachControler>();
				TeachObj.TextShow.text = "[520f0f]呀！方块都堆这么高了！[-]";
				TeachObj.TextShow.gameObject.SetActive(false);
				TeachObj.SetAnimShowText(0);
				TeachObj.AnimBg.gameObject.SetActive(false);
				TeachObj.Anim.gameObject.SetActive(false);
				TeachObj.SetMoveUISprite(CTools.getVector3(0, 700), CTools.getVector3(0, -700), 3000f, CTools.getVector3(0, 450), CTools.getVector3(0, 10), 3000f);
				return;
			}
			else if(GlobalGameDate.TeachingStep == 25)
			{
				isTeachPause = true;
				GlobalGameDate.IsInTeaching = true;
				GlobalGameDate.TeachingStep = 30;
				TeachObj.gameObject.SetActive(true);
				TeachObj.TextShow.text = "[520f0f]点击[-][ff0000] 全屏分离[-][520f0f]技能按钮，释放技能![-]";
				TeachObj.PetAnim.gameObject.SetActive(false);
				TeachObj.TextShow.gameObject.SetActive(false);
				TeachObj.SetAnimShowText(2);
				TeachObj.AnimBg.gameObject.SetActive(false);
				TeachObj.Anim.gameObject.SetActive(false);
				TeachObj.setAnimMove(CTools.getVector3(-236, -355, 0), 350);
				TeachObj.SetMoveUISprite(CTools.getVector3(0, 700), CTools.getVector3(0, -700), 3000f, CTools.getVector3(0, -152), CTools.getVector3(0, -288), 3000f);
			}
			else if(GlobalGameDate.TeachingStep == 50)
			{
				isTeachPause = true;
				GlobalGameDate.IsInTeaching = true;
				GlobalGameDate.TeachingStep = 55;
				TeachObj.gameObject.SetActive(true);
				TeachObj.TextShow.text = "[520f0f]哇塞！你真是太厉害了[-]";
				TeachObj.TextShow.gameObject.SetActive(false);
				TeachObj.SetAnimShowText(3);
				TeachObj.AnimBg.gameObject.SetActive(false);
				TeachObj.Anim.gameObject.SetActive(false);
				TeachObj.SetMoveUISprite(CTools.getVector3(0, 700), CTools.getVector3(0, -700), 3000f, CTools.getVector3(0, 200), CTools.getVector3(0, -124), 3000f);
			}
		}
		else if(GlobalGameDate.GameLevel == 6 && GlobalGameDate.TeachingSaveStep == 135)
		{
			if(GlobalGameDate.TeachingStep == 0 && mPlayType == 0)
			{
				isTeachPause = true;
				GlobalGameDate.IsInTeaching = true;
				GlobalGameDate.TeachingStep = 5;
				GameObject teachObj = gameGui.CreateGUIPrefabNoInList(107);
				TeachObj = teachObj.GetComponent<GameTileTeachControler>();
				TeachObj.TextShow.text = "[520f0f]呀！方块都堆这么高了！[-]";
				TeachObj.TextShow.gameObject.SetActive(false);
				TeachObj.SetAnimShowText(0);
				TeachObj.AnimBg.gameObject.SetActive(false);
				TeachObj.Anim.gameObject.SetActive(false);
				TeachObj.SetMoveUISprite(CTools.getVector3(0, 700), CTools.getVector3(0, -700), 3000f, CTools.getVector3(0, 450), CTools.getVector3(0, 10), 3000f);
				return;
			}
			else if(GlobalGameDate.TeachingStep == 25)
			{
				isTeachPause = true;
				GlobalGameDate.IsInTeaching = true;
				GlobalGameDate.TeachingStep = 30;
				TeachObj.gameObject.SetActive(true);
				TeachObj.TextShow.text = "[520f0f]点击[-][ff0000] 全屏分离[-][520f0f]技能按钮，释放技能![-]";
				TeachObj.PetAnim.gameObject.SetActive(false);
				TeachObj.TextShow.gameObject.SetActive(false);
				TeachObj.SetAnimShowText(2);
				TeachObj.AnimBg.gameObject.SetActive(false);
				TeachObj.Anim.gameObject.SetActive(false);
				TeachObj.setAnimMove(CTools.getVector3(-236, -495, 0), 350);
				TeachObj.SetMoveUISprite(CTools.getVector3(0, 700), CTools.getVector3(0, -700), 3000f, CTools.getVector3(0, -288), CTools.getVector3(0, -424), 3000f);
			}
			else if(GlobalGameDate.TeachingStep == 50)
			{
				isTeachPause = true;
				GlobalGameDate.IsInTeaching = true;
				GlobalGameDate.TeachingStep = 55;
				TeachObj.gameObject.SetActive(true);
				TeachObj.TextShow.text = "[520f0f]哇塞！你真是太厉害了[-]";
				TeachObj.TextShow.gameObject.SetActive(false);
				TeachObj.SetAnimShowText(3);
				TeachObj.AnimBg.gameObject.SetActive(false);
				TeachObj.Anim.gameObject.SetActive(false);
				TeachObj.SetMoveUISprite(CTools.getVector3(0, 700), CTools.getVector3(0, -700), 3000f, CTools.getVector3(0, 200), CTools.getVector3(0, -124), 3000f);
			}
		}
		else if(GlobalGameDate.GameLevel == 4 && GlobalGameDate.TeachingSaveStep == 8)
		{
			// Level 4 at save step 8. The post-landing hook turns step 35 into 40 and step 55 into
			// 60. The lock branch turns step 80 into 85 and re-centres the tile. Every branch here
			// sets isTeachPause.
			if(GlobalGameDate.TeachingStep == 0 && mPlayType == 0)
			{
				isTeachPause = true;
				GlobalGameDate.IsInTeaching = true;
				GlobalGameDate.TeachingStep = 5;
				GameObject teachObj = gameGui.CreateGUIPrefabNoInList(84);
				TeachObj = teachObj.GetComponent<GameTileTeachControler>();
				TeachObj.TextShow.text = "[520f0f]辛苦啦勇士！随着深入遗迹，会有越来越多[-][ff0000]新的挑战[-][520f0f]。[-]";
				TeachObj.TextShow.gameObject.SetActive(false);
				TeachObj.AnimBg.gameObject.SetActive(false);
				TeachObj.Anim.gameObject.SetActive(false);
				TeachObj.SetMoveUISprite(CTools.getVector3(0, 700), CTools.getVector3(0, -700), 3000f, CTools.getVector3(0, 437), CTools.getVector3(0, 44), 3000f);
				GameTalkingData.getInstance().OnEvent("GameTeachStep", "TeachStep", "22");
				return;
			}
			else if(GlobalGameDate.TeachingStep == 40)
			{
				GlobalGameDate.TeachingStep = 45;
				isTeachPause = true;
				TeachObj.TextShow.text = "[520f0f]下面的[-][ff0000]缺口[-][520f0f]和[-][ff0000]L[-][520f0f]好像哦！\n让我们把[-][ff0000]HOLD[-][520f0f]中[-][ff0000]L[-][520f0f]再[-][ff0000]取出来。[-]";
				// Step 40 closes the pet animation, reopens the background with argument 3, and
				// mirrors the pointer before moving it toward (250, 160).
				TeachObj.SetAnimBgCloseOpen(3);
				TeachObj.SetAnimPetClose();
				TeachObj.Anim.gameObject.SetActive(true);
				TeachObj.Anim.transform.localPosition = CTools.getVector3(0,0,0);
				TeachObj.Anim.transform.localRotation = Quaternion.Euler(CTools.getVector3(0, 180, 0));
				TeachObj.setAnimMove(CTools.getVector3(250, 160), 350);
				TeachObj.SetMoveUISprite(CTools.getVector3(0, 700), CTools.getVector3(0, -700), 3000f, CTools.getVector3(0, 437), CTools.getVector3(0, 44), 3000f);
				GameTalkingData.getInstance().OnEvent("GameTeachStep", "TeachStep", "25");
				return;
			}
			else if(GlobalGameDate.TeachingStep == 60)
			{
				GlobalGameDate.TeachingStep = 65;
				isTeachPause = true;
				TeachObj.TextShow.text = "[520f0f]干得好，我们再次利用[-][ff0000]HOLD[-][520f0f]达成了[-][ff0000]“三行消”[-][520f0f]。[-]";
				TeachObj.SetAnimShowText(4);
				TeachObj.AnimBg.gameObject.SetActive(true);
				TeachObj.AnimBg.setPressState();
				TeachObj.PetAnim.gameObject.SetActive(true);
				TeachObj.PetAnim.setPressState();
				TeachObj.SetMoveUISprite(1500f, CTools.getVector3(0, 450), CTools.getVector3(0, 10), 1500f);
				TeachObj.Anim.gameObject.SetActive(false);
				TeachObj.AnimPress.gameObject.SetActive(true);
				return;
			}
			else if(GlobalGameDate.TeachingStep == 85)
			{
				isTeachPause = true;
				GlobalGameDate.IsInTeaching = true;
				GlobalGameDate.TeachingStep = 90;
				TeachObj.gameObject.SetActive(true);
				TeachObj.TextShow.text = "[520f0f]试试看:~~~\n[-][ff0000]先将I方块从HOLD中取出[-]。";
				TeachObj.SetAnimShowText(5);
				TeachObj.PetAnim.gameObject.SetActive(true);
				TeachObj.TextShow.gameObject.SetActive(false);
				TeachObj.AnimBg.gameObject.SetActive(false);
				TeachObj.Anim.gameObject.SetActive(false);
				TeachObj.SetMoveUISprite(CTools.getVector3(0, 700), CTools.getVector3(0, -700), 3000f, CTools.getVector3(0, 450), CTools.getVector3(0, -450), 3000f);
				return;
			}

		}
		else if(GlobalGameDate.GameLevel == 11 && GlobalGameDate.TeachingSaveStep == 85)
		{
			// Levels 11, 14, 18, 24, 28 and 33 share one two-screen flow that differs only in
			// prefab index and analytics label. Step 0 goes to 5, and step 35, entered from 30 by
			// the post-landing hook, goes to 40.
			if(GlobalGameDate.TeachingStep == 0 && mPlayType == 0)
			{
				isTeachPause = true;
				GlobalGameDate.IsInTeaching = true;
				GlobalGameDate.TeachingStep = 5;
				GameObject teachObj = gameGui.CreateGUIPrefabNoInList(95);
				TeachObj = teachObj.GetComponent<GameTileTeachControler>();
				TeachObj.AnimBg.gameObject.SetActive(false);
				TeachObj.Anim.gameObject.SetActive(false);
				TeachObj.SetMoveUISprite(CTools.getVector3(0, 700), CTools.getVector3(0, -700), 3000f, CTools.getVector3(0, 500), CTools.getVector3(0, 240), 3000f);
				GameTalkingData.getInstance().OnEvent("GameTeachStep", "TeachStep", "46");
				return;
			}
			else if(GlobalGameDate.TeachingStep == 35)
			{
				isTeachPause = true;
				GlobalGameDate.TeachingStep = 40;
				TeachObj.AnimBg.gameObject.SetActive(false);
				TeachObj.Anim.gameObject.SetActive(false);
				TeachObj.SetMoveUISprite(CTools.getVector3(0, 700), CTools.getVector3(0, -700), 3000f, CTools.getVector3(0, 500), CTools.getVector3(0, -520), 3000f);
				GameTalkingData.getInstance().OnEvent("GameTeachStep", "TeachStep", "47");
				return;
			}
		}
		else if(GlobalGameDate.GameLevel == 14 && GlobalGameDate.TeachingSaveStep == 100)
		{
			if(GlobalGameDate.TeachingStep == 0 && mPlayType == 0)
			{
				isTeachPause = true;
				GlobalGameDate.IsInTeaching = true;
				GlobalGameDate.TeachingStep = 5;
				GameObject teachObj = gameGui.CreateGUIPrefabNoInList(100);
				TeachObj = teachObj.GetComponent<GameTileTeachControler>();
				TeachObj.AnimBg.gameObject.SetActive(false);
				TeachObj.Anim.gameObject.SetActive(false);
				TeachObj.SetMoveUISprite(CTools.getVector3(0, 700), CTools.getVector3(0, -700), 3000f, CTools.getVector3(0, 500), CTools.getVector3(0, 240), 3000f);
				return;
			}
			else if(GlobalGameDate.TeachingStep == 35)
			{
				isTeachPause = true;
				GlobalGameDate.TeachingStep = 40;
				TeachObj.AnimBg.gameObject.SetActive(false);
				TeachObj.Anim.gameObject.SetActive(false);
				TeachObj.SetMoveUISprite(CTools.getVector3(0, 700), CTools.getVector3(0, -700), 3000f, CTools.getVector3(0, 500), CTools.getVector3(0, -520), 3000f);
				return;
			}
		}
		else if(GlobalGameDate.GameLevel == 18 && GlobalGameDate.TeachingSaveStep == 110)
		{
			if(GlobalGameDate.TeachingStep == 0 && mPlayType == 0)
			{
				isTeachPause = true;
				GlobalGameDate.IsInTeaching = true;
				GlobalGameDate.TeachingStep = 5;
				GameObject teachObj = gameGui.CreateGUIPrefabNoInList(101);
				TeachObj = teachObj.GetComponent<GameTileTeachControler>();
				TeachObj.AnimBg.gameObject.SetActive(false);
				TeachObj.Anim.gameObject.SetActive(false);
				TeachObj.SetMoveUISprite(CTools.getVector3(0, 700), CTools.getVector3(0, -700), 3000f, CTools.getVector3(0, 500), CTools.getVector3(0, 240), 3000f);
				return;
			}
			else if(GlobalGameDate.TeachingStep == 35)
			{
				isTeachPause = true;
				GlobalGameDate.TeachingStep = 40;
				TeachObj.AnimBg.gameObject.SetActive(false);
				TeachObj.Anim.gameObject.SetActive(false);
				TeachObj.SetMoveUISprite(CTools.getVector3(0, 700), CTools.getVector3(0, -700), 3000f, CTools.getVector3(0, 500), CTools.getVector3(0, -520), 3000f);
				return;
			}
		}
		else if(GlobalGameDate.GameLevel == 24 && GlobalGameDate.TeachingSaveStep == 130)
		{
			if(GlobalGameDate.TeachingStep == 0 && mPlayType == 0)
			{
				isTeachPause = true;
				GlobalGameDate.IsInTeaching = true;
				GlobalGameDate.TeachingStep = 5;
				GameObject teachObj = gameGui.CreateGUIPrefabNoInList(102);
				TeachObj = teachObj.GetComponent<GameTileTeachControler>();
				TeachObj.AnimBg.gameObject.SetActive(false);
				TeachObj.Anim.gameObject.SetActive(false);
				TeachObj.SetMoveUISprite(CTools.getVector3(0, 700), CTools.getVector3(0, -700), 3000f, CTools.getVector3(0, 500), CTools.getVector3(0, 240), 3000f);
				return;
			}
			else if(GlobalGameDate.TeachingStep == 35)
			{
				isTeachPause = true;
				GlobalGameDate.TeachingStep = 40;
				TeachObj.AnimBg.gameObject.SetActive(false);
				TeachObj.Anim.gameObject.SetActive(false);
				TeachObj.SetMoveUISprite(CTools.getVector3(0, 700), CTools.getVector3(0, -700), 3000f, CTools.getVector3(0, 500), CTools.getVector3(0, -520), 3000f);
				return;
			}
		}
		else if(GlobalGameDate.GameLevel == 28 && GlobalGameDate.TeachingSaveStep == 140)
		{
			if(GlobalGameDate.TeachingStep == 0 && mPlayType == 0)
			{
				isTeachPause = true;
				GlobalGameDate.IsInTeaching = true;
				GlobalGameDate.TeachingStep = 5;
				GameObject teachObj = gameGui.CreateGUIPrefabNoInList(103);
				TeachObj = teachObj.GetComponent<GameTileTeachControler>();
				TeachObj.AnimBg.gameObject.SetActive(false);
				TeachObj.Anim.gameObject.SetActive(false);
				TeachObj.SetMoveUISprite(CTools.getVector3(0, 700), CTools.getVector3(0, -700), 3000f, CTools.getVector3(0, 500), CTools.getVector3(0, 240), 3000f);
				return;
			}
			else if(GlobalGameDate.TeachingStep == 35)
			{
				isTeachPause = true;
				GlobalGameDate.TeachingStep = 40;
				TeachObj.AnimBg.gameObject.SetActive(false);
				TeachObj.Anim.gameObject.SetActive(false);
				TeachObj.SetMoveUISprite(CTools.getVector3(0, 700), CTools.getVector3(0, -700), 3000f, CTools.getVector3(0, 500), CTools.getVector3(0, -520), 3000f);
				return;
			}
		}
		else if(GlobalGameDate.GameLevel == 33 && GlobalGameDate.TeachingSaveStep == 150)
		{
			if(GlobalGameDate.TeachingStep == 0 && mPlayType == 0)
			{
				isTeachPause = true;
				GlobalGameDate.IsInTeaching = true;
				GlobalGameDate.TeachingStep = 5;
				GameObject teachObj = gameGui.CreateGUIPrefabNoInList(104);
				TeachObj = teachObj.GetComponent<GameTileTeachControler>();
				TeachObj.AnimBg.gameObject.SetActive(false);
				TeachObj.Anim.gameObject.SetActive(false);
				TeachObj.SetMoveUISprite(CTools.getVector3(0, 700), CTools.getVector3(0, -700), 3000f, CTools.getVector3(0, 500), CTools.getVector3(0, 240), 3000f);
				return;
			}
			else if(GlobalGameDate.TeachingStep == 35)
			{
				isTeachPause = true;
				GlobalGameDate.TeachingStep = 40;
				TeachObj.AnimBg.gameObject.SetActive(false);
				TeachObj.Anim.gameObject.SetActive(false);
				TeachObj.SetMoveUISprite(CTools.getVector3(0, 700), CTools.getVector3(0, -700), 3000f, CTools.getVector3(0, 500), CTools.getVector3(0, -520), 3000f);
				return;
			}
		}
		else if(GlobalGameDate.GameLevel == 23 && GlobalGameDate.TeachingSaveStep == 125)
		{
			// Levels 23 and 31 each show one intro screen at step 0 and then wait at step 5.
			if(GlobalGameDate.TeachingStep == 0 && mPlayType == 0)
			{
				isTeachPause = true;
				GlobalGameDate.IsInTeaching = true;
				GlobalGameDate.TeachingStep = 5;
				GameObject teachObj = gameGui.CreateGUIPrefabNoInList(91);
				TeachObj = teachObj.GetComponent<GameTileTeachControler>();
				TeachObj.TextShow.text = "[520f0f]这是什么？难道这就是传说中的[-][ff0000]……特……殊……方……块[-][520f0f]？[-]";
				TeachObj.TextShow.gameObject.SetActive(false);
				TeachObj.AnimBg.gameObject.SetActive(false);
				TeachObj.Anim.gameObject.SetActive(false);
				TeachObj.SetMoveUISprite(CTools.getVector3(0, 1550), CTools.getVector3(0, -700), 3000f, CTools.getVector3(0, 550), CTools.getVector3(0, 300), 3000f);
				return;
			}
		}
		else if(GlobalGameDate.GameLevel == 31 && GlobalGameDate.TeachingSaveStep == 145)
		{
			if(GlobalGameDate.TeachingStep == 0 && mPlayType == 0)
			{
				isTeachPause = true;
				GlobalGameDate.IsInTeaching = true;
				GlobalGameDate.TeachingStep = 5;
				GameObject teachObj = gameGui.CreateGUIPrefabNoInList(92);
				TeachObj = teachObj.GetComponent<GameTileTeachControler>();
				TeachObj.TextShow.text = "[520f0f]勇士，我特地来提醒你！\n你已经到了非常特殊的天空成区域。[-]";
				TeachObj.TextShow.gameObject.SetActive(false);
				TeachObj.SetAnimShowText(0);
				TeachObj.AnimBg.gameObject.SetActive(false);
				TeachObj.Anim.gameObject.SetActive(false);
				TeachObj.SetMoveUISprite(CTools.getVector3(0, 700), CTools.getVector3(0, -700), 3000f, CTools.getVector3(0, 500), CTools.getVector3(0, 60), 3000f);
				return;
			}
		}
		else if(GlobalGameDate.GameLevel == 38 && GlobalGameDate.TeachingSaveStep == 155 && GlobalGameDate.TeachingStep == 0 && mPlayType == 0)
		{
			isTeachPause = true;
			GlobalGameDate.IsInTeaching = true;
			GlobalGameDate.TeachingStep = 5;
			GameObject teachObj = gameGui.CreateGUIPrefabNoInList(93);
			TeachObj = teachObj.GetComponent<GameTileTeachControler>();
			TeachObj.TextShow.text = "[520f0f]这一关是[-][ff0000]超快速度[-][520f0f]的关卡。[-]";
			TeachObj.TextShow.gameObject.SetActive(false);
			TeachObj.AnimBg.gameObject.SetActive(false);
			TeachObj.Anim.gameObject.SetActive(false);
			TeachObj.SetMoveUISprite(CTools.getVector3(0, 700), CTools.getVector3(0, -700), 3000f, CTools.getVector3(0, 500), CTools.getVector3(0, 60), 3000f);
			return;
		}
		// Tutorial pause gate. Gameplay below runs unless the tutorial is both active and paused.
		// Steps above that advanced without returning reach this check in the same call.
		if(GlobalGameDate.IsInTeaching && isTeachPause) return;
		#region 游戏结束，分数显示
		// While mIsGameOver is between 2 and 7, ShowTouchPressTime counts up. Every 2 seconds in
		// which the press prompt is hidden, the prompt is shown and the timer restarts.
		if(mIsGameOver >= 2 && mIsGameOver < 8)
		{
			ShowTouchPressTime += Time.deltaTime;
			if(ShowTouchPressTime >= 2f && !ShowTouchPress.gameObject.activeSelf)
			{
				Debug.Log("ShowTouchPressTime:" + ShowTouchPressTime);
				ShowTouchPressTime = 0;
				ShowTouchPress.gameObject.SetActive(true);
				ShowTouchPress.setPressState();
			}
		}

		// Countdown animation. A positive ShowTime starts it, and it drains the remaining time or
		// step display to zero over 2 seconds. StartTimeShowTime is the elapsed part, and the rest
		// of the display uses (2 - elapsed) / 2 as the remaining share.
		if(ShowTime > 0)
		{
			ShowTime += Time.deltaTime;
			StartTimeShowIndex += Time.deltaTime;
			StartTimeShowTime += Time.deltaTime;
			// When the 2 seconds are up, the elapsed time is clamped to 2, which makes every
			// computed value exactly 0. ShowTime is turned off and mIsGameOver becomes 2, which
			// starts the batched release handled further down.
			if(StartTimeShowTime >= 2f)
			{
				StartTimeShowTime = 2f;
				ShowTime = 0;
				mIsGameOver = 2;
				if(StartShowType == 0)
				{
					// With GameOverParameter 120 and mGameTime 30, 90 seconds remain. At elapsed 1
					// the shown value is (2 - 1) * 90 / 2 = 45.
					StartTimeShowParameter = (2f - StartTimeShowTime) * ((float)gameManager.GameOverParameter - (float)gameManager.mGameTime) / 2f;
					int hourS = (int)StartTimeShowParameter;
					int num = hourS / 60;
					int yushu = hourS % 60;
					// The shown seconds are split into minutes and seconds. 150 gives num 2 and
					// yushu 30. The two CTools.getNumString strings are joined and parsed back
					// into one int for the digit display.
					OverTime.HpNumber = (int.Parse(CTools.getNumString(num.ToString(), 1) + CTools.getNumString(yushu.ToString(), 2)));
					OverTime.SetLength = 3;
					OverTime.Init();
					
					StartTime.HpNumber = (int.Parse(CTools.getNumString(num.ToString(), 1) + CTools.getNumString(yushu.ToString(), 2)));
					StartTime.SetLength = 3;
					StartTime.Init();
					
					// The slider is set to the shown share of GameOverParameter. For example, 45
					// of 120 gives 0.375.
					float curScaleX = StartTimeShowParameter / gameManager.GameOverParameter;
					
					GameTimeSprite.value = curScaleX;
				}
				else if(StartShowType == 1)
				{
					
					StartTimeShowParameter = (2f - StartTimeShowTime) * ((float)gameManager.GameOverParameter - (int)gameManager.mGameStep) / 2f;
					
					OverTime.HpNumber = ((int)StartTimeShowParameter);
					OverTime.SetLength = 3;
					OverTime.Init();
					
					StartTime.HpNumber = ((int)StartTimeShowParameter);
					StartTime.SetLength = 3;
					StartTime.Init();
					
					float curScaleX = StartTimeShowParameter / gameManager.GameOverParameter;
					
					GameTimeSprite.value = curScaleX;
				}
				// The timer-style display is destroyed once the drain ends. The return keeps the
				// rest of this call from acting on the new mIsGameOver 2.
				if(OverTime != null) {
					Destroy(OverTime.gameObject);
				}
				return;
			}

			// Mid-animation frame. It uses the same formulas as the final frame with the unclamped
			// elapsed time, so the display shrinks smoothly toward zero.
			if(StartShowType == 0)
			{
				StartTimeShowParameter = (2f - StartTimeShowTime) * ((float)gameManager.GameOverParameter - (float)gameManager.mGameTime) / 2f;
				int hourS = (int)StartTimeShowParameter;
				int num = hourS / 60;
				int yushu = hourS % 60;
				OverTime.HpNumber = (int.Parse(CTools.getNumString(num.ToString(), 1) + CTools.getNumString(yushu.ToString(), 2)));
				OverTime.SetLength = 3;
				OverTime.Init();
				
				StartTime.HpNumber = (int.Parse(CTools.getNumString(num.ToString(), 1) + CTools.getNumString(yushu.ToString(), 2)));
				StartTime.SetLength = 3;
				StartTime.Init();

				float curScaleX = StartTimeShowParameter / gameManager.GameOverParameter;
				
				GameTimeSprite.value = curScaleX;
			}
			else if(StartShowType == 1)
			{

				// Step-limited rounds use mGameStep instead of time and show the value as a plain
				// integer, without splitting it into minutes and seconds.
				StartTimeShowParameter = (2f - StartTimeShowTime) * ((float)gameManager.GameOverParameter - (int)gameManager.mGameStep) / 2f;

				OverTime.HpNumber = ((int)StartTimeShowParameter);
				OverTime.SetLength = 3;
				OverTime.Init();

				StartTime.HpNumber = ((int)StartTimeShowParameter);
				StartTime.SetLength = 3;
				StartTime.Init();
				
				float curScaleX = StartTimeShowParameter / gameManager.GameOverParameter;
				
				GameTimeSprite.value = curScaleX;
			}
			
		}

		// ShowTimeIce grows on every call that gets past the tutorial and pause gates.
		ShowTimeIce += Time.deltaTime;
		#endregion
		#region 移动方块
		// UpDatePath advances the current tile along its path. While MovePath is still set,
		// nothing past this point runs, so no locking or line removal happens mid-path.
		mCurrentTile.UpDatePath();
		if(mCurrentTile.MovePath)
		{
			return;
		}
		#endregion
		
		// UpdateVidioSkill runs once per call after the tile has stopped following a path.
		UpdateVidioSkill();
		#region 游戏结束
		// Entry of the end-of-round sequence, mIsGameOver 1. It waits while m_TimeOutObjShow is
		// set. It hides the tile, the YuShe preview, crazy-mode objects, height markers and the
		// time warning.
		if(mIsGameOver == 1 && !m_TimeOutObjShow)
		{
			if(GlobalGameDate.GameMode != 2 && GlobalGameDate.GameMode != 3)
			{
				// Outside modes 2 and 3 the goods counters are refreshed. Index 0 shows
				// GameMoneyGood[0]. Indexes 1 and 2 are overwritten with GameTimeGood[i - 1], plus
				// 1 when GoodTimeCanShow allows it, so a stored 3 shows as 4. Every shop button is
				// then disabled and its animation set to press frame 3.
				for(int i = 0;i<GoodMoneyNum.Length;i++)
				{
					GoodMoneyNum[i].HpNumber = ((int)GlobalGameDate.GameMoneyGood[i]);
					GoodMoneyNum[i].Init();

					if(i >= 1 && i <= 2)
					{
						GoodMoneyNum[i].HpNumber = ((int)GlobalGameDate.GameTimeGood[i - 1]);
						GoodMoneyNum[i].Init();
						if(GoodTimeCanShow[i - 1])
						{
							GoodMoneyNum[i].HpNumber = 1 + (int)GlobalGameDate.GameTimeGood[i - 1];
							GoodMoneyNum[i].Init();
						}
					}
					CheckTimeGoodsNumShow(i, false);
					GoodButtonAnim[i].setPressArrayState(GoodButtonAnim[i].anim_pressArray[3]);
					CTools.SetButtonCanOnClick(ShopButton[i], false);
				}
			}

			mCurrentTile.SetTileVisible(false);
			ClearYushe();
			if(CrazyModeObj != null)
			{
				Destroy(CrazyModeObj.gameObject);
			}
			SetCrazyAnimVisiblefalse();
			if(ClearHeightMObj != null)
			{
				for(int i = 0;i < ClearHeightMObj.Length;i++)
				{
					if(ClearHeightMObj[i] != null)
					{
						ClearHeightMObj[i].SetActive(false);
					}
				}
			}
			if(GameTimeWarnObj != null)
			{
				GameTimeWarnObj.gameObject.SetActive(false);
			}
			// The show-time phase (-2) starts only after any combo text has finished. An active
			// ComboFont sends the sequence to -5 to wait.
			if(ComboFont == null || (ComboFont != null && !ComboFont.gameObject.activeSelf))
			{
				mIsGameOver = -2;
				CreatShowTime();
			}
			else
			{
				mIsGameOver = -5;
			}
		}
		else if(mIsGameOver == -5)
		{
			// State -5 waits until ComboFont is no longer active, then calls CreatShowTime and
			// moves to -2. It returns every call, so no tile logic runs meanwhile.
			if(ComboFont != null && !ComboFont.gameObject.activeSelf)
			{
				mIsGameOver = -2;
				CreatShowTime();
			}
			return;
		}
		else if(mIsGameOver == -2)
		{
			// State -2 is the show-time phase. While HappyTimeOver is 1, one random block from
			// HappyTimeList is used up every 0.05 seconds.
			mCurrentTile.SetTileVisible(false);
			ClearYushe();
			if(HappyTimeOver == 1)
			{
				if(HappyTimeList.Count > 0)
				{
					HappyTimeTime -= Time.deltaTime;
					if(HappyTimeTime <= 0)
					{
						HappyTimeTime = 0.05f;
						int index = UnityEngine.Random.Range(0, HappyTimeList.Count);


						// Each block used adds 2 seconds of game time in time-limited rounds, or
						// one step in step-limited rounds, so the remaining display shrinks. With
						// GameOverParameter 60 and mGameTime 50, one block makes it 52 and the
						// display shows 8. Negative results are clamped to 0.
						if(gameManager.GameOverType == 1)
						{
							gameManager.mGameTime += 2f;
							StartTimeShowParameter = (float)gameManager.GameOverParameter - (float)gameManager.mGameTime;
							if(StartTimeShowParameter <= 0)
							{
								StartTimeShowParameter = 0;
							}
						}
						else if(gameManager.GameOverType == 2)
						{
							gameManager.mGameStep ++;
							StartTimeShowParameter = (float)gameManager.GameOverParameter - (int)gameManager.mGameStep;
							if(StartTimeShowParameter <= 0)
							{
								StartTimeShowParameter = 0;
							}
						}
						
						StartTime.HpNumber = ((int)StartTimeShowParameter);
						StartTime.SetLength = 3;
						StartTime.Init();
						
						float curScaleX = StartTimeShowParameter / gameManager.GameOverParameter;
						
						GameTimeSprite.value = curScaleX;

						// The flying block starts below the court at x = slider value * 450, so a
						// slider at 0.4 launches from x 180. It curves toward the chosen block's
						// position shifted by 23 units. The curve height is random between 100 and
						// 500.
						float moveWidth = GameTimeSprite.value * 450;
						GameObject obj = CTools.CreatObj(FlyBlock, moveWidth, -1300f, 0, PaintParent);
						MoveObject mObj = obj.GetComponent<MoveObject>();
						mObj.isMove = true;
						mObj.CurveHeight = UnityEngine.Random.Range(100f , 500f);
						mObj.MoveType = HappyTimeList[index].GetOffsetX();
						mObj.MoveParameter = HappyTimeList[index].GetOffsetY();
						mObj.SetVector(CTools.getVector3(HappyTimeList[index].CurPosX + 23f, HappyTimeList[index].CurPosY - 23f));

						// Removing the block from HappyTimeList means each one is used once. When
						// the list is empty, the counter and slider stay at 0.
						HappyTimeList.Remove(HappyTimeList[index]);
						HappyTimeBlockCount ++;
					}
				}
				else
				{
					StartTime.HpNumber = 0;
					StartTime.SetLength = 3;
					StartTime.Init();
					
					GameTimeSprite.value = 0;
				}
			}
			else if(HappyTimeOver == 2)
			{
				// HappyTimeOver 2 ends the show-time phase and resets the interval timer to 0. The
				// next state (-3) then removes its first row on the next call.
				HappyTimeOver = 0;
				HappyTimeTime = 0f;
				mIsGameOver = -3;
			}
			return;
		}
		else if(mIsGameOver == -3)
		{
			// State -3 clears the stack one row every 0.3 seconds. It scores each row as a
			// single-line clear, with combo text and sound, until the court is empty.
			HappyTimeTime -= Time.deltaTime;
			if(HappyTimeTime <= 0)
			{
				HappyTimeTime = 0.3f;

				int heightIndex = mCourt.CheckCourtMaxHeight();
				int num = 0;
				int score = 0;
				// A positive heightIndex means blocks remain. The row at COURT_HEIGHT -
				// heightIndex is removed, and num, the same value, also places the score popup
				// vertically.
				if(heightIndex > 0)
				{
					num = Court.COURT_HEIGHT - heightIndex;
					int[] eliminated = mCourt.eliminateRows(Court.COURT_HEIGHT - heightIndex, 1, this, true);
					CreatRomoveAnim(eliminated[2] - 46);
					// A pending BlockType_Jiabei doubles its value as the score multiplier and is
					// used up by this one row.
					if(BlockType_Jiabei > 0)
					{
						int lineScore = countScore(1, 1, BlockType_Jiabei * 2);
						BlockType_Jiabei = 0;
						score += lineScore;
					}
					else
					{
						int lineScore = countScore(1, 1, 1);
						score += lineScore;
					}

					// The first seven removals in a run play clips 3 to 9 in order, taken from
					// GameRemoveSoundIndex. From the eighth on, EffectIndex picks its next value
					// at random from the follow-up table for the current value, and clip 3 +
					// EffectIndex plays. The run always enters this table from 0, because the else
					// branch resets EffectIndex to 0.
					if(GameRemoveSoundIndex >= 7)
					{
						switch (EffectIndex) {
						case 0:
						case 7:
							EffectIndex = NextEffectIndex[UnityEngine.Random.Range(0, NextEffectIndex.Length)];
							break;
						case 5:
							EffectIndex = NextEffectIndex1[UnityEngine.Random.Range(0, NextEffectIndex1.Length)];
							break;
						case 4:
							EffectIndex = NextEffectIndex2[UnityEngine.Random.Range(0, NextEffectIndex2.Length)];
							break;
						case 1:
							EffectIndex = NextEffectIndex3[UnityEngine.Random.Range(0, NextEffectIndex3.Length)];
							break;
						case 3:
							EffectIndex = NextEffectIndex4[UnityEngine.Random.Range(0, NextEffectIndex4.Length)];
							break;
						default:
							break;
						}
						gameGui.gameMusicContronler.PlaySpecialSoundNow(2, 3 + EffectIndex);
					}
					else
					{
						EffectIndex = 0;
						gameGui.gameMusicContronler.PlaySpecialSoundNow(2, 3 + GameRemoveSoundIndex);
					}
					GameRemoveSoundIndex ++;
					if(GlobalGameDate.GameMode != 2 && GlobalGameDate.GameMode != 3)
					{
						// Outside modes 2 and 3 each row removed here counts as a combo step.
						// Combo text appears from the second on, showing ComboFontIndex - 1.
						ComboFontIndex++;
						if(ComboFontIndex >= 2)
						{
							CreatComboScore(ComboFontIndex - 1);
							// On every fourth combo step the selected pet plays its first press
							// animation, unless it is already in anim_normal1. GameUsePet is
							// 1-based, so pet 1 uses PetsAim[0].
							if(ComboFontIndex % 4 == 0 && (int)GlobalGameDate.GameUsePet > 0 && PetsAim[(int)GlobalGameDate.GameUsePet - 1].curAnimName != PetsAim[(int)GlobalGameDate.GameUsePet - 1].anim_normal1)
							{
								PetsAim[(int)GlobalGameDate.GameUsePet - 1].setPressArrayState(PetsAim[(int)GlobalGameDate.GameUsePet - 1].anim_pressArray[0]);
							}
						}
					}
					mDeLine += 1;
					GlobalGameDate.Count_Line ++;
					CreatNormalScore(ScoreLength.gameObject.transform, 230f, -num * Court.BLOCK_HEIGHT, score);
					// With Game_Operation 1, each row counts once toward task 6.
					if(GlobalGameDate.Game_Operation == 1)
					{
						GlobalGameDate.TaskCount(6, 1);
					}
				}
				else
				{
					// An empty court ends this phase. mIsGameOver 8 and mPlayType 2 send control
					// through the settle-and-resolve path, which finishes the round.
					mIsGameOver = 8;
					mPlayType = 2;
					HappyTimeTime = 0;
				}
			}

		}
		else if(mIsGameOver == 2)
		{
			// State 2 takes the next batch of at most 9 BuySkill objects. With 20 left it takes 9,
			// leaves 11 and goes to 3. When 9 or fewer remain it takes them all and goes to 4 to
			// mark the last batch.
			mIsGameOver = 3;
			if(mIsGameOverBlockCount > 9)
			{
				mIsGameOverBlock = 9;
				mIsGameOverBlockCount -= 9;
			}
			else
			{
				mIsGameOver = 4;
				mIsGameOverBlock = mIsGameOverBlockCount;
				mIsGameOverBlockCount = 0;
			}
		}
		else if(mIsGameOver == 3 || mIsGameOver == 4)
		{
			// The outer loop runs mIsGameOverCurBlockIndex + 1 times. Each pass releases the
			// current batch at speed 1000, starting at mIsGameOverBlockIndex * 9. Every pass but
			// the last takes another batch with the same 9-at-a-time rule.
			for(int i = mIsGameOverCurBlockIndex + 1, k = 0;k < i;k++)
			{
				for(int j = 0;j < mIsGameOverBlock;j++)
				{
					BuySkill[j + mIsGameOverBlockIndex * 9].IsCanMove = true;
					BuySkill[j + mIsGameOverBlockIndex * 9].SetMoveSpeed(1000f);
				}
				mIsGameOverBlockIndex ++;
				if(k < i - 1)
				{
					if(mIsGameOverBlockCount > 9)
					{
						mIsGameOverBlock = 9;
						mIsGameOverBlockCount -= 9;
					}
					else
					{
						mIsGameOver = 4;
						mIsGameOverBlock = mIsGameOverBlockCount;
						mIsGameOverBlockCount = 0;
					}
				}
			}
			// A final batch goes to 6. Otherwise 5, which the resolve path turns back into 2 to
			// take the next batch. With 20 objects and one pass per call, 0-8, 9-17 and 18-19 go
			// out in three rounds.
			if(mIsGameOver == 4)
			{
				mIsGameOver = 6;
			}
			else
			{
				mIsGameOver = 5;
			}
		}
		#endregion
		// mPlayType -3 follows a paid skill. When PaySkillIndex is 0, the current tile is raised
		// one row at a time until CheckPushOnCourt accepts its position. PaySkillOver is then set,
		// and the next game-over check clears the top rows instead of ending the round.
		if(mPlayType == -3)
		{
			mPlayType = 2;
			if(PaySkillIndex == 0)
			{
				int xx = mCurrentTile.getOffsetX();
				int yy = mCurrentTile.getOffsetY();
				while(!mCurrentTile.CheckPushOnCourt(mCourt, mCurrentTile.getMatrix(), xx, yy))
				{
					yy--;
				}
				mCurrentTile.setOffset(xx, yy);
				PaySkillIndex = 0;
				PaySkillOver = true;
			}
		}
		else if(mPlayType == -2)
		{
			// mPlayType -2 only forwards to the settle state 2.
			mPlayType = 2;
		}
		else if(mPlayType == 2)
		{
			// State 2 waits until UpdateTimes is 0, the court is still, the tile is neither on a
			// path nor moving, and mCourt.CheckBlockIsCheck() holds. Then the court list is
			// flushed and resolving starts.
			if(UpdateTimes == 0 && !mCourt.CheckBlockIsMove() && !mCurrentTile.MovePath && !mCurrentTile.CheckBlockIsMove() && mCourt.CheckBlockIsCheck())
			{
				mCourt.DestroyList();
				mPlayType = 1;

				// After settling, the court may be fed new rows, 6 - i where i is the measured
				// height. During the end-of-round sequence this happens only in crazy mode when i
				// < 6 and the stack is below 18. Otherwise initial level blocks come first, then
				// crazy-mode rows with a stack limit of 12.
				if(mIsGameOver >= 2)
				{
					if(GameCurMode == 2 && mIsGameOver < 8)
					{
						int i = mCourt.CheckCrazyModeMaxHeight();
						int jjk = mCourt.CheckCourtMaxHeight();
						if(i < 6 && jjk < 18)
						{
							mCourt.SetCrazyMode(Block, PaintParent, 6 - i, 800f, randnull, this);
						}
					}
				}
				else if(gameManager.InitStart && gameManager.InitCanMove)
				{
					int i = mCourt.CheckCourtMaxHeight();
					if(i < 6)
					{
						// InitIndex advances by the missing rows, capped at
						// gameManager.InitBlockLength. With InitIndex 10, length 12 and height 2
						// it would reach 14, so it is capped at 12, InitCanMove is cleared, and
						// only 2 rows are passed.
						int oldInitIndex = InitIndex;
						InitIndex += 6 - i;
						if(InitIndex >= gameManager.InitBlockLength)
						{
							InitIndex = gameManager.InitBlockLength;
							gameManager.InitCanMove = false;
						}
						mCourt.SetInitCanMove(PaintParent, InitIndex - oldInitIndex, TempBlock, InitIndex, 800f, this);
					}
				}
				else if(GameCurMode == 2)
				{
					int i = mCourt.CheckCrazyModeMaxHeight();
					int jjk = mCourt.CheckCourtMaxHeight();
					if(i < 6 && jjk < 12)
					{
						mCourt.SetCrazyMode(Block, PaintParent, 6 - i, 800f, -1, this);
					}
				}
			}
		}
		else if(mPlayType == 1)
		{
			// mPlayType 1 resolves a landing. Blocks fall, lines are removed in a loop until none
			// remain, and then the round is checked, rewards are given and the next tile spawns.
			GameTime += Time.deltaTime;
			// While BlockTile.m_NotMove is set and UpdateTimes is non-zero, resolution waits.
			// GameTime keeps growing during the wait.
			if(BlockTile.m_NotMove && UpdateTimes != 0)
			{
				return;
			}
			// UpdateDaoju can hold the whole resolve step. When it returns true, GameTime is not
			// reset.
			if(UpdateDaoju()) return;
			GameTime = 0;
			// Floating blocks are dropped only in GameCurMode 1 or higher or while CurMode is set.
			// Otherwise mIsCheck keeps its previous value.
			if(GameCurMode >= 1 || CurMode)
				mIsCheck = moveDownAllTile();

			if(!mIsCheck && !mCourt.CheckBlockIsMove() && !mCurrentTile.MovePath && !mCurrentTile.CheckBlockIsMove() && mCourt.CheckBlockIsCheck())
			{
				CurMode = false;
				// Read entries of removeLines: [0] is the number of lines removed, [2], [3] and
				// [5] add to the three star counters, and [4] indexes BlockRomovePos for the
				// effect position.
				int[] romove = mCourt.removeLines(gameManager, this);
				if(romove[0] > 0)
				{
					if(gameManager.PassLevelType == 8)
					{
						// PassLevelType 8 levels show a line-count goal marker at column 5 on the
						// removed row.
						CreatBlockMuBiao(myResourcesManager.GetObj(LoadObjName[LoadObjName_HangNum]), Court.BLOCK_WIDTH * 5, -romove[4] * Court.BLOCK_HEIGHT, romove[0]);
					}
					if(RemoveOverEvent != null)
					{
						RemoveOverEvent(this.gameObject);
					}
					ShowRomoveAnim.setPressState();
					if(GlobalGameDate.Game_Operation == 1)
					{
						GlobalGameDate.TaskCount(6, romove[0]);
					}
					// During level -1 tutorial step 156 the removed lines are summed in TeachLine.
					if(GlobalGameDate.GameLevel == -1 && GlobalGameDate.TeachingStep == 156 && GlobalGameDate.TeachingSaveStep == -1 )
					{
						TeachLine += romove[0];
					}

					if(mIsGameOver >= 2)
					{
						SetShake();
					}
					// The clear position is kept so the N-clear goal effect can appear there once
					// resolution ends.
					GameNClearX = BlockRomovePos[romove[4]].X;
					GameNClearY = BlockRomovePos[romove[4]].Y;
					// isCheckAllClear lets the all-clear test run after the last removal of this
					// landing. The energy step counter restarts on any clear.
					isCheckAllClear = true;
					GamePowerIndexStep = 0;
					GameHengNum += romove[0];
					if(GlobalGameDate.GameMode == 0)
					{
						GameWinControler.GameWin_GetExp += romove[0];
					}
					if(GlobalGameDate.GameMode != 2 && GlobalGameDate.GameMode != 3)
					{
						ComboFontIndex ++;
						if(ComboFontIndex >= 2)
						{
							GameWinControler.GameWin_GetComboExp += ComboFontIndex - 1;
							CreatComboScore(ComboFontIndex - 1);
							// In GameMatch 1, every third combo step creates a gem reward.
							// ComboFontIndex 4 shows combo 3, and 3 % 3 is 0.
							if(GlobalGameDate.GameMatch == 1 && (ComboFontIndex - 1) % 3 == 0)
							{
								CreatFuwenScore(myResourcesManager.GetObj(LoadObjName[10]), BaoshiCount.gameObject.transform, Court.BLOCK_WIDTH * 5, -romove[4] * Court.BLOCK_HEIGHT, 1);
							}
							if(ComboFontIndex % 4 == 0 && (int)GlobalGameDate.GameUsePet > 0 && PetsAim[(int)GlobalGameDate.GameUsePet - 1].curAnimName != PetsAim[(int)GlobalGameDate.GameUsePet - 1].anim_normal1)
							{
								PetsAim[(int)GlobalGameDate.GameUsePet - 1].setPressArrayState(PetsAim[(int)GlobalGameDate.GameUsePet - 1].anim_pressArray[0]);
							}
						}
					}

					if(GameRemoveSoundIndex >= 7)
					{
						switch (EffectIndex) {
						case 0:
						case 7:
							EffectIndex = NextEffectIndex[UnityEngine.Random.Range(0, NextEffectIndex.Length)];
							break;
						case 5:
							EffectIndex = NextEffectIndex1[UnityEngine.Random.Range(0, NextEffectIndex1.Length)];
							break;
						case 4:
							EffectIndex = NextEffectIndex2[UnityEngine.Random.Range(0, NextEffectIndex2.Length)];
							break;
						case 1:
							EffectIndex = NextEffectIndex3[UnityEngine.Random.Range(0, NextEffectIndex3.Length)];
							break;
						case 3:
							EffectIndex = NextEffectIndex4[UnityEngine.Random.Range(0, NextEffectIndex4.Length)];
							break;
						default:
							break;
						}
						gameGui.gameMusicContronler.PlaySpecialSoundNow(2, 3 + EffectIndex);
					}
					else
					{
						EffectIndex = 0;
						gameGui.gameMusicContronler.PlaySpecialSoundNow(2, 3 + GameRemoveSoundIndex);
					}
					GameRemoveSoundIndex ++;
					
					// After a clear, mPlayType 2 is set when the court needs refilling, so the
					// settle state adds rows before more removals. The stack limits are 18 at
					// round end, 10 in crazy mode and 6 rows for initial blocks.
					if(mIsGameOver >= 2)
					{
						if(GameCurMode == 2 && mIsGameOver < 8)
						{
							int i = mCourt.CheckCrazyModeMaxHeight();
							int jjk = mCourt.CheckCourtMaxHeight();
							if(i < 6 && jjk < 18)
							{
								mPlayType = 2;
							}
						}
					}
					else if(gameManager.InitStart && gameManager.InitCanMove)
					{
						int i = mCourt.CheckCourtMaxHeight();
						if(i < 6)
						{
							mPlayType = 2;
						}
					}
					else if(GameCurMode == 2)
					{
						int i = mCourt.CheckCrazyModeMaxHeight();
						int jjk = mCourt.CheckCourtMaxHeight();
						if(i < 6 && jjk < 10)
						{
							mPlayType = 2;
						}
					}

					// A clear of 4 or more lines calls CreatBeiji with lines - 3 plus any pending
					// BlockType_Beiji, so 4 lines with 2 pending gives 3. Smaller clears use only
					// a pending value. Either way the pending value is used up.
					if(romove[0] >= 4)
					{
						if(BlockType_Beiji > 0)
						{
							CreatBeiji(romove[0] - 3 + BlockType_Beiji);
							BlockType_Beiji = 0;
						}
						else
						{
							CreatBeiji(romove[0] - 3);
						}
					}
					else
					{
						if(BlockType_Beiji > 0)
						{
							CreatBeiji(BlockType_Beiji);
							BlockType_Beiji = 0;
						}
					}
					if(romove[2] >= 1)
						GameStarNum += romove[2];
					if(romove[3] >= 1)
						GameStar1Num += romove[3];
					if(romove[5] >= 1)
						GameStar2Num += romove[5];

					mDeLine += romove[0];
					GlobalGameDate.Count_Line += romove[0];
					// Cascade clears use countScore with second argument 1. A pending Jiabei
					// doubles into the multiplier and is used up.
					if(BlockType_Jiabei > 0)
					{
						int score = countScore(romove[0], 1, BlockType_Jiabei * 2);
						BlockType_Jiabei = 0;
						CreatNormalScore(ScoreLength.gameObject.transform, BlockRomovePos[romove[4]].X * Court.BLOCK_WIDTH + 23, -BlockRomovePos[romove[4]].Y * Court.BLOCK_HEIGHT, score);
					}
					else
					{
						int score = countScore(romove[0], 1, 1);
						if(GlobalGameDate.GameMode == 2 || GlobalGameDate.GameMode == 3)
						{
							// In modes 2 and 3 the score grows by half of itself per combo step
							// beyond the first, using integer division. A score of 100 at
							// ComboFontIndex 3 becomes 200, and at 2 it becomes 150.
							score += score * (ComboFontIndex - 1) / 2;
						}
						CreatNormalScore(ScoreLength.gameObject.transform, BlockRomovePos[romove[4]].X * Court.BLOCK_WIDTH + 23, -BlockRomovePos[romove[4]].Y * Court.BLOCK_HEIGHT, score);
					}
					// InitDaoju can take over after a clear. A true result ends this call before
					// the next removal pass.
					if(InitDaoju()) return;
				}
				else
				{
					// No lines were removed, so resolution of this landing is finished.
					if(InitDaoju()) return;
					// During the end-of-round sequence this block always returns. It may first
					// refill crazy mode, and otherwise it moves the sequence states forward.
					if(mIsGameOver >= 2)
					{
						if(GameCurMode == 2 && mIsGameOver < 8)
						{
							int i = mCourt.CheckCrazyModeMaxHeight();
							int jjk = mCourt.CheckCourtMaxHeight();
							if(i < 6 && jjk < 12)
							{
								mPlayType = 2;
								mCourt.SetCrazyMode(Block, PaintParent, 6 - i, 800f, randnull, this);
								return;
							}
						}
						// State 5 goes back to 2 to release the next batch.
						if(mIsGameOver == 5)
						{
							mIsGameOver = 2;
						}
						else if(mIsGameOver == 6)
						{
							// State 6 hides the press prompt and plays special sound 0. State 10
							// waits until that sound stops, then plays the follow-up effect,
							// clears all links and goes to 8.
							ShowTouchPress.gameObject.SetActive(false);
							mIsGameOver = 10;
							gameGui.gameMusicContronler.PlaySpecialSound(0, 0);
						}
						else if(mIsGameOver == 10 && !gameGui.gameMusicContronler.GetSpecialSoundPlay(0))
						{
							gameGui.gameMusicContronler.PlayEffectSound(GameMusicAudioContronler.EffectSound_ShowTimeOverNext);
							mCourt.ClearAllLink();
							mIsGameOver = 8;
						}
						else if(mIsGameOver == 8)
						{
							// State 8 outside modes 2 and 3 plays the combo tier sound: at least
							// 3, 6, 11, 21 or 31 steps. It records the best combo in
							// MaxComboFontIndex and resets the combo.
							if(GlobalGameDate.GameMode != 2 && GlobalGameDate.GameMode != 3 )
							{
								if(ComboFontIndex >= 31)
								{
									gameGui.gameMusicContronler.PlayEffectSound(GameMusicAudioContronler.EffectSound_Combo5);
								}
								else if(ComboFontIndex >= 21)
								{
									gameGui.gameMusicContronler.PlayEffectSound(GameMusicAudioContronler.EffectSound_Combo4);
								}
								else if(ComboFontIndex >= 11)
								{
									gameGui.gameMusicContronler.PlayEffectSound(GameMusicAudioContronler.EffectSound_Combo3);
								}
								else if(ComboFontIndex >= 6)
								{
									gameGui.gameMusicContronler.PlayEffectSound(GameMusicAudioContronler.EffectSound_Combo2);
								}
								else if(ComboFontIndex >= 3)
								{
									gameGui.gameMusicContronler.PlayEffectSound(GameMusicAudioContronler.EffectSound_Combo1);
								}
								if((int)MaxComboFontIndex < ComboFontIndex)
								{
									MaxComboFontIndex = (ObscuredInt)ComboFontIndex;
								}
								ComboFontIndex = 0;
							}
							// The round is finished only when GameCreatScoreIndex is 0. In
							// GameMode 0 the level lock is updated, the court is cleared with an
							// effect, and state 9 ends the sequence.
							if(GameCreatScoreIndex == 0)
							{
								if(GlobalGameDate.GameMode == 0) SetGameLevelLock();
								
								mCourt.MoveClearCourt();
								CreatAssistEffect(myResourcesManager.GetObj(LoadObjName[LoadObjName_AssistEffect_ShowTimeOver]));
								if(GameTimeWarnObj != null)
								{
									GameTimeWarnObj.gameObject.SetActive(false);
								}
								mIsGameOver = 9;
							}
						}
						return;
					}
					// An all-clear after at least one removal pays a bonus. In mode 2 it adds 1000
					// * mSpeed to the score and totals, so mSpeed 3 gives 3000, and the Mode_Flash
					// counter slowly counts up to the new score. Other modes except 3 get a 2000 *
					// mRate popup.
					if(isCheckAllClear && mCourt.CheckAllClear())
					{
						GameObject obj;
						obj = CreatObj(myResourcesManager.GetObj(LoadObjName[LoadObjName_AssistEffect_AllClear_Remove]), 0, -300, 1100f, gameGui.GUIParent);
						if(GlobalGameDate.GameMode == 2)
						{
							gameManager.mGameScore += 1000 * (int)mSpeed;
							GlobalGameDate.Count_Score += 1000 * (int)mSpeed;
							if(Mode_Flash.GetNum() < (int)gameManager.mGameScore)
							{
								Mode_Flash.SetSlowAdd((int)gameManager.mGameScore - Mode_Flash.GetNum());
								Mode_Flash.SetAnim_Press();
							}
						}
						else if(GlobalGameDate.GameMode != 3)
						{
							CreatNormalScore(ScoreLength.gameObject.transform, 230f, -1100, 2000 * (int)mRate);
						}
					}
					isCheckAllClear = false;
					// mPlayType starts at 0 here, and the checks below may raise it to 2. They are
					// tried in order: GamePowerControl, time- or step-based view scroll, initial
					// block feed, then the crazy-mode refill.
					mPlayType = 0;
					if(GamePowerControl())
					{
						mPlayType = 2;
					}
					else if(gameManager.GameViewMoveType > 0 && gameManager.GameViewMoveType1 == 0 && gameManager.GameViewMoveTime >= gameManager.GameViewParameter)
					{
						UpdateGameView();
						gameManager.GameViewMoveTime = 0f;
						mPlayType = 2;
					}
					else if(gameManager.GameViewMoveType > 0 && gameManager.GameViewMoveType1 == 1 && gameManager.GameViewMoveStep >= gameManager.GameViewParameter)
					{
						UpdateGameView();
						gameManager.GameViewMoveStep = 0;
						mPlayType = 2;
					}
					else if(gameManager.InitStart && gameManager.InitCanMove)
					{
						int i = mCourt.CheckCourtMaxHeight();
						if(i < 6)
						{
							int oldInitIndex = InitIndex;
							InitIndex += 6 - i;
							if(InitIndex >= gameManager.InitBlockLength)
							{
								InitIndex = gameManager.InitBlockLength;
								gameManager.InitCanMove = false;
							}
							mPlayType = 2;
							mCourt.SetInitCanMove(PaintParent, InitIndex - oldInitIndex, TempBlock, InitIndex, 800f, this);
						}
					}
					else if(GameCurMode == 2)
					{
						int i = mCourt.CheckCrazyModeMaxHeight();
						int jjk = mCourt.CheckCourtMaxHeight();
						if(i < 6 && jjk < 12)
						{
							mPlayType = 2;
							mCourt.SetCrazyMode(Block, PaintParent, 6 - i, 800f, -1, this);
						}
					}

					// Still 0 means no refill is pending. The landing is finalized: goals, game
					// over, rewards, tutorial hooks and the next tile.
					if(mPlayType == 0)
					{
						// Once the row total of this landing reaches the PassLevelType 4 goal, a
						// goal effect is queued in FuwenList, hidden and aimed at Mubiao_Obj.
						// GameCreatScoreIndex is raised, and the end-of-round state 8 requires it
						// to be zero.
						if(mIsGameOver == 0 && gameManager.PassLevelType == 4 && GameHengNum >= gameManager.PassLevelParameter_N)
						{
							GameObject obj = CreatObj(myResourcesManager.GetObj(LoadObjName[LoadObjName_NClear_RomoveAnim]), GameNClearX * Court.BLOCK_WIDTH, -GameNClearY * Court.BLOCK_HEIGHT, 0, PaintParent);
							UIAnimationButton anim = obj.GetComponentInChildren<UIAnimationButton>();
							anim.SetSkin(gameManager.PassLevelParameter_N.ToString());
							MoveObject mObj = obj.GetComponent<MoveObject>();
							mObj.Destination = Mubiao_Obj.transform;
							obj.SetActive(false);
							FuwenList.Add(obj);
							GameCreatScoreIndex ++;
						}
						// When gameManager.CheckGameOver reports -1 during normal play, the first
						// rescue that applies runs, in this order: paid skill 3, a finished paid
						// skill, a one-time pet help, then tutorial invincibility. Only when none
						// applies does the round end.
						if( gameManager.CheckGameOver(mCourt) == -1 && mIsGameOver == 0)
						{
							if(PaySkillIndex == 3)
							{
								// The rescues clear rows from the top down. For a COURT_HEIGHT of
								// 24, paid skill 3 clears rows 0 to 2, and the other two clear
								// rows 0 to 7.
								for(int i2 = 0;i2<Court.COURT_HEIGHT - 20 - 1;i2++)
								{
									mCourt.eliminateRowsOver(i2, 1, this);
								}
							}
							else if(PaySkillOver)
							{
								PaySkillOver = false;
								for(int i2 = 0;i2<Court.COURT_HEIGHT - 20 + 4;i2++)
								{
									mCourt.eliminateRowsOver(i2, 1, this);
								}
							}
							else if( (bool)GlobalGameDate.GameUsePetCanHelp)
							{
								GlobalGameDate.GameUsePetCanHelp = false;
								for(int i2 = 0;i2<Court.COURT_HEIGHT - 20 + 4;i2++)
								{
									mCourt.eliminateRowsOver(i2, 1, this);
								}
							}
							else if(m_TeachInvincible)
							{
								// Tutorial invincibility adds 25 time or steps instead of ending
								// the round. Outside an active tutorial it also records IsGameRun
								// 4.
								if(m_TeachStep == 0 && !GlobalGameDate.IsInTeaching && mIsGameOver == 0)
								{
									GameTeachData.IsGameRun = 4;
									Debug.Log("m_TeachInvincible");
									AddTimeOrStepNoShow(25);
								}
								else
								{
									AddTimeOrStepNoShow(25);
								}
							}
							else
							{
								// mIsGameOver -1 marks the loss and IsGameRun becomes 3. Returning
								// here leaves the combo and counters untouched for the loss
								// handling.
								mIsGameOver = -1;
								GameTeachData.IsGameRun = 3;
								return;
							}
						}
						if(isGameOver()) return;
						PaySkillOver = false;
						GameRemoveSoundIndex = 0;
						// Chains of 3 or more grant ComboFontIndex - 2 through AddTimeOrStep. Pet
						// skill 4 doubles it, so a 5-chain gives 3, or 6 with the skill.
						if(ComboFontIndex >= 3)
						{
							if(GamePetsControler.CheckGamePetSkill(4))
							{
								CheckGamePetPlaySkill(4);
								AddTimeOrStep(0, (ComboFontIndex - 2)* 2);
							}
							else
							{
								AddTimeOrStep(0, ComboFontIndex - 2);
							}
						}
						// Outside modes 2 and 3 the combo ends at each landing without a clear.
						// The tier sound is played, the best combo kept, and the chain length
						// reported to task 1.
						if(GlobalGameDate.GameMode != 2 && GlobalGameDate.GameMode != 3)
						{
							if(ComboFontIndex >= 31)
							{
								gameGui.gameMusicContronler.PlayEffectSound(GameMusicAudioContronler.EffectSound_Combo5);
							}
							else if(ComboFontIndex >= 21)
							{
								gameGui.gameMusicContronler.PlayEffectSound(GameMusicAudioContronler.EffectSound_Combo4);
							}
							else if(ComboFontIndex >= 11)
							{
								gameGui.gameMusicContronler.PlayEffectSound(GameMusicAudioContronler.EffectSound_Combo3);
							}
							else if(ComboFontIndex >= 6)
							{
								gameGui.gameMusicContronler.PlayEffectSound(GameMusicAudioContronler.EffectSound_Combo2);
							}
							else if(ComboFontIndex >= 3)
							{
								gameGui.gameMusicContronler.PlayEffectSound(GameMusicAudioContronler.EffectSound_Combo1);
							}
							if((int)MaxComboFontIndex < ComboFontIndex)
							{
								MaxComboFontIndex = (ObscuredInt)ComboFontIndex;
							}
							GlobalGameDate.TaskCount(1, ComboFontIndex);
							ComboFontIndex = 0;
						}
						// Per-landing counters are reset so the next landing starts its goal and
						// star counts from zero.
						GameHengNum = 0;
						GameStarNum = 0;
						GameStar1Num = 0;
						GameStar2Num = 0;
						mCourt.InitStarPower();
						// While PaySkillIndex is set, each landing uses one pending
						// BlockType_Xuebeng through XuebengShowOK. When none remain, the skill
						// index is cleared. State -3 then settles the court before the next tile.
						if(PaySkillIndex != 0)
						{
							if(BlockType_Xuebeng > 0)
							{
								XuebengShowOK(null);
								BlockType_Xuebeng --;
							}
							else
							{
								PaySkillIndex = 0;
							}
							mPlayType = -3;
							return;
						}
						// Tutorial hooks that must run before a new tile appears. Several of them
						// return so that the tile is not spawned while the tutorial takes over.
						if(GlobalGameDate.GameLevel == -1 && gameManager.IsTeaching && GlobalGameDate.TeachingSaveStep == -1)
						{
							if(GlobalGameDate.TeachingStep == 0)
							{
								return;
							}
							else if(GlobalGameDate.TeachingStep == 65)
							{
								isTeachPause = true;
								return;
							}
							else if(GlobalGameDate.TeachingStep == 70)
							{
								GlobalGameDate.TeachingStep = 75;
								return;
							}
							else if(GlobalGameDate.TeachingStep == 110)
							{
								return;
							}
						}
						else if(GlobalGameDate.GameLevel == 3 && GlobalGameDate.TeachingSaveStep == 6 && gameManager.IsTeaching)
						{
							if(GlobalGameDate.TeachingStep == 0)
							{
								GlobalGameDate.TeachingStep = 5;
								return;
							}
						}
						else if(GlobalGameDate.GameLevel == 7 && GlobalGameDate.TeachingSaveStep == 7)
						{
							if(GlobalGameDate.TeachingStep == 0)
							{
								return;
							}
						}
						else if(GlobalGameDate.GameMode == 1 && GlobalGameDate.TeachingSaveStepForMainMenu == 35 &&  GlobalGameDate.TeachingStep == 0)
						{
							GlobalGameDate.TeachingStep = 80;
							isTeachPause = true;
							GameObject teachObj = gameGui.CreateGUIPrefabNoInList(85);
							TeachObj = teachObj.GetComponent<GameTileTeachControler>();
							TeachObj.TextShow.gameObject.SetActive(false);
							TeachObj.SetAnimShowText(3);
							TeachObj.AnimBg.gameObject.SetActive(false);
							TeachObj.Anim.gameObject.SetActive(false);
							TeachObj.bg1.transform.localPosition = CTools.getVector3(-115, -380, 0);
							TeachObj.SetMoveUISprite(CTools.getVector3(0, 700), CTools.getVector3(0, -700), 3000f, CTools.getVector3(0, 315), CTools.getVector3(0, -315), 3000f);
							TeachObj.SetAnimBgCloseOpen(7);
							GameTalkingData.getInstance().OnEvent("GameTeachStep", "TeachStep", "37");
							return;
						}
						
						// A new tile is set up only when the current one is hidden, and a lock
						// always hides it.
						if(mCurrentTile.CheckTileVisible()!= true)
						{
							InitCurrentTile();
						}

						// The YuShe preview is refreshed except when GameTeachData.IsTeachState is
						// 2.
						if(GameTeachData.IsTeachState != 2)
						{
							CheckYuShe();
						}
						// IsGameRun is raised to 2 at least. It becomes 6 when 10 seconds or fewer
						// remain and 5 when 5 steps or fewer remain. With GameOverParameter 60 and
						// mGameTime 52, 8 remain, so it is set to 6.
						if(GameTeachData.IsGameRun < 2)
						{
							GameTeachData.IsGameRun = 2;
						}
						if(gameManager.GameOverType == 1)
						{
							if((float)gameManager.GameOverParameter - (float)gameManager.mGameTime <= 10)
							{
								GameTeachData.IsGameRun = 6;
							}
						}
						else if(gameManager.GameOverType == 2)
						{
							if((float)gameManager.GameOverParameter - (int)gameManager.mGameStep <= 5)
							{
								GameTeachData.IsGameRun = 5;
							}
						}
						if(GameLogicOverEvent != null)
						{
							GameLogicOverEvent(this.gameObject, 0);
						}
						
						// PressDown is reset for each new tile.
						PressDown = 0;
						
						if(GlobalGameDate.GameLevel == 1 && GlobalGameDate.TeachingSaveStep == 0)
						{
							if(GlobalGameDate.TeachingStep == 20)
							{
								// Three right rotations turn the freshly spawned tile by three
								// quarter-turns before level 1 tutorial step 35 begins.
								rotate_right();
								rotate_right();
								rotate_right();
								GlobalGameDate.TeachingStep = 35;
							}
						}
						else if(GlobalGameDate.GameLevel == 2 && GlobalGameDate.TeachingSaveStep == 5)
						{
							if(GlobalGameDate.TeachingStep == 25)
							{
								GlobalGameDate.TeachingStep = 50;
							}
						}
						else if(GlobalGameDate.GameLevel == -1 && GlobalGameDate.TeachingSaveStep == -1)
						{
							if(GlobalGameDate.TeachingStep == 10)
							{
								GlobalGameDate.TeachingStep = 15;
								return;
							}
							else if(GlobalGameDate.TeachingStep == 25)
							{
								GlobalGameDate.TeachingStep = 30;
								return;
							}
							else if(GlobalGameDate.TeachingStep == 90)
							{
								// Step 90 of level -1 mirrors the pointer and sends it to (222,
								// -530). It pauses play at step 91 and slides the UI panel.
								SetYuSheTeach(0);
								TeachObj.Anim.transform.localRotation = Quaternion.Euler(CTools.getVector3(0, 180, 0));
								TeachObj.setAnimMove(CTools.getVector3(222, -530, 0), 200);
								
								GlobalGameDate.TeachingStep = 91;
								isTeachPause = true;
								TeachObj.SetMoveUISprite(CTools.getVector3(0,169), CTools.getVector3(0, -150), 1500f, CTools.getVector3(0,169), CTools.getVector3(0, -300), 1500f);
								return;
							}
							else if(GlobalGameDate.TeachingStep == 100)
							{
								// Step 100 stops the pointer's movement, resets its rotation and
								// parks it at (176, -330) before step 105 holds.
								TeachObj.ClearAnimMove();
								TeachObj.Anim.transform.localRotation = Quaternion.Euler(CTools.getVector3(0, 0, 0));
								TeachObj.Anim.transform.localPosition = CTools.getVector3(176, -330, 0);
								GlobalGameDate.TeachingStep = 105;
								return;
							}
						}
						else if(GlobalGameDate.GameLevel == 3 && GlobalGameDate.TeachingSaveStep == 6)
						{
							if(GlobalGameDate.TeachingStep == 45)
							{
								GlobalGameDate.TeachingStep = 50;
							}
						}
						else if(GlobalGameDate.GameLevel == 11 && GlobalGameDate.TeachingSaveStep == 85 
						        || GlobalGameDate.GameLevel == 14 && GlobalGameDate.TeachingSaveStep == 100 
						        || GlobalGameDate.GameLevel == 18 && GlobalGameDate.TeachingSaveStep == 110 
						        || GlobalGameDate.GameLevel == 24 && GlobalGameDate.TeachingSaveStep == 130
						        || GlobalGameDate.GameLevel == 28 && GlobalGameDate.TeachingSaveStep == 140
						        || GlobalGameDate.GameLevel == 33 && GlobalGameDate.TeachingSaveStep == 150)
						{
							if(GlobalGameDate.TeachingStep == 30)
							{
								GlobalGameDate.TeachingStep = 35;
								return;
							}
						}
						else if(GlobalGameDate.GameLevel == 13 && GlobalGameDate.TeachingSaveStep == 95
						        || GlobalGameDate.GameLevel == 12 && GlobalGameDate.TeachingSaveStep == 105
						        || GlobalGameDate.GameLevel == 8 && GlobalGameDate.TeachingSaveStep == 120
						        || GlobalGameDate.GameLevel == 6 && GlobalGameDate.TeachingSaveStep == 135)
						{
							if(GlobalGameDate.TeachingStep == 45)
							{
								GlobalGameDate.TeachingStep = 50;
								return;
							}
						}
						else if(GlobalGameDate.GameLevel == 4 && GlobalGameDate.TeachingSaveStep == 8)
						{
							if(GlobalGameDate.TeachingStep == 35)
							{
								GlobalGameDate.TeachingStep = 40;
								return;
							}
							else if(GlobalGameDate.TeachingStep == 55)
							{
								GlobalGameDate.TeachingStep = 60;
								return;
							}
						}
						else if(GlobalGameDate.GameMode == 1 && GlobalGameDate.TeachingSaveStepForMainMenu == 35)
						{
							if(GlobalGameDate.TeachingStep == 40)
							{
								GlobalGameDate.TeachingStep = 41;
								return;
							}
							else if(GlobalGameDate.TeachingStep == 50)
							{
								GlobalGameDate.TeachingStep = 51;
								return;
							}
							else if(GlobalGameDate.TeachingStep == 60)
							{
								GlobalGameDate.TeachingStep = 61;
								return;
							}
						}
						else if(GlobalGameDate.GameMode == 1 && GlobalGameDate.TeachingSaveStepForFlash == 1 && GameCurMode == 2)
						{
							GlobalGameDate.TeachingStep = 200;
							return;
						}
					}
				}
			}

			
		}
		else if(UpdateTimes == 0 && mIsCombo && mPlayType == 0 && !mCourt.CheckBlockIsMove() && !mCurrentTile.MovePath && !mCurrentTile.CheckBlockIsMove() && mCourt.CheckBlockIsCheck())
		{
			// Lock branch. It runs when mIsCombo asks for the falling tile to be placed and
			// everything is still. At level 4 tutorial step 80 the tile is not placed. The branch
			// clears the lock request, moves to 85, and puts the tile back at column (COURT_WIDTH
			// - 5) / 2 + 1, row 8. A width of 10 gives column 3.
			if(GlobalGameDate.GameLevel == 4 && GlobalGameDate.TeachingSaveStep == 8 && GlobalGameDate.TeachingStep == 80)
			{
				mIsCombo = false;
				GlobalGameDate.TeachingStep = 85;
				ClearYushe();
				mCurrentTile.setOffset((Court.COURT_WIDTH - 5)/2 + 1, 8);
				return;
			}
			// placeTile writes the tile into the court. Every effect below reads the tile's offset
			// and shape from this position.
			mCourt.placeTile(mCurrentTile);
			// While recording (VideoType 1) the tile and its drop are stored with the current game
			// time. Replay uses these entries.
			if(VideoType == 1)
			{
				AddVideo_mTile(mCurrentTile);
				AddVideo_mDownTime(VideoStep - 1, mCurrentTile.getShape(), mCurrentTile.getOffsetX (), mCurrentTile.getOffsetY(), gameManager.mGameTime);
			}
			mIsShake = false;
			mIsFast = false;
			// Placements during level -1 tutorial step 156 do not count toward mGameStep.
			if(GlobalGameDate.GameLevel == -1 && GlobalGameDate.TeachingStep == 156 && GlobalGameDate.TeachingSaveStep == -1 )
			{
				
			}
			else
			{
				gameManager.mGameStep ++;
			}
			if(gameManager.GameViewMoveType > 0 && gameManager.GameViewMoveType1 == 1)
			{
				gameManager.GameViewMoveStep ++ ;
			}

			// An isCheckT_Spine value above 1 counts a spin. Consecutive spins raise T_SpineCount
			// and show animations "Spin1" to "Spin4", capped at 4. Each spin scores 200 except in
			// mode 3, and any other lock resets the count.
			if(isCheckT_Spine > 1)
			{
				T_SpineCount ++;
				GameObject spine = CreatObj(myResourcesManager.GetObj(LoadObjName[LoadObjName_AssistEffect_Spin_Remove]), mCurrentTile.getOffsetX() * Court.BLOCK_WIDTH + 23, -mCurrentTile.getOffsetY() * Court.BLOCK_HEIGHT, 0, PaintParent);
				UIAnimationButton anim = spine.GetComponent<UIAnimationButton>();
				if(T_SpineCount > 4)
				{
					anim.setPressArrayState("Spin4");
				}
				else
				{
					anim.setPressArrayState("Spin" + T_SpineCount);
				}
				if(GlobalGameDate.GameMode != 3)
				{
					CreatNormalScore(ScoreLength.gameObject.transform, mCurrentTile.getOffsetX() * Court.BLOCK_WIDTH + 23, -mCurrentTile.getOffsetY() * Court.BLOCK_HEIGHT, 200);
				}
			}
			else
			{
				T_SpineCount = 0;
			}
			// Same result layout as in the resolve branch. This is the first removal pass for the
			// placed tile.
			int[] romove = mCourt.removeLines(gameManager, this);
			if(romove[0] > 0)
			{
				if(gameManager.PassLevelType == 8)
				{
					CreatBlockMuBiao(myResourcesManager.GetObj(LoadObjName[LoadObjName_HangNum]), Court.BLOCK_WIDTH * 5, -romove[4] * Court.BLOCK_HEIGHT, romove[0]);
				}
				if(RemoveOverEvent != null)
				{
					RemoveOverEvent(this.gameObject);
				}
				ShowRomoveAnim.setPressState();
				if(GlobalGameDate.Game_Operation == 1)
				{
					GlobalGameDate.TaskCount(6, romove[0]);
				}
				if(GlobalGameDate.GameLevel == -1 && GlobalGameDate.TeachingStep == 156 && GlobalGameDate.TeachingSaveStep == -1 )
				{
					TeachLine += romove[0];
				}
				isCheckAllClear = true;
				GamePowerIndexStep = 0;
				GameNClearX = BlockRomovePos[romove[4]].X;
				GameNClearY = BlockRomovePos[romove[4]].Y;
				// The combo is raised here in every mode. Outside modes 2 and 3 the resolve branch
				// raises it again on each cascade clear.
				ComboFontIndex++;
				if(GlobalGameDate.GameMode == 0)
				{
					GameWinControler.GameWin_GetExp += romove[0];
				}
				if(GlobalGameDate.GameMatch == 2)
				{
					CreatFuwenScore(myResourcesManager.GetObj(LoadObjName[10]), BaoshiCount.gameObject.transform, Court.BLOCK_WIDTH * 5, -romove[4] * Court.BLOCK_HEIGHT, romove[0]);
				}
				// Modes 2 and 3 show combo text here. A tier sound plays only when ComboFontIndex
				// - 1 is exactly 2, 5, 10, 20 or 30.
				if(GlobalGameDate.GameMode == 2 || GlobalGameDate.GameMode == 3)
				{
					if(ComboFontIndex >= 2)
					{
						CreatComboScore(ComboFontIndex - 1);
						if(ComboFontIndex % 4 == 0 && (int)GlobalGameDate.GameUsePet > 0 && PetsAim[(int)GlobalGameDate.GameUsePet - 1].curAnimName != PetsAim[(int)GlobalGameDate.GameUsePet - 1].anim_normal1)
						{
							PetsAim[(int)GlobalGameDate.GameUsePet - 1].setPressArrayState(PetsAim[(int)GlobalGameDate.GameUsePet - 1].anim_pressArray[0]);
						}

						switch (ComboFontIndex - 1) {
						case 2:
							gameGui.gameMusicContronler.PlayEffectSound(GameMusicAudioContronler.EffectSound_Combo1);
							break;
						case 5:
							gameGui.gameMusicContronler.PlayEffectSound(GameMusicAudioContronler.EffectSound_Combo2);
							break;
						case 10:
							gameGui.gameMusicContronler.PlayEffectSound(GameMusicAudioContronler.EffectSound_Combo3);
							break;
						case 20:
							gameGui.gameMusicContronler.PlayEffectSound(GameMusicAudioContronler.EffectSound_Combo4);
							break;
						case 30:
							gameGui.gameMusicContronler.PlayEffectSound(GameMusicAudioContronler.EffectSound_Combo5);
							break;
						default:
							break;
						}
					}
				}
				
				GameHengNum += romove[0];
				if(GameRemoveSoundIndex >= 7)
				{
					switch (EffectIndex) {
					case 0:
					case 7:
						EffectIndex = NextEffectIndex[UnityEngine.Random.Range(0, NextEffectIndex.Length)];
						break;
					case 5:
						EffectIndex = NextEffectIndex1[UnityEngine.Random.Range(0, NextEffectIndex1.Length)];
						break;
					case 4:
						EffectIndex = NextEffectIndex2[UnityEngine.Random.Range(0, NextEffectIndex2.Length)];
						break;
					case 1:
						EffectIndex = NextEffectIndex3[UnityEngine.Random.Range(0, NextEffectIndex3.Length)];
						break;
					case 3:
						EffectIndex = NextEffectIndex4[UnityEngine.Random.Range(0, NextEffectIndex4.Length)];
						break;
					default:
						break;
					}
					gameGui.gameMusicContronler.PlaySpecialSoundNow(2, 3 + EffectIndex);
				}
				else
				{
					EffectIndex = 0;
					gameGui.gameMusicContronler.PlaySpecialSoundNow(2, 3 + GameRemoveSoundIndex);
				}
				GameRemoveSoundIndex ++;
				// In PassLevelType 5 levels, a clear made with the goal piece queues a goal effect
				// toward Mubiao_Obj. The piece is the one whose getShape() / 4 equals
				// PassLevelParameter_N; shape 9 gives 2.
				if(gameManager.PassLevelType == 5 && mCurrentTile.getShape() / 4 == gameManager.PassLevelParameter_N)
				{
					GameObject obj = CreatObj(myResourcesManager.GetObj(LoadObjName[LoadObjName_Block_RomoveAnim]), BlockRomovePos[romove[4]].X * Court.BLOCK_WIDTH, -BlockRomovePos[romove[4]].Y * Court.BLOCK_HEIGHT, 0, PaintParent);
					UIAnimationButton anim = obj.GetComponentInChildren<UIAnimationButton>();
					anim.SetSkin(gameManager.PassLevelParameter_N.ToString());
					MoveObject mObj = obj.GetComponent<MoveObject>();
					mObj.Destination = Mubiao_Obj.transform;
					obj.SetActive(false);
					FuwenList.Add(obj);
					GameCreatScoreIndex ++;
				}
				// Task 4 is credited with the piece index getShape() / 4 of the tile that made the
				// clear.
				GlobalGameDate.TaskCount(4, mCurrentTile.getShape() / 4);
				if(romove[0] >= 4)
				{
					if(BlockType_Beiji > 0)
					{
						CreatBeiji(romove[0] - 3 + BlockType_Beiji);
						BlockType_Beiji = 0;
					}
					else
					{
						CreatBeiji(romove[0] - 3);
					}
				}
				else
				{
					if(BlockType_Beiji > 0)
					{
						CreatBeiji(BlockType_Beiji);
						BlockType_Beiji = 0;
					}
				}
				if(romove[2] >= 1)
					GameStarNum += romove[2];
				if(romove[3] >= 1)
					GameStar1Num += romove[3];
				if(romove[5] >= 1)
					GameStar2Num += romove[5];
				
				mDeLine += romove[0];
				GlobalGameDate.Count_Line += romove[0];
				// The placement clear scores with countScore second argument 0, and mode 3 gets no
				// line score. The Jiabei and mode 2 combo rules match the cascade branch.
				if(GlobalGameDate.GameMode != 3)
				{
					if(BlockType_Jiabei > 0)
					{
						int score = countScore(romove[0], 0, BlockType_Jiabei * 2);
						BlockType_Jiabei = 0;
						CreatNormalScore(ScoreLength.gameObject.transform, BlockRomovePos[romove[4]].X * Court.BLOCK_WIDTH + 23, -BlockRomovePos[romove[4]].Y * Court.BLOCK_HEIGHT, score);
					}
					else 
					{
						int score = countScore(romove[0], 0, 1);
						if(GlobalGameDate.GameMode == 2 || GlobalGameDate.GameMode == 3)
						{
							score += score * (ComboFontIndex - 1) / 2;
						}
						CreatNormalScore(ScoreLength.gameObject.transform, BlockRomovePos[romove[4]].X * Court.BLOCK_WIDTH + 23, -BlockRomovePos[romove[4]].Y * Court.BLOCK_HEIGHT, score);
					}
				}
				// A spin that clears lines adds a line effect skinned with the piece index, plus
				// 500 points except in mode 3.
				if(isCheckT_Spine > 1)
				{
					GameObject obj = CreatObj(myResourcesManager.GetObj(LoadObjName[LoadObjName_AssistEffect_Spin_RemoveLine]), BlockRomovePos[romove[4]].X * Court.BLOCK_WIDTH, -BlockRomovePos[romove[4]].Y * Court.BLOCK_HEIGHT, 0, PaintParent);
					UIAnimationButton anim = obj.GetComponentInChildren<UIAnimationButton>();
					anim.SetSkin((mCurrentTile.getShape() / 4).ToString());
					if(GlobalGameDate.GameMode != 3)
					{
						CreatNormalScore(ScoreLength.gameObject.transform, BlockRomovePos[romove[4]].X * Court.BLOCK_WIDTH, -BlockRomovePos[romove[4]].Y * Court.BLOCK_HEIGHT, 500);
					}
				}
				// mPlaySoundID is cleared after a clear, so the drop sound plays only for locks
				// that remove nothing.
				mPlaySoundID = 0;
			}
			else
			{
				if(mPlaySoundID > 0)
				{
					// mPlaySoundID 1 plays the normal drop sound. 2 plays the fast-drop sound,
					// with a separate clip when Game_Operation is 1.
					switch (mPlaySoundID) {
					case 1:
						gameGui.gameMusicContronler.PlayEffectSound(GameMusicAudioContronler.EffectSound_BlockDown);
						break;
					case 2:
						if(GlobalGameDate.Game_Operation == 1)
						{
							gameGui.gameMusicContronler.PlayEffectSound(GameMusicAudioContronler.EffectSound_ModeFastDown);
						}
						else
						{
							gameGui.gameMusicContronler.PlayEffectSound(GameMusicAudioContronler.EffectSound_BlockFastDown);
						}
						break;
					default:
						break;
					}
				}
				mPlaySoundID = 0;
				// In modes 2 and 3 a lock without a clear ends the combo. The best combo is kept
				// and the chain reported to task 1.
				if((GlobalGameDate.GameMode == 2 || GlobalGameDate.GameMode == 3))
				{
					if((int)MaxComboFontIndex < ComboFontIndex)
					{
						MaxComboFontIndex = (ObscuredInt)ComboFontIndex;
					}
					GlobalGameDate.TaskCount(1, ComboFontIndex);
					ComboFontIndex = 0;
				}
				// Crazy-mode energy drains on locks without a clear: one unit per lock in
				// GameCurMode 2, one unit every second lock in GameCurMode 1. Any clear resets the
				// GameCurMode 1 step counter.
				if(GameCurMode == 2 && gameManager.GameMode_Crazy)
				{
					if(GamePowerIndex > 0)
					{
						GamePowerIndex --;
						ShowEnergyAnim(true,GamePowerIndex);
					}
				}
				else if(GameCurMode == 1 && gameManager.GameMode_Crazy)
				{
					GamePowerIndexStep ++;
					if(GamePowerIndexStep >= 2)
					{
						GamePowerIndexStep = 0;
						if(GamePowerIndex > 0)
						{
							GamePowerIndex --;
							ShowEnergyAnim(true,GamePowerIndex);
						}
					}
				}
			}
			// The next tile is prepared but stays hidden, and mPlayType 1 resolves this landing.
			// The spin marker resets so the next lock starts fresh.
			SetCurrentTile();
			mCurrentTile.SetTileVisible(false);
			mIsCombo = false;
			mPlayType = 1;
			isCheckT_Spine = 0;
		}
		else
		{
			// Falling state, in which GameTime measures the time since the last downward step.
			GameTime += Time.deltaTime;
			// While mIsComboLock is set, moveDown repeats at a mode-dependent interval. Mode 3
			// waits 0.5 seconds. Game_Operation 1 or mode 2 waits 0.2 seconds. Game_Operation 0
			// outside modes 2 and 3 steps and shakes on every call.
			if(mIsComboLock)
			{
				if(GlobalGameDate.GameMode == 3)
				{
					if(GameTime > 0.5f)
					{
						RomoveParticleObjIndex = 0;
						GameTime=0;
						moveDown();
					}
				}
				else if(GlobalGameDate.Game_Operation == 0 && GlobalGameDate.GameMode != 2 && GlobalGameDate.GameMode != 3)
				{
					RomoveParticleObjIndex = 0;
					GameTime=0;
					mIsShake = true;
					if(mIsShake)
					{
						mIsShake = false;
						SetShake();
					}
					
					moveDown();
				}
				else if(GlobalGameDate.Game_Operation == 1 || GlobalGameDate.GameMode == 2)
				{
					if(GameTime > 0.2f)
					{
						RomoveParticleObjIndex = 0;
						GameTime=0;
						moveDown();
					}
				}
				else if(GlobalGameDate.Game_Operation == 2 && GlobalGameDate.GameMode != 2 && GlobalGameDate.GameMode != 3)
				{
					if(GameTime > 0.2f)
					{
						RomoveParticleObjIndex = 0;
						GameTime=0;
						moveDown();
					}
				}
				else
				{
					if(GameTime > 0f)
					{
						RomoveParticleObjIndex = 0;
						GameTime=0;
						moveDown();
					}
				}
				// A move during level -1 tutorial step 55 advances it to 60, which shows the next
				// tutorial panel on the next call.
				if(GlobalGameDate.GameLevel == -1 && GlobalGameDate.TeachingSaveStep == -1)
				{
					if(GlobalGameDate.TeachingStep == 55)
					{
						GlobalGameDate.TeachingStep = 60;
						return;
					}
				}
			}
			else if(VideoType == 2 && VideoList.Count > VideoStep && VideoList[mCurrentTile.VideoStep].DownTime > 0 && VideoList[mCurrentTile.VideoStep].DownTime <= gameManager.mGameTime)
			{
				// Replay (VideoType 2) applies the recorded rotation and position once the
				// recorded drop time is reached, then requests a lock through mIsCombo. This skips
				// normal falling.
				mCurrentTile.SetMTile(VideoList[mCurrentTile.VideoStep].LastRotate, true);
				mCurrentTile.setOffset(VideoList[mCurrentTile.VideoStep].LastX, VideoList[mCurrentTile.VideoStep].LastY);
				mCurrentTile.CheckLinkBlock();
				mIsComboLock = false;
				mIsCombo = true;
				GameTime=0;
				ClearYushe();
			}
			else if(GameTime > mMoveDelay)
			{
				// Normal gravity steps the tile once GameTime passes mMoveDelay. In GameMode 0 the
				// timer still resets, but moveDown is not called here.
				GameTime=0;
				if(GlobalGameDate.GameMode != 0)
				{
					moveDown();
				}
			}
		}
	}
		
}
