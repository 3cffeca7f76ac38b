/*
 * Plays the tracing minigames through the example's Minigame scenes and checks
 * MinigameAController, WritingBoardA and GameProfile. Progress and level type are set before Load
 * through Done and SetLevel, so each scene starts from them, and Tracing drives strokes along the
 * current tracing part's world points. Timed waits let the board's animations finish: the board
 * and its symbol arrive about 1.7 s after a button tap, which is why most tests wait 3 s after
 * clicking a button.
 */
using System.Linq;
using Assets.Scripts.Gui.MinigamesGui;
using Assets.Scripts.Minigames.MinigamesController;
using Assets.Scripts.Minigames.Profile;
using Assets.Scripts.Minigames.SymbolBonus;
using Assets.Scripts.Minigames.SymbolsBoard.SymbolButton;
using Assets.Scripts.Minigames.WritingBoard;
using Example;
using UnityEngine;
using UnityEngine.Hosting;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>The tracing minigames with bonuses (controller A) through the example's Minigame scenes.</summary>
    public class MinigameATests : GameTest
    {
        private static MinigameAController Controller => Find<MinigameAController>("Controller");

        /// <summary>
        /// This is null while no symbol is on the board, as on the button screen.
        /// </summary>
        private static string Current => Controller.CurrentSymbol != null ? Controller.CurrentSymbol.Id : null;

        /// <summary>
        /// Marks symbols as done in the saved profile. It is called before Load so the board starts
        /// with them.
        /// </summary>
        private static void Done(int minigameId, params string[] ids)
        {
            foreach (string id in ids)
            {
                GameProfile.Instance.OnSymbolDone(minigameId, id);
            }
        }

        /// <summary>
        /// Returns the world points of the part of the current symbol that is to be traced next. It
        /// changes once a part is done, as the stroke rules test shows.
        /// </summary>
        private static Vector2[] Way() => Controller.CurrentSymbol.GetCurrentTracingPart().GetWorldPoints();

        private static void TraceParts(int count) => Tracing.TraceParts(Controller.CurrentSymbol, count);

        [Fact]
        public void TheBoardShowsColouredBobbingButtonsDoneMarksLocksAndButterfliesAndALockedSymbolLeads()
        {
            // This level type keeps only the first symbols open. With symbol 2 done, the marks
            // read Done on Btn2 and Lock on Btn4 and Btn5.
            SetLevel(1, GameData.TYPE_LEVEL.DEMO_FB_TWITTER_SYMBOLS);
            Done(1, "2");
            Load("Minigame1");
            Do("wait 0.3");
            // Index 1 of a button's sprite renderers is its body. Its y changes between two reads
            // 0.3 s apart, showing the bob, and buttons 1 and 3 have different, non-white colours.
            SpriteRenderer body1 = Find<SymbolButtonA>("Btn1").GetComponentsInChildren<SpriteRenderer>()[1];
            SpriteRenderer body3 = Find<SymbolButtonA>("Btn3").GetComponentsInChildren<SpriteRenderer>()[1];
            float y = body1.transform.position.y;
            Do("wait 0.3");
            Assert.NotEqual(y, body1.transform.position.y);
            Assert.NotEqual(body1.color, body3.color);
            Assert.NotEqual(Color.white, body1.color);

            string[] marks = Enumerable.Range(1, 5).Select(i => string.Join(",", Find<Transform>("Btn" + i)
                .GetComponentsInChildren<SpriteRenderer>().Select(s => s.name).Where(n => n == "Done" || n == "Lock"))).ToArray();
            Assert.Equal(new[] { "", "Done", "", "Lock", "Lock" }, marks);
            // After 6 s flying bonuses have appeared. A tap on the locked Btn4 leaves for the Menu
            // and opens its access menu.
            Do("wait 6");
            Assert.NotEmpty(Find<Transform>("FlyingBonuses").GetComponentsInChildren<FlyingBonus>());

            Do("click Btn4", "wait 0.1");
            Assert.Equal("Menu", Player.CurrentScene);
            Assert.True(Shown("AccessMenu"));
            Assert.Empty(Player.Errors);
        }

        [Fact]
        public void ATapAnimatesTheButtonThenTheBoardComesWithBonusesMovingInAndTheHint()
        {
            Load("Minigame1");
            // One second after the tap, the button is still scaled up (between 1.05 and 1.5) and
            // the other buttons are gone. 0.7 s later, symbol 2 is on the board.
            Do("click Btn2", "wait 1");
            Assert.InRange(Find<Transform>("Btn2").localScale.x, 1.05f, 1.5f);
            Assert.False(Active("Btn1"));
            Do("wait 0.7");
            Assert.Equal("2", Current);
            Transform bonus = Controller.CurrentSymbol.BonusPositions[0].GetChild(0);
            // The bonus starts more than 1 unit from its slot and reaches local position zero
            // within the next second. The hint then moves, and a press on the board hides it.
            Assert.True(bonus.localPosition.magnitude > 1f);
            Do("wait 1");
            Assert.Equal(0f, bonus.localPosition.magnitude, 3);
            Vector3 hint = Find<Transform>("Hint").position;
            Do("wait 0.2");
            Assert.NotEqual(hint, Find<Transform>("Hint").position);
            Assert.Contains("MasterAudio: play mg1_symbol_2 on Voice", Player.Lines);

            Do("press -0.8 0.8");
            Assert.False(Active("Hint"));
            Assert.Empty(Player.Errors);
        }

        [Fact]
        public void TracingBothStepsCountsWrongStrokesFliesTheBonusesToTheBankAndRecordsTheSymbol()
        {
            Load("Minigame1");
            Do("click Btn2", "wait 3");
            int errors = 0;
            Find<WritingBoardA>("WritingBoard").OnWritingError.AddListener(() => errors++);
            // A press and release away from the part counts as one writing error. It is counted by
            // a listener added after the board appeared.
            Do("press 0 0", "release");
            TraceParts(2);
            Assert.Equal(1, errors);
            // Two traced parts send the bonus flying: after 0.9 s it is within a quarter of its
            // starting distance to the bank, and after 1.4 s the amount reads 2, Fill is gone and
            // no stroke is left.
            Transform bonus = Controller.CurrentSymbol.BonusPositions[0].GetChild(0);
            Vector3 bank = Find<Transform>("BonusBank").position;
            float distance = Vector2.Distance(bonus.position, bank);
            Do("wait 0.9");
            Assert.True(Vector2.Distance(bonus.position, bank) < distance / 4f);
            Do("wait 0.5");
            Assert.Equal("2", Find<Text>("Amount").text);
            Assert.False(Active("Fill"));
            Assert.Equal(0, Tracing.Strokes());

            // Finishing the next part alone does not complete the symbol; only the last part does.
            // After that the amount reaches 7 and symbol 3 follows.
            TraceParts(1);
            Assert.False(GameProfile.Instance.IsSymbolDone(1, "2"));
            TraceParts(1);
            Do("wait 3");
            Assert.True(GameProfile.Instance.IsSymbolDone(1, "2"));
            Assert.Equal("7", Find<Text>("Amount").text);
            Assert.Equal("3", Current);
            // Split(' ')[2] takes the clip name from a line such as "MasterAudio: play cg_6 on
            // Voice", so the two voice clips must come in this order.
            Assert.Equal(new[] { "cg_6", "cg_2" }, Player.Lines.Where(l => l.Contains(" cg_")).Select(l => l.Split(' ')[2]));
            Assert.Contains("Countly: mg1_success_2 1", Player.Lines);
            Assert.Empty(Player.Errors);
        }

        [Fact]
        public void AStrokeMustStartAtThePartsStartFollowItsPointsInOrderWithinTheToleranceAndReachItsEnd()
        {
            Load("Minigame1");
            Do("click Btn2", "wait 3");
            int errors = 0;
            WritingBoardA board = Find<WritingBoardA>("WritingBoard");
            board.OnWritingError.AddListener(() => errors++);
            // way holds the part's points in world space and is read once; each stroke below is
            // shifted by its first argument.
            Vector2[] way = Way();

            // A press at y 4 lies outside the symbol, so the board is writing and reports out of
            // area until the release.
            Do("press 0 4");
            Assert.True(board.checkIsWriting() && board.checkOutOfAreaSymbol());
            Do("release");
            Assert.False(board.checkIsWriting());
            // Four failing strokes follow: skipping the start point, jumping from start to end,
            // shifted 0.7 up, and stopping before the end. With the out-of-area press this makes 5
            // errors. None of them counts as a stroke, so the part's first point stays the same.
            Tracing.Stroke(Vector2.zero, way[1], way[2], way[3]);
            Tracing.Stroke(Vector2.zero, way[0], way[3]);
            Tracing.Stroke(new Vector2(0f, 0.7f), way);
            Tracing.Stroke(Vector2.zero, way[0], way[1], way[2]);
            Assert.Equal(5, errors);
            Assert.Equal(0, Tracing.Strokes());
            Assert.Equal(way[0], Way()[0]);

            // A shift of (0.3, 0.3), about 0.42 away, is inside the tolerance: there is no error,
            // one stroke is counted, and the next part begins at a new point.
            Tracing.Stroke(new Vector2(0.3f, 0.3f), way);
            Assert.Equal(5, errors);
            Assert.False(board.checkOutOfAreaSymbol());
            Assert.Equal(1, Tracing.Strokes());
            Assert.NotEqual(way[0], Way()[0]);
        }

        [Theory]
        [InlineData(0, "bank_empty")]
        [InlineData(3, "bank_quarter")]
        [InlineData(5, "bank_half")]
        [InlineData(9, "bank_full")]
        public void TheBankFillsWithTheDoneSymbolsAndTheMedal(int done, string sprite)
        {
            // Enumerable.Range(1, done) marks symbols 1 to done as done. Counts of 0, 3, 5 and 9
            // give the empty, quarter, half and full bank sprites.
            Done(1, Enumerable.Range(1, done).Select(i => i.ToString()).ToArray());
            Load("Minigame1");
            var gui = (WritingBoardGuiA)Find<WritingBoardA>("WritingBoard").Gui;
            Assert.Equal(sprite, gui.BonusBank.GetComponent<Image>().sprite.name);
        }

        [Fact]
        public void ANewMedalOnAFreeLevelShowsTheMedalScreenAndContinueGoesToTheNextSymbol()
        {
            Done(1, "1", "2");
            Load("Minigame1");
            // key G finishes the current symbol. With symbols 1 and 2 already done, this makes a
            // third, which earns bronze.
            Do("click Btn3", "wait 3", "key G", "wait 3");
            Assert.Equal("medal_bronze", Find<Image>("Medal").sprite.name);
            Assert.False(Active("WritingBoardGui"));
            Do("click MedalContinue", "wait 3");
            Assert.False(Active("MedalScreen"));
            Assert.True(Active("WritingBoardGui"));
            Assert.Equal("4", Current);
            Assert.Empty(Player.Errors);
        }

        [Fact]
        public void GoldResetsTheMinigamePlaysTheThankYouScreenThenTheMenuLoads()
        {
            // With nine symbols done, the tenth earns gold. Gold clears the minigame's done count
            // and medal before the thank-you screen and the Menu load.
            Done(1, "1", "2", "3", "4", "5", "6", "7", "8", "9");
            Load("Minigame1");
            Do("click Btn10", "wait 3", "key G", "wait 3");
            Assert.Equal("medal_gold", Find<Image>("Medal").sprite.name);
            Do("click MedalContinue", "wait 0.5");
            Assert.True(Active("ThankYouScreen"));
            Assert.Equal(0, GameProfile.Instance.GetDoneSymbolCount(1));
            Assert.Equal(MiniGameData.MEDAL.NONE, GameProfile.Instance.GetCurrentMedal(1));
            Do("wait 3");
            Assert.Equal("Menu", Player.CurrentScene);
            Assert.Empty(Player.Errors);
        }

        [Fact]
        public void OnADemoLevelAMedalShowsNoScreenAndTheNextSymbolFollows()
        {
            // On a DEMO_IAP level the board starts without a button tap. key G finishes symbol 1,
            // the third done alongside 2 and 3, so bronze is stored without the medal screen and
            // symbol 2 follows.
            SetLevel(1, GameData.TYPE_LEVEL.DEMO_IAP);
            Done(1, "2", "3");
            Load("Minigame1");
            Do("wait 2", "key G", "wait 3");
            Assert.Equal(MiniGameData.MEDAL.BRONZE, GameProfile.Instance.GetCurrentMedal(1));
            Assert.False(Active("MedalScreen"));
            Assert.Equal("2", Current);
        }

        [Fact]
        public void TheWritingScreenButtonsHelpWrapAroundRestartTheStepsAndLeave()
        {
            Load("Minigame1");
            // Kit.New builds a WritingBoardA TaskData with _symbolPos (0.5, 0), and Set places it
            // on the board. This lets the test check that Restart puts the symbol back at that
            // local position.
            Find<WritingBoardA>("WritingBoard").Set("_taskData", Kit.New(typeof(WritingBoardA), "TaskData").Set("_symbolPos", new Vector2(0.5f, 0f)));
            Do("click Btn10", "wait 3", "click Help");
            Assert.True(Active("HelpScreen"));
            // A stroke made while the help screen is up is not counted.
            Do("press -1.6 0.8", "move -1 1.5", "release");
            Assert.Equal(0, Tracing.Strokes());
            Do("click HelpContinue", "wait 2");
            Assert.False(Active("HelpScreen"));
            Assert.True(Active("Hint"));

            // Next from symbol 10 wraps to 1, and Prev goes back to 10. The first change shows an
            // interstitial and then loads another one, as the Admob lines show.
            Do("click Next", "wait 2");
            Assert.Equal("1", Current);
            Do("click Prev", "wait 2");
            Assert.Equal("10", Current);
            Assert.Equal(new[] { "Admob: interstitial loaded", "Admob: interstitial shown and closed", "Admob: interstitial loaded" },
                Player.Lines.Where(l => l.StartsWith("Admob:")));
            Assert.Contains("AdmobAdListener - OnDismissScreenInterstitial() Fired.", Player.Lines);

            // After three parts the Fill is gone. Restart brings it back with the symbol at the
            // position from _taskData, and three more parts empty it again.
            TraceParts(3);
            Do("wait 1.5");
            Assert.False(Active("Fill"));
            Do("click Restart", "wait 0.1");
            Assert.True(Active("Fill"));
            Assert.Equal(new Vector3(0.5f, 0f, 0f), Controller.CurrentSymbol.transform.localPosition);
            TraceParts(3);
            Do("wait 1.5");
            Assert.False(Active("Fill"));

            Do("key G", "wait 3");
            Assert.True(GameProfile.Instance.IsSymbolDone(1, "10"));
            Assert.Equal("1", Current);
            // Back returns to the buttons and Home to the Menu. Each button used along the way
            // sends its own Countly event once.
            Do("click Back", "wait 2");
            Assert.True(Active("Btn10"));
            Assert.False(Active("WritingBoardGui"));
            Do("click Home", "wait 1");
            Assert.Equal("Menu", Player.CurrentScene);
            foreach (string sent in new[] { "help_button", "next_trace", "prev_trace", "refresh_button", "123_button", "main_menu" })
            {
                Assert.Contains("Countly: mg1_" + sent + " 1", Player.Lines);
            }
            Assert.Empty(Player.Errors);
        }

        [Theory]
        [InlineData(1, "1", "3", "10")]
        [InlineData(5, "Square", "Rectangle", "Circle")]
        [InlineData(6, "11", "13", "20")]
        [InlineData(7, "Robot0", "Robot2", "Robot11")]
        [InlineData(8, "10", "30", "90")]
        public void ADemoStartsAtItsSymbolAndItsBoundariesLeadToTheAccessMenu(int minigameId, string start, string last, string before)
        {
            // Each row gives the demo's first symbol, the symbol two Next clicks reach, and a
            // symbol past the demo's end.
            SetLevel(minigameId, GameData.TYPE_LEVEL.DEMO_IAP);
            Load("Minigame" + minigameId);
            Do("wait 2");
            Assert.Equal(start, Current);
            Do("click Next", "wait 2", "click Next", "wait 2");
            Assert.Equal(last, Current);
            // One Next past the last demo symbol loads the Menu with its access menu. Back leaves
            // without it, and Prev on the first symbol opens it again.
            Do("click Next", "wait 0.1");
            Assert.Equal("Menu", Player.CurrentScene);
            Assert.True(Shown("AccessMenu"));

            Load("Minigame" + minigameId);
            Do("wait 2", "click Back", "wait 0.6");
            Assert.Equal("Menu", Player.CurrentScene);
            Assert.False(Shown("AccessMenu"));
            Load("Minigame" + minigameId);
            Do("wait 2", "click Prev", "wait 0.1");
            Assert.Equal("Menu", Player.CurrentScene);
            Assert.True(Shown("AccessMenu"));
            // The symbol past the demo's end is never voiced, so the demo boundary leaves before
            // that symbol loads.
            Assert.DoesNotContain(Player.Lines, l => l.Contains("symbol_" + before));
        }
    }
}
