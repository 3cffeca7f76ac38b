using System.Collections.Generic;
using Assets.Scripts.Minigames.Symbols;
using UnityEngine;

namespace Assets.Scripts.Minigames.Levels
{
    /// <summary>
    /// The minigame's symbols by id: each is made from its prefab on first use, named by its id, and kept, inactive,
    /// under this object while it is not loaded on a board.
    /// </summary>
    public class SymbolsManager : MonoBehaviour
    {
        [SerializeField]
        private List<BaseSymbol> _symbolPrefabs;

        private readonly Dictionary<string, BaseSymbol> _symbols = new Dictionary<string, BaseSymbol>();

        public int TotalSymbols
        {
            get { return _symbolPrefabs.Count; }
        }

        /// <summary>The symbol with this id, or null when the minigame has none.</summary>
        public BaseSymbol GetSymbol(string symbolId)
        {
            BaseSymbol symbol;
            if (!_symbols.TryGetValue(symbolId, out symbol))
            {
                BaseSymbol prefab = _symbolPrefabs.Find(x => x.Id == symbolId);
                if (prefab == null)
                {
                    return null;
                }
                symbol = Instantiate(prefab);
                symbol.name = symbolId;
                PutSymbolToRoot(symbol);
                _symbols[symbolId] = symbol;
            }
            return symbol;
        }

        public void PutSymbolToRoot(BaseSymbol symbol)
        {
            symbol.transform.SetParent(transform, false);
            symbol.gameObject.SetActive(false);
        }
    }
}
