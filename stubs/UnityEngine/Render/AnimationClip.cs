// Stand-in for UnityEngine's AnimationClip (a named length in seconds; the host sets both).
namespace UnityEngine
{
    public class AnimationClip : Object
    {
        public float length { get; set; }

        public WrapMode wrapMode { get; set; } = WrapMode.Once;
    }

    public enum WrapMode
    {
        Once,
        Loop,
    }
}
