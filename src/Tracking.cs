using UnityEngine;

/// <summary>
/// Static wrapper over CountlyManager. Every event is sent with a count of 1, so the server totals
/// equal the number of calls. InitTraking must run first, or the Track methods have no effect.
/// </summary>
public class Tracking {

    // tracker
    private static Tracking instance = null;
    /// <summary>
    /// Set only after CountlyManager.Init. Until then every Track method returns at once, so events
    /// raised before InitTraking are dropped, not queued.
    /// </summary>
    private static bool works = false;

    //keys
    private static string APP_HOST = string.Empty;
    private static string COUNTLY_API = string.Empty;

    /// <summary>
    /// Экземпляр трекера
    /// </summary>
    public static Tracking Instance {
        get {
            if (instance == null) {
                instance = new Tracking();
            }
            
            return instance;
        }
    }

    /// <summary>
    /// get keys for binary versions and local test
    /// </summary>
    private static void initKeys() {
        // get keys from configs
        BuildSettingAsset buildAsset = Resources.Load("BuildConfigAsset") as BuildSettingAsset;
        // Host and key come from the BuildConfigAsset resource. The Android key field is the one
        // passed to Countly as the app key.
        APP_HOST = buildAsset.countly_app_host;
        COUNTLY_API = buildAsset.countly_key_android;
    }

    /// <summary>
    /// Глобальная функция инициализации в программе
    /// </summary>
    public static void InitTraking() {
        // Keys are reloaded on every call, but only the first call passes them to Countly.
        initKeys();

        // отправить в счетчик
        if (!works) {
            // The works flag makes this run once per process, so calling InitTraking from several
            // scenes does not re-initialise Countly.
            CountlyManager.Init(COUNTLY_API, APP_HOST);
            works = true;
        }
    }

    /// <summary>
    /// Отправить событие в счетчик (тест счетчик)
    /// </summary>
    public static void TrackEvent(string eventName) {
        // Each Track method has this same guard before building a name.
        if (!works)
            return;

        CountlyManager.Emit(eventName, 1);
    }

    /// <summary>
    /// [mg1-8]_play_[symbol]: кол-во игр с определенным символом
    /// </summary>
    public static void TrackPlaySymbolEvent(int minigameId, string symbolId) {
        if (!works)
            return;

        // Both parts go into the name as they are. For example, minigameId 3 and symbolId "A" give
        // "mg3_play_A".
        string strEvent = string.Format("mg{0}_play_{1}", minigameId, symbolId);
        CountlyManager.Emit(strEvent, 1);
    }

    /// <summary>
    /// [mg1-8]_main_menu: кол-во кликов на кнопку Menu
    /// </summary>
    public static void TrackClickMainMenuFromGameEvent(int minigameId) {
        if (!works)
            return;

        string strEvent = string.Format("mg{0}_main_menu", minigameId);
        CountlyManager.Emit(strEvent, 1);
    }

    /// <summary>
    /// [mg1-8]_refresh_button: кол-во нажатий на кнопку Refresh (попробовать другой символ)
    /// </summary>
    public static void TrackClickRefreshButtonEvent(int minigameId) {
        if (!works)
            return;

        string strEvent = string.Format("mg{0}_refresh_button", minigameId);
        CountlyManager.Emit(strEvent, 1);
    }

    /// <summary>
    /// Отработать нажатие кнопки назад на экране символа.
    /// </summary>
    /// <param name="minigameId">Идентификатор миниигры</param>
    public static void TrackClickBackButtonFromSymbolEvent(int minigameId) {
        if (!works)
            return;

        string strEvent = string.Empty;

        // The back button has a different name in each game. Ids 1, 6 and 8 report a "123" button,
        // 5 and 7 a "star" button, and 2 to 4 "trace_home".
        switch (minigameId) {
            case 1:
                strEvent = "mg1_123_button";
                break;
            case 2:
                strEvent = "mg2_trace_home";
                break;
            case 3:
                strEvent = "mg3_trace_home";
                break;
            case 4:
                strEvent = "mg4_trace_home";
                break;
            case 5:
                strEvent = "mg5_star_button";
                break;
            case 6:
                strEvent = "mg6_123_button";
                break;
            case 7:
                strEvent = "mg7_star_button";
                break;
            case 8:
                strEvent = "mg8_123_button";
                break;
        }

        CountlyManager.Emit(strEvent, 1);
    }

    /// <summary>
    /// [mg1-8]_next_trace: кол-во нажатий на кнопку Next (следующий символ)
    /// (только в играх 1, 3-8, в игре 2 будет отдельная метрика)
    /// </summary>
    public static void TrackClickNextButtonEvent(int minigameId) {
        if (!works)
            return;

        string strEvent = string.Empty;

        // Game 2 has its own name. Every other id goes through the shared pattern, for example 4
        // gives "mg4_next_trace".
        if (minigameId == 2) {
            strEvent = "mg2_next_letter";
        }
        else {
            strEvent = string.Format("mg{0}_next_trace", minigameId);
        }

        CountlyManager.Emit(strEvent, 1);
    }

    /// <summary>
    /// [mg1-8]_prev_trace: кол-во нажатий на кнопку Prev (предыдущий символ)
    /// (только в играх 1, 3-8, в игре 2 будет отдельная метрика)
    /// </summary>
    public static void TrackClickPrevButtonEvent(int minigameId) {
        if (!works)
            return;

        string strEvent = string.Empty;

        // Same split as the Next button: 2 gives "mg2_prev_letter" and 5 gives "mg5_prev_trace".
        if (minigameId == 2) {
            strEvent = "mg2_prev_letter";
        }
        else {
            strEvent = string.Format("mg{0}_prev_trace", minigameId);
        }

        CountlyManager.Emit(strEvent, 1);
    }

