// Stand-in for UnityEngine's CanvasGroup (group alpha, and whether the group's graphics take pointer hits).
namespace UnityEngine
{
    public sealed class CanvasGroup : Behaviour
    {
        private float _alpha = 1f;
        private bool _blocksRaycasts = true;

        public float alpha
        {
            get { return _alpha; }
            set { _alpha = Mathf.Clamp01(value); }
        }

        /// <summary>False lets pointer hits pass through every graphic under this group.</summary>
        public bool blocksRaycasts
        {
            get { return _blocksRaycasts; }
            set { _blocksRaycasts = value; }
        }
    }
}
