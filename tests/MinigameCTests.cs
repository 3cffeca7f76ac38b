/*
 * Drives the animated-letter minigame, where letters are Spine skeletons, with scripted input, and
 * checks board marks, the intro and object sequences, navigation, demo routing, timeScale
 * normalization and bone overrides. The helpers read live state: Anim names the animation on track
 * 0, Overridden lists the slots whose material name ends in "_OVERRIDEN", and Played scans the
 * player log for a sound on the Effects or Voice channel. A tap on an object starts its in and out
 * animations, and IsPlayingSequence turns false when the skeleton returns to the intro. Unlike the
 * tracing game, tapping a letter on the board marks it done at once.
 */
using System;
using System.Linq;
using Assets.Scripts.Minigames.Profile;
using Assets.Scripts.Minigames.SymbolsBoard;
using Example;
using UnityEngine;
using UnityEngine.Hosting;
using Xunit;

namespace Tests
{
    /// <summary>The animated letters (controller C) through the example's Minigame2 and LetterTest scenes.</summary>
    public class MinigameCTests : GameTest
    {
        private static SkeletonAnimation Spine(string name = "anim_Aa(Clone)") => Find<SkeletonAnimation>(name);

        /// <summary>
        /// Gives null when track 0 has no entry.
        /// </summary>
        private static string Anim(SkeletonAnimation spine) => spine.state.GetCurrent(0)?.Animation.Name;

        /// <summary>
        /// Joins slot names in the skeleton's slot order, so the expected strings follow that
        /// order.
        /// </summary>
        private static string Overridden(SkeletonAnimation spine) =>
            string.Join(",", spine.skeleton.Slots.Where(s => spine.GetMaterial(s).name.EndsWith("_OVERRIDEN")).Select(s => s.Data.Name));

        private static bool BoardShown => Find<SymbolsBoardC>("SymbolsBoard").IsShown;

        /// <summary>
        /// True if the sound was played on either channel.
        /// </summary>
        private static bool Played(string sound) => Player.Lines.Contains("MasterAudio: play " + sound + " on Effects")
            || Player.Lines.Contains("MasterAudio: play " + sound + " on Voice");

        [Fact]
        public void TheBoardShowsTheNamesAndPicturePlacesOfDoneLettersAndLocksOnASocialLevel()
        {
            GameProfile.Instance.OnSymbolDone(2, "B");
            Load("Minigame2");
            // Without true only active children are listed, so "Name" shows only on the done B and
            // "Lock" only on D.
            string[] marks = "ABCD".Select(c => string.Join(",", Find<Transform>("Btn" + c).GetComponentsInChildren<Transform>()
                .Select(t => t.name).Where(n => n == "Name" || n == "Lock"))).ToArray();
            Assert.Equal(new[] { "", "Name", "", "Lock" }, marks);
            // A done letter's picture sits at x = 0.5, while one not done stays at 0.
            Assert.Equal(0.5f, Find<Transform>("BtnB").GetComponentInChildren<SymbolImageC>().transform.localPosition.x);
            Assert.Equal(0f, Find<Transform>("BtnA").GetComponentInChildren<SymbolImageC>().transform.localPosition.x);
            Do("click BtnD", "wait 0.1");
            Assert.Equal("Menu", Player.CurrentScene);
            Assert.True(Shown("AccessMenu"));
            // Tapping a locked letter does not mark it done.
            Assert.False(GameProfile.Instance.IsSymbolDone(2, "D"));
        }

        [Fact]
        public void ATapOnALetterRecordsItFadesTheLoaderAndPlaysTheIntroWhoseEndPlaysItsSound()
        {
            Load("Minigame2");
            // 0.15 s after the tap the letter is already recorded as done, and the fade is partway
            // (alpha between 0.2 and 0.8).
            Do("click BtnA", "wait 0.15");
            Assert.True(GameProfile.Instance.IsSymbolDone(2, "A"));
            Assert.InRange(Find<UnityEngine.UI.Image>("Fade").color.a, 0.2f, 0.8f);
            Do("wait 0.5");
            Assert.False(BoardShown);
            Assert.Equal("anim_Aa_intro", Anim(Spine()));
            // During the intro all four object slots are overridden.
            Assert.Equal("ball,ball_shadow,bird,bird_shadow", Overridden(Spine()));
            // The intro's sound comes between 4.15 s and 4.65 s after the tap.
            Do("wait 3.5");
            Assert.False(Played("anim_Aa_intro"));
            Do("wait 0.5");
            Assert.True(Played("anim_Aa_intro"));
            Assert.Empty(Player.Errors);
        }

