/*
 * Sprite-based symbol button that records each child renderer's starting alpha and the root's
 * scale and position when it wakes. It then fades all renderers relative to those alphas, restores
 * the transform on Reset, toggles a lock object, lights zero to three star objects and shifts draw
 * order. Awake must run before SetAlpha or AddToSortingOrder, because both walk the renderer list
 * it fills.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Minigames.SymbolsBoard.SymbolButton
{
    public class SymbolButtonB : BaseSymbolButton
    {
        [SerializeField]
        private GameObject _star1Active;
        [SerializeField]
        private GameObject _star2Active;
        [SerializeField]
        private GameObject _star3Active;

        /// <summary>
        /// Filled with includeInactive set to true, so renderers on objects that start inactive are
        /// still faded and reordered.
        /// </summary>
        private List<SpriteRenderer> _allRenderers;
        /// <summary>
        /// Alpha each renderer had at Awake; SetAlpha scales from these rather than from the
        /// current colour, so repeated fades do not compound.
        /// </summary>
        private Dictionary<SpriteRenderer, float> _baseAlphas = new Dictionary<SpriteRenderer, float>();
        private Vector3 _baseScale;
        /// <summary>
        /// Stored as a Vector2, so assigning it back in Reset sets the world z to 0.
        /// </summary>
        private Vector2 _basePosition;

        protected override void Awake()
        {
            base.Awake();

            _allRenderers = new List<SpriteRenderer>(GetComponentsInChildren<SpriteRenderer>(true));
            foreach (SpriteRenderer renderer in _allRenderers)
            {
                _baseAlphas.Add(renderer, renderer.color.a);
            }

            _baseScale = transform.localScale;
            _basePosition = transform.position;
        }

        /// <summary>
        /// Puts back only the scale and position captured in Awake; renderer colours keep whatever
        /// alpha was last set.
        /// </summary>
        public override void Reset()
        {
            transform.localScale = _baseScale;
            transform.position = _basePosition;
        }

        /// <summary>
        /// a is a factor on the recorded alpha: a renderer that started at 0.5 gets 0.2 for a =
        /// 0.4, and a = 1 restores its original value.
        /// </summary>
        public override void SetAlpha(float a)
        {
            Color color;
            foreach (SpriteRenderer renderer in _allRenderers)
            {
                color = renderer.color;

                if (_baseAlphas.ContainsKey(renderer))
                {
                    color.a = _baseAlphas[renderer] * a;
                }
                else
                {
                    color.a = a;
                }

                renderer.color = color;
            }
        }

        public void SetLock(bool locked)
        {
            _isLock.SetActive(locked);
        }

        /// <summary>
        /// Stars are lit cumulatively, e.g. 2 turns on the first two and off the third; any value
        /// outside 0 to 3 logs an error and leaves the stars as they were.
        /// </summary>
        public void SetStars(int starsAmount)
        {
            switch (starsAmount)
            {
                case 0:
                    _star1Active.SetActive(false);
                    _star2Active.SetActive(false);
                    _star3Active.SetActive(false);
                    break;
                case 1:
                    _star1Active.SetActive(true);
                    _star2Active.SetActive(false);
                    _star3Active.SetActive(false);
                    break;
                case 2:
                    _star1Active.SetActive(true);
                    _star2Active.SetActive(true);
                    _star3Active.SetActive(false);
                    break;
                case 3:
                    _star1Active.SetActive(true);
                    _star2Active.SetActive(true);
                    _star3Active.SetActive(true);
                    break;
                default:
                    Debug.LogError($"Wrong stars amount: {starsAmount}");
                    break;
            }
        }

        /// <summary>
        /// A negative delta draws the whole button further back, while the order of its own sprites
        /// relative to each other is kept.
        /// </summary>
        public void AddToSortingOrder(int delta)
        {
            foreach (SpriteRenderer renderer in _allRenderers)
            {
                renderer.sortingOrder += delta;
            }
        }
    }
}
