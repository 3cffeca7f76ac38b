using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Assets.Scripts.Gui.MinigamesGui
{
    /// <summary>
    /// Shows a newly reached medal; its continue button raises OnContinueClick. It starts inactive, so it shows and
    /// hides itself by activation.
    /// </summary>
    public class MedalScreen : MonoBehaviour
    {
        [SerializeField]
        private Image _medalImage;
        /// <summary>BRONZE, SILVER and GOLD, in that order.</summary>
        [SerializeField]
        private List<Sprite> _medalSprites;

        private readonly UnityEvent _onContinueClick = new UnityEvent();

        public UnityEvent OnContinueClick
        {
            get { return _onContinueClick; }
        }

        public void Setup(MiniGameData.MEDAL medal)
        {
            _medalImage.sprite = _medalSprites[(int)medal - 1];
        }

        public void Show()
        {
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        public void ContinueClick()
        {
            SoundManager.PlayBtnClick();
            _onContinueClick.Invoke();
        }
    }
}
