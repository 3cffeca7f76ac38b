// Stand-in for the Admob plugin's AdmobAd: interstitials with no ad network, printed; the agent's events are raised.
using UnityEngine;
using UnityEngine.Hosting;

/// <summary>
/// An interstitial loads while the network is reachable; a shown one is presented and closed at once. The plugin
/// object is made on first use and kept across scene loads.
/// </summary>
public class AdmobAd : MonoBehaviour
{
    private static AdmobAd _instance;
    private bool _interstitialLoaded;

    public static AdmobAd Instance()
    {
        if (_instance == null)
        {
            GameObject go = new GameObject("AdmobAd");
            DontDestroyOnLoad(go);
            _instance = go.AddComponent<AdmobAd>();
        }
        return _instance;
    }

    public void LoadInterstitialAd()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            Player.Print("Admob: interstitial not loaded, no network");
            if (AdmobAdAgent.OnFailedToReceiveAdInterstitial != null)
            {
                AdmobAdAgent.OnFailedToReceiveAdInterstitial("No network");
            }
            return;
        }
        _interstitialLoaded = true;
        Player.Print("Admob: interstitial loaded");
        if (AdmobAdAgent.OnReceiveAdInterstitial != null)
        {
            AdmobAdAgent.OnReceiveAdInterstitial();
        }
    }

    public void ShowInterstitialAd()
    {
        if (!_interstitialLoaded)
        {
            Player.Print("Admob: no interstitial loaded");
            return;
        }
        _interstitialLoaded = false;
        Player.Print("Admob: interstitial shown and closed");
        if (AdmobAdAgent.OnPresentScreenInterstitial != null)
        {
            AdmobAdAgent.OnPresentScreenInterstitial();
        }
        if (AdmobAdAgent.OnDismissScreenInterstitial != null)
        {
            AdmobAdAgent.OnDismissScreenInterstitial();
        }
    }
}
