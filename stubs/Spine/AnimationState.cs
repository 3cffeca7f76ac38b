// Stand-in for the Spine runtime's AnimationState and TrackEntry (spine-csharp 2.x shape): tracks that play animations and report completions.
using System;
using System.Collections.Generic;

namespace Spine
{
    public class AnimationState
    {
        public delegate void CompleteDelegate(AnimationState state, int trackIndex, int loopCount);

        private readonly SkeletonData _data;
        private readonly List<TrackEntry> _tracks = new List<TrackEntry>();

        internal AnimationState(SkeletonData data)
        {
            _data = data;
        }

        /// <summary>Raised when an entry passes its end: once for a non-looping entry, at every loop end for a looping one.</summary>
        public event CompleteDelegate Complete;

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            Animation animation = _data.FindAnimation(animationName);
            if (animation == null)
            {
                throw new ArgumentException("Animation not found: " + animationName);
            }
            while (_tracks.Count <= trackIndex)
            {
                _tracks.Add(null);
            }
            var entry = new TrackEntry(animation, loop);
            _tracks[trackIndex] = entry;
            return entry;
        }

        public TrackEntry GetCurrent(int trackIndex)
        {
            return trackIndex < _tracks.Count ? _tracks[trackIndex] : null;
        }

        public void ClearTrack(int trackIndex)
        {
            if (trackIndex < _tracks.Count)
            {
                _tracks[trackIndex] = null;
            }
        }

        public void ClearTracks()
        {
            _tracks.Clear();
        }

        /// <summary>Advances every track by delta seconds; a handler may change the tracks or the handlers.</summary>
        public void Update(float delta)
        {
            for (int i = 0; i < _tracks.Count; i++)
            {
                TrackEntry entry = _tracks[i];
                if (entry == null)
                {
                    continue;
                }
                // The time may have been set since the last update; a jump over the end counts as passing it.
                float from = entry._lastTime;
                entry.time += delta;
                entry._lastTime = entry.time;
                int loopCount = 0;
                if (entry.Loop && entry.endTime > 0)
                {
                    int loops = (int)(entry.time / entry.endTime);
                    if (loops > (int)(Math.Max(from, 0f) / entry.endTime))
                    {
                        loopCount = loops;
                    }
                }
                else if (from < entry.endTime && entry.time >= entry.endTime)
                {
                    loopCount = 1;
                }
                if (loopCount > 0 && Complete != null)
                {
                    Complete(this, i, loopCount);
                }
            }
        }
    }

    public class TrackEntry
    {
        internal float _lastTime = -1f;

        internal TrackEntry(Animation animation, bool loop)
        {
            Animation = animation;
            Loop = loop;
            endTime = animation.duration;
        }

        public Animation Animation { get; }

        public bool Loop { get; }

        /// <summary>Seconds played; it keeps growing past the end (a looping entry plays it modulo endTime).</summary>
        public float time;

        /// <summary>Where the entry completes: the animation's duration.</summary>
        public float endTime;

        public float EndTime
        {
            get { return endTime; }
        }
    }
}
