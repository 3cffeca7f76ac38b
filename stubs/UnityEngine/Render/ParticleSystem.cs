// Stand-in for UnityEngine's ParticleSystem (draws nothing; only knows whether it is playing).
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        [System.NonSerialized] private bool _playing;

        /// <summary>A looping system: it plays from Play until Stop.</summary>
        public bool isPlaying
        {
            get { return _playing; }
        }

        public void Play()
        {
            _playing = true;
        }

        public void Stop()
        {
            _playing = false;
        }
    }
}
