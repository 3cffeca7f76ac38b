// Stand-in for UnityEngine's (legacy) AnimationState: one clip as an Animation knows it.
namespace UnityEngine
{
    public class AnimationState
    {
        internal AnimationState(AnimationClip clip, string name)
        {
            this.clip = clip;
            this.name = name;
        }

        internal AnimationClip clip { get; }

        public string name { get; }

        public float length
        {
            get { return clip.length; }
        }
    }
}
