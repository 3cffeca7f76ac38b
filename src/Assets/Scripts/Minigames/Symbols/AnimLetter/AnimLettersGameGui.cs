using System.Collections;
using Assets.Scripts.Gui.MinigamesGui;

namespace Assets.Scripts.Minigames.Symbols.AnimLetter
{
    /// <summary>
    /// The screen of an animated letter scene: back to the board, next and previous letter, home, and replay, which
    /// starts the letter's scene over from its intro.
    /// </summary>
    public class AnimLettersGameGui : WritingScreenGui
    {
        protected override IEnumerator RestartRoutine()
        {
            return _minigameController.RestartTask();
        }
    }
}
