using UnityEngine;

/// <summary>
/// The menu's surveys through Polljoy: the session starts once per launch, then a poll is asked for by its tag.
/// </summary>
public class PolljoyUtil : MonoBehaviour
{
    [SerializeField]
    private string appId;

    public void ResetPollProcess()
    {
        if (!GameSettings.polljoyInit)
        {
            Polljoy.startSession(appId);
            GameSettings.polljoyInit = true;
        }
    }

    public void Show(string tag)
    {
        Polljoy.getPoll(tag);
    }
}
