// Stand-in for UnityEngine's AnimationClip (a named length in seconds; the host sets both).
namespace UnityEngine
{
    public class AnimationClip : Object
    {
        public float length { get; set; }
    }
}
