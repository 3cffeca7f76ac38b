// The animated letter scenes (Resources "anim_Aa" … "anim_Zz"), all from one pattern: a Spine skeleton with an intro,
// two tappable objects with in/out animations, bounding-box colliders, and the mesh utils that keep the objects'
// slots on the disabled material until a tap. The big letter is tappable too, with a sound and no animation.
using System.Collections.Generic;
using UnityEngine;

namespace Example
{
    public static class LetterScenes
    {
        /// <summary>Object, position, seconds of its in and out animations.</summary>
        private static readonly (string name, float x, float y, float timeIn, float timeOut)[] Objects =
        {
            ("ball", -3f, -2f, 6f, 1.5f),
            ("bird", 3f, 2f, 1.5f, 4.5f)
        };

        public const float IntroTime = 4f;

        public static string Prefix(char letter)
        {
            return "anim_" + char.ToUpper(letter) + char.ToLower(letter);
        }

        public static GameObject Build(char letter)
        {
            string prefix = Prefix(letter);
            var data = new SkeletonDataAsset { name = prefix + "_SkeletonData" };
            data.material = new Material(Shader.Find("Spine/Skeleton")) { name = prefix + "_Material" };
            data.animations.Add(new Spine.Animation(prefix + "_intro", IntroTime));
            data.slotNames.AddRange(new[] { "background", "letter" });

            GameObject go = Kit.Go(prefix);
            go.AddComponent<SkeletonAnimation>().skeletonDataAsset = data;
            var mapping = new List<SpineMeshUtils.BoneSlotsMapping> { Mapping("obj_" + prefix + "_letter", "letter") };
            var disabled = new List<string>();
            Collider(go, prefix + "_letter", 0f, 0f, 3f);
            foreach (var o in Objects)
            {
                data.animations.Add(new Spine.Animation(prefix + "_" + o.name + "_in", o.timeIn));
                data.animations.Add(new Spine.Animation(prefix + "_" + o.name + "_out", o.timeOut));
                data.slotNames.AddRange(new[] { o.name, o.name + "_shadow" });
                mapping.Add(Mapping("obj_" + o.name, o.name, o.name + "_shadow"));
                disabled.Add(o.name);
                Collider(go, o.name, o.x, o.y, 2f);
            }
            SpineMeshUtils utils = go.AddComponent<SpineMeshUtils>();
            utils.SlotMapping = mapping.ToArray();
            utils.disabledAtStart = disabled;
            utils.baseName = prefix;
            return utils.Set("overridenShader", Shader.Find("Spine/Disabled")).gameObject;
        }

        private static SpineMeshUtils.BoneSlotsMapping Mapping(string bone, params string[] slots)
        {
            return new SpineMeshUtils.BoneSlotsMapping { boneName = bone, slotsList = new List<string>(slots) };
        }

        /// <summary>A bounding box as spine-unity makes it: a collider object named after the attachment.</summary>
        private static void Collider(GameObject skeleton, string name, float x, float y, float size)
        {
            BoxCollider2D box = Kit.Add<BoxCollider2D>("[BoundingBox]" + name + "_bb", skeleton.transform);
            box.transform.localPosition = new Vector3(x, y, 0f);
            box.size = new Vector2(size, size);
        }
    }
}
