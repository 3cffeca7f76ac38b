using System.Collections.Generic;
using Assets.Scripts.Minigames.Symbols;
using UnityEngine;

namespace Assets.ProductionScripts.Data
{
    /// <summary>
    /// A traceable symbol: its id, its views, and its tracing parts traced one after the other.
    /// </summary>
    public interface ISymbol
    {
        string Id { get; }
        List<Transform> BonusPositions { get; }
        void ResetSymbol();
        void ShowView();
        void HideView();
        void ShowTracingParts(bool forAllSymbols = true);
        void HideTracingParts();
        bool IsDone();
        TracingPart GetCurrentTracingPart();
        void SetCurrentPartSucceeded();
        TracingPart GetLastSucceededPart();
        void SetAlpha(float a);
    }
}
