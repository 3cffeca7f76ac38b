/*
 * A scene singleton that instantiates bonuses round-robin from two prefab lists, each with its own
 * cursor. With three prefabs, successive calls use indexes 0, 1, 2, 0, and so on. New instances
 * come back without a parent or position, so callers place them.
 */
namespace Assets.Scripts.Minigames.SymbolBonus
{
    using Goodies.Singletons;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class BonusFactory : SceneSingleton<BonusFactory>
    {
        [SerializeField]
        private List<GameObject> _bonusPrefabs;
        [SerializeField]
        private List<GameObject> _flyingBonusPrefabs;
        private int _lastBonusIndex;
        private int _lastFlyingBonusIndex;

        /// <summary>
        /// The cursor wraps to 0 after the last prefab. An empty list fails at the index on the
        /// first call.
        /// </summary>
        public Bonus CreateBonus()
        {
            GameObject bonusObject = UnityEngine.Object.Instantiate<GameObject>(this._bonusPrefabs[this._lastBonusIndex]);
            Bonus bonus = bonusObject.GetComponent<Bonus>();
            this._lastBonusIndex++;
            if (this._lastBonusIndex == this._bonusPrefabs.Count)
            {
                this._lastBonusIndex = 0;
            }
            return bonus;
        }

        public FlyingBonus CreateFlyingBonus()
        {
            GameObject flyingBonusObject = UnityEngine.Object.Instantiate<GameObject>(this._flyingBonusPrefabs[this._lastFlyingBonusIndex]);
            FlyingBonus flyingBonus = flyingBonusObject.GetComponent<FlyingBonus>();
            this._lastFlyingBonusIndex++;
            if (this._lastFlyingBonusIndex == this._flyingBonusPrefabs.Count)
            {
                this._lastFlyingBonusIndex = 0;
            }
            return flyingBonus;
        }
    }
}
