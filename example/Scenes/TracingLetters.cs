// The letter prefabs of minigames 3 ("A".."Z") and 4 ("a".."z"), built as TracingSymbols builds its symbols: blank
// art, tracing parts as plain polylines. Capitals stand between the writing board's default lines (1.5, 0, -1.5);
// small letters sit on the baseline -1.5 with their middle line at 0 and carry a fourth line for descenders.
using System.Collections.Generic;
using Assets.Scripts.Minigames.Symbols;

namespace Example
{
    /// <summary>
    /// Turns each letter's polyline string into a tracing Symbol, picking the string from Capitals
    /// or Smalls by the letter's place in the alphabet.
    /// </summary>
    public static class TracingLetters
    {
        /// <summary>
        /// Shapes shared by two capitals each: Q is O with a tail part added, and R is P with a leg
        /// part added.
        /// </summary>
        private const string O = "0,1.5 -0.9,0.8 -0.9,-0.8 0,-1.5 0.9,-0.8 0.9,0.8 0,1.5";
        private const string P = "-0.8,1.5 -0.8,-1.5|-0.8,1.5 0.4,1.5 0.8,0.8 0.4,0 -0.8,0";
        /// <summary>
        /// The round part of the small letters a, c, d, g and q, running from the upper right round
        /// to the lower right.
        /// </summary>
        private const string Bowl = "0.6,-0.2 0,0 -0.6,-0.5 -0.6,-1.1 0,-1.5 0.6,-1.1";

        /// <summary>Parts split by '|', points by ' ', x and y by ','.</summary>
        private static readonly string[] Capitals =
        {
            "-1,-1.5 0,1.5 1,-1.5|-0.5,0 0.5,0",
            "-0.8,1.5 -0.8,-1.5|-0.8,1.5 0.4,1.5 0.8,0.9 0.4,0 -0.8,0|-0.8,0 0.5,0 0.9,-0.7 0.5,-1.5 -0.8,-1.5",
            "0.9,1 0,1.5 -0.9,0.7 -0.9,-0.7 0,-1.5 0.9,-1",
            "-0.8,1.5 -0.8,-1.5|-0.8,1.5 0.3,1.5 0.9,0.6 0.9,-0.6 0.3,-1.5 -0.8,-1.5",
            "-0.8,1.5 -0.8,-1.5|-0.8,1.5 0.8,1.5|-0.8,0 0.5,0|-0.8,-1.5 0.8,-1.5",
            "-0.8,1.5 -0.8,-1.5|-0.8,1.5 0.8,1.5|-0.8,0 0.5,0",
            "0.9,1 0,1.5 -0.9,0.7 -0.9,-0.7 0,-1.5 0.9,-0.8 0.9,0 0.2,0",
            "-0.8,1.5 -0.8,-1.5|0.8,1.5 0.8,-1.5|-0.8,0 0.8,0",
            "0,1.5 0,-1.5",
            "0.6,1.5 0.6,-0.9 0,-1.5 -0.6,-0.9",
            "-0.8,1.5 -0.8,-1.5|0.8,1.5 -0.8,0 0.8,-1.5",
            "-0.8,1.5 -0.8,-1.5 0.8,-1.5",
            "-1,-1.5 -1,1.5 0,0 1,1.5 1,-1.5",
            "-0.8,-1.5 -0.8,1.5 0.8,-1.5 0.8,1.5",
            O,
            P,
            O + "|0.2,-0.8 1,-1.6",
            P + "|-0.2,0 0.8,-1.5",
            "0.8,1 0,1.5 -0.8,0.9 0,0 0.8,-0.8 0,-1.5 -0.8,-1",
            "-1,1.5 1,1.5|0,1.5 0,-1.5",
            "-0.8,1.5 -0.8,-0.8 0,-1.5 0.8,-0.8 0.8,1.5",
            "-1,1.5 0,-1.5 1,1.5",
            "-1.2,1.5 -0.6,-1.5 0,0.6 0.6,-1.5 1.2,1.5",
            "-0.9,1.5 0.9,-1.5|0.9,1.5 -0.9,-1.5",
            "-0.9,1.5 0,0 0.9,1.5|0,0 0,-1.5",
            "-0.9,1.5 0.9,1.5 -0.9,-1.5 0.9,-1.5"
        };

