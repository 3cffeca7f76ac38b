/*
 * Runs minigame B, where a letter image is shown and animated into its step 1 position, traced,
 * then moved to its step 2 position and traced again. Completing both steps records the symbol and
 * its error count in the profile, refreshes the total progress bar and opens a letter-done screen.
 * That screen's Next and Restart buttons continue the flow. Update latches two flags polled from
 * the writing board, and each task start clears them. In demo mode a fixed letter starts
 * automatically, and finishing C or c sends the player to the Menu.
 */
using System.Collections;
using Assets.Scripts.Gui.MinigamesGui;
using Assets.Scripts.Minigames.SymbolsBoard;
using Assets.Scripts.Minigames.Symbols;
using Assets.Scripts.Minigames.WritingBoard;
using DarkTonic.MasterAudio;
using UnityEngine;

namespace Assets.Scripts.Minigames.MinigamesController
{
	public class MinigameBController : BaseMinigameController
	{
		/// <summary>
		/// Supplies the image, vectorized object and spoken name for each symbol id.
		/// </summary>
		[SerializeField] private SymbolsData _symbolsData;
		[SerializeField] private LetterWinScreen _letterDoneScreen;
		
		private SymbolsBoardB _symbolsBoardB;
		private WritingBoardB _writingBoardB;
		
		private int _writingErrorsCount;
		
		private GameData gameData;
		
		/// <summary>
		/// Latches true once the board reports writing, and stays true until StartTask or
		/// StartTaskDemo clears it.
		/// </summary>
		private bool firstTouch = false;
		public bool FirstTouch
		{ 
			get { return firstTouch; }
		}
		
		/// <summary>
		/// Latches once a stroke leaves the symbol area; cleared at task start and again in
		/// StartStep2.
		/// </summary>
		private bool firstOutAreaSymbol = false;
		public bool FirstOutAreaSymbol
		{ 
			get { return firstOutAreaSymbol; }
		}
		
		
		/// <summary>
		/// Both casts are checked here so that later code can use the typed boards without null
		/// checks.
		/// </summary>
		private void Awake()
		{
			gameData = GameData.Instance;
			_symbolsBoardB = _baseSymbolsBoard as SymbolsBoardB;
			if(_symbolsBoardB == null)
			{
				throw new System.Exception("Symbols board B not set");
			}
			
			_writingBoardB = _baseWritingBoard as WritingBoardB;
			if(_writingBoardB == null)
			{
				throw new System.Exception("Writing board B not set");
			}
		}
		
		protected override void Start()
		{
			base.Start();
			
			if(FindObjectOfType<PlaylistController>() != null)
			{
				MasterAudio.StopAllPlaylists();
				MasterAudio.StartPlaylist("menu");
			}
			
			_letterDoneScreen.gameObject.SetActive(false);
			
			UpdateTotalProgress();
			
			checkStartDemoMode();
			
			checkIfIsAlredayOpenedSymbolsDone();
		}
		
		private void Update()
		{
			if (!firstTouch)
				firstTouch = _writingBoardB.checkIsWriting();
			
			if (!firstOutAreaSymbol)
				firstOutAreaSymbol = _writingBoardB.checkOutOfAreaSymbol();
		}
		
		public void checkStartDemoMode()
		{
			if (gameData.isDemoExceptSocialSymbol(_minigameId))
			{
				string symbolId = string.Empty;
				// Minigame 3 demos "A" and minigame 4 demos "a"; if no symbol is found, the method
				// returns before touching the board.
				if (_minigameId == 3)
					symbolId = "A";
				else if (_minigameId == 4)
					symbolId = "a";
				BaseSymbol symbol = _symbolsManager.GetSymbol(symbolId);
				if(symbol == null)
				{
					return;
				}
				
				// The symbol board is disabled because demo mode skips symbol selection.
				_baseSymbolsBoard.Gui.Disable();
				_baseSymbolsBoard.DisableButtons();
				
				LoadSymbol(symbol);
				
				Loader.Instance.HideLoading(null);
				
				StartCoroutine(StartTaskDemo());
				
			}
		}
		
		public IEnumerator StartTaskDemo()
		{
			firstTouch = false;
			firstOutAreaSymbol = false;
			_isStartedTask = true;
			
			if(_currentSymbol == null)
			{
				Debug.LogError("Curremt symbol is null");
				
				_isStartedTask = false;
				
				yield break;
			}
			
			yield return StartCoroutine(ShowWritingBoardRoutineLock());
			// The symbol's explanation voice starts after the board appears and before the letter
			// animates into place.
			SoundManager.PlaySymbolExplanation(this, _symbolsData.GetSymbolName(_currentSymbol.Id, true), _currentSymbol.Id);
			
			_currentStep = 1;
			_writingErrorsCount = 0;
			
			_writingBoardB.ShowLines();
			_writingBoardB.SetupSymbolToInitialState();
			
			yield return StartCoroutine(_writingBoardB.ShowSymbolImage());
			yield return StartCoroutine(_writingBoardB.MoveSymbolToStep1());
			
			_writingBoardB.SetupSymbolToStep1();
			_writingBoardB.StartWriting();
			_isStartedTask = false;
		}
		
