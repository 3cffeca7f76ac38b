/*
 * Logs the ad events that AdmobAdAgent raises and keeps interstitials coming by asking AdManager
 * for new ones. Awake hands this object to the agent and touches the AdmobAd singleton. OnEnable
 * subscribes to the agent's banner, interstitial and shown/hidden events, and OnDisable removes
 * exactly the same set. Most handlers only log when debug is set. The interstitial failure handler
 * schedules a retry 60 seconds later, and the interstitial dismiss handler requests the next one
 * at once.
 */
using UnityEngine;
using System.Collections;

public class AdmobAdListener : MonoBehaviour
{

    /// <summary>
    /// Static, so it is shared by every instance of this listener; Awake passes it to the agent by
    /// reference.
    /// </summary>
    private static bool _instanceFound;
    /// <summary>
    /// Gates only the per-event Debug.Log calls; the warning in requestNextInterstital is logged
    /// whether or not this is set.
    /// </summary>
    public bool debug = true;

    void Awake()
    {
        AdmobAdAgent.RetainGameObject(ref _instanceFound, gameObject, null);
        AdmobAd.Instance();
    }

    void OnEnable()
    {
        // The agent's events are static, so each subscription here must be matched by the removal
        // in OnDisable, or a disabled or destroyed listener would still be invoked.
        AdmobAdAgent.OnReceiveAd += OnReceiveAd;
        AdmobAdAgent.OnFailedToReceiveAd += OnFailedToReceiveAd;
        AdmobAdAgent.OnPresentScreen += OnPresentScreen;
        AdmobAdAgent.OnDismissScreen += OnDismissScreen;
        AdmobAdAgent.OnLeaveApplication += OnLeaveApplication;

        AdmobAdAgent.OnReceiveAdInterstitial += OnReceiveAdInterstitial;
        AdmobAdAgent.OnFailedToReceiveAdInterstitial += OnFailedToReceiveAdInterstitial;
        AdmobAdAgent.OnPresentScreenInterstitial += OnPresentScreenInterstitial;
        AdmobAdAgent.OnDismissScreenInterstitial += OnDismissScreenInterstitial;
        AdmobAdAgent.OnLeaveApplicationInterstitial += OnLeaveApplicationInterstitial;

        AdmobAdAgent.OnAdShown += OnAdShown;
        AdmobAdAgent.OnAdHidden += OnAdHidden;
    }

    void OnDisable()
    {
        AdmobAdAgent.OnReceiveAd -= OnReceiveAd;
        AdmobAdAgent.OnFailedToReceiveAd -= OnFailedToReceiveAd;
        AdmobAdAgent.OnPresentScreen -= OnPresentScreen;
        AdmobAdAgent.OnDismissScreen -= OnDismissScreen;
        AdmobAdAgent.OnLeaveApplication -= OnLeaveApplication;

        AdmobAdAgent.OnReceiveAdInterstitial -= OnReceiveAdInterstitial;
        AdmobAdAgent.OnFailedToReceiveAdInterstitial -= OnFailedToReceiveAdInterstitial;
        AdmobAdAgent.OnPresentScreenInterstitial -= OnPresentScreenInterstitial;
        AdmobAdAgent.OnDismissScreenInterstitial -= OnDismissScreenInterstitial;
        AdmobAdAgent.OnLeaveApplicationInterstitial -= OnLeaveApplicationInterstitial;

        AdmobAdAgent.OnAdShown -= OnAdShown;
        AdmobAdAgent.OnAdHidden -= OnAdHidden;
    }

    void OnReceiveAd()
    {
        if (debug)
            Debug.Log(GetType() + " - OnReceiveAd() Fired.");
    }

    void OnFailedToReceiveAd(string err)
    {
        if (debug)
            Debug.Log(GetType() + " - OnFailedToReceiveAd() Fired. Error: " + err);
    }

    void OnPresentScreen()
    {
        if (debug)
            Debug.Log(GetType() + " - OnPresentScreen() Fired.");
    }

    void OnDismissScreen()
    {
        if (debug)
            Debug.Log(GetType() + " - OnDismissScreen() Fired.");
    }

    void OnLeaveApplication()
    {
        if (debug)
            Debug.Log(GetType() + " - OnLeaveApplication() Fired.");
    }

    void OnReceiveAdInterstitial()
    {
        if (debug)
            Debug.Log(GetType() + " - OnReceiveAdInterstitial() Fired.");
    }

    void OnFailedToReceiveAdInterstitial(string err)
    {
        if (debug)
            Debug.Log(GetType() + " - OnFailedToReceiveAdInterstitial() Fired. Error: " + err);

        // The retry runs as a coroutine on this object, so a pending retry is dropped if the
        // GameObject is deactivated or destroyed before the delay passes; each failure starts its
        // own separate retry.
        StartCoroutine(requestNextInterstital(60));
    }

    IEnumerator requestNextInterstital(float timeout)
    {
        Debug.LogWarning("Interstital was failed, so we request next in " + timeout + " seconds");
        yield return new WaitForSeconds(timeout);
        AdManager.Instance.RequestNextInterstital();
    }

    void OnPresentScreenInterstitial()
    {
        if (debug)
            Debug.Log(GetType() + " - OnPresentScreenInterstitial() Fired.");
    }

    void OnDismissScreenInterstitial()
    {
        if (debug)
            Debug.Log(GetType() + " - OnDismissScreenInterstitial() Fired.");

        // Dismissal requests the next interstitial immediately, with no delay, unlike the failure
        // path.
        AdManager.Instance.RequestNextInterstital();
    }

    void OnLeaveApplicationInterstitial()
    {
        if (debug)
            Debug.Log(GetType() + " - OnLeaveApplicationInterstitial() Fired.");
    }

    void OnAdShown()
    {
        if (debug)
            Debug.Log(GetType() + " - OnAdShown() Fired.");
    }

    void OnAdHidden()
    {
        if (debug)
            Debug.Log(GetType() + " - OnAdHidden() Fired.");
    }
}
