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
            Transform canvas = Kit.Canvas("Loader");
            canvas.GetComponent<Canvas>().sortingOrder = 100;
            Image bg = Kit.Ui<Image>("LoaderScreen", canvas, 0f, 0f, Screen.width, Screen.height);
            bg.sprite = Kit.Sprite("loader_bg");
            LoaderScreen screen = bg.gameObject.AddComponent<LoaderScreen>();
            screen.Set("_bg", bg).Set("_fadeTime", 0.5f);
            canvas.gameObject.AddComponent<Loader>().Set("_screen", screen);
            return canvas.gameObject;
        }
    }
}
