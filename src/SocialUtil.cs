using System;

/// <summary>
/// Unlocking by sharing: a post on Facebook or Twitter; the callbacks tell whether it went out.
/// </summary>
public class SocialUtil
{
    private static SocialUtil instance;

    public static SocialUtil Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new SocialUtil();
            }
            return instance;
        }
    }

    public void unlockFacebook(Action onSuccess, Action onFailed, Action onCancel)
    {
        SocialShare.Post("facebook", onSuccess, onFailed, onCancel);
    }

    public void unlockTwitter(Action onSuccess, Action onFailed, Action onCancel)
    {
        SocialShare.Post("twitter", onSuccess, onFailed, onCancel);
    }
}
