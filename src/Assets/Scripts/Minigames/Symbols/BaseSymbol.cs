/*
 * Gives traceable symbols a common base: a serialized id, static sprites and line heights. It also
 * declares the abstract showing, coloring and tracing steps each concrete symbol implements.
 */
using System.Collections.Generic;
using Assets.ProductionScripts.Data;
using UnityEngine;

namespace Assets.Scripts.Minigames.Symbols
{
    public abstract class BaseSymbol : MonoBehaviour, ISymbol
    {
        [SerializeField]
        protected string _id;
        [SerializeField]
        protected List<SpriteRenderer> _staticSprites;

        [SerializeField]
        protected List<float> _lineYPositions;
        /// <summary>
        /// Starts empty rather than null, so `BonusPositions` is usable even if no subclass adds
        /// points. `CompositeSymbol` appends its children's points here.
        /// </summary>
        protected List<Transform> _bonusPoints = new List<Transform>();

        public string Id {
            get { return _id; }
        }

        public virtual List<Transform> BonusPositions {
            get { return _bonusPoints; }
        }

        public List<float> LinesYPositions{ get { return _lineYPositions; } }

        public abstract void ResetSymbol();

        #region Symbol hiding

        public abstract void ShowView();
        public abstract void HideView();

        #endregion

        #region Symbol coloring

        public abstract void SetBordersView();
        public abstract void SetFillView();

        #endregion

        #region Symbol tracing parts

        /// <summary>
        /// `forAllSymbols` defaults to true. A composite uses false to show tracing parts on only
        /// its first child.
        /// </summary>
        public abstract void ShowTracingParts(bool forAllSymbols = true);
        public abstract void HideTracingParts();
        public abstract bool IsDone();
        public abstract TracingPart GetCurrentTracingPart();
        public abstract void SetCurrentPartSucceeded();
        public abstract TracingPart GetLastSucceededPart();

        public abstract void SetTracingPartColors(Color baseColor, Color lightColor);
        public abstract void SetAlpha(float a);

        #endregion

        /// <summary>
        /// `Color` is a struct, so the copy is edited and assigned back. Only the alpha changes,
        /// and an empty list leaves nothing changed.
        /// </summary>
        protected virtual void SetStaticAlpha(float a) {
            foreach (SpriteRenderer sp in _staticSprites) {
                var color = sp.color;
                color.a = a;
                sp.color = color;
            }
        }
    }
}
