// Stand-in for the Polljoy survey SDK: prints the session and the polls asked for; there are no polls to show.
using UnityEngine.Hosting;

public static class Polljoy
{
    public static void startSession(string appId)
    {
        Player.Print("Polljoy: session " + appId);
    }

    public static void getPoll(string tag)
    {
        Player.Print("Polljoy: poll " + tag + " asked, none to show");
    }
}
