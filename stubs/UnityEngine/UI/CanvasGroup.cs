// Stand-in for UnityEngine's CanvasGroup (group alpha).
namespace UnityEngine
{
    public sealed class CanvasGroup : Behaviour
    {
        private float _alpha = 1f;

        public float alpha
        {
            get { return _alpha; }
            set { _alpha = Mathf.Clamp01(value); }
        }
    }
}
