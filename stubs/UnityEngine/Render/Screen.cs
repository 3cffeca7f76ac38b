// Stand-in for UnityEngine's Screen (the window size in pixels).
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get; } = 1024;

        public static int height { get; } = 768;
    }
}
