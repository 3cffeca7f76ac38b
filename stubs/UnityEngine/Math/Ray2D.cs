// Stand-in for UnityEngine's Ray2D (a 2D half-line from an origin along a unit direction).
namespace UnityEngine
{
    public struct Ray2D
    {
        public Ray2D(Vector2 origin, Vector2 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }

        public Vector2 origin { get; }

        /// <summary>Always of length 1 (or zero if built from a zero vector).</summary>
        public Vector2 direction { get; }

        /// <summary>The point distance units along the ray.</summary>
        public Vector2 GetPoint(float distance)
        {
            return origin + direction * distance;
        }
    }
}
