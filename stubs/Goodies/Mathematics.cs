// Stand-in for the in-house Goodies library (no public copy): a Bezier point by de Casteljau's construction.
using UnityEngine;

namespace Goodies.Utils
{
    public static class Mathematics
    {
        /// <summary>The point at t on the Bezier curve with the given control points.</summary>
        public static Vector2 Bezier2DPoint(float t, Vector2[] points)
        {
            var work = (Vector2[])points.Clone();
            for (int n = work.Length - 1; n > 0; n--)
            {
                for (int i = 0; i < n; i++)
                {
                    work[i] = work[i] + (work[i + 1] - work[i]) * t;
                }
            }
            return work[0];
        }
    }
}
