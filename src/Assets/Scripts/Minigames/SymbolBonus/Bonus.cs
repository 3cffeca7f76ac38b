/*
 * A collectible butterfly bonus attached to a symbol. InitialPos is its local offset from the
 * symbol. MoveToPlace animates it from that offset to the local origin, and
 * SetToInitialPlaceOnSymbol snaps it there and sets it idle. Collected flies it to a BonusBank in
 * world space, either in a straight line or along a quadratic Bezier curve through a middle point,
 * and notifies the bank on arrival. Ismoving is true for the length of that flight.
 */
namespace Assets.Scripts.Minigames.SymbolBonus
{
    using Assets.Scripts.Gui.MinigamesGui;
    using Goodies.Utils;
    using System.Collections;
    using UnityEngine;

    public class Bonus : MonoBehaviour
    {
        [SerializeField]
        private ButterflyControl _butterfly;
        [SerializeField]
        private string _sortingLayer;
        [SerializeField]
        private int _sortingOrder;
        private Vector2 _initialPos;
        /// <summary>
        /// Optional. Collected checks it for null before stopping the idle animation.
        /// </summary>
        private BonusAnimator _bonusAnimator;

        private void Awake()
        {
            this._bonusAnimator = base.GetComponent<BonusAnimator>();
        }

        /// <summary>
        /// Stops the random idle flapping first so it cannot override the fly animation. time is
        /// the flight length in seconds. When time is zero or less the loop is skipped and the
        /// bonus jumps straight to the bank.
        /// </summary>
        public IEnumerator Collected(BonusBank bonusBank, float time, Vector2? mediumPoint = null)
        {
            this.Ismoving = true;
            if (this._bonusAnimator != null)
            {
                this._bonusAnimator.StopBonusAnimation();
            }
            this._butterfly.DoFly();
            float currTime = 0f;
            Vector2 startPos = base.transform.position;
            Vector2 destPos = bonusBank.transform.position;
            bool useBezier = mediumPoint.HasValue;
            // The points array is only filled when a middle point is given; the straight-line path
            // never reads it.
            Vector2[] points = useBezier ? new Vector2[] { startPos, mediumPoint.Value, destPos } : new Vector2[3];
            while (currTime < time)
            {
                currTime += Time.deltaTime;
                float normalizedTime = currTime / time;
                if (useBezier)
                {
                    base.transform.position = Mathematics.Bezier2DPoint(normalizedTime, points);
                }
                else
                {
                    base.transform.position = Vector2.Lerp(startPos, destPos, normalizedTime);
                }
                yield return new WaitForEndOfFrame();
            }
            // The last frame can push normalizedTime past 1, so the position is snapped to the
            // bank before BonusCollected is called.
            base.transform.position = destPos;
            bonusBank.BonusCollected();
            this.Ismoving = false;
        }

        /// <summary>
        /// Returns the angle of InitialPos about the origin, in degrees, plus 90. For example,
        /// (1,0) gives 90 and (0,1) gives 180.
        /// </summary>
        private float GetRotationFromInitialPosition() => 
            ((Mathf.Atan2(this._initialPos.y, this._initialPos.x) * Mathf.Rad2Deg) + 90f);

        /// <summary>
        /// The curve maps elapsed fraction to lerp progress, which sets the easing from InitialPos
        /// to the origin. The final snap covers any overshoot on the last frame.
        /// </summary>
        public IEnumerator MoveToPlace(float time, AnimationCurve timingCurve)
        {
            base.transform.localRotation = Quaternion.Euler(0f, 0f, this.GetRotationFromInitialPosition());
            float currTime = 0f;
            while (currTime < time)
            {
                // Unity's overloaded null check is true once the object is destroyed, and then the
                // coroutine stops.
                if (this == null)
                {
                    yield break;
                }
                currTime += Time.deltaTime;
                float normalizedTime = currTime / time;
                base.transform.localPosition = Vector2.Lerp(this._initialPos, Vector2.zero, timingCurve.Evaluate(normalizedTime));
                yield return new WaitForEndOfFrame();
            }
            this.SetToInitialPlaceOnSymbol();
        }

        public void SetAlpha(float a)
        {
            this._butterfly.SetAlpha(a);
        }

        public void SetToInitialPlaceOnSymbol()
        {
            base.transform.localRotation = Quaternion.Euler(0f, 0f, this.GetRotationFromInitialPosition());
            base.transform.localPosition = Vector2.zero;
            this._butterfly.DoIdle();
        }

        public void SetToInitialPosition()
        {
            base.transform.localPosition = this._initialPos;
        }

        private void Start()
        {
            this._butterfly.SetSorting(this._sortingLayer, this._sortingOrder);
            this._butterfly.PaintToRandomColor();
        }

        public Vector2 InitialPos
        {
            get => 
                this._initialPos;
            set => 
                this._initialPos = value;
        }

        public bool Ismoving { get; private set; }
    }
}
