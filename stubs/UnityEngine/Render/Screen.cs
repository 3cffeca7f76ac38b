// Stand-in for UnityEngine's Screen (the window size in pixels, set by the host).
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get; set; } = 1024;

        public static int height { get; set; } = 768;
    }
}
