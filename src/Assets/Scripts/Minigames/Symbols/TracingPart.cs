using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Minigames.Symbols
{
    /// <summary>
    /// One stroke of a symbol: a polyline in local units, traced from its first point to its last, drawn as dots
    /// with a start and an end marker (the endings). Lit dots mark the part to trace now.
    /// </summary>
    public class TracingPart : MonoBehaviour
    {
        [SerializeField]
        private List<Vector2> _points;
        [SerializeField]
        private List<SpriteRenderer> _dots;
        [SerializeField]
        private SpriteRenderer _start;
        [SerializeField]
        private SpriteRenderer _end;
        [SerializeField]
        private Color _baseColor = Color.gray;
        [SerializeField]
        private Color _lightColor = Color.white;

        private bool _isLit;
        private float _alpha = 1f;

        /// <summary>The polyline's points in world space, in tracing order.</summary>
        public Vector2[] GetWorldPoints()
        {
            var points = new Vector2[_points.Count];
            for (int i = 0; i < points.Length; i++)
            {
                points[i] = transform.TransformPoint(_points[i]);
            }
            return points;
        }

        public void ShowEndings()
        {
            _start.gameObject.SetActive(true);
            _end.gameObject.SetActive(true);
        }

        public void HideEndings()
        {
            _start.gameObject.SetActive(false);
            _end.gameObject.SetActive(false);
        }

        public void LightDots(bool light)
        {
            _isLit = light;
            Paint();
        }

        public void SetColors(Color baseColor, Color lightColor)
        {
            _baseColor = baseColor;
            _lightColor = lightColor;
            Paint();
        }

        public void SetAlpha(float a)
        {
            _alpha = a;
            Paint();
        }

        private void Paint()
        {
            Color c = _isLit ? _lightColor : _baseColor;
            c.a *= _alpha;
            foreach (SpriteRenderer dot in _dots)
            {
                dot.color = c;
            }
            foreach (SpriteRenderer ending in new[] { _start, _end })
            {
                Color e = ending.color;
                e.a = _alpha;
                ending.color = e;
            }
        }
    }
}
