// The symbol prefabs of the tracing minigames with bonuses: blank art, tracing parts as plain polylines (a few points
// each, in symbol units around the symbol's centre), two bonus points a symbol; numbers of two digits are
// CompositeSymbols of digit prefabs.
using System;
using System.Collections.Generic;
using System.Globalization;
using Assets.Scripts.Minigames.Symbols;
using UnityEngine;
using UnityEngine.Hosting;

namespace Example
{
    /// <summary>
    /// Parses the point strings of Ways and RobotWays into TracingPart objects under a Symbol, and
    /// pairs digit symbols into CompositeSymbols for two-digit numbers.
    /// </summary>
    public static class TracingSymbols
    {
        /// <summary>Parts split by '|', points by ' ', x and y by ','.</summary>
        private static readonly Dictionary<string, string> Ways = new Dictionary<string, string>
        {
            ["0"] = "0,1.5 -0.8,0.8 -0.8,-0.8 0,-1.5 0.8,-0.8 0.8,0.8 0,1.5",
            ["1"] = "-0.6,0.8 0,1.5|0,1.5 0,-1.5",
            ["2"] = "-0.8,0.8 0,1.5 0.8,0.8 -0.8,-1.5|-0.8,-1.5 0.8,-1.5",
            ["3"] = "-0.8,1.2 0.6,1.2 0,0.1 0.8,-0.6 0,-1.5 -0.8,-1.1",
            ["4"] = "0.4,1.5 -0.8,-0.4 0.8,-0.4|0.4,1.5 0.4,-1.5",
            ["5"] = "0.8,1.5 -0.6,1.5|-0.6,1.5 -0.8,0.2 0.6,0 0.8,-1 0,-1.5 -0.8,-1.2",
            ["6"] = "0.6,1.5 -0.8,0 -0.6,-1.2 0.4,-1.5 0.8,-0.6 0,0 -0.8,-0.4",
            ["7"] = "-0.8,1.5 0.8,1.5|0.8,1.5 -0.4,-1.5",
            ["8"] = "0,0 -0.7,0.8 0,1.5 0.7,0.8 0,0 -0.8,-0.8 0,-1.5 0.8,-0.8 0,0",
            ["9"] = "0.8,0.6 0,1.5 -0.8,0.8 0,0 0.8,0.6|0.8,0.6 0.8,-1.5",
            ["Square"] = "-1.5,1.5 1.5,1.5 1.5,-1.5 -1.5,-1.5 -1.5,1.5",
            ["Triangle"] = "0,1.5 1.5,-1.3 -1.5,-1.3 0,1.5",
            ["Rectangle"] = "-1.8,1 1.8,1 1.8,-1|1.8,-1 -1.8,-1 -1.8,1",
            ["Oval"] = "0,1.1 -1.3,0.8 -1.8,0 -1.3,-0.8 0,-1.1 1.3,-0.8 1.8,0 1.3,0.8 0,1.1",
            ["Rhombus"] = "0,1.5 1.2,0 0,-1.5 -1.2,0 0,1.5",
            ["Star"] = "0,1.5 0.9,-1.3 -1.4,0.4 1.4,0.4 -0.9,-1.3 0,1.5",
            ["Heart"] = "0,-1.5 -1.5,0.3 -0.8,1.3 0,0.6|0,0.6 0.8,1.3 1.5,0.3 0,-1.5",
            ["Pentagon"] = "0,1.5 1.4,0.5 0.9,-1.3 -0.9,-1.3 -1.4,0.5 0,1.5",
            ["Semicircle"] = "-1.5,-0.5 -1.1,0.6 0,1 1.1,0.6 1.5,-0.5|1.5,-0.5 -1.5,-0.5",
            ["Circle"] = "0,1.5 -1.1,1.1 -1.5,0 -1.1,-1.1 0,-1.5 1.1,-1.1 1.5,0 1.1,1.1 0,1.5"
        };

        /// <summary>A robot: head and body, then arms, legs and an antenna, more of them the higher its number.</summary>
        private static readonly string[] RobotWays =
        {
            "-0.6,1.5 0.6,1.5 0.6,0.6 -0.6,0.6 -0.6,1.5", "-1,0.4 1,0.4 1,-1 -1,-1 -1,0.4", "-1,0.2 -1.7,-0.5",
            "1,0.2 1.7,-0.5", "-0.5,-1 -0.5,-1.8", "0.5,-1 0.5,-1.8"
        };

        /// <summary>The minigame's symbol ids in board order (the code's demo boundaries name some of them).</summary>
        public static List<string> Ids(int minigameId)
        {
            var ids = new List<string>();
            // The count comes from GameSettings.listSymbolsInGame at minigameId - 1, so minigame 1
            // reads entry 0; the switch only names each index.
            for (int i = 0; i < GameSettings.listSymbolsInGame[minigameId - 1]; i++)
            {
                switch (minigameId)
                {
                    case 1:
                        ids.Add((i + 1).ToString());
                        break;
                    case 5:
                        // Shapes are picked by index from these ten names, so the count for
                        // minigame 5 must not exceed ten.
                        ids.Add(new[] { "Square", "Triangle", "Rectangle", "Oval", "Rhombus", "Star", "Heart", "Pentagon", "Semicircle", "Circle" }[i]);
                        break;
                    case 6:
                        // Minigame 6 counts on from 11: "11", "12" and so on.
                        ids.Add((i + 11).ToString());
                        break;
                    case 7:
                        ids.Add("Robot" + i);
                        break;
                    default:
                        // Any other minigame gets the tens: "10", "20", "30" and so on.
                        ids.Add(((i + 1) * 10).ToString());
                        break;
                }
            }
            return ids;
        }

