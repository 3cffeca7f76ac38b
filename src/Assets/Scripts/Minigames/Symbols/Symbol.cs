using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Minigames.Symbols
{
    /// <summary>
    /// A symbol traced part by part in list order: the current part is the first one not yet succeeded. Its view is a
    /// fill and a borders picture (among the static sprites); its bonus points are set in the prefab.
    /// </summary>
    public class Symbol : BaseSymbol
    {
        [SerializeField]
        private List<TracingPart> _parts;
        [SerializeField]
        private GameObject _view;
        [SerializeField]
        private GameObject _fill;
        [SerializeField]
        private GameObject _borders;
        [SerializeField]
        private List<Transform> _bonusPositions;

        private int _succeededParts;

        public override List<Transform> BonusPositions
        {
            get { return _bonusPositions; }
        }

        /// <summary>No part is succeeded, no part is lit or shows its endings, and the symbol is opaque.</summary>
        public override void ResetSymbol()
        {
            _succeededParts = 0;
            foreach (TracingPart part in _parts)
            {
                part.HideEndings();
                part.LightDots(false);
            }
            SetAlpha(1f);
        }

        public override void ShowView()
        {
            _view.SetActive(true);
        }

        public override void HideView()
        {
            _view.SetActive(false);
        }

        public override void SetBordersView()
        {
            _fill.SetActive(false);
            _borders.SetActive(true);
        }

        public override void SetFillView()
        {
            _fill.SetActive(true);
            _borders.SetActive(false);
        }

        /// <summary>A single symbol always shows all its parts.</summary>
        public override void ShowTracingParts(bool forAllSymbols = true)
        {
            foreach (TracingPart part in _parts)
            {
                part.gameObject.SetActive(true);
            }
        }

        public override void HideTracingParts()
        {
            foreach (TracingPart part in _parts)
            {
                part.gameObject.SetActive(false);
            }
        }

        public override bool IsDone()
        {
            return _succeededParts >= _parts.Count;
        }

        public override TracingPart GetCurrentTracingPart()
        {
            return IsDone() ? null : _parts[_succeededParts];
        }

        public override void SetCurrentPartSucceeded()
        {
            if (!IsDone())
            {
                _succeededParts++;
            }
        }

        public override TracingPart GetLastSucceededPart()
        {
            return _succeededParts > 0 ? _parts[_succeededParts - 1] : null;
        }

        public override void SetTracingPartColors(Color baseColor, Color lightColor)
        {
            foreach (TracingPart part in _parts)
            {
                part.SetColors(baseColor, lightColor);
            }
        }

        public override void SetAlpha(float a)
        {
            foreach (TracingPart part in _parts)
            {
                part.SetAlpha(a);
            }
            SetStaticAlpha(a);
        }
    }
}
