// Stand-in for the Countly analytics SDK (CountlyManager): prints what would be sent to the server.
using UnityEngine.Hosting;

public static class CountlyManager
{
    public static void Init(string appKey, string appHost)
    {
        Player.Print("Countly: init " + appHost + " key " + appKey);
    }

    public static void Emit(string key, long count)
    {
        Player.Print("Countly: " + key + " " + count);
    }
}
