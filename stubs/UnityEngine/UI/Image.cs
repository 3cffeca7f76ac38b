// Stand-in for UnityEngine.UI's Image (a sprite with a fill amount).
namespace UnityEngine.UI
{
    public class Image : MaskableGraphic
    {
        private Sprite _sprite;
        private float _fillAmount = 1f;

        public Sprite sprite
        {
            get { return _sprite; }
            set { _sprite = value; }
        }

        /// <summary>The filled share of the image, kept within 0..1.</summary>
        public float fillAmount
        {
            get { return _fillAmount; }
            set { _fillAmount = Mathf.Clamp01(value); }
        }
    }
}