		public override void LoadSymbol(BaseSymbol symbol)
		{
			base.LoadSymbol(symbol);
			
			Sprite symbolImage = _symbolsData.GetImageForSymbol(symbol.Id, true);
			
			GameObject vectorized = _symbolsData.GetVectorized(symbol.Id, true);
			
			// Both assets missing only logs an error; the nulls are still passed on to the board.
			if(symbolImage == null &&
			   vectorized == null)
			{
				Debug.LogError("There is no image for symbol " + symbol.Id + " set");
			}
			
			_writingBoardB.SetSymbolImage(symbolImage, vectorized);
			_writingBoardB.SetupLines();
			(_writingBoardB.Gui as WritingBoardGuiB).SetSymbolText(symbol);
		}
		
		public override IEnumerator StartTask()
		{
			AdManager.Instance.ScreenIsDone();
			firstTouch = false;
			firstOutAreaSymbol = false;
			_isStartedTask = true;
			
			if(_currentSymbol == null)
			{
				Debug.LogError("Curremt symbol is null");
				
				_isStartedTask = false;
				
				yield break;
			}
			
			yield return StartCoroutine(ShowWritingBoardRoutine());
			SoundManager.PlaySymbolExplanation(this, _symbolsData.GetSymbolName(_currentSymbol.Id, true), _currentSymbol.Id);
			_currentStep = 1;
			_writingErrorsCount = 0;
			
			_writingBoardB.ShowLines();
			_writingBoardB.SetupSymbolToInitialState();
			
			yield return StartCoroutine(_writingBoardB.ShowSymbolImage());
			yield return StartCoroutine(_writingBoardB.MoveSymbolToStep1());
			
			_writingBoardB.SetupSymbolToStep1();
			_writingBoardB.StartWriting();
			_isStartedTask = false;
		}
		
		public override IEnumerator RestartWriting()
		{
			if(_currentSymbol == null)
			{
				Debug.LogError("Curremt symbol is null");
				
				yield break;
			}
			
			// A restart is ignored while StartTask or StartTaskDemo is still setting up, so it
			// cannot interleave with that sequence.
			if(_isStartedTask)
			{
				yield break;
			}
			
			_currentStep = 1;
			_writingErrorsCount = 0;
			
			_writingBoardB.ClearWritings();
			_writingBoardB.ResetCurrentSymbol();
			
			// Returns to step 1 without replaying the show or move animations.
			_writingBoardB.SetupSymbolToStep1();
		}
		
		public override IEnumerator HideCurrentTask()
		{
			if(_currentSymbol == null)
			{
				yield break;
			}
			
			_writingBoardB.StopWriting();
			
			yield return StartCoroutine(_writingBoardB.HideCurrentTask());
		}
		
		protected override void SubscribeEvents()
		{
			base.SubscribeEvents();
			
			_writingBoardB.OnSymbolDone.AddListener(OnSymbolDoneHandler);
			_writingBoardB.OnWritingError.AddListener(OnWritingErrorHandler);
			
			_letterDoneScreen.OnNextButtonClick.AddListener(OnNextButtonClickHandler);
			_letterDoneScreen.OnRestartButtonClick.AddListener(OnRestartButtonClickHandler);
		}
		
		protected override void UnsubscriveEvents()
		{
			base.UnsubscriveEvents();
			
			_writingBoardB.OnSymbolDone.RemoveListener(OnSymbolDoneHandler);
			_writingBoardB.OnWritingError.RemoveListener(OnWritingErrorHandler);
			
			_letterDoneScreen.OnNextButtonClick.RemoveListener(OnNextButtonClickHandler);
			_letterDoneScreen.OnRestartButtonClick.RemoveListener(OnRestartButtonClickHandler);
		}
		
