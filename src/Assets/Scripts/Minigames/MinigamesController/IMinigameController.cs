/*
 * Declares three task steps, each returned as an IEnumerator for a caller to run as a coroutine.
 */
using System.Collections;

namespace Assets.Scripts.Minigames.MinigamesController
{
    public interface IMinigameController
    {
        IEnumerator StartTask();
        IEnumerator RestartWriting();
        IEnumerator HideCurrentTask();
    }
}