        [Fact]
        public void ATapOnAnObjectRunsItsSequenceAndATapMeanwhileCancelsItForTheTappedObjectsThenReplayResets()
        {
            Load("Minigame2");
            // A tap at -3 -2 hits the ball, whose slots then stop being overridden.
            Do("click BtnA", "wait 5", "press -3 -2", "release");
            AnimLettersGame game = Find<AnimLettersGame>("AnimLettersGame");
            Assert.True(Played("obj_ball") && game.IsPlayingSequence);
            Assert.Equal("bird,bird_shadow", Overridden(Spine()));
            Assert.Equal("anim_Aa_ball_in", Anim(Spine()));
            // Tapping the bird while the ball's sequence runs switches to the bird's sequence, and
            // neither object stays overridden.
            Do("wait 1", "press 3 2", "release");
            Assert.True(Played("obj_bird") && game.IsPlayingSequence);
            Assert.Equal("", Overridden(Spine()));
            Assert.Equal("anim_Aa_bird_in", Anim(Spine()));
            // bird_in is still playing 4.2 s after the bird tap and has become bird_out by 4.8 s;
            // the sequence is over by 8 s.
            Do("wait 4.2");
            Assert.Equal("anim_Aa_bird_in", Anim(Spine()));
            Do("wait 0.6");
            Assert.Equal("anim_Aa_bird_out", Anim(Spine()));
            Do("wait 3.2");
            Assert.False(game.IsPlayingSequence);
            Assert.Equal("anim_Aa_intro", Anim(Spine()));
            // Back in the intro, the animation resumes at IntroTime or later, not from zero.
            Assert.True(Spine().state.GetCurrent(0).time >= LetterScenes.IntroTime);

            // Replay during a running sequence restores all overrides, restarts the intro near
            // time zero, sets timeScale back to 1 and is counted in the log.
            Do("press 3 2", "release", "click Replay");
            Assert.Equal("ball,ball_shadow,bird,bird_shadow", Overridden(Spine()));
            Assert.InRange(Spine().state.GetCurrent(0).time, 0f, 0.05f);
            Assert.Equal(1f, Spine().timeScale);
            Assert.Contains("Countly: mg2_refresh_button 1", Player.Lines);
            Assert.Empty(Player.Errors);
        }

        [Fact]
        public void NextAndPreviousWrapBackGoesToTheBoardAndHomeToTheMenu()
        {
            SetLevel(2, GameData.TYPE_LEVEL.FREE);
            Load("Minigame2");
            // Next from Z wraps to A, and Prev from A wraps back to Z.
            Do("click BtnZ", "wait 1", "click Next", "wait 1");
            Assert.Equal("anim_Aa_intro", Anim(Spine()));
            Do("click Prev", "wait 1");
            Assert.Equal("anim_Zz_intro", Anim(Spine("anim_Zz(Clone)")));
            Assert.False(Active("anim_Aa(Clone)"));
            Do("click Back", "wait 1");
            // Back shows the board and hides both the skeleton and the game GUI.
            Assert.True(BoardShown && Active("Name"));
            Assert.False(Active("anim_Zz(Clone)") || Active("AnimLettersGameGui"));
            Do("click BtnC", "wait 1", "click Home", "wait 1");
            Assert.Equal("Menu", Player.CurrentScene);
            Assert.Empty(Player.Errors);
        }

        [Theory]
        [InlineData("Next", "Next", "Next", "C", "D")]
        [InlineData("Prev", null, null, "A", "Z")]
        public void TheDemoOpensOnAAndSendsTheChildToTheAccessMenuPastItsLetters(string step, string step2, string step3, string last, string beyond)
        {
            SetLevel(2, GameData.TYPE_LEVEL.DEMO_IAP);
            Load("Minigame2");
            Do("wait 0.1");
            Assert.False(BoardShown);
            Assert.Equal("anim_Aa_intro", Anim(Spine()));
            // Only the non-null entries are clicked: the Next row clicks Next twice to reach C,
            // while the Prev row stays on A.
            foreach (string button in new[] { step2, step3 }.Where(b => b != null))
            {
                Do("click " + button, "wait 1");
            }
            Assert.NotNull(Spine("anim_" + last + last.ToLower() + "(Clone)"));
            // Stepping past the demo's last letter (Next from C, Prev from A) leaves for the Menu
            // scene without marking the letter beyond as done.
            Do("click " + step, "wait 0.1");
            Assert.Equal("Menu", Player.CurrentScene);
            Assert.True(Shown("AccessMenu"));
            Assert.False(GameProfile.Instance.IsSymbolDone(2, beyond));
        }

