using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A profile slot, in the parent menu's profile tab and in the chooser: its name, stars and photo. A tap on it
/// makes its profile the current one.
/// </summary>
public class ItemProfile : MonoBehaviour
{
    public RawImage photoOwner;
    public Text textName;
    public Text textMedals;
    /// <summary>
    /// Shown on the chosen slot of the row only.
    /// </summary>
    public GameObject chosenMark;

    private string nameProfile;

    public string NameProfile
    {
        get { return nameProfile; }
        set
        {
            nameProfile = value;
            textName.text = value;
        }
    }

    public int IdProfile { get; set; }

    public void setMedals(int overallStars)
    {
        textMedals.text = overallStars.ToString();
    }

    /// <summary>
    /// Marks this slot and clears the mark of the other slots in its row.
    /// </summary>
    public void ChooseItem()
    {
        foreach (ItemProfile item in transform.parent.GetComponentsInChildren<ItemProfile>(true))
        {
            item.chosenMark.SetActive(item == this);
        }
    }

    /// <summary>
    /// The slot's button: its profile becomes current (and is saved), and both faces show its photo.
    /// </summary>
    public void btnChooseProfile()
    {
        SoundManager.PlayBtnClick();
        GameData.Instance.setProfileById(IdProfile);
        ChooseItem();

        Menu menu = FindObjectOfType<Menu>();
        menu.setTexture(menu.faceInMainMenu, (Texture2D)photoOwner.texture);
        menu.setTexture(menu.faceInParentMenu, (Texture2D)photoOwner.texture);
    }
}
