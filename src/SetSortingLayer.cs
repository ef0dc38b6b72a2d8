/*
 * Holds only inspector settings, a sorting layer name and an order that default to "Default" and
 * 0, and has no behaviour of its own.
 */
using UnityEngine;

/// <summary>
/// Spine动画的渲染层级（教学时调整）
/// </summary>
public class SetSortingLayer : MonoBehaviour
{
	public string sortingLayerName = "Default";
	public int sortingOrder = 0;
}
