// Stand-in for the in-house Goodies library (no public copy): a per-scene singleton found on first use.
using UnityEngine;

namespace Goodies.Singletons
{
    public class SceneSingleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T _instance;

        /// <summary>The scene's instance; looked up again once the cached one is destroyed (a new scene).</summary>
        public static T Instanse
        {
            get
            {
                if (_instance == null)
                {
                    _instance = Object.FindObjectOfType<T>();
                }
                return _instance;
            }
        }
    }
}
