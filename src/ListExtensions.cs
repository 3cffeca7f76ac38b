using System.Collections.Generic;

/// <summary>
/// Helpers on lists; named so that it does not hide UnityEngine.Random.
/// </summary>
public static class ListExtensions
{
    /// <summary>
    /// One element picked at random; the list must not be empty.
    /// </summary>
    public static T Random<T>(this IList<T> list)
    {
        return list[UnityEngine.Random.Range(0, list.Count)];
    }
}
