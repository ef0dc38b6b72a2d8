/*
 * Holds one level's Inspector settings and its running counters: star powers, score, steps, time
 * and tiles, all stored in anti-cheat obscured types. CheckGamePass tests the counters against the
 * goal chosen by PassLevelType. CheckGameOver calls it first, so a passed level never reports
 * failure, and then applies the GameOverType time or step limit. CheckGameFailProgress turns the
 * same counters into a value where meeting the goal exactly gives 10. Start must run before type 6
 * progress is read, because it sums the counted Hang rows into mhangCount.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using UnityEngine;

/// <summary>
/// With ExecuteInEditMode, OnEnable and Reset also run in the editor, so UpdateStar fills empty
/// arrays while a level is being edited.
/// </summary>
[ExecuteInEditMode]
public class GameManager : MonoBehaviour {
    [Serializable]
    public class Hang {
        public int m_hang;

        public int m_Num;

        public int m_Type;

        public Hang () {
        }
    }

    /// <summary>
    /// Not read anywhere in this class.
    /// </summary>
    public const int PassLevelTypeID_Hang = 8;

    public bool InitStart;

    public bool InitSteel;

    public bool InitCanMove;

    public int InitBlockLength;

    public bool IsTeaching;

    public bool GameLayerCannotMove;

    public int InitSteelLeftLength;

    public int InitSteelRightLength;

    /// <summary>
    /// Chooses the case in CheckGamePass and CheckGameFailProgress. Type 0 reads
    /// PassLevelParameter1-3, types 1, 2, 4, 5, 7 and 8 read PassLevelParameter, type 3 asks Court,
    /// and type 6 reads m_Hang.
    /// </summary>
    public int PassLevelType;

    public int PassLevelParameter;

    public int PassLevelParameter_N;

    public int PassLevelParameter1;

    public int PassLevelParameter2;

    public int PassLevelParameter3;

    public GameManager.Hang[] m_Hang;

    /// <summary>
    /// 0 means no fail rule, 1 fails once pGameTime reaches GameOverParameter, and 2 fails once
    /// pGameStep reaches it.
    /// </summary>
    public int GameOverType;

    public int GameOverParameter;

    public int BlockSpeed;

    public bool SpeedCanAdd;

    public int StartNextNum;

    public int StartHoldNum;

    public int StartBlockLength = 6;

    public bool isUseFixedBlock;

    public int[] FixedBlockArray;

    public int GameModeType;

    public bool GameMode_Normal = true;

    public bool GameMode_Oracle = true;

    public bool GameMode_Crazy = true;

    public int GameMode_NormalPower;

    public int GameMode_OraclePower;

    public int GameMode_CrazyPower;

    public int GameFirstScore;

    public int GameSecondScore;

    public int GameThirdScore;

    public int GameViewMoveType;

    public int GameViewMoveType1;

    public int GameViewParameter;

    public int GameViewMoveRate;

    public int GameViewMoveNGrid;

    public int GameViewMoveStep;

    public float GameViewMoveTime;

    public int GameBlockRandom1 = 100;

    public int GameBlockRandom2 = 100;

    public int GameBlockRandom3 = 100;

    public int GameBlockRandom4 = 100;

    public int GameBlockRandom5 = 100;

    public int GameBlockRandom6 = 100;

    public int GameBlockRandom7 = 100;

    public int GameBlockRandom8;

    public int GameBlockStar_Qing;

    public int GameBlockStar_Huang;

    public int GameBlockStar_Cheng;

    public int GameBlockStar_Lan;

    public int GameBlockStar_Zi;

    public int GameBlockStar_Lv;

    public int GameBlockStar_Hong;

    public int GameBlockStar_Ice;

    public int GameBlock_Special;

    /// <summary>
    /// Private obscured backing fields, reached only through the m-prefixed properties below.
    /// </summary>
    private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt pGameStarPower;

    private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt pGameStarPower1;

    private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt pGameStarPower2;

    private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt pGameScore;

    private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt pGameStep;

    private CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat pGameTime;

    private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt pGameTile;

    /// <summary>
    /// Total m_Num over the counted Hang rows, summed once in Start and 0 before that.
    /// </summary>
    private int mhangCount;

    public ObscuredInt mGameStarPower {
        get {
            return this.pGameStarPower;
        }
        set {
            this.pGameStarPower = value;
        }
    }

    public ObscuredInt mGameStarPower1 {
        get {
            return this.pGameStarPower1;
        }
        set {
            this.pGameStarPower1 = value;
        }
    }

    public ObscuredInt mGameStarPower2 {
        get {
            return this.pGameStarPower2;
        }
        set {
            this.pGameStarPower2 = value;
        }
    }

    public ObscuredInt mGameScore {
        get {
            return this.pGameScore;
        }
        set {
            this.pGameScore = value;
        }
    }

    public ObscuredInt mGameStep {
        get {
            return this.pGameStep;
        }
        set {
            this.pGameStep = value;
        }
    }

    public ObscuredFloat mGameTime {
        get {
            return this.pGameTime;
        }
        set {
            this.pGameTime = value;
        }
    }

    public ObscuredInt mGameTile {
        get {
            return this.pGameTile;
        }
        set {
            this.pGameTile = value;
        }
    }

    public int CheckGamePass (Court court) {
        int passLevelType = this.PassLevelType;
        int num;
        switch (passLevelType) {
            // Type 0 passes only when all three star powers reach their own targets.
            case 0: {
                    if (this.PassLevelParameter1 <= this.pGameStarPower
                        && this.PassLevelParameter2 <= this.pGameStarPower1
                        && this.PassLevelParameter3 <= this.pGameStarPower2) {
                        num = 1;
                        return num;
                    }
                    break;
                }
            case 1: {
                    // For example, PassLevelParameter 500 and score 520 returns 1; score 499 falls
                    // through to 0.
                    if (this.PassLevelParameter <= this.pGameScore) {
                        num = 1;
                        return num;
                    }
                    break;
                }
            case 2: {
                    if (this.PassLevelParameter <= this.pGameTime) {
                        num = 1;
                        return num;
                    }
                    break;
                }
            case 3: {
                    if (court.CheckInitOver()) {
                        num = 1;
                        return num;
                    }
                    break;
                }
            case 4: {
                    if (this.PassLevelParameter <= this.pGameTile) {
                        num = 1;
                        return num;
                    }
                    break;
                }
            case 5: {
                    if (this.PassLevelParameter <= this.pGameTile) {
                        num = 1;
                        return num;
                    }
                    break;
                }
            case 6: {
                    // Type 6 returns 0 as soon as one counted row still has m_Num above 0, and 1
                    // otherwise.
                    int hangNum = this.GetHangNum();
                    for (int i = 0; i < this.m_Hang.Length; i++) {
                        if (i < hangNum && this.m_Hang[i].m_Num > 0) {
                            num = 0;
                            return num;
                        }
                    }
                    num = 1;
                    return num;
                }
            case 7: {
                    if (this.PassLevelParameter <= this.pGameTile) {
                        num = 1;
                        return num;
                    }
                    break;
                }
            case 8: {
                    if (this.PassLevelParameter <= this.pGameTile) {
                        num = 1;
                        return num;
                    }
                    break;
                }
        }
        num = 0;
        return num;
    }

    public float CheckGameFailProgress () {
        // Type 3 and unknown types return 0.
        float num = 0f;
        switch (this.PassLevelType) {
            case 0:
                // For example, targets of 3, 3 and 4 with powers of 2, 1 and 2 give 10 * 5 / 10 =
                // 5.
                num = 10f * (float)(this.pGameStarPower + this.pGameStarPower1 + this.pGameStarPower2)
                    / (float)(this.PassLevelParameter1 + this.PassLevelParameter2 + this.PassLevelParameter3);
                break;
            case 1:
                num = 10f * (float)this.pGameScore / (float)this.PassLevelParameter;
                break;
            case 2:
                num = 10f * (float)this.pGameTime / (float)this.PassLevelParameter;
                break;
            case 3:
                break;
            case 4:
                num = 10f * (float)this.pGameTile / (float)this.PassLevelParameter;
                break;
            case 5:
                num = 10f * (float)this.pGameTile / (float)this.PassLevelParameter;
                break;
            case 6: {
                    int hangNum = this.GetHangNum();
                    int num2 = 0;
                    for (int i = 0; i < this.m_Hang.Length; i++) {
                        if (i < hangNum && this.m_Hang[i].m_Num > 0) {
                            num2 += this.m_Hang[i].m_Num;
                        }
                    }
                    // Cleared share of the starting total. For example, mhangCount 12 with 3 still
                    // left gives 10 * 9 / 12 = 7.5.
                    num = 10f * (float)(this.mhangCount - num2) / (float)this.mhangCount;
                    break;
                }
            case 7:
                num = 10f * (float)this.pGameTile / (float)this.PassLevelParameter;
                break;
            case 8:
                num = 10f * (float)this.pGameTile / (float)this.PassLevelParameter;
                break;
            default:
                break;
        }
        return num;
    }

    public int GetHangNum () {
        // Returns the highest m_Type plus one. For example, types {0, 1, 0} give 2, so only rows 0
        // and 1 count. An all-zero set of types gives 1.
        int num = 0;
        for (int i = 0; i
            < this.m_Hang.Length; i++) {
            if (this.m_Hang[i].m_Type > num) {
                num = this.m_Hang[i].m_Type;
            }
        }
        return num + 1;
    }

    public int CheckGameOver (Court court) {
        int num;
        // A passed level returns 0 before any fail rule is tried, so reaching the goal and the
        // limit on the same check still counts as a pass.
        if (this.CheckGamePass(court) > 0) {
            num = 0;
        }
        else {
            int gameOverType = this.GameOverType;
            switch (gameOverType) {
                case 0:
                    num = 0;
                    return num;
                case 1: {
                        if (this.GameOverParameter <= this.pGameTime) {
                            num = -1;
                            return num;
                        }
                        break;
                    }
                case 2: {
                        // For example, GameOverParameter 30 with pGameStep at 30 and the goal
                        // unmet returns -1.
                        if (this.GameOverParameter <= this.pGameStep) {
                            num = -1;
                            return num;
                        }
                        break;
                    }
            }
            num = 0;
        }
        return num;
    }

    private void Start () {
        // The same row filter as CheckGamePass, so progress and the pass test see the same rows.
        int hangNum = this.GetHangNum();
        for (int i = 0; i
            < this.m_Hang.Length; i++) {
            if (i < hangNum) {
                this.mhangCount += this.m_Hang[i].m_Num;
            }
        }
    }

    private void Update () {
    }

    public void UpdateStar () {
        // Keeps at least one Hang row and one fixed block entry, so code that indexes or loops
        // over them finds something there.
        if (this.m_Hang == null
            || this.m_Hang.Length == 0) {
            this.m_Hang = new GameManager.Hang[] {
                new GameManager.Hang() };
        }
        if (this.FixedBlockArray == null
            || this.FixedBlockArray.Length == 0) {
            this.FixedBlockArray = new int[1];
        }
    }

    private void OnEnable () {
        this.UpdateStar();
    }

    /// <summary>
    /// Unity calls Reset in the editor when the component is added or reset, which fills the arrays
    /// as OnEnable does.
    /// </summary>
    private void Reset () {
        this.UpdateStar();
    }
}
