/*
 * setwhite, setblack and setred each start the same fade through SetShow. Update lowers the
 * sprite's alpha in a straight line from full to 0 over ShowTime, then destroys the whole object.
 */
using UnityEngine;

/// <summary>
/// 全屏闪白/闪黑/闪红：颜色在ShowTime内淡出后销毁
/// </summary>
public class Screen_WhiteBlack : MonoBehaviour
{
	public UISprite ScreenSprite;
	private float ShowTime;
	private float CurTime;
	private bool isShow;

	public void setwhite(float Time)
	{
		SetShow(Color.white, Time);
	}

	public void setblack(float Time)
	{
		SetShow(Color.black, Time);
	}

	public void setred(float Time)
	{
		SetShow(Color.red, Time);
	}

	void SetShow(Color color, float Time)
	{
		if (ScreenSprite == null)
		{
			ScreenSprite = GetComponentInChildren<UISprite>();
		}
		ShowTime = Time;
		CurTime = 0;
		isShow = true;
		if (ScreenSprite != null)
		{
			ScreenSprite.color = color;
		}
	}

	void Update()
	{
		if (!isShow)
		{
			return;
		}
		CurTime += Time.deltaTime;
		if (ScreenSprite != null)
		{
			Color c = ScreenSprite.color;
			// Example: ShowTime 0.5 and CurTime 0.2 give alpha 0.6. A ShowTime of 0 or less sets
			// alpha to 0 and destroys the object on the first update.
			c.a = ShowTime > 0 ? Mathf.Clamp01(1 - CurTime / ShowTime) : 0;
			ScreenSprite.color = c;
		}
		if (CurTime >= ShowTime)
		{
			isShow = false;
			Destroy(gameObject);
		}
	}
}
