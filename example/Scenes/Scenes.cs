// The scene registry of the build: every scene the game loads by name, and the assets Resources serves.
using DarkTonic.MasterAudio;
using UnityEngine.Hosting;

namespace Example
{
    public static class Scenes
    {
        public static void Register()
        {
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
            Player.RegisterScene("Minigame2", MinigameCScene.Build);
            Player.RegisterScene("LetterTest", MinigameCScene.BuildTest);
            for (char letter = 'A'; letter <= 'Z'; letter++)
            {
                char l = letter;
                Player.RegisterResource(LetterScenes.Prefix(l), () => LetterScenes.Build(l));
            }
            Player.RegisterResource("BuildConfigAsset", BuildConfig.Build);
            Player.RegisterResource("Loader", LoaderPrefab.Build);
            // Clip lengths (seconds) the sound device plays; other clips last one second.
            MasterAudio.Lengths["btn_click"] = 0.2f;
        }
    }
}
