// Stand-in for the in-house Goodies library (no public copy): scale helpers that keep z.
using UnityEngine;

namespace Goodies.ExtensionMethods
{
    public static class TransformExtensions
    {
        public static void SetXYScale(this Transform transform, float x, float y)
        {
            transform.localScale = new Vector3(x, y, transform.localScale.z);
        }

        public static void SetXYScale(this Transform transform, Vector2 scale)
        {
            transform.SetXYScale(scale.x, scale.y);
        }
    }
}
