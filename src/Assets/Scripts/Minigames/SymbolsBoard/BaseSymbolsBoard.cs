/*
 * Collects the buttons once in Awake, inactive ones included, and gives each a back reference so
 * its tap reaches OnButtonClick; the list order fixes the symbol indexes and TotalSymbols. The
 * enabled flag gates only the event, not the buttons, so a tap while disabled is simply not
 * raised. Subclasses supply the show and hide animations and the button setup, and use
 * ResetButtons, ShowButtons and HideButtons as helpers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Data;
using Assets.Scripts.Gui.MinigamesGui;
using Assets.Scripts.Minigames.SymbolsBoard.SymbolButton;
using UnityEngine;
using UnityEngine.Events;

namespace Assets.Scripts.Minigames.SymbolsBoard
{
    /// <summary>
    /// A board of symbol buttons, its children in symbol order. A tap on a button raises OnSymbolClick with the
    /// button's symbol id while the buttons are enabled; the controller decides what the tap does.
    /// </summary>
    public abstract class BaseSymbolsBoard : MonoBehaviour
    {
        /// <summary>
        /// The serializable subclass is needed because Unity cannot serialize the generic
        /// UnityEvent&lt;string&gt; directly.
        /// </summary>
        [Serializable]
        public class SymbolClickEvent : UnityEvent<string>
        {
        }

        [SerializeField]
        protected BaseMinigameGui _gui;
        [SerializeField]
        protected BoardAnimData _boardAnimData = new BoardAnimData();
        [SerializeField]
        protected int _minigameId;

        protected List<BaseSymbolButton> _symbolButtons;
        protected string _symbolButtonNotToHide;

        /// <summary>
        /// Created here and not serialized, so listeners are added in code through OnSymbolClick
        /// rather than in the inspector.
        /// </summary>
        private readonly SymbolClickEvent _onSymbolClick = new SymbolClickEvent();
        /// <summary>
        /// Starts true, so taps work before any call to EnableButtons.
        /// </summary>
        private bool _buttonsEnabled = true;

        public bool IsShown { get; protected set; }

        public BaseMinigameGui Gui
        {
            get { return _gui; }
        }

        public SymbolClickEvent OnSymbolClick
        {
            get { return _onSymbolClick; }
        }

        public int TotalSymbols
        {
            // Valid only after Awake has filled the list; before that _symbolButtons is null.
            get { return _symbolButtons.Count; }
        }

        protected virtual void Awake()
        {
            // Passing true includes inactive buttons, so buttons hidden at load still get their
            // board; a button on this object itself is found too.
            _symbolButtons = new List<BaseSymbolButton>(GetComponentsInChildren<BaseSymbolButton>(true));
            foreach (BaseSymbolButton button in _symbolButtons)
            {
                button._board = this;
            }
        }

        /// <summary>The minigame id is 1-based; SetupButtons reads the GameData lists with it.</summary>
        public void Init(int minigameId)
        {
            _minigameId = minigameId;
        }

        public void EnableButtons()
        {
            _buttonsEnabled = true;
        }

        public void DisableButtons()
        {
            _buttonsEnabled = false;
        }

        /// <summary>0-based; -1 for an id that no button has.</summary>
        public int GetSymbolIndex(string symbolId)
        {
            return _symbolButtons.FindIndex(x => x.SymbolId == symbolId);
        }

        public string GetSymbolIdByIndex(int index)
        {
            // Throws for an index outside 0..TotalSymbols-1; the -1 from GetSymbolIndex is not a
            // valid input here.
            return _symbolButtons[index].SymbolId;
        }

        /// <summary>HideButtons leaves this symbol's button up (its selection animation still runs).</summary>
        public void SetSymbolButtonNotToHide(string symbolId)
        {
            _symbolButtonNotToHide = symbolId;
        }

        internal void OnButtonClick(BaseSymbolButton button)
        {
            if (_buttonsEnabled)
            {
                _onSymbolClick.Invoke(button.SymbolId);
            }
        }

        protected void ResetButtons()
        {
            foreach (BaseSymbolButton button in _symbolButtons)
            {
                button.Reset();
            }
        }

        protected void ShowButtons()
        {
            foreach (BaseSymbolButton button in _symbolButtons)
            {
                button.gameObject.SetActive(true);
                // Alpha is set back to full in case an earlier call left it lower.
                button.SetAlpha(1f);
            }
        }

        protected void HideButtons()
        {
            foreach (BaseSymbolButton button in _symbolButtons)
            {
                // Only the id set by SetSymbolButtonNotToHide stays active; the field is not
                // cleared here, so it keeps applying until it is set again.
                if (button.SymbolId != _symbolButtonNotToHide)
                {
                    button.gameObject.SetActive(false);
                }
            }
        }

        public abstract void ShowImmediatelly();
        public abstract void HideImmediatelly();
        public abstract void Hide();
        public abstract IEnumerator ShowRoutine();
        public abstract IEnumerator HideRoutine();
        public abstract void SetupButtons();
        public abstract IEnumerator PlaySelectedSymbolButtonAnimation(string symbolId);

        protected abstract void BeforeShow();
        protected abstract void AfterShow();
        protected abstract void BeforeHide();
        protected abstract void AfterHide();
    }
}
