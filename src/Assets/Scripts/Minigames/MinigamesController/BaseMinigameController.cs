/*
 * Base controller for a minigame that alternates between a symbols board, where the player picks a
 * symbol, and a writing board, where that symbol is loaded for a task. Start wires the symbols
 * board's click event to the subclass's OnSymbolClickHandler and shows that board, and the show
 * routines hide one board before showing the other. LoadSymbol and UnloadCurrentSymbol hand
 * symbols between SymbolsManager and the writing board. StartTaskForNextSymbol and
 * StartTaskForPreviousSymbol step through the board with wrap-around, and before each step the
 * demo checks may set the access-menu flag and load the "Menu" scene instead. Subclasses supply
 * StartTask, RestartWriting, HideCurrentTask and the click handler.
 */
using Assets.Scripts.Minigames.Levels;
using Assets.Scripts.Minigames.SymbolsBoard;
using Assets.Scripts.Minigames.WritingBoard;
using Assets.Scripts.Minigames.Symbols;
using Assets.Scripts.Minigames.Profile;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

namespace Assets.Scripts.Minigames.MinigamesController
{
    public abstract class BaseMinigameController : MonoBehaviour, IMinigameController
    {
        /// <summary>
        /// Lists in GameData and GameSettings are indexed with _minigameId - 1, so ids start at 1.
        /// </summary>
        [SerializeField]
        protected int _minigameId;

        [SerializeField]
        protected SymbolsManager _symbolsManager;

        [SerializeField]
        protected BaseSymbolsBoard _baseSymbolsBoard;

        [SerializeField]
        protected BaseWritingBoard _baseWritingBoard;

        [SerializeField]
        protected UnityEvent _onTaskStart;

        [SerializeField]
        protected UnityEvent _onTaskComplete;

        protected IGameProfile _profile;

        protected BaseSymbol _currentSymbol;
        /// <summary>
        /// Zero-based position on the symbols board; it is separate from the one-based
        /// currentSymbol counter.
        /// </summary>
        protected int _currentSymbolIndex = 0;
        protected int _currentStep = 0;
        /// <summary>
        /// When true, checkStartedTask clears it and stops every coroutine on this controller.
        /// </summary>
        protected bool _isStartedTask = false;

        public int MinigameId
        {
            get
            {
                return _minigameId;
            }
        }

        //--------

        #region IMinigameController implementation

        public abstract IEnumerator StartTask();

        public abstract IEnumerator RestartWriting();

        public abstract IEnumerator HideCurrentTask();

        protected abstract void OnSymbolClickHandler(string symbolId);

        #endregion

        #region Utility Methods

        protected virtual void Start()
        {
            _profile = GameProfile.Instance;

            // Events are subscribed here and removed in OnDestroy.
            SubscribeEvents();

            _baseSymbolsBoard.Init(_minigameId);
            // Starts with the writing board hidden and the symbols board shown, without
            // transitions.
            _baseWritingBoard.HideImmediatelly();
            _baseSymbolsBoard.ShowImmediatelly();

            SoundManager.PlayIntroMinigame(_minigameId);
        }

        protected virtual void OnDestroy()
        {
            UnsubscriveEvents();
        }

        /// <summary>
        /// Set by checkIfIsAlredayOpenedSymbolsDone. While it is true, the done-count test in
        /// isNeedToShowAccessMenuForSocialOpenSymbols no longer triggers the menu.
        /// </summary>
        private  bool isAlredyOpenedSymbolsDone;

        public virtual IEnumerator ShowSymbolsBoardRoutine()
        {
            if (_baseSymbolsBoard.IsShown)
            {
                yield break;
            }

            if (_baseWritingBoard.IsShown)
            {
                // Waits for the writing board to finish hiding before the symbols board appears.
                yield return StartCoroutine(_baseWritingBoard.HideRoutine());
            }

            if (_currentSymbol != null)
            {
                // Returns the current symbol to the manager before the board is shown again.
                UnloadCurrentSymbol();
            }

            // Buttons stay disabled during the show animation so that clicks cannot start a symbol
            // mid-transition.
            _baseSymbolsBoard.DisableButtons();
            yield return StartCoroutine(_baseSymbolsBoard.ShowRoutine());

            _baseSymbolsBoard.Gui.Enable();
            _baseSymbolsBoard.EnableButtons();
            
            SoundManager.PlayIntroMinigame(_minigameId);
        }

