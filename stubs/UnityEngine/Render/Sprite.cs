// Stand-in for UnityEngine's Sprite (an asset that only knows its size in world units).
namespace UnityEngine
{
    public class Sprite : Object
    {
        private Sprite()
        {
        }

        /// <summary>Local bounds in world units, around the pivot.</summary>
        public Bounds bounds { get; private set; }

        /// <summary>The pivot is normalized within the rect (0.5, 0.5 is the centre).</summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            float width = rect.width / pixelsPerUnit;
            float height = rect.height / pixelsPerUnit;
            Vector3 center = new Vector3((0.5f - pivot.x) * width, (0.5f - pivot.y) * height, 0f);
            Sprite sprite = new Sprite();
            sprite.bounds = new Bounds(center, new Vector3(width, height, 0f));
            return sprite;
        }
    }
}
