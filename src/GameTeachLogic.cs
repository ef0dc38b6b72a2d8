/*
 * Runs a scripted tutorial sequence as a Unity component. On each LateUpdate while idle,
 * checkCondition tests every entry of mConditionType against tutorial data, level, the current GUI
 * and static ids. When all pass, the loop executes mRunType from step 0 and applies steps
 * immediately until one sets GameTeachData.IsRunning to wait. Touch handling, the delay countdown,
 * or callbacks hooked onto other components clear IsRunning again. NoRunOver then makes the next
 * pass resume at RunIndex without re-checking conditions, and GoTo-style steps or missed taps
 * rewrite RunIndex to jump within the script.
 */
using System;
using System.Collections;
using UnityEngine;

[ExecuteInEditMode]
public class GameTeachLogic : MonoBehaviour
{
    /// <summary>
    /// One entry of the gate list: m_Type picks a ConditionType_* code, and the other fields are
    /// read by checkCondition according to that code.
    /// </summary>
    [Serializable]
    public class TeachConditionType
    {
        /// <summary>
        /// One of the ConditionType_* values; an unlisted value leaves the running result
        /// unchanged.
        /// </summary>
        public int m_Type;
        /// <summary>
        /// Slot index into GlobalTeachData or LocalTeachData, the GUI id for UIName, or the id
        /// compared by Special and TeachID.
        /// </summary>
        public int m_Index;
        /// <summary>
        /// Operator code passed straight to CTools.compare together with m_Value and m_Value1.
        /// </summary>
        public int m_Operate;
        public int m_Value;
        public int m_Value1;
        public string m_Name;
    }

    /// <summary>
    /// One step of the script; m_Type picks a RunType_* code, and each case in LateUpdate reads
    /// only the fields it needs.
    /// </summary>
    [Serializable]
    public class TeachRunType
    {
        public int m_Type;
        /// <summary>
        /// Used as a data slot, GUI prefab id, SettingObj index, goods index, or target step for
        /// GoTo and SetGoToBackIndex, depending on m_Type.
        /// </summary>
        public int m_Index;
        public int m_Operate;
        /// <summary>
        /// Value written or added by data steps, and also the step index to jump to when a
        /// SetTouchButton or SetTouchYushe tap misses.
        /// </summary>
        public int m_Value;

        /// <summary>
        /// Delay length in seconds for Delay steps; with m_float2 and m_float3 it also forms
        /// coordinates for ObjPosition and SetRotation.
        /// </summary>
        public float m_float;
        public float m_float2;
        public float m_float3;
        /// <summary>
        /// Name passed to GameObject.Find by every step that acts on a scene object.
        /// </summary>
        public string m_Name;
        /// <summary>
        /// Message name for Function, label text for SetText and SaveString, or the callback object
        /// name for SetTouchButton.
        /// </summary>
        public string m_String;
        public string m_String2;
        public bool m_bool;
        /// <summary>
        /// Vector passed to GameTeachMove and stored by SaveVector3.
        /// </summary>
        public Vector3 m_3Vector;
    }

    /// <summary>
    /// Condition codes stored in TeachConditionType.m_Type; None always counts as a pass.
    /// </summary>
    public const int ConditionType_None = 0;
    public const int ConditionType_GlobalData = 1;
    public const int ConditionType_LocalData = 2;
    public const int ConditionType_Level = 3;
    public const int ConditionType_UIName = 4;
    public const int ConditionType_Special = 5;
    public const int ConditionType_TeachID = 6;
    public const int ConditionType_MaxLevel = 7;

    /// <summary>
    /// Step codes stored in TeachRunType.m_Type and dispatched by the switch in LateUpdate.
    /// </summary>
    public const int RunType_GlobalData = 0;
    public const int RunType_LocalData = 1;
    public const int RunType_OpenUI = 2;
    public const int RunType_Delay = 3;
    public const int RunType_Function = 4;
    public const int RunType_ObjPosition = 5;
    public const int RunType_ObjVisible = 6;
    public const int RunType_SetUITouch = 7;
    public const int RunType_SetAnyTouch = 8;
    public const int RunType_SetTouchButton = 9;
    public const int RunType_ObjMove = 10;
    public const int RunType_SetAnim = 11;
    public const int RunType_DeleteObj = 12;
    public const int RunType_SetTeachState = 13;
    public const int RunType_AnimOver = 14;
    public const int RunType_SetText = 15;
    public const int RunType_SetAlpha = 16;
    public const int RunType_SetTouchYushe = 17;
    public const int RunType_WaitRemove = 18;
    public const int RunType_GoTo = 19;//Index
    public const int RunType_SetUISortOrder = 20;
    public const int RunType_SetSpineSortOrder = 21;
    public const int RunType_SetGameLogicOver = 22;
    public const int RunType_SetTeachSpecial = 23;
    public const int RunType_SaveData = 24;
    public const int RunType_SetGameTeach = 25;
    public const int RunType_AddGoods = 26;
    public const int RunType_SetRotation = 27;
    public const int RunType_WaitGoodsRemove = 28;
    public const int RunType_WaitTeachOver = 29;
    public const int RunType_SetUIBoxVisible = 30;
    public const int RunType_SetScrollViewMove = 31;
    public const int RunType_TeachGoods = 32;
    public const int RunType_GoToBack = 33;
    public const int RunType_SaveVector3 = 34;
    public const int RunType_SetPositionUseSave = 35;
    public const int RunType_SaveString = 36;
    public const int RunType_SetTextUseSave = 37;
    public const int RunType_SaveInt = 38;
    public const int RunType_GoToUseSave = 39;
    public const int RunType_SetGoToBackIndex = 40;
    public const int RunType_AddJingli = 41;

