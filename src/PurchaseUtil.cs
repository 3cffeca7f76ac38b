using System;

/// <summary>
/// Purchases and restores through Unibill. Each answer goes to Tracking before the caller's callback runs.
/// </summary>
public class PurchaseUtil
{
    /// <summary>LEVEL_n buys level n (value n - 1). The names are part of the tracking event names.</summary>
    public enum TYPE_PURCHASE
    {
        LEVEL_1,
        LEVEL_2,
        LEVEL_3,
        LEVEL_4,
        LEVEL_5,
        LEVEL_6,
        LEVEL_7,
        LEVEL_8,
        LEVEL_ALL,
        REMOVE_AD
    }

    private static PurchaseUtil instance;

    public static PurchaseUtil Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new PurchaseUtil();
            }
            return instance;
        }
    }

    /// <summary>Called at start and again on resume, so a biller that started offline gets ready.</summary>
    public void InitUnibill()
    {
        Unibiller.Initialise();
    }

    public void Purchase(TYPE_PURCHASE type, Action onSuccess, Action onFailed, Action onCancel)
    {
        Unibiller.initiatePurchase(ProductId(type),
            () => { Tracking.TrackPurchaseSuccessEvent(type); onSuccess(); },
            () => { Tracking.TrackPurchaseFailedEvent(type); onFailed(); },
            () => { Tracking.TrackPurchaseCanceledEvent(type); onCancel(); });
    }

    /// <summary>A restore succeeds also when nothing was bought; GetPurchaseCount tells.</summary>
    public void restoreTransaction(TYPE_PURCHASE type, Action onSuccess, Action onFailed)
    {
        Unibiller.restoreTransactions(
            () => { Tracking.TrackRestoreSuccessEvent(type); onSuccess(); },
            () => { Tracking.TrackRestoreFailedEvent(type); onFailed(); });
    }

    public int GetPurchaseCount(TYPE_PURCHASE type)
    {
        return Unibiller.GetPurchaseCount(ProductId(type));
    }

    /// <summary>Never null; the last error is the latest.</summary>
    public UnibillError[] getUnibillErrors()
    {
        return Unibiller.Errors;
    }

    private static string ProductId(TYPE_PURCHASE type)
    {
        return type.ToString().ToLower();
    }
}
