// Stand-in for UnityEngine's RuntimeAnimatorController (the clips of a controller, filled by the host).
namespace UnityEngine
{
    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips { get; set; } = new AnimationClip[0];
    }
}
