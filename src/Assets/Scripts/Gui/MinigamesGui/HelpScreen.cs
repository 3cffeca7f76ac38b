/*
 * Exposes a continue event for a help screen. ContinueClick plays the button sound first and then
 * invokes every listener added to OnContinueClick.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Assets.Scripts.Gui.MinigamesGui
{
    public class HelpScreen : MonoBehaviour
    {
        private readonly UnityEvent _onContinueClick = new UnityEvent();


        public UnityEvent OnContinueClick
        {
            get { return _onContinueClick; }
        }


        public void ContinueClick()
        {
            SoundManager.PlayBtnClick();
            _onContinueClick.Invoke();
        }
    }
}
