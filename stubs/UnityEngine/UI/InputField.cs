// Stand-in for UnityEngine.UI's InputField (the typed text; the host types by setting text, then invoking onEndEdit).
using System;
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
        [NonSerialized] private bool _isFocused;

        public string text
        {
            get { return _text; }
            set { _text = value; }
        }

        public SubmitEvent onEndEdit
        {
            get { return _onEndEdit; }
        }

        /// <summary>True once Select or ActivateInputField has put the caret in the field.</summary>
        public bool isFocused
        {
            get { return _isFocused; }
        }

        public void Select()
        {
            _isFocused = true;
        }

        public void ActivateInputField()
        {
            _isFocused = true;
        }
    }
}
