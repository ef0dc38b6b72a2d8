/*
 * Scales the object by how close it has come to Destination, compared with the distance measured
 * on the first frame Destination was set.
 */
using UnityEngine;

/// <summary>
/// 飞向目标时逐渐缩放：离Destination越近越接近EndScale
/// </summary>
public class ScaleCObject : MonoBehaviour
{
	public Transform Destination;
	public float EndScale = 0.5f;
	private float StartDis = -1;
	private Vector3 StartScale;

	void Update()
	{
		if (Destination == null)
		{
			return;
		}
		float dis = Vector3.Distance(transform.position, Destination.position);
		if (StartDis < 0)
		{
			StartDis = dis;
			StartScale = transform.localScale;
		}
		// Example: 10 units away at the start and 4 now gives t = 0.6, and the scale is start ×
		// Lerp(1, 0.5, 0.6) = 0.7 × start. A start distance of 0 goes straight to EndScale.
		float t = StartDis > 0 ? 1 - dis / StartDis : 1;
		transform.localScale = StartScale * Mathf.Lerp(1, EndScale, Mathf.Clamp01(t));
	}
}
