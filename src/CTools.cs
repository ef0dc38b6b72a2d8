/*
 * Shared static helpers with no state of their own. They copy and fill arrays, pack a DateTime
 * into six-slot year-to-second arrays and compare or subtract such arrays, create and parent
 * prefab instances, toggle NGUI listeners, query Spine tracks, and format numbers and strings.
 */
using System;
using System.Text;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

//公用工具函数
public class CTools
{
    #region 数组
    /// <summary>
    /// Copies only the shorter length: with Des of 5 and Src of 3, indices 0 to 2 are copied and
    /// Des[3] and Des[4] keep their values. Des itself is returned.
    /// </summary>
    public static ObscuredInt[] ArrayCopy(ObscuredInt[] Des, ObscuredInt[] Src)
    {
        for (int i = 0; i < Des.Length && i < Src.Length; i++)
        {
            Des[i] = Src[i];
        }
        return Des;
    }
    public static int[] ArrayCopy(int[] Des, int[] Src)
    {
        for (int i = 0; i < Des.Length && i < Src.Length; i++)
        {
            Des[i] = Src[i];
        }
        return Des;
    }
    public static string[] ArrayCopy(string[] Des, string[] Src)
    {
        for (int i = 0; i < Des.Length && i < Src.Length; i++)
        {
            Des[i] = Src[i];
        }
        return Des;
    }
    public static void InitArray(ref ObscuredInt[] Array, int Value)
    {
        for (int i = 0; i < Array.Length; i++)
        {
            Array[i] = Value;
        }
    }
    public static void InitArray(ref int[] Array, int Value)
    {
        for (int i = 0; i < Array.Length; i++)
        {
            Array[i] = Value;
        }
    }
    #endregion

    #region 时间 数组存储 年 月 日 时 分 秒
    /// <summary>
    /// Time needs at least six slots, in order year, month, day, hour, minute and second; a shorter
    /// array throws.
    /// </summary>
    public static ObscuredInt[] GetTime(ObscuredInt[] Time, DateTime Now)
    {
        Time[0] = Now.Year;
        Time[1] = Now.Month;
        Time[2] = Now.Day;
        Time[3] = Now.Hour;
        Time[4] = Now.Minute;
        Time[5] = Now.Second;
        return Time;
    }
    public static int[] GetTime(int[] Time, DateTime Now)
    {
        Time[0] = Now.Year;
        Time[1] = Now.Month;
        Time[2] = Now.Day;
        Time[3] = Now.Hour;
        Time[4] = Now.Minute;
        Time[5] = Now.Second;
        return Time;
    }
    /// <summary>
    /// The same layout, written into row Index of a table.
    /// </summary>
    public static void GetTime(int Index, int[,] Time, DateTime Now)
    {
        Time[Index, 0] = Now.Year;
        Time[Index, 1] = Now.Month;
        Time[Index, 2] = Now.Day;
        Time[Index, 3] = Now.Hour;
        Time[Index, 4] = Now.Minute;
        Time[Index, 5] = Now.Second;
    }
    //数组转时间，不合法返回false
    private static bool GetDateTime(ObscuredInt[] Time, out DateTime Result)
    {
        Result = DateTime.MinValue;
        if (Time == null || Time.Length < 6)
        {
            return false;
        }
        try
        {
            // The DateTime constructor throws on impossible values such as month 13 or February
            // 30, and that case becomes false.
            Result = new DateTime(Time[0], Time[1], Time[2], Time[3], Time[4], Time[5]);
            return true;
        }
        catch (ArgumentOutOfRangeException)
        {
            return false;
        }
    }
    //比较时间 1 存档时间晚于现在 -1 早于现在 0 相同 -2 存档时间不合法
    public static int CompareTime(ObscuredInt[] Time, DateTime Now)
    {
        DateTime SaveTime;
        if (!GetDateTime(Time, out SaveTime))
        {
            // -2 lets callers tell an unreadable saved time apart from the three ordering results.
            return -2;
        }
        return CompareTime(SaveTime, Now);
    }
    public static int CompareTime(DateTime Time1, DateTime Time2)
    {
        if (Time1 > Time2)
        {
            return 1;
        }
        if (Time1 < Time2)
        {
            return -1;
        }
        return 0;
    }
    //两个时间相差的秒数（现在 - 存档）
    public static int CalculateTime(ObscuredInt[] Time, DateTime Now)
    {
        DateTime SaveTime;
        if (!GetDateTime(Time, out SaveTime))
        {
            return 0;
        }
        // The result is positive when the saved time is past: saved 10:00:00 and now 10:01:30 give
        // 90. Fractions are cut off, and an invalid array gives 0, the same as equal times.
        return (int)(Now - SaveTime).TotalSeconds;
    }
    public static double GetSystemMilliSeconds()
    {
        // Measured from the local DateTime.Now, so the value is offset by the local time zone
        // compared with a UTC timestamp.
        return (DateTime.Now - new DateTime(1970, 1, 1)).TotalMilliseconds;
    }
    #endregion

