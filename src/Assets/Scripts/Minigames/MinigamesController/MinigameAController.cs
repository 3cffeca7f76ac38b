/*
 * Runs minigame A, where the player traces one symbol twice on a WritingBoardA. A symbol is chosen
 * from the symbols board, or picked automatically in demo mode, and LoadSymbol must run before
 * StartTask because the task coroutines stop when _currentSymbol is null. The board's OnSymbolDone
 * event drives _currentStep. After step 1 the bonuses are banked and step 2 is set up. After step
 * 2 the symbol is recorded in the profile and a medal screen may appear. A gold medal resets this
 * minigame's progress, shows the thank-you screen and returns to the Menu scene.
 */
using System;
using System.Collections;
using Assets.Scripts.Gui.MinigamesGui;
using Assets.Scripts.Minigames.Symbols;
using Assets.Scripts.Minigames.WritingBoard;
using DarkTonic.MasterAudio;
using UnityEngine;

namespace Assets.Scripts.Minigames.MinigamesController
{
	public class MinigameAController : BaseMinigameController
	{
		[SerializeField] protected MedalScreen _medalScreen;
		[SerializeField] protected ThankYouScreen _tyScreen;
		[SerializeField] private HelpScreen _helpScreen;
		
		/// <summary>
		/// Set once in Awake from the inherited board reference; every later use relies on that
		/// cast having succeeded.
		/// </summary>
		private WritingBoardA _writingBoardA;
		/// <summary>
		/// Filled by _profile.OnSymbolDone in OnTaskDone and read later by
		/// OnMedalScreenContinueClick to choose the gold or non-gold path.
		/// </summary>
		private MiniGameData.MEDAL _currentMedal;
		/// <summary>
		/// Counts OnWritingError events within one step; it is cleared at task start, restart and
		/// step 2, and passed to the task-done sound.
		/// </summary>
		private int _writingErrorsCount;
		
		private GameData gameData;
		
