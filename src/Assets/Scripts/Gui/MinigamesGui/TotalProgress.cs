using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Gui.MinigamesGui
{
    /// <summary>A minigame's total progress as the fill of a bar; the image keeps the fill within 0..1.</summary>
    public class TotalProgress : MonoBehaviour
    {
        [SerializeField]
        private Image _fill;

        /// <summary>A 0..1 share; NaN (a minigame without symbols) shows as empty.</summary>
        public void SetProgress(float percents)
        {
            _fill.fillAmount = float.IsNaN(percents) ? 0f : percents;
        }
    }
}
