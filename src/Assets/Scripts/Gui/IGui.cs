using System.Collections;

namespace Assets.Scripts.Gui
{
    public interface IGui
    {
        void ShowImmediatelly();
        void HideImmediatelly();
        void Show();
        void Hide();
        void Enable();
        void Disable();
        IEnumerator ShowRoutine();
        IEnumerator HideRoutine();
    }
}
