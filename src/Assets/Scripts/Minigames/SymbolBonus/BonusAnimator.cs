/*
 * Plays a random idle flap on a bonus. It waits a random time between minTimeWait and maxTimeWait
 * seconds, plays fly for animTime seconds, returns to idle, and repeats. The loop ends once
 * StopBonusAnimation sets the flag, which Bonus.Collected calls.
 */
namespace Assets.Scripts.Minigames.SymbolBonus
{
    using System;
    using System.Collections;
    using UnityEngine;

    internal class BonusAnimator : MonoBehaviour
    {
        [SerializeField]
        private ButterflyControl _butterfly;
        private bool isStopAnimRequested;
        [SerializeField]
        private float minTimeWait = 2f;
        [SerializeField]
        private float maxTimeWait = 5f;
        [SerializeField]
        private float animTime = 1.5f;

        private void Awake()
        {
        }

        public void StopBonusAnimation()
        {
            this.isStopAnimRequested = true;
        }

        private IEnumerator Start()
        {
            // The flag is only read at these checkpoints, so a stop takes effect at the next check
            // rather than at once.
            while (!this.isStopAnimRequested)
            {
                yield return new WaitForSeconds(UnityEngine.Random.Range(this.minTimeWait, this.maxTimeWait));
                // A stop can be requested during either wait; checking after each keeps a collected
                // bonus from being set back to fly or idle.
                if (this.isStopAnimRequested)
                {
                    yield break;
                }
                this._butterfly.DoFly();
                yield return new WaitForSeconds(this.animTime);
                if (this.isStopAnimRequested)
                {
                    yield break;
                }
                this._butterfly.DoIdle();
            }
        }
    }
}
