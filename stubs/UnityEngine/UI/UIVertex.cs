// Stand-in for UnityEngine's UIVertex (a corner of a UI element's quad, as vertex effects see it).
namespace UnityEngine
{
    public struct UIVertex
    {
        public Vector3 position;
        public Color32 color;
    }
}
