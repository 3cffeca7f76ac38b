/*
 * Inspector-configured asset that maps list positions and symbol ids to colours, returning white
 * whenever no entry matches.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Minigames.SymbolsBoard.SymbolButton
{
    public class SymbolButtonColorsManager : ScriptableObject
    {
        [SerializeField]
        private List<ItemData> _items;

        /// <summary>
        /// An index outside 0 to Count-1, such as -1 or Count, gives white instead of throwing.
        /// </summary>
        public Color GetColorByIndex(int index)
        {
            if (index < 0 || index >= _items.Count)
            {
                return Color.white;
            }
            return _items[index].Color;
        }

        /// <summary>
        /// List.Find returns the first matching entry, so with duplicate ids only the earliest
        /// colour is used.
        /// </summary>
        public Color GetColorBySymbolId(string symbolId)
        {
            ItemData item = _items.Find(x => x.SymbolId == symbolId);
            return item == null ? Color.white : item.Color;
        }

        [Serializable]
        private class ItemData
        {
            [SerializeField]
            private string _symbolId = string.Empty;
            [SerializeField]
            private Color _color = Color.white;

            public string SymbolId { get { return _symbolId; } }
            public Color Color { get { return _color; } }
        }
    }
}
