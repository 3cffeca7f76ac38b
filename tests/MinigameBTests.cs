/*
 * Drives the letter-tracing minigame with scripted input ("wait", "press", "release", "click") and
 * checks the board's marks, the progress fill, the jumping buttons, the two-step trace, the win
 * screen and where demos lead. TraceLetter is the shared way to finish a letter: it waits out the
 * intro, injects wrong strokes as presses at 0 -4, and traces every part of the current letter,
 * once for each of two steps. Jumps and Played poll the scene every 0.1 s and turn animation state
 * into lists and sets that the assertions compare. Profile state set through GameProfile before
 * Load decides what the board shows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Minigames.MinigamesController;
using Assets.Scripts.Minigames.Profile;
using Assets.Scripts.Minigames.Symbols;
using Assets.Scripts.Minigames.SymbolsBoard.SymbolButton;
using Assets.Scripts.Utils;
using UnityEngine;
using UnityEngine.Hosting;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>The letter tracing minigames (controller B) through the example's Minigame3 and Minigame4 scenes.</summary>
    public class MinigameBTests : GameTest
    {
        /// <summary>
        /// Re-resolved on every access, so after a restart or Next it gives the controller's new
        /// current symbol rather than one captured earlier.
        /// </summary>
        private static BaseSymbol Letter => Find<MinigameBController>("Controller").CurrentSymbol;

        /// <summary>
        /// Keeps log lines ending in " on Voice" and takes the third space-separated word:
        /// "MasterAudio: play l_a on Voice" splits into five words, and index 2 is "l_a". Log order
        /// is kept, so tests can compare the exact sequence of clips.
        /// </summary>
        private static string[] Voice() => Player.Lines.Where(l => l.EndsWith(" on Voice")).Select(l => l.Split(' ')[2]).ToArray();

        /// <summary>From a tap (or a demo's start): the intro, step 1 with `errors1` wrong strokes, step 2 with `errors2`.</summary>
        private static void TraceLetter(int errors1, int errors2)
        {
            // 6.2 s covers the intro; the tap test only finds the letter in place after 2.5 + 3.7
            // = 6.2 s.
            Do("wait 6.2");
            for (int step = 0; step < 2; step++)
            {
                // Step 0 uses errors1 and step 1 uses errors2; a count of zero skips the inner
                // loop.
                for (int i = 0; i < (step == 0 ? errors1 : errors2); i++)
                {
                    // A press at 0 -4 followed by a release is a wrong stroke: in the tap test it
                    // is what sets FirstTouch and FirstOutAreaSymbol.
                    Do("press 0 -4", "release");
                }
                // Passing true also counts inactive parts, so every part of the letter is traced
                // whichever ones are shown; Letter is read again for each step.
                Tracing.TraceParts(Letter, Letter.GetComponentsInChildren<TracingPart>(true).Length);
                // The 1.2 s pause lets a step finish before the next one or the win screen; the
                // tap test shows the letter already moved to step 2 after it.
                Do("wait 1.2");
            }
        }

        /// <summary>Which letter buttons start a jump while the board is sampled every 0.1 s for `seconds`.</summary>
        private static List<string> Jumps(float seconds)
        {
            // The buttons are gathered once, and every later sample checks this same array.
            SymbolButtonB[] buttons = Find<Transform>("SymbolsBoard").GetComponentsInChildren<SymbolButtonB>();
            var jumps = new List<string>();
            // Holds the id of the button seen in the air at the previous sample, or null, so a
            // jump is recorded once when it starts rather than at every sample while it lasts.
            string up = null;
            for (float t = 0f; t < seconds; t += 0.1f)
            {
                Do("wait 0.1");
                // A sprite sortingOrder of 100 or more is what marks a button as being in the air.
                SymbolButtonB[] inAir = buttons.Where(b => b.GetComponentInChildren<SpriteRenderer>().sortingOrder >= 100).ToArray();
                // At no sample may two buttons be airborne together.
                Assert.True(inAir.Length <= 1);
                // Samples A, A, none, A give [A, A], because the gap resets up to null; samples A
                // then B with no gap give [A, B].
                if (inAir.Length == 1 && inAir[0].SymbolId != up)
                {
                    jumps.Add(inAir[0].SymbolId);
                }
                up = inAir.Length == 1 ? inAir[0].SymbolId : null;
            }
            return jumps;
        }

        [Fact]
        public void TheBoardShowsStarsAndProgressFromTheProfileLocksSocialLettersAndOneOpenLetterJumps()
        {
            // A done with 0 errors gives three stars and B with 1 error gives two, which are the
            // marks asserted below.
            GameProfile.Instance.OnSymbolDone(3, "A", 0);
            GameProfile.Instance.OnSymbolDone(3, "B", 1);
            Load("Minigame3");
            // For each of BtnA to BtnE, joins the names of child sprites that are stars or the
            // lock; an open letter that is not done yields "".
            string[] marks = "ABCDE".Select(c => string.Join(",", Find<Transform>("Btn" + c).GetComponentsInChildren<SpriteRenderer>()
                .Select(s => s.name).Where(n => n.StartsWith("Star") || n == "Lock"))).ToArray();
            Assert.Equal(new[] { "Star1,Star2,Star3", "Star1,Star2", "", "Lock", "Lock" }, marks);
            // The fill is collected stars over 78: 3 + 2 = 5 stars gives 5/78, checked to four
            // decimal places.
            Assert.Equal(5f / 78f, Find<Image>("ProgressFill").fillAmount, 4);
            // Within 5.5 s exactly one jump happens, and it is one of the open letters A, B or C,
            // never the locked D or E.
            Assert.Single(Jumps(5.5f), id => "ABC".Contains(id));

            // Tapping a locked letter leaves for the Menu scene and shows AccessMenu.
            Do("click BtnD", "wait 0.1");
            Assert.Equal("Menu", Player.CurrentScene);
            Assert.True(Shown("AccessMenu"));
            Assert.Empty(Player.Errors);
        }

        [Theory]
        [InlineData(GameData.TYPE_LEVEL.DEMO_FB_TWITTER_SYMBOLS)]
        [InlineData(GameData.TYPE_LEVEL.FREE)]
        public void EveryJumpableLetterJumpsOnceBeforeAnyRepeatsAndASocialLevelJumpsOnlyItsOpenLetters(GameData.TYPE_LEVEL type)
        {
            SetLevel(3, type);
            Load("Minigame3");
            // 24 s of sampling must produce exactly four jumps, and the first three must all
            // differ.
            List<string> jumps = Jumps(24f);
            Assert.Equal(4, jumps.Count);
            Assert.Equal(3, jumps.Take(3).Distinct().Count());
            bool social = type == GameData.TYPE_LEVEL.DEMO_FB_TWITTER_SYMBOLS;
            // On the social level every jump is among A, B and C; on the free level at least one
            // is not.
            Assert.Equal(social, jumps.All(id => "ABC".Contains(id)));
            // The social level has only three open letters, so its fourth jump repeats one; the
            // free level's fourth jump is a fourth distinct letter.
            Assert.Equal(social ? 3 : 4, jumps.Distinct().Count());
        }

        [Fact]
        public void ATapShowsThePictureMovesTheLetterInAndTracesTwoStepsCountingTheErrorsOfBoth()
        {
            Load("Minigame3");
            // At 2.5 s the picture is still large and the letter still off-screen at x = -10.
            Do("click BtnA", "wait 2.5");
            Transform picture = Find<Transform>("SymbolImage");
            GroupedBounds bounds = picture.GetComponentInChildren<GroupedBounds>();
            bounds.CalculateBounds();
            Assert.InRange(bounds.TotalBounds.size.y, 4.5f, 6f);
            Assert.Equal(-10f, Letter.transform.position.x);
            Do("wait 3.7");
            bounds.CalculateBounds();
            Assert.Equal(2f, bounds.TotalBounds.size.y, 3);
            Assert.Equal(new Vector3(5f, 3f, 0f), picture.localPosition);
            Assert.Equal(new Vector3(-3f, 0f, 0f), Letter.transform.localPosition);
            Assert.True(Active("Part1") && Active("Start") && Active("Line"));
            Assert.Equal("A", Find<Text>("SymbolText").text);

            MinigameBController controller = Find<MinigameBController>("Controller");
            // Both flags stay false until the first wrong stroke.
            Assert.False(controller.FirstTouch || controller.FirstOutAreaSymbol);
            Do("press 0 -4", "release");
            Assert.True(controller.FirstTouch && controller.FirstOutAreaSymbol);
            Tracing.TraceParts(Letter, 2);
            Do("wait 1.2");
            // Ending step 1 clears FirstOutAreaSymbol, while FirstTouch stays set.
            Assert.True(controller.FirstTouch && !controller.FirstOutAreaSymbol);
            Assert.False(Active("Part1"));
            // Step 2 moves the letter from x = -3 to x = 3.
            Assert.Equal(new Vector3(3f, 0f, 0f), Letter.transform.localPosition);
            // Two more wrong strokes make three errors over both steps, which earns one star, the
            // same as three errors in ProfileTests.
            Do("press 0 -4", "release", "press 0 -4", "release");
            Tracing.TraceParts(Letter, 2);
            Do("wait 1.2");
            Assert.Equal(1, GameProfile.Instance.GetStarsAmount(3, "A"));
            Assert.Equal(new[] { "mg3_intro", "l_a", "w_apple", "cg_6", "wo_4", "l_a", "cg_5" }, Voice());
            Assert.Empty(Player.Errors);
        }

        /// <summary>The win screen's animations ("object clip") seen playing, sampled every 0.1 s for `seconds`.</summary>
        private static HashSet<string> Played(float seconds)
        {
            // Passing true includes inactive children, so animations on hidden stars are found as
            // well.
            Animation[] animations = Find<Transform>("LetterWinScreen").GetComponentsInChildren<Animation>(true);
            var played = new HashSet<string>();
            for (float t = 0f; t < seconds; t += 0.1f)
            {
                foreach (Animation a in animations)
                {
                    // At each sample, records "objectName clip" for each of the four clips that is
                    // playing; the set drops repeats across samples.
                    played.UnionWith(new[] { "FullStar", "ScaleStar", "ButtonShift", "Blow" }.Where(a.IsPlaying).Select(clip => a.name + " " + clip));
                }
                // Each sample comes before its wait, so the first one is taken at time zero.
                Do("wait 0.1");
            }
            return played;
        }

        [Theory]
        [InlineData(0, 0, "Excellent", 3)]
        [InlineData(1, 1, "NiceWork", 2)]
        [InlineData(0, 3, "GoodJob", 1)]
        public void TheErrorsOfBothStepsGiveTheWinScreensStarsAndWord(int errors1, int errors2, string word, int stars)
        {
            // Rows: 0 + 0 errors give Excellent and 3 stars, 1 + 1 = 2 give NiceWork and 2, and 0
            // + 3 = 3 give GoodJob and 1.
            Load("Minigame3");
            Do("click BtnA");
            TraceLetter(errors1, errors2);
            string[] words = { "Excellent", "NiceWork", "GoodJob" };
            // Exactly one of the three word objects must be active.
            Assert.Equal(new[] { word }, words.Where(Active));
            HashSet<string> played = Played(4f);
            Assert.Equal(stars, played.Count(p => p.EndsWith("FullStar")));
            Assert.Equal(stars, played.Count(p => p.EndsWith("ScaleStar")));
            // The star after the last earned one must never fill; with 1 star this checks that
            // Star2 stays empty.
            Assert.DoesNotContain("Star" + (stars + 1) + " FullStar", played);
            // Trumpets blow only for three stars, and confetti shows for two or three.
            Assert.Equal(stars == 3, played.Contains("Trumpets Blow"));
            Assert.Equal(stars > 1, Active("Confetti"));
        }

        [Fact]
        public void ADoneLetterIsStoredTheBarGrowsTheWinScreenCelebratesThenRestartRetracesItAndNextGoesOn()
        {
            Load("Minigame3");
            Image fill = Find<Image>("ProgressFill");
            Do("click BtnA");
            TraceLetter(0, 0);
            Assert.Equal(3, GameProfile.Instance.GetStarsAmount(3, "A"));
            // One three-star letter fills the bar to 3/78.
            Assert.Equal(3f / 78f, fill.fillAmount, 4);
            Assert.Equal("cg_2", Voice().Last());
            Transform confetti = Find<Transform>("Confetti");
            float y = confetti.localPosition.y;
            Do("wait 1");
            // The confetti must fall more than 200 units in its first second.
            Assert.True(confetti.localPosition.y < y - 200f);
            Assert.Equal(1.3f, Find<Transform>("x").localScale.x);
            Assert.True(Find<Animation>("Trumpets").IsPlaying("Blow"));
            // Counts how many of the two win buttons are playing ButtonShift at the moment it is
            // called.
            Func<int> shifting = () => new[] { "WinRestart", "WinNext" }.Count(n => Find<Animation>(n).IsPlaying("ButtonShift"));
            // Measured from here, one button shifts at 2 s, none at 4.7 s and one again at 7.5 s.
            Do("wait 2");
            Assert.Equal(1, shifting());
            Do("wait 2.7");
            Assert.Equal(0, shifting());
            Do("wait 2.8");
            Assert.Equal(1, shifting());

            // Restart hides the win screen and keeps letter A for a new trace.
            Do("click WinRestart", "wait 0.1");
            Assert.False(Active("LetterWinScreen"));
            Assert.Equal("A", Letter.Id);
            TraceLetter(0, 0);
            Do("click WinNext", "wait 6.2");
            Assert.Equal("B", Letter.Id);
            Assert.True(Active("Part1"));
            // The restart is recorded in the log with a count of 1.
            Assert.Contains("Countly: mg3_done_refresh 1", Player.Lines);
            Assert.Empty(Player.Errors);
        }

        [Fact]
        public void RestartIsIgnoredDuringTheIntroAndAfterItStartsStepOneOverWithNoErrors()
        {
            Load("Minigame3");
            // A Restart at 3 s, during the intro, is ignored: the letter is still off-screen at x
            // = -10.
            Do("click BtnA", "wait 3", "click Restart", "wait 0.1");
            Assert.Equal(-10f, Letter.transform.position.x);
            // 3 + 0.1 + 3.1 = 6.2 s, so the letter can now be traced.
            Do("wait 3.1", "press 0 -4", "release");
            Tracing.TraceParts(Letter, 1);
            // After one wrong stroke and one traced part, Restart clears the strokes and goes back
            // to Part1.
            Do("click Restart");
            Assert.Equal(0, Tracing.Strokes());
            Assert.Equal("Part1", Letter.GetCurrentTracingPart().name);
            Do("wait 0.1");
            // Because Restart dropped the earlier error, this clean trace earns three stars.
            TraceLetter(0, 0);
            Assert.Equal(3, GameProfile.Instance.GetStarsAmount(3, "A"));
        }

        [Theory]
        [InlineData(3, "A", "B", "C")]
        [InlineData(4, "a", "b", "c")]
        public void ADemoOpensOnItsFirstLetterAndFinishingTheThirdLeadsToTheAccessMenu(int minigameId, string first, string second, string third)
        {
            // Minigame 3 uses uppercase letters and minigame 4 lowercase ones; in both the demo
            // opens without a tap.
            SetLevel(minigameId, GameData.TYPE_LEVEL.DEMO_IAP);
            Load("Minigame" + minigameId);
            Do("wait 6.2");
            Assert.Equal(first, Letter.Id);
            Do("click Next", "wait 6.5");
            Assert.Equal(second, Letter.Id);
            // The third letter is checked right after Next, before any wait; TraceLetter's own 6.2
            // s wait then covers its intro.
            Do("click Next");
            Assert.Equal(third, Letter.Id);
            TraceLetter(0, 0);
            // Finishing the demo's third letter and pressing WinNext leaves for the Menu scene.
            Do("click WinNext", "wait 0.1");
            Assert.Equal("Menu", Player.CurrentScene);
            Assert.True(Shown("AccessMenu"));
            Assert.Empty(Player.Errors);
        }
    }
}
