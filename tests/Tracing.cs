// Test helper: tracing on a writing board through the example's pointer commands, in world units.
using System.Globalization;
using System.Linq;
using Assets.Scripts.Minigames.Symbols;
using Example;
using UnityEngine;

namespace Tests
{
    public static class Tracing
    {
        /// <summary>Press at the first point, a move to each next one (each shifted by offset), release.</summary>
        public static void Stroke(Vector2 offset, params Vector2[] way)
        {
            for (int i = 0; i < way.Length; i++)
            {
                Vector2 p = way[i] + (i > 0 ? offset : Vector2.zero);
                Commands.Run(string.Format(CultureInfo.InvariantCulture, "{0} {1} {2}", i == 0 ? "press" : "move", p.x, p.y));
            }
            Commands.Run("release");
        }

        /// <summary>Traces the symbol's current part exactly, count times.</summary>
        public static void TraceParts(BaseSymbol symbol, int count)
        {
            for (int i = 0; i < count; i++)
            {
                Stroke(Vector2.zero, symbol.GetCurrentTracingPart().GetWorldPoints());
            }
        }

        /// <summary>The strokes drawn on the writing board.</summary>
        public static int Strokes()
        {
            return Commands.Find("Writing").GetComponentsInChildren<Transform>().Count(t => t.name == "Stroke");
        }
    }
}
