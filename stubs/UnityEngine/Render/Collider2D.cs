// Stand-in for UnityEngine's Collider2D (a 2D shape on the transform's plane, for hit tests).
namespace UnityEngine
{
    public abstract class Collider2D : Behaviour
    {
        /// <summary>Whether a world point lies inside the shape (z is ignored).</summary>
        public abstract bool OverlapPoint(Vector2 point);
    }
}