        [Fact]
        public void TheLetterTestScenePlaysTheIntroRunsTapsAndGoesHome()
        {
            Load("LetterTest");
            SkeletonAnimation spine = Spine("anim_Aa");
            Assert.Equal("anim_Aa_intro", Anim(spine));
            // In the test scene the bird is tapped after 4.5 s and the skeleton is back in the
            // intro 9.2 s later.
            Do("wait 4.5", "press 3 2", "release");
            Assert.Equal("anim_Aa_bird_in", Anim(spine));
            Assert.Equal("ball,ball_shadow", Overridden(spine));
            Do("wait 9.2");
            Assert.Equal("anim_Aa_intro", Anim(spine));
            Assert.False(Find<AnimLettersGameTest>("AnimLettersGameTest").IsPlayingSequence);
            Do("click Home", "wait 1");
            Assert.Equal("Menu", Player.CurrentScene);
            Assert.Empty(Player.Errors);
        }

        [Theory]
        [InlineData("-3 -2", false, 2f)]
        [InlineData("3 2", false, 1f)]
        [InlineData("3 2", true, 0.5f)]
        public void TheInAnimationIsScaledToItsTargetAndSlowedOnlyWhenAsked(string at, bool makeSlower, float scale)
        {
            Load("Minigame2");
            Do("click BtnA", "wait 1");
            AnimLettersGame game = Find<AnimLettersGame>("AnimLettersGame");
            // Reflection reaches the private letterAnimNormalizeData field and sets its
            // _makeSlower flag before the tap.
            typeof(AnimLettersGame).GetField("letterAnimNormalizeData", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .GetValue(game).Set("_makeSlower", makeSlower);
            Do("press " + at, "release");
            // Rows: the ball target plays at 2, the bird at 1, and the bird with slowing asked for
            // at 0.5.
            Assert.Equal(scale, Spine().timeScale);
        }

        [Fact]
        public void ASequenceWhoseCompleteNeverComesMovesOnAfterTheHangTimeout()
        {
            Load("Minigame2");
            Do("click BtnA", "wait 1", "press -3 -2", "release");
            // A disabled component gets no updates, so no complete event ever arrives and only the
            // hang timeout moves the sequence on.
            Spine().enabled = false;
            Do("wait 17.5");
            // Without complete events, ball_in holds until between 17.5 s and 18.1 s, then
            // ball_out lasts between 14.8 s and 15.2 s more before the intro returns.
            Assert.Equal("anim_Aa_ball_in", Anim(Spine()));
            Do("wait 0.6");
            Assert.Equal("anim_Aa_ball_out", Anim(Spine()));
            Do("wait 14.8");
            Assert.True(Find<AnimLettersGame>("AnimLettersGame").IsPlayingSequence);
            Do("wait 0.4");
            Assert.False(Find<AnimLettersGame>("AnimLettersGame").IsPlayingSequence);
            Assert.Equal("anim_Aa_intro", Anim(Spine()));
        }

        [Fact]
        public void OnlyBonesListedAsDisabledAtStartAreOverridden()
        {
            Load("Minigame2");
            // A tap at 0 0 hits the letter: its sound plays, but no sequence starts.
            Do("click BtnA", "wait 1", "press 0 0", "release");
            Assert.True(Played("obj_anim_Aa_letter"));
            Assert.False(Find<AnimLettersGame>("AnimLettersGame").IsPlayingSequence);
            SpineMeshUtils utils = Spine().GetComponent<SpineMeshUtils>();
            // Turning the letter's override on adds nothing because it was not disabled at start,
            // and turning the bird's off removes bird and bird_shadow.
            utils.SetBoneOverride("obj_anim_Aa_letter", true);
            utils.SetBoneOverride("obj_bird", false);
            Assert.Equal("ball,ball_shadow", Overridden(Spine()));
        }

        [Fact]
        public void LetterIdsAreSingleCharacters()
        {
            Load("Minigame2");
            SymbolsBoardC board = Find<SymbolsBoardC>("SymbolsBoard");
            // A two-character id throws; the board stays shown and nothing is recorded.
            Assert.Throws<Exception>(() => board.OnSymbolClick.Invoke("AB"));
            Do("wait 1");
            Assert.True(BoardShown);
            Assert.False(GameProfile.Instance.IsSymbolDone(2, "AB"));
        }
    }
}
