// Stand-in for NGUI's UIRect (base of widgets and panels; parent = the nearest UIRect above this one).
using UnityEngine;

public class UIRect : MonoBehaviour
{
	public UIRect parent
	{
		get
		{
			for (Transform t = transform.parent; t != null; t = t.parent)
			{
				UIRect rect = t.GetComponent<UIRect>();
				if (rect != null) return rect;
			}
			return null;
		}
	}
}
