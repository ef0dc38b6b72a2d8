/*
 * Plain field-only records for per-level user scores and per-level user text entries with praise
 * counts.
 */
using UnityEngine;
public class LevelInfo
{
    public int UserHead;
    public int LevelScore;
    public string UserID = string.Empty;
    public string UserName = string.Empty;
}
public class LevelDescInfo
{
    public int ID;
    public string UserID = string.Empty;
    public string UserName = string.Empty;
    public string DescText = string.Empty;
    public int PraiseCount;
}