		protected override void OnSymbolClickHandler(string symbolId)
		{
			BaseSymbol symbol = _symbolsManager.GetSymbol(symbolId);
			if(symbol == null)
			{
				return;
			}
			
			currentSymbol = _baseSymbolsBoard.GetSymbolIndex(symbolId) + 1;
			Tracking.TrackPlaySymbolEvent(_minigameId, symbolId);
			
			// The board is disabled before the lock check, so it is also disabled when the Menu is
			// loaded.
			_baseSymbolsBoard.Gui.Disable();
			_baseSymbolsBoard.DisableButtons();
			
			if(gameData.listlockedLevelInfo[_minigameId - 1] == GameData.TYPE_LEVEL.DEMO_FB_TWITTER_SYMBOLS &&
			   gameData.listLockedSocialSymbol[_minigameId - 1].listLockedSocialSymbol[currentSymbol - 1] == LockedSocialSymbol.TYPE_SOCIAL_SYMBOL.LOCKED)
			{
				GamePropertyManager.Instance.IsNeedToShowAccessMenu = true;
				Application.LoadLevel("Menu");
			}
			else
			{
				this.LoadSymbol(symbol);
				StartCoroutine(StartTask());
			}
		}
		
		private void OnSymbolDoneHandler()
		{
			_writingBoardB.StopWriting();
			
			// Step 1 leads to StartStep2 and step 2 to OnTaskDone; the increment after the switch
			// makes step 2 read 2.
			switch(_currentStep)
			{
				case 1:
					StartCoroutine(StartStep2());
					break;
				
				case 2:
					StartCoroutine(OnTaskDone());
					break;
				
				default:
					Debug.LogError("Wrong step: " + _currentStep);
					break;
			}
			
			_currentStep++;
		}
		
		private IEnumerator StartStep2()
		{
			firstOutAreaSymbol = false;
			
			_writingBoardB.ResetCurrentSymbol();
			
			// _writingErrorsCount is not reset here, so the count passed to the profile in
			// OnTaskDone covers both steps. The middle clip name is "l_" plus the lowercased
			// symbol object name.
			SoundManager.PlayBeforeStartStep2(this, _writingErrorsCount, "wo_4", "l_" + _currentSymbol.name.ToLower(), "wo_5");
	

			yield return StartCoroutine(_writingBoardB.MoveSymbolToStep2());
			
			_writingBoardB.SetupSymbolToStep2();
			_writingBoardB.StartWriting();
		}

	    private IEnumerator OnTaskDone()
	    {
            Tracking.TrackSuccessCompleteSymbolEvent(_minigameId, _currentSymbol.Id);
			
			_profile.OnSymbolDone(_minigameId, _currentSymbol.Id, _writingErrorsCount);
			UpdateTotalProgress();
			
			// The finishing move completes before the board is set to its final state, cleared and
			// hidden; voice playback stops before the done screen opens.
			yield return StartCoroutine (_writingBoardB.MoveSymbolWhenTaskFinished());
			_writingBoardB.SetupSymbolToFinishedState();
			_writingBoardB.ClearWritings();
			_writingBoardB.HideImmediatelly();

		    SoundManager.StopSequencePlay();

	        _letterDoneScreen.startShowing(_minigameId, _currentSymbol.Id);
	    }
		
		private void OnWritingErrorHandler()
		{
			_writingErrorsCount++;
		}
		
		private void UpdateTotalProgress()
		{
			int bonusAmount = _profile.GetBonusesAmount(_minigameId);
			// Each symbol counts for 3 bonuses. For example, 26 symbols and 39 bonuses give 39 /
			// 78 = 0.5. The division is floating-point, so zero symbols yields NaN or infinity
			// rather than an exception.
			int fullBankSize = _symbolsManager.TotalSymbols * 3;
			float progress = (float)bonusAmount / (float)fullBankSize;
			
			(_symbolsBoardB.Gui as SymbolsBoardGuiB).SetTotalProgress(progress);
		}
		
		private void OnNextButtonClickHandler()
		{
			// In demo mode, finishing C in minigame 3 or c in minigame 4 ends the demo. Next then
			// flags the access menu and loads the Menu instead of advancing.
			if ((_minigameId == 3 && _currentSymbol.Id == "C") ||
			    (_minigameId == 4 && _currentSymbol.Id == "c"))
			{
				if (GameData.Instance.isDemoExceptSocialSymbol(_minigameId))
				{
					GamePropertyManager.Instance.IsNeedToShowAccessMenu = true;
					Application.LoadLevel("Menu");
					return;
				}
			}
			
			// The finished symbol is unloaded before the next task starts, and the done screen is
			// hidden.
			UnloadCurrentSymbol();
			StartCoroutine(StartTaskForNextSymbol());
			_letterDoneScreen.gameObject.SetActive(false);
		}
		
		private void OnRestartButtonClickHandler()
		{
			StartCoroutine(RestartTask());
			_letterDoneScreen.gameObject.SetActive(false);
		}
	}
}
