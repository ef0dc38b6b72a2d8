/*
 * Drives a score bar and a Spine animation on the same object. SetLengthNormal clamps the value
 * into 0..MaxLength and scales LengthObj along x by the ratio. SetReset empties the bar and loops
 * anim_normal, and SetAnimPress plays the named animation once.
 */
using UnityEngine;

/// <summary>
/// 游戏得分长度动画：得分条按 得分/MaxLength 伸长
/// </summary>
public class UIAnimationControler : MonoBehaviour
{
	public SkeletonAnimation skeletonAnimation;
	public Transform LengthObj;			//伸长的得分条
	public string anim_normal = "animation";
	public string anim_press = "press";
	public int MaxLength = 1;
	[HideInInspector]
	public int CurLength;

	void Awake()
	{
		if (skeletonAnimation == null)
		{
			skeletonAnimation = GetComponentInChildren<SkeletonAnimation>();
		}
	}

	public void SetReset()
	{
		SetLengthNormal(0);
		SetAnim(anim_normal, true);
	}

	public void SetLengthNormal(int Length)
	{
		CurLength = Mathf.Clamp(Length, 0, MaxLength);
		if (LengthObj != null)
		{
			Vector3 scale = LengthObj.localScale;
			// With MaxLength 4 and CurLength 3 the x scale becomes 0.75; a MaxLength of zero or
			// less gives 0 instead of dividing by zero.
			scale.x = MaxLength > 0 ? (float)CurLength / MaxLength : 0;
			LengthObj.localScale = scale;
		}
	}

	public void SetAnimPress(string AnimName)
	{
		SetAnim(AnimName, false);
	}

	void SetAnim(string AnimName, bool loop)
	{
		if (skeletonAnimation != null && !string.IsNullOrEmpty(AnimName))
		{
			skeletonAnimation.skeleton.SetToSetupPose();
			skeletonAnimation.state.SetAnimation(0, AnimName, loop);
		}
	}
}
