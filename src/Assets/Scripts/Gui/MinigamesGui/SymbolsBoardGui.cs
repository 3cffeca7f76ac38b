using UnityEngine;
using UnityEngine.Events;
using Assets.Scripts.Gui;

namespace Assets.Scripts.Gui.MinigamesGui
{
    public class SymbolsBoardGui : BaseMinigameGui
    {
	    public void Start()
	    {
	        // MinigameId is 1-based; only these two level types hide the loader here.
	        if(GameData.Instance.listlockedLevelInfo[_minigameController.MinigameId-1] == GameData.TYPE_LEVEL.FREE ||
	            GameData.Instance.listlockedLevelInfo[_minigameController.MinigameId-1] == GameData.TYPE_LEVEL.DEMO_FB_TWITTER_SYMBOLS)
	        {
	            Loader.Instance.HideLoading(null);
	        }
	    }

        // Обработчик нажатия кнопки "На главную"
        public void BackToMenu()
        {
            // Запрещаем нажатие на кнопки
            Disable();

            SoundManager.StopEverythingVoice();      // Прекратить все звуки, в частности голос Ави
            SoundManager.PlayBtnClick();

            // Send tracking data
            Tracking.TrackClickMainMenuFromGameEvent(_minigameController.MinigameId);

            // The Menu scene loads only after the loading overlay has finished showing.
            Loader.Instance.ShowLoading(() => Application.LoadLevel("Menu"));
        }
    }
}
