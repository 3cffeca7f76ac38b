using System.Collections.Generic;
using Assets.Scripts.Minigames.Symbols;
using UnityEngine;
using UnityEngine.Events;

namespace Assets.Scripts.Minigames.WritingBoard
{
    /// <summary>
    /// Turns the pointer (screen to world through the main camera) into strokes and checks each stroke against the
    /// symbol's current tracing part. A stroke must start within the tolerance of the part's first point, then reach
    /// its points in order, never farther than the tolerance from the way traced so far and on to the next point;
    /// reaching the last point succeeds the part. A stroke that leaves the way, or ends before the last point, is a
    /// wrong writing and is removed. Strokes are dots under this object. The hint moves a marker along the current
    /// part until the child touches the board.
    /// </summary>
    public class WritingHandler : MonoBehaviour
    {
        [SerializeField]
        private float _tolerance = 0.5f;
        [SerializeField]
        private float _dotSpacing = 0.25f;
        [SerializeField]
        private Sprite _dotSprite;
        [SerializeField]
        private Color _strokeColor = Color.blue;
        [SerializeField]
        private GameObject _hintMarker;
        [SerializeField]
        private float _hintSpeed = 2f;

        private readonly UnityEvent _onCurrentPartSucceeded = new UnityEvent();
        private readonly UnityEvent _onSymbolIsDone = new UnityEvent();
        private readonly UnityEvent _onPartWrongWriting = new UnityEvent();
        private readonly List<GameObject> _strokes = new List<GameObject>();

        private BaseSymbol _symbol;
        private bool _isWritingOn;
        private float _hintStartTime = -1f;
        /// <summary>The stroke being checked; null once it is judged, until the next touch.</summary>
        private GameObject _stroke;
        private Vector2[] _way;
        private int _nextPoint;
        private Vector2 _lastPoint;
        private Vector2 _lastDot;
        private Rect _area;

        public UnityEvent OnCurrentPartSucceeded
        {
            get { return _onCurrentPartSucceeded; }
        }

        public UnityEvent OnSymbolIsDone
        {
            get { return _onSymbolIsDone; }
        }

        public UnityEvent OnPartWrongWriting
        {
            get { return _onPartWrongWriting; }
        }

        /// <summary>True from a touch while writing is on until the pointer is released.</summary>
        public bool IsTouching { get; private set; }

        /// <summary>True once the latest touch has gone out of the symbol's area (its parts and the tolerance).</summary>
        public bool IsOutOfArea { get; private set; }

        /// <summary>Takes the symbol to trace (null for none) and resets it; a stroke under way is dropped.</summary>
        public void SetSymbol(BaseSymbol symbol)
        {
            DropStroke();
            _symbol = symbol;
            if (symbol != null)
            {
                symbol.ResetSymbol();
            }
        }

        public void StartWriting()
        {
            _isWritingOn = true;
        }

        public void StopWriting()
        {
            _isWritingOn = false;
            _hintStartTime = -1f;
            IsTouching = false;
            DropStroke();
        }

        public void StartHint()
        {
            _hintStartTime = Time.time;
        }

        public void ClearWritings()
        {
            foreach (GameObject stroke in _strokes)
            {
                Destroy(stroke);
            }
            _strokes.Clear();
            _stroke = null;
        }

        public void SetWritingsAlpha(float a)
        {
            foreach (GameObject stroke in _strokes)
            {
                foreach (SpriteRenderer dot in stroke.GetComponentsInChildren<SpriteRenderer>())
                {
                    Color c = dot.color;
                    c.a = a;
                    dot.color = c;
                }
            }
        }

        private void Update()
        {
            if (_isWritingOn && _symbol != null)
            {
                TakePointer();
            }
            UpdateHint();
        }

        private void TakePointer()
        {
            Vector2 point = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            if (Input.GetMouseButtonDown(0))
            {
                BeginStroke(point);
            }
            else if (IsTouching)
            {
                MoveTo(point);
            }
            if (Input.GetMouseButtonUp(0))
            {
                IsTouching = false;
                if (_stroke != null)
                {
                    Wrong();
                }
            }
        }

        private void BeginStroke(Vector2 point)
        {
            IsTouching = true;
            _hintStartTime = -1f;
            TracingPart part = _symbol.GetCurrentTracingPart();
            _area = SymbolArea();
            IsOutOfArea = !_area.Contains(point);
            _way = part.GetWorldPoints();
            _nextPoint = 1;
            _lastPoint = point;
            _stroke = new GameObject("Stroke");
            _stroke.transform.SetParent(transform, false);
            _strokes.Add(_stroke);
            AddDot(point);
            if (Vector2.Distance(point, _way[0]) > _tolerance)
            {
                Wrong();
            }
        }

