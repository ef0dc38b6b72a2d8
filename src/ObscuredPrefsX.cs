/*
 * Wraps ObscuredPrefs so missing keys read as 0, 0f or false, and stores ObscuredInt arrays as one
 * comma-joined string under a single key. GetIntArray and SetIntArray work as a pair: for example
 * {3, 0, 12} is saved as "3,0,12" and read back as three values.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using CodeStage.AntiCheat.Storage;

//加密存储 数组存成以逗号分隔的字符串
public class ObscuredPrefsX
{
    public static bool HasKey(string key)
    {
        return ObscuredPrefs.HasKey(key);
    }
    public static int GetInt(string key)
    {
        return ObscuredPrefs.GetInt(key, 0);
    }
    public static void SetInt(string key, int value)
    {
        ObscuredPrefs.SetInt(key, value);
    }
    public static float GetFloat(string key)
    {
        return ObscuredPrefs.GetFloat(key, 0f);
    }
    public static void SetFloat(string key, float value)
    {
        ObscuredPrefs.SetFloat(key, value);
    }
    public static bool GetBool(string key)
    {
        return ObscuredPrefs.GetBool(key, false);
    }
    public static void SetBool(string key, bool value)
    {
        ObscuredPrefs.SetBool(key, value);
    }
    public static ObscuredInt[] GetIntArray(string key)
    {
        string value = ObscuredPrefs.GetString(key, string.Empty);
        if (string.IsNullOrEmpty(value))
        {
            // An empty array is saved as an empty string, so it reads back here as an empty array,
            // not null.
            return new ObscuredInt[0];
        }
        string[] parts = value.Split(',');
        ObscuredInt[] result = new ObscuredInt[parts.Length];
        for (int i = 0; i < parts.Length; i++)
        {
            int num = 0;
            // A part that doesn't parse becomes 0 rather than throwing, so the array keeps its
            // length.
            int.TryParse(parts[i], out num);
            result[i] = num;
        }
        return result;
    }
    public static bool SetIntArray(string key, ObscuredInt[] value)
    {
        if (value == null)
        {
            // Null writes nothing and reports false.
            return false;
        }
        string[] parts = new string[value.Length];
        for (int i = 0; i < value.Length; i++)
        {
            parts[i] = ((int)value[i]).ToString();
        }
        ObscuredPrefs.SetString(key, string.Join(",", parts));
        return true;
    }
}
