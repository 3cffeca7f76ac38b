// The scene registry of the build: every scene the game loads by name, and the assets Resources serves.
using UnityEngine.Hosting;

namespace Example
{
    public static class Scenes
    {
        public static void Register()
        {
            Player.RegisterScene("Camera", CameraScene.Build);
        }
    }
}
