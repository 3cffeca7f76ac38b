// Stand-in for the Facebook and Twitter share SDKs behind SocialUtil: no network service here, so a post answers failed.
using System;
using UnityEngine.Hosting;

public static class SocialShare
{
    private static bool? _answer;

    /// <summary>Posts on the network; it fails unless a test has answered the post.</summary>
    public static void Post(string network, Action onPosted, Action onFailed, Action onCancelled)
    {
        bool? answer = _answer;
        _answer = null;
        Player.Print("Social: post on " + network + (answer == null ? " failed" : answer.Value ? " posted" : " cancelled"));
        if (answer == null)
        {
            onFailed();
        }
        else if (answer.Value)
        {
            onPosted();
        }
        else
        {
            onCancelled();
        }
    }

    /// <summary>For tests only: the player's answer to the next post, posted or cancelled.</summary>
    public static void AnswerNextPost(bool posted)
    {
        _answer = posted;
    }
}