    public const int GameTeachConditionID_FlashLevelGet = 1;
    public const int GameTeachConditionID_RewardOver = 2;
    public const int GameTeachConditionID_FlashLevel = 3;
    public const int GameTeachConditionID_GoodsLock1 = 4;
    public const int GameTeachConditionID_FlashLock = 5;

    public const int GameTeachOverID_FlashLevelGet = 1;

    public TeachConditionType[] mConditionType;
    public TeachRunType[] mRunType;

    /// <summary>
    /// Set only in Start during Play mode, so under ExecuteInEditMode the editor never runs the
    /// script logic.
    /// </summary>
    bool m_isInit;
    /// <summary>
    /// True while a waiting step is pending, so the next idle pass resumes at RunIndex instead of
    /// re-checking conditions and restarting at 0.
    /// </summary>
    private bool NoRunOver;
    /// <summary>
    /// Seconds left for a Delay step; counted down only while IsRunning is set.
    /// </summary>
    private float DelayTime;
    /// <summary>
    /// Index of the next step to execute; written directly by the jump steps and by missed taps.
    /// </summary>
    private int RunIndex;
    /// <summary>
    /// Any-touch state: 1 means armed by SetAnyTouch, 2 means a touch began, and SetAnyTouchLogic
    /// turns 2 back into 0 and releases the wait.
    /// </summary>
    private int AnyTouchIndex;
    /// <summary>
    /// Object the player must tap for a SetTouchButton step; null when no such wait is active.
    /// </summary>
    private GameObject TouchObj;
    private GameObject CheckAnimObj;
    /// <summary>
    /// YuSheIndex of the BlockTile the player must tap; 0 means no tile wait is active.
    /// </summary>
    private int TouchYuSheIndex;
    private int TeachTypeID;
    /// <summary>
    /// Step index to jump to when the required tap misses; 0 means a miss just keeps waiting. It is
    /// shared by button and tile waits.
    /// </summary>
    private int TouchGoToIndex;
    /// <summary>
    /// Stored one below the target because the run loop increments RunIndex after every step,
    /// including jumps.
    /// </summary>
    private int TouchGoToBackIndex;
    private int TouchSaveGoToBackIndex;
    /// <summary>
    /// Panel sorting order saved before SetTouchButton raises it to 1000, and restored once the tap
    /// wait ends.
    /// </summary>
    private int TouchPreSortingOrder;
    private string TouchButtonObjName;
    private string TouchButtonFunctionName;
    private Vector3 SaveVector3 = new Vector3();
    private string SaveString;
    private int SaveInt;
    private GameObject TeachTypeObj;
    /// <summary>
    /// Static, so the value is shared by every GameTeachLogic instance; it is read only by TeachID
    /// conditions.
    /// </summary>
    private static int GameTeachConditionID = 0;
    private GameGUIControler gameGui;
    private int GameTeachOverID;
    /// <summary>
    /// Static, so only one WaitTeachOver step can be listening at a time across all instances; a
    /// later registration replaces an earlier one.
    /// </summary>
    public static TeachOverDelegate TeachOverEvent;

    void Start()
    {
        // Needs an object named GameGUI with a GameGUIControler; its UICamera is used for tap
        // raycasts and its CurrentGUIID for UIName conditions.
        gameGui = GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
        if (Application.isPlaying)
        {
            m_isInit = true;
        }
        else
        {
            m_isInit = false;
        }
    }

    /// <summary>
    /// Reads only Input.touches. A touch that ends or is cancelled within half a second of
    /// beginning is treated as a tap and tested against the active waits. For example, Began at
    /// 1000 ms and Ended at 1300 ms gives 0.3 s and is checked, while 600 ms is not.
    /// </summary>
    void TouchEvent()
    {
        foreach (Touch touch in Input.touches)
        {
            switch (touch.phase)
            {
                case TouchPhase.Began:
                    TouchTimes = 0;
                    MouseTouchTimes = 0;
                    CurTouchTime = CTools.GetSystemMilliSeconds();
                    // Arms the any-touch release on the touch start, not the end, so
                    // SetAnyTouchLogic frees the script in the same LateUpdate.
                    if (AnyTouchIndex == 1)
                    {
                        AnyTouchIndex = 2;
                    }
                    break;
                case TouchPhase.Moved:
                    break;
                case TouchPhase.Stationary:
                    break;
                case TouchPhase.Canceled:
                case TouchPhase.Ended:

                    // Subtracts the stored start time and divides by 1000 to get seconds for the
                    // 0.5 threshold.
                    double TempTouchTime = CTools.GetSystemMilliSeconds() - CurTouchTime;
                    MouseTouchTimes = (float)(TempTouchTime / 1000.0);
                    if (TouchTimes == 0 && MouseTouchTimes < 0.5f)
                    {
                        CheckTouchCobj(touch.position);
                    }
                    MouseTouchTimes = 0;
                    TouchTimes = 0;
                    break;
            }
        }
    }

