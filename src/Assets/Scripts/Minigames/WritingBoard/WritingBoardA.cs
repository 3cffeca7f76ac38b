/*
 * Runs a symbol-writing minigame board. It shows and hides a GUI and the current symbol, prepares
 * the symbol for one of two tracing steps, and manages bonus objects placed at the symbol's bonus
 * positions. Setting up a step attaches handlers to the writing handler's events. Each finished
 * tracing part lights the next one, and finishing the symbol detaches the handlers and raises
 * OnSymbolDone. Bonuses are created by SetBonuses and then animated by MoveBonuses, CollectBonuses
 * and HideBonuses, which all share the _bonuses list, so SetBonuses has to run before them.
 */
#region

using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Gui.MinigamesGui;
using Assets.Scripts.Minigames.Symbols;
using Assets.Scripts.Minigames.SymbolBonus;
using UnityEngine;
using UnityEngine.Events;

#endregion

namespace Assets.Scripts.Minigames.WritingBoard
{
    public class WritingBoardA : BaseWritingBoard
    {
        #region Inner classes

        /// <summary>
        /// Holds the serialized position where the symbol is placed in both steps.
        /// </summary>
        [System.Serializable]
        private class TaskData
        {
            [SerializeField] private Vector2 _symbolPos = new Vector2(0f, 0f);

            public Vector2 SymbolPos
            {
                get { return _symbolPos; }
            }
        }

        /// <summary>
        /// Tuning values for the bonus animations: the start offset, the move, the collection and
        /// its curve's middle point.
        /// </summary>
        [System.Serializable]
        private class SymbolBonusData
        {
            /// <summary>
            /// Distance along the ray from the symbol toward a bonus position at which the bonus
            /// starts; see SetBonuses.
            /// </summary>
            [SerializeField] private float _distanceFromInitialPosition = 10f;
            [SerializeField] private float _moveTime = 1f;
            /// <summary>
            /// Passed with MoveTime to each bonus's MoveToPlace; the default rises linearly from 0
            /// to 1.
            /// </summary>
            [SerializeField] private AnimationCurve _timingCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f);
            [SerializeField] private float _collectTime = 1f;
            /// <summary>
            /// Length of the middle-point vector that CollectBonuses passes to every bonus.
            /// </summary>
            [SerializeField] private float _distanceOfPerpendicularForMiddlePoint = 1f;

            public float DistanceFromInitialPosition
            {
                get { return _distanceFromInitialPosition; }
            }

            public float MoveTime
            {
                get { return _moveTime; }
            }

            public AnimationCurve TimingCurve
            {
                get { return _timingCurve; }
            }

            public float CollectTime
            {
                get { return _collectTime; }
            }

            public float DistanceOfPerpendicularForMiddlePoint
            {
                get { return _distanceOfPerpendicularForMiddlePoint; }
            }
        }

        #endregion

        [SerializeField] private SymbolBonusData _symbolBonusData;

        [SerializeField] private TaskData _taskData;

        /// <summary>
        /// Local scale given to each bonus right after it is parented to its bonus position.
        /// </summary>
        [SerializeField] private Vector3 _bonusScaling = new Vector3(1f, 1f, 1f);

        [SerializeField] private UnityEvent _onWritingError;

        /// <summary>
        /// Stays null until SetBonuses runs, so BonusAmount, ResetBonuses, MoveBonuses,
        /// CollectBonuses, UnloadCurrentSymbol and bonus fading all depend on it having run.
        /// </summary>
        private List<Bonus> _bonuses;

        public int BonusAmount
        {
            get { return _bonuses.Count; }
        }

        public UnityEvent OnWritingError
        {
            get { return _onWritingError; }
        }

        /// <summary>
        /// CollectBonuses casts _gui to WritingBoardGuiA to reach the bonus bank, so any other GUI
        /// type is rejected here at startup.
        /// </summary>
        private void Awake()
        {
            if (!(_gui is WritingBoardGuiA))
            {
                throw new System.Exception("Writing GUI is not of type A");
            }
        }

        public override void ShowImmediatelly()
        {
            if (_gui != null)
            {
                _gui.ShowImmediatelly();
            }
            IsShown = true;
        }

        public override void HideImmediatelly()
        {
            if (_gui != null)
            {
                _gui.HideImmediatelly();
            }
            if (_currentSymbol != null)
            {
                _currentSymbol.gameObject.SetActive(false);
            }
            IsShown = false;
        }

        /// <summary>
        /// Shows at once, then yields a single frame so callers can still wait on it as a routine.
        /// </summary>
        public override IEnumerator ShowRoutine()
        {
            ShowImmediatelly();
            yield return 0;
        }

