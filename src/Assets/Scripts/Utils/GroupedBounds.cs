using UnityEngine;

namespace Assets.Scripts.Utils
{
    /// <summary>
    /// The world bounds around all the renderers of a picture made of several parts, hidden ones too: the picture is
    /// measured before it shows.
    /// </summary>
    public class GroupedBounds : MonoBehaviour
    {
        public Bounds TotalBounds { get; private set; }

        public void CalculateBounds()
        {
            Renderer[] renderers = GetComponentsInChildren<Renderer>(true);
            Bounds total = new Bounds(transform.position, Vector3.zero);
            for (int i = 0; i < renderers.Length; i++)
            {
                if (i == 0)
                {
                    total = renderers[i].bounds;
                }
                else
                {
                    total.Encapsulate(renderers[i].bounds);
                }
            }
            TotalBounds = total;
        }
    }
}
