/*
 * Pause menu during a run that toggles music and effects and can resume, quit to the menu, or
 * restart after a confirmation. Each button sets isClose and sets the animator "State" to 1. Close
 * reads isClose to resume (0), quit (1) or restart (2), logs a failure event and destroys the menu
 * at the end of the frame. On level -1 it also steps a tutorial through
 * GlobalGameDate.TeachingStep: StartAnimOver 162→165, LateUpdate 165→170, an ended touch 170→175,
 * and LateUpdate 175→180, which ends teaching and exits. While IsInTeaching is set, buttons only
 * advance the guide animation.
 */
using UnityEngine;
using System.Collections;

    public class GamePauseControler : MonoBehaviour
    {
        public UIEventListener Button_Exit;
        public UIEventListener Button_Back;
        public UIEventListener Button_Restart;
        public UIEventListener Button_Music;
        public UIEventListener Button_Effect;
        public GameObject CloudShow;

        public UISprite UISprite_Music;
        public UISprite UISprite_Effect;
        [HideInInspector]
        public GameRunControler gameRun;
        GameGUIControler gameGui;
        Animator anim;
        /// <summary>
        /// 0 resume, 1 back to the menu, 2 restart; read only by Close.
        /// </summary>
        int isClose = 0;
        [HideInInspector]
        GameTileTeachControler TeachObj;

        GameObject m_objTitle;//屏蔽

        /// <summary>
        /// Holds the pending action while the confirmation dialog is open. ReStartOnClick sets it
        /// to 2, OK copies it into isClose, and either answer resets it to 0.
        /// </summary>
        int result;

        // Use this for initialization
        void Start()
        {
            gameGui = GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
            anim = GetComponent<Animator>();
            Button_Exit.onClick = ExitOnClick;
            Button_Back.onClick = BackOnClick;
            Button_Restart.onClick = ReStartOnClick;
            Button_Music.onClick = MusicOnClick;
            Button_Effect.onClick = EffectOnClick;
            InitStart();

        }

        // Use this for initialization
        public void InitStart()
        {
            isClose = 0;
            MusicControl();
            if (gameGui != null)
            {
                gameGui.gameMusicContronler.PlayEffectSound(48);
            }
        }

        void MusicControl()
        {
            // The sprites are "off" indicators: each is shown only while its setting is off.
            if (GlobalGameDate.isMusicOn)
            {
                UISprite_Music.gameObject.SetActive(false);
            }
            else
            {
                UISprite_Music.gameObject.SetActive(true);
            }
            if (GlobalGameDate.isEffectOn)
            {
                UISprite_Effect.gameObject.SetActive(false);
            }
            else
            {
                UISprite_Effect.gameObject.SetActive(true);
            }
        }

        void LateUpdate()
        {
            // Advances 165→170 once the teaching object reports it has stopped moving. Every
            // tutorial step also requires TeachingSaveStep to be -1.
            if (GlobalGameDate.GameLevel == -1 && GlobalGameDate.TeachingStep == 165 && !TeachObj.GetMove() && GlobalGameDate.TeachingSaveStep == -1)
            {
                GlobalGameDate.TeachingStep = 170;
                TeachObj.AnimBg.gameObject.SetActive(true);
                TeachObj.Anim.gameObject.SetActive(true);
            }
            else if (GlobalGameDate.GameLevel == -1 && GlobalGameDate.TeachingStep == 175 && TeachObj.GetTeachType() == 0 && GlobalGameDate.TeachingSaveStep == -1)
            {
                // Final step. IsInTeaching is cleared before ExitOnClick so the exit passes its
                // teaching check and actually closes the menu.
                GlobalGameDate.TeachingStep = 180;
                GlobalGameDate.IsInTeaching = false;
                Destroy(TeachObj.gameObject);
                ExitOnClick(null);
                return;
            }
        }
        // Update is called once per frame
        void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Menu))
            {
                if (CTools.GetCanOnClick(Button_Exit))
                {
                    ExitOnClick(null);
                }
            }
            // Touches are polled every frame so the tutorial can react to a finished press.
            TouchMove();
        }

        void TouchMove()
        {

            foreach (var v in Input.touches)//判断
            {
                switch (v.phase)
                {
                    case TouchPhase.Began:
                        break;
                    case TouchPhase.Moved:
                        break;
                    case TouchPhase.Stationary:
                        break;
                    case TouchPhase.Ended:
                    case TouchPhase.Canceled:
                        // Every ended or canceled touch calls PressMove, which only acts at
                        // tutorial step 170.
                        PressMove();
                        break;
                    default:
                        break;
                }
            }
        }

        void PressMove()
        {

            if (GlobalGameDate.GameLevel == -1 && GlobalGameDate.TeachingStep == 170 && GlobalGameDate.TeachingSaveStep == -1)
            {
                GlobalGameDate.TeachingStep = 175;
                TeachObj.AnimBg.setPressState1();
                TeachObj.SetTeachDisAppear();
                TeachObj.Anim.gameObject.SetActive(false);
            }
        }
        void ExitOnClick(GameObject button)
        {
            // During teaching the menu cannot close. A click only switches the guide animation
            // when it is in its normal state.
            if (GlobalGameDate.IsInTeaching)
            {
                if (TeachObj != null && TeachObj.Anim.curAnimName == TeachObj.Anim.anim_normal)
                {
                    TeachObj.Anim.setNormalState1();
                }
                return;
            }
            isClose = 0;
            // Resume: Close treats isClose 0 as continuing the run.
            anim.SetInteger("State", 1);
        }

        void BackOnClick(GameObject button)
        {
            if (GlobalGameDate.IsInTeaching)
            {
                if (TeachObj != null && TeachObj.Anim.curAnimName == TeachObj.Anim.anim_normal)
                {
                    TeachObj.Anim.setNormalState1();
                }
                return;
            }
            isClose = 1;
            anim.SetInteger("State", 1);
        }

        void ReStartOnClick(GameObject button)
        {
            if (GlobalGameDate.IsInTeaching)
            {
                if (TeachObj != null && TeachObj.Anim.curAnimName == TeachObj.Anim.anim_normal)
                {
                    TeachObj.Anim.setNormalState1();
                }
                return;
            }
            result = 2;
            // Restart needs confirmation. The value 2 waits in result until the dialog calls one
            // of the named methods on this object.
            gameGui.UI_SureBuy(gameObject, 65, "重新开始后，本关道具将消耗掉。不可退回哦~", 100, "UI_SureDialog_ResultOK", "UI_SureDialog_ResultCancel");
        }

        void MusicOnClick(GameObject button)
        {
            if (GlobalGameDate.isMusicOn)
            {
                GlobalGameDate.isMusicOn = false;
                gameGui.gameMusicContronler.BGMusicPause();
            }
            else
            {
                GlobalGameDate.isMusicOn = true;
                // Turning music back on picks a track by mode: GameCurMode 2 plays 2,
                // Game_Operation 1 plays 4, GameMode 0 plays from the set 5, 6 and 11, and
                // anything else plays 1.
                if (GameRunControler.GameCurMode == 2)
                {
                    gameGui.gameMusicContronler.BGMusicPlay(2);
                }
                else if (GlobalGameDate.Game_Operation == 1)
                {
                    gameGui.gameMusicContronler.BGMusicPlay(4);
                }
                else
                {
                    if(GlobalGameDate.GameMode == 0)
                    {
					gameGui.gameMusicContronler.SetArrayBGMusicPlay(5,6,11);
                    }else
                    {
						gameGui.gameMusicContronler.BGMusicPlay(1);
                    }
                }
            }
            // Refreshes the off indicators to match the new setting.
            MusicControl();
        }

        void EffectOnClick(GameObject button)
        {
            if (GlobalGameDate.isEffectOn)
            {
                GlobalGameDate.isEffectOn = false;
            }
            else
            {
                GlobalGameDate.isEffectOn = true;
            }
            //暂停音效设置
            NGUITools.SetSoundOpen(GlobalGameDate.isEffectOn);
            // Refreshes the off indicators to match the new effect setting.
            MusicControl();
        }

        void TouchSetOnClick(GameObject button)
        {
        }

        public void StartAnimOver(GameObject AnimCobj)
        {
            if (GlobalGameDate.GameLevel == -1 && GlobalGameDate.TeachingStep == 162 && GlobalGameDate.TeachingSaveStep == -1)
            {
                // Creates the teaching object only at step 162 of the tutorial level, once the
                // menu's opening animation has finished.
                GameObject obj = gameGui.CreateGUIPrefabNoInList(98);
                TeachObj = obj.GetComponent<GameTileTeachControler>();
                GlobalGameDate.TeachingStep = 165;
                TeachObj.SetMoveUISprite(CTools.getVector3(0, 700, 0), CTools.getVector3(0, -700, 0), 1500, CTools.getVector3(0, -116, 0), CTools.getVector3(0, -233, 0), 1500);
            }
        }

        void UI_SureDialog_ResultOK()
        {
            CTools.SetBoxCollider(gameObject, true);
            // Takes the pending action (2 from restart) and starts the close animation so Close
            // acts on it.
            isClose = result;
            anim.SetInteger("State", 1);
            result = 0;
        }

        void UI_SureDialog_ResultCancel()
        {
            CTools.SetBoxCollider(gameObject, true);
            result = 0;
        }
        IEnumerator LoadGame(int Index)
        {
            // Leaves the run only at the end of the frame, then marks the load as coming from a
            // run and shows the loading screen.
            yield return new WaitForEndOfFrame();
            gameRun.GameOverCancel(null);
            GameGUIControler.FormGameRun = true;  //是否开始游戏的时候跳转
            // Receives 2 for GameMode 1 and 1 for every other mode.
            GameLoadGameRun.LoadType = Index;
            gameGui.ShowGameLoad();
            CTools.CreatObj(CloudShow, 0, 0, 1100, gameGui.GUIParent);
        }
        public void Close(GameObject AnimCobj)
        {
            if (isClose == 1)
            {
                // Runs the game's exit check before the load coroutine starts.
                gameRun.CheckGameExit();
                //切换到主页面
                if (GlobalGameDate.GameMode == 1)
                {
                    StartCoroutine(LoadGame(2));
                }
                else
                {
                    StartCoroutine(LoadGame(1));
                }
                //统计游戏失败
                if ((int)GlobalGameDate.Game_Crystal <= 1000 * ((int)GlobalGameDate.BuyGoldTimes + 1) || (int)GlobalGameDate.Game_Gold <= 250000 * ((int)GlobalGameDate.BuyGoldTimes + 1))
                {//相应游戏模式的失败统计
                    // Reached only when crystals are at most 1000×(BuyGoldTimes+1) or gold is at
                    // most 250000×(BuyGoldTimes+1). With BuyGoldTimes 2 the limits are 3000 and
                    // 750000. Mode 0 is tested first, then GameMatch > 0, so a match is logged as
                    // the weekly match before modes 1–3 are checked.
                    if (GlobalGameDate.GameMode == 0)
                    {
                        GameTalkingData.getInstance().OnFailed("第" + GlobalGameDate.GameLevel + "关", "中途退出");//结算游戏关卡失败
                    }
                    else if (GlobalGameDate.GameMatch > 0)
                    {
                        GameTalkingData.getInstance().OnFailed("宝石周赛", "中途退出");
                    }
                    else if (GlobalGameDate.GameMode == 1)
                    {
                        GameTalkingData.getInstance().OnFailed("闪电战", "中途退出");
                    }
                    else if (GlobalGameDate.GameMode == 2)
                    {
                        GameTalkingData.getInstance().OnFailed("经典俄罗斯", "中途退出");
                    }
                   else if (GlobalGameDate.GameMode == 3)
                    {
                        GameTalkingData.getInstance().OnFailed("超速俄罗斯", "中途退出");
				    }
                }
            }
            else if (isClose == 2)
            {
                //统计游戏失败
                if ((int)GlobalGameDate.Game_Crystal <= 1000 * ((int)GlobalGameDate.BuyGoldTimes + 1) || (int)GlobalGameDate.Game_Gold <= 250000 * ((int)GlobalGameDate.BuyGoldTimes + 1))
                {//相应游戏模式的失败统计
                    // Same thresholds and branch order as the quit case, logged with the restart
                    // reason.
                    if (GlobalGameDate.GameMode == 0)
                    {
                        GameTalkingData.getInstance().OnFailed("第" + GlobalGameDate.GameLevel + "关", "暂停重新开始");//结算游戏关卡失败
                    }
                    else if (GlobalGameDate.GameMatch > 0)
                    {
                        GameTalkingData.getInstance().OnFailed("宝石周赛", "暂停重新开始");
                    }
                    else if (GlobalGameDate.GameMode == 1)
                    {
                        GameTalkingData.getInstance().OnFailed("闪电战", "暂停重新开始");
                    }
                    else if (GlobalGameDate.GameMode == 2)
                    {
                        GameTalkingData.getInstance().OnFailed("经典俄罗斯", "暂停重新开始");
                    }
                    else if (GlobalGameDate.GameMode == 3)
                    {
                        GameTalkingData.getInstance().OnFailed("超速俄罗斯", "暂停重新开始");
				    }
                }
                // In GameMode 1 a restart reloads through LoadGame(2). Other modes rebuild the
                // current level in place.
                gameRun.CheckGameExit();
                if (GlobalGameDate.GameMode == 1)
                {
                    StartCoroutine(LoadGame(2));
                }
                else
                {
                    gameRun.DestroyLevel(GlobalGameDate.GameLevel);
                    gameRun.SetNewLevel(GlobalGameDate.GameLevel, 1);
                }
            }
            else
            {
                // isClose 0, or any value other than 1 and 2, resumes the paused run.
                gameRun.GameRusume();
            }
            StartCoroutine("CloseGameObject");
        }
        IEnumerator CloseGameObject()
        {
            yield return new WaitForEndOfFrame();
            Destroy(gameObject);
        }
    }
