/*
 * Runs a letter-animation minigame. The scene opens on a symbols board, and tapping a
 * one-character symbol either sends the player to the menu's access screen or starts a task. The
 * task loads that letter into the animated letters game behind a loader screen. Next and previous
 * navigation step the letter through the alphabet and wrap at the ends. Every task routine reads
 * the letter from _currentLetter, and _isStartedTask is set while a task is loading. Start has to
 * run first, because it caches the GameData and profile that the demo and lock checks read.
 */
namespace Assets.Scripts.Minigames.MinigamesController
{
    using Assets.Scripts.Gui.MinigamesGui;
    using Assets.Scripts.Minigames.Symbols;
    using Assets.Scripts.Minigames.Symbols.AnimLetter;
    using DarkTonic.MasterAudio;
    using System;
    using System.Collections;
    using UnityEngine;

    public class MinigameCController : BaseMinigameController
    {
        [SerializeField]
        private AnimLettersGame _animLettersGame;
        [SerializeField]
        private BaseMinigameGui _animLettersGameGui;
        [SerializeField]
        private LoaderScreen _loaderScreen;
        /// <summary>
        /// The single character being shown by the animated letters game. It is set by a symbol
        /// tap, by demo start (always "A") and by the next/previous steps.
        /// </summary>
        private string _currentLetter;
        /// <summary>
        /// Cached in Start. checkStartDemoMode and OnSymbolClickHandler dereference it, so they
        /// rely on Start having run.
        /// </summary>
        private GameData gameData;

        /// <summary>
        /// When this minigame is in demo mode, a task starts at once on "A". Otherwise the board
        /// stays up and nothing happens.
        /// </summary>
        public void checkStartDemoMode()
        {
            if (this.gameData.isDemoExceptSocialSymbol(this._minigameId))
            {
                this._currentLetter = "A";
                base.StartCoroutine(this.StartTaskDemo());
            }
        }

        /// <summary>
        /// Follows the same steps as StartTask but skips AdManager and the loader screen, hiding
        /// the global Loader instead. The symbol is tracked and recorded as done in the profile
        /// before its letter is even loaded.
        /// </summary>
        public IEnumerator StartTaskDemo()
        {
            Tracking.TrackSuccessCompleteSymbolEvent(this._minigameId, this._currentLetter);
            this._isStartedTask = true;
            Profile.GameProfile.Instance.OnSymbolDone(this._minigameId, this._currentLetter);
            if (this._baseSymbolsBoard.IsShown)
            {
                this._baseSymbolsBoard.HideImmediatelly();
            }
            // The game is only activated and its GUI shown when it is inactive, so a repeated call
            // does not show the GUI again.
            if (!this._animLettersGame.gameObject.activeSelf)
            {
                this._animLettersGame.gameObject.SetActive(true);
                this._animLettersGameGui.ShowImmediatelly();
            }
            // The loading indicator is hidden and the intro played only after the letter has
            // finished loading.
            yield return base.StartCoroutine(this._animLettersGame.LoadLetter(this._currentLetter));
            Loader.Instance.HideLoading(null);
            this._animLettersGame.PlayIntroAnimation();
            this._isStartedTask = false;
        }

        /// <summary>
        /// Does nothing if the board is already shown. Otherwise it covers the switch with the
        /// loader screen, clears and hides the letter game if it is active, and shows the board. It
        /// also turns the GUI and buttons back on, since a symbol tap disabled them.
        /// </summary>
        public override IEnumerator ShowSymbolsBoardRoutine()
        {
            if (!this._baseSymbolsBoard.IsShown)
            {
                yield return base.StartCoroutine(this._loaderScreen.Show());
                if (this._animLettersGame.gameObject.activeSelf)
                {
                    this._animLettersGame.Clear();
                    this._animLettersGame.Hide();
                    this._animLettersGameGui.HideImmediatelly();
                }
                this._baseSymbolsBoard.ShowImmediatelly();
                this._baseSymbolsBoard.Gui.Enable();
                this._baseSymbolsBoard.EnableButtons();
                yield return base.StartCoroutine(this._loaderScreen.Hide());
            }
        }

