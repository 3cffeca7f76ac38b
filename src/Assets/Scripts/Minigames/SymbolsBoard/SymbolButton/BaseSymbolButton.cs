using UnityEngine;
using UnityEngine.EventSystems;

namespace Assets.Scripts.Minigames.SymbolsBoard.SymbolButton
{
    /// <summary>
    /// A button of a symbols board. A tap reports to its board, locked or not: the controller decides what a locked
    /// symbol does.
    /// </summary>
    public abstract class BaseSymbolButton : MonoBehaviour, IPointerClickHandler
    {
        [SerializeField]
        private string _symbolId;
        [SerializeField]
        protected GameObject _isLock;

        /// <summary>Set by the board that holds the button.</summary>
        internal BaseSymbolsBoard _board;

        public string SymbolId
        {
            get { return _symbolId; }
        }

        /// <summary>Nothing to prepare here; the subclasses gather their renderers.</summary>
        protected virtual void Awake()
        {
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            _board.OnButtonClick(this);
        }

        /// <summary>Back to the button's first look: transform, alpha, marks.</summary>
        public abstract void Reset();

        public abstract void SetAlpha(float a);
    }
}
