/*
 * Builds the mail list from Server_Player.MyMailList and rebuilds it whenever that list changes.
 * Start shows the cached mails at once, and fetches them from the server again only when the
 * static IsRefreshFriend flag is set. A click finds its mail by the item's position in
 * MailItemList. It acts on the mail's type, removes the mail and rebuilds the list. Exit goes back
 * to the map or to the main menu, depending on the view open before this one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 邮件界面：列出Server_Player.MyMailList，点击邮件处理（好友申请同意、精力求助回复、领取附件）
/// </summary>
public class GameMailControler : MonoBehaviour
{
	public const int MailType_FriendRequest = 1;	//好友申请
	public const int MailType_EnergyHelp = 3;		//精力求助

	/// <summary>
	/// The flag is static, so it outlives this view. Start clears it, and later openings reuse the
	/// cached list until other code sets it again.
	/// </summary>
	public static bool IsRefreshFriend = true;		//需要重新获取邮件

	public UIEventListener Button_Exit;
	public Transform ItemParent;
	public GameObject ItemObj;			//邮件条目（子物体有UILabel）
	public GameObject NoMailShow;
	public float ItemHeight = 130f;

	private List<GameObject> MailItemList = new List<GameObject>();
	private GameGUIControler gameGui;
	private int FromView;

	void Start()
	{
		gameGui = GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
		FromView = gameGui.PreGUIID;
		Button_Exit.onClick = ExitOnClick;
		InitMail();
		if (IsRefreshFriend)
		{
			IsRefreshFriend = false;
			StartCoroutine(RefreshMail());
		}
	}

	IEnumerator RefreshMail()
	{
		yield return Server_Player.GetMails();
		InitMail();
	}

	/// <summary>
	/// 列出所有邮件
	/// </summary>
	public void InitMail()
	{
		for (int i = 0; i < MailItemList.Count; i++)
		{
			Destroy(MailItemList[i]);
		}
		MailItemList.Clear();
		List<MyMail> mails = Server_Player.MyMailList;
		for (int i = 0; i < mails.Count; i++)
		{
			// Each item is placed at y = -ItemHeight * i. For example, the third mail (i = 2) sits
			// at -260 with the default height of 130.
			GameObject Cobj = CTools.CreatObj(ItemObj, 0, -ItemHeight * i, 0, ItemParent);
			Cobj.name = "Mail" + i;
			UILabel text = Cobj.GetComponentInChildren<UILabel>();
			if (text != null)
			{
				text.text = GetMailText(mails[i]);
			}
			UIEventListener.Get(Cobj).onClick = MailOnClick;
			MailItemList.Add(Cobj);
		}
		// Records the count actually shown, so it drops by one after each handled mail.
		GlobalGameDate.PlayerMailCount = mails.Count;
		NoMailShow.SetActive(mails.Count == 0);
	}

	string GetMailText(MyMail mail)
	{
		// Uses the raw MailForm value when the mail has no display name.
		string from = string.IsNullOrEmpty(mail.MailFormName) ? mail.MailForm : mail.MailFormName;
		string text = mail.MailTitle + "\n" + from + "：" + mail.MailContent;
		// An id of 0 still counts as an attachment. Only a negative id, or a count of 0 or less,
		// means there is none.
		if (mail.MailGoodId >= 0 && mail.MailGoodCount > 0)
		{
			text += "\n附件 x" + mail.MailGoodCount;
		}
		return text;
	}

	void MailOnClick(GameObject button)
	{
		// This lookup depends on MailItemList and MyMailList being built in the same order. An
		// index of -1, or one past the end of MyMailList, is ignored.
		int Index = MailItemList.IndexOf(button);
		if (Index < 0 || Index >= Server_Player.MyMailList.Count)
		{
			return;
		}
		MyMail mail = Server_Player.MyMailList[Index];
		if (mail.MailType == MailType_FriendRequest)
		{
			StartCoroutine(Server_Player.agreementFriend(mail.MailForm));
			GameFriendControler.IsRefreshFriend = true;
			GameAddFriendControler.IsRefreshFriend = true;
		}
		else if (mail.MailType == MailType_EnergyHelp)
		{
			//回复好友一个精力瓶
			StartCoroutine(Server_Player.SendMail("", "", mail.MailForm, " ", "10", "1", "4"));
			GlobalGameDate.TaskCount(14, 0);
		}
		else if (mail.MailGoodId >= 0 && mail.MailGoodCount > 0)
		{
			//领取附件：由获得道具界面关闭时加入
			GameObject goodsObj = gameGui.CreateGUIPrefab(51);
			GameGoodsLockOKControler goodsShow = goodsObj.GetComponent<GameGoodsLockOKControler>();
			if (goodsShow != null)
			{
				// Blocks this view's buttons while the goods window is open, and passes this
				// object to that window.
				CTools.SetButtonCanOnClick(gameObject, false);
				goodsShow.Init(gameObject, 1, false, new int[] { mail.MailGoodId }, new int[] { mail.MailGoodCount });
			}
		}
		// Every clicked mail is removed. A mail of any other type with no attachment is only
		// deleted.
		Server_Player.MyMailList.RemoveAt(Index);
		InitMail();
	}

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape) && CTools.GetCanOnClick(Button_Exit))
		{
			ExitOnClick(null);
		}
	}

	void ExitOnClick(GameObject button)
	{
		if (FromView == GameGUIControler.GUIID_GameMap)
		{
			gameGui.ShowGameMap(true, true);
		}
		else
		{
			gameGui.ShowGameMainMeun();
		}
	}
}
