using System.Collections.Generic;
using SelteRio;
using UnityEngine;

/// <summary>
/// The profile photos, read once from the files UnityCameraCapture stores and kept by profile id.
/// </summary>
public class LoaderProfileTexture
{
    private static LoaderProfileTexture instance;

    private Dictionary<string, Texture2D> textures = new Dictionary<string, Texture2D>();

    public static LoaderProfileTexture Get()
    {
        if (instance == null)
        {
            instance = new LoaderProfileTexture();
        }
        return instance;
    }

    /// <summary>
    /// Null when the profile has no photo; a missing photo is looked for again on the next call.
    /// </summary>
    public Texture2D getProfileTextureById(string profileId)
    {
        Texture2D texture;
        if (!textures.TryGetValue(profileId, out texture))
        {
            texture = UnityCameraCapture.GetStoredTextureById(profileId);
            if (texture != null)
            {
                textures[profileId] = texture;
            }
        }
        return texture;
    }

    public void deleteTextureFromListById(string profileId)
    {
        textures.Remove(profileId);
    }

    public void updateTextureInList(string profileId, Texture2D texture)
    {
        textures[profileId] = texture;
    }
}
