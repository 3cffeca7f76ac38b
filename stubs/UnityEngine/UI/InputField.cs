// Stand-in for UnityEngine.UI's InputField (the typed text; the host types by setting text, then invoking onEndEdit).
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class InputField : Selectable
    {
        public class SubmitEvent : UnityEvent<string>
        {
        }

        private string _text = "";
        private SubmitEvent _onEndEdit = new SubmitEvent();

        public string text
        {
            get { return _text; }
            set { _text = value; }
        }

        public SubmitEvent onEndEdit
        {
            get { return _onEndEdit; }
        }

        /// <summary>There is no keyboard here; the host types through text and onEndEdit.</summary>
        public void Select()
        {
        }

        public void ActivateInputField()
        {
        }
    }
}
