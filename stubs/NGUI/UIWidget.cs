// Stand-in for NGUI's UIWidget (base of labels and sprites: colour and size; centre pivot).
using UnityEngine;

public class UIWidget : UIRect
{
	public Color color = Color.white;
	public int width = 100;
	public int height = 100;

	public void SetRect(float x, float y, float w, float h)
	{
		int fw = ((int)System.MathF.Floor(w + 0.5f) >> 1) << 1;
		int fh = ((int)System.MathF.Floor(h + 0.5f) >> 1) << 1;
		Vector3 pos = transform.localPosition;
		pos.x = System.MathF.Floor(x + w * 0.5f + 0.5f);
		pos.y = System.MathF.Floor(y + h * 0.5f + 0.5f);
		transform.localPosition = pos;
		width = fw < 2 ? 2 : fw;
		height = fh < 2 ? 2 : fh;
	}
}
