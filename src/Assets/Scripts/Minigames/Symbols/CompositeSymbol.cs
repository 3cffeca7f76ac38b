/*
 * Combines several child `Symbol` objects, spawned from prefabs in `Awake` and placed side by side
 * in `Start`, into one traceable symbol. View, color, alpha and reset calls go to every child.
 * Tracing moves child by child: the current child is the first one in list order that is not done,
 * and the composite is done once no such child remains. When the current child changes,
 * `GetCurrentTracingPart` shows that child's tracing parts.
 */
using System.Collections.Generic;
using Assets.ProductionScripts.Data;
using UnityEngine;

namespace Assets.Scripts.Minigames.Symbols
{
    public class CompositeSymbol : BaseSymbol
    {
        /// <summary>
        /// Serialized, but `Awake` replaces it with the spawned children.
        /// </summary>
        [SerializeField] 
        private List<Symbol> _symbols;

        private Vector3 _baseScale;

        public List<Symbol> Symbols
        {
            get { return _symbols; }
        }

        public List<GameObject> symbolPrefab;

        public List<float> posX; 

        private Symbol lastTrackedSymbol;
        
        /// <summary>
        /// At least one prefab is needed, because `_symbols[0]` is read below. Each child is set to
        /// unit local scale after parenting, so it takes the composite's scale.
        /// </summary>
        private void Awake()
        {
            List<Symbol> symbols = new List<Symbol>();
            
            for (int index = 0; index < symbolPrefab.Count; index++)
            {
                GameObject symbol =  Instantiate(symbolPrefab[index]);
                symbol.transform.SetParent(transform);
                symbol.transform.localScale = Vector3.one;
                symbols.Add(symbol.GetComponent<Symbol>());
            }

            _symbols = symbols;

            // Starts at the first child so the first `GetCurrentTracingPart` call does not show
            // its parts again.
            lastTrackedSymbol = _symbols[0];

            // Stored so `ResetSymbol` can undo any scaling applied later.
            _baseScale = transform.localScale;

            // Copies the children's bonus points as they are now into this symbol's list.
            foreach (Symbol sym in _symbols){
                _bonusPoints.AddRange(sym.BonusPositions);
            }
        }

        private void Start()
        {
            // Children without a matching `posX` entry sit at the origin. For example, `posX` =
            // [-1, 1] with three children places them at x = -1, 1 and 0.
            for(int index = 0; index<_symbols.Count; index++)
            {
                if(posX.Count > index)
                {
                    _symbols[index].transform.localPosition = new Vector3(posX[index], 0, 0);
                }
                else
                {
                    _symbols[index].transform.localPosition = Vector3.zero;
                }

            }
        }
        public override void ResetSymbol()
        {
            transform.localScale = _baseScale;
            foreach (var symbol in _symbols) {
                symbol.ResetSymbol();
            }
    
            // Tracking goes back to the first child to match the restarted tracing.
            lastTrackedSymbol = _symbols[0];
        }

        public override void ShowView()
        {
            
            foreach (var symbol in _symbols) {
                symbol.ShowView();
            }
        }

        public override void HideView()
        {
            foreach (var symbol in _symbols) {
                symbol.HideView();
            }
        }

        public override void SetBordersView()
        {
            foreach (var symbol in _symbols) {
                symbol.SetBordersView();
            }
        }

        public override void SetFillView()
        {
            foreach (var symbol in _symbols) {
                symbol.SetFillView();
            }
        }

        /// <summary>
        /// With false, only the first child in the list shows its parts, not the current one.
        /// `count++ == 0` holds only on the first pass, and every other child is hidden.
        /// </summary>
        public override void ShowTracingParts(bool forAllSymbols = true) {
            int count = 0;
            foreach (var symbol in _symbols) {
                if (forAllSymbols) {
                    symbol.ShowTracingParts();
                } else {
                    if (count++ == 0) {
                        symbol.ShowTracingParts(true);
                    } else {
                        symbol.HideTracingParts();
                    }
                }
            }    
        }

        public override void HideTracingParts() {
            foreach (var symbol in _symbols) {
                symbol.HideTracingParts();
            }
        }

        public override bool IsDone() {
            // True when every child is done.
            return GetCurrentSymbol() == null;
        }

        public override TracingPart GetCurrentTracingPart() {
            var symbol = GetCurrentSymbol();
            if (symbol == null) {
                return null;
            } else {
                // This call has a side effect. Once child 0 is done, the next call finds child 1,
                // shows its tracing parts and tracks it, then returns its current part.
                if (symbol != lastTrackedSymbol) {
                    symbol.ShowTracingParts();
                    lastTrackedSymbol = symbol;
                }
                return symbol.GetCurrentTracingPart();
            }
        }

        public override void SetCurrentPartSucceeded() {
            var symbol = GetCurrentSymbol();
            // Does nothing once all children are done.
            if (symbol == null)
            {
                return;
            }
            symbol.SetCurrentPartSucceeded();
        }

        public override TracingPart GetLastSucceededPart() {
            // Searches from the last child backwards. The result is the succeeded part of the
            // latest child that has one, or null if no child has one.
            for (int i = _symbols.Count - 1; i >= 0; i--) {
                var symbol = _symbols[i];
                var part = symbol.GetLastSucceededPart();
                if (part != null) {
                    return part;
                }
            }
            return null;
        }

        public override void SetTracingPartColors(Color baseColor, Color lightColor) {
            foreach (var symbol in _symbols) {
                symbol.SetTracingPartColors(baseColor, lightColor);
            }
        }

        public override void SetAlpha(float a) {
            foreach (var symbol in _symbols) {
                symbol.SetAlpha(a);
            }
            // The composite's own static sprites fade too, after the children.
            SetStaticAlpha(a);
        }

        /// <summary>
        /// Returns the first child in list order that is not done, or null when all are done.
        /// </summary>
        public Symbol GetCurrentSymbol() {
            foreach (var symbol in _symbols) {
                if (!symbol.IsDone()) {
                    return symbol;
                }
            }
            return null;
        }
    }
}
