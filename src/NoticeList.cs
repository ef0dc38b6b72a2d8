/// <summary>
/// Field-only notice record: a type ID, content text, and a head ID defaulting to 1.
/// </summary>
public class NoticeList
{
    public int NoticeTypeId = 0;
    public string NoticeContent = string.Empty;
    public int NoticeHeadId = 1;
    public NoticeList()
    {
    }
}
