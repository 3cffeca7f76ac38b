using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Gui.MinigamesGui
{
    /// <summary>A minigame's total progress as the fill of a bar; the image keeps the fill within 0..1.</summary>
    public class TotalProgress : MonoBehaviour
    {
        [SerializeField]
        private Image _fill;

        /// <summary>A 0..1 share.</summary>
        public void SetProgress(float percents)
        {
            _fill.fillAmount = percents;
        }
    }
}
