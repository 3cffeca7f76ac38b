/*
 * Activates the thank-you screen, starts the butterfly's animation and slides it from where it
 * stands to its candy position over a set time, then raises OnComplete for whoever listens.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

namespace Assets.Scripts.Gui.MinigamesGui
{
    /// <summary>
    /// The thanks after a gold medal: its butterfly flies to the candy position, then OnComplete is raised.
    /// </summary>
    public class ThankYouScreen : MonoBehaviour
    {
        [SerializeField]
        private ThankCandyPosition _butterfly;
        [SerializeField]
        private float _flyTime = 2f;

        private readonly UnityEvent _onComplete = new UnityEvent();

        public UnityEvent OnComplete
        {
            get { return _onComplete; }
        }

        public void startShowing()
        {
            // Activation comes first because Unity cannot start a coroutine on an inactive object.
            gameObject.SetActive(true);
            StartCoroutine(FlyRoutine());
        }

        private IEnumerator FlyRoutine()
        {
            _butterfly.StartAmination();
            Vector3 from = _butterfly.transform.position;
            float currTime = 0f;
            while (currTime < _flyTime)
            {
                currTime += Time.deltaTime;
                // Lerp clamps currTime / _flyTime to 1, so the last frame lands on CandyPosition
                // even when currTime overshoots, e.g. 2.01 of 2 seconds.
                _butterfly.transform.position = Vector3.Lerp(from, _butterfly.CandyPosition, currTime / _flyTime);
                yield return null;
            }
            _onComplete.Invoke();
        }
    }
}
