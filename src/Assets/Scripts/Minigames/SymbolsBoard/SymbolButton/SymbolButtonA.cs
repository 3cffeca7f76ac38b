/*
 * Keeps a symbol button's colored part bobbing up and down while its shadow shrinks as it rises,
 * and lets the button fade, recolor and show a done checkmark. Awake caches each active child
 * sprite renderer with its starting alpha, plus the starting scale and world position, which Reset
 * and SetAlpha rely on. SetAnimationData must run before Animate, because Animate reads _animData
 * to derive a speed. From then on, Update moves the colored transform every frame until Reset
 * stops it.
 */
using System.Collections.Generic;
using Goodies.ExtensionMethods;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Assets.Scripts.Minigames.SymbolsBoard.SymbolButton
{
    public class SymbolButtonA : BaseSymbolButton
    {
        [SerializeField] private Transform _coloredTransform;
        [SerializeField] private Transform _shadowTransform;
        [SerializeField] private List<SpriteRenderer> _spritesToColor;

        private List<SpriteRenderer> _allRenderers = new List<SpriteRenderer>();
        
        /// <summary>
        /// Starting alpha per renderer, so SetAlpha scales it instead of overwriting it: a base
        /// alpha of 0.5 with SetAlpha(0.4) gives 0.2.
        /// </summary>
        private Dictionary<SpriteRenderer, float> _baseAlphas = new Dictionary<SpriteRenderer, float>();
        
        [SerializeField] private GameObject _isDoneCheckmark;

        private Vector3 _baseScale;
        private Vector3 _basePos;
        
        private bool _isAnimating;
        private AnimationData _animData;

        private float _animDelta;
        private Vector2 _currColoredPos;
        /// <summary>
        /// +1 while rising, -1 while falling; UpdateAnimation flips it at each end.
        /// </summary>
        private int _moveDirection;

        private float _currShadowScale;
        /// <summary>
        /// Shadow local offset; Reset reapplies it and SetShadowOffset replaces it.
        /// </summary>
        private Vector2 _shadowOffset = new Vector2(0.5f, -0.5f);
        
        public bool IsDone { get; private set; }

        protected override void Awake()
        {
            base.Awake();
            
            // GetComponentsInChildren skips inactive objects by default, so renderers on children
            // inactive at this point are never cached or faded by SetAlpha.
            _allRenderers = new List<SpriteRenderer>(GetComponentsInChildren<SpriteRenderer>());

            foreach (var spriteRenderer in _allRenderers)
            {
                _baseAlphas.Add(spriteRenderer, spriteRenderer.color.a);
            }
            
            _baseScale = transform.localScale;
            // World position, which Reset restores.
            _basePos = transform.position;

            _isDoneCheckmark.SetActive(false);
        }

        private void Update()
        {
            if (_isAnimating)
            {
                UpdateAnimation();
            }
        }

        /// <summary>
        /// Stops the bob, puts the colored part back at rest, and SetAlpha(1f) brings every cached
        /// renderer back to its own starting alpha.
        /// </summary>
        public override void Reset()
        {
            transform.localScale = _baseScale;
            transform.position = _basePos;
            
            _isAnimating = false;
            _currColoredPos = Vector2.zero;
            _coloredTransform.localPosition = _currColoredPos;
            
            _shadowTransform.localPosition = _shadowOffset;
            SetAlpha(1f);
            
            _isDoneCheckmark.SetActive(false);
        }

        public override void SetAlpha(float a)
        {
            foreach (var spriteRenderer in _allRenderers)
            {
                var c = spriteRenderer.color;
                
                if (_baseAlphas.ContainsKey(spriteRenderer))
                {
                    c.a = _baseAlphas[spriteRenderer] * a;
                }                
                else
                {
                    c.a = a;
                }
                
                spriteRenderer.color = c;
            }
        }

        public void SetDone()
        {
            IsDone = true;
            _isDoneCheckmark.SetActive(true);
        }

        /// <summary>
        /// Also writes IsDone, so a locked button reads as done, and unlocking clears IsDone even
        /// after SetDone.
        /// </summary>
        public void SetLock(bool locked)
        {
            IsDone = locked;
            _isLock.SetActive(locked);
        }

        public void SetAnimationData(AnimationData animationData)
        {
            _animData = animationData;
        }

        public void SetShadowOffset(Vector2 offset)
        {
            _shadowOffset = offset;
            _shadowTransform.localPosition = _shadowOffset;
        }

        public void Animate()
        {
            // Speed in units per second that covers the amplitude once per AmplitudeTime; the
            // defaults 2 and 1 give 2 units per second, so one full up-and-down cycle takes 2
            // seconds.
            _animDelta = _animData.Amplitude / _animData.AmplitudeTime;
            _moveDirection = 1;
            _isAnimating = true;
        }

        /// <summary>
        /// Only the renderers listed in _spritesToColor change, and the color's alpha replaces
        /// theirs until the next SetAlpha.
        /// </summary>
        public void SetColor(Color c)
        {
            foreach (var spriteRenderer in _spritesToColor)
            {
                spriteRenderer.color = c;
            }
        }
        
        private void UpdateAnimation()
        {
            _currColoredPos.y += _moveDirection * _animDelta * Time.deltaTime;
            
            // An overshoot is clamped: at 2 units per second, y 1.97 plus a 0.02 second frame
            // gives 2.01, set to 2 and reversed.
            if (_moveDirection > 0 && _currColoredPos.y >= _animData.Amplitude)
            {
                _currColoredPos.y = _animData.Amplitude;
                _moveDirection = -1;
            } 
            else if (_moveDirection < 0 && _currColoredPos.y <= 0f)
            {
                _currColoredPos.y = 0f;
                _moveDirection = 1;
            }
            
            _coloredTransform.localPosition = _currColoredPos;
            
            // Shadow shrinks linearly with height; with the defaults, y = 2 gives 1 - 2/10 = 0.8,
            // and it would reach 0 only at y = 10.
            _currShadowScale = 1f - _currColoredPos.y / _animData.AmplitudeForShadowScale0;
            _shadowTransform.SetXYScale(_currShadowScale, _currShadowScale);
        }
        
        /// <summary>
        /// Serializable so the inspector can edit these values on the button.
        /// </summary>
        [System.Serializable]
        public class AnimationData
        {
            [SerializeField] private float _amplitude = 2f;
            [SerializeField] private float _amplitudeTime = 1f;
            [SerializeField] private float _amplitudeForShadowScale0 = 10f;

            public float Amplitude { get => _amplitude;
                set => _amplitude = value;
            }

            public float AmplitudeTime { get => _amplitudeTime;
                set => _amplitudeTime = value;
            }

            public float AmplitudeForShadowScale0 { get => _amplitudeForShadowScale0;
                set => _amplitudeForShadowScale0 = value;
            }
        }
    }
}
