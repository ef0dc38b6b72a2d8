/*
 * Loops the Spine animation named anim_normal followed by ShowIndex, so with the defaults a
 * ShowIndex of 3 plays "energy3"; setNormalState does nothing without a SkeletonAnimation.
 */
using UnityEngine;

/// <summary>
/// 能量（火星/神力方块升级条件）显示动画：ShowIndex为当前能量格数
/// </summary>
public class UIAnimationEnergy : MonoBehaviour
{
	public SkeletonAnimation skeletonAnimation;
	public string anim_normal = "energy";
	public int ShowIndex;

	void Awake()
	{
		if (skeletonAnimation == null)
		{
			skeletonAnimation = GetComponentInChildren<SkeletonAnimation>();
		}
	}

	public void setNormalState()
	{
		if (skeletonAnimation != null)
		{
			skeletonAnimation.skeleton.SetToSetupPose();
			skeletonAnimation.state.SetAnimation(0, anim_normal + ShowIndex, true);
		}
	}
}