        /// <summary>
        /// Same order as Capitals, one entry per letter from a to z; the descenders of g, j, p, q
        /// and y reach down to -2.5, below the baseline.
        /// </summary>
        private static readonly string[] Smalls =
        {
            Bowl + "|0.6,0 0.6,-1.5",
            "-0.6,1.5 -0.6,-1.5|-0.6,-0.6 0,0 0.6,-0.5 0.6,-1.1 0,-1.5 -0.6,-1.2",
            Bowl,
            "0.6,1.5 0.6,-1.5|" + Bowl,
            "-0.6,-0.7 0.6,-0.7 0.3,-0.1 -0.3,-0.1 -0.6,-0.8 0,-1.5 0.6,-1.3",
            "0.6,1.3 0.2,1.5 -0.2,1.1 -0.2,-1.5|-0.6,0 0.3,0",
            Bowl + "|0.6,0 0.6,-2.1 0,-2.5 -0.6,-2.2",
            "-0.6,1.5 -0.6,-1.5|-0.6,-0.6 0,0 0.6,-0.5 0.6,-1.5",
            "0,0 0,-1.5|0,0.5 0,0.8",
            "0.2,0 0.2,-2.1 -0.2,-2.5 -0.6,-2.2|0.2,0.5 0.2,0.8",
            "-0.6,1.5 -0.6,-1.5|0.5,0 -0.6,-0.8 0.6,-1.5",
            "0,1.5 0,-1.5",
            "-0.9,0 -0.9,-1.5|-0.9,-0.4 -0.5,0 0,-0.4 0,-1.5|0,-0.4 0.5,0 0.9,-0.4 0.9,-1.5",
            "-0.6,0 -0.6,-1.5|-0.6,-0.5 0,0 0.6,-0.5 0.6,-1.5",
            "0,0 -0.6,-0.5 -0.6,-1 0,-1.5 0.6,-1 0.6,-0.5 0,0",
            "-0.6,0 -0.6,-2.5|-0.6,-0.4 0,0 0.6,-0.5 0.6,-1 0,-1.5 -0.6,-1.2",
            "0.6,0 0.6,-2.5|" + Bowl,
            "-0.5,0 -0.5,-1.5|-0.5,-0.5 0,0 0.5,-0.1",
            "0.5,-0.2 0,0 -0.5,-0.3 0.5,-1.1 0,-1.5 -0.5,-1.3",
            "0,1 0,-1.3 0.4,-1.5|-0.5,0 0.5,0",
            "-0.6,0 -0.6,-1.1 0,-1.5 0.6,-1.1|0.6,0 0.6,-1.5",
            "-0.6,0 0,-1.5 0.6,0",
            "-0.9,0 -0.5,-1.5 0,-0.3 0.5,-1.5 0.9,0",
            "-0.6,0 0.6,-1.5|0.6,0 -0.6,-1.5",
            "-0.6,0 0,-1.5|0.6,0 -0.4,-2.5",
            "-0.6,0 0.6,0 -0.6,-1.5 0.6,-1.5"
        };

        /// <summary>The letters of minigame 3 (capitals) or 4 (small letters), in board order.</summary>
        public static List<string> Ids(int minigameId)
        {
            var ids = new List<string>();
            for (char c = 'A'; c <= 'Z'; c++)
            {
                // Any id but 3 yields small letters, so minigame 4 gets "a" to "z" in the same
                // order.
                ids.Add(minigameId == 3 ? c.ToString() : char.ToLower(c).ToString());
            }
            return ids;
        }

        /// <summary>
        /// Builds one prefab per id from Ids, in the same order, so a letter's board place and its
        /// prefab index match.
        /// </summary>
        public static List<BaseSymbol> Prefabs(int minigameId)
        {
            var prefabs = new List<BaseSymbol>();
            foreach (string id in Ids(minigameId))
            {
                bool capital = minigameId == 3;
                // The index is the letter's alphabet position in either case: for "g", 'G' - 'A' =
                // 6 picks Smalls[6], the bowl plus its descender.
                Symbol letter = TracingSymbols.Single(id, (capital ? Capitals : Smalls)[char.ToUpper(id[0]) - 'A'], 1f);
                if (!capital)
                {
                    letter.Set("_lineYPositions", new List<float> { 1.5f, 0f, -1.5f, -2.5f });
                }
                prefabs.Add(letter);
            }
            return prefabs;
        }
    }
}
