using System.Collections;
using UnityEngine;

namespace Assets.Scripts.Gui.MinigamesGui
{
    /// <summary>
    /// The buttons of a writing screen: back to the symbols board, next and previous symbol, restart and home. Each
    /// plays the click, sends its tracking event and calls the controller; the controller runs the routines, so they
    /// go on while this GUI hides.
    /// </summary>
    public class WritingScreenGui : BaseMinigameGui
    {
        public void BackToSymbolsBoard()
        {
            SoundManager.PlayBtnClick();
            Tracking.TrackClickBackButtonFromSymbolEvent(_minigameController.MinigameId);
            _minigameController.ShowSymbolsBoard();
        }

        public void NextSymbol()
        {
            SoundManager.PlayBtnClick();
            Tracking.TrackClickNextButtonEvent(_minigameController.MinigameId);
            _minigameController.StartCoroutine(_minigameController.StartTaskForNextSymbol());
        }

        public void PreviousSymbol()
        {
            SoundManager.PlayBtnClick();
            Tracking.TrackClickPrevButtonEvent(_minigameController.MinigameId);
            _minigameController.StartCoroutine(_minigameController.StartTaskForPreviousSymbol());
        }

        public void Restart()
        {
            SoundManager.PlayBtnClick();
            Tracking.TrackClickRefreshButtonEvent(_minigameController.MinigameId);
            _minigameController.StartCoroutine(RestartRoutine());
        }

        /// <summary>Starts the symbol's tracing over.</summary>
        protected virtual IEnumerator RestartRoutine()
        {
            return _minigameController.RestartWriting();
        }

        /// <summary>As SymbolsBoardGui.BackToMenu.</summary>
        public void BackToMenu()
        {
            Disable();
            SoundManager.StopEverythingVoice();
            SoundManager.PlayBtnClick();
            Tracking.TrackClickMainMenuFromGameEvent(_minigameController.MinigameId);
            Loader.Instance.ShowLoading(() => Application.LoadLevel("Menu"));
        }
    }
}
