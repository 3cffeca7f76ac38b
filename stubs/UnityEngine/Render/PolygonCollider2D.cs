// Stand-in for UnityEngine's PolygonCollider2D (one closed outline in local units).
namespace UnityEngine
{
    public class PolygonCollider2D : Collider2D
    {
        public Vector2[] points { get; set; } = new Vector2[0];

        /// <summary>Even-odd rule: a point is inside when a ray from it crosses the outline an odd number of times.</summary>
        public override bool OverlapPoint(Vector2 point)
        {
            Vector2 p = ToLocal(point);
            bool inside = false;
            for (int i = 0, j = points.Length - 1; i < points.Length; j = i++)
            {
                Vector2 a = points[i];
                Vector2 b = points[j];
                if ((a.y > p.y) != (b.y > p.y) && p.x < a.x + (p.y - a.y) * (b.x - a.x) / (b.y - a.y))
                {
                    inside = !inside;
                }
            }
            return inside;
        }
    }
}
