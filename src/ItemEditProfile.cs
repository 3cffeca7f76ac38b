using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The edit panel of a profile: its photo (also the camera's preview) and its name in the input field.
/// </summary>
public class ItemEditProfile : MonoBehaviour
{
    public RawImage imagePhoto;
    /// <summary>
    /// The same field as Menu.nameProfileInputFiled.
    /// </summary>
    public InputField inputName;

    public string NameProfile
    {
        get { return inputName.text; }
        set { inputName.text = value; }
    }

    public int IdProfile { get; set; }

    /// <summary>
    /// Wired to the name field's end of edit: the typed name is saved to the profile being edited.
    /// </summary>
    public void OnEndEditName(string name)
    {
        foreach (UserProfile profile in GameData.Instance.listProfiles)
        {
            if (profile.id == IdProfile)
            {
                profile.name = name;
                GameData.Instance.Save();
                break;
            }
        }
    }
}
