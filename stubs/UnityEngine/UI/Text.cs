// Stand-in for UnityEngine.UI's Text (a label's string).
namespace UnityEngine.UI
{
    public class Text : MaskableGraphic
    {
        private string _text = "";

        public string text
        {
            get { return _text; }
            set { _text = value; }
        }
    }
}
