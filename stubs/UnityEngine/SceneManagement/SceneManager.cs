// Stand-in for UnityEngine.SceneManagement's SceneManager; the game only imports the namespace (scenes load through Application.LoadLevel).
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
    }
}
