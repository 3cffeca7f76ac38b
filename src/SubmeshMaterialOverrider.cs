/// <summary>
/// Draws the slots of each registered Spine renderer with the material its SpineMeshUtils picks, so a bone whose
/// slots are overridden shows the overriding material; unregistering restores the atlas material.
/// </summary>
public class SubmeshMaterialOverrider
{
    private static SubmeshMaterialOverrider _instance;

    /// <summary>Made on first use, so letter scenes loaded at run time find it in their Awake.</summary>
    public static SubmeshMaterialOverrider Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new SubmeshMaterialOverrider();
            }
            return _instance;
        }
    }

    public void RegisterSpineMeshUtils(SkeletonRenderer renderer, SpineMeshUtils utils)
    {
        renderer.materialOverride = utils.GetOverridenMaterial;
    }

    public void UnregisterSpineMeshUtils(SkeletonRenderer renderer)
    {
        renderer.materialOverride = null;
    }
}
