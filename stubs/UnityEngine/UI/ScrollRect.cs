// Stand-in for UnityEngine.UI's ScrollRect (while the pointer is down on it, the content follows the pointer along x).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        private RectTransform _content;
        [System.NonSerialized] private bool _dragging;
        [System.NonSerialized] private float _pointerStart;
        [System.NonSerialized] private float _contentStart;

        public RectTransform content
        {
            get { return _content; }
            set { _content = value; }
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            _dragging = true;
            _pointerStart = PointerX();
            _contentStart = _content.anchoredPosition.x;
        }

        /// <summary>The content stays where the last frame put it; no inertia.</summary>
        public void OnPointerUp(PointerEventData eventData)
        {
            _dragging = false;
        }

        // The game derives nothing from this class, so it may have Update.
        private void Update()
        {
            if (_dragging)
            {
                _content.anchoredPosition = new Vector2(_contentStart + PointerX() - _pointerStart, _content.anchoredPosition.y);
            }
        }

        /// <summary>The pointer's x in the space the content is placed in.</summary>
        private float PointerX()
        {
            Vector2 point = EventSystem.PointOnCanvas(Input.mousePosition, EventSystem.NearestCanvas(transform, true));
            return _content.parent.InverseTransformPoint(point).x;
        }
    }
}
