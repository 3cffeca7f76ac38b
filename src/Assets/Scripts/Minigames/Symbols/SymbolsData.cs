/*
 * Each getter goes through Find, a linear search of the serialized list that returns the first
 * entry whose id matches, so with duplicate ids the earlier entry wins; an unknown id makes every
 * getter return null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Minigames.Symbols
{
    /// <summary>
    /// Per letter: the name its voice-over says and its picture, a sprite or a vectorized prefab. Ids may be looked
    /// up ignoring case, so "A" and "a" share one entry.
    /// </summary>
    public class SymbolsData : ScriptableObject
    {
        [SerializeField]
        private List<SymbolData> _symbols = new List<SymbolData>();

        public string GetSymbolName(string symbolId, bool ignoreCase)
        {
            SymbolData data = Find(symbolId, ignoreCase);
            return data != null ? data.Name : null;
        }

        public Sprite GetImageForSymbol(string symbolId, bool ignoreCase)
        {
            SymbolData data = Find(symbolId, ignoreCase);
            return data != null ? data.Image : null;
        }

        public GameObject GetVectorized(string symbolId, bool ignoreCase)
        {
            SymbolData data = Find(symbolId, ignoreCase);
            return data != null ? data.Vectorized : null;
        }

        private SymbolData Find(string symbolId, bool ignoreCase)
        {
            // Both comparisons ignore culture; with ignoreCase false, "a" does not find an entry
            // stored as "A".
            StringComparison comparison = ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
            return _symbols.Find(x => string.Equals(x.SymbolId, symbolId, comparison));
        }

        /// <summary>
        /// Serialized with the asset; its fields are private and have no setters, so code can read
        /// an entry but cannot change it.
        /// </summary>
        [Serializable]
        private class SymbolData
        {
            [SerializeField]
            private string _symbolId;
            [SerializeField]
            private string _name;
            [SerializeField]
            private Sprite _image;
            [SerializeField]
            private GameObject _vectorized;

            public string SymbolId { get { return _symbolId; } }
            public string Name { get { return _name; } }
            public Sprite Image { get { return _image; } }
            public GameObject Vectorized { get { return _vectorized; } }
        }
    }
}
