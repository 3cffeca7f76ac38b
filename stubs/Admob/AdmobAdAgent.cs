// Stand-in for the Admob plugin's AdmobAdAgent: the plugin's events and its keep-one-listener helper.
using System;
using UnityEngine;

public static class AdmobAdAgent
{
    public static Action OnReceiveAd;
    public static Action<string> OnFailedToReceiveAd;
    public static Action OnPresentScreen;
    public static Action OnDismissScreen;
    public static Action OnLeaveApplication;

    public static Action OnReceiveAdInterstitial;
    public static Action<string> OnFailedToReceiveAdInterstitial;
    public static Action OnPresentScreenInterstitial;
    public static Action OnDismissScreenInterstitial;
    public static Action OnLeaveApplicationInterstitial;

    public static Action OnAdShown;
    public static Action OnAdHidden;

    /// <summary>Keeps the first object (and the ones given with it) across scene loads and destroys later duplicates.</summary>
    public static void RetainGameObject(ref bool instanceFound, GameObject go, GameObject[] keepAlso)
    {
        if (instanceFound)
        {
            UnityEngine.Object.Destroy(go);
            return;
        }
        instanceFound = true;
        UnityEngine.Object.DontDestroyOnLoad(go);
        foreach (GameObject other in keepAlso ?? new GameObject[0])
        {
            UnityEngine.Object.DontDestroyOnLoad(other);
        }
    }
}
