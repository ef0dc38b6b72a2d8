/*
 * Lays out the active children (every child when hideInactive is off) in rows going down by
 * itemSize. SortBasedOnScrollMovement, run at Start, orders them top to bottom, then left to
 * right, and reassigns positions. WrapContent shifts children that leave a band by the whole
 * content height so they reappear at the other end.
 */
using UnityEngine;

/// <summary>
/// 列表网格：按itemSize排列子物体，超过maxPerLine换行；WrapContent按滚动位置循环摆放
/// </summary>
public class UIBetterGrid : MonoBehaviour
{
	public float itemSize = 100;
	public float lineSize = 100;
	public int maxPerLine = 1;		//每行个数（大于1时按lineSize横排）
	public bool hideInactive = true;

	void Start()
	{
		SortBasedOnScrollMovement();
	}

	/// <summary>
	/// 按当前位置（从上到下、从左到右）排序后重新排列（每行maxPerLine个）
	/// </summary>
	public void SortBasedOnScrollMovement()
	{
		System.Collections.Generic.List<Transform> list = GetItems();
		list.Sort((a, b) => a.localPosition.y != b.localPosition.y ? b.localPosition.y.CompareTo(a.localPosition.y) : a.localPosition.x.CompareTo(b.localPosition.x));
		for (int i = 0; i < list.Count; i++)
		{
			int line = maxPerLine > 0 ? i / maxPerLine : i;
			int col = maxPerLine > 0 ? i % maxPerLine : 0;
			// With maxPerLine 3, item i = 4 goes to row 1, column 1: x = lineSize, y = -itemSize;
			// with maxPerLine 1 or less, x is kept.
			list[i].localPosition = CTools.getVector3(maxPerLine > 1 ? col * lineSize : list[i].localPosition.x, -line * itemSize, list[i].localPosition.z);
		}
	}

	/// <summary>
	/// 循环列表：移出可视范围(itemSize*个数)的子物体移到另一端
	/// </summary>
	public void WrapContent()
	{
		System.Collections.Generic.List<Transform> list = GetItems();
		int lines = maxPerLine > 0 ? (list.Count + maxPerLine - 1) / maxPerLine : list.Count;
		float extents = itemSize * lines;
		for (int i = 0; i < list.Count; i++)
		{
			Vector3 pos = list[i].localPosition;
			float y = pos.y + transform.localPosition.y;
			// With four rows of 100, extents is 400, so an item moves once its y plus the grid's
			// own y passes above 100 or below -300.
			if (y > itemSize)
			{
				pos.y -= extents;
			}
			else if (y < itemSize - extents)
			{
				pos.y += extents;
			}
			list[i].localPosition = pos;
		}
	}

	System.Collections.Generic.List<Transform> GetItems()
	{
		System.Collections.Generic.List<Transform> list = new System.Collections.Generic.List<Transform>();
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform t = transform.GetChild(i);
			if (!hideInactive || t.gameObject.activeSelf)
			{
				list.Add(t);
			}
		}
		return list;
	}
}
