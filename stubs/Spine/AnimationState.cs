// Stand-in for Spine's runtime AnimationState, TrackEntry and Animation (every animation lasts Animation.DefaultDuration seconds).
using System.Collections.Generic;

namespace Spine
{
	public class Animation
	{
		public const float DefaultDuration = 1f;
		public string Name { get; private set; }
		public float Duration { get; private set; }

		public Animation(string name, float duration) { Name = name; Duration = duration; }
	}

	public class TrackEntry
	{
		public int TrackIndex { get; internal set; }
		public Animation Animation { get; internal set; }
		public bool Loop { get; internal set; }
		public float Time { get; internal set; }

		public bool IsComplete() { return Time >= Animation.Duration; }
	}

	public class AnimationState
	{
		public delegate void TrackEntryDelegate(AnimationState state, int trackIndex);

		public event TrackEntryDelegate Complete;
		public event TrackEntryDelegate End;
		readonly List<TrackEntry> tracks = new List<TrackEntry>();

		public TrackEntry GetCurrent(int trackIndex)
		{
			return trackIndex < tracks.Count ? tracks[trackIndex] : null;
		}

		public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
		{
			while (tracks.Count <= trackIndex) tracks.Add(null);
			TrackEntry old = tracks[trackIndex];
			// Any name is accepted with a fixed one-second duration; the Spine runtime looks the
			// name up in the skeleton data and throws when it is missing.
			TrackEntry entry = new TrackEntry { TrackIndex = trackIndex, Animation = new Animation(animationName, Animation.DefaultDuration), Loop = loop };
			tracks[trackIndex] = entry;
			if (old != null && End != null) End(this, trackIndex);
			return entry;
		}

		// Advances every track; Complete fires each time an animation reaches its end (once if not looping).
		public void Update(float delta)
		{
			for (int i = 0; i < tracks.Count; i++)
			{
				TrackEntry entry = tracks[i];
				if (entry == null) continue;
				float duration = entry.Animation.Duration;
				float before = entry.Time;
				entry.Time += delta;
				bool completed = entry.Loop ? (int)(entry.Time / duration) > (int)(before / duration) : before < duration && entry.Time >= duration;
				if (completed && Complete != null) Complete(this, i);
			}
		}
	}
}
