using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The ads of the menu's carousel: a sprite and the URL it opens, by the same index.
/// </summary>
public class AdSettings : ScriptableObject
{
    public List<Sprite> sprites;
    public List<string> urls;
}