        public static List<BaseSymbol> Prefabs(int minigameId)
        {
            var digits = new Dictionary<char, Symbol>();
            // Builds each digit symbol at most once per call and reuses it, so "11" gets the same
            // Symbol for tens and ones and "12" reuses that 1; the assignment inside the
            // conditional stores the new symbol and yields it.
            Func<char, Symbol> digit = c => digits.TryGetValue(c, out Symbol d) ? d : digits[c] = Single(c.ToString(), Ways[c.ToString()], 1f);
            var prefabs = new List<BaseSymbol>();
            foreach (string id in Ids(minigameId))
            {
                // Two characters starting with a digit make a composite of the two digit prefabs,
                // e.g. "40" from '4' and '0'.
                if (id.Length == 2 && char.IsDigit(id[0]))
                {
                    prefabs.Add(Composite(id, digit(id[0]), digit(id[1])));
                }
                else if (id.Length == 1)
                {
                    // One-character ids are single digits, looked up in Ways by the same
                    // character.
                    prefabs.Add(digit(id[0]));
                }
                else
                {
                    // Robots take the number after the five-letter "Robot" prefix; every other
                    // name gets -1 and is looked up in Ways.
                    int robot = id.StartsWith("Robot") ? int.Parse(id.Substring(5)) : -1;
                    // A robot joins the first 2 + n % 5 of the six RobotWays parts: Robot0 is head
                    // and body, Robot3 adds both arms and one leg, Robot4 has all six, and Robot5
                    // starts over at two.
                    string way = robot < 0 ? Ways[id] : string.Join("|", RobotWays, 0, 2 + robot % 5);
                    // Shapes and robots place their bonus points at x of 1.6 either side, wider
                    // than the 1 of digits and letters.
                    prefabs.Add(Single(id, way, 1.6f));
                }
            }
            return prefabs;
        }

        private static CompositeSymbol Composite(string id, Symbol tens, Symbol ones)
        {
            return Player.Asset(() =>
            {
                CompositeSymbol symbol = Kit.Add<CompositeSymbol>("Symbol" + id);
                symbol.Set("_id", id);
                // The two lists match by index: the tens digit sits at x -1 and the ones digit at
                // x 1.
                symbol.symbolPrefab = new List<GameObject> { tens.gameObject, ones.gameObject };
                symbol.posX = new List<float> { -1f, 1f };
                Kit.Defaults(symbol.gameObject);
                return symbol;
            });
        }

        public static Symbol Single(string id, string way, float bonusX)
        {
            return Player.Asset(() =>
            {
                Symbol symbol = Kit.Add<Symbol>("Symbol" + id);
                Transform t = symbol.transform;
                GameObject view = Kit.Go("View", t);
                // Both static sprites sit at the symbol's centre and take their names from the id,
                // e.g. symbol_7_fill and symbol_7_borders.
                SpriteRenderer fill = Sprite("Fill", view.transform, Vector2.zero, "symbol_" + id + "_fill");
                SpriteRenderer borders = Sprite("Borders", view.transform, Vector2.zero, "symbol_" + id + "_borders");
                var parts = new List<TracingPart>();
                foreach (string part in way.Split('|'))
                {
                    // Parts are numbered from 1 in the order of the '|' segments, with the count
                    // read before adding, so the first is "Part1".
                    parts.Add(Part("Part" + (parts.Count + 1), t, part));
                }
                var bonusPoints = new List<Transform>
                {
                    Kit.Go("BonusPoint", t).transform, Kit.Go("BonusPoint", t).transform
                };
                // The two bonus points sit at opposite corners, upper left and lower right; bonusX
                // 1 puts them at (-1, 1.3) and (1, -1.3).
                bonusPoints[0].localPosition = new Vector3(-bonusX, 1.3f, 0f);
                bonusPoints[1].localPosition = new Vector3(bonusX, -1.3f, 0f);
                symbol.Set("_id", id).Set("_staticSprites", new List<SpriteRenderer> { fill, borders }).Set("_parts", parts)
                    .Set("_view", view).Set("_fill", fill.gameObject).Set("_borders", borders.gameObject).Set("_bonusPositions", bonusPoints);
                // Kit.Defaults gives the prefab's remaining fields the empty values Unity's
                // serializer would, as scenes do for their roots.
                Kit.Defaults(symbol.gameObject);
                return symbol;
            });
        }

        /// <summary>A part whose way points are shown as dots, with its start and end markers.</summary>
        private static TracingPart Part(string name, Transform symbol, string way)
        {
            TracingPart part = Kit.Add<TracingPart>(name, symbol);
            var points = new List<Vector2>();
            var dots = new List<SpriteRenderer>();
            foreach (string point in way.Split(' '))
            {
                string[] xy = point.Split(',');
                // Parsing with the invariant culture reads "0.8" with a dot as the decimal sign
                // under any system culture.
                points.Add(new Vector2(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture)));
                dots.Add(Sprite("Point", part.transform, points[points.Count - 1], "dot"));
            }
            // Start and end markers go on the first and last points; a closed way such as "0" puts
            // both at (0, 1.5).
            part.Set("_points", points).Set("_dots", dots)
                .Set("_start", Sprite("Start", part.transform, points[0], "part_start"))
                .Set("_end", Sprite("End", part.transform, points[points.Count - 1], "part_end"));
            return part;
        }

        private static SpriteRenderer Sprite(string name, Transform parent, Vector2 position, string sprite)
        {
            SpriteRenderer renderer = Kit.Renderer(name, parent, sprite);
            // The position is local to the parent, so points stay in symbol units around the
            // symbol's origin.
            renderer.transform.localPosition = position;
            return renderer;
        }
    }
}
