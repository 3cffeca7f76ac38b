/*
 * Checks GameProfile's rules without loading scenes: stars worked out from errors, the best result
 * kept, bonuses from star gains, medal thresholds and reset, profiles coming back after a fresh
 * launch, and the unlocking of social symbols. Each test reads values straight from
 * GameProfile.Instance and GameData.Instance after calling the methods under test.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Minigames.Profile;
using Xunit;

namespace Tests
{
    public class ProfileTests : GameTest
    {
        [Fact]
        public void StarsComeFromErrorsTheBestIsKeptAndGainsGoToBonuses()
        {
            GameProfile profile = GameProfile.Instance;
            // 3 errors give 1 star, 2 give 2, 0 give 3 and 1 give 2; the best is the maximum so
            // far, and bonuses rise only by gains: 1 + 1 + 1 + 0 = 3.
            int[] errors = { 3, 2, 0, 1 };
            int[] last = { 1, 2, 3, 2 };
            int[] best = { 1, 2, 3, 3 };
            for (int i = 0; i < errors.Length; i++)
            {
                profile.OnSymbolDone(3, "A", errors[i]);
                Assert.Equal(last[i], profile.GetStarsOfLastPlayedSymbol(3, "A"));
                Assert.Equal(best[i], profile.GetStarsAmount(3, "A"));
                Assert.Equal(best[i], profile.GetBonusesAmount(3));
            }
            // Collecting 4 bonuses brings 3 up to 7, while overallStars stays at the best of 3.
            profile.OnBonusCollected(3, 4);
            Assert.Equal(7, profile.GetBonusesAmount(3));
            Assert.Equal(3, GameData.Instance.currentProfile.overallStars);
        }

        [Fact]
        public void MedalsComeOnceAtAQuarterAHalfAndAllSymbolsThenResetClearsThem()
        {
            GameProfile profile = GameProfile.Instance;
            var reached = new List<string>();
            // Symbols "1" to "10" are each done twice; the medals appear only on the 3rd, 5th and
            // 10th new symbol, and a repeat completion reports none.
            for (int symbol = 1; symbol <= 10; symbol++)
            {
                for (int time = 0; time < 2; time++)
                {
                    MiniGameData.MEDAL medal;
                    profile.OnSymbolDone(1, symbol.ToString(), out medal);
                    if (medal != MiniGameData.MEDAL.NONE)
                    {
                        reached.Add(symbol + ":" + medal);
                    }
                }
            }
            Assert.Equal(new[] { "3:BRONZE", "5:SILVER", "10:GOLD" }, reached);
            Assert.Equal(MiniGameData.MEDAL.GOLD, profile.GetCurrentMedal(1));

            // Reset clears done symbols, stars, the medal and the overall stars.
            profile.ResetMiniGameProgress(1);
            Assert.Equal(0, profile.GetDoneSymbolCount(1));
            Assert.False(profile.IsSymbolDone(1, "1"));
            Assert.Equal(0, profile.GetStarsAmount(1, "1"));
            Assert.Equal(MiniGameData.MEDAL.NONE, profile.GetCurrentMedal(1));
            Assert.Equal(0, GameData.Instance.currentProfile.overallStars);
        }

        [Fact]
        public void AfterAReloadTheSameProfilesAndCurrentProfileComeBack()
        {
            // Adds a second profile, which the assertions after the reload show is the current
            // one.
            GameData.Instance.addUserProfile();
            GameProfile.Instance.OnSymbolDone(3, "B", 0);

            // A fresh launch reloads from storage: ids 1 and 2 return, and the current profile is
            // the second.
            Launch.Fresh();
            GameData data = GameData.Instance;
            Assert.Equal(new[] { 1, 2 }, data.listProfiles.Select(p => p.id));
            Assert.Same(data.listProfiles[1], data.currentProfile);
            Assert.Equal(3, GameProfile.Instance.GetStarsAmount(3, "B"));
        }

        [Fact]
        public void UnlockingSocialSymbolsOpensThreeMoreAndFreesTheLevelAtTheEnd()
        {
            LockedSocialSymbol level2 = GameData.Instance.listLockedSocialSymbol[1];
            // One call opens three more symbols, bringing the count to 6; symbol 6 is open and
            // symbol 7 still locked.
            level2.unlockNextSymbols();
            Assert.Equal(6, level2.countSymbolOpened);
            Assert.Equal(LockedSocialSymbol.TYPE_SOCIAL_SYMBOL.OPEN, level2.getTypeSymbol(6));
            Assert.Equal(LockedSocialSymbol.TYPE_SOCIAL_SYMBOL.LOCKED, level2.getTypeSymbol(7));

            // The level stays DEMO_FB_TWITTER_SYMBOLS until all 26 symbols are open, and only then
            // becomes FREE.
            while (level2.countSymbolOpened < 26)
            {
                Assert.Equal(GameData.TYPE_LEVEL.DEMO_FB_TWITTER_SYMBOLS, GameData.Instance.listlockedLevelInfo[1]);
                level2.unlockNextSymbols();
            }
            Assert.Equal(LockedSocialSymbol.TYPE_SOCIAL_SYMBOL.OPEN, level2.getTypeSymbol(26));
            Assert.Equal(GameData.TYPE_LEVEL.FREE, GameData.Instance.listlockedLevelInfo[1]);
        }
    }
}