    /// <summary>
    /// Handles a tap while a SetTouchButton wait is active. Every collider under the screen point
    /// is tested, and objects whose names start with TouchControler are skipped. A hit whose name
    /// matches TouchObj resumes at the next step after the optional callback. When nothing matches
    /// and TouchGoToIndex is set, the script jumps there instead. In every exit path the panel
    /// order is restored and the button is made unclickable again.
    /// </summary>
    void CheckTouchCobj(Vector3 pos)
    {
        if (TouchObj != null)
        {
            Ray TempRay = gameGui.UICamera.ScreenPointToRay(pos);
            RaycastHit[] TempHita = Physics.RaycastAll(TempRay);
            bool TempBool = false;
            for (int i = 0; i < TempHita.Length; i++)
            {
                GameObject TempCobj = TempHita[i].collider.gameObject;
                if (!TempCobj.name.StartsWith("TouchControler"))
                {
                    // The match is by name, so any collider with the same name as TouchObj counts
                    // as the target.
                    if (TempCobj.name.Equals(TouchObj.name))
                    {
                        // These callback names stay set after use, so a later SetTouchButton step
                        // with an empty m_String still calls the earlier target.
                        if (TouchButtonObjName != null)
                        {
                            GameObject TempObj = GameObject.Find(TouchButtonObjName);
                            if (TempObj != null && !string.IsNullOrEmpty(TouchButtonFunctionName))
                            {
                                TempObj.SendMessage(TouchButtonFunctionName, TouchObj, SendMessageOptions.DontRequireReceiver);
                            }
                        }

                        UIPanel TempPanel = TouchObj.GetComponent<UIPanel>();
                        if (TempPanel != null)
                        {
                            TempPanel.sortingOrder = TouchPreSortingOrder;
                        }
                        CTools.SetButtonCanOnClick(TouchObj, false);
                        TouchObj = null;
                        GameTeachData.IsRunning = false;
                        TempBool = true;
                        break;
                    }
                    else if (TouchGoToIndex > 0 && i == TempHita.Length - 1)
                    {
                        UIPanel TempPanel = TouchObj.GetComponent<UIPanel>();
                        if (TempPanel != null)
                        {
                            TempPanel.sortingOrder = TouchPreSortingOrder;
                        }
                        CTools.SetButtonCanOnClick(TouchObj, false);
                        // Unlike the GoTo steps, no minus one is applied here, because the run
                        // loop starts straight at RunIndex without incrementing it first.
                        RunIndex = TouchGoToIndex;
                        TouchGoToIndex = 0;
                        TouchObj = null;
                        GameTeachData.IsRunning = false;
                        TempBool = true;
                        break;
                    }
                }
            }

            // Catches taps with no hits at all, or whose last hit was a TouchControler object, so
            // a miss with a jump target still jumps.
            if (!TempBool && TouchGoToIndex > 0)
            {
                UIPanel TempPanel = TouchObj.GetComponent<UIPanel>();
                if (TempPanel != null)
                {
                    TempPanel.sortingOrder = TouchPreSortingOrder;
                }
                CTools.SetButtonCanOnClick(TouchObj, false);
                RunIndex = TouchGoToIndex;
                TouchGoToIndex = 0;
                TouchObj = null;
                GameTeachData.IsRunning = false;
            }
        }
        // Runs for every tap, whether or not a button wait was active, so tile waits are checked
        // independently.
        CheckYuSheCobj(pos);
    }

    /// <summary>
    /// Works like CheckTouchCobj but for SetTouchYushe waits. A hit on a BlockTile whose YuSheIndex
    /// equals TouchYuSheIndex resumes at the next step. A miss with TouchGoToIndex set jumps there,
    /// and any other miss keeps waiting.
    /// </summary>
    void CheckYuSheCobj(Vector3 pos)
    {
        if (TouchYuSheIndex > 0)
        {
            Ray TempRay = gameGui.UICamera.ScreenPointToRay(pos);
            RaycastHit[] TempHita = Physics.RaycastAll(TempRay);
            bool TempBool = false;
            for (int i = 0; i < TempHita.Length; i++)
            {
                GameObject TempCobj = TempHita[i].collider.gameObject;
                BlockTile TempBt = TempCobj.GetComponent<BlockTile>();
                if (!TempCobj.name.StartsWith("TouchControler"))
                {
                    if (TempBt != null && TempBt.YuSheIndex == TouchYuSheIndex)
                    {
                        TouchYuSheIndex = 0;
                        TouchGoToIndex = 0;
                        GameTeachData.IsRunning = false;
                        TempBool = true;
                        return;
                    }
                    else if (TouchGoToIndex > 0 && i == TempHita.Length - 1)
                    {
                        RunIndex = TouchGoToIndex;
                        TouchYuSheIndex = 0;
                        TouchGoToIndex = 0;
                        GameTeachData.IsRunning = false;
                        TempBool = true;
                        return;
                    }
                }
            }

            if (!TempBool && TouchGoToIndex > 0)
            {
                RunIndex = TouchGoToIndex;
                TouchYuSheIndex = 0;
                TouchGoToIndex = 0;
                GameTeachData.IsRunning = false;
            }
        }
    }

