using UnityEngine;

/// <summary>
/// Shows an Admob interstitial after every few finished screens while the game has ads. Made on first use, with
/// the AdmobAdListener that receives the plugin's events, and loads the first interstitial then.
/// </summary>
public class AdManager
{
    private const int screensPerInterstitial = 3;

    private static AdManager instance;

    private int screensDone;

    public static AdManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new AdManager();
                new GameObject("AdmobAdListener").AddComponent<AdmobAdListener>();
                instance.RequestNextInterstital();
            }
            return instance;
        }
    }

    public void RequestNextInterstital()
    {
        AdmobAd.Instance().LoadInterstitialAd();
    }

    public void ScreenIsDone()
    {
        screensDone++;
        if (GameData.Instance.adExists && screensDone % screensPerInterstitial == 0)
        {
            AdmobAd.Instance().ShowInterstitialAd();
        }
    }
}
