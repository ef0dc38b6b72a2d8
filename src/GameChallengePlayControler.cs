/*
 * Minimal popup that only closes: the exit button destroys it at end of frame and re-enables the
 * buttons of the window that opened it.
 */
using UnityEngine;
using System.Collections;

public class GameChallengePlayControler : MonoBehaviour {
	
	public UIEventListener Button_Exit;

	[HideInInspector]
	public GameObject CobjControler;
	GameGUIControler gameGui;
	Animator anim;

	int isClose=0;
	/// <summary>
	/// Both ranks start at -1.
	/// </summary>
	int GetMyRank=-1;
	int GetFriendRank=-1;


	void Start () {
		gameGui=GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
		anim=GetComponent<Animator>();		
		
		Button_Exit.onClick=ExitOnClick;
		
		InitStart();
	}
	
	public void InitStart()
	{

	}

	private void Update()
	{
		
	}
	void ExitOnClick(GameObject button)
	{
		isClose=1;
		Close(null);
	}

	public void StartAnimOver(GameObject AnimCobj)
	{

	}
	//--------------------------------------按钮----------------
	
	public void Close(GameObject Cobj)
	{
		StartCoroutine(CloseGameObject());
		if(CobjControler!=null)
		{
			// Openers disable their own buttons before creating a popup, as GameChallengePass
			// does, so closing must turn them back on.
			CTools.SetButtonCanOnClick(CobjControler,true);
		}
	}
	IEnumerator CloseGameObject()
	{
		yield return new WaitForEndOfFrame();
		Destroy(gameObject);
	}
}
