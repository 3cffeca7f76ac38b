// The scene registry of the build: every scene the game loads by name, and the assets Resources serves.
using DarkTonic.MasterAudio;
using UnityEngine.Hosting;

namespace Example
{
    public static class Scenes
    {
        public static void Register()
        {
            // placeholder until the minigame scenes land
            for (int i = 1; i <= 8; i++)
            {
                Player.RegisterScene("Minigame" + i, () => Kit.Camera());
            }
            Player.RegisterScene("Menu", MenuScene.Build);
            Player.RegisterScene("Camera", CameraScene.Build);
            foreach (int minigame in new[] { 1, 5, 6, 7, 8 })
            {
                Player.RegisterScene("Minigame" + minigame, () => MinigameAScene.Build(minigame));
            }
            foreach (int minigame in new[] { 3, 4 })
            {
                Player.RegisterScene("Minigame" + minigame, () => MinigameBScene.Build(minigame));
            }
            Player.RegisterResource("BuildConfigAsset", BuildConfig.Build);
            Player.RegisterResource("Loader", LoaderPrefab.Build);
            // Clip lengths (seconds) the sound device plays; other clips last one second.
            MasterAudio.Lengths["btn_click"] = 0.2f;
        }
    }
}
