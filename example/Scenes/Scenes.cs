// The scene registry of the build: every scene the game loads by name, and the assets Resources serves.
using System;
using DarkTonic.MasterAudio;
using UnityEngine;
using UnityEngine.Hosting;

namespace Example
{
    public static class Scenes
    {
        public static void Register()
        {
            Scene("Menu", MenuScene.Build);
            Scene("Camera", CameraScene.Build);
            foreach (int minigame in new[] { 1, 5, 6, 7, 8 })
            {
                Scene("Minigame" + minigame, () => MinigameAScene.Build(minigame));
            }
            foreach (int minigame in new[] { 3, 4 })
            {
                Scene("Minigame" + minigame, () => MinigameBScene.Build(minigame));
            }
            Scene("Minigame2", MinigameCScene.Build);
            Scene("LetterTest", MinigameCScene.BuildTest);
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

        /// <summary>A scene whose objects, once built, get the empty values Unity's serializer gives (Kit.Defaults).</summary>
        private static void Scene(string name, Action build)
        {
            Player.RegisterScene(name, () =>
            {
                build();
                foreach (GameObject root in Player.Roots())
                {
                    Kit.Defaults(root);
                }
            });
        }
    }
}
