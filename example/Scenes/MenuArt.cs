// The menu's art in BuildConfigAsset, as prefabs: backgrounds, the build's character with its Spine skeleton, the
// gliding symbols with the two pairs of end points, and the level pictures. Every picture is a blank placeholder.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static class MenuArt
    {
        public static void Fill(BuildSettingAsset config)
        {
            config.background = Picture("Background", "menu_background");
            config.backgroundAccess = Picture("AccessBackground", "access_background");
            // The sprite name comes from the lower-cased build type: BUILD.GIRL gives
            // "girl_access".
            config.personageAccessMenu = Picture("AccessPersonage", config.buildType.ToString().ToLower() + "_access");
            // Canvas units from the screen's middle; the ends lie just off the screen's sides.
            config.personagePosition = Ends("PersonagePosition", -80f);
            // The symbols glide 100 units above the character's line, at y = 20 against -80.
            config.symbolsPosition = Ends("SymbolsPosition", 20f);
            config.personage = Personage(config.buildType);
            config.listSymbols = new List<GameObject>
            {
                Symbol<LetterSymbols>("A", AnimSymbolBase.TYPE_SYMBOL.LETTER),
                Symbol<LetterSymbols>("B", AnimSymbolBase.TYPE_SYMBOL.LETTER),
                Symbol<DigitSymbols>("1", AnimSymbolBase.TYPE_SYMBOL.NUMBER),
                Symbol<DigitSymbols>("2", AnimSymbolBase.TYPE_SYMBOL.NUMBER),
                Symbol<ShapeSymbols>("Circle", AnimSymbolBase.TYPE_SYMBOL.SHAPE)
            };
            config.listLevelSprite = new List<Sprite>();
            // One picture per mini game, so list index i - 1 holds level i's picture ("level_1"
            // onward).
            for (int i = 1; i <= GameSettings.miniGameCount; i++)
            {
                config.listLevelSprite.Add(Kit.Sprite("level_" + i));
            }
        }

        /// <summary>The character of a build type, with the animations (and their seconds) its script plays.</summary>
        public static GameObject Personage(BUILD build)
        {
            switch (build)
            {
                case BUILD.GIRL:
                    return Character<Girl>("Girl", ("run_anim", 0.8f), ("catch_anim", 0.8f), ("stand_anim", 1f));
                case BUILD.BOYFISH:
                    return Character<Boyfish>("Boyfish", ("swim", 1f), ("circle", 1.2f));
                case BUILD.GIRLFISH:
                    return Character<Girlfish>("Girlfish", ("swim", 1f), ("circle", 1.2f));
                case BUILD.MERMAID:
                    return Character<Mermaid>("Mermaid", ("swim_anim", 1f), ("wheel_anim", 1.2f));
                // Every build type not listed above gets the dog.
                default:
                    return Character<Dog>("Dog", ("run", 0.6f), ("walk", 1f), ("bow", 1.2f), ("tail", 1.5f));
            }
        }

        private static GameObject Picture(string name, string sprite)
        {
            // A parentless, zero-sized image kept as a prefab. The menu places it.
            Image image = Kit.Ui<Image>(name, null, 0f, 0f, 0f, 0f);
            image.sprite = Kit.Sprite(sprite);
            return image.gameObject;
        }

        private static GameObject Ends(string name, float y)
        {
            RectTransform root = Kit.Ui(name, null, 0f, 0f, 0f, 0f);
            ObjectPosition ends = root.gameObject.AddComponent<ObjectPosition>();
            // 560 units out on each side. That is 60 past the edge of a 1000-unit-wide canvas.
            ends.leftPosition = Kit.Ui("Left", root, -560f, y, 0f, 0f).gameObject;
            ends.rightPosition = Kit.Ui("Right", root, 560f, y, 0f, 0f).gameObject;
            return root.gameObject;
        }

        private static GameObject Character<T>(string name, params (string name, float duration)[] animations) where T : PersonageBase
        {
            SkeletonAnimation skeleton = Kit.Ui<SkeletonAnimation>(name, null, 0f, 0f, 200f, 200f);
            // The data is named after the lower-cased name: "Girl" gives "girl_SkeletonData".
            skeleton.skeletonDataAsset = Skeleton(name.ToLower(), animations);
            skeleton.gameObject.AddComponent<T>().Set("animation", skeleton);
            return skeleton.gameObject;
        }

        /// <summary>The symbol's root glides and hides; the child holds the script and the skeleton.</summary>
        private static GameObject Symbol<T>(string name, AnimSymbolBase.TYPE_SYMBOL type) where T : AnimSymbolBase
        {
            RectTransform root = Kit.Ui("Symbol_" + name, null, 0f, 0f, 100f, 100f);
            SkeletonAnimation skeleton = Kit.Ui<SkeletonAnimation>(name, root, 0f, 0f, 100f, 100f);
            // "A" gives "symbol_a_SkeletonData". Each symbol loops a one-second idle animation.
            skeleton.skeletonDataAsset = Skeleton("symbol_" + name.ToLower(), ("idle", 1f));
            skeleton.loop = true;
            skeleton.Set("_animationName", "idle");
            T symbol = skeleton.gameObject.AddComponent<T>();
            symbol.type = type;
            symbol.Set("animation", skeleton);
            return root.gameObject;
        }

        private static SkeletonDataAsset Skeleton(string name, params (string name, float duration)[] animations)
        {
            // defaultMix is Spine's cross-fade, in seconds, between any two animations without a
            // mix of their own.
            var data = new SkeletonDataAsset { name = name + "_SkeletonData", defaultMix = 0.2f };
            foreach ((string animation, float duration) in animations)
            {
                data.animations.Add(new Spine.Animation(animation, duration));
            }
            return data;
        }
    }
}
