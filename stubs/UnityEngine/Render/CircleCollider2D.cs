// Stand-in for UnityEngine's CircleCollider2D (a circle that stays round, scaled by the larger axis).
namespace UnityEngine
{
    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;

        public override bool OverlapPoint(Vector2 point)
        {
            Vector3 center = transform.TransformPoint(new Vector3(offset.x, offset.y, 0f));
            Vector3 scale = transform.lossyScale;
            float worldRadius = radius * System.Math.Max(System.Math.Abs(scale.x), System.Math.Abs(scale.y));
            float dx = point.x - center.x;
            float dy = point.y - center.y;
            return dx * dx + dy * dy <= worldRadius * worldRadius;
        }
    }
}
