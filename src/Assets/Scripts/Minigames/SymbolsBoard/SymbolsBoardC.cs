/*
 * Controls a symbol-selection board whose buttons and background sprite fade in or appear at once,
 * with each button marked locked or open and done or not done. Every show path runs BeforeShow,
 * which resets the buttons and then sets them up, and ends in AfterShow, which makes the
 * background opaque and sets IsShown. The hide paths end in AfterHide, which hides the buttons,
 * clears the background and resets IsShown. Lock state comes from GameData at index _minigameId -
 * 1, and done state from the player profile.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using Assets.Scripts.Minigames.Profile;
using Assets.Scripts.Minigames.SymbolsBoard.SymbolButton;
using Assets.Scripts.Data;

namespace Assets.Scripts.Minigames.SymbolsBoard {

	public class SymbolsBoardC : BaseSymbolsBoard {

		[SerializeField]
		private SpriteRenderer _bg;

		public SymbolsBoardC() {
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
			// The last frame's alpha can exceed 1 when currTime overshoots endTime; AfterShow then
			// pins the background to exactly 1.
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
			// Only the buttons fade, while the background stays opaque until AfterHide clears it.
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
			// One-based position for getTypeSymbol; it advances only for type C buttons, so a
			// skipped button does not shift the numbering.
			int symbolNumber = 1;
			foreach (BaseSymbolButton button in _symbolButtons) {
				SymbolButtonC btnC = button as SymbolButtonC;
				if (btnC == null) {
					Debug.LogError("Symbol button is not of type C");
					continue;
				}
				
				if (GameData.Instance.listlockedLevelInfo[_minigameId - 1] == GameData.TYPE_LEVEL.DEMO_FB_TWITTER_SYMBOLS) {
					if (GameData.Instance.listLockedSocialSymbol[_minigameId - 1].getTypeSymbol(symbolNumber) == LockedSocialSymbol.TYPE_SOCIAL_SYMBOL.OPEN) {
						btnC.SetLock(false);
					} else {
						btnC.SetLock(true);
					}
				}else {
					btnC.SetLock(false);
				}
				// Done state is set whatever the lock state, from the profile by minigame and
				// symbol id.
				btnC.SetDoneState(GameProfile.Instance.IsSymbolDone(_minigameId, btnC.SymbolId));

				symbolNumber++;
			}
		}

		public override IEnumerator PlaySelectedSymbolButtonAnimation(string symbolId) {
			// This board has no selection animation, so the routine finishes without yielding a
			// value.
			yield break;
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
	}
}
