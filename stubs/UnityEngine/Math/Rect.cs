// Stand-in for UnityEngine's Rect (an axis-aligned 2D rectangle from its corner x, y and its size).
namespace UnityEngine
{
    public struct Rect
    {
        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        public float x { get; set; }
        public float y { get; set; }
        public float width { get; set; }
        public float height { get; set; }

        public float xMin => x;
        public float yMin => y;
        public float xMax => x + width;
        public float yMax => y + height;

        public Vector2 center => new Vector2(x + width / 2f, y + height / 2f);

        /// <summary>True when the point lies inside; the min edges count, the max edges don't.</summary>
        public bool Contains(Vector2 point)
        {
            return point.x >= xMin && point.x < xMax && point.y >= yMin && point.y < yMax;
        }

    }
}
