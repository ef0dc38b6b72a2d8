// Stand-in for NGUI's UIScrollView (a scrolled area; ResetPosition moves the content back to its start).
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	Vector3 mStartPos;
	bool mHasStart;

	void Awake()
	{
		mStartPos = transform.localPosition;
		mHasStart = true;
	}

	public void ResetPosition()
	{
		if (mHasStart) transform.localPosition = mStartPos;
	}
}
