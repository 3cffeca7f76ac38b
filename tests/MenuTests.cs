/*
 * Drives the Menu scene. MenuTest supplies helpers shared by the menu suites, and MenuTests checks
 * what Start places and how each control responds. The helpers are static and read their state
 * anew on each call, through Find by active object name and through GameData.Instance, so they
 * always see the scene from the last Load. Gated actions go through ParentMode or Swipe. A return
 * from a minigame is played by DemoReturn, which sets GamePropertyManager's fields before the
 * load.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.Hosting;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>The Menu scene's helpers: what shows, the parent's hold and swipe, a return from a demo level.</summary>
    public abstract class MenuTest : GameTest
    {
        /// <summary>
        /// This is looked up anew on each use, so it refers to the Menu of the latest loaded scene.
        /// </summary>
        protected static Menu Menu => Find<Menu>("Menu");

        protected static GameData Data => GameData.Instance;

        /// <summary>
        /// Commands.Find sees only active objects, so this needs the info popup to be open.
        /// </summary>
        protected static string InfoText => Find<Text>("InfoPopupText").text;

        /// <summary>
        /// Holding for 3.1 s passes the 3 s hold that the parent button needs; the holding test
        /// shows that 2.9 s is not enough.
        /// </summary>
        protected static void ParentMode()
        {
            Do("down ParentButton", "wait 3.1", "up ParentButton");
        }

        /// <summary>The parent's swipe on the gate from y -1 by dy world units (102.4 screen pixels each).</summary>
        protected static void Swipe(float dy)
        {
            // move takes an absolute target, so dy - 1 ends the swipe dy units above the press at
            // y -1. For example, Swipe(1f) moves to y 0 and Swipe(0.45f) to y -0.55. The invariant
            // culture keeps the decimal separator a dot on any locale.
            Do("press 0 -1", "down SwipeArea", "move 0 " + (dy - 1f).ToString(CultureInfo.InvariantCulture), "up SwipeArea", "release");
        }

        /// <summary>The menu as a minigame's demo end loads it.</summary>
        protected static void DemoReturn(int level)
        {
            // Both fields are set before Load so that the menu finds them when it opens.
            GamePropertyManager.Instance.PlayedLevel = level;
            GamePropertyManager.Instance.IsNeedToShowAccessMenu = true;
            Load("Menu");
        }
    }

    public class MenuTests : MenuTest
    {
        [Fact]
        public void StartPlacesTheBuildsArtTheLocksOfTheSavedLevelTypesTheButtonsAndTheMusic()
        {
            Load("Menu");
            // Only levels 6 and 7 start locked. The loop covers every minigame and pairs each
            // Level image with its own level sprite.
            Do("wait 0.5");
            Assert.Equal("menu_background", Find<Image>("Background").sprite.name);
            for (int i = 1; i <= GameSettings.miniGameCount; i++)
            {
                Assert.Equal("level_" + i, Find<Image>("Level" + i).sprite.name);
                Assert.Equal(i == 6 || i == 7, Shown("Lock" + i));
            }
            Assert.Equal("run", Find<SkeletonAnimation>("Dog").AnimationName);
            // Exactly one of the menu's symbols is active at start.
            Assert.Single(Menu.ListSymbols, s => s.activeSelf);
            Assert.True(Shown("ExtraRate") && Shown("ExtraFacebook") && Shown("ExtraTwitter") && Shown("ExtraAd") && Shown("AdStrip"));
            Assert.True(Shown("UnlockAll") && !Shown("FaceMainMenu"));
            Assert.Contains("MasterAudio: playlist menu", Player.Lines);
            Assert.Contains("Countly: screen_main 1", Player.Lines);
            Assert.Empty(Player.Errors);
        }

        [Fact]
        public void AfterARestTheDogRunsOffAlsoAtSlowFrames()
        {
            Load("Menu");
            SkeletonAnimation dog = Find<SkeletonAnimation>("Dog");
            string before = null;
            // The loop runs until the dog returns to run right after a bow or tail rest, and the
            // 1000-frame cap makes a stuck dog fail rather than hang. The 0.15 s frames check that
            // the run still moves the dog when frames are long.
            for (int frame = 0; !(dog.AnimationName == "run" && (before == "bow" || before == "tail")); frame++)
            {
                Assert.True(frame < 1000);
                before = dog.AnimationName;
                Player.Frame(0.15f);
            }
            float x = dog.transform.position.x;
            Player.Run(1f, 0.15f);
            Assert.NotEqual(x, dog.transform.position.x);
        }

        [Fact]
        public void ALevelTapPlaysAFreeOrDemoLevelAndOpensTheMenuOfALockedOne()
        {
            Load("Menu");
            Do("click Level6", "wait 1");
            Assert.True(Shown("LevelPurchase") && !Shown("LevelSocial"));
            Do("click AccessClose", "click Level7", "wait 1");
            Assert.True(Shown("LevelSocial") && !Shown("LevelPurchase"));

            // Dragging Levels 1 unit to the left scrolls the row. After the round trip to
            // Minigame4, LevelItems is at x -100 within one decimal, so the scroll position
            // survives the scene load.
            Do("click AccessClose", "press 0 1", "down Levels", "move -1 1", "up Levels", "release", "click Level4", "wait 1");
            Assert.Equal("Minigame4", Player.CurrentScene);
            Assert.Equal(4, GamePropertyManager.Instance.PlayedLevel);
            Load("Menu");
            Assert.Equal(-100f, Find<RectTransform>("LevelItems").anchoredPosition.x, 1);
            Assert.Empty(Player.Errors);
        }

        [Fact]
        public void HoldingTheParentButtonFillsItAndOpensParentModeOnAboutAndAnEarlyReleaseEmptiesIt()
        {
            Load("Menu");
            // After 1.5 s of the 3 s hold the fill is at half, and releasing early empties it at
            // once.
            Do("down ParentButton", "wait 1.5");
            Assert.Equal(0.5f, Find<Image>("ParentFill").fillAmount, 1);
            Do("up ParentButton");
            Assert.Equal(0f, Find<Image>("ParentFill").fillAmount);

            // At 2.9 s parent mode is not open yet. Another 0.2 s passes the 3 s mark, and the
            // menu opens on the About tab with a parent poll asked.
            Do("down ParentButton", "wait 2.9");
            Assert.False(Shown("ParentMenu"));
            Do("wait 0.2", "up ParentButton");
            Assert.True(Shown("AboutPanel") && !Shown("SoundsPanel") && !Shown("ProfilePanel"));
            Assert.Contains("Polljoy: poll PARENT asked, none to show", Player.Lines);
        }

        [Fact]
        public void ATabShowsItsPanelAndArrowAndHomeClosesParentMode()
        {
            Load("Menu");
            ParentMode();
            string[] tabs = { "Sounds", "Profile", "About" };
            // Each tab click must show exactly its own panel and arrow, checked against all three
            // tabs.
            foreach (string tab in tabs)
            {
                Do("click Tab" + tab);
                foreach (string other in tabs)
                {
                    Assert.Equal(other == tab, Shown(other + "Panel"));
                    Assert.Equal(other == tab, Shown("Tab" + other + "Arrow"));
                }
            }
            Do("click Home");
            Assert.False(Shown("ParentMenu"));
        }

        [Fact]
        public void SoundButtonsSwapTheirSpritesAndMuteAndSoundOffWaitsForItsClick()
        {
            Load("Menu");
            ParentMode();
            // A clicked button shows the other state's sprite, so MusicOff shows sound_enabled
            // once music is off. SoundOff alone waits: right after its click soundEnabled is still
            // true, and only after 0.3 s are all three flags off.
            Do("click TabSounds", "click MusicOff", "click VoiceOff", "click SoundOff");
            Assert.Equal("sound_enabled", Find<Image>("MusicOff").sprite.name);
            Assert.Equal("sound_disabled", Find<Image>("VoiceOn").sprite.name);
            Assert.True(Data.soundEnabled);
            Do("wait 0.3");
            Assert.False(Data.soundEnabled || Data.musicEnabled || Data.voiceEnabled);
            Assert.Equal("sound_enabled", Find<Image>("SoundOff").sprite.name);
            // There is one mute line each, in the order playlist, Voice bus, Effects bus.
            Assert.Equal(new[] { "MasterAudio: mute playlist", "MasterAudio: mute bus Voice", "MasterAudio: mute bus Effects" },
                Player.Lines.Where(l => l.Contains(": mute")));
        }

        [Fact]
        public void ProfilesAreAddedUpToThreeChosenRenamedAndDeletedAlwaysKeepingACurrentOne()
        {
            Load("Menu");
            ParentMode();
            Do("click TabProfile");
            Assert.False(Shown("DeleteProfile"));
            // The 3 s wait lets the profile panel slide in, and by then ProfileLeft sits at x
            // -1000.
            Do("click AddProfile", "wait 3");
            Assert.Equal(-1000f, Find<RectTransform>("ProfileLeft").anchoredPosition.x);
            // The second added profile gets no typed name and keeps Kids, the same name the first
            // profile has. With three profiles, AddProfile hides.
            Do("type NameInput Anna", "click ProfileBack", "wait 3", "click AddProfile", "wait 3", "click ProfileBack", "wait 3");
            Assert.False(Shown("AddProfile"));
            Assert.Equal(new[] { "Kids", "Anna", "Kids" }, Data.listProfiles.Select(p => p.name));
            Assert.Equal("Anna", Find<Text>("Profile2Name").text);

            Do("click Profile2");
            Assert.Equal(2, Data.currentProfile.id);
            Assert.True(Shown("Profile2Chosen") && !Shown("Profile3Chosen"));
            // Home while the delete question is up does not leave parent mode, and DeleteNo keeps
            // all three profiles.
            Do("click DeleteProfile", "click Home", "click DeleteNo");
            Assert.True(Shown("ParentMenu"));
            Assert.Equal(3, Data.listProfiles.Count);
            // Two confirmed deletes leave only the profile with id 3, which becomes current. With
            // one profile left, DeleteProfile hides and AddProfile shows again.
            Do("click DeleteProfile", "click DeleteYes", "click DeleteProfile", "click DeleteYes");
            Assert.Equal(new[] { 3 }, Data.listProfiles.Select(p => p.id));
            Assert.Same(Data.listProfiles[0], Data.currentProfile);
            Assert.True(Shown("AddProfile") && !Shown("DeleteProfile"));
            Assert.Empty(Player.Errors);
        }

        [Fact]
        public void TheChooserShowsTheProfilesCentredAndATapMakesOneCurrent()
        {
            // With every level unlocked, the UnlockAll button gives way to FaceMainMenu, which
            // opens the profile chooser.
            Data.addUserProfile();
            for (int level = 1; level <= GameSettings.miniGameCount; level++)
            {
                Data.unlockLevel(level);
            }
            Load("Menu");
            Assert.False(Shown("UnlockAll"));
            // Opened twice, the chooser row sits at x 150 both times, so reopening does not shift
            // it. With two profiles, only Choose1 and Choose2 show.
            for (int time = 0; time < 2; time++)
            {
                Do("click FaceMainMenu");
                Assert.True(Shown("Choose2") && !Shown("Choose3"));
                Assert.Equal(150f, Find<RectTransform>("ChooserRow").anchoredPosition.x);
                Do("click ChooserClose");
            }
            Do("click FaceMainMenu");
            // The profile added last is current, so Choose2 starts marked until Choose1 is tapped.
            Assert.True(Shown("Choose2Chosen"));
            Do("click Choose1");
            Assert.Equal(1, Data.currentProfile.id);
            Assert.True(Shown("Choose1Chosen") && !Shown("Choose2Chosen"));
        }

        [Fact]
        public void APhotoIsSavedAndShownOnTheSlotTheEditPanelAndBothFacesAlsoAfterARestart()
        {
            Load("Menu");
            ParentMode();
            // CameraNo closes the camera question without a photo. The second try goes through
            // CameraYes, and the 0.2 s wait lets the camera run before MakePhoto.
            Do("click TabProfile", "click EditProfile", "wait 3", "click ChangePhoto", "click CameraNo");
            Assert.False(Shown("CameraPopup"));
            Do("click ChangePhoto", "click CameraYes", "wait 0.2", "click MakePhoto");
            Assert.True(File.Exists(Path.Combine(DataPath, "capture_1.jpg")));
            // The same 640-pixel-wide photo must reach all four images, and the profile slot keeps
            // its 4:3 aspect at 160 by 120.
            RawImage[] photos = { Menu.itemEditProfile.imagePhoto, Find<RawImage>("Profile1Photo"), Menu.faceInParentMenu, Menu.faceInMainMenu };
            Assert.All(photos, photo => Assert.Equal(640, photo.texture.width));
            Assert.Equal(new Vector2(160f, 120f), photos[1].rectTransform.sizeDelta);

            // After the restart, the main menu face is read back from the saved photo.
            Launch.Fresh();
            Load("Menu");
            Assert.Equal(640, Menu.faceInMainMenu.texture.width);
        }

        [Fact]
        public void AboutLinksOpenTheirAddressesAndRateAsksPolljoyAndOfflineEachSaysSo()
        {
            Load("Menu");
            ParentMode();
            Do("click AboutFacebook", "click AboutMail", "click AboutWeb", "click AboutRate");
            Assert.Equal(new[] { "OpenURL: http://127.0.0.1/facebook", "OpenURL: mailto:support@localhost", "OpenURL: http://127.0.0.1/", "Polljoy: poll RATE asked, none to show" },
                Player.Lines.Where(l => l.StartsWith("OpenURL") || l.StartsWith("Polljoy: poll R")));

            Player.Lines.Clear();
            // With the network off, each About link shows the offline popup and neither opens an
            // address nor asks Polljoy.
            Do("network off");
            foreach (string link in new[] { "Facebook", "Mail", "Web", "Rate" })
            {
                Do("click About" + link);
                Assert.Equal("No internet connection", InfoText);
                Do("click InfoClose");
            }
            Assert.DoesNotContain(Player.Lines, l => l.StartsWith("OpenURL") || l.StartsWith("Polljoy: poll"));
        }

        [Theory]
        [InlineData(BUILD.DOG)]
        [InlineData(BUILD.GIRL)]
        [InlineData(BUILD.BOYFISH)]
        [InlineData(BUILD.GIRLFISH)]
        [InlineData(BUILD.MERMAID)]
        public void TheBuildsCharacterCrossesBackAndForthChangingStateWithOneSymbolAPass(BUILD build)
        {
            // The build's personage is loaded as an asset before the scene loads, and the fixed
            // random seed makes the character's walk the same on every run.
            var config = (BuildSettingAsset)Resources.Load("BuildConfigAsset");
            config.buildType = build;
            config.personage = Player.Asset(() => MenuArt.Personage(build));
            UnityEngine.Random.InitState(1);
            Load("Menu");
            Transform character = Find<Transform>(config.personage.name);
            var animations = new HashSet<string>();
            var sides = new List<float>();
            // 400 steps of 0.1 s cover 40 s. A side is recorded when localPosition.x goes beyond
            // ±450 on a side other than the last one recorded, so -1, 1, -1, 1 means the character
            // reached the far left and the far right twice each, alternating, while never more
            // than one symbol showed.
            for (int i = 0; i < 400; i++)
            {
                Do("wait 0.1");
                animations.Add(character.GetComponent<SkeletonAnimation>().AnimationName);
                float x = character.localPosition.x;
                if (Mathf.Abs(x) > 450f && (sides.Count == 0 || sides.Last() != Mathf.Sign(x)))
                {
                    sides.Add(Mathf.Sign(x));
                }
                Assert.True(Menu.ListSymbols.Count(s => s.activeSelf) <= 1);
            }
            Assert.Equal(new[] { -1f, 1f, -1f, 1f }, sides.Take(4));
            Assert.True(animations.Count >= 2);
            Assert.Empty(Player.Errors);
        }

        [Fact]
        public void DecorationsPulseTheLevelsOrderTheCanvasesAndShadeTheTitleFromBottomToTop()
        {
            Load("Menu");
            Transform level = Find<Transform>("Level1");
            var widths = new List<float>();
            // The level's x and y scales always add up to 2, so one axis stretches while the other
            // squashes. Over 1.5 s, the width passes both 0.96 and 1.04.
            for (int i = 0; i < 30; i++)
            {
                Do("wait 0.05");
                widths.Add(level.localScale.x);
                Assert.Equal(2f, level.localScale.x + level.localScale.y, 3);
            }
            Assert.True(widths.Min() < 0.96f && widths.Max() > 1.04f);
            string[] canvases = { "BackgroundCanvas", "MenuCanvas", "AdCanvas", "PopupCanvas" };
            Assert.Equal(new[] { 0, 1, 2, 3 }, canvases.Select(c => Find<Canvas>(c).sortingOrder));
            // show Title logs the title's vertex colours. The line ends with its four corners,
            // where the first and last colours match and the middle two match.
            Do("show Title");
            Assert.EndsWith("corners=FF5000,FFD200,FFD200,FF5000", Player.Lines.Last());
        }
    }
}
