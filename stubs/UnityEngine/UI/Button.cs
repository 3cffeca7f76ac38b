// Stand-in for UnityEngine.UI's Button (a click invokes onClick while active and interactable).
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        private ButtonClickedEvent _onClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick
        {
            get { return _onClick; }
        }

        /// <summary>The host's `click NAME` comes here.</summary>
        public void OnPointerClick(PointerEventData eventData)
        {
            if (IsInteractable())
            {
                _onClick.Invoke();
            }
        }
    }
}