    /// <summary>
    /// Releases a Delay step once DelayTime reaches 0; with m_float 1.5 at 60 frames per second
    /// that is about 90 frames. A delay of 0 or less is never counted down, so this method does not
    /// release it.
    /// </summary>
    void DelayTimeLogic()
    {
        if (DelayTime > 0 && GameTeachData.IsRunning)
        {
            DelayTime -= Time.deltaTime;
            if (DelayTime <= 0)
            {
                DelayTime = 0;
                GameTeachData.IsRunning = false;
            }
        }
    }

    void SetAnyTouchLogic()
    {
        if (AnyTouchIndex == 2)
        {
            AnyTouchIndex = 0;
            GameTeachData.IsRunning = false;
        }
    }

    /// <summary>
    /// Resets the skeleton to its setup pose before playing AnimName once on track 0 without
    /// looping.
    /// </summary>
    void SetAnimState(SkeletonAnimation skeletonAnimation, String AnimName)
    {
        skeletonAnimation.skeleton.SetToSetupPose();
        skeletonAnimation.state.SetAnimation(0, AnimName, false);
    }

    /// <summary>
    /// AnimOverEvent callback installed by an AnimOver step. It releases the wait only for the
    /// registered object, then unhooks itself so later animation ends are ignored.
    /// </summary>
    void CheckAnimOver(GameObject Cobj)
    {
        if (CheckAnimObj != null && CheckAnimObj == Cobj)
        {
            GameTeachData.IsRunning = false;
            UIAnimationButton temp = Cobj.GetComponent<UIAnimationButton>();
            temp.AnimOverEvent = null;
            CheckAnimObj = null;
        }
    }

    /// <summary>
    /// GameLogicOverEvent callback from a SetGameLogicOver step; it ignores Index, unhooks itself,
    /// and releases the wait.
    /// </summary>
    void CheckGameRunLogicOver(GameObject Cobj, int Index)
    {
        GameRunControler temp = Cobj.GetComponent<GameRunControler>();
        temp.GameLogicOverEvent = null;
        GameTeachData.IsRunning = false;
    }

    /// <summary>
    /// RemoveOverEvent callback from a WaitRemove step; it unhooks itself before releasing the
    /// wait.
    /// </summary>
    void CheckGameRunRemoveOver(GameObject Cobj)
    {
        GameRunControler temp = Cobj.GetComponent<GameRunControler>();
        temp.RemoveOverEvent = null;
        GameTeachData.IsRunning = false;
        Debug.Log("CheckGameRunRemoveOver");
    }

    /// <summary>
    /// GoodsRemoveOverEvent callback from a WaitGoodsRemove step; it unhooks itself and releases
    /// the wait.
    /// </summary>
    void CheckGameRunGoodsRemoveOver(GameObject Cobj)
    {
        GameRunControler temp = Cobj.GetComponent<GameRunControler>();
        temp.GoodsRemoveOverEvent = null;
        GameTeachData.IsRunning = false;
    }

    void CheckTeachTypeID()
    {
        switch (TeachTypeID)
        {
            case 1:
                break;
        }
    }

    /// <summary>
    /// Sets the static id that TeachID conditions compare against; it affects every instance.
    /// </summary>
    public static void CheckGameTeachConditionID(int Index)
    {
        GameTeachConditionID = Index;
    }

    /// <summary>
    /// Static entry point that forwards to whichever handler a WaitTeachOver step registered; it
    /// does nothing when none is registered.
    /// </summary>
    public static void CheckGameTeachOver(GameObject Cobj, int Index)
    {
        if (TeachOverEvent != null)
        {
            TeachOverEvent(Cobj, Index);
        }
    }

    /// <summary>
    /// Handler for WaitTeachOver. It records the index, clears the static event so it fires only
    /// once, and releases the wait.
    /// </summary>
    private void CheckRunTeachOver(GameObject Cobj, int Index)
    {
        GameTeachOverID = Index;
        TeachOverEvent = null;
        GameTeachData.IsRunning = false;
    }

    /// <summary>
    /// Defers the Destroy until the end of the current frame, after the yield.
    /// </summary>
    IEnumerator CloseGameObject(GameObject Cobj)
    {
        yield return new WaitForEndOfFrame();
        Destroy(Cobj);
    }