        public virtual IEnumerator ShowWritingBoardRoutineLock()
        {
            if (_baseWritingBoard.IsShown)
            {
                yield break;
            }

            if (_baseSymbolsBoard.IsShown)
            {
                _baseSymbolsBoard.Gui.Disable();
                // Hides the symbols board without waiting, unlike ShowWritingBoardRoutine, which
                // waits for HideRoutine before showing the writing board.
                _baseSymbolsBoard.Hide();
            }

            yield return StartCoroutine(_baseWritingBoard.ShowRoutine());
        }

        public virtual IEnumerator ShowWritingBoardRoutine()
        {
            if (_baseWritingBoard.IsShown)
            {
                yield break;
            }

            if (_baseSymbolsBoard.IsShown)
            {
                _baseSymbolsBoard.Gui.Disable();
                yield return StartCoroutine(_baseSymbolsBoard.HideRoutine());
            }



            yield return StartCoroutine(_baseWritingBoard.ShowRoutine());
        }

        public void ShowSymbolsBoard()
        {
            checkStartedTask();
            // Task coroutines are stopped first. Demo minigames other than the social-symbol kind
            // go to the menu instead of reopening the board.
            if (GameData.Instance.isDemoExceptSocialSymbol(_minigameId))
            {
                Loader.Instance.ShowLoading(() =>
                {
                    Application.LoadLevel("Menu");
                });
            }
            else {
                StartCoroutine(ShowSymbolsBoardRoutine());
            }
        }

        public void ShowWritingBoard()
        {
            StartCoroutine(ShowWritingBoardRoutine());
        }

        public virtual void LoadSymbol(BaseSymbol symbol)
        {
            if (symbol == null)
            {
                Debug.LogError("Symbol is null");
                return;
            }

            // The previous symbol is fully unloaded before the new one is recorded, so only one
            // symbol is held at a time.
            if (_currentSymbol != null)
            {
                UnloadCurrentSymbol();
            }

            _currentSymbol = symbol;
            // Keeps the board index in step with the loaded symbol, so next and previous
            // navigation starts from it.
            _currentSymbolIndex = _baseSymbolsBoard.GetSymbolIndex(_currentSymbol.Id);
            _baseWritingBoard.LoadSymbol(symbol);
        }

        public virtual void LoadSymbol(string symbolId)
        {
            var symbol = _symbolsManager.GetSymbol(symbolId);
            LoadSymbol(symbol);
        }

        public virtual void UnloadCurrentSymbol()
        {
            if (_currentSymbol == null)
            {
                return;
            }

            // Writing stops before the symbol is unloaded and its strokes are cleared; the symbol
            // then goes back under the manager's root.
            _baseWritingBoard.StopWriting();
            _baseWritingBoard.UnloadCurrentSymbol();
            _baseWritingBoard.ClearWritings();

            _symbolsManager.PutSymbolToRoot(_currentSymbol);
            _currentSymbol = null;
        }

        public virtual IEnumerator RestartTask()
        {
            if (_currentSymbol == null)
            {
                Debug.LogError("Curremt symbol is null");
                yield break;
            }

            _baseWritingBoard.StopWriting();

            // The task restarts from step 1, with the writing cleared and the symbol reset.
            _currentStep = 1;

            _baseWritingBoard.ClearWritings();
            _baseWritingBoard.ResetCurrentSymbol();

            yield return StartCoroutine(StartTask());
        }

        public virtual IEnumerator StartTaskForNextSymbol()
        {
            // The one-based counter is advanced before the demo checks, which read it.
            checkCurrentSymbolForNextTask();
            // The current task is hidden only when a symbol is loaded, no task is running, and the
            // level is FREE.
            if (_currentSymbol != null && !_isStartedTask && GameData.Instance.listlockedLevelInfo[_minigameId - 1] == GameData.TYPE_LEVEL.FREE)
            {
                yield return StartCoroutine(HideCurrentTask());
            }

            // Wraps past the last symbol: with 10 symbols, index 9 goes to 0.
            if (_currentSymbolIndex == _baseSymbolsBoard.TotalSymbols - 1)
            {
                _currentSymbolIndex = 0;
            }
            else
            {
                _currentSymbolIndex++;
            }

            string nextSymbolId = _baseSymbolsBoard.GetSymbolIdByIndex(_currentSymbolIndex);

            checkNextEndDemoMode(nextSymbolId);
            // If a demo check has set the access-menu flag, the step ends here without loading the
            // next symbol.
            if (GameData.Instance.isDemo(_minigameId) && GamePropertyManager.Instance.IsNeedToShowAccessMenu)
            {
                yield break;
            }

            LoadSymbol(nextSymbolId);
            checkStartedTask();
            yield return StartCoroutine(StartTask());
        }

