// Stand-in for the Spine runtime (skeletal animation): an animation queue per track where each
// animation lasts a fixed time scaled by TimeScale. End fires when a non-looping entry finishes,
// while GetCurrent still returns it. Nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine;

public class SkeletonDataAsset : ScriptableObject
{
}

public class SkeletonAnimation : MonoBehaviour, IBusy
{
	public SkeletonDataAsset skeletonDataAsset;
	[NonSerialized]
	Spine.AnimationState mState = new Spine.AnimationState();

	public Spine.AnimationState state { get { return mState; } }
	bool IBusy.busy { get { return mState.busy; } }

	/// <summary>Rebuilds from the skeleton data with a fresh state and no handlers.</summary>
	public void Reset() { mState = new Spine.AnimationState(); }

	void Update() { mState.Update(Time.deltaTime); }
}

namespace Spine
{
	public class TrackEntry
	{
		internal string mName;
		internal bool mLoop;
		internal float mTime;
		internal bool mEnded;

		public override string ToString() { return mName; }
	}

	public class AnimationState
	{
		internal const float DURATION = 1f;

		public delegate void TrackDelegate(AnimationState state, int trackIndex);

		readonly Dictionary<int, TrackEntry> mCurrent = new Dictionary<int, TrackEntry>();
		readonly Dictionary<int, Queue<TrackEntry>> mQueues = new Dictionary<int, Queue<TrackEntry>>();

		public event TrackDelegate End;
		public float TimeScale { get; set; } = 1f;

		internal bool busy {
			get {
				foreach (TrackEntry entry in mCurrent.Values) {
					if (!entry.mLoop && !entry.mEnded) {
						return true;
					}
				}
				return false;
			}
		}

		/// <summary>Plays at once on an empty track, else after what is queued.</summary>
		public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
		{
			TrackEntry entry = new TrackEntry();
			entry.mName = animationName;
			entry.mLoop = loop;
			if (!mCurrent.ContainsKey(trackIndex)) {
				mCurrent[trackIndex] = entry;
			} else {
				Queue(trackIndex).Enqueue(entry);
			}
			return entry;
		}

		public void ClearTrack(int trackIndex)
		{
			mCurrent.Remove(trackIndex);
			Queue(trackIndex).Clear();
		}

		public TrackEntry GetCurrent(int trackIndex)
		{
			TrackEntry entry;
			return mCurrent.TryGetValue(trackIndex, out entry) ? entry : null;
		}

		Queue<TrackEntry> Queue(int trackIndex)
		{
			Queue<TrackEntry> queue;
			if (!mQueues.TryGetValue(trackIndex, out queue)) {
				mQueues[trackIndex] = queue = new Queue<TrackEntry>();
			}
			return queue;
		}

		internal void Update(float delta)
		{
			foreach (int track in new List<int>(mCurrent.Keys)) {
				TrackEntry entry = mCurrent[track];
				entry.mTime += delta * TimeScale;
				if (entry.mTime < DURATION) {
					continue;
				}
				if (!entry.mLoop && !entry.mEnded) {
					entry.mEnded = true;
					if (End != null) {
						End(this, track);
					}
				}
				if (mCurrent.ContainsKey(track) && mCurrent[track] == entry) {
					if (Queue(track).Count > 0) {
						mCurrent[track] = Queue(track).Dequeue();
					} else if (entry.mLoop) {
						entry.mTime -= DURATION;
					}
				}
			}
		}
	}
}