    #region 物体 按钮
    public static Vector3 getVector3(float X, float Y, float Z)
    {
        return new Vector3(X, Y, Z);
    }
    public static Vector3 getVector3(float X, float Y)
    {
        return new Vector3(X, Y, 0f);
    }
    public static GameObject CreatObj(GameObject CObj, float X, float Y, float Z, Transform Parent)
    {
        return CreatObj(CObj, X, Y, Z, false, Parent);
    }
    //IsWorld 为true时X Y Z是世界坐标
    public static GameObject CreatObj(GameObject CObj, float X, float Y, float Z, bool IsWorld, Transform Parent)
    {
        GameObject obj = UnityEngine.Object.Instantiate(CObj) as GameObject;
        obj.transform.parent = Parent;
        if (IsWorld)
        {
            // The position is set after parenting, so the world position holds whatever the
            // parent's transform is.
            obj.transform.position = getVector3(X, Y, Z);
        }
        else
        {
            obj.transform.localPosition = getVector3(X, Y, Z);
        }
        // The prefab's rotation and scale never carry over; the instance always gets identity
        // rotation and unit scale.
        obj.transform.localRotation = Quaternion.Euler(0, 0, 0);
        obj.transform.localScale = getVector3(1, 1, 1);
        return obj;
    }
    //设置物体及其子物体上的按钮能否点击
    public static void SetButtonCanOnClick(GameObject Cobj, bool CanOnClick)
    {
        if (Cobj == null)
        {
            return;
        }
        // GetComponentsInChildren skips inactive children by default, so listeners on inactive
        // children keep their state.
        UIEventListener[] Buttons = Cobj.GetComponentsInChildren<UIEventListener>();
        for (int i = 0; i < Buttons.Length; i++)
        {
            Buttons[i].enabled = CanOnClick;
        }
    }
    public static void SetButtonCanOnClick(UIEventListener Button, bool CanOnClick)
    {
        if (Button != null)
        {
            SetButtonCanOnClick(Button.gameObject, CanOnClick);
        }
    }
    //教学时只设置当前物体的按钮
    public static void SetButtonCanOnClickTeach(GameObject Cobj, bool CanOnClick)
    {
        if (Cobj == null)
        {
            return;
        }
        // Only listeners on Cobj itself change; its children are left as they are.
        UIEventListener[] Buttons = Cobj.GetComponents<UIEventListener>();
        for (int i = 0; i < Buttons.Length; i++)
        {
            Buttons[i].enabled = CanOnClick;
        }
    }
    //打开对话框时屏蔽面板的点击
    public static void SetBoxCollider(GameObject Cobj, bool Enable)
    {
        SetButtonCanOnClick(Cobj, Enable);
    }
    public static bool GetCanOnClick(UIEventListener Button)
    {
        return Button != null && Button.enabled;
    }
    //Spine动画按钮：AnimName 是否还在第0轨播放（未播完）
    public static bool IsAnimPlaying(SkeletonAnimation Anim, string AnimName)
    {
        if (Anim == null)
        {
            return false;
        }
        Spine.TrackEntry entry = Anim.state.GetCurrent(0);
        // False when track 0 is empty, holds a different animation, or has completed.
        return entry != null && entry.Animation.Name == AnimName && !entry.IsComplete();
    }
    public static void SetSkeletonAnimation(GameObject Cobj)
    {
        // Cobj must not be null.
        SkeletonAnimation[] Anims = Cobj.GetComponentsInChildren<SkeletonAnimation>();
        for (int i = 0; i < Anims.Length; i++)
        {
            if (Anims[i].skeleton != null)
            {
                Anims[i].skeleton.SetToSetupPose();
            }
        }
    }
    public static void SetUILabelColor(UILabel Label, float R, float G, float B, float A)
    {
        // Channels are given as 0 to 255: 255, 128, 0, 255 becomes 1, about 0.502, 0, 1.
        Label.color = new Color(R / 255f, G / 255f, B / 255f, A / 255f);
    }
    public static void SetUISpriteColor(UISprite Sprite, float R, float G, float B, float A)
    {
        Sprite.color = new Color(R / 255f, G / 255f, B / 255f, A / 255f);
    }
    #endregion

    #region 数字 字符串
    //数字字符串前面补0到Length位
    public static string getNumString(string Num, int Length)
    {
        // Only pads: "7" with 3 gives "007", and "1234" with 3 stays "1234".
        return Num.PadLeft(Length, '0');
    }
    //等差数列前N项和
    public static int getSn(int A1, int N, int D)
    {
        // A1 2, N 4, D 3 gives 8 + 36/2 = 26, which is 2+5+8+11. N*(N-1) is always even, so the
        // halving is exact.
        return N * A1 + N * (N - 1) * D / 2;
    }
    //Operate: 0 < 1 <= 2 == 3 >= 4 > 5 != 6 在[Value,Value1]之间
    public static bool compare(int Data, int Operate, int Value, int Value1 = 0)
    {
        switch (Operate)
        {
            case 0: return Data < Value;
            case 1: return Data <= Value;
            case 2: return Data == Value;
            case 3: return Data >= Value;
            case 4: return Data > Value;
            case 5: return Data != Value;
            // Both ends are included; any other Operate gives false.
            case 6: return Data >= Value && Data <= Value1;
        }
        return false;
    }
    public static string GetStringNoLinefeed(string Text)
    {
        // Both carriage returns and line feeds are removed.
        return Text.Replace("\r", string.Empty).Replace("\n", string.Empty);
    }
    public static string GetStringNoSpace(string Text)
    {
        return Text.Replace(" ", string.Empty);
    }
    //保留Num位小数的字符串
    public static string GetFloatNum(float Value, int Num)
    {
        // 3.14159 with 2 gives "3.14", using the current culture's decimal separator.
        return Value.ToString("F" + Num);
    }
    //保留Num位小数
    public static float GetFloatUseNum(float Value, int Num)
    {
        // Math.Round rounds halves to even, so 2.5 with 0 gives 2.
        return (float)Math.Round(Value, Num);
    }
    #endregion
}
