/*
 * Base for GUI panels that toggle their own GameObject: the Immediatelly methods switch it on or
 * off at once, while Show and Hide start whatever coroutine a subclass returns from ShowRoutine or
 * HideRoutine.
 */
using System.Collections;
using UnityEngine;

namespace Assets.Scripts.Gui
{
    public abstract class BaseGui : MonoBehaviour, IGui
    {
        public virtual void ShowImmediatelly()
        {
            gameObject.SetActive(true);
        }

        public virtual void HideImmediatelly()
        {
            gameObject.SetActive(false);
        }

        public void Show()
        {
            StartCoroutine(ShowRoutine());
        }

        public void Hide()
        {
            StartCoroutine(HideRoutine());
        }

        public abstract void Enable();
        public abstract void Disable();
        public abstract IEnumerator ShowRoutine();
        public abstract IEnumerator HideRoutine();
    }
}
