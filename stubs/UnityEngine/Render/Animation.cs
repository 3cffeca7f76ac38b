// Stand-in for UnityEngine's legacy Animation (plays named clips; a clip plays for its length in scene time;
// enumerates its AnimationStates).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animation : Behaviour, IEnumerable
    {
        private List<AnimationState> _states = new List<AnimationState>();
        [System.NonSerialized] private AnimationState _playing;
        [System.NonSerialized] private float _startTime;

        /// <summary>
        /// Here a clip stops counting as playing once its length has passed since Play; Unity keeps
        /// looping clips playing.
        /// </summary>
        public bool isPlaying
        {
            get
            {
                return _playing != null && Time.time - _startTime < _playing.length;
            }
        }

        public AnimationState this[string name]
        {
            get { return _states.Find(s => s.name == name); }
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            _states.Add(new AnimationState(clip, newName));
        }

        public int GetClipCount()
        {
            return _states.Count;
        }

        /// <summary>Plays the first clip added.</summary>
        public bool Play()
        {
            // Unity plays the default clip instead.
            return _states.Count > 0 && Play(_states[0].name);
        }

        public bool Play(string animation)
        {
            AnimationState state = this[animation];
            if (state == null)
            {
                return false;
            }
            _playing = state;
            _startTime = Time.time;
            return true;
        }

        public bool IsPlaying(string name)
        {
            return isPlaying && _playing.name == name;
        }

        public IEnumerator GetEnumerator()
        {
            return _states.GetEnumerator();
        }
    }
}
