// Stand-in for UnityEngine's RuntimeAnimatorController (the clips of a controller).
namespace UnityEngine
{
    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips { get; } = new AnimationClip[0];
    }
}
