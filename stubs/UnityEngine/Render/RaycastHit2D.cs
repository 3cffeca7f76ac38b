// Stand-in for UnityEngine's RaycastHit2D (which collider a ray met, and where).
namespace UnityEngine
{
    public struct RaycastHit2D
    {
        internal RaycastHit2D(Collider2D collider, Vector2 point)
        {
            this.collider = collider;
            this.point = point;
        }

        public Collider2D collider { get; }

        public Vector2 point { get; }

        public Transform transform
        {
            get { return collider != null ? collider.transform : null; }
        }
    }
}
