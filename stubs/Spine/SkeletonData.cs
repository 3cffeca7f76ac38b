// Stand-in for the Spine runtime's SkeletonData (spine-csharp 2.x shape): the animations and slots of a skeleton.
using System.Collections.Generic;

namespace Spine
{
    public class SkeletonData
    {
        internal readonly List<Animation> Animations = new List<Animation>();
        internal readonly List<SlotData> Slots = new List<SlotData>();

        /// <summary>The animation with that name, or null.</summary>
        public Animation FindAnimation(string animationName)
        {
            return Animations.Find(a => a.Name == animationName);
        }
    }
}
