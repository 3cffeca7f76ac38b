// Stand-in for UnityEngine.UI's LayoutElement (the width a layout group gives this child).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class LayoutElement : UIBehaviour
    {
        private float _preferredWidth = -1f;

        /// <summary>-1 (the default) means unset: the layout group uses the child's own rect width.</summary>
        public float preferredWidth
        {
            get { return _preferredWidth; }
            set { _preferredWidth = value; }
        }
    }
}
