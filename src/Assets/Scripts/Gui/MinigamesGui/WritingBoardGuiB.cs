using Assets.Scripts.Minigames.Symbols;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Gui.MinigamesGui
{
    /// <summary>The writing screen of the letter minigames: the shared buttons and the loaded letter.</summary>
    public class WritingBoardGuiB : WritingScreenGui
    {
        [SerializeField]
        private Text _symbolText;

        public void SetSymbolText(BaseSymbol symbol)
        {
            _symbolText.text = symbol.Id;
        }
    }
}
