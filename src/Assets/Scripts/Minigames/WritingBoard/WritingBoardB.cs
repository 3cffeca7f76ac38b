/*
 * Drives a board on which the child writes one symbol in two steps, with an animated preview image
 * and guide note lines. The inherited current symbol and writing handler are the shared state.
 * SetSymbolImage loads the preview and ShowSymbolImage grows it and then shrinks it toward Pos2.
 * SetupLines places the note lines, and SetupSymbolToStep positions the symbol and subscribes
 * handlers to the writing handler's events. In either step, finishing the symbol unsubscribes
 * those handlers and raises OnSymbolDone, and a wrong stroke raises OnWritingError.
 */
using Assets.Scripts.Game;
using Assets.Scripts.Minigames.Symbols;
using Assets.Scripts.Utils;
using Goodies.ExtensionMethods;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace Assets.Scripts.Minigames.WritingBoard
{
    /// <summary>
    /// Board that will show when child should draw special symbol
    /// </summary>
    public class WritingBoardB : BaseWritingBoard
    {
        /// <summary>
        /// Background sprite; showing and hiding change only its alpha, never its active state.
        /// </summary>
        [SerializeField]
        private SpriteRenderer _bg;
        [SerializeField]
        private NoteLines _noteLines;
        /// <summary>
        /// Y positions that SetupLines falls back on when the symbol lists none.
        /// </summary>
        [SerializeField]
        private DefaultNoteLinesData _defaultNoteLinesData;
        [SerializeField]
        private TaskData _taskData;
        [SerializeField]
        private SymbolImageData _symbolImageData;
        /// <summary>
        /// Raised on every wrong stroke while a step is set up; the board does nothing else with
        /// the error.
        /// </summary>
        [SerializeField]
        private UnityEvent _onWritingError;

        #region Properties
        public UnityEvent OnWritingError { get { return _onWritingError; } }
        #endregion

        #region Public methods
        /// <summary>
        /// Makes the GUI, background, note lines and symbol image visible in one frame, with the
        /// image at full alpha; the symbol itself is not activated here.
        /// </summary>
        public override void ShowImmediatelly()
        {
            if (_gui != null)
            {
                _gui.ShowImmediatelly();
            }
            Color c = _symbolImageData.SymbolImageRenderer.color;
            c.a = 1f;
            _symbolImageData.SymbolImageRenderer.color = c;            
            _symbolImageData.SymbolImageTransform.gameObject.SetActive(true);
            c = _bg.color;
            c.a = 1f;
            _bg.color = c;
            _noteLines.Show();
            IsShown = true;
        }

        /// <summary>
        /// Deactivates the symbol and its image outright, instead of fading them as HideRoutine
        /// does through HideCurrentTask.
        /// </summary>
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
            _symbolImageData.SymbolImageTransform.gameObject.SetActive(false);
            _noteLines.Hide();
            Color c = _bg.color;
            c.a = 0f;
            _bg.color = c;
            IsShown = false;
        }


        /// <summary>
        /// Unlike ShowImmediatelly, this leaves the symbol image untouched; ShowSymbolImage
        /// animates it separately.
        /// </summary>
        public override IEnumerator ShowRoutine()
        {
            _noteLines.Show();
            Color c = _bg.color;
            c.a = 1f;
            _bg.color = c;
            if (_gui != null)
            {
                yield return StartCoroutine(_gui.ShowRoutine());
            }
            IsShown = true;
        }

        public override IEnumerator HideRoutine()
        {
            _noteLines.Hide();
            _symbolImageData.SymbolImageRenderer.gameObject.SetActive(false);
            // There are three cases. With a GUI and a symbol, the GUI hide runs alongside and only
            // the task hide is awaited. With no GUI, only the task hide is awaited. With a GUI but
            // no symbol, only the GUI hide is awaited. The background turns transparent after the
            // awaited routine ends.
            if (_gui != null && _currentSymbol != null)
            {
                StartCoroutine(_gui.HideRoutine());
                yield return StartCoroutine(HideCurrentTask());
            }
            else if (_gui == null)
            {
                yield return StartCoroutine(HideCurrentTask());
            }
            else
            {
                yield return StartCoroutine(_gui.HideRoutine());
            }
            Color c = _bg.color;
            c.a = 0f;
            _bg.color = c;
            IsShown = false;
        }

        public override void UnloadCurrentSymbol()
        {
            base.UnloadCurrentSymbol();
            _symbolImageData.SymbolImageRenderer.sprite = null;
            if (_symbolImageData.SymbolImageTransform.childCount > 0)
            {
                // Object.Destroy is deferred to the end of the frame, so childCount stays constant
                // during this loop and every vectorized image child is visited.
                for (int i = 0; i < _symbolImageData.SymbolImageTransform.childCount; i++)
                {
                    UnityEngine.Object.Destroy(_symbolImageData.SymbolImageTransform.GetChild(i).gameObject);
                }
            }
            _noteLines.Clear();
        }

        public override void ResetCurrentSymbol()
        {
            if (_currentSymbol == null)
            {
                return;
            }
            // Drops this board's handlers and rebinds the symbol to the writing handler; a
            // SetupSymbolToStep call is needed afterwards to subscribe again.
            _writingHandler.OnCurrentPartSucceeded.RemoveListener(OnCurrentPartSucceededForStep1);
            _writingHandler.OnSymbolIsDone.RemoveListener(OnSymbolIsDoneHandler);
            _writingHandler.OnPartWrongWriting.RemoveListener(OnWritingErrorHandler);
            _writingHandler.SetSymbol(_currentSymbol);
        }

        public override IEnumerator HideCurrentTask()
        {
            // The writings fade and the image fade run unawaited, so this routine ends when the
            // symbol hide ends, even if the other two are still running.
            StartCoroutine(HideCurrentWritings());
            StartCoroutine(HideSymbolImage());
            yield return StartCoroutine(HideCurrentSymbol());
        }

        public override void SetupSymbolToStep(int stepNo)
        {
            if (_currentSymbol == null)
            {
                Debug.LogError("Current symbol is null");
                return;
            }
            // Only steps 1 and 2 exist; any other number logs an error and leaves the symbol
            // untouched.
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

        /// <summary>
        /// Set image of symbol, either a sprite or a vectorized prefab
        /// </summary>
        public void SetSymbolImage(Sprite sprite, GameObject vectorizedPrefab)
        {
            // When both are given, the vectorized prefab wins and the sprite is ignored.
            if (sprite == null && vectorizedPrefab == null)
            {
                Debug.LogError("Sprite or vectorized is null");
                return;
            }
            if (vectorizedPrefab != null)
            {
                // The instance becomes a child of the image transform at its origin with unit
                // scale. ShowSymbolImage measures it through the first child's GroupedBounds, and
                // UnloadCurrentSymbol destroys it.
                GameObject g = GameObject.Instantiate(vectorizedPrefab);
                g.transform.SetParent(_symbolImageData.SymbolImageTransform);
                g.transform.localPosition = Vector3.zero;
                g.transform.localScale = new Vector3(1, 1, 1);
            }
            else
            {
                _symbolImageData.SymbolImageRenderer.sprite = sprite;
            }
            // The image stays hidden until ShowSymbolImage sizes and activates it.
            _symbolImageData.SymbolImageTransform.gameObject.SetActive(false);
        }

        /// <summary>
        /// Setup lines using ypositions from current symbol
        /// </summary>
        public void SetupLines()
        {
            // The default positions are used when there is no symbol or the symbol lists no lines;
            // the scale passed is the symbol's y scale, or 1 when there is no symbol.
            if (_currentSymbol == null || _currentSymbol.LinesYPositions.Count == 0)
            {
                _noteLines.SetupLines(_defaultNoteLinesData.YPositions, _currentSymbol == null ? 1f : _currentSymbol.transform.localScale.y);
            }
            else
            {
                _noteLines.SetupLines(_currentSymbol.LinesYPositions, _currentSymbol.transform.localScale.y);
            }
        }

        public void ShowLines()
        {
            _noteLines.Show();
        }

        /// <summary>
        /// Show image of symbol
        /// </summary>
        public IEnumerator ShowSymbolImage()
        {
            SetSymbolImageAlpha(1f);
            Transform tr = _symbolImageData.SymbolImageTransform;
            SpriteRenderer sr = _symbolImageData.SymbolImageRenderer;
            // Scale is reset to 1 before the bounds are read, so sizeForScale1 is the image's size
            // at unit scale and every target scale below is a plain ratio of heights.
            tr.localPosition = _symbolImageData.Pos0;
            tr.SetXYScale(1f, 1f);
            Vector2 sizeForScale1 = sr.bounds.size;
            // Without a sprite, the image is the vectorized prefab, sized by the GroupedBounds on
            // the first child; this expects SetSymbolImage to have added one.
            if (sr.sprite == null)
            {
                GroupedBounds gb = tr.GetChild(0).GetComponent<GroupedBounds>();
                gb.CalculateBounds();
                sizeForScale1 = gb.TotalBounds.size;
            }
            // Example: an image 2 units tall at scale 1, with the default heights 3, 6 and 3,
            // starts at scale 1.5, grows to 3, then shrinks back to 1.5.
            float scaleFactor = _symbolImageData.BoundsHeight0 / sizeForScale1.y;
            tr.SetXYScale(scaleFactor, scaleFactor);
            
            tr.gameObject.SetActive(true);
            float currTime = 0f;
            float endTime = _symbolImageData.ScaleTime;
            scaleFactor = _symbolImageData.BoundsHeight1 / sizeForScale1.y;
            Vector2 scaleFrom = tr.localScale;
            Vector2 scaleTo = new Vector2(scaleFactor, scaleFactor);
            // Vector2.Lerp clamps t to 1, so overshooting on the last frame does no harm; the line
            // after the loop snaps to the exact target, which also covers a ScaleTime of zero.
            while (currTime < endTime)
            {
                currTime += Time.deltaTime;
                float normalizedTime = currTime / endTime;
                tr.SetXYScale(Vector2.Lerp(scaleFrom, scaleTo, normalizedTime));
                yield return new WaitForEndOfFrame();
            }
            tr.SetXYScale(scaleTo);

            yield return new WaitForSeconds(_symbolImageData.DelayTime);

            currTime = 0f;
            endTime = _symbolImageData.MoveTime;
            scaleFactor = _symbolImageData.BoundsHeight2 / sizeForScale1.y;
            scaleFrom = tr.localScale;
            scaleTo = new Vector2(scaleFactor, scaleFactor);
            while (currTime < endTime)
            {
                currTime += Time.deltaTime;
                float normalizedTime = currTime / endTime;
                tr.SetXYScale(Vector2.Lerp(scaleFrom, scaleTo, normalizedTime));
                // Position and scale share normalizedTime, so the image slides from Pos0 to Pos2
                // while it shrinks.
                tr.localPosition = Vector2.Lerp(_symbolImageData.Pos0, _symbolImageData.Pos2, normalizedTime);
                yield return new WaitForEndOfFrame();
            }
            tr.SetXYScale(scaleTo);
            tr.localPosition = _symbolImageData.Pos2;
        }

        /// <summary>
        /// Hide symbol image
        /// </summary>
        public IEnumerator HideSymbolImage()
        {
            // This checks the symbol, not the image, so the fade is skipped when no symbol is
            // loaded.
            if (_currentSymbol == null)
            {
                yield break;
            }
            float currTime = 0f;
            // The fade length comes from the base class's animation data; for example, with
            // HideTaskTime 0.5, alpha is about 0.5 after 0.25 s.
            float endTime = _boardAnimData.HideTaskTime;
            while (currTime < endTime)
            {
                currTime += Time.deltaTime;
                float normalizedTime = currTime / endTime;
                SetSymbolImageAlpha(1f - normalizedTime);
                yield return new WaitForEndOfFrame();
            }
            SetSymbolImageAlpha(0f);
        }

        /// <summary>
        /// Move symbol from right to left
        /// </summary>
        public IEnumerator MoveSymbolToStep1()
        {
            if (_currentSymbol == null)
            {
                yield break;
            }
            // The loop lerps localPosition and sets no final value after it; because Vector2.Lerp
            // clamps t, the last frame lands on Pos1 when Move1Time is above zero.
            _currentSymbol.transform.position = _taskData.Pos0;
            float currTime = 0f;
            float endTime = _taskData.Move1Time;
            while (currTime < endTime)
            {
                currTime += Time.deltaTime;
                float normalizedTime = currTime / endTime;
                _currentSymbol.transform.localPosition = Vector2.Lerp(_taskData.Pos0, _taskData.Pos1, normalizedTime);
                yield return new WaitForEndOfFrame();
            }
            // This waits one more frame before the routine completes.
            yield return 0;
        }

        /// <summary>
        /// Move symbol from center to left
        /// </summary>
        public IEnumerator MoveSymbolToStep2()
        {
            if (_currentSymbol == null)
            {
                yield break;
            }
            // Starts from wherever the symbol is now, so it can follow MoveSymbolToStep1 or a
            // symbol already placed by SetupSymbolToStep1.
            Vector2 posFrom = _currentSymbol.transform.localPosition;
            float currTime = 0f;
            float endTime = _taskData.Move2Time;
            while (currTime < endTime)
            {
                currTime += Time.deltaTime;
                float normalizedTime = currTime / endTime;
                _currentSymbol.transform.localPosition = Vector2.Lerp(posFrom, _taskData.Pos2, normalizedTime);
                yield return new WaitForEndOfFrame();
            }
            yield return 0;
        }

        /// <summary>
        /// Called when symbol is done
        /// </summary>
        public IEnumerator MoveSymbolWhenTaskFinished()
        {
            if (_currentSymbol == null)
            {
                yield break;
            }
            Vector2 posFrom = _currentSymbol.transform.localPosition;
            float currTime = 0f;
            float endTime = _taskData.Move3Time;
            while (currTime < endTime)
            {
                currTime += Time.deltaTime;
                float normalizedTime = currTime / endTime;
                _currentSymbol.transform.localPosition = Vector2.Lerp(posFrom, _taskData.Pos3, normalizedTime);
                yield return new WaitForEndOfFrame();
            }
            yield return 0;
        }

        /// <summary>
        /// Setup symbol to initial state (moved to right)
        /// </summary>
        public void SetupSymbolToInitialState()
        {
            // Requires _currentSymbol to be set; SetupSymbolToStep checks for null before calling
            // the step methods, but the public methods here do not.
            _currentSymbol.transform.localPosition = _taskData.Pos0;
            _currentSymbol.gameObject.SetActive(true);
        }

        /// <summary>
        /// Setup symbol to step 1
        /// </summary>
        public void SetupSymbolToStep1()
        {
            // Step 1 shows every tracing part and marks the current one with endings and lit dots;
            // OnCurrentPartSucceededForStep1 moves that marking along as parts succeed.
            _currentSymbol.SetFillView();
            _currentSymbol.ShowView();
            _currentSymbol.ShowTracingParts(true);
            _currentSymbol.GetCurrentTracingPart().ShowEndings();
            _currentSymbol.GetCurrentTracingPart().LightDots(true);
            _currentSymbol.transform.localPosition = _taskData.Pos1;
            _currentSymbol.gameObject.SetActive(true);
            // These listeners stay attached until OnSymbolIsDoneHandler or ResetCurrentSymbol
            // removes them.
            _writingHandler.OnCurrentPartSucceeded.AddListener(OnCurrentPartSucceededForStep1);
            _writingHandler.OnSymbolIsDone.AddListener(OnSymbolIsDoneHandler);
            _writingHandler.OnPartWrongWriting.AddListener(OnWritingErrorHandler);
        }

        /// <summary>
        /// Setup symbol to step 2
        /// </summary>
        public void SetupSymbolToStep2()
        {
            _currentSymbol.SetFillView();
            _currentSymbol.ShowView();
            // Step 2 hides the tracing guides and adds no per-part listener, so the child writes
            // without hints; the later removal of the step 1 listener then does nothing.
            _currentSymbol.HideTracingParts();
            _currentSymbol.transform.localPosition = _taskData.Pos2;
            _currentSymbol.gameObject.SetActive(true);
            _writingHandler.OnSymbolIsDone.AddListener(OnSymbolIsDoneHandler);
            _writingHandler.OnPartWrongWriting.AddListener(OnWritingErrorHandler);
        }

        /// <summary>
        /// Setup symbol to finished state
        /// </summary>
        public void SetupSymbolToFinishedState()
        {
            // Parks the symbol at Pos3, where MoveSymbolWhenTaskFinished ends, and deactivates it.
            _currentSymbol.transform.localPosition = _taskData.Pos3;
            _currentSymbol.gameObject.SetActive(false);
        }
        #endregion

        #region Private methods
        private void OnCurrentPartSucceededForStep1()
        {
            // Turns off the guides of the part just finished and, unless the symbol is complete,
            // turns them on for the next part.
            TracingPart tp = _currentSymbol.GetLastSucceededPart();
            tp.HideEndings();
            tp.LightDots(false);
            if (!_currentSymbol.IsDone())
            {
                _currentSymbol.GetCurrentTracingPart().ShowEndings();
                _currentSymbol.GetCurrentTracingPart().LightDots(true);
            }
        }

        private void OnSymbolIsDoneHandler()
        {
            // Unsubscribing before OnSymbolDone is raised means a listener that sets up the next
            // step keeps the handlers it adds; reversing the order would remove them again.
            _writingHandler.OnCurrentPartSucceeded.RemoveListener(OnCurrentPartSucceededForStep1);
            _writingHandler.OnSymbolIsDone.RemoveListener(OnSymbolIsDoneHandler);
            _writingHandler.OnPartWrongWriting.RemoveListener(OnWritingErrorHandler);
            OnSymbolDone.Invoke();
        }

        private void OnWritingErrorHandler()
        {
            _onWritingError.Invoke();
        }

        private void SetSymbolImageAlpha(float a)
        {
            Color c = _symbolImageData.SymbolImageRenderer.color;
            c.a = a;
            _symbolImageData.SymbolImageRenderer.color = c;
        }
        #endregion

        #region Private classes
        /// <summary>
        /// Filled in the editor and empty by default, in which case SetupLines passes an empty list
        /// to the note lines.
        /// </summary>
        [Serializable]
        private class DefaultNoteLinesData
        {
            [SerializeField]
            private List<float> _yPositions = new List<float>();

            public List<float> YPositions { get { return _yPositions; } }
        }

        /// <summary>
        /// Layout of the preview image: target heights in local units for the three phases of
        /// ShowSymbolImage, its start and end positions, and phase durations in seconds.
        /// </summary>
        [Serializable]
        private class SymbolImageData
        {
            [SerializeField]
            private Transform _symbolImageTransform;
            [SerializeField]
            private SpriteRenderer _symbolImageRenderer;
            [SerializeField]
            private float _boundsHeight0 = 3f;
            [SerializeField]
            private float _boundsHeight1 = 6f;
            [SerializeField]
            private float _boundsHeight2 = 3f;
            [SerializeField]
            private Vector2 _pos0 = Vector2.zero;
            [SerializeField]
            private Vector2 _pos2 = new Vector2(-5, -5f);
            [SerializeField]
            private float _scaleTime = 2f;
            [SerializeField]
            private float _delayTime = 1.5f;
            [SerializeField]
            private float _moveTime = 1f;

            public Transform SymbolImageTransform { get { return _symbolImageTransform; } }
            public SpriteRenderer SymbolImageRenderer { get { return _symbolImageRenderer; } }
            public float BoundsHeight0 { get { return _boundsHeight0; } }
            public float BoundsHeight1 { get { return _boundsHeight1; } }
            public float BoundsHeight2 { get { return _boundsHeight2; } }
            public Vector2 Pos0 { get { return _pos0; } }
            public Vector2 Pos2 { get { return _pos2; } }
            public float ScaleTime { get { return _scaleTime; } }
            public float MoveTime { get { return _moveTime; } }
            public float DelayTime { get { return _delayTime; } }
        }

        /// <summary>
        /// Symbol positions for each stage: Pos0 before step 1, Pos1 for step 1, Pos2 for step 2
        /// and Pos3 once finished; move times are in seconds.
        /// </summary>
        [Serializable]
        private class TaskData
        {
            [SerializeField]
            private Vector2 _pos0 = new Vector2(-10, 0);
            [SerializeField]
            private Vector2 _pos1 = new Vector2(-3, 0);
            [SerializeField]
            private Vector2 _pos2 = new Vector2(3, 0);
            [SerializeField]
            private Vector2 _pos3 = new Vector2(10, 0);
            [SerializeField]
            private float _move1Time = 1f;
            [SerializeField]
            private float _move2Time = 1f;
            [SerializeField]
            private float _move3Time = 1f;
            [SerializeField]
            private float _showTime = 1f;
            [SerializeField]
            private float _hideTime = 1f;

            public Vector2 Pos0 { get { return _pos0; } }
            public Vector2 Pos1 { get { return _pos1; } }
            public Vector2 Pos2 { get { return _pos2; } }
            public Vector2 Pos3 { get { return _pos3; } }
            public float Move1Time { get { return _move1Time; } }
            public float Move2Time { get { return _move2Time; } }
            public float Move3Time { get { return _move3Time; } }
            public float ShowTime { get { return _showTime; } }
            public float HideTime { get { return _hideTime; } }
        }
        #endregion
    }
}
