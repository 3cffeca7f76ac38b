/*
 * Symbol button that records its child renderers' alphas and its root transform when it wakes and
 * fades relative to them. Its Reset also restores the recorded alpha, and its done state shows a
 * name object and repositions an optional symbol image.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Minigames.SymbolsBoard.SymbolButton
{
    public class SymbolButtonC : BaseSymbolButton
    {

        [SerializeField]
        private GameObject LetterName;

        [SerializeField]
        private SymbolImageC SymbolImage;

        private List<SpriteRenderer> _allRenderers;
        private Dictionary<SpriteRenderer, float> _baseAlphas = new Dictionary<SpriteRenderer, float>();

        private Vector3 _baseScale;
        /// <summary>
        /// Stored as a Vector2, so Reset puts the world z at 0.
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
        /// SetAlpha(1f) returns each renderer to its recorded alpha, not to fully opaque, so a
        /// renderer that started at 0.5 ends at 0.5.
        /// </summary>
        public override void Reset()
        {
            transform.localScale = _baseScale;
            transform.position = _basePosition;
            SetAlpha(1f);
        }

        /// <summary>
        /// Example: a recorded alpha of 0.8 and a = 0.5 give 0.4.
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

        /// <summary>
        /// LetterName is visible only when done; SymbolImage is optional and skipped when
        /// unassigned.
        /// </summary>
        public void SetDoneState(bool isDone)
        {
            LetterName.SetActive(isDone);
            if (SymbolImage != null)
            {
                SymbolImage.setImage(isDone);
            }
        }

        public void SetLock(bool locked)
        {
            _isLock.SetActive(locked);
        }
    }
}
