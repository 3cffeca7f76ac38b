/*
 * A butterfly that crosses the screen. Setup places it at StartPosition, picks a random sorting
 * order over or under the button and a random color, and stores the direction to EndPosition. Fly
 * starts it moving. After that, each frame swings its heading back and forth within plus or minus
 * Angle around that direction, moves it, and destroys it once its x reaches EndPosition.x. Setup
 * has to come before Fly; otherwise _moveDirection is zero and normalising gives no movement.
 */
namespace Assets.Scripts.Minigames.SymbolBonus
{
    using System;
    using UnityEngine;

    public class FlyingBonus : MonoBehaviour
    {
        [SerializeField]
        private ButterflyControl _butterfly;
        [SerializeField]
        private string _sortingLayer;
        [SerializeField]
        private MoveData _moveData;
        private bool _isFlying;
        private float _angle;
        private Quaternion _quaternion;
        private Vector3 _newDir;
        [SerializeField]
        private int _sortOrderUnderButton = 3;
        [SerializeField]
        private int _sortOrderOverButton = 5;
        private Vector3 _rotation = Vector3.zero;
        /// <summary>
        /// Either +1 or -1: the direction _angle is currently swinging.
        /// </summary>
        private int _angleDir = 1;
        private Vector3 _currDir = new Vector2(1f, 0f);
        private Vector2 _moveDirection = Vector2.zero;

        private void Update()
        {
            if (this.IsFlying)
            {
                this.UpdateFlying();
            }
        }

        private void UpdateFlying()
        {
            // _angle ping-pongs between -Angle and +Angle. For example, with Angle 20 and
            // AngleSpeed 40 it climbs from 0 to 20 in 0.5 s, then takes 1 s to fall to -20.
            this._angle += (this._moveData.AngleSpeed * Time.deltaTime) * this._angleDir;
            if ((this._angleDir > 0) && (this._angle >= this._moveData.Angle))
            {
                this._angle = this._moveData.Angle;
                this._angleDir = -1;
            }
            else if ((this._angleDir < 0) && (this._angle <= -this._moveData.Angle))
            {
                this._angle = -this._moveData.Angle;
                this._angleDir = 1;
            }
            // The sprite tilt is -90 plus the swing, in world terms. It does not depend on the
            // move direction.
            this._rotation.z = -90f + this._angle;
            this._quaternion.eulerAngles = this._rotation;
            base.transform.rotation = this._quaternion;
            // Rotates the base direction by _angle with the 2D rotation formula. For example,
            // (1,0) rotated by 90 degrees gives (0,1). The result is normalised so only its
            // direction counts.
            this._newDir.x = (this._moveDirection.x * Mathf.Cos(this._angle * Mathf.Deg2Rad)) - (this._moveDirection.y * Mathf.Sin(this._angle * Mathf.Deg2Rad));
            this._newDir.y = (this._moveDirection.x * Mathf.Sin(this._angle * Mathf.Deg2Rad)) + (this._moveDirection.y * Mathf.Cos(this._angle * Mathf.Deg2Rad));
            this._newDir.Normalize();
            this._currDir = this._newDir;
            // The x and y speeds scale separately, so the speed along the path changes with the
            // heading.
            this._currDir.x *= this._moveData.MoveXSpeed * Time.deltaTime;
            this._currDir.y *= this._moveData.MoveYSpeed * Time.deltaTime;
            base.transform.position += this._currDir;
            // Removal depends on x alone: the bonus is destroyed on the first frame its x reaches
            // EndPosition.x, whatever its y.
            if (base.transform.position.x >= this._moveData.EndPosition.x)
            {
                UnityEngine.Object.Destroy(base.gameObject);
            }
        }

        public void Fly()
        {
            this._isFlying = true;
            this._butterfly.DoFly();
        }

        public void Setup(MoveData moveData)
        {
            this._moveData = moveData;
            base.transform.position = this._moveData.StartPosition;
            // Each bonus has an even chance of drawing over or under the button.
            int sortingOrder = (UnityEngine.Random.value <= 0.5) ? this._sortOrderOverButton : this._sortOrderUnderButton;
            this._butterfly.SetSorting(this._sortingLayer, sortingOrder);
            this._butterfly.PaintToRandomColor();
            // This is an unnormalised base heading; UpdateFlying rotates and normalises it each
            // frame.
            this._moveDirection = this._moveData.EndPosition - this._moveData.StartPosition;
        }

        public void SetAlpha(float a)
        {
            this._butterfly.SetAlpha(a);
        }

        public bool IsFlying =>
            this._isFlying;

        /// <summary>
        /// Serializable path settings: positions in world units, speeds per second, Angle in
        /// degrees, and AngleSpeed in degrees per second.
        /// </summary>
        [Serializable]
        public class MoveData
        {
            [SerializeField]
            private Vector2 _startPosition;
            [SerializeField]
            private Vector2 _endPosition;
            [SerializeField]
            private float _moveXSpeed;
            [SerializeField]
            private float _moveYSpeed;
            [SerializeField]
            private float _angle;
            [SerializeField]
            private float _angleSpeed;

            public Vector2 EndPosition
            {
                get => 
                    this._endPosition;
                set => 
                    this._endPosition = value;
            }

            public Vector2 StartPosition
            {
                get => 
                    this._startPosition;
                set => 
                    this._startPosition = value;
            }

            public float MoveXSpeed
            {
                get => 
                    this._moveXSpeed;
                set => 
                    this._moveXSpeed = value;
            }

            public float MoveYSpeed
            {
                get => 
                    this._moveYSpeed;
                set => 
                    this._moveYSpeed = value;
            }

            public float Angle
            {
                get => 
                    this._angle;
                set => 
                    this._angle = value;
            }

            public float AngleSpeed
            {
                get => 
                    this._angleSpeed;
                set => 
                    this._angleSpeed = value;
            }
        }
    }
}
