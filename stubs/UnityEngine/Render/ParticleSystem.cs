// Stand-in for UnityEngine's ParticleSystem (draws nothing; only knows whether it is playing).
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        [System.NonSerialized] private bool _played;
        [System.NonSerialized] private float _startTime;

        /// <summary>Seconds one cycle lasts.</summary>
        public float duration = 5f;

        public bool loop = true;

        public bool isPlaying
        {
            get { return _played && (loop || Time.time - _startTime < duration); }
        }

        public void Play()
        {
            _played = true;
            _startTime = Time.time;
        }

        public void Stop()
        {
            _played = false;
        }
    }
}
