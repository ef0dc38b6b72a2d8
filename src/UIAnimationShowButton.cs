/*
 * Shows a locked or unlocked Spine state and plays a one-shot unlock animation on press. Start and
 * SetIsLock loop anim_lock or anim_normal by isLock unless a press is in progress. Update waits
 * while CTools.IsAnimPlaying reports anim_press, then loops the state matching isLock. Only when
 * unlocked with functionName set does it send functionName to the object named TargetName.
 */
using UnityEngine;

/// <summary>
/// 锁定关卡组的显示动画：锁定时播放锁定动画，解锁后按下播放解锁动画，结束后停在解锁状态
/// </summary>
public class UIAnimationShowButton : MonoBehaviour
{
	public SkeletonAnimation skeletonAnimation;
	public string anim_lock = "lock";
	public string anim_normal = "normal";
	public string anim_press = "unlock";
	public bool isLock = true;
	public string TargetName;
	public string functionName;		// 解锁动画结束后通知目标
	private bool isPress;

	void Awake()
	{
		if (skeletonAnimation == null)
		{
			skeletonAnimation = GetComponentInChildren<SkeletonAnimation>();
		}
	}

	void Start()
	{
		if (!isPress)
		{
			Play(isLock ? anim_lock : anim_normal, true);
		}
	}

	public void SetIsLock(bool Lock)
	{
		isLock = Lock;
		// During a press the new lock state is only stored; Update applies it when the unlock
		// animation ends.
		if (!isPress)
		{
			Play(isLock ? anim_lock : anim_normal, true);
		}
	}

	public void setPressState()
	{
		isPress = true;
		Play(anim_press, false);
	}

	void Update()
	{
		if (!isPress)
		{
			return;
		}
		if (CTools.IsAnimPlaying(skeletonAnimation, anim_press))
		{
			return;
		}
		isPress = false;
		Play(isLock ? anim_lock : anim_normal, true);
		GameObject target = isLock || string.IsNullOrEmpty(functionName) ? null : GameObject.Find(TargetName);
		if (target != null)
		{
			target.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
		}
	}

	void Play(string AnimName, bool loop)
	{
		if (skeletonAnimation != null && !string.IsNullOrEmpty(AnimName))
		{
			skeletonAnimation.skeleton.SetToSetupPose();
			skeletonAnimation.state.SetAnimation(0, AnimName, loop);
		}
	}
}
