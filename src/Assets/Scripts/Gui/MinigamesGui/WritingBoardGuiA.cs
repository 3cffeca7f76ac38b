using Assets.Scripts.Minigames.MinigamesController;
using UnityEngine;

namespace Assets.Scripts.Gui.MinigamesGui
{
    /// <summary>
    /// The writing screen of the tracing minigames with bonuses: the bonus bank with its amount, and a help button.
    /// Collected bonuses fly to the bank's world position.
    /// </summary>
    public class WritingBoardGuiA : WritingScreenGui
    {
        [SerializeField]
        private BonusBank _bonusBank;

        public BonusBank BonusBank
        {
            get { return _bonusBank; }
        }

        public void SetBonusAmount(int amount)
        {
            _bonusBank.SetBonusAmount(amount);
        }

        public void ShowHelp()
        {
            SoundManager.PlayBtnClick();
            Tracking.TrackClickHelpButtonEvent(_minigameController.MinigameId);
            ((MinigameAController)_minigameController).ShowHelpScreen();
        }
    }
}
