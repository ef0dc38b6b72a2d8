/*
 * Fills a notice panel from Server_Player.MyNoticeList when it starts and removes it when it
 * closes. Exit only sets the animator's "Close" flag. Close clears that flag, re-enables the
 * buttons on CobjControler and destroys the panel at the end of the frame.
 */
using UnityEngine;
using System.Collections;
using System;

    public class GameNoticeControler : MonoBehaviour
    {
        public UIEventListener Button_Exit;

        public UILabel DayTime;
        public UILabel NationWideNotice;
        public UILabel FriendNotice1;
        public UILabel FriendNotice2;
        public UISprite FriendHead1;
        public UISprite FriendHead2;
        private Animator anim;
        [HideInInspector]
        public GameObject CobjControler;

        void Start()
        {
            Button_Exit.onClick = ExitOnClick;

            anim = GetComponent<Animator>();
            InitStart();
        }

        // Use this for initialization
        public void InitStart()
        {
            // Date parts are not zero-padded, so month 3 shows as 3, not 03.
            DayTime.text = DateTime.Now.Year + "/" + DateTime.Now.Month + "/" + DateTime.Now.Day;
            int TempTimes = 0;
            int TempTimesFriend = 0;
            // Type-0 notices go to the nationwide label, and if there are several, the last one in
            // the list wins. Other types fill the two friend slots in list order. A third friend
            // notice or later is counted but not displayed.
            for (int i = 0; i < Server_Player.MyNoticeList.Count; i++)
            {
                if (Server_Player.MyNoticeList[i].NoticeTypeId == 0)
                {
                    NationWideNotice.text = Server_Player.MyNoticeList[i].NoticeContent;
                    TempTimes++;
                }
                else
                {
                    if (TempTimesFriend == 0)
                    {
                        FriendNotice1.text = Server_Player.MyNoticeList[i].NoticeContent;
                        // Either branch yields GameSet_Head followed by the head id, e.g. id 4
                        // gives GameSet_Head4.
                        if (Server_Player.MyNoticeList[i].NoticeHeadId == 0)
                        {
                            FriendHead1.spriteName = "GameSet_Head0";
                        }
                        else
                        {
                            FriendHead1.spriteName = "GameSet_Head" + Server_Player.MyNoticeList[i].NoticeHeadId;
                        }
                    }
                    else if (TempTimesFriend == 1)
                    {
                        FriendNotice2.text = Server_Player.MyNoticeList[i].NoticeContent;
                        if (Server_Player.MyNoticeList[i].NoticeHeadId == 0)
                        {
                            FriendHead2.spriteName = "GameSet_Head0";
                        }
                        else
                        {
                            FriendHead2.spriteName = "GameSet_Head" + Server_Player.MyNoticeList[i].NoticeHeadId;
                        }
                    }
                    // Counts every friend notice so the next one lands in slot 2, and later ones
                    // match neither slot.
                    TempTimesFriend++;
                }
            }
        }
        void ExitOnClick(GameObject button)
        {
            anim.SetBool("Close", true);
        }

        public void Close(GameObject Cobj)
        {
            // Resets the flag before the deferred destroy, then hands clicks back to the object
            // that opened the panel.
            anim.SetBool("Close", false);
            StartCoroutine(CloseGameObject());
            if (CobjControler != null)
            {
                CTools.SetButtonCanOnClick(CobjControler, true);
            }
        }

        IEnumerator CloseGameObject()
        {
            yield return new WaitForEndOfFrame();
            Destroy(gameObject);
        }

        // Update is called once per frame
        void Update()
        {
        }
    }
