// Stand-in for spine-unity's SkeletonAnimation (a MonoBehaviour playing a Spine skeleton; advanced each Update, draws nothing).
using System;
using Spine;
using UnityEngine;

public class SkeletonAnimation : MonoBehaviour
{
	public string _animationName;
	public bool loop;
	public float timeScale = 1f;
	[NonSerialized] Skeleton mSkeleton;
	[NonSerialized] Spine.AnimationState mState;

	public Skeleton skeleton { get { Initialize(false); return mSkeleton; } }
	public Spine.AnimationState state { get { Initialize(false); return mState; } }

	public string AnimationName
	{
		get
		{
			TrackEntry entry = state.GetCurrent(0);
			return entry == null ? null : entry.Animation.Name;
		}
		set
		{
			_animationName = value;
			if (!string.IsNullOrEmpty(value)) state.SetAnimation(0, value, loop);
		}
	}

	public void Initialize(bool overwrite)
	{
		if (mState != null && !overwrite) return;
		mSkeleton = new Skeleton();
		mState = new Spine.AnimationState();
		if (!string.IsNullOrEmpty(_animationName)) mState.SetAnimation(0, _animationName, loop);
	}

	void Awake()
	{
		Initialize(true);
	}

	void Update()
	{
		// Only advances the state; spine-unity also applies it to the skeleton's bones each frame.
		state.Update(Time.deltaTime * timeScale);
	}
}
