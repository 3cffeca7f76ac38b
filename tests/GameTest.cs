// Base of the tests: a fresh launch with the example's scenes and a data folder of its own.
using System;
using System.IO;
using Example;
using UnityEngine;
using UnityEngine.Hosting;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public abstract class GameTest : IDisposable
    {
        protected readonly string DataPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

        static GameTest()
        {
            Scenes.Register();
        }

        protected GameTest()
        {
            Launch.Fresh();
            Player.Out = null;
            Player.PersistentDataPath = DataPath;
        }

        /// <summary>Loads a scene as the example does and runs its first frame.</summary>
        protected static void Load(string scene)
        {
            Player.LoadScene(scene);
            Player.Frame();
        }

        /// <summary>Runs the example's commands, one a line.</summary>
        protected static void Do(params string[] commands)
        {
            foreach (string command in commands)
            {
                Commands.Run(command);
            }
        }

        /// <summary>Whether the object NAME exists and is active in the hierarchy.</summary>
        protected static bool Shown(string name)
        {
            foreach (GameObject root in Player.Roots())
            {
                foreach (Transform t in root.GetComponentsInChildren<Transform>(true))
                {
                    if (t.name == name)
                    {
                        return t.gameObject.activeInHierarchy;
                    }
                }
            }
            return false;
        }

        /// <summary>Whether an active object is named NAME.</summary>
        protected static bool Active(string name)
        {
            return Commands.Find(name) != null;
        }

        protected static T Find<T>(string name)
        {
            return Commands.Find(name).GetComponent<T>();
        }

        /// <summary>Makes a minigame a level of this type, with the symbol locks such a level starts with.</summary>
        protected static void SetLevel(int minigameId, GameData.TYPE_LEVEL type)
        {
            GameData.Instance.listlockedLevelInfo[minigameId - 1] = type;
            GameData.Instance.listLockedSocialSymbol[minigameId - 1] = new LockedSocialSymbol(type, minigameId);
        }

        public void Dispose()
        {
            Player.PersistentDataPath = null;
            if (Directory.Exists(DataPath))
            {
                Directory.Delete(DataPath, true);
            }
        }
    }
}
