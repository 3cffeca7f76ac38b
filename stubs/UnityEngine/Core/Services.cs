// Stand-in for Unity's static services: Time, Debug, Application, Resources, PlayerPrefs, Input; plus ScriptableObject and the attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine.Hosting;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }

        public static float time { get; internal set; }

        public static int frameCount { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Player.Print(Convert.ToString(message));
        }

        public static void LogWarning(object message)
        {
            Player.Print("Warning: " + message);
        }

        public static void LogError(object message)
        {
            Player.Errors.Add(Convert.ToString(message));
            Player.Print("Error: " + message);
        }

        public static void LogException(Exception exception)
        {
            LogError(exception.ToString());
        }
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaLocalAreaNetwork
    }

    public static class Application
    {
        /// <summary>Where the game keeps its files: the host's choice, else $PERSISTENT_DATA_PATH, else ./PlayerData.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Player.PersistentDataPath ?? Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH")
                    ?? Path.Combine(Directory.GetCurrentDirectory(), "PlayerData");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static NetworkReachability internetReachability
        {
            get { return Player.Reachability; }
        }

        /// <summary>Loads a registered scene at the end of the frame.</summary>
        public static void LoadLevel(string name)
        {
            Player.RequestScene(name);
        }

        public static void OpenURL(string url)
        {
            // The URL is only printed; Unity opens it in the system's browser or handler.
            Player.Print("OpenURL: " + url);
        }
    }

    public static class Resources
    {
        public static Object Load(string path)
        {
            return Player.LoadResource(path);
        }

        public static ResourceRequest LoadAsync<T>(string path) where T : Object
        {
            return new ResourceRequest { _asset = Player.LoadResource(path) as T, _readyFrame = Time.frameCount + 1 };
        }
    }

    /// <summary>Kept in memory and written to PlayerPrefs.json under persistentDataPath on Save.</summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, string> _values;

        private static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); }
        }

        private static Dictionary<string, string> Values
        {
            get
            {
                if (_values == null)
                {
                    _values = File.Exists(FilePath)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
                        : new Dictionary<string, string>();
                }
                return _values;
            }
        }

        public static string GetString(string key, string defaultValue)
        {
            return Values.TryGetValue(key, out string value) ? value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value;
        }

        public static void DeleteKey(string key)
        {
            Values.Remove(key);
        }

        public static void Save()
        {
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
        }

        /// <summary>Forgets the in-memory values, so the next read comes from the file (a new launch).</summary>
        internal static void Unload()
        {
            _values = null;
        }
    }

    public enum KeyCode
    {
        G = 103
    }

    /// <summary>Fed by the host through Player; edge states last one frame.</summary>
    public static class Input
    {
        internal static bool _mouseDown;
        internal static bool _mouseUp;
        internal static readonly HashSet<KeyCode> _keysUp = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; internal set; }

        public static bool GetMouseButtonDown(int button)
        {
            // Only button 0 is tracked, so buttons 1 and 2 always give false here, unlike Unity,
            // which reports the right and middle buttons too.
            return button == 0 && _mouseDown;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && _mouseUp;
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return _keysUp.Contains(key);
        }
    }

    public class ScriptableObject : Object
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HeaderAttribute : Attribute
    {
        /// <summary>
        /// The header text is dropped; Unity keeps it in the attribute's header field.
        /// </summary>
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class TooltipAttribute : Attribute
    {
        /// <summary>
        /// The text is dropped; Unity keeps it in the attribute's tooltip field.
        /// </summary>
        public TooltipAttribute(string tooltip)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is dropped; Unity stores it and adds the required component when this one is
        /// added.
        /// </summary>
        public RequireComponent(Type requiredComponent)
        {
        }
    }
}
