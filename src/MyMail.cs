/*
 * Field-only mail record. Numeric IDs and type start at -1 and strings start empty until they are
 * filled in.
 */
using System;

public class MyMail
{
    public int MailID = -1;
    public int MailType = -1;
    public String MailTitle = string.Empty;
    public String MailContent = string.Empty;
    public String MailForm = string.Empty;
    public int MailFormHead = 0;
    public String MailFormName = string.Empty;
    public int MailGoodId = -1;
    public int MailGoodCount = 0;
    public int MailState = 0;
    public String MailOther = string.Empty;
    public MyMail()
    {
    }
}
