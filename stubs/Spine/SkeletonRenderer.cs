// Stand-in for spine-unity's SkeletonRenderer (2.x, global namespace): the skeleton of a data asset and the material each slot is drawn with.
using System;
using UnityEngine;

public class SkeletonRenderer : MonoBehaviour
{
    public SkeletonDataAsset skeletonDataAsset;

    /// <summary>Made when the component initializes (SkeletonAnimation's Awake or Reset).</summary>
    [NonSerialized]
    public Spine.Skeleton skeleton;

    /// <summary>Maps a slot and its atlas material to the material drawn instead; null draws the atlas material.</summary>
    [NonSerialized]
    public Func<Spine.Slot, Material, Material> materialOverride;

    /// <summary>The material the slot is drawn with now.</summary>
    public Material GetMaterial(Spine.Slot slot)
    {
        Material original = skeletonDataAsset.material;
        return materialOverride == null ? original : materialOverride(slot, original);
    }

    internal Spine.SkeletonData InitializeSkeleton()
    {
        Spine.SkeletonData data = skeletonDataAsset.GetSkeletonData(false);
        skeleton = new Spine.Skeleton(data);
        return data;
    }
}
