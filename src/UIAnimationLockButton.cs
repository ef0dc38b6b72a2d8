/*
 * Plays a per-type Spine button animation and reports when a press finishes. ButtonType picks one
 * name from each of anim_normal and anim_press, and setPressState plays the press name once while
 * remembering the matching normal name. Update waits while CTools.IsAnimPlaying reports the press
 * animation. It then loops the remembered normal animation and sends functionName, with this
 * GameObject as argument, to the object named TargetName.
 */
using UnityEngine;

/// <summary>
/// 带类型的Spine动画按钮（关卡按钮等）：ButtonType选择各组动画，按下动画结束后回到常态并通知目标
/// </summary>
public class UIAnimationLockButton : MonoBehaviour
{
	private const int STATE_NORMAL = 0;
	private const int STATE_PRESS = 1;

	public SkeletonAnimation skeletonAnimation;
	public int ButtonType;
	public string[] anim_normal = new string[] { "normal0", "normal1", "normal2", "normal3", "normal4", "normal5" };
	public string[] anim_press = new string[] { "press0", "press1", "press2", "press3", "press4", "press5" };
	public string anim_normalNo = "normalNo";		//未解锁
	public string anim_pressAppear = "appear";		//出现
	public NumberShow Num;

	public string TargetName;
	public string functionName;
	private GameObject target;

	[HideInInspector]
	public string curAnimName;
	private string backAnimName;
	private int state = STATE_NORMAL;

	void Awake()
	{
		if (skeletonAnimation == null)
		{
			skeletonAnimation = GetComponentInChildren<SkeletonAnimation>();
		}
	}

	public bool isNormal()
	{
		return state == STATE_NORMAL;
	}

	public void setNormalNo()
	{
		Play(anim_normalNo, true, STATE_NORMAL, null);
	}

	public void setNormalState()
	{
		setNormalState(true);
	}

	public void setNormalState(bool loop)
	{
		Play(GetName(anim_normal), loop, STATE_NORMAL, null);
	}

	public void setPressState()
	{
		setPressState(GetName(anim_press));
	}

	public void setPressState(string AnimName)
	{
		Play(AnimName, false, STATE_PRESS, GetName(anim_normal));
	}

	string GetName(string[] Names)
	{
		if (Names == null || Names.Length == 0)
		{
			return null;
		}
		// ButtonType is clamped into the array, so with six names a type of 9 picks index 5 and -1
		// picks index 0.
		return Names[Mathf.Clamp(ButtonType, 0, Names.Length - 1)];
	}

	void Play(string AnimName, bool loop, int curState, string back)
	{
		state = curState;
		curAnimName = AnimName;
		backAnimName = back;
		if (skeletonAnimation != null && !string.IsNullOrEmpty(AnimName))
		{
			skeletonAnimation.skeleton.SetToSetupPose();
			skeletonAnimation.state.SetAnimation(0, AnimName, loop);
		}
	}

	void Update()
	{
		if (state != STATE_PRESS)
		{
			return;
		}
		if (CTools.IsAnimPlaying(skeletonAnimation, curAnimName))
		{
			return;
		}
		// The switch back to the normal state comes before the message, so isNormal is already
		// true when the receiver runs; the target is searched for by name until found and then
		// kept.
		Play(backAnimName, true, STATE_NORMAL, null);
		if (!string.IsNullOrEmpty(functionName))
		{
			if (target == null)
			{
				target = GameObject.Find(TargetName);
			}
			if (target != null)
			{
				target.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
