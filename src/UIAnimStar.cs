/*
 * Plays Spine clips on a star or honor icon. setNormalState loops the normal clip and
 * setPressState plays the press clip once. Once CTools reports the press clip has stopped, Update
 * returns to the normal clip at Index 0. Clip names come from the arrays by TypeID, with Index
 * added as a suffix when it is positive.
 */
using UnityEngine;

/// <summary>
/// 地图上的星星/荣誉图标动画：TypeID 0 星星 1 荣誉，Index选择动画
/// </summary>
public class UIAnimStar : MonoBehaviour
{
	public SkeletonAnimation skeletonAnimation;
	public int TypeID;
	public string[] anim_normal = new string[] { "star_normal", "honor_normal" };
	public string[] anim_press = new string[] { "star_press", "honor_press" };
	private bool isPress;
	private string curAnimName;
	private int curIndex;

	void Awake()
	{
		if (skeletonAnimation == null)
		{
			skeletonAnimation = GetComponentInChildren<SkeletonAnimation>();
		}
	}

	public bool isNormal()
	{
		return !isPress;
	}

	public void setNormalState(int Index)
	{
		curIndex = Index;
		isPress = false;
		Play(GetName(anim_normal, Index), true);
	}

	/// <summary>
	/// 正在播放按下动画时不打断
	/// </summary>
	public void setPressState(int Index)
	{
		if (isPress)
		{
			return;
		}
		setPressStateNow(Index);
	}

	/// <summary>
	/// 立即重新播放按下动画
	/// </summary>
	public void setPressStateNow(int Index)
	{
		curIndex = Index;
		isPress = true;
		Play(GetName(anim_press, Index), false);
	}

	string GetName(string[] Names, int Index)
	{
		if (Names == null || Names.Length == 0)
		{
			return null;
		}
		// TypeID is clamped to the array range, so an out-of-range value uses the nearest entry.
		// For example, TypeID 1 and Index 2 give "honor_press2", while Index 0 keeps the bare
		// name.
		string name = Names[Mathf.Clamp(TypeID, 0, Names.Length - 1)];
		return Index > 0 ? name + Index : name;
	}

	void Play(string AnimName, bool loop)
	{
		curAnimName = AnimName;
		if (skeletonAnimation != null && !string.IsNullOrEmpty(AnimName))
		{
			skeletonAnimation.skeleton.SetToSetupPose();
			skeletonAnimation.state.SetAnimation(0, AnimName, loop);
		}
	}

	void Update()
	{
		if (!isPress)
		{
			return;
		}
		if (CTools.IsAnimPlaying(skeletonAnimation, curAnimName))
		{
			return;
		}
		setNormalState(0);
	}
}
