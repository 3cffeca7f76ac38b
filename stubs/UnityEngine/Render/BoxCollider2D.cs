// Stand-in for UnityEngine's BoxCollider2D (a rectangle centred on the transform).
namespace UnityEngine
{
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = new Vector2(1f, 1f);

        public override bool OverlapPoint(Vector2 point)
        {
            Vector2 local = transform.InverseTransformPoint(new Vector3(point.x, point.y, transform.position.z));
            return System.Math.Abs(local.x) <= size.x * 0.5f && System.Math.Abs(local.y) <= size.y * 0.5f;
        }
    }
}
