using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One item of the ad carousel, on its "BackgroundItem" image: ScrollCentered fills it and calls btnAdClick on a
/// tap.
/// </summary>
public class Ad : MonoBehaviour
{
    private string url;
    private string id;

    public void setImage(Sprite sprite)
    {
        GetComponent<Image>().sprite = sprite;
    }

    public void setURL(string url)
    {
        this.url = url;
    }

    /// <summary>
    /// The ad's 1-based place in AdSettings, as text; it names the tracking event.
    /// </summary>
    public void setId(string id)
    {
        this.id = id;
    }

    public void btnAdClick()
    {
        Tracking.TrackEvent("click_ad_" + id);
        Application.OpenURL(url);
    }
}
