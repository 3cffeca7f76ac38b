/*
 * Controls a symbol-selection board whose buttons and background sprite fade in and out, and
 * which, while shown, makes one random letter button jump at a time. Start fills the jump pool: in
 * the DEMO_FB_TWITTER_SYMBOLS level type it takes only the first countSymbolOpened buttons,
 * otherwise all of them. Each show path runs BeforeShow (reset, then lock and star setup) and ends
 * in AfterShow, which marks the board shown and starts the jumping coroutine. That coroutine stops
 * itself once AfterHide clears IsShown. Lock state and the open-button pool are both read from
 * GameData at the zero-based index _minigameId - 1.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using Assets.Scripts.Data;
using Assets.Scripts.Minigames.Profile;
using Assets.Scripts.Minigames.SymbolsBoard.SymbolButton;

namespace Assets.Scripts.Minigames.SymbolsBoard {

	public class SymbolsBoardB : BaseSymbolsBoard {

		[SerializeField]
		private SpriteRenderer _bg;

		[SerializeField]
		private  JumpingLetterData _jumpingLetterData;

		/// <summary>
		/// Pool of buttons still to jump in the current round; GetLetterToJump empties it one
		/// button at a time and refills it when it runs out.
		/// </summary>
		private List<BaseSymbolButton> _notJumpedButtons = new List<BaseSymbolButton>();

		/// <summary>
		/// Filled only in the DEMO_FB_TWITTER_SYMBOLS level type, where it holds the first
		/// countSymbolOpened buttons and is the refill source for the jump pool.
		/// </summary>
		private List<BaseSymbolButton> listOpenButtons = new List<BaseSymbolButton>();

		private Coroutine _jumpingLettersProcess;

		
		public SymbolsBoardB() {
		}

		protected override void Awake() {
			base.Awake();
		}

		public void Start() {

			if (GameData.Instance.listlockedLevelInfo[_minigameId - 1] == GameData.TYPE_LEVEL.DEMO_FB_TWITTER_SYMBOLS) {
                // Takes buttons by position from the start of _symbolButtons, so countSymbolOpened
                // must not exceed its count; with a count of 0 the pool stays empty and the
                // jumping loop ends on its first pick.
                for (int j=0;j<GameData.Instance.listLockedSocialSymbol[_minigameId - 1].countSymbolOpened; j++)
                {
                    listOpenButtons.Add(_symbolButtons[j]); 
                }
                _notJumpedButtons.AddRange(listOpenButtons);
			}
			else {
				_notJumpedButtons.AddRange(_symbolButtons);
			}

			
		}

		public override void ShowImmediatelly() {
			BeforeShow();
			if (_gui != null) {
				_gui.ShowImmediatelly();
			}
			ShowButtons();
			AfterShow();
		}

		public override void HideImmediatelly() {
			BeforeHide();
			if (_gui != null) {
				_gui.HideImmediatelly();
			}
			HideButtons();
			AfterHide();
		}

		public override IEnumerator ShowRoutine() {
			BeforeShow();
			if (_gui != null) {
				StartCoroutine(_gui.ShowRoutine());
			}
			foreach (BaseSymbolButton button in _symbolButtons) {
				button.gameObject.SetActive(true);
				button.SetAlpha(0);
			}
			Color bgColor = _bg.color;
			bgColor.a = 0.0f;
			_bg.color = bgColor;
			float currTime = 0;
			float endTime = _boardAnimData.ShowTime;
			// currTime can pass endTime on the last frame, so the alpha given to the buttons can
			// exceed 1 (ShowTime 0.5 with 0.2-second frames gives 0.4, 0.8, 1.2); AfterShow then
			// sets the background to exactly 1, and a ShowTime of 0 skips the loop.
			while (currTime < endTime) {
				currTime += Time.deltaTime;
				float normaleTime = currTime / endTime;
				foreach (BaseSymbolButton button in _symbolButtons) {
					button.SetAlpha(normaleTime);
				}
				bgColor.a = normaleTime;
				_bg.color = bgColor;
				yield return new WaitForEndOfFrame();
			}
			AfterShow();
		}

		public override void Hide() {
			AfterHide();
			if (_gui != null) {
				StartCoroutine(_gui.HideRoutine());
			}
			AfterHide();
		}

		public override IEnumerator HideRoutine() {
			BeforeHide();
			if (_gui != null) {
				StartCoroutine(_gui.HideRoutine());
			}
			float currTime = 0;
			float endTime = _boardAnimData.HideTime;
			// Only the buttons fade here; the background stays opaque until AfterHide sets its
			// alpha to 0.
			while (currTime < endTime) {
				currTime += Time.deltaTime;
				float normaleTime = currTime / endTime;
				float alpha = 1 - normaleTime;
				foreach (BaseSymbolButton button in _symbolButtons) {
					button.SetAlpha(alpha);
				}
				yield return new WaitForEndOfFrame();
			}
			AfterHide();
		}

		public override void SetupButtons() {
			// One-based position passed to getTypeSymbol; it advances only for buttons of type B,
			// so a skipped button does not use up a number.
			int symbolNumber = 1;
			foreach (BaseSymbolButton button in _symbolButtons) {
				SymbolButtonB btnB = button as SymbolButtonB;
				if (btnB == null) {
					Debug.LogError("Symbol button is not of type B");
					continue;
				}

				if (GameData.Instance.listlockedLevelInfo[_minigameId - 1] == GameData.TYPE_LEVEL.DEMO_FB_TWITTER_SYMBOLS) {
					if (GameData.Instance.listLockedSocialSymbol[_minigameId - 1].getTypeSymbol(symbolNumber) == LockedSocialSymbol.TYPE_SOCIAL_SYMBOL.OPEN) {
						btnB.SetLock(false);								
					} else {
						btnB.SetLock(true);
					}
				}else {
					btnB.SetLock(false);
				}
				// Stars come from the player profile by minigame and symbol id, whatever the lock
				// state.
				btnB.SetStars(GameProfile.Instance.GetStarsAmount(_minigameId, btnB.SymbolId));

				symbolNumber++;
			}
		}

		public override IEnumerator PlaySelectedSymbolButtonAnimation(string symbolId) {
			yield return 0;
		}

		protected override void BeforeShow() {
			ResetButtons();
			SetupButtons();
		}

		protected override void AfterShow() {
			Color bgColor = _bg.color;
			bgColor.a = 1.0f;
			_bg.color = bgColor;
			IsShown = true;
			// A new jumping coroutine starts on every show; an older one still waiting is stopped
			// first, so only one loop runs.
			if (_jumpingLettersProcess != null) {
				StopCoroutine(_jumpingLettersProcess);
			}
			_jumpingLettersProcess = StartCoroutine(JumpingLettersProcess());
		}

		protected override void BeforeHide() { 
		}

		protected override void AfterHide() {
			HideButtons();
			Color bgColor = _bg.color;
			bgColor.a = 0.0f;
			_bg.color = bgColor;
			IsShown = false;
		}

		private IEnumerator JumpingLettersProcess() {
			
			while (true) {
				// IsShown is checked both before and after the delay, so a hide during the wait
				// ends the loop without a jump.
				if (!IsShown) {
					yield break;
				}
				yield return new WaitForSeconds(_jumpingLetterData.Delay);
				if (!IsShown) {
					yield break;
				}
				var letterToJump = GetLetterToJump();
				// Null only when the pool was already empty at the pick or the chosen button is
				// not a SymbolButtonB, since the pool refills as soon as it runs out.
				if (letterToJump == null) {
					yield break;
				}
				// Waiting on the jump keeps jumps one at a time; the next delay starts only after
				// the letter has landed.
				yield return StartCoroutine(JumpLetter(letterToJump));
			}
		}

		private SymbolButtonB GetLetterToJump() {
			if (_notJumpedButtons.Count == 0) {
				return null;
			}
			// Picks without repeats within a round: with three buttons, each jumps once in random
			// order, then the pool is refilled with all three, so the same button may jump twice
			// in a row across rounds.
			var index = Random.Range(0, _notJumpedButtons.Count);
			var button = _notJumpedButtons[index];
			_notJumpedButtons.Remove(button);
			if (_notJumpedButtons.Count == 0) {
				if (GameData.Instance.listlockedLevelInfo[_minigameId - 1] == GameData.TYPE_LEVEL.DEMO_FB_TWITTER_SYMBOLS) {
					_notJumpedButtons.AddRange(listOpenButtons);
				} else {
					_notJumpedButtons.AddRange(_symbolButtons);
				}
			}  
			
			return button as SymbolButtonB;
		}

		private IEnumerator JumpLetter(SymbolButtonB letter) {
			// Raised by 100 so the jumping letter draws above its neighbours, and lowered by the
			// same amount once it lands.
			letter.AddToSortingOrder(100);
			var letterTransform = letter.transform;
			var startPos = letterTransform.localPosition;
			var currPos = letterTransform.localPosition;
			float currTime = 0;
			float endTime = _jumpingLetterData.JumpTime;
			while (currTime < endTime) {
				currTime += Time.deltaTime;
				var normaltime = currTime / endTime;
				// Only y moves, by curve value times amplitude; a curve value of 0.5 with
				// amplitude 1.5 lifts the letter 0.75 units above its start.
				currPos.y = startPos.y + _jumpingLetterData.Curve.Evaluate(normaltime) * _jumpingLetterData.JumpAmplitude;
				letterTransform.localPosition = currPos;
				yield return new WaitForEndOfFrame();
			}
			// Snaps back to the exact start, since the last frame samples the curve past time 1.
			letterTransform.localPosition = startPos;
			letter.AddToSortingOrder(-100);
		}

		/// <summary>
		/// Inspector settings for the jump: Delay is the seconds between jumps, JumpTime the length
		/// of one jump, and the curve is sampled over normalized time from 0 to 1.
		/// </summary>
		[System.Serializable]
		private class JumpingLetterData {

			[Tooltip("Curve must be normalized!")]
			[SerializeField]
			private AnimationCurve _curve;

			[SerializeField]
			private float _delay = 5;

			[SerializeField]
			private float _jumpTime = 0.8f;

			[SerializeField]
			private float _jumpAmplitude = 1.5f;

			public float Delay {
				get { return _delay; }
			}

			public float JumpTime {
				get { return _jumpTime; }
			}

			public float JumpAmplitude {
				get { return _jumpAmplitude; }
			}

			public AnimationCurve Curve {
				get { return _curve; }
				set { _curve = value; }
			}

		}
	}
}
