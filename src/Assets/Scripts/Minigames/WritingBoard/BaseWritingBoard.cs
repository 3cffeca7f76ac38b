using System.Collections;
using Assets.Scripts.Data;
using Assets.Scripts.Gui.MinigamesGui;
using Assets.Scripts.Minigames.Symbols;
using UnityEngine;
using UnityEngine.Events;

namespace Assets.Scripts.Minigames.WritingBoard
{
    /// <summary>
    /// A board on which the child traces the loaded symbol; the writing handler takes the strokes. Subclasses have
    /// private Awake methods, so this class sets nothing up in Awake: its parts are serialized.
    /// </summary>
    public abstract class BaseWritingBoard : MonoBehaviour
    {
        [SerializeField]
        protected BaseMinigameGui _gui;
        [SerializeField]
        protected WritingHandler _writingHandler;
        [SerializeField]
        protected BoardAnimData _boardAnimData = new BoardAnimData();
        [SerializeField]
        private UnityEvent _onSymbolDone = new UnityEvent();

        protected BaseSymbol _currentSymbol;

        public bool IsShown { get; protected set; }

        public BaseMinigameGui Gui
        {
            get { return _gui; }
        }

        public UnityEvent OnSymbolDone
        {
            get { return _onSymbolDone; }
        }

        public abstract void ShowImmediatelly();
        public abstract void HideImmediatelly();
        public abstract IEnumerator ShowRoutine();
        public abstract IEnumerator HideRoutine();
        public abstract void ResetCurrentSymbol();
        public abstract IEnumerator HideCurrentTask();
        public abstract void SetupSymbolToStep(int stepNo);

        /// <summary>
        /// The symbol goes under the board at its origin and is reset there: ResetCurrentSymbol takes the subclass's
        /// listeners off the handler (the step setup adds them again) and hands the symbol to the handler.
        /// </summary>
        public void LoadSymbol(BaseSymbol symbol)
        {
            _currentSymbol = symbol;
            symbol.transform.SetParent(transform, false);
            symbol.transform.localPosition = Vector3.zero;
            ResetCurrentSymbol();
        }

        public virtual void UnloadCurrentSymbol()
        {
            _writingHandler.SetSymbol(null);
            _currentSymbol = null;
        }

        public void StartWriting()
        {
            _writingHandler.StartWriting();
        }

        public void StopWriting()
        {
            _writingHandler.StopWriting();
        }

        public void StartHint()
        {
            _writingHandler.StartHint();
        }

        public void ClearWritings()
        {
            _writingHandler.ClearWritings();
        }

        /// <summary>True while the child touches the board to write.</summary>
        public bool checkIsWriting()
        {
            return _writingHandler.IsTouching;
        }

        /// <summary>True once the latest stroke has gone out of the symbol's area.</summary>
        public bool checkOutOfAreaSymbol()
        {
            return _writingHandler.IsOutOfArea;
        }

        public IEnumerator HideCurrentWritings()
        {
            return Fade(_writingHandler.SetWritingsAlpha);
        }

        /// <summary>Fades the symbol out, then deactivates it.</summary>
        public IEnumerator HideCurrentSymbol()
        {
            BaseSymbol symbol = _currentSymbol;
            yield return StartCoroutine(Fade(symbol.SetAlpha));
            symbol.gameObject.SetActive(false);
        }

        /// <summary>Alpha from 1 to 0 over the task hide time.</summary>
        private IEnumerator Fade(System.Action<float> setAlpha)
        {
            float currTime = 0f;
            float endTime = _boardAnimData.HideTaskTime;
            while (currTime < endTime)
            {
                currTime += Time.deltaTime;
                setAlpha(Mathf.Clamp01(1f - currTime / endTime));
                yield return new WaitForEndOfFrame();
            }
            setAlpha(0f);
        }
    }
}
