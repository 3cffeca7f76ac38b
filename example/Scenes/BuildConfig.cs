// The build's settings asset (Resources "BuildConfigAsset"): level types, extra buttons, links, the Countly host and the menu's art.
using System.Collections.Generic;

namespace Example
{
    public static class BuildConfig
    {
        public static BuildSettingAsset Build()
        {
            var config = new BuildSettingAsset { name = "BuildConfigAsset" };
            config.buildType = BUILD.DOG;
            // One per minigame, so that every branch can be reached: 1 and 8 free (medals), 2 and 3 open their
            // symbols by sharing, 4 and 5 are demos (purchase, share), 6 and 7 locked (purchase, share).
            config.listLockedLevelInfo = new List<GameData.TYPE_LEVEL>
            {
                GameData.TYPE_LEVEL.FREE,
                GameData.TYPE_LEVEL.DEMO_FB_TWITTER_SYMBOLS,
                GameData.TYPE_LEVEL.DEMO_FB_TWITTER_SYMBOLS,
                GameData.TYPE_LEVEL.DEMO_IAP,
                GameData.TYPE_LEVEL.DEMO_FB_TWITTER,
                GameData.TYPE_LEVEL.LOCKED_IAP,
                GameData.TYPE_LEVEL.LOCKED_FB_TWITTER,
                GameData.TYPE_LEVEL.FREE
            };
            config.extraBtnRate = EXTRA_BUTTONS.ON_PARENT;
            config.extraBtnFacebook = EXTRA_BUTTONS.ON;
            config.extraBtnTwitter = EXTRA_BUTTONS.ON;
            config.extraBtnAd = AD_BUTTONS.ON;
            config.facebookURL = "http://127.0.0.1/facebook";
            config.mailURL = "mailto:support@localhost";
            config.webURL = "http://127.0.0.1/";
            config.countly_app_host = "http://127.0.0.1";
            config.countly_key_android = "example-key";

            MenuArt.Fill(config);
            return config;
        }
    }
}
