/*
 * Controls a board of SymbolButtonA buttons. Before showing, it resets and configures each
 * button's colour, animation data, shadow, lock and done state; it then shows them at once or
 * fades them in, and hides them at once or fades them out together with the flying bonuses. While
 * IsShown is true a coroutine keeps spawning flying bonuses at random intervals, and they are
 * tracked in _flyingBonuses so hiding can fade and destroy them. A selected button is spared from
 * the fade-out and runs its own rotate, move, scale and fade animation, after which it is
 * deactivated and reset.
 */
using Assets.Scripts.Minigames.SymbolBonus;
using Assets.Scripts.Minigames.SymbolsBoard.SymbolButton;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Minigames.SymbolsBoard
{
    public class SymbolsBoardA : BaseSymbolsBoard
    {
        /// <summary>
        /// Parent transform for every spawned flying bonus.
        /// </summary>
        [SerializeField]
        private Transform _flyingBonusesRoot;
        [SerializeField]
        private FlyingBonusData _flyingBonusData;
        [SerializeField]
        private SymbolButtonsData _symbolButtonsData;
        [SerializeField]
        private SymbolButtonColorsManager _symbolButtonColorsManager;
        [SerializeField]
        private SelectedButtonAnimationData _selectedButtonAnimationData;

        /// <summary>
        /// Bonuses spawned while shown; entries compare equal to null once Unity destroys their
        /// objects, and CreateFlyingBonuses prunes those.
        /// </summary>
        private List<FlyingBonus> _flyingBonuses = new List<FlyingBonus>();

        /// <summary>
        /// Order matters: BeforeShow resets and configures the buttons before they are made
        /// visible, and AfterShow sets IsShown before starting the bonus loop.
        /// </summary>
        public override void ShowImmediatelly()
        {
            BeforeShow();
            if (_gui != null)
            {
                _gui.ShowImmediatelly();
            }
            ShowButtons();
            AfterShow();
        }

        public override void HideImmediatelly()
        {
            BeforeHide();
            if (_gui != null)
            {
                _gui.HideImmediatelly();
            }
            HideButtons();
            AfterHide();
        }

        /// <summary>
        /// All buttons are activated at alpha 0 and faded in over ShowTime; the GUI routine is
        /// started alongside and not awaited.
        /// </summary>
        public override IEnumerator ShowRoutine()
        {
            BeforeShow();
            if (_gui != null)
            {
                StartCoroutine(_gui.ShowRoutine());
            }

            foreach (BaseSymbolButton button in _symbolButtons)
            {
                button.gameObject.SetActive(true);
                button.SetAlpha(0f);
            }

            float currTime = 0f;
            float endTime = _boardAnimData.ShowTime;

            // Each frame adds deltaTime, so with ShowTime 0.5 the buttons are at alpha 0.5 after
            // 0.25 s.
            while (currTime < endTime)
            {
                currTime += Time.deltaTime;
                float normaleTime = currTime / endTime;

                foreach (BaseSymbolButton button in _symbolButtons)
                {
                    button.SetAlpha(normaleTime);
                }

                yield return new WaitForEndOfFrame();
            }

            AfterShow();
        }

        /// <summary>
        /// Hides without a fade: AfterHide hides the buttons, destroys the flying bonuses and
        /// clears IsShown, while the GUI's hide routine is started as a coroutine and not awaited.
        /// </summary>
        public override void Hide()
        {
            AfterHide();
            if (_gui != null)
            {
                StartCoroutine(_gui.HideRoutine());
            }
            AfterHide();
        }

        /// <summary>
        /// Fades buttons and flying bonuses from 1 to 0 over HideTime, then runs AfterHide to hide
        /// and clean up.
        /// </summary>
        public override IEnumerator HideRoutine()
        {
            BeforeHide();
            if (_gui != null)
            {
                StartCoroutine(_gui.HideRoutine());
            }

            float currTime = 0f;
            float endTime = _boardAnimData.HideTime;

            while (currTime < endTime)
            {
                currTime += Time.deltaTime;
                float normaleTime = currTime / endTime;
                // With HideTime 1, a is 0.75 after 0.25 s.
                float a = 1f - normaleTime;

                foreach (BaseSymbolButton button in _symbolButtons)
                {
                    // The button matching _symbolButtonNotToHide keeps its alpha because
                    // PlaySelectedSymbolButtonAnimation fades it on its own path.
                    if (button.SymbolId != _symbolButtonNotToHide)
                    {
                        button.SetAlpha(a);
                    }
                }

                SetFlyingBonusesAlpha(1f - normaleTime);

                yield return new WaitForEndOfFrame();
            }

            AfterHide();
        }

        /// <summary>
        /// One random amplitude time is shared by all buttons, while amplitude and shadow offset
        /// are drawn per button. index picks the colour by position, and indexSymb is the 1-based
        /// slot for the lock lookup; neither advances for a button that is not type A, because
        /// continue skips both increments.
        /// </summary>
        public override void SetupButtons()
        {
            float symbolAnimationTime = UnityEngine.Random.Range(_symbolButtonsData.MinAmplitudeTime, _symbolButtonsData.MaxAmplitudeTime);

            int index = 0;
            int indexSymb = 1;
            foreach (BaseSymbolButton button in _symbolButtons)
            {
                SymbolButtonA buttonTypeA = button as SymbolButtonA;
                if (buttonTypeA == null)
                {
                    Debug.LogError("Symbol button is not of type A");
                    continue;
                }
                // Post-increment, so the first type A button gets colour 0; buttons past the end
                // of the colour list get white.
                buttonTypeA.SetColor(_symbolButtonColorsManager.GetColorByIndex(index++));

                SymbolButtonA.AnimationData animData = new SymbolButtonA.AnimationData()
                {
                    Amplitude = UnityEngine.Random.Range(_symbolButtonsData.MinAmplitude, _symbolButtonsData.MaxAmplitude),
                    AmplitudeTime = symbolAnimationTime,
                    AmplitudeForShadowScale0 = _symbolButtonsData.AmplitudeForShadowScale0
                };
                buttonTypeA.SetAnimationData(animData);

                Vector2 shadowOffset = new Vector2()
                {
                    x = UnityEngine.Random.Range(_symbolButtonsData.MinShadowOffsetX, _symbolButtonsData.MaxShadowOffsetX),
                    y = UnityEngine.Random.Range(_symbolButtonsData.MinShadowOffsetY, _symbolButtonsData.MaxShadowOffsetY)
                };
                buttonTypeA.SetShadowOffset(shadowOffset);
                // The level lists are read at _minigameId - 1, so minigame id 1 reads entry 0;
                // only levels of this type can lock buttons, and each button stays unlocked only
                // if its slot is OPEN.
                if (GameData.Instance.listlockedLevelInfo[_minigameId - 1] == GameData.TYPE_LEVEL.DEMO_FB_TWITTER_SYMBOLS)
                {                    
                    if (GameData.Instance.listLockedSocialSymbol[_minigameId - 1].getTypeSymbol(indexSymb) == LockedSocialSymbol.TYPE_SOCIAL_SYMBOL.OPEN)
                    {
                        buttonTypeA.SetLock(false);
                    }
                    else
                    {
                        buttonTypeA.SetLock(true);
                    }
                }
                else
                {
                    buttonTypeA.SetLock(false);
                }

                // Done buttons are later skipped by StartButtonsAnimation.
                if (Profile.GameProfile.Instance.IsSymbolDone(_minigameId, buttonTypeA.SymbolId))
                {
                    buttonTypeA.SetDone();
                }

                indexSymb++;
            }
        }

        /// <summary>
        /// Two timed phases: first rotate from the current rotation to RotationAngle about z over
        /// RotationTime, then rotate back to 0 while moving to MoveToPos, scaling to ScaleTo and
        /// fading out over MoveTime. An unknown symbol id logs an error and ends the routine at
        /// once.
        /// </summary>
        public override IEnumerator PlaySelectedSymbolButtonAnimation(string symbolId)
        {
            BaseSymbolButton symbolButton = _symbolButtons.Find(x => x.SymbolId == symbolId);
            if (symbolButton == null)
            {
                Debug.LogError($"Can not find button for symbol {symbolId}");
                yield break;
            }

            float currTime = 0f;
            float endTime = _selectedButtonAnimationData.RotationTime;

            Quaternion quatFrom = symbolButton.transform.rotation;
            Quaternion quatTo = Quaternion.Euler(0f, 0f, _selectedButtonAnimationData.RotationAngle);
            float normaleTime;

            while (currTime < endTime)
            {
                currTime += Time.deltaTime;
                normaleTime = currTime / endTime;

                // Quaternion.Lerp clamps t to 0..1, so the last frame's overshoot of currTime
                // still lands exactly on quatTo.
                symbolButton.transform.rotation = Quaternion.Lerp(quatFrom, quatTo, normaleTime);

                yield return new WaitForEndOfFrame();
            }

            currTime = 0f;
            endTime = _selectedButtonAnimationData.MoveTime;
            // Phase two starts from wherever phase one left the transform.
            quatFrom = symbolButton.transform.rotation;
            quatTo = Quaternion.Euler(0f, 0f, 0f);
            Vector2 posTo = _selectedButtonAnimationData.MoveToPos;
            Vector2 posFrom = symbolButton.transform.localPosition;
            Vector2 scaleFrom = (Vector2)symbolButton.transform.localScale;
            Vector2 scaleTo = new Vector2(_selectedButtonAnimationData.ScaleTo, _selectedButtonAnimationData.ScaleTo);

            while (currTime < endTime)
            {
                currTime += Time.deltaTime;
                normaleTime = currTime / endTime;

                symbolButton.transform.rotation = Quaternion.Lerp(quatFrom, quatTo, normaleTime);
                symbolButton.transform.localPosition = Vector2.Lerp(posFrom, posTo, normaleTime);
                symbolButton.transform.localScale = Vector2.Lerp(scaleFrom, scaleTo, normaleTime);
                symbolButton.SetAlpha(1f - normaleTime);

                yield return new WaitForEndOfFrame();
            }

            // Clearing this lets the next fade-out include the button again.
            _symbolButtonNotToHide = null;
            // Deactivated before Reset so the restored position and scale are never drawn.
            symbolButton.gameObject.SetActive(false);
            symbolButton.Reset();
        }

        /// <summary>
        /// ResetButtons runs first so the values SetupButtons applies are not overwritten.
        /// </summary>
        protected override void BeforeShow()
        {
            ResetButtons();
            SetupButtons();
        }

        protected override void AfterShow()
        {
            // Must be true before FlyingBonusesProcess starts, since that loop exits as soon as it
            // sees IsShown false.
            IsShown = true;
            StartButtonsAnimation();
            StartCoroutine(FlyingBonusesProcess());
        }

        protected override void BeforeHide()
        {
        }

        /// <summary>
        /// Clearing IsShown makes the running bonus loop stop at its next check.
        /// </summary>
        protected override void AfterHide()
        {
            HideButtons();
            RemoveFlyingBonuses();
            IsShown = false;
        }

        /// <summary>
        /// IsShown is checked before the wait, after it and after each spawn, so a hide during the
        /// random delay stops the loop without spawning. With the default delays a bonus appears
        /// every 0.5 to 5 s.
        /// </summary>
        private IEnumerator FlyingBonusesProcess()
        {
            while (true)
            {
                if (!IsShown)
                {
                    yield break;
                }

                float delay = UnityEngine.Random.Range(_flyingBonusData.MinDelay, _flyingBonusData.MaxDelay);
                yield return new WaitForSeconds(delay);

                if (!IsShown)
                {
                    yield break;
                }

                CreateFlyingBonuses();

                if (!IsShown)
                {
                    yield break;
                }
            }
        }

        /// <summary>
        /// Each bonus starts at LeftX and ends at RightX at the same random height, with random x
        /// and y speed, angle and angle speed.
        /// </summary>
        private void CreateFlyingBonuses()
        {
            FlyingBonus flyingBonus = BonusFactory.Instanse.CreateFlyingBonus();
            flyingBonus.transform.SetParent(_flyingBonusesRoot);

            float randomY = UnityEngine.Random.Range(_flyingBonusData.MinY, _flyingBonusData.MaxY);
            Vector2 leftPos = new Vector2(_flyingBonusData.LeftX, randomY);
            Vector2 rightPos = new Vector2(_flyingBonusData.RightX, randomY);

            float randomXSpeed = UnityEngine.Random.Range(_flyingBonusData.MinMoveXSpeed, _flyingBonusData.MaxMoveXSpeed);
            float randomYSpeed = UnityEngine.Random.Range(_flyingBonusData.MinMoveYSpeed, _flyingBonusData.MaxMoveYSpeed);
            float randomAngle = UnityEngine.Random.Range(_flyingBonusData.MinAngle, _flyingBonusData.MaxAngle);
            float randomAngleSpeed = UnityEngine.Random.Range(_flyingBonusData.MinAngleSpeed, _flyingBonusData.MaxAngleSpeed);

            FlyingBonus.MoveData moveData = new FlyingBonus.MoveData()
            {
                StartPosition = leftPos,
                EndPosition = rightPos,
                MoveXSpeed = randomXSpeed,
                MoveYSpeed = randomYSpeed,
                Angle = randomAngle,
                AngleSpeed = randomAngleSpeed
            };
            flyingBonus.Setup(moveData);
            flyingBonus.Fly();

            // Drops bonuses already destroyed; i-- rechecks the index after RemoveAt shifts the
            // next entry into it.
            for (int i = 0; i < _flyingBonuses.Count; i++)
            {
                if (_flyingBonuses[i] == null)
                {
                    _flyingBonuses.RemoveAt(i);
                    i--;
                }
            }

            _flyingBonuses.Add(flyingBonus);
        }

        /// <summary>
        /// Destroys the live bonuses, skips ones already destroyed, then empties the list.
        /// </summary>
        private void RemoveFlyingBonuses()
        {
            foreach (FlyingBonus flyingBonus in _flyingBonuses)
            {
                if (flyingBonus != null)
                {
                    Destroy(flyingBonus.gameObject);
                }
            }
            _flyingBonuses.Clear();
        }

        private void SetFlyingBonusesAlpha(float a)
        {
            foreach (FlyingBonus flyingBonus in _flyingBonuses)
            {
                if (flyingBonus != null)
                {
                    flyingBonus.SetAlpha(a);
                }
            }
        }

        /// <summary>
        /// Animates only type A buttons that are not done; any other button type logs an error and
        /// is skipped.
        /// </summary>
        private void StartButtonsAnimation()
        {
            foreach (BaseSymbolButton button in _symbolButtons)
            {
                SymbolButtonA buttonTypeA = button as SymbolButtonA;
                if (buttonTypeA == null)
                {
                    Debug.LogError("Symbol button is not of type A");
                    continue;
                }

                if (!buttonTypeA.IsDone)
                {
                    buttonTypeA.Animate();
                }
            }
        }

        /// <summary>
        /// Inspector ranges for flying bonuses; defaults spawn every 0.5 to 5 s, fly from x = -10
        /// to 10 at a height between -3 and 3, with x speed 2 to 4, y speed 3 to 5, and angle and
        /// angle speed 10 to 30.
        /// </summary>
        [Serializable]
        private class FlyingBonusData
        {
            [SerializeField]
            private float _minDelay = 0.5f;
            [SerializeField]
            private float _maxDelay = 5;
            [SerializeField]
            private float _leftX = -10;
            [SerializeField]
            private float _rightX = 10;
            [SerializeField]
            private float _minY = -3;
            [SerializeField]
            private float _maxY = 3;
            [SerializeField]
            private float _minMoveXSpeed = 2;
            [SerializeField]
            private float _maxMoveXSpeed = 4;
            [SerializeField]
            private float _minMoveYSpeed = 3;
            [SerializeField]
            private float _maxMoveYSpeed = 5;
            [SerializeField]
            private float _minAngle = 10;
            [SerializeField]
            private float _maxAngle = 30;
            [SerializeField]
            private float _minAngleSpeed = 10;
            [SerializeField]
            private float _maxAngleSpeed = 30;

            public float MinDelay
            {
                get
                {
                    return _minDelay;
                }
            }
            public float MaxDelay
            {
                get
                {
                    return _maxDelay;
                }
            }
            public float LeftX
            {
                get
                {
                    return _leftX;
                }
            }
            public float RightX
            {
                get
                {
                    return _rightX;
                }
            }
            public float MinY
            {
                get
                {
                    return _minY;
                }
            }
            public float MaxY
            {
                get
                {
                    return _maxY;
                }
            }
            public float MinMoveXSpeed
            {
                get
                {
                    return _minMoveXSpeed;
                }
            }
            public float MaxMoveXSpeed
            {
                get
                {
                    return _maxMoveXSpeed;
                }
            }
            public float MinMoveYSpeed
            {
                get
                {
                    return _minMoveYSpeed;
                }
            }
            public float MaxMoveYSpeed
            {
                get
                {
                    return _maxMoveYSpeed;
                }
            }
            public float MinAngle
            {
                get
                {
                    return _minAngle;
                }
            }
            public float MaxAngle
            {
                get
                {
                    return _maxAngle;
                }
            }
            public float MinAngleSpeed
            {
                get
                {
                    return _minAngleSpeed;
                }
            }
            public float MaxAngleSpeed
            {
                get
                {
                    return _maxAngleSpeed;
                }
            }
        }
        /// <summary>
        /// Inspector ranges for button setup; defaults give a shadow offset of 0.25 to 0.75 in x
        /// and -0.75 to -0.25 in y, an amplitude of 0.25 to 2 and an amplitude time of 1 to 2.
        /// </summary>
        [Serializable]
        private class SymbolButtonsData
        {
            [SerializeField]
            private float _minShadowOffsetX = 0.25f;
            [SerializeField]
            private float _maxShadowOffsetX = 0.75f;
            [SerializeField]
            private float _minShadowOffsetY = -0.75f;
            [SerializeField]
            private float _maxShadowOffsetY = -0.25f;
            [SerializeField]
            private float _minAmplitude = 0.25f;
            [SerializeField]
            private float _maxAmplitude = 2f;
            [SerializeField]
            private float _minAmplitudeTime = 1f;
            [SerializeField]
            private float _maxAmplitudeTime = 2f;
            [SerializeField]
            private float _amplitudeForShadowScale0 = 10f;

            public float MinShadowOffsetX
            {
                get
                {
                    return _minShadowOffsetX;
                }
            }
            public float MaxShadowOffsetX
            {
                get
                {
                    return _maxShadowOffsetX;
                }
            }
            public float MinShadowOffsetY
            {
                get
                {
                    return _minShadowOffsetY;
                }
            }
            public float MaxShadowOffsetY
            {
                get
                {
                    return _maxShadowOffsetY;
                }
            }
            public float MinAmplitude
            {
                get
                {
                    return _minAmplitude;
                }
            }
            public float MaxAmplitude
            {
                get
                {
                    return _maxAmplitude;
                }
            }
            public float MinAmplitudeTime
            {
                get
                {
                    return _minAmplitudeTime;
                }
            }
            public float MaxAmplitudeTime
            {
                get
                {
                    return _maxAmplitudeTime;
                }
            }
            public float AmplitudeForShadowScale0
            {
                get
                {
                    return _amplitudeForShadowScale0;
                }
            }
        }
        /// <summary>
        /// Defaults rotate to 45 degrees in 0.5 s, then move to the local origin while scaling to
        /// 1.5 over 1 s.
        /// </summary>
        [Serializable]
        private class SelectedButtonAnimationData
        {
            [SerializeField]
            private float _rotationAngle = 45f;
            [SerializeField]
            private float _rotationTime = 0.5f;
            [SerializeField]
            private Vector2 _moveToPos = Vector2.zero;
            [SerializeField]
            private float _moveTime = 1f;
            [SerializeField]
            private float _scaleTo = 1.5f;

            public float RotationAngle
            {
                get
                {
                    return _rotationAngle;
                }
            }
            public float RotationTime
            {
                get
                {
                    return _rotationTime;
                }
            }
            public Vector2 MoveToPos
            {
                get
                {
                    return _moveToPos;
                }
            }
            public float MoveTime
            {
                get
                {
                    return _moveTime;
                }
            }
            public float ScaleTo
            {
                get
                {
                    return _scaleTo;
                }
            }
        }
    }
}
