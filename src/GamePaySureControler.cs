/*
 * Confirmation dialog shown before a payment. Init stores the pay code, price, name and count plus
 * the object that opened the dialog, and InitStart builds the notice text from them. Confirm
 * (Button_Back) closes the dialog and passes the same four values to gameGui.MiPay.pay. Exit, or
 * Escape/Menu, closes it and reports the stored code as finished with "2". Init must run before
 * Start calls InitStart, or the text lacks the name and price.
 */
using UnityEngine;
using System.Collections;

    public class GamePaySureControler : MonoBehaviour
    {
        public UIEventListener Button_Exit;
        public UIEventListener Button_Back;
        public UILabel ShowLable;
        string Price;
        string PayCode;
        string PayName;
        GameObject payObj;
        string PayNum;
        GameGUIControler gameGui;

        Animator anim;
        // Use this for initialization
        void Start()
        {
            gameGui = GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
            Button_Exit.onClick = ExitOnClick;
            Button_Back.onClick = BackOnClick;
            anim = GetComponent<Animator>();
            InitStart();

        }

        /// <summary>
        /// payCode needs at least four entries in the order code, price, name, count.
        /// </summary>
        public void Init(string[] payCode, GameObject TempTarget)
        {
            PayCode = payCode[0];
            Price = payCode[1];
            PayName = payCode[2];
            PayNum = payCode[3];
            payObj = TempTarget;
        }
        public void InitStart()
        {
            // ".00" is appended to the raw price, so "6" displays as 6.00.
            ShowLable.text = "获得“" + PayName + "”\n信息费" + Price + ".00元，发送一条短信，" + Price + ".00元/条(不含通信费)，是否发送？\n确定进行充值，返回不扣费。\n客服电话：4001234567";
        }

        void ExitOnClick(GameObject button)
        {
            Close(null);
            // The dialog closes first, then the payment process is told it ended without paying.
            gameGui.MiPay.finishPayProcessCode(PayCode);
            gameGui.MiPay.finishPayProcess("2");
        }

        void BackOnClick(GameObject button)
        {
            Close(null);
            gameGui.MiPay.pay(new string[] { PayCode, Price, PayName, PayNum });
        }

        public void StartAnimOver(GameObject AnimCobj)
        {
        }

        public void Close(GameObject AnimCobj)
        {
            if (payObj != null)
            {
                // Hands clicks back to the object that opened the dialog.
                CTools.SetButtonCanOnClick(payObj, true);
            }
            StartCoroutine("CloseGameObject");

        }

        IEnumerator CloseGameObject()
        {
            yield return new WaitForEndOfFrame();
            Destroy(gameObject);
        }

        // Update is called once per frame
        void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Menu))
            {
                if (CTools.GetCanOnClick(Button_Exit))
                {
                    ExitOnClick(null);
                }
            }
        }
    }