        public void checkCurrentSymbolForNextTask()
        {
            currentSymbol ++;
            // Wraps after the minigame's symbol count: with 10 symbols, 10 goes to 1.
            if (currentSymbol > GameSettings.listSymbolsInGame[_minigameId - 1])
            {
                currentSymbol = 1;
            }
        }

        public void checkCurrentSymbolForPreviousTask()
        {
            currentSymbol --;
            // Moving back from 1 gives 0, which wraps to the symbol count.
            if (currentSymbol == 0)
            {
                currentSymbol = GameSettings.listSymbolsInGame[_minigameId - 1];
            }
        }

        /// <summary>
        /// Applies only to levels of type DEMO_FB_TWITTER_SYMBOLS. It returns true when the symbol
        /// at currentSymbol is locked. When needToCheckDone is set, it also returns true if the
        /// done count equals the opened-symbol count, differs from the total, and the flag from
        /// checkIfIsAlredayOpenedSymbolsDone is false.
        /// </summary>
        public bool isNeedToShowAccessMenuForSocialOpenSymbols(bool needToCheckDone = true)
        {
            bool result = false;
            if (GameData.Instance.listlockedLevelInfo[_minigameId - 1] == GameData.TYPE_LEVEL.DEMO_FB_TWITTER_SYMBOLS)
            {
                if (GameData.Instance.listLockedSocialSymbol[_minigameId - 1].getTypeSymbol(currentSymbol) == LockedSocialSymbol.TYPE_SOCIAL_SYMBOL.LOCKED)
                {
                    result = true;
                }
                else if (needToCheckDone && _profile.GetDoneSymbolCount(_minigameId) == GameData.Instance.listLockedSocialSymbol[_minigameId - 1].countSymbolOpened
                    && _profile.GetDoneSymbolCount(_minigameId) != GameSettings.listSymbolsInGame[_minigameId - 1]
                    && !isAlredyOpenedSymbolsDone)
                {
                    result = true;

                }
            }
            return result;
        }

        public void checkIfIsAlredayOpenedSymbolsDone()
        {
            // True when this is a social-symbol level and the profile's done count equals the
            // opened-symbol count at the moment of the call.
            isAlredyOpenedSymbolsDone = (GameData.Instance.listlockedLevelInfo[_minigameId - 1] == GameData.TYPE_LEVEL.DEMO_FB_TWITTER_SYMBOLS)
                && _profile.GetDoneSymbolCount(_minigameId) == GameData.Instance.listLockedSocialSymbol[_minigameId - 1].countSymbolOpened;
        }

        public virtual IEnumerator StartTaskForPreviousSymbol()
        {
            checkCurrentSymbolForPreviousTask();
            if (_currentSymbol != null && !_isStartedTask && GameData.Instance.listlockedLevelInfo[_minigameId - 1] == GameData.TYPE_LEVEL.FREE)
            {
                yield return StartCoroutine(HideCurrentTask());
            }

            // Wraps before the first symbol: index 0 goes to TotalSymbols - 1.
            if (_currentSymbolIndex <= 0)
            {
                _currentSymbolIndex = _baseSymbolsBoard.TotalSymbols - 1;
            }
            else
            {
                _currentSymbolIndex--;
            }

            string prevSymbolId = _baseSymbolsBoard.GetSymbolIdByIndex(_currentSymbolIndex);

            checkPrevEndDemoMode(prevSymbolId);
            if (GameData.Instance.isDemo(_minigameId) && GamePropertyManager.Instance.IsNeedToShowAccessMenu)
            {
                yield break;
            }

            LoadSymbol(prevSymbolId);
            checkStartedTask();
            yield return StartCoroutine(StartTask());
        }

