// Stand-in for UnityEngine's Collider2D (a 2D shape on the transform's plane, for hit tests).
namespace UnityEngine
{
    public abstract class Collider2D : Behaviour
    {
        /// <summary>Shift of the shape from the transform's origin, in local units.</summary>
        public Vector2 offset { get; set; }

        /// <summary>Whether a world point lies inside the shape (z is ignored).</summary>
        public abstract bool OverlapPoint(Vector2 point);

        /// <summary>The world point as seen in the collider's local space, less the offset.</summary>
        protected Vector2 ToLocal(Vector2 point)
        {
            Vector2 local = transform.InverseTransformPoint(new Vector3(point.x, point.y, transform.position.z));
            return local - offset;
        }
    }
}
