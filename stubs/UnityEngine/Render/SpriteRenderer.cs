// Stand-in for UnityEngine's SpriteRenderer (a sprite with a tint; bounds follow the transform).
namespace UnityEngine
{
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }

        public Color color { get; set; } = Color.white;

        public override Bounds bounds
        {
            get
            {
                if (sprite == null)
                {
                    return new Bounds(transform.position, Vector3.zero);
                }
                Bounds local = sprite.bounds;
                float minX = float.MaxValue, minY = float.MaxValue, minZ = float.MaxValue;
                float maxX = float.MinValue, maxY = float.MinValue, maxZ = float.MinValue;
                for (int corner = 0; corner < 4; corner++)
                {
                    float dx = (corner & 1) == 0 ? -0.5f : 0.5f;
                    float dy = (corner & 2) == 0 ? -0.5f : 0.5f;
                    Vector3 p = transform.TransformPoint(new Vector3(local.center.x + dx * local.size.x,
                        local.center.y + dy * local.size.y, local.center.z));
                    minX = System.Math.Min(minX, p.x);
                    minY = System.Math.Min(minY, p.y);
                    minZ = System.Math.Min(minZ, p.z);
                    maxX = System.Math.Max(maxX, p.x);
                    maxY = System.Math.Max(maxY, p.y);
                    maxZ = System.Math.Max(maxZ, p.z);
                }
                return new Bounds(new Vector3((minX + maxX) * 0.5f, (minY + maxY) * 0.5f, (minZ + maxZ) * 0.5f),
                    new Vector3(maxX - minX, maxY - minY, maxZ - minZ));
            }
        }
    }
}