    /// <summary>
    /// Tap timing state shared between the Began and Ended phases of TouchEvent.
    /// </summary>
    int TouchTimes;
    float MouseTouchTimes;
    double CurTouchTime;
    /// <summary>
    /// Touch, delay and any-touch checks run before the idle test, so a wait they release lets the
    /// script continue in the same frame.
    /// </summary>
    void LateUpdate()
    {
        if (!m_isInit)
        {
            return;
        }
        TouchEvent();
        DelayTimeLogic();
        SetAnyTouchLogic();
        // Nothing new starts while a step is waiting.
        if (!GameTeachData.IsRunning)
        {
            if (!NoRunOver)
            {
                // A fresh run happens only when all conditions pass. If they still hold after the
                // script ends, it starts again from step 0 on a later frame.
                if (!checkCondition())
                    return;
                RunIndex = 0;
            }

            // Cleared before executing; any waiting step reached below sets it again.
            NoRunOver = false;

            // Executes steps back to back in one frame until one sets IsRunning or the list ends.
            while (!GameTeachData.IsRunning && RunIndex < mRunType.Length)
            {
                switch (mRunType[RunIndex].m_Type)
                {
                    case GameTeachLogic.RunType_GlobalData:
                        // Writes into the same GlobalTeachData slots that GlobalData conditions
                        // read, so a step can switch its own gate off.
                        GameTeachData.GlobalTeachData[mRunType[RunIndex].m_Index] = mRunType[RunIndex].m_Value;
                        break;
                    case GameTeachLogic.RunType_LocalData:
                        GameTeachData.LocalTeachData[mRunType[RunIndex].m_Index] = mRunType[RunIndex].m_Value;
                        break;
                    case GameTeachLogic.RunType_OpenUI:
                        gameGui.CreateGUIPrefab(mRunType[RunIndex].m_Index);
                        break;
                    case GameTeachLogic.RunType_Delay:
                        // Delay, SetAnyTouch, SetTouchButton, AnimOver, SetTouchYushe, WaitRemove,
                        // SetGameLogicOver, WaitGoodsRemove and WaitTeachOver all set NoRunOver
                        // and IsRunning this way, so the script resumes after them.
                        NoRunOver = true;
                        GameTeachData.IsRunning = true;
                        DelayTime = mRunType[RunIndex].m_float;
                        break;
                    case GameTeachLogic.RunType_Function:
                        // Calls method m_String on the named object, passing m_String2 when it is
                        // set or otherwise the object itself. A missing object or receiver is
                        // skipped.
                        GameObject TempCobj = GameObject.Find(mRunType[RunIndex].m_Name);
                        if (TempCobj != null)
                        {
                            if (string.IsNullOrEmpty(mRunType[RunIndex].m_String2))
                            {
                                TempCobj.SendMessage(mRunType[RunIndex].m_String, TempCobj, SendMessageOptions.DontRequireReceiver);
                            }
                            else
                            {
                                TempCobj.SendMessage(mRunType[RunIndex].m_String, mRunType[RunIndex].m_String2, SendMessageOptions.DontRequireReceiver);
                            }

                        }
                        break;
                    case GameTeachLogic.RunType_ObjPosition:
                        GameObject CobjPosition = GameObject.Find(mRunType[RunIndex].m_Name);
                        if (CobjPosition != null)
                        {
                            CobjPosition.transform.localPosition = CTools.getVector3(mRunType[RunIndex].m_float, mRunType[RunIndex].m_float2, mRunType[RunIndex].m_float3);
                        }
                        break;
                    case GameTeachLogic.RunType_ObjVisible:
                        GameObject CobjVisible = GameObject.Find(mRunType[RunIndex].m_Name);
                        if (CobjVisible != null)
                        {
                            GameTeachSetting tempTS = CobjVisible.GetComponent<GameTeachSetting>();
                            // Toggles entry m_Index of the object's GameTeachSetting.SettingObj
                            // array.
                            tempTS.SettingObj[mRunType[RunIndex].m_Index].SetActive(mRunType[RunIndex].m_bool);
                        }
                        break;
                    case GameTeachLogic.RunType_SetUITouch:
                        GameObject SetUITouchCobj = GameObject.Find(mRunType[RunIndex].m_Name);
                        if (SetUITouchCobj != null)
                        {
                            CTools.SetButtonCanOnClick(SetUITouchCobj, mRunType[RunIndex].m_bool);
                        }
                        break;
                    case GameTeachLogic.RunType_SetAnyTouch:
                        NoRunOver = true;
                        GameTeachData.IsRunning = true;
                        AnyTouchIndex = 1;
                        break;
                    case GameTeachLogic.RunType_SetTouchButton:
                        // Enables the collider and teach-mode clicking on the target, and raises
                        // its panel to sorting order 1000 so it draws above other panels. The
                        // previous order is kept to restore later.
                        GameObject TempTouchObj = GameObject.Find(mRunType[RunIndex].m_Name);
                        CTools.SetBoxCollider(TempTouchObj, true);
                        CTools.SetButtonCanOnClickTeach(TempTouchObj, true);
                        UIPanel tempPanel = TempTouchObj.GetComponent<UIPanel>();
                        if (tempPanel != null)
                        {
                            TouchPreSortingOrder = tempPanel.sortingOrder;
                            tempPanel.sortingOrder = 1000;
                        }

                        if (!string.IsNullOrEmpty(mRunType[RunIndex].m_String))
                        {
                            TouchButtonObjName = mRunType[RunIndex].m_String;
                            TouchButtonFunctionName = mRunType[RunIndex].m_String2;
                        }
                        TouchGoToIndex = mRunType[RunIndex].m_Value;
                        TouchObj = TempTouchObj;
                        NoRunOver = true;
                        GameTeachData.IsRunning = true;
                        break;
                    case GameTeachLogic.RunType_ObjMove:
                        GameObject MoveCobj = GameObject.Find(mRunType[RunIndex].m_Name);
                        // Adds a new GameTeachMove component each time the step runs and passes it
                        // m_float and m_3Vector; the script does not wait for it.
                        GameTeachMove gameTeachMove = MoveCobj.AddComponent(typeof(GameTeachMove)) as GameTeachMove;
                        gameTeachMove.SetMove(mRunType[RunIndex].m_float, mRunType[RunIndex].m_3Vector);
                        break;
                    case GameTeachLogic.RunType_SetAnim:
                        GameObject SetAnimCobj = GameObject.Find(mRunType[RunIndex].m_Name);
                        GameTeachSetting tempTS2 = SetAnimCobj.GetComponent<GameTeachSetting>();
                        UIAnimationButton tempUIAB = tempTS2.SettingObj[mRunType[RunIndex].m_Index].GetComponent<UIAnimationButton>();
                        tempUIAB.setPressArrayState(mRunType[RunIndex].m_String);
                        break;
                    case GameTeachLogic.RunType_DeleteObj:
                        GameObject DeleteCobj = GameObject.Find(mRunType[RunIndex].m_Name);
                        // Destroys the named object via CloseGameObject at the end of the frame.
                        StartCoroutine(CloseGameObject(DeleteCobj));
                        break;
                    case GameTeachLogic.RunType_SetTeachState:
                        GameTeachData.IsTeachState = mRunType[RunIndex].m_Index;
                        break;
                    case GameTeachLogic.RunType_AnimOver:
                        GameObject TempAnimOverCobj = GameObject.Find(mRunType[RunIndex].m_Name);
                        UIAnimationButton tempUIAB2 = TempAnimOverCobj.GetComponent<UIAnimationButton>();
                        // Registers CheckAnimOver and remembers the object, so only that object's
                        // animation end releases the wait.
                        tempUIAB2.AnimOverEvent = new UIAnimationButton.AnimOverDelegate(CheckAnimOver);
                        CheckAnimObj = TempAnimOverCobj;
                        NoRunOver = true;
                        GameTeachData.IsRunning = true;
                        break;
                    case GameTeachLogic.RunType_SetText:
                        GameObject textObj = GameObject.Find(mRunType[RunIndex].m_Name);
                        UILabel tempL = textObj.GetComponent<UILabel>();
                        tempL.text = mRunType[RunIndex].m_String;
                        break;
                    case GameTeachLogic.RunType_SetAlpha:
                        GameObject alphaObj = GameObject.Find(mRunType[RunIndex].m_Name);
                        // Adds a new GameTeachAlpha component with the three floats; like ObjMove,
                        // it does not wait.
                        GameTeachAlpha gameAlpha = alphaObj.AddComponent(typeof(GameTeachAlpha)) as GameTeachAlpha;
                        gameAlpha.SetAlpha(mRunType[RunIndex].m_float, mRunType[RunIndex].m_float2, mRunType[RunIndex].m_float3);
                        break;
                    case GameTeachLogic.RunType_SetTouchYushe:
                        // Waits for a tap on the BlockTile with YuSheIndex m_Index; m_Value is the
                        // step to jump to on a miss, or 0 to keep waiting.
                        TouchYuSheIndex = mRunType[RunIndex].m_Index;
                        TouchGoToIndex = mRunType[RunIndex].m_Value;
                        NoRunOver = true;
                        GameTeachData.IsRunning = true;
                        break;
                    case GameTeachLogic.RunType_WaitRemove:
                        GameObject RemoveObj = GameObject.Find(mRunType[RunIndex].m_Name);
                        GameRunControler gameRC = RemoveObj.GetComponent<GameRunControler>();
                        gameRC.RemoveOverEvent = new GameRunControler.RemoveOverDelegate(CheckGameRunRemoveOver);
                        NoRunOver = true;
                        GameTeachData.IsRunning = true;
                        break;
                    case GameTeachLogic.RunType_GoTo:
                        // Jumps to step m_Index. If m_Value is positive, it also records step
                        // m_Value for a later GoToBack. For example, m_Index 5 stores 4, and the
                        // increment below lands on 5.
                        if (mRunType[RunIndex].m_Value > 0)
                        {
                            TouchGoToBackIndex = mRunType[RunIndex].m_Value - 1;
                        }
                        RunIndex = mRunType[RunIndex].m_Index - 1;
                        break;
                    case GameTeachLogic.RunType_SetUISortOrder:
                        GameObject SortObj = GameObject.Find(mRunType[RunIndex].m_Name);
                        UIPanel gameSO = SortObj.GetComponent<UIPanel>();
                        gameSO.sortingOrder = mRunType[RunIndex].m_Value;
                        break;
                    case GameTeachLogic.RunType_SetSpineSortOrder:
                        GameObject SetSpineSortOrderCobj = GameObject.Find(mRunType[RunIndex].m_Name);
                        if (SetSpineSortOrderCobj != null)
                        {
                            // Applies the same order to every SetSortingLayer component found
                            // under the object.
                            SetSortingLayer[] tempSSL = SetSpineSortOrderCobj.GetComponentsInChildren<SetSortingLayer>();
                            for (int i = 0; i < tempSSL.Length; i++)
                            {
                                tempSSL[i].sortingOrder = mRunType[RunIndex].m_Value;
                            }
                        }
                        break;
                    case GameTeachLogic.RunType_SetGameLogicOver:
                        GameObject GameLogicOverCobj = GameObject.Find(mRunType[RunIndex].m_Name);
                        GameRunControler GameLogicOverGameRC = GameLogicOverCobj.GetComponent<GameRunControler>();
                        GameLogicOverGameRC.GameLogicOverEvent = new GameRunControler.GameLogicOverDelegate(CheckGameRunLogicOver);
                        NoRunOver = true;
                        GameTeachData.IsRunning = true;
                        break;
                    case GameTeachLogic.RunType_SetTeachSpecial:
                        GameTeachData.IsTeachSpecial = mRunType[RunIndex].m_Index;
                        break;
                    case GameTeachLogic.RunType_SaveData:
                        GlobalGameDate.SaveLevel();
                        GameTeachData.SaveData();
                        break;
                    case GameTeachLogic.RunType_SetGameTeach:
                        GlobalGameDate.GameTeachFlash = mRunType[RunIndex].m_Index;
                        break;
                    // Maps m_Index onto inventories: 0–5 to GameGood, 6–9 to GameMoneyGood, 10–12
                    // to GameEnergyGood, 13 to gold, 14 to crystal, 15 to GameLotterTimes and
                    // 16–18 to GameTimeGood. Higher indexes do nothing. For example, m_Index 8
                    // with m_Value 3 adds 3 to GameMoneyGood[2].
                    case GameTeachLogic.RunType_AddGoods:
                        if (mRunType[RunIndex].m_Index < 6)
                        {
                            GlobalGameDate.GameGood[mRunType[RunIndex].m_Index] += mRunType[RunIndex].m_Value;
                        }
                        else if (mRunType[RunIndex].m_Index < 10)
                        {
                            GlobalGameDate.GameMoneyGood[mRunType[RunIndex].m_Index - 6] += mRunType[RunIndex].m_Value;
                        }
                        else if (mRunType[RunIndex].m_Index < 13)
                        {
                            GlobalGameDate.GameEnergyGood[mRunType[RunIndex].m_Index - 10] += mRunType[RunIndex].m_Value;
                        }
                        else if (mRunType[RunIndex].m_Index == 13)
                        {
                            GlobalGameDate.Game_Gold += mRunType[RunIndex].m_Value;
                        }
                        else if (mRunType[RunIndex].m_Index == 14)
                        {
                            GlobalGameDate.Game_Crystal += mRunType[RunIndex].m_Value;
                        }
                        else if (mRunType[RunIndex].m_Index == 15)
                        {
                            GlobalGameDate.GameLotterTimes += mRunType[RunIndex].m_Value;
                        }
                        else if (mRunType[RunIndex].m_Index <= 18)
                        {
                            GlobalGameDate.GameTimeGood[mRunType[RunIndex].m_Index - 16] += mRunType[RunIndex].m_Value;
                        }
                        break;
                    case GameTeachLogic.RunType_SetRotation:
                        GameObject SetRotationCobj = GameObject.Find(mRunType[RunIndex].m_Name);
                        if (SetRotationCobj != null)
                        {
                            SetRotationCobj.transform.localRotation = Quaternion.Euler(CTools.getVector3(mRunType[RunIndex].m_float, mRunType[RunIndex].m_float2, mRunType[RunIndex].m_float3));
                        }
                        break;
                    case GameTeachLogic.RunType_WaitGoodsRemove:
                        GameObject GoodsRemoveObj = GameObject.Find(mRunType[RunIndex].m_Name);
                        GameRunControler GoodsGameRC = GoodsRemoveObj.GetComponent<GameRunControler>();
                        GoodsGameRC.GoodsRemoveOverEvent = new GameRunControler.RemoveOverDelegate(CheckGameRunGoodsRemoveOver);
                        NoRunOver = true;
                        GameTeachData.IsRunning = true;
                        break;
                    case GameTeachLogic.RunType_WaitTeachOver:
                        // Uses the static TeachOverEvent, so CheckGameTeachOver from anywhere
                        // releases this wait.
                        TeachOverEvent = new TeachOverDelegate(CheckRunTeachOver);
                        NoRunOver = true;
                        GameTeachData.IsRunning = true;
                        break;
                    case GameTeachLogic.RunType_SetUIBoxVisible:
                        GameObject SetUIBoxVisibleCobj = GameObject.Find(mRunType[RunIndex].m_Name);
                        if (SetUIBoxVisibleCobj != null)
                        {
                            CTools.SetBoxCollider(SetUIBoxVisibleCobj, mRunType[RunIndex].m_bool);
                        }
                        break;
                    case GameTeachLogic.RunType_SetScrollViewMove:
                        GameObject ScrollViewCobj = GameObject.Find(mRunType[RunIndex].m_Name);
                        if (ScrollViewCobj != null)
                        {
                            ScrollViewCobj.GetComponent<UIScrollView>().enabled = mRunType[RunIndex].m_bool;
                        }
                        break;
                    case GameTeachLogic.RunType_TeachGoods:
                        GameTeachData.IsTeachGoods = mRunType[RunIndex].m_Index;
                        break;
                    case GameTeachLogic.RunType_GoToBack:
                        // Returns to the step saved by the last GoTo with a positive m_Value;
                        // TouchGoToBackIndex already holds target minus one.
                        RunIndex = TouchGoToBackIndex;
                        break;
                    case GameTeachLogic.RunType_SaveVector3:
                        SaveVector3 = CTools.getVector3(mRunType[RunIndex].m_3Vector.x, mRunType[RunIndex].m_3Vector.y, mRunType[RunIndex].m_3Vector.z);
                        break;
                    case GameTeachLogic.RunType_SetPositionUseSave:
                        GameObject SetPositionUseSaveCobj = GameObject.Find(mRunType[RunIndex].m_Name);
                        if (SetPositionUseSaveCobj != null)
                        {
                            SetPositionUseSaveCobj.transform.localPosition = CTools.getVector3(SaveVector3.x, SaveVector3.y, SaveVector3.z);
                        }
                        break;
                    case GameTeachLogic.RunType_SaveString:
                        SaveString = mRunType[RunIndex].m_String;
                        break;
                    case GameTeachLogic.RunType_SetTextUseSave:
                        GameObject SetTextUseSaveCobj = GameObject.Find(mRunType[RunIndex].m_Name);
                        UILabel templ = SetTextUseSaveCobj.GetComponent<UILabel>();
                        templ.text = SaveString;
                        break;
                    case GameTeachLogic.RunType_SaveInt:
                        SaveInt = mRunType[RunIndex].m_Value;
                        break;
                    case GameTeachLogic.RunType_GoToUseSave:
                        // Returns to the step saved by SetGoToBackIndex, also stored as target
                        // minus one.
                        RunIndex = TouchSaveGoToBackIndex;
                        break;
                    case GameTeachLogic.RunType_SetGoToBackIndex:
                        TouchSaveGoToBackIndex = mRunType[RunIndex].m_Index - 1;
                        break;
                    case GameTeachLogic.RunType_AddJingli:
                        // Adds m_Index to energy and caps it at the value of
                        // RunType_SetGoToBackIndex, which is 40. For example, 38 plus 5 gives 43,
                        // which is clamped to 40.
                        GlobalGameDate.GameEnergy += mRunType[RunIndex].m_Index;
                        if (GlobalGameDate.GameEnergy >= RunType_SetGoToBackIndex)
                        {
                            GlobalGameDate.GameEnergy = RunType_SetGoToBackIndex;
                        }
                        break;
                }
                // Runs after every step, including jumps and waiting steps, so a wait resumes at
                // the following step.
                RunIndex++;
                if (RunIndex >= mRunType.Length)
                {
                    // Once the list is exhausted, the next idle pass re-checks the conditions
                    // instead of resuming.
                    NoRunOver = false;
                }
                Debug.Log("RunIndex:" + RunIndex);
            }
        }
    }