        /// <summary>
        /// The GUI hide is started but not awaited; only the task hide is waited on before IsShown
        /// becomes false.
        /// </summary>
        public override IEnumerator HideRoutine()
        {
            if (_gui != null)
            {
                StartCoroutine(_gui.HideRoutine());
            }
            if (_currentSymbol != null)
            {
                yield return StartCoroutine(HideCurrentTask());
            }
            IsShown = false;
        }

        /// <summary>
        /// Besides the base unload, destroys every bonus object that SetBonuses created.
        /// </summary>
        public override void UnloadCurrentSymbol()
        {
            base.UnloadCurrentSymbol();
            foreach (Bonus bonus in _bonuses)
            {
                Destroy(bonus.gameObject);
            }
        }

        /// <summary>
        /// Detaches the three handlers before handing the symbol back to the writing handler, so
        /// that the next SetupSymbolToStep can attach them again without duplicates.
        /// </summary>
        public override void ResetCurrentSymbol()
        {
            if (_currentSymbol == null) { return; }

            _writingHandler.OnCurrentPartSucceeded.RemoveListener(OnCurrentPartSucceeded);
            _writingHandler.OnSymbolIsDone.RemoveListener(OnSymbolIsDoneHandler);
            _writingHandler.OnPartWrongWriting.RemoveListener(OnWritingErrorHandler);
            _writingHandler.SetSymbol(_currentSymbol);
        }

        /// <summary>
        /// Writings, bonuses and symbol fade in parallel; only the symbol hide is awaited.
        /// </summary>
        public override IEnumerator HideCurrentTask()
        {
            StartCoroutine(HideCurrentWritings());
            StartCoroutine(HideBonuses());
            yield return StartCoroutine(HideCurrentSymbol());
        }

        /// <summary>
        /// Only steps 1 and 2 exist; other numbers, or a missing symbol, just log an error.
        /// </summary>
        public override void SetupSymbolToStep(int stepNo)
        {
            if (_currentSymbol == null)
            {
                Debug.LogError("Current symbol is null");
                return;
            }
            switch (stepNo)
            {
                case 1:
                    SetupSymbolToStep1();
                    break;
                case 2:
                    SetupSymbolToStep2();
                    break;
                default:
                    Debug.LogError("Wrong step no: " + stepNo);
                    break;
            }
        }

        #region Bonus methods

        /// <summary>
        /// Does nothing without a current symbol, which leaves _bonuses as it was.
        /// </summary>
        public void SetBonuses()
        {
            if (_currentSymbol == null) { return; }

            _bonuses = new List<Bonus>();

            foreach (Transform pos in _currentSymbol.BonusPositions)
            {
                Bonus bonus = Goodies.Singletons.SceneSingleton<BonusFactory>.Instanse.CreateBonus();
                bonus.transform.SetParent(pos);
                bonus.transform.localScale = _bonusScaling;
                _bonuses.Add(bonus);

                // Ray2D normalizes its direction. For example, symbol at (0,0), position at (3,4)
                // and distance 10 give an initial point of (6,8).
                Ray2D ray = new Ray2D(_currentSymbol.transform.localPosition, pos.localPosition);
                bonus.InitialPos = ray.GetPoint(_symbolBonusData.DistanceFromInitialPosition);
                bonus.SetToInitialPosition();
            }
        }

        public void ResetBonuses()
        {
            foreach (Bonus bonus in _bonuses)
            {
                bonus.SetToInitialPlaceOnSymbol();
            }
        }

        /// <summary>
        /// Fades bonus alpha linearly over HideTaskTime. For example, with 0.5 s and frames of 0.1
        /// s the alpha goes 0.8, 0.6 and so on.
        /// </summary>
        public IEnumerator HideBonuses()
        {
            if (_currentSymbol == null) { yield break; }

            float currTime = 0f;
            float endTime = _boardAnimData.HideTaskTime;
            while (currTime < endTime)
            {
                currTime += Time.deltaTime;
                float normaleTime = currTime / endTime;
                SetBonusesAlpha(1f - normaleTime);
                yield return new WaitForEndOfFrame();
            }
            // The last frame can overshoot and go below zero, and a zero HideTaskTime skips the
            // loop, so alpha is set to exactly 0 here.
            SetBonusesAlpha(0f);
        }

        /// <summary>
        /// Starts every bonus move in parallel and waits MoveTime, rather than waiting on each move
        /// to finish.
        /// </summary>
        public IEnumerator MoveBonuses()
        {
            if (_bonuses.Count == 0) { yield break; }

            float t = _symbolBonusData.MoveTime;
            AnimationCurve curve = _symbolBonusData.TimingCurve;
            foreach (Bonus bonus in _bonuses)
            {
                StartCoroutine(bonus.MoveToPlace(t, curve));
            }

            yield return new WaitForSeconds(t);
        }

