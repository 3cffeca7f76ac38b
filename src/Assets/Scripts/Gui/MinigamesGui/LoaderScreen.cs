/*
 * Fades a background image in and out over a cover screen. Show and Hide are coroutines that step
 * the image's alpha once per frame over _fadeTime seconds, while the immediate variants set it at
 * once. Showing moves the object to the end of its sibling list so it draws over its siblings.
 * Hiding moves it back to the front only after the alpha reaches zero.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using UnityEngine.UI;

namespace Assets.Scripts.Gui.MinigamesGui
{
    public class LoaderScreen: MonoBehaviour
    {
        [SerializeField]
        private Image _bg;

        [SerializeField]
        private float _fadeTime;

        public IEnumerator Show()
        {
            transform.SetAsLastSibling();

            Color c = _bg.color;
            c.a = 0.0f;
            _bg.color = c;

            float currTime = 0.0f;
            float endTime = _fadeTime;

            while (currTime < endTime)
            {
                currTime += Time.deltaTime;

                // For example, with _fadeTime 0.5 and 0.1-second frames, alpha goes 0.2, 0.4 and
                // so on, and the last step can pass 1.
                float normaleTime = currTime / endTime;

                c.a = normaleTime;
                _bg.color = c;

                yield return new WaitForEndOfFrame();
            }

            // Sets the end value exactly. This also covers a _fadeTime of zero or less, where the
            // loop never runs.
            c.a = 1.0f;
            _bg.color = c;
        }

        public IEnumerator Hide()
        {
            Color c = _bg.color;
            c.a = 1.0f;
            _bg.color = c;

            float currTime = 0.0f;
            float endTime = _fadeTime;

            while (currTime < endTime)
            {
                currTime += Time.deltaTime;

                float normaleTime = currTime / endTime;

                c.a = 1.0f - normaleTime;
                _bg.color = c;

                yield return new WaitForEndOfFrame();
            }

            c.a = 0.0f;
            _bg.color = c;

            // Runs only after the fade, so the image stays on top while it is still visible.
            transform.SetAsFirstSibling();
        }

        public void ShowImmediatelly()
        {
            transform.SetAsLastSibling();

            Color c = _bg.color;
            c.a = 1.0f;
            _bg.color = c;

        }

        public void HideImmediatelly()
        {
            Color c = _bg.color;
            c.a = 0.0f;
            _bg.color = c;

            transform.SetAsFirstSibling();
        }
    }
}
