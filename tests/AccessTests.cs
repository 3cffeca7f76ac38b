/*
 * Drives the Menu scene through the access menu, the parent gate and the extra buttons, and checks
 * the level types in GameData, the objects shown, the info popup text and the lines the player
 * logs. Each gated action is a click followed by Swipe. A paid purchase or a successful post needs
 * Unibiller.AnswerNextPurchase or SocialShare.AnswerNextPost called before that swipe; without an
 * answer a purchase reports not paid and a post fails. Launch.Fresh inside a test plays a restart:
 * static state goes back to its first values, so only what the game stored survives it.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Hosting;
using Xunit;

namespace Tests
{
    /// <summary>The access menu, the parent's swipe, the extra buttons, the ads, and what survives a restart.</summary>
    public class AccessTests : MenuTest
    {
        /// <summary>
        /// Level6 is index 5 of listlockedLevelInfo, because the lists are indexed by minigame id
        /// minus one, as SetLevel shows.
        /// </summary>
        [Fact]
        public void UnpaidPurchasesShowTheFailureAndPaidOnesUnlockTheLevelsHideTheLocksAndEndTheAds()
        {
            Load("Menu");
            // The wait lets the access menu finish opening before BuyLevel is clicked. No answer
            // is queued for this first attempt, so it ends in the unpaid failure.
            Do("click Level6", "wait 1", "click BuyLevel");
            Assert.True(Shown("ParentGate"));
            Swipe(1f);
            Assert.Equal("Failed Purchase. ERR_PURCHASE_NOT_PAID", InfoText);

            // InfoClose dismisses the failure popup so BuyLevel can be clicked again. The level_6
            // answer is queued just before the swipe that sends the purchase.
            Do("click InfoClose", "click BuyLevel");
            Unibiller.AnswerNextPurchase("level_6", true);
            Swipe(1f);
            // The 1.1 s lets the access menu close. A paid level purchase also removes the ad
            // strip, the extra ad button and the adExists flag.
            Do("wait 1.1");
            Assert.False(Shown("AccessMenu") || Shown("Lock6") || Shown("AdStrip") || Shown("ExtraAd") || Data.adExists);
            Assert.Equal(GameData.TYPE_LEVEL.FREE, Data.listlockedLevelInfo[5]);

            // Buying level_all frees every entry, hides level 7's lock and the UnlockAll button,
            // and brings FaceMainMenu in their place.
            Do("click UnlockAll", "wait 1", "click BuyAll");
            Unibiller.AnswerNextPurchase("level_all", true);
            Swipe(1f);
            Do("wait 1.1");
            Assert.All(Data.listlockedLevelInfo, type => Assert.Equal(GameData.TYPE_LEVEL.FREE, type));
            Assert.True(!Shown("Lock7") && !Shown("UnlockAll") && Shown("FaceMainMenu"));
            Assert.Empty(Player.Errors);
        }

        [Fact]
        public void ARestoreFreesALevelOnlyWhenTheStoreCountsItBought()
        {
            Load("Menu");
            // A restore with nothing bought answers with this popup text and leaves the level
            // locked.
            Do("click Level6", "wait 1", "click RestoreLevel");
            Swipe(1f);
            Assert.Equal("You have not purchasing before. Purchase now!", InfoText);
            Do("click InfoClose", "click BuyLevel");
            Unibiller.AnswerNextPurchase("level_6", true);
            Swipe(1f);

            // A new install: the game's save is gone, the store still has the purchase.
            GameData.resetProgress();
            // Launch.Fresh restores the first static values and clears any queued answers. The
            // Lock6 check after it shows that the level really is locked again before the restore
            // runs.
            Launch.Fresh();
            Load("Menu");
            Assert.True(Shown("Lock6"));
            // This restore frees level 6 (index 5) only because the level_6 purchase made before
            // the restart is still counted by the store.
            Do("click Level6", "wait 1", "click RestoreLevel");
            Swipe(1f);
            Do("wait 1.1");
            Assert.False(Shown("Lock6"));
            Assert.Equal(GameData.TYPE_LEVEL.FREE, Data.listlockedLevelInfo[5]);

            // level_all was never bought, so RestoreAll answers as an empty restore and level 7
            // keeps its lock.
            Do("click UnlockAll", "wait 1", "click RestoreAll");
            Swipe(1f);
            Assert.Equal("You have not purchasing before. Purchase now!", InfoText);
            Assert.True(Shown("Lock7"));
        }

        [Fact]
        public void OnlyAnUpwardSwipeLongerThanTheSwipeDistancePassesTheGate()
        {
            // Swipe(dy) goes from y -1 to y -1 + dy. The downward swipe and the 0.45 unit swipe
            // (about 46 screen pixels) leave the gate up, while the 0.55 unit swipe (about 56
            // pixels) passes it, so the needed distance lies between those two.
            Load("Menu");
            Do("click ExtraRate");
            Swipe(-1f);
            Swipe(0.45f);
            Assert.True(Shown("ParentGate"));
            // The rate poll is asked only once the gate is passed, so the absence of its log line
            // shows that the short swipes did nothing.
            Assert.DoesNotContain("Polljoy: poll RATE asked, none to show", Player.Lines);
            Swipe(0.55f);
            Assert.False(Shown("ParentGate"));
            Assert.Contains("Polljoy: poll RATE asked, none to show", Player.Lines);
        }

        [Fact]
        public void ASharedPostFreesASocialLevelButOpensOnlyThreeMoreSymbolsOfASymbolLevel()
        {
            Load("Menu");
            // Level7 is a social level. With no queued answer, the Facebook post fails with Failed
            // Post.
            Do("click Level7", "wait 1", "click ShareFacebook");
            Swipe(1f);
            Assert.Equal("Failed Post", InfoText);
            Do("click InfoClose", "click ShareTwitter");
            SocialShare.AnswerNextPost(true);
            Swipe(1f);
            Do("wait 1.1");
            Assert.False(Shown("Lock7") || Shown("AccessMenu"));
            Assert.Equal(GameData.TYPE_LEVEL.FREE, Data.listlockedLevelInfo[6]);
            Assert.Contains("Countly: twitter_unlock_7_success 1", Player.Lines);

            // DemoReturn(2) opens the access menu of a symbol-social level, which also shows
            // InfoAccess. A post there raises countSymbolOpened at index 1 to 6 but keeps the
            // level type. Level 5 (index 4) shows no InfoAccess, and a post there frees it.
            DemoReturn(2);
            Assert.True(Shown("LevelSocial") && Shown("InfoAccess"));
            Do("click ShareFacebook");
            SocialShare.AnswerNextPost(true);
            Swipe(1f);
            Assert.Equal(6, Data.listLockedSocialSymbol[1].countSymbolOpened);
            Assert.Equal(GameData.TYPE_LEVEL.DEMO_FB_TWITTER_SYMBOLS, Data.listlockedLevelInfo[1]);

            DemoReturn(5);
            Assert.True(Shown("LevelSocial") && !Shown("InfoAccess"));
            Do("click ShareFacebook");
            SocialShare.AnswerNextPost(true);
            Swipe(1f);
            Assert.Equal(GameData.TYPE_LEVEL.FREE, Data.listlockedLevelInfo[4]);
        }

        [Fact]
        public void BackFromADemoLevelItsAccessMenuOpensOnceAndAPurchaseThereBuysThatLevel()
        {
            // DemoReturn sets the played level and the show flag before loading, so the Menu opens
            // straight on level 4's purchase menu, with the ad canvas at alpha 0.
            DemoReturn(4);
            Assert.True(Shown("LevelPurchase") && !Shown("LevelSocial") && !Shown("InfoAccess"));
            Assert.Equal(0f, Find<CanvasGroup>("AdCanvas").alpha);
            Do("click BuyLevel");
            Unibiller.AnswerNextPurchase("level_4", true);
            Swipe(1f);
            Do("wait 1.1");
            Assert.Equal(GameData.TYPE_LEVEL.FREE, Data.listlockedLevelInfo[3]);

            // A plain reload afterwards shows no access menu, so the flag is used up by the first
            // load.
            Load("Menu");
            Assert.False(Shown("AccessMenu"));
        }

        [Fact]
        public void ExtraButtonsShareAtOnceAndRateOrRemoveAdsBehindTheSwipe()
        {
            Load("Menu");
            // The Facebook and Twitter extra shares skip the gate. With no post answer queued,
            // each logs a failed share event.
            Do("click ExtraFacebook", "click ExtraTwitter");
            Assert.False(Shown("ParentGate"));
            Assert.Contains("Countly: facebook_extra_share_failed 1", Player.Lines);
            Assert.Contains("Countly: twitter_extra_share_failed 1", Player.Lines);

            Do("click ExtraRate");
            Swipe(1f);
            Assert.Contains("Polljoy: poll RATE asked, none to show", Player.Lines);
            Do("click ExtraAd");
            Swipe(1f);
            Assert.Equal("Failed Purchase. ERR_PURCHASE_NOT_PAID", InfoText);
            // remove_ad is the ad button's product. Once it is paid, the strip, the button and
            // adExists all go.
            Do("click InfoClose", "click ExtraAd");
            Unibiller.AnswerNextPurchase("remove_ad", true);
            Swipe(1f);
            Assert.False(Shown("AdStrip") || Shown("ExtraAd") || Data.adExists);
        }

        [Fact]
        public void TheAdStripAdvancesOnItsOwnSnapsAfterADragAndOpensATappedAd()
        {
            Load("Menu");
            // The checks follow the child at index 4 by name, because the strip reorders its
            // children as it advances.
            Transform items = Find<Transform>("AdItems");
            // Pressing and releasing at one point with no move counts as a tap, which opens the ad
            // under the pointer and is logged as an OpenURL line.
            Do("wait 0.5", "press 0 -3", "down AdStrip", "up AdStrip", "release");
            Assert.Equal("OpenURL: http://127.0.0.1/ad/2", Player.Lines.Last());

            // A 1 unit drag to the left moves the strip on one item, and a 2 unit drag moves it on
            // one more. After each 2 s wait the items are snapped back to x 0.
            Do("press 0 -3", "down AdStrip", "move -1 -3", "up AdStrip", "release", "wait 2");
            Assert.Equal("AdItem_5", items.GetChild(4).name);
            Do("press 0 -3", "down AdStrip", "move -2 -3", "up AdStrip", "release", "wait 2");
            Assert.Equal("AdItem_6", items.GetChild(4).name);
            Assert.Equal(0f, items.localPosition.x);
            // With no input, 5 s is enough for the strip to advance once on its own. The followed
            // child then has a scale of 1.2, to two decimals.
            Do("wait 5");
            Assert.Equal("AdItem_7", items.GetChild(4).name);
            Assert.Equal(1.2f, items.GetChild(4).localScale.x, 2);
            // This tap opens a different ad than the first one, so the tapped target follows the
            // strip's current order.
            Do("press 0 -3", "down AdStrip", "up AdStrip", "release");
            Assert.Equal("OpenURL: http://127.0.0.1/ad/1", Player.Lines.Last());
        }

        [Fact]
        public void SettingsProfilesAndUnlocksSurviveARestart()
        {
            Load("Menu");
            ParentMode();
            // The 3 s wait lets the add-profile panel come in before its name field is typed into.
            Do("click TabSounds", "click MusicOff", "click TabProfile", "click AddProfile", "wait 3", "type NameInput Anna", "click Home");
            Do("click Level7", "wait 1", "click ShareFacebook");
            SocialShare.AnswerNextPost(true);
            Swipe(1f);

            // After Launch.Fresh the static fields are back at their first values. The muted
            // playlist, the music button sprite, the profile name and level 7's missing lock can
            // therefore come only from what the game saved.
            Launch.Fresh();
            Load("Menu");
            Assert.Contains("MasterAudio: playlist menu (muted)", Player.Lines);
            Assert.Equal("sound_enabled", Menu.imageBtnMusicOff.sprite.name);
            Assert.Equal("Anna", Data.currentProfile.name);
            Assert.False(Shown("Lock7"));
        }
    }
}