        /// <summary>
        /// Mirrors ShowSymbolsBoardRoutine and only acts while the letter game is inactive.
        /// </summary>
        public override IEnumerator ShowWritingBoardRoutine()
        {
            if (!this._animLettersGame.gameObject.activeSelf)
            {
                yield return base.StartCoroutine(this._loaderScreen.Show());
                if (this._baseSymbolsBoard.IsShown)
                {
                    this._baseSymbolsBoard.HideImmediatelly();
                }
                this._animLettersGame.gameObject.SetActive(true);
                this._animLettersGameGui.ShowImmediatelly();
                yield return base.StartCoroutine(this._loaderScreen.Hide());
            }
        }

        public override void LoadSymbol(BaseSymbol symbol)
        {
        }

        public override void LoadSymbol(string symbolId)
        {
        }

        /// <summary>
        /// Rejects ids longer than one character, because the next/previous steps do char
        /// arithmetic on the letter. The board GUI and buttons are disabled before the task starts,
        /// which blocks a second tap while it loads.
        /// </summary>
        protected override void OnSymbolClickHandler(string symbolId)
        {
            if (symbolId.Length > 1)
            {
                throw new Exception("The length of symbol Id can not be more then 1: " + symbolId);
            }
            Tracking.TrackPlaySymbolEvent(this._minigameId, symbolId);
            this._currentLetter = symbolId;
            this._baseSymbolsBoard.Gui.Disable();
            this._baseSymbolsBoard.DisableButtons();
            // Stored as the board index plus one. The lock lookup below subtracts one again, so
            // index 0 gives currentSymbol 1 and reads listLockedSocialSymbol[0]; _minigameId is
            // likewise used 1-based.
            this.currentSymbol = this._baseSymbolsBoard.GetSymbolIndex(symbolId) + 1;
            // When this minigame's level type is DEMO_FB_TWITTER_SYMBOLS and the tapped symbol is
            // LOCKED, the access-menu flag is set and the "Menu" scene loads instead of the task.
            // The board stays disabled in that case.
            if ((this.gameData.listlockedLevelInfo[this._minigameId - 1] == GameData.TYPE_LEVEL.DEMO_FB_TWITTER_SYMBOLS) && (this.gameData.listLockedSocialSymbol[this._minigameId - 1].listLockedSocialSymbol[this.currentSymbol - 1] == LockedSocialSymbol.TYPE_SOCIAL_SYMBOL.LOCKED))
            {
                GamePropertyManager.Instance.IsNeedToShowAccessMenu = true;
                Application.LoadLevel("Menu");
            }
            else
            {
                base.StartCoroutine(this.StartTask());
            }
        }

        protected override void Start()
        {
            // The "menu" playlist is restarted only when a PlaylistController exists in the scene.
            if (UnityEngine.Object.FindObjectOfType<PlaylistController>() != null)
            {
                MasterAudio.StopAllPlaylists();
                MasterAudio.StartPlaylist("menu");
            }
            // Data and profile are cached before events are subscribed and the board is
            // initialised. The views are set to board-only before the demo check, which may start
            // a task straight away.
            this.gameData = GameData.Instance;
            this._profile = Profile.GameProfile.Instance;
            this.SubscribeEvents();
            this._baseSymbolsBoard.Init(this._minigameId);
            this._loaderScreen.HideImmediatelly();
            this._baseSymbolsBoard.ShowImmediatelly();
            this._animLettersGame.Hide();
            this._animLettersGameGui.HideImmediatelly();
            this.checkStartDemoMode();
            this.checkIfIsAlredayOpenedSymbolsDone();
        }

        /// <summary>
        /// Tracks completion and marks the symbol done in the profile when the task starts, not
        /// when the letter is finished. The loader screen covers the view switch and is hidden only
        /// after the letter has loaded, and then the intro plays. _isStartedTask stays true across
        /// that whole span.
        /// </summary>
        public override IEnumerator StartTask()
        {
            AdManager.Instance.ScreenIsDone();
            Tracking.TrackSuccessCompleteSymbolEvent(this._minigameId, this._currentLetter);
            this._isStartedTask = true;
            Profile.GameProfile.Instance.OnSymbolDone(this._minigameId, this._currentLetter);
            yield return base.StartCoroutine(this._loaderScreen.Show());
            if (this._baseSymbolsBoard.IsShown)
            {
                this._baseSymbolsBoard.HideImmediatelly();
            }
            if (!this._animLettersGame.gameObject.activeSelf)
            {
                this._animLettersGame.gameObject.SetActive(true);
                this._animLettersGameGui.ShowImmediatelly();
            }
            yield return base.StartCoroutine(this._animLettersGame.LoadLetter(this._currentLetter));
            yield return base.StartCoroutine(this._loaderScreen.Hide());
            this._animLettersGame.PlayIntroAnimation();
            this._isStartedTask = false;
        }

