/*
 * Shows a tip panel that removes itself when it is clicked or, when isAutoInVisible is set, once
 * CurTime has added up to ShowTime in Update; both paths end in CloseOnClick.
 */
using UnityEngine;

/// <summary>
/// 提示框：点击后隐藏；isAutoInVisible时显示ShowTime秒后自动隐藏
/// </summary>
public class GameTileControler : MonoBehaviour
{
	public UILabel TextShow;
	public UILabel TextShow1;
	public UILabel[] TextShowMore = new UILabel[0];
	public UISprite[] ShowBg = new UISprite[0];
	public UILabel[] ShowNum = new UILabel[0];
	public UISprite TileSprite;
	public float ShowTime = 3f;
	[HideInInspector]
	public bool isAutoInVisible = false;
	[HideInInspector]
	public GameObject SignInControler;		//打开提示的界面
	private float CurTime;

	void Start()
	{
		UIEventListener.Get(gameObject).onClick = CloseOnClick;
	}

	void Update()
	{
		if (isAutoInVisible)
		{
			CurTime += Time.deltaTime;
			if (CurTime >= ShowTime)
			{
				CloseOnClick(null);
			}
		}
	}

	void CloseOnClick(GameObject button)
	{
		// Deactivating hides the panel this frame, because Unity's Destroy only removes the object
		// at the end of the frame.
		gameObject.SetActive(false);
		Destroy(gameObject);
	}
}
