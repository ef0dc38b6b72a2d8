/*
 * Holds one friend's profile (identity, head icon number, level, star, honor and score counters,
 * signature, rank) plus static comparisons for sorting friend lists. Each comparison orders by a
 * single field, highest first, and can be passed to List.Sort; ties keep no defined order.
 */
using System;
using UnityEngine;
public class MyFriends
{
    public String PlayerID = string.Empty;
    public String PlayerName = string.Empty;
    public int PlayerHead = 1;
    public int PlayerMaxLevel = 1;
    public int PlayerHeroLevel = 1;
    public int PlayerMaxStar = 1;
    public int PlayerMaxHonors = 1;
    public int PlayerScoreFlash = 0;
    public int PlayerScoreClassics = 0;
    public int PlayerScoreQuick = 0;
    public String PlayerSignature = string.Empty;
    /// <summary>
    /// These three arrays each hold three zero-filled slots, allocated separately for every
    /// instance.
    /// </summary>
    public int[] PlayerCombo = new int[3];
    public int[] PlayerLine = new int[3];
    public int[] PlayerSpeed = new int[3];
    public int PlayerRank = 0;
    public MyFriends()
    {
    }
    public MyFriends(String id, String playerName, int HeadId, int MaxLevel, int Stars,String Signature)
    {
        Init(id, playerName, HeadId, MaxLevel, Stars, Signature);
    }
    /// <summary>
    /// Only these six fields change; hero level, honors, scores, the arrays and rank keep their
    /// defaults (1 or 0) or any earlier values.
    /// </summary>
    public void Init(String id, String playerName, int HeadId, int MaxLevel, int Stars, String Signature)
    {
        PlayerID = id;
        PlayerName = playerName;
        PlayerHead = HeadId;
        PlayerMaxLevel = MaxLevel;
        PlayerMaxStar = Stars;
        PlayerSignature = Signature;
    }
    /// <summary>
    /// Comparing the second item to the first reverses the order: with hero levels 3 and 5,
    /// 5.CompareTo(3) is positive, so the level-5 friend sorts first.
    /// </summary>
    public static int CompareByLevelDesOrder(MyFriends Iitem1, MyFriends Iitem2)
    {
        return Iitem2.PlayerHeroLevel.CompareTo(Iitem1.PlayerHeroLevel);
    }
    /// <summary>
    /// This comparison orders by PlayerMaxLevel.
    /// </summary>
    public static int CompareByHeroLevelDesOrder(MyFriends Iitem1, MyFriends Iitem2)
    {
        return Iitem2.PlayerMaxLevel.CompareTo(Iitem1.PlayerMaxLevel);
    }
    public static int CompareByStarDesOrder(MyFriends Iitem1, MyFriends Iitem2)
    {
        return Iitem2.PlayerMaxStar.CompareTo(Iitem1.PlayerMaxStar);
    }
    public static int CompareByHonorsDesOrder(MyFriends Iitem1, MyFriends Iitem2)
    {
        return Iitem2.PlayerMaxHonors.CompareTo(Iitem1.PlayerMaxHonors);
    }
    public static int CompareByFlashDesOrder(MyFriends Iitem1, MyFriends Iitem2)
    {
        return Iitem2.PlayerScoreFlash.CompareTo(Iitem1.PlayerScoreFlash);
    }
    public static int CompareByClassicsDesOrder(MyFriends Iitem1, MyFriends Iitem2)
    {
        return Iitem2.PlayerScoreClassics.CompareTo(Iitem1.PlayerScoreClassics);
    }
    public static int CompareByQuickDesOrder(MyFriends Iitem1, MyFriends Iitem2)
    {
        return Iitem2.PlayerScoreQuick.CompareTo(Iitem1.PlayerScoreQuick);
    }
}
