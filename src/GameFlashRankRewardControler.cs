/*
 * Controls a reward popup opened from the single-player ranking or from a challenge screen.
 * InitStart fills the labels and highlights one of them according to TypeIndex. The popup closes
 * through the exit button, or through Escape/Menu after half a second. Closing re-enables the
 * caller's colliders, tells the caller which reward type was shown, and destroys the popup at the
 * end of the frame.
 */
using UnityEngine;
using System.Collections;

//单人版排行中用来显示奖励的控制
public class GameFlashRankRewardControler : MonoBehaviour
{
	public int TypeIndex;
	public UIEventListener ExitButton;
    public UILabel[] showlable;
	//动画组件  
	Animator anim;
	[HideInInspector]
	public GameObject CobjControler;
	private float showTime;

	void Start ()
	{
		UIEventListener.Get(ExitButton.gameObject).onClick = ExitOnClick;
		anim = GetComponent<Animator>();
		showTime = 0;
	}
	
	/// <summary>
	/// 初始化提示框文本内容
	/// </summary>
    public void InitStart(string[] showstring)
	{
		// showstring needs at least as many entries as showlable. showlable needs at least four,
		// since labels 1 and 3 are recoloured.
		for(int i = 0 ; i  < showlable.Length ; i++)
		{
			showlable[i].text = showstring[i];
		}
        // TypeIndex 0 paints label 1 red (216, 29, 29) and label 3 brown (112, 55, 4); any other
        // value swaps the two colours.
        if (TypeIndex == 0)
        {
            CTools.SetUILabelColor(showlable[1], 216, 29, 29, 255);
            CTools.SetUILabelColor(showlable[3], 112, 55, 4, 255);
        }
        else
        {
            CTools.SetUILabelColor(showlable[3], 216, 29, 29, 255);
            CTools.SetUILabelColor(showlable[1], 112, 55, 4, 255);
        }
	}
	/// <summary>
	/// 点击  退出按钮
	/// </summary>
    void ExitOnClick(GameObject button)
    {
		Close(null);
	}
	
	// Update is called once per frame
	void Update ()
	{
		//当本身被创建0.5秒监测是否按了回退键，或者退出键  关闭本游戏对象
		showTime+=Time.deltaTime;
		// Back keys are ignored for the first 0.5 seconds after Start, and also while the exit
		// button is not clickable.
		if(showTime >= 0.5f)
		{
			if(Input.GetKeyDown(KeyCode.Escape)|| Input.GetKeyDown(KeyCode.Menu))
			{
				if(ExitButton!= null && CTools.GetCanOnClick(ExitButton))
				{
					ExitOnClick(null);
				}
			}
		}
	}
	
	public  void Close(GameObject Cobj)
	{
		// Either caller component may be present, and each one that is found receives TypeIndex.
		if(CobjControler != null)
		{
			CTools.SetBoxCollider(CobjControler , true);
			GameFlashRankControler controler = CobjControler.GetComponent<GameFlashRankControler>();
			if(controler != null)
			{
				controler.RefrashGetRewardAnim(TypeIndex);
			}
			GameChallengePass pass = CobjControler.GetComponent<GameChallengePass>();
			if(pass != null)
			{
				pass.RefrashGetRewardAnim(TypeIndex);
			}
		}
		StartCoroutine(CloseGameObject());
    }
	
	/// <summary>
	/// 关闭本对象
	/// </summary>
    IEnumerator  CloseGameObject()
    {
        yield return new WaitForEndOfFrame();
        Destroy(gameObject);
    }
}