    /// <summary>
    /// [mg1-8]_success_[symbol]: кол-во успешных прохождений игры с определенным символом
    /// </summary>
    public static void TrackSuccessCompleteSymbolEvent(int minigameId, string symbol) {
        if (!works)
            return;

        // Success names follow the same form as play names. Comparing "mg3_success_A" with
        // "mg3_play_A" gives the completion count for that symbol.
        string strEvent = string.Format("mg{0}_success_{1}", minigameId, symbol);
        CountlyManager.Emit(strEvent, 1);
    }

    /// <summary>
    /// [mg1-8]_help_button: кол-во нажатий на кнопку Help
    /// </summary>
    public static void TrackClickHelpButtonEvent(int minigameId) {
        if (!works)
            return;

        string strEvent = string.Format("mg{0}_help_button", minigameId);
        CountlyManager.Emit(strEvent, 1);
    }

    /// <summary>
    /// [mg2_done_[symbol]: кол-во использований каждого символа в режиме «Все» игры 2
    /// </summary>
    public static void TrackDoneSymbolInGame2Event(string symbolId) {
        if (!works)
            return;

        string strEvent = string.Format("mg2_done_{0}", symbolId);
        CountlyManager.Emit(strEvent, 1);
    }

    /// <summary>
    /// [mg3-8]_done_refresh: кол-во перетуров кнопкой Refresh, игры 3-8
    /// </summary>
    public static void TrackDoneRefreshEvent(int minigameId) {
        if (!works)
            return;

        string strEvent = string.Format("mg{0}_done_refresh", minigameId);
        CountlyManager.Emit(strEvent, 1);
    }

    /// <summary>
    /// [mg3-8]_done_next: кол-во просмотренных следующих элементов кнопкой Next, игры 3-8
    /// </summary>
    public static void TrackDoneNextEvent(int minigameId) {
        if (!works)
            return;

        string strEvent = string.Format("mg{0}_done_next", minigameId);
        CountlyManager.Emit(strEvent, 1);
    }

    /// <summary>
    /// Событие покупки локации
    /// </summary>
    public static void TrackPurchaseSuccessEvent(PurchaseUtil.TYPE_PURCHASE typePurchase) {
        if (!works)
            return;

        // The enum member's name becomes part of the event name. Renaming a TYPE_PURCHASE member
        // changes the name sent for every purchase and restore event.
        string eventName = string.Format("ub_purchase_{0}_success", typePurchase.ToString());
        CountlyManager.Emit(eventName, 1);
    }

    /// <summary>
    /// Событие неудачной покупки локации
    /// </summary>
    public static void TrackPurchaseFailedEvent(PurchaseUtil.TYPE_PURCHASE typePurchase) {
        if (!works)
            return;

        string eventName = string.Format("ub_purchase_{0}_failed", typePurchase.ToString());
        CountlyManager.Emit(eventName, 1);
    }

    /// <summary>
    /// Событие отмены покупки локации
    /// </summary>
    public static void TrackPurchaseCanceledEvent(PurchaseUtil.TYPE_PURCHASE typePurchase) {
        if (!works)
            return;

        string eventName = string.Format("ub_purchase_{0}_canceled", typePurchase.ToString());
        CountlyManager.Emit(eventName, 1);
    }

    /// <summary>
    /// Событие восстановления покупки локации
    /// </summary>
    public static void TrackRestoreSuccessEvent(PurchaseUtil.TYPE_PURCHASE typePurchase) {
        if (!works)
            return;

        string eventName = string.Format("ub_restore_{0}_success", typePurchase.ToString());
        CountlyManager.Emit(eventName, 1);
    }

    /// <summary>
    /// Событие неудачного восстановления покупки локации
    /// </summary>
    public static void TrackRestoreFailedEvent(PurchaseUtil.TYPE_PURCHASE typePurchase) {
        if (!works)
            return;

        string eventName = string.Format("ub_restore_{0}_failed", typePurchase.ToString());
        CountlyManager.Emit(eventName, 1);
    }

    /// <summary>
    /// Событие разблокировки уровня через Facebook
    /// </summary>
    public static void TrackFacebookUnlockSuccessEvent(int numLevel) {
        if (!works)
            return;

        // The level number is written as a plain integer, for example 4 gives
        // "facebook_unlock_4_success". Twitter events use the same form.
        string eventName = string.Format("facebook_unlock_{0}_success", numLevel);
        CountlyManager.Emit(eventName, 1);
    }

    /// <summary>
    /// Событие неудачной разблокировки уровня через Facebook
    /// </summary>
    public static void TrackFacebookUnlockFailedEvent(int numLevel) {
        if (!works)
            return;

        string eventName = string.Format("facebook_unlock_{0}_failed", numLevel);
        CountlyManager.Emit(eventName, 1);
    }

    /// <summary>
    /// Событие разблокировки уровня через Twitter
    /// </summary>
    public static void TrackTwitterUnlockSuccessEvent(int numLevel) {
        if (!works)
            return;

        string eventName = string.Format("twitter_unlock_{0}_success", numLevel);
        CountlyManager.Emit(eventName, 1);
    }

    /// <summary>
    /// Событие неудачной разблокировки уровня через Twitter
    /// </summary>
    public static void TrackTwitterUnlockFailedEvent(int numLevel) {
        if (!works)
            return;

        string eventName = string.Format("twitter_unlock_{0}_failed", numLevel);
        CountlyManager.Emit(eventName, 1);
    }
}
