/*
 * Plays Spine clips as a button. Play records the state, the current clip and the clip to return
 * to, then starts the clip on track 0. A press, from NGUI's OnPress or a setPress method, plays a
 * one-shot clip. Update waits until CTools says that clip has stopped, then loops the return clip,
 * calls Send and raises AnimOverEvent. Send messages the named target at most once until isSend is
 * cleared by OnEnable, a new press or SetEventReset.
 */
using UnityEngine;

/// <summary>
/// Spine动画按钮：常态循环播放，按下时播放按下动画，动画结束后回到常态并通知目标
/// </summary>
public class UIAnimationButton : MonoBehaviour
{
	public delegate void AnimOverDelegate(GameObject Cobj);
	[System.NonSerialized]
	public AnimOverDelegate AnimOverEvent;

	private const int STATE_NORMAL = 0;
	private const int STATE_PRESS = 1;

	public SkeletonAnimation skeletonAnimation;
	public string anim_normal = "animation";
	public string anim_normal1 = "animation2";
	public string anim_press = "press";
	public string anim_press1 = "press2";
	public string[] anim_normalArray = new string[0];
	public string[] anim_pressArray = new string[0];
	public bool isReset = true;

	public string TargetName;		//发送给的物体
	public string functionName;		//动画结束时发送的函数
	private GameObject target;
	private bool isSend;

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

	void Start()
	{
		// Leaves a clip chosen before Start in place instead of replacing it with the normal clip.
		if (string.IsNullOrEmpty(curAnimName))
		{
			setNormalState();
		}
	}

	void OnEnable()
	{
		isSend = false;
	}

	void OnPress(bool isPressed)
	{
		if (isPressed)
		{
			isSend = false;
			setPressState();
		}
	}

	public bool isNormal()
	{
		return state == STATE_NORMAL;
	}

	public void setNormalState()
	{
		Play(anim_normal, true, STATE_NORMAL, null);
	}

	public void setNormalState1()
	{
		Play(anim_normal1, true, STATE_NORMAL, null);
	}

	public void setNormalArrayState(string AnimName)
	{
		Play(AnimName, true, STATE_NORMAL, null);
	}

	public void setPressState()
	{
		Play(anim_press, false, STATE_PRESS, anim_normal);
	}

	public void setPressState1()
	{
		Play(anim_press1, false, STATE_PRESS, anim_normal1);
	}

	/// <summary>
	/// 播放按下动画组中的动画，结束后回到同序号的常态动画
	/// </summary>
	public void setPressArrayState(string AnimName)
	{
		string back = anim_normal;
		int Index = System.Array.IndexOf(anim_pressArray, AnimName);
		// Press and normal arrays are paired by index. A press clip not in the array, or one past
		// the end of the normal array, returns to anim_normal.
		if (Index >= 0 && Index < anim_normalArray.Length)
		{
			back = anim_normalArray[Index];
		}
		Play(AnimName, false, STATE_PRESS, back);
	}

	public void SetSkin(string SkinName)
	{
		// A skin name the skeleton doesn't have is ignored.
		if (skeletonAnimation != null && skeletonAnimation.skeleton.data.FindSkin(SkinName) != null)
		{
			skeletonAnimation.skeleton.SetSkin(SkinName);
			skeletonAnimation.skeleton.SetToSetupPose();
		}
	}

	public void SetEventReset()
	{
		isSend = false;
	}

	void Play(string AnimName, bool loop, int curState, string back)
	{
		state = curState;
		curAnimName = AnimName;
		backAnimName = back;
		if (skeletonAnimation != null && !string.IsNullOrEmpty(AnimName))
		{
			// With isReset on, each new clip starts from the skeleton's setup pose.
			if (isReset)
			{
				skeletonAnimation.skeleton.SetToSetupPose();
			}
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
		// Playing the return clip sets the state back to normal, so this block runs once per press
		// clip.
		Play(backAnimName, true, STATE_NORMAL, null);
		Send();
		if (AnimOverEvent != null)
		{
			AnimOverEvent(gameObject);
		}
	}

	void Send()
	{
		if (isSend)
		{
			return;
		}
		isSend = true;
		if (string.IsNullOrEmpty(functionName))
		{
			return;
		}
		if (target == null)
		{
			// The target is looked up by name and cached. If it isn't found, the lookup is tried
			// again on a later send.
			target = GameObject.Find(TargetName);
		}
		if (target != null)
		{
			target.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
		}
	}
}
