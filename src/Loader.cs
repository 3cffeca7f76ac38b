using System;
using System.Collections;
using Assets.Scripts.Gui.MinigamesGui;
using UnityEngine;

/// <summary>
/// The loading overlay over every scene: made on first use from the "Loader" prefab in Resources and kept across
/// scene loads. It starts shown, so the first scene fades it out. Tracking starts when it is made.
/// </summary>
public class Loader : MonoBehaviour
{
    private static Loader _instance;

    [SerializeField]
    private LoaderScreen _screen;

    public static Loader Instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject loader = Instantiate(Resources.Load("Loader") as GameObject);
                loader.name = "Loader";
                DontDestroyOnLoad(loader);
                _instance = loader.GetComponent<Loader>();
                Tracking.InitTraking();
            }
            return _instance;
        }
    }

    /// <summary>Fades the overlay in, then calls onShown (the callers load the next scene there).</summary>
    public void ShowLoading(Action onShown)
    {
        StopAllCoroutines();
        StartCoroutine(Fade(_screen.Show(), true, onShown));
    }

    /// <summary>Fades the overlay out; an overlay already hidden stays so.</summary>
    public void HideLoading(Action onHidden = null)
    {
        StopAllCoroutines();
        if (!_screen.gameObject.activeSelf)
        {
            if (onHidden != null)
                onHidden();
            return;
        }
        StartCoroutine(Fade(_screen.Hide(), false, onHidden));
    }

    /// <summary>The hidden overlay is deactivated, so it neither draws nor catches touches.</summary>
    private IEnumerator Fade(IEnumerator fade, bool shown, Action onDone)
    {
        _screen.gameObject.SetActive(true);
        yield return StartCoroutine(fade);
        _screen.gameObject.SetActive(shown);
        if (onDone != null)
            onDone();
    }
}