    /// <summary>
    /// Combines all entries with AND and stops at the first failure. An empty array passes. When
    /// the result is true, GlobleScriptInit is cleared as a side effect.
    /// </summary>
    bool checkCondition()
    {
        bool result = true;

        int i = 0;
        int j = 0;

        while (result && i < mConditionType.Length)
        {
            switch (mConditionType[i].m_Type)
            {
                // None forces a pass, even though an earlier failure would already have ended the
                // loop.
                case ConditionType_None:
                    result = true;
                    j++;
                    break;
                case ConditionType_GlobalData:
                    result = CTools.compare(GameTeachData.GlobalTeachData[mConditionType[i].m_Index],
                            mConditionType[i].m_Operate, mConditionType[i].m_Value,
                            mConditionType[i].m_Value1);
                    break;
                case ConditionType_LocalData:
                    result = CTools.compare(GameTeachData.LocalTeachData[mConditionType[i].m_Index], mConditionType[i].m_Operate,
                            mConditionType[i].m_Value, mConditionType[i].m_Value1);
                    break;
                case ConditionType_Level:
                    result = CTools.compare(GlobalGameDate.GameLevel, mConditionType[i].m_Operate, mConditionType[i].m_Value, mConditionType[i].m_Value1);
                    break;
                case ConditionType_UIName:
                    // Passes only when the GUI id held by gameGui equals m_Index.
                    if (mConditionType[i].m_Index == gameGui.CurrentGUIID)
                    {
                        result = true;
                    }
                    else
                    {
                        result = false;
                    }
                    break;
                case ConditionType_Special:
                    // Uses the three-argument compare with operator code 2 and m_Index + 1, so
                    // m_Index 0 is compared with 1.
                    result = CTools.compare(GameTeachData.IsGameRun, 2, mConditionType[i].m_Index + 1);
                    break;
                case ConditionType_TeachID:
                    // Compares the static id set through CheckGameTeachConditionID with m_Index
                    // using operator code 2.
                    result = CTools.compare(GameTeachConditionID, 2, mConditionType[i].m_Index);
                    break;
                case ConditionType_MaxLevel:
                    result = CTools.compare(GlobalGameDate.GameMaxLevel,
                            mConditionType[i].m_Operate, mConditionType[i].m_Value, mConditionType[i].m_Value1);
                    break;
            }
            i++;
        }
        if (result)
        {
            ScriptObject.GlobleScriptInit = false;
        }
        return result;
    }

    /// <summary>
    /// Gives each list at least one default entry. A default condition has type 0 (None), which
    /// passes. A default step has type 0 (GlobalData), which writes 0 into GlobalTeachData[0].
    /// </summary>
    public void UpdateLogic()
    {
        if (mConditionType == null || mConditionType.Length == 0)
        {
            mConditionType = new TeachConditionType[] { new TeachConditionType() };
        }
        if (mRunType == null || mRunType.Length == 0)
        {
            mRunType = new TeachRunType[] { new TeachRunType() };
        }
    }

    void OnEnable()
    {
        UpdateLogic();
    }

    void Reset()
    {
        UpdateLogic();
    }

    /// <summary>
    /// Signature shared by TeachOverEvent, CheckGameTeachOver and CheckRunTeachOver.
    /// </summary>
    public delegate void TeachOverDelegate(GameObject Cobj, int Index);
}
