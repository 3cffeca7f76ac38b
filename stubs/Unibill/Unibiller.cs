// Stand-in for Unibill's biller (Unibiller): no store here, so a purchase answers unpaid unless a test answers it.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Hosting;

/// <summary>
/// Ready while the network is reachable at Initialise. Bought products are kept in PlayerPrefs, like the biller's
/// local receipts; every product can be bought once.
/// </summary>
public static class Unibiller
{
    private static readonly Dictionary<string, bool> _answers = new Dictionary<string, bool>();
    private static readonly List<UnibillError> _errors = new List<UnibillError>();
    private static bool _ready;

    /// <summary>The errors since the last Initialise, oldest first.</summary>
    public static UnibillError[] Errors
    {
        get { return _errors.ToArray(); }
    }

    public static void Initialise()
    {
        _errors.Clear();
        _ready = Application.internetReachability != NetworkReachability.NotReachable;
        if (!_ready)
        {
            _errors.Add(UnibillError.ERR_BILLER_NOT_READY);
        }
        Player.Print("Unibill: " + (_ready ? "ready" : "not ready"));
    }

    public static void initiatePurchase(string productId, Action onComplete, Action onFailed, Action onCancelled)
    {
        bool paid;
        UnibillError error;
        if (!_ready)
        {
            error = UnibillError.ERR_BILLER_NOT_READY;
        }
        else if (GetPurchaseCount(productId) > 0)
        {
            error = UnibillError.ERR_PURCHASE_ALREADY_OWNED;
        }
        else if (!_answers.TryGetValue(productId, out paid))
        {
            error = UnibillError.ERR_PURCHASE_NOT_PAID;
        }
        else
        {
            _answers.Remove(productId);
            Answer(productId, paid, onComplete, onCancelled);
            return;
        }
        _errors.Add(error);
        Player.Print("Unibill: purchase " + productId + " failed, " + error);
        onFailed();
    }

    private static void Answer(string productId, bool paid, Action onComplete, Action onCancelled)
    {
        if (!paid)
        {
            Player.Print("Unibill: purchase " + productId + " cancelled");
            onCancelled();
            return;
        }
        PlayerPrefs.SetString("unibill_" + productId, "1");
        PlayerPrefs.Save();
        Player.Print("Unibill: purchase " + productId + " paid");
        onComplete();
    }

    public static void restoreTransactions(Action onRestored, Action onFailed)
    {
        if (!_ready)
        {
            _errors.Add(UnibillError.ERR_BILLER_NOT_READY);
            Player.Print("Unibill: restore failed, " + UnibillError.ERR_BILLER_NOT_READY);
            onFailed();
            return;
        }
        Player.Print("Unibill: transactions restored");
        onRestored();
    }

    public static int GetPurchaseCount(string productId)
    {
        return int.Parse(PlayerPrefs.GetString("unibill_" + productId, "0"));
    }

    /// <summary>For tests only: the player's answer to the next purchase of the product, paid or cancelled.</summary>
    public static void AnswerNextPurchase(string productId, bool paid)
    {
        _answers[productId] = paid;
    }
}
