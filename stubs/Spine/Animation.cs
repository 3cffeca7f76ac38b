// Stand-in for the Spine runtime's Animation (spine-csharp 2.x shape): a named timeline of a given duration.
namespace Spine
{
    public class Animation
    {
        public Animation(string name, float duration)
        {
            Name = name;
            this.duration = duration;
        }

        public string Name { get; }

        /// <summary>Seconds; lowercase and public because the game reads it directly.</summary>
        public float duration;
    }
}