        public IEnumerator CollectBonuses()
        {
            // The middle point comes from half the bank's world position, turned into (x+y, y-x),
            // normalized and scaled. For example, a bank at (4,0) gives half (2,0), then (2,-2),
            // and with distance 1 about (0.71,-0.71).
            Vector2 bankPos = (Vector2)(_gui as WritingBoardGuiA).BonusBank.transform.position;
            Vector2 halfBankPos = bankPos / 2f;
            Vector2 perpendicular = new Vector2(halfBankPos.x + halfBankPos.y, halfBankPos.y - halfBankPos.x);
            Vector2 mediumPoint = perpendicular.normalized * _symbolBonusData.DistanceOfPerpendicularForMiddlePoint;

            foreach (Bonus bonus in _bonuses)
            {
                StartCoroutine(bonus.Collected((_gui as WritingBoardGuiA).BonusBank, _symbolBonusData.CollectTime, mediumPoint));
            }
            // Polls once per frame until every bonus reports it has stopped. An empty list ends
            // after the first check.
            int notMovingBonusesAmount = 0;
            while (notMovingBonusesAmount < _bonuses.Count)
            {
                notMovingBonusesAmount = 0;
                foreach (Bonus bonus in _bonuses)
                {
                    if (!bonus.Ismoving)
                    {
                        notMovingBonusesAmount++;
                    }
                }
                yield return new WaitForEndOfFrame();
            }
        }

        #endregion

        #region private helpers

        /// <summary>
        /// Step one shows the filled view with tracing parts hidden, lights only the current part's
        /// endings and dots, places the symbol and attaches the handlers.
        /// </summary>
        private void SetupSymbolToStep1()
        {
            _currentSymbol.SetFillView();
            _currentSymbol.ShowView();
            _currentSymbol.ShowTracingParts(false);
            _currentSymbol.GetCurrentTracingPart().ShowEndings();
            _currentSymbol.GetCurrentTracingPart().LightDots(true);
            _currentSymbol.transform.localPosition = new Vector3(_taskData.SymbolPos.x, _taskData.SymbolPos.y, 0f);
            _currentSymbol.gameObject.SetActive(true);
            _writingHandler.OnCurrentPartSucceeded.AddListener(OnCurrentPartSucceeded);
            _writingHandler.OnSymbolIsDone.AddListener(OnSymbolIsDoneHandler);
            _writingHandler.OnPartWrongWriting.AddListener(OnWritingErrorHandler);
        }

        /// <summary>
        /// Step two hides the view and shows the tracing parts instead; everything else matches
        /// step one.
        /// </summary>
        private void SetupSymbolToStep2()
        {
            _currentSymbol.HideView();
            _currentSymbol.ShowTracingParts(true);
            _currentSymbol.GetCurrentTracingPart().ShowEndings();
            _currentSymbol.GetCurrentTracingPart().LightDots(true);
            _currentSymbol.transform.localPosition = _taskData.SymbolPos;
            _currentSymbol.gameObject.SetActive(true);
            _writingHandler.OnCurrentPartSucceeded.AddListener(OnCurrentPartSucceeded);
            _writingHandler.OnSymbolIsDone.AddListener(OnSymbolIsDoneHandler);
            // Removing before adding keeps the error handler attached only once.
            _writingHandler.OnPartWrongWriting.RemoveListener(OnWritingErrorHandler);
            _writingHandler.OnPartWrongWriting.AddListener(OnWritingErrorHandler);
        }

        /// <summary>
        /// Turns off the part just finished and, unless the symbol is complete, lights the new
        /// current part.
        /// </summary>
        private void OnCurrentPartSucceeded()
        {
            TracingPart lastSucceeded = _currentSymbol.GetLastSucceededPart();
            lastSucceeded.HideEndings();
            lastSucceeded.LightDots(false);
            if (!_currentSymbol.IsDone())
            {
                _currentSymbol.GetCurrentTracingPart().ShowEndings();
                _currentSymbol.GetCurrentTracingPart().LightDots(true);
            }
        }

        /// <summary>
        /// Handlers are detached before OnSymbolDone fires, so a new step set up by a listener of
        /// that event attaches each handler only once.
        /// </summary>
        private void OnSymbolIsDoneHandler()
        {
            _writingHandler.OnCurrentPartSucceeded.RemoveListener(OnCurrentPartSucceeded);
            _writingHandler.OnSymbolIsDone.RemoveListener(OnSymbolIsDoneHandler);
            _writingHandler.OnPartWrongWriting.RemoveListener(OnWritingErrorHandler);
            OnSymbolDone.Invoke();
        }

        /// <summary>
        /// Forwards writing errors to the serialized event exposed as OnWritingError.
        /// </summary>
        private void OnWritingErrorHandler()
        {
            _onWritingError.Invoke();
        }

        /// <summary>
        /// Applies one alpha value to every bonus in the list.
        /// </summary>
        private void SetBonusesAlpha(float a)
        {
            foreach (Bonus bonus in _bonuses)
            {
                bonus.SetAlpha(a);
            }
        }

        #endregion
    }
}