        /// <summary>Checks the way from the last point in steps of half the tolerance, so a fast move skips nothing.</summary>
        private void MoveTo(Vector2 point)
        {
            if (!_area.Contains(point))
            {
                IsOutOfArea = true;
            }
            if (_stroke == null)
            {
                return;
            }
            Vector2 from = _lastPoint;
            _lastPoint = point;
            int steps = (int)(Vector2.Distance(from, point) / (_tolerance / 2f)) + 1;
            for (int i = 1; i <= steps; i++)
            {
                Vector2 q = Vector2.Lerp(from, point, (float)i / steps);
                if (DistanceToWay(q) > _tolerance)
                {
                    Wrong();
                    return;
                }
                if (Vector2.Distance(q, _lastDot) >= _dotSpacing)
                {
                    AddDot(q);
                }
                while (_nextPoint < _way.Length && Vector2.Distance(q, _way[_nextPoint]) <= _tolerance)
                {
                    _nextPoint++;
                }
                if (_nextPoint == _way.Length)
                {
                    Succeed();
                    return;
                }
            }
        }

        /// <summary>The distance to the way from the first point up to the next point to reach.</summary>
        private float DistanceToWay(Vector2 q)
        {
            float best = float.MaxValue;
            for (int i = 0; i < _nextPoint; i++)
            {
                Vector2 a = _way[i];
                Vector2 ab = _way[i + 1] - a;
                float t = ab.sqrMagnitude > 0f ? Mathf.Clamp01(Vector2.Dot(q - a, ab) / ab.sqrMagnitude) : 0f;
                best = Mathf.Min(best, Vector2.Distance(q, a + ab * t));
            }
            return best;
        }

        private Rect SymbolArea()
        {
            float minX = float.MaxValue, minY = float.MaxValue, maxX = float.MinValue, maxY = float.MinValue;
            foreach (TracingPart part in _symbol.GetComponentsInChildren<TracingPart>(true))
            {
                foreach (Vector2 p in part.GetWorldPoints())
                {
                    minX = Mathf.Min(minX, p.x);
                    minY = Mathf.Min(minY, p.y);
                    maxX = Mathf.Max(maxX, p.x);
                    maxY = Mathf.Max(maxY, p.y);
                }
            }
            return new Rect(minX - _tolerance, minY - _tolerance, maxX - minX + 2f * _tolerance, maxY - minY + 2f * _tolerance);
        }

        private void AddDot(Vector2 point)
        {
            var dot = new GameObject("Dot");
            dot.transform.SetParent(_stroke.transform, false);
            dot.transform.position = point;
            SpriteRenderer dotRenderer = dot.AddComponent<SpriteRenderer>();
            dotRenderer.sprite = _dotSprite;
            dotRenderer.color = _strokeColor;
            _lastDot = point;
        }

        /// <summary>The stroke stays drawn; the events come last, as their listeners may load the next step.</summary>
        private void Succeed()
        {
            _stroke = null;
            BaseSymbol symbol = _symbol;
            symbol.SetCurrentPartSucceeded();
            _onCurrentPartSucceeded.Invoke();
            if (symbol.IsDone())
            {
                _onSymbolIsDone.Invoke();
            }
        }

        private void Wrong()
        {
            DropStroke();
            _onPartWrongWriting.Invoke();
        }

        private void DropStroke()
        {
            if (_stroke != null)
            {
                _strokes.Remove(_stroke);
                Destroy(_stroke);
                _stroke = null;
            }
        }

        private void UpdateHint()
        {
            TracingPart part = _hintStartTime >= 0f && _symbol != null ? _symbol.GetCurrentTracingPart() : null;
            if (_hintMarker.activeSelf != (part != null))
            {
                _hintMarker.SetActive(part != null);
            }
            if (part == null)
            {
                return;
            }
            Vector2[] way = part.GetWorldPoints();
            float length = 0f;
            for (int i = 1; i < way.Length; i++)
            {
                length += Vector2.Distance(way[i - 1], way[i]);
            }
            float along = Mathf.Repeat((Time.time - _hintStartTime) * _hintSpeed, length);
            for (int i = 1; i < way.Length; i++)
            {
                float segment = Vector2.Distance(way[i - 1], way[i]);
                if (along <= segment || i == way.Length - 1)
                {
                    _hintMarker.transform.position = Vector2.Lerp(way[i - 1], way[i], segment > 0f ? along / segment : 1f);
                    return;
                }
                along -= segment;
            }
        }
    }
}