        private void checkNextEndDemoMode(string nextSymbolId)
        {
            bool isNeedToShowAccessMenu = false;
            // For demo minigames other than the social kind, each listed minigame id has one
            // symbol id that ends the demo when it is reached going forward. Other levels use the
            // social-symbol check instead.
            if (GameData.Instance.isDemoExceptSocialSymbol(_minigameId))
            {
                if (_minigameId == 1 && nextSymbolId == "4")
                {
                    isNeedToShowAccessMenu = true;
                }
                else if (_minigameId == 5 && nextSymbolId == "Oval")
                {
                    isNeedToShowAccessMenu = true;
                }
                else if (_minigameId == 6 && nextSymbolId == "14")
                {
                    isNeedToShowAccessMenu = true;
                }
                else if (_minigameId == 7 && nextSymbolId == "Robot3")
                {
                    isNeedToShowAccessMenu = true;
                }
                else if (_minigameId == 8 && nextSymbolId == "40")
                {
                    isNeedToShowAccessMenu = true;
                }
                else if (_minigameId == 3 && nextSymbolId == "D")
                {
                    isNeedToShowAccessMenu = true;
                }
                else if (_minigameId == 4 && nextSymbolId == "d")
                {
                    isNeedToShowAccessMenu = true;
                }
            }
            else {
                isNeedToShowAccessMenu = isNeedToShowAccessMenuForSocialOpenSymbols();
            }

            // Sets the flag that the navigation routines test right after this call, then loads
            // the menu scene.
            if (isNeedToShowAccessMenu)
            {
                GamePropertyManager.Instance.IsNeedToShowAccessMenu = true;
                Application.LoadLevel("Menu");
            }
        }

        private void checkPrevEndDemoMode(string prevSymbolId)
        {
            bool isNeedToShowAccessMenu = false;
            if (GameData.Instance.isDemoExceptSocialSymbol(_minigameId))
            {
                // The backward direction uses its own symbol id for each minigame.
                if (_minigameId == 1 && prevSymbolId == "10")
                {
                    isNeedToShowAccessMenu = true;
                }
                if (_minigameId == 5 && prevSymbolId == "Circle")
                {
                    isNeedToShowAccessMenu = true;
                }
                if (_minigameId == 6 && prevSymbolId == "20")
                {
                    isNeedToShowAccessMenu = true;
                }
                if (_minigameId == 7 && prevSymbolId == "Robot11")
                {
                    isNeedToShowAccessMenu = true;
                }
                if (_minigameId == 8 && prevSymbolId == "90")
                {
                    isNeedToShowAccessMenu = true;
                }
                if (_minigameId == 3 && prevSymbolId == "Z")
                {
                    isNeedToShowAccessMenu = true;
                }
                if (_minigameId == 4 && prevSymbolId == "z")
                {
                    isNeedToShowAccessMenu = true;
                }
            }
            else {
                isNeedToShowAccessMenu = isNeedToShowAccessMenuForSocialOpenSymbols();
            }

            if (isNeedToShowAccessMenu)
            {
                GamePropertyManager.Instance.IsNeedToShowAccessMenu = true;
                Application.LoadLevel("Menu");
            }
        }

        #endregion

        #region IGame implementation

        public BaseSymbol CurrentSymbol
        {
            get
            {
                return _currentSymbol;
            }
        }

        public UnityEvent OnTaskStart
        {
            get
            {
                return _onTaskStart;
            }
        }

        public UnityEvent OnTaskComplete
        {
            get
            {
                return _onTaskComplete;
            }
        }

        #endregion

        protected virtual void SubscribeEvents()
        {
            // Symbol clicks on the board reach the subclass through this listener.
            _baseSymbolsBoard.OnSymbolClick.AddListener(OnSymbolClickHandler);
        }

        protected virtual void UnsubscriveEvents()
        {
            _baseSymbolsBoard.OnSymbolClick.RemoveListener(OnSymbolClickHandler);
        }

        void checkStartedTask()
        {
            if (_isStartedTask)
            {
                _isStartedTask = false;
                // Stops every coroutine started on this component, not only the task's.
                StopAllCoroutines();
            }
        }

        //--------

        private void OnApplicationQuit()
        {
            // Persists game data when the application quits.
            GameData.Instance.Save();
        }


        /// <summary>
        /// One-based position read by the social-symbol checks; the next and previous counter
        /// methods advance it and wind it back.
        /// </summary>
        public int currentSymbol;
    }
}
