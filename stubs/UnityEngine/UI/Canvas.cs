// Stand-in for UnityEngine's Canvas and RenderMode (how UI coordinates map to the screen, and draw order).
namespace UnityEngine
{
    public enum RenderMode
    {
        ScreenSpaceOverlay,
        ScreenSpaceCamera,
        WorldSpace
    }

    public sealed class Canvas : Behaviour
    {
        private int _sortingOrder;
        private RenderMode _renderMode = RenderMode.ScreenSpaceOverlay;
        private Camera _worldCamera;

        /// <summary>Higher draws on top (and is hit first).</summary>
        public int sortingOrder
        {
            get { return _sortingOrder; }
            set { _sortingOrder = value; }
        }

        /// <summary>ScreenSpaceOverlay: UI world units are screen pixels; otherwise worldCamera (or Camera.main) maps them.</summary>
        public RenderMode renderMode
        {
            get { return _renderMode; }
            set { _renderMode = value; }
        }

        public Camera worldCamera
        {
            get { return _worldCamera; }
            set { _worldCamera = value; }
        }
    }
}