		/// <summary>
		/// Throwing here stops the controller before Start, whose calls all dereference
		/// _writingBoardA.
		/// </summary>
		private void Awake()
		{
			gameData = GameData.Instance;
			_writingBoardA = _baseWritingBoard as WritingBoardA;
			if(_writingBoardA == null)
			{
				throw new Exception("Writing board A not set");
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
			
			_medalScreen.gameObject.SetActive(false);
			_tyScreen.gameObject.SetActive(false);
			_helpScreen.gameObject.SetActive(false);
			
			// Restores the saved bonus count on the board's GUI before any task begins.
			int bonusBankProgress = _profile.GetBonusesAmount(_minigameId);
			(_writingBoardA.Gui as WritingBoardGuiA).SetBonusAmount(bonusBankProgress);
			SetBonusBankFullness();
			
			checkStartDemoMode();
			
			checkIfIsAlredayOpenedSymbolsDone();
		}
		
		private void checkStartDemoMode()
		{
			// In demo mode the symbol board is bypassed: a fixed symbol per minigame id is loaded
			// and started directly.
			if (gameData.isDemoExceptSocialSymbol(_minigameId))
			{
				Loader.Instance.HideLoading(null);
				
				string symbolId = string.Empty;
				if (_minigameId == 1)
					symbolId = "1";
				else if (_minigameId == 5)
					symbolId = "Square";
				else if (_minigameId == 6)
					symbolId = "11";
				else if (_minigameId == 7)
					symbolId = "Robot0";
				else if (_minigameId == 8)
					symbolId = "10";
				BaseSymbol symbol = _symbolsManager.GetSymbol(symbolId);
				
				LoadSymbol(symbol);
				StartCoroutine(StartTaskDemo());
				
			}
		}
		
		/// <summary>
		/// Matches StartTask except that it uses ShowWritingBoardRoutineLock and does not notify
		/// AdManager.
		/// </summary>
		public IEnumerator StartTaskDemo()
		{
			// Stays true while setup runs and is cleared on the early exit too, so it never stays
			// set after a failed start.
			_isStartedTask = true;
			
			if (_currentSymbol == null)
			{
				Debug.LogError("Curremt symbol is null");
				
				_isStartedTask = false;
				
				yield break;
			}
			
			yield return StartCoroutine(ShowWritingBoardRoutineLock());
			
			_currentStep = 1;
			_writingErrorsCount = 0;
			
			_writingBoardA.SetupSymbolToStep(1);
			
			// The bonus animation finishes before writing and the hint are enabled.
			yield return StartCoroutine(_writingBoardA.MoveBonuses());
			
			_writingBoardA.StartWriting();
			_writingBoardA.StartHint();
			
			_isStartedTask = false;
			
			SoundManager.PlayChooseSymbol(_minigameId, _currentSymbol.Id);
		}
		
		private void Update()
		{
			// Pressing G finishes the current symbol at once. OnTaskDone reads _currentSymbol.Id,
			// so the key does nothing while no symbol is loaded.
			if(Input.GetKeyUp(KeyCode.G) && _currentSymbol != null)
			{
				StartCoroutine(OnTaskDone());
				return;
			}
		}
		
		public override void LoadSymbol(BaseSymbol symbol) 
		{
			base.LoadSymbol (symbol);
			// Each newly loaded symbol gets its bonuses placed on the board.
			_writingBoardA.SetBonuses();
		}
		
		public override IEnumerator StartTask()
		{
			AdManager.Instance.ScreenIsDone();
			
			_isStartedTask = true;
			
			if(_currentSymbol == null)
			{
				Debug.LogError("Curremt symbol is null");
				
				_isStartedTask = false;
				
				yield break;
			}
			
			yield return StartCoroutine(ShowWritingBoardRoutine());
			
			_currentStep = 1;
			_writingErrorsCount = 0;
			
			_writingBoardA.SetupSymbolToStep(1);
			
			yield return StartCoroutine(_writingBoardA.MoveBonuses());
			
			_writingBoardA.StartWriting();
			_writingBoardA.StartHint();
			
			_isStartedTask = false;
			
			SoundManager.PlayChooseSymbol(_minigameId, _currentSymbol.Id);
		}
		
		/// <summary>
		/// Returns to step 1 without replaying the board-show or bonus-move animations; the hint
		/// restarts, but StartWriting is not called here.
		/// </summary>
		public override IEnumerator RestartWriting()
		{
			if(_currentSymbol == null)
			{
				Debug.LogError("Curremt symbol is null");
				
				yield break;
			}
			
			_currentStep = 1;
			_writingErrorsCount = 0;
			
			_writingBoardA.ClearWritings();
			_writingBoardA.ResetCurrentSymbol();
			_writingBoardA.ResetBonuses();
			
			_writingBoardA.SetupSymbolToStep(1);
			
			_writingBoardA.StartHint();
		}
		
		public override IEnumerator HideCurrentTask()
		{
			if(_currentSymbol == null)
			{
				yield break;
			}
			
			_writingBoardA.StopWriting();
			
			yield return StartCoroutine(_writingBoardA.HideCurrentTask());
		}
		
		/// <summary>
		/// Writing is paused while help is open. The listener added here is removed in
		/// OnHelpScreenContinueClick, so each show pairs with one continue.
		/// </summary>
		public void ShowHelpScreen()
		{
			if(_helpScreen == null)
			{
				return;
			}
			
			_writingBoardA.StopWriting();
			
			_helpScreen.gameObject.SetActive(true);
			_helpScreen.OnContinueClick.AddListener(OnHelpScreenContinueClick);
			
			SoundManager.PlayHelp(_minigameId);
		}
		
		public void HideHelpScreen()
		{
		}
		
		protected override void SubscribeEvents()
		{
			base.SubscribeEvents();
			
			_writingBoardA.OnSymbolDone.AddListener(OnSymbolDoneHandler);
			_writingBoardA.OnWritingError.AddListener(OnWritingErrorHandler);
		}
		
		protected override void UnsubscriveEvents()
		{
			base.UnsubscriveEvents();
			
			_writingBoardA.OnSymbolDone.RemoveListener(OnSymbolDoneHandler);
			_writingBoardA.OnWritingError.RemoveListener(OnWritingErrorHandler);
		}
		
		protected override void OnSymbolClickHandler(string symbolId)
		{
			BaseSymbol symbol = _symbolsManager.GetSymbol(symbolId);
			if(symbol == null)
			{
				return;
			}
			
			// Stores a 1-based position. If the symbol is at board index 0, currentSymbol becomes
			// 1 and the lock check below reads listLockedSocialSymbol[0].
			currentSymbol = _baseSymbolsBoard.GetSymbolIndex(symbolId) + 1;
			Tracking.TrackPlaySymbolEvent(_minigameId, symbolId);
			
			// _minigameId is also 1-based here. A locked social symbol sends the player to the
			// Menu with the access menu flagged instead of starting the task.
			if(gameData.listlockedLevelInfo[_minigameId - 1] == GameData.TYPE_LEVEL.DEMO_FB_TWITTER_SYMBOLS &&
			   gameData.listLockedSocialSymbol[_minigameId - 1].listLockedSocialSymbol[currentSymbol - 1] == LockedSocialSymbol.TYPE_SOCIAL_SYMBOL.LOCKED)
			{
				GamePropertyManager.Instance.IsNeedToShowAccessMenu = true;
				Application.LoadLevel("Menu");
			}
			else
				StartCoroutine(OnSymbolClickHandlerRoutine(symbol));
		}
		
		private IEnumerator OnSymbolClickHandlerRoutine(BaseSymbol symbol)
		{
			// The board is disabled so no second click lands during the transition. HideRoutine
			// runs alongside the awaited button animation.
			_baseSymbolsBoard.Gui.Disable();
			_baseSymbolsBoard.DisableButtons();
			
			_baseSymbolsBoard.SetSymbolButtonNotToHide(symbol.Id);
			StartCoroutine(_baseSymbolsBoard.HideRoutine());
			yield return StartCoroutine(_baseSymbolsBoard.PlaySelectedSymbolButtonAnimation(symbol.Id));
			
			LoadSymbol(symbol);
			
			yield return StartCoroutine(StartTask());
		}
		
		/// <summary>
		/// Step 1 leads to StartStep2 and step 2 to OnTaskDone. _currentStep is incremented after
		/// the coroutine starts, so it reads 2 during step 2 and 3 after completion until the next
		/// task resets it to 1.
		/// </summary>
		private void OnSymbolDoneHandler()
		{
			_writingBoardA.StopWriting();
			
			switch(_currentStep)
			{
				case 1:
					SoundManager.PlayOnTaskDone(_writingErrorsCount);
					
					StartCoroutine(StartStep2());
					break;
				
				case 2:
					SoundManager.PlayOnTaskDone(_writingErrorsCount);
					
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
			_writingErrorsCount = 0;
			// The bonuses are credited to the profile before the collect animation, and the GUI
			// total is then read back from the profile.
			_profile.OnBonusCollected(_minigameId, _writingBoardA.BonusAmount);
			
			yield return StartCoroutine(_writingBoardA.CollectBonuses());
			
			int bonusAmount = _profile.GetBonusesAmount(_minigameId);
			(_writingBoardA.Gui as WritingBoardGuiA).SetBonusAmount(bonusAmount);
			
			// The board is cleared and set up for step 2. Unlike step 1, no hint is started.
			_writingBoardA.ResetCurrentSymbol();
			_writingBoardA.ClearWritings();
			_writingBoardA.ResetBonuses();
			_writingBoardA.SetupSymbolToStep(2);

			_writingBoardA.StartWriting();
			
			yield return 0;
		}
		
		private IEnumerator OnTaskDone()
		{
			Tracking.TrackSuccessCompleteSymbolEvent(_minigameId, _currentSymbol.Id);
			
			// The medal comes back through the out parameter; MEDAL.NONE means the medal screen is
			// skipped below.
			_profile.OnSymbolDone(_minigameId, _currentSymbol.Id, out _currentMedal);
			_profile.OnBonusCollected(_minigameId, _writingBoardA.BonusAmount);
			
			yield return StartCoroutine(_writingBoardA.CollectBonuses());

			int bonusAmount = _profile.GetBonusesAmount(_minigameId);
			(_writingBoardA.Gui as WritingBoardGuiA).SetBonusAmount(bonusAmount);
			// Recomputed after OnSymbolDone, since the done count it reads has just changed.
			SetBonusBankFullness();

	
			yield return StartCoroutine(HideCurrentTask());
			
			UnloadCurrentSymbol();
            // The medal screen appears only when a medal was earned and the level type is FREE;
            // otherwise the next symbol starts immediately.
            if(_currentMedal != MiniGameData.MEDAL.NONE && gameData.listlockedLevelInfo[_minigameId - 1] == GameData.TYPE_LEVEL.FREE)
            {
                _medalScreen.Setup(_currentMedal);
				_medalScreen.OnContinueClick.AddListener(OnMedalScreenContinueClick);
				
				// The board is hidden while the medal screen is up and shown again on the non-gold
				// continue path.
				_writingBoardA.Gui.HideImmediatelly();
				
				_medalScreen.Show();
				SoundManager.PlayMedalSound(_minigameId, _currentMedal);
			}
			else
			{
				yield return StartCoroutine(StartTaskForNextSymbol());
			}
		}
		
		private void OnWritingErrorHandler()
		{
			_writingErrorsCount++;
		}
		
		private void OnMedalScreenContinueClick()
		{
			_medalScreen.OnContinueClick.RemoveListener(OnMedalScreenContinueClick);
			
			// Gold ends the run: progress is reset, the thank-you screen plays, and
			// OnTYScreenComplete loads the Menu.
			if(_currentMedal == MiniGameData.MEDAL.GOLD)
			{
				_medalScreen.Hide();
				
				_profile.ResetMiniGameProgress(_minigameId);
				
				_tyScreen.OnComplete.AddListener(OnTYScreenComplete);
				_tyScreen.startShowing();
			}
			else
			{
				_medalScreen.Hide();
				_writingBoardA.Gui.ShowImmediatelly();
				
				StartCoroutine(StartTaskForNextSymbol());
			}
			
			SoundManager.StopEverythingVoice();
		}
		
		private void OnTYScreenComplete()
		{
			_tyScreen.OnComplete.RemoveListener(OnTYScreenComplete);
			
			// The scene change runs as the loading screen's callback, after it is shown.
			Loader.Instance.ShowLoading(()=>
			                            {
				Application.LoadLevel("Menu");
			});
		}
		
		private void OnHelpScreenContinueClick()
		{
			_helpScreen.OnContinueClick.RemoveListener(OnHelpScreenContinueClick);
			
			_helpScreen.gameObject.SetActive(false);
			
			StartCoroutine(RestartTask());
			
			SoundManager.StopEverythingVoice();
		}
		
		/// <summary>
		/// Sets the bank's fill level: Empty with 0 symbols done, and Full when done equals
		/// TotalSymbols - 1 (for example 9 of 10). Otherwise it follows the current medal: bronze
		/// gives Quarter, silver Half and gold Full. Any other medal leaves the fill unchanged.
		/// </summary>
		private void SetBonusBankFullness()
		{
			int symbolsDone = _profile.GetDoneSymbolCount(_minigameId);
			if(symbolsDone == 0)
			{
				(_writingBoardA.Gui as WritingBoardGuiA).BonusBank.SetFullness(BonusBank.Fullness.Empty);
			}
			else
			{
				if(symbolsDone == _symbolsManager.TotalSymbols - 1)
				{
					(_writingBoardA.Gui as WritingBoardGuiA).BonusBank.SetFullness(BonusBank.Fullness.Full);
				}
				else
				{
					MiniGameData.MEDAL medal = _profile.GetCurrentMedal(_minigameId);
					switch(medal)
					{
						case MiniGameData.MEDAL.BRONZE:
							(_writingBoardA.Gui as WritingBoardGuiA).BonusBank.SetFullness(BonusBank.Fullness.Quarter);
							break;
						
						case MiniGameData.MEDAL.SILVER:
							(_writingBoardA.Gui as WritingBoardGuiA).BonusBank.SetFullness(BonusBank.Fullness.Half);
							break;
						
						case MiniGameData.MEDAL.GOLD:
							(_writingBoardA.Gui as WritingBoardGuiA).BonusBank.SetFullness(BonusBank.Fullness.Full);
							break;
					}
				}
			}
		}
	}
}
