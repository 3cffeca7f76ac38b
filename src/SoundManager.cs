using System.Collections;
using DarkTonic.MasterAudio;
using UnityEngine;

/// <summary>
/// The game's sounds through Master Audio. Voice (explanations, praise) goes to the voice bus, clicks and effects
/// to the effects bus; GameData's flags mute the playlist and the buses. A voice sequence runs as a coroutine on
/// the behaviour that asks for it, one clip after the other.
/// </summary>
public static class SoundManager
{
    private const string VoiceBus = "Voice";
    private const string EffectsBus = "Effects";
    private const string ClickSound = "btn_click";

    /// <summary>Praise for 1, 2 and 3 stars, as the letter win screen plays it.</summary>
    private static string[] praiseByStars = { "cg_5", "cg_6", "cg_2" };

    /// <summary>Counts the sequences started and stopped; a sequence plays on while it is the latest.</summary>
    private static int sequenceNumber;

    public static void PlayBtnClick()
    {
        Play(ClickSound, EffectsBus);
    }

    public static bool isClickSoundPlaying()
    {
        return MasterAudio.IsSoundGroupPlaying(ClickSound);
    }

    public static void checkMusicEnabled()
    {
        if (GameData.Instance.musicEnabled)
        {
            MasterAudio.UnmutePlaylist();
        }
        else
        {
            MasterAudio.MutePlaylist();
        }
    }

    public static void checkVoiceEnabled()
    {
        SetBusMuted(VoiceBus, !GameData.Instance.voiceEnabled);
    }

    public static void checkSoundEnabled()
    {
        SetBusMuted(EffectsBus, !GameData.Instance.soundEnabled);
    }

    public static void PlaySound(string clipName)
    {
        Play(clipName, VoiceBus);
    }

    public static void PlayIntroMinigame(int minigameId)
    {
        Play("mg" + minigameId + "_intro", VoiceBus);
    }

    public static void PlayChooseSymbol(int minigameId, string symbolId)
    {
        Play("mg" + minigameId + "_symbol_" + symbolId, VoiceBus);
    }

    public static void PlayHelp(int minigameId)
    {
        Play("mg" + minigameId + "_help", VoiceBus);
    }

    public static void PlayOnTaskDone(int errorsCount)
    {
        Play(Praise(errorsCount), VoiceBus);
    }

    public static void PlayMedalSound(int minigameId, MiniGameData.MEDAL medal)
    {
        Play("mg" + minigameId + "_medal_" + medal.ToString().ToLower(), EffectsBus);
    }

    public static void PlayIntroLettersAnim(string animPrefix)
    {
        Play(animPrefix + "_intro", VoiceBus);
    }

    public static void PlayClickOnAnimObject(string objectName)
    {
        Play("obj_" + objectName, EffectsBus);
    }

    /// <summary>The letter's sound, then its word.</summary>
    public static void PlaySymbolExplanation(MonoBehaviour host, string symbolName, string symbolId)
    {
        PlaySequence(host, "l_" + symbolId.ToLower(), "w_" + symbolName.ToLower());
    }

    /// <summary>Praise for the errors of step 1, then the three clips that lead into step 2.</summary>
    public static void PlayBeforeStartStep2(MonoBehaviour host, int errorsCount, string clip1, string clip2, string clip3)
    {
        PlaySequence(host, Praise(errorsCount), clip1, clip2, clip3);
    }

    /// <summary>No further clip of the sequence plays; the one playing ends on its own.</summary>
    public static void StopSequencePlay()
    {
        sequenceNumber++;
    }

    public static void StopEverythingVoice()
    {
        StopSequencePlay();
        MasterAudio.StopBus(VoiceBus);
    }

    private static void Play(string clipName, string bus)
    {
        MasterAudio.RouteGroupToBus(clipName, bus);
        MasterAudio.PlaySound(clipName);
    }

    private static string Praise(int errorsCount)
    {
        return praiseByStars[MiniGameData.StarsForErrors(errorsCount) - 1];
    }

    private static void SetBusMuted(string bus, bool muted)
    {
        if (muted)
        {
            MasterAudio.MuteBus(bus);
        }
        else
        {
            MasterAudio.UnmuteBus(bus);
        }
    }

    private static void PlaySequence(MonoBehaviour host, params string[] clips)
    {
        StopEverythingVoice();
        host.StartCoroutine(Sequence(clips));
    }

    private static IEnumerator Sequence(string[] clips)
    {
        int number = ++sequenceNumber;
        foreach (string clip in clips)
        {
            if (number != sequenceNumber)
            {
                yield break;
            }
            Play(clip, VoiceBus);
            while (MasterAudio.IsSoundGroupPlaying(clip))
            {
                yield return null;
            }
        }
    }
}
