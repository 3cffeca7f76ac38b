// Stand-in for UnityEngine's Ray (a 3D half-line from an origin along a unit direction).
namespace UnityEngine
{
    public struct Ray
    {
        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }

        public Vector3 origin { get; }

        /// <summary>Always of length 1 (or zero if built from a zero vector).</summary>
        public Vector3 direction { get; }
    }
}
