// Stand-in for UnityEngine's Physics2D (ray hit tests against the loaded 2D colliders).
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Physics2D
    {
        /// <summary>
        /// Every active, enabled collider whose shape holds the point where the ray crosses the collider's
        /// plane (z = its transform's z), nearest first.
        /// </summary>
        public static RaycastHit2D[] GetRayIntersectionAll(Ray ray)
        {
            List<float> distances = new List<float>();
            List<RaycastHit2D> hits = new List<RaycastHit2D>();
            foreach (Collider2D collider in Object.FindObjectsOfType<Collider2D>())
            {
                if (!collider.isActiveAndEnabled || ray.direction.z == 0f)
                {
                    continue;
                }
                float distance = (collider.transform.position.z - ray.origin.z) / ray.direction.z;
                if (distance < 0f)
                {
                    continue;
                }
                Vector3 point = ray.origin + ray.direction * distance;
                if (collider.OverlapPoint(point))
                {
                    distances.Add(distance);
                    hits.Add(new RaycastHit2D(collider));
                }
            }
            float[] keys = distances.ToArray();
            RaycastHit2D[] result = hits.ToArray();
            System.Array.Sort(keys, result);
            return result;
        }
    }
}
