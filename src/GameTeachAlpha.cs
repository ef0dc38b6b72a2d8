/*
 * Fades the alpha of every UIWidget under this object, including inactive ones, from a start value
 * to an end value over a set time. It then removes this component.
 */
using UnityEngine;

/// <summary>
/// 教学中渐变物体（及子物体）透明度，完成后移除自己
/// </summary>
public class GameTeachAlpha : MonoBehaviour
{
	private float StartAlpha;
	private float EndAlpha;
	private float AlphaTime;
	private float CurTime;
	private UIWidget[] Widgets;

	public void SetAlpha(float Start, float End, float Time)
	{
		StartAlpha = Start;
		EndAlpha = End;
		AlphaTime = Time;
		CurTime = 0;
		Widgets = GetComponentsInChildren<UIWidget>(true);
		// A time of 0 or less jumps straight to End, and Update finishes on the next frame.
		SetWidgetsAlpha(Time > 0 ? Start : End);
	}

	void Update()
	{
		if (Widgets == null)
		{
			return;
		}
		CurTime += Time.deltaTime;
		if (CurTime >= AlphaTime)
		{
			SetWidgetsAlpha(EndAlpha);
			Widgets = null;
			Destroy(this);
			return;
		}
		// For example, fading from 1 to 0 over 2 seconds gives an alpha of 0.75 at 0.5 seconds.
		SetWidgetsAlpha(Mathf.Lerp(StartAlpha, EndAlpha, CurTime / AlphaTime));
	}

	void SetWidgetsAlpha(float Alpha)
	{
		for (int i = 0; i < Widgets.Length; i++)
		{
			Color c = Widgets[i].color;
			c.a = Alpha;
			Widgets[i].color = c;
		}
	}
}
