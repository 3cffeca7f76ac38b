// Stand-in for spine-unity's SkeletonDataAsset (2.x, global namespace): the skeleton's data as the host fills it.
using System.Collections.Generic;
using UnityEngine;

public class SkeletonDataAsset : ScriptableObject
{
    public List<Spine.Animation> animations = new List<Spine.Animation>();

    /// <summary>Slot names in draw order.</summary>
    public List<string> slotNames = new List<string>();

    /// <summary>The atlas material every slot draws with.</summary>
    public Material material;

    /// <summary>Seconds of crossfade between animations.</summary>
    public float defaultMix;

    public RuntimeAnimatorController controller;

    /// <summary>A fresh SkeletonData over the lists above.</summary>
    public Spine.SkeletonData GetSkeletonData(bool quiet)
    {
        var data = new Spine.SkeletonData();
        data.Animations.AddRange(animations);
        foreach (string slotName in slotNames)
        {
            data.Slots.Add(new Spine.SlotData(slotName));
        }
        return data;
    }
}
