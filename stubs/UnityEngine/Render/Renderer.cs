// Stand-in for UnityEngine's Renderer (sorting, on/off and world bounds of what a component draws).
namespace UnityEngine
{
    public abstract class Renderer : Component
    {

        public string sortingLayerName { get; set; } = "Default";

        public int sortingOrder { get; set; }

        /// <summary>Axis-aligned box in world space around what is drawn.</summary>
        public abstract Bounds bounds { get; }
    }
}
