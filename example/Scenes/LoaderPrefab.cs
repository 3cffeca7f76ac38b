// The Loader prefab (Resources "Loader"): a canvas over every scene with the LoaderScreen fader on a full-screen image.
using Assets.Scripts.Gui.MinigamesGui;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static class LoaderPrefab
    {
        public static GameObject Build()
        {
            LoaderScreen screen = Fader("Loader", 100, "LoaderScreen", 0f, 0f, 0.5f);
            GameObject canvas = screen.transform.parent.gameObject;
            canvas.AddComponent<Loader>().Set("_screen", screen);
            return canvas;
        }

        /// <summary>A canvas in the given sorting order with a LoaderScreen fader on a full-screen image at (x, y).</summary>
        public static LoaderScreen Fader(string canvas, int order, string image, float x, float y, float fadeTime)
        {
            Image bg = Kit.Ui<Image>(image, Kit.Canvas(canvas, order), x, y, Screen.width, Screen.height);
            bg.sprite = Kit.Sprite("loader_bg");
            return bg.gameObject.AddComponent<LoaderScreen>().Set("_bg", bg).Set("_fadeTime", fadeTime);
        }
    }
}
