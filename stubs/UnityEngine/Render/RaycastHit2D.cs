// Stand-in for UnityEngine's RaycastHit2D (which collider a ray met).
namespace UnityEngine
{
    public struct RaycastHit2D
    {
        internal RaycastHit2D(Collider2D collider)
        {
            this.collider = collider;
        }

        public Collider2D collider { get; }
    }
}
