// Stand-in for UnityEngine.UI's Selectable (a UI control that can be made non-interactable).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        private bool _interactable = true;

        public bool interactable
        {
            get { return _interactable; }
            set { _interactable = value; }
        }

        public bool IsInteractable()
        {
            return _interactable && IsActive();
        }
    }
}
