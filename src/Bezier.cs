/*
 * Holds the four control points of a cubic Bézier curve and returns points along it.
 */
using UnityEngine;

//三次贝塞尔曲线，MoveObject 用来做曲线移动
public class Bezier
{
	private Vector3 p0;
	private Vector3 p1;
	private Vector3 p2;
	private Vector3 p3;

	public Bezier(Vector3 v0, Vector3 v1, Vector3 v2, Vector3 v3)
	{
		p0 = v0;
		p1 = v1;
		p2 = v2;
		p3 = v3;
	}

	//取曲线上 t (0-1) 时的点
	public Vector3 GetPointAtTime(float t)
	{
		if (t < 0f)
			t = 0f;
		if (t > 1f)
			t = 1f;
		// These are the Bernstein weights; at t 0.5 they are 0.125, 0.375, 0.375 and 0.125, and t
		// outside 0 to 1 is clamped first.
		float u = 1f - t;
		float a = u * u * u;
		float b = 3f * u * u * t;
		float c = 3f * u * t * t;
		float d = t * t * t;
		return new Vector3(a * p0.x + b * p1.x + c * p2.x + d * p3.x,
			a * p0.y + b * p1.y + c * p2.y + d * p3.y,
			a * p0.z + b * p1.z + c * p2.z + d * p3.z);
	}
}