        /// <summary>
        /// Stops voice playback, then resets the game and replays the intro on the already loaded
        /// letter, without a loader screen or reload.
        /// </summary>
        public override IEnumerator RestartTask()
        {
            SoundManager.StopEverythingVoice();
            this._animLettersGame.Reset();
            this._animLettersGame.PlayIntroAnimation();
            yield break;
        }

        public override IEnumerator RestartWriting()
        {
            yield break;
        }

        /// <summary>
        /// Clears and hides the letter game behind the loader screen. It does not show the symbols
        /// board.
        /// </summary>
        public override IEnumerator HideCurrentTask()
        {
            yield return base.StartCoroutine(this._loaderScreen.Show());
            this._animLettersGame.Clear();
            this._animLettersGame.Hide();
            this._animLettersGameGui.HideImmediatelly();
            yield return base.StartCoroutine(this._loaderScreen.Hide());
        }

        /// <summary>
        /// Steps to the next letter: "C" becomes "D", and "Z" or "z" wraps to "A". In demo mode,
        /// reaching "D" sends the player to the menu, so the demo covers A to C. Outside demo mode,
        /// isNeedToShowAccessMenuForSocialOpenSymbols decides whether to go to the menu; otherwise
        /// the task starts on the new letter.
        /// </summary>
        public override IEnumerator StartTaskForNextSymbol()
        {
            if (this._currentLetter.Length > 1)
            {
                throw new Exception("The length of current letter can not be more then 1: " + this._currentLetter);
            }
            this.checkCurrentSymbolForNextTask();
            // _currentLetter must hold exactly one character here. The length check only rejects
            // longer strings, and an empty one fails at this index.
            char currLetterChar = this._currentLetter.ToCharArray()[0];
            if (currLetterChar.ToString().ToUpper() == "Z")
            {
                this._currentLetter = "A";
            }
            else
            {
                currLetterChar = (char)(currLetterChar + 1);
                this._currentLetter = string.Empty + currLetterChar;
            }
            if (GameData.Instance.isDemoExceptSocialSymbol(this._minigameId))
            {
                if (this._currentLetter == "D")
                {
                    GamePropertyManager.Instance.IsNeedToShowAccessMenu = true;
                    Application.LoadLevel("Menu");
                    yield break;
                }
            }
            else if (this.isNeedToShowAccessMenuForSocialOpenSymbols(false))
            {
                GamePropertyManager.Instance.IsNeedToShowAccessMenu = true;
                Application.LoadLevel("Menu");
                yield break;
            }
            yield return base.StartCoroutine(this.StartTask());
        }

        /// <summary>
        /// Steps to the previous letter: "B" becomes "A", and "A" or "a" wraps to "Z". In demo
        /// mode, stepping back from "A" lands on "Z", and that sends the player to the menu. The
        /// other branches match StartTaskForNextSymbol.
        /// </summary>
        public override IEnumerator StartTaskForPreviousSymbol()
        {
            if (this._currentLetter.Length > 1)
            {
                throw new Exception("The length of current letter can not be more then 1: " + this._currentLetter);
            }
            this.checkCurrentSymbolForPreviousTask();
            char currLetterChar = this._currentLetter.ToCharArray()[0];
            if (currLetterChar.ToString().ToUpper() == "A")
            {
                this._currentLetter = "Z";
            }
            else
            {
                currLetterChar = (char)(currLetterChar - 1);
                this._currentLetter = string.Empty + currLetterChar;
            }
            if (GameData.Instance.isDemoExceptSocialSymbol(this._minigameId))
            {
                if (this._currentLetter == "Z")
                {
                    GamePropertyManager.Instance.IsNeedToShowAccessMenu = true;
                    Application.LoadLevel("Menu");
                    yield break;
                }
            }
            else if (this.isNeedToShowAccessMenuForSocialOpenSymbols(false))
            {
                GamePropertyManager.Instance.IsNeedToShowAccessMenu = true;
                Application.LoadLevel("Menu");
                yield break;
            }
            yield return base.StartCoroutine(this.StartTask());
        }

        public override void UnloadCurrentSymbol()
        {
        }
    }
}
