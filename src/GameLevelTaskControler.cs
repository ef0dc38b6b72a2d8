/*
 * Builds a list of level tasks with one item per entry of the static task tables, and on closing
 * hands input back to the object that opened it. Start wires the exit button and calls Init, which
 * clears the shared item list before InitView rebuilds it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameLevelTaskControler : MonoBehaviour {
	
	public UIEventListener ExitButton;
	public GameObject ParentObj;
	public GameObject ItemObj;
	
	
	
	[HideInInspector]
	public GameObject CobjControler;
	
	private GameGUIControler gameGui;
	private Animator anim;
	
	/// <summary>
	/// Static, so it is shared by every instance and outlives a closed panel; Init clears it before
	/// each rebuild.
	/// </summary>
	private static List<GameLevelTaskItem> Items = new List<GameLevelTaskItem>();
	//任务内容
	public static int[] taskMuBiao = {5,15,20,30,40,49,55,60};
	public static int[] taskTime = {300,600,1800,86400,172800,259200,345600,432000};
	public static int taskOverTime = 86400;
	public static int[] taskDays = {1,1,1,2,3,4,5,6};
	public static int[,] taskReward = {
										{10,2,13,12}, 
										{10,2,18,2}, 
										{10,4,16,2}, 
										{10,6,17,2}, 
										{11,2,13,56},
										{11,2,16,4}, 
										{11,8,13,88}, 
										{11,8,17,6} 
									  };
	// Use this for initialization
	void Start () {
		gameGui = GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
		anim = GetComponent<Animator>();
		ExitButton.onClick = ExitOnClick;
		
		
		Init();
	}
	
	void Init(){
		gameGui.gameMusicContronler.PlayEffectSound(54);
		Items.Clear();
		InitView();
		
	}
	//初始化布局
	void InitView(){
		float itemSize = ParentObj.GetComponent<UIBetterGrid>().itemSize;
		for(int i = 0; i < taskMuBiao.Length;i++){
			GameLevelTaskItem item = null;
			GameObject obj = Instantiate(ItemObj) as GameObject;
			item = obj.GetComponent<GameLevelTaskItem>();
			item.gameObject.transform.parent = ParentObj.transform;
			item.gameObject.transform.localScale = CTools.getVector3(1, 1,1);
			item.Init(i,this);
			// Items stack downward by the grid's item size; with a size of 100, item 2 sits at y =
			// -200.
			item.transform.localPosition = CTools.getVector3(0,-itemSize*i,0);
			Items.Add(item);
		}
	}
	
	private void ExitOnClick(GameObject button)
	{
		Close(button);
	}
	
	private void UI_SureDialog_ResultCancel()
	{
		CTools.SetBoxCollider(gameObject,true);
	}
	
	private void UI_SureDialog_ResultOK()
	{
		CTools.SetBoxCollider(gameObject,true);
	}
	
	// Update is called once per frame
	void Update () {
	}
	/// <summary>
	/// Re-enables the opener's buttons, resizes the map if the opener has one, and re-enables the
	/// top bar buttons before the end-of-frame destroy.
	/// </summary>
	public void Close(GameObject AnimCobj)
	{
		if(CobjControler != null)
		{
			CTools.SetButtonCanOnClick(CobjControler,true);
			GameMapControler mapControler = CobjControler.GetComponent<GameMapControler>();
			if(mapControler != null)
			{
				mapControler.InitSize();
			}
		}
		gameGui.ShowTopData.SetButtonCanOnClick(true);
		StartCoroutine("CloseGameObject");
	}
	
	private IEnumerator CloseGameObject(){
		yield return new WaitForEndOfFrame();
		Destroy(gameObject);
	}
}
