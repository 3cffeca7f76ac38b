// Stand-in for the Unity player: the host registers scenes and assets, loads a scene and drives it frame by frame.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine.Hosting
{
    public static class Player
    {
        private static readonly Dictionary<string, Action> _scenes = new Dictionary<string, Action>();
        private static readonly Dictionary<string, Func<Object>> _resourceMakers = new Dictionary<string, Func<Object>>();
        private static readonly Dictionary<string, Object> _resources = new Dictionary<string, Object>();
        private static readonly List<Transform> _roots = new List<Transform>();
        private static readonly List<Transform> _assetRoots = new List<Transform>();
        private static readonly List<MonoBehaviour> _behaviours = new List<MonoBehaviour>();
        private static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        private static readonly List<Object> _toDestroy = new List<Object>();
        private static readonly Dictionary<string, MethodInfo> _messages = new Dictionary<string, MethodInfo>();
        private static int _deferDepth;
        private static int _assetDepth;
        private static string _pendingScene;

        /// <summary>Every line the game and the stand-ins print, in order.</summary>
        public static readonly List<string> Lines = new List<string>();

        /// <summary>Every Debug.LogError and exception message.</summary>
        public static readonly List<string> Errors = new List<string>();

        /// <summary>Where printed lines go as well; null keeps them only in Lines.</summary>
        public static TextWriter Out = Console.Out;

        public static string PersistentDataPath;

        public static NetworkReachability Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;

        public static string CurrentScene { get; private set; }

        public static void Print(string line)
        {
            Lines.Add(line);
            if (Out != null)
            {
                Out.WriteLine(line);
            }
        }

        public static void RegisterScene(string name, Action build)
        {
            _scenes[name] = build;
        }

        /// <summary>An asset that Resources.Load serves under path; made on first load, outside any scene.</summary>
        public static void RegisterResource(string path, Func<Object> make)
        {
            _resourceMakers[path] = make;
        }

        /// <summary>Makes an asset (a prefab): objects created inside never get messages; instantiate them to use them.</summary>
        public static T Asset<T>(Func<T> make)
        {
            _assetDepth++;
            _deferDepth++;
            try
            {
                return make();
            }
            finally
            {
                _assetDepth--;
                _deferDepth--;
            }
        }

        /// <summary>Clears everything: objects (persistent ones too), time, input, prefs cache and lines; registrations stay.</summary>
        public static void Reset()
        {
            foreach (Transform root in _roots.ToArray())
            {
                DestroyNow(root.gameObject);
            }
            _roots.Clear();
            _assetRoots.Clear();
            _resources.Clear();
            _behaviours.Clear();
            _coroutines.Clear();
            _toDestroy.Clear();
            _pendingScene = null;
            CurrentScene = null;
            Time.time = 0f;
            Time.deltaTime = 0f;
            Time.frameCount = 0;
            Input._mouseDown = Input._mouseUp = false;
            Input._keysUp.Clear();
            Input.mousePosition = Vector3.zero;
            PlayerPrefs.Unload();
            Lines.Clear();
            Errors.Clear();
            Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        }

        /// <summary>Unloads the current scene (keeping DontDestroyOnLoad objects) and builds the named one.</summary>
        public static void LoadScene(string name)
        {
            if (!_scenes.TryGetValue(name, out Action build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been registered.");
                return;
            }
            foreach (Transform root in _roots.ToArray())
            {
                if (!root.gameObject._dontDestroy)
                {
                    DestroyNow(root.gameObject);
                }
            }
            CurrentScene = name;
            Print("Scene: " + name);
            var built = new List<Transform>();
            _deferDepth++;
            try
            {
                int before = _roots.Count;
                build();
                built.AddRange(_roots.GetRange(before, _roots.Count - before));
            }
            finally
            {
                _deferDepth--;
            }
            foreach (Transform root in built)
            {
                Activate(root.gameObject);
            }
        }

        internal static void RequestScene(string name)
        {
            _pendingScene = name;
        }

        /// <summary>One frame: Start, Update, coroutines, end of frame, destroys, then a requested scene load.</summary>
        public static void Frame(float deltaTime = 1f / 60f)
        {
            // Time moves by the given step, not by measured real time as in Unity, so the default
            // gives exactly 1/60 s per frame.
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Time.frameCount++;
            foreach (MonoBehaviour b in _behaviours.ToArray())
            {
                if (!b._started && b._awoken && b.isActiveAndEnabled && !b._destroyed)
                {
                    b._started = true;
                    object result = Send(b, "Start");
                    if (result is System.Collections.IEnumerator routine)
                    {
                        b.StartCoroutine(routine);
                    }
                }
            }
            // Update is the only per-frame message sent; LateUpdate, FixedUpdate and OnGUI, which
            // Unity also sends, never run here.
            foreach (MonoBehaviour b in _behaviours.ToArray())
            {
                if (b._started && b.isActiveAndEnabled && !b._destroyed)
                {
                    Send(b, "Update");
                }
            }
            foreach (Coroutine c in _coroutines.ToArray())
            {
                bool ready = (c._wait == Coroutine.Wait.NextFrame && c._resumeFrame <= Time.frameCount)
                    || (c._wait == Coroutine.Wait.Seconds && c._resumeTime <= Time.time)
                    || (c._wait == Coroutine.Wait.Operation && c._operation.isDone);
                if (ready && !c._done)
                {
                    c.Step();
                }
            }
            foreach (Coroutine c in _coroutines.ToArray())
            {
                if (c._wait == Coroutine.Wait.EndOfFrame && !c._done)
                {
                    c.Step();
                }
            }
            _coroutines.RemoveAll(c => c._done);
            Input._mouseDown = Input._mouseUp = false;
            Input._keysUp.Clear();
            // Pending destroys run after the end-of-frame coroutines, so those coroutines still
            // see objects destroyed this frame as alive. In Unity, destruction is done before
            // rendering, which is before WaitForEndOfFrame resumes.
            foreach (Object o in _toDestroy.ToArray())
            {
                if (o is GameObject go)
                {
                    DestroyNow(go);
                }
                else if (o is Component c)
                {
                    DestroyComponent(c);
                }
                else
                {
                    o._destroyed = true;
                }
            }
            _toDestroy.Clear();
            if (_pendingScene != null)
            {
                string scene = _pendingScene;
                _pendingScene = null;
                LoadScene(scene);
            }
        }

        /// <summary>Runs frames of deltaTime until the given scene time has passed.</summary>
        public static void Run(float seconds, float deltaTime = 1f / 60f)
        {
            float end = Time.time + seconds - deltaTime / 2f;
            do
            {
                Frame(deltaTime);
            }
            while (Time.time < end);
        }

        public static void PointerDown(Vector3 screenPosition)
        {
            Input.mousePosition = screenPosition;
            Input._mouseDown = true;
        }

        public static void PointerMove(Vector3 screenPosition)
        {
            Input.mousePosition = screenPosition;
        }

        public static void PointerUp()
        {
            Input._mouseUp = true;
        }

        /// <summary>The key is pressed and released in the next frame.</summary>
        public static void KeyPress(KeyCode key)
        {
            Input._keysUp.Add(key);
        }

        public static void Quit()
        {
            // Only OnApplicationQuit is sent and the prefs saved; Unity goes on to disable and
            // destroy the objects, so OnDisable and OnDestroy do not follow here.
            foreach (MonoBehaviour b in _behaviours.ToArray())
            {
                Send(b, "OnApplicationQuit");
            }
            PlayerPrefs.Save();
        }

        /// <summary>The scene's root objects (persistent ones included), in order.</summary>
        public static IEnumerable<GameObject> Roots()
        {
            foreach (Transform root in _roots.ToArray())
            {
                yield return root.gameObject;
            }
        }

        internal static IEnumerable<T> FindAll<T>()
        {
            foreach (GameObject root in Roots())
            {
                foreach (T found in root.GetComponentsInChildren<T>())
                {
                    yield return found;
                }
            }
        }

        internal static Object LoadResource(string path)
        {
            if (!_resources.TryGetValue(path, out Object asset) && _resourceMakers.TryGetValue(path, out Func<Object> make))
            {
                asset = Asset(make);
                _resources[path] = asset;
            }
            return asset;
        }

        internal static IDisposable Deferring()
        {
            _deferDepth++;
            return new Scope();
        }

        private sealed class Scope : IDisposable
        {
            public void Dispose()
            {
                _deferDepth--;
            }
        }

        internal static List<Transform> RootList(GameObject go)
        {
            return go._isAsset ? _assetRoots : _roots;
        }

        internal static void OnCreated(GameObject go)
        {
            go._isAsset = _assetDepth > 0;
            RootList(go).Add(go.transform);
        }

        internal static void OnComponentAdded(Component c)
        {
            if (c is MonoBehaviour b && !c.gameObject._isAsset)
            {
                _behaviours.Add(b);
                if (_deferDepth == 0 && b.gameObject.activeInHierarchy)
                {
                    Wake(b);
                }
            }
        }

        internal static void AddCoroutine(Coroutine c)
        {
            _coroutines.Add(c);
            c.Step();
        }

        internal static void MarkForDestroy(Object o)
        {
            if (!ReferenceEquals(o, null) && !_toDestroy.Contains(o))
            {
                _toDestroy.Add(o);
            }
        }

        /// <summary>Awake (once) and OnEnable for every behaviour under go that is now active.</summary>
        internal static void Activate(GameObject go)
        {
            if (_deferDepth > 0 || !go.activeInHierarchy)
            {
                return;
            }
            foreach (MonoBehaviour b in go.GetComponentsInChildren<MonoBehaviour>())
            {
                if (b.gameObject.activeInHierarchy)
                {
                    Wake(b);
                }
            }
        }

        private static void Wake(MonoBehaviour b)
        {
            if (!b._awoken)
            {
                b._awoken = true;
                Send(b, "Awake");
            }
            if (b.enabled && !b._onEnableCalled && b.gameObject.activeInHierarchy && !b._destroyed)
            {
                b._onEnableCalled = true;
                Send(b, "OnEnable");
            }
        }

        internal static void OnActiveChanged(GameObject go, bool wasActive)
        {
            bool isActive = go.activeInHierarchy;
            if (wasActive && !isActive)
            {
                foreach (MonoBehaviour b in go.GetComponentsInChildren<MonoBehaviour>(true))
                {
                    Stop(b);
                }
            }
            else if (!wasActive && isActive)
            {
                Activate(go);
            }
        }

        internal static void OnEnabledChanged(Behaviour behaviour)
        {
            if (behaviour is MonoBehaviour b && b._awoken && b.gameObject.activeInHierarchy)
            {
                if (b.enabled)
                {
                    Wake(b);
                }
                else
                {
                    Disable(b);
                }
            }
        }

        private static void Disable(MonoBehaviour b)
        {
            if (b._onEnableCalled)
            {
                b._onEnableCalled = false;
                Send(b, "OnDisable");
            }
        }

        /// <summary>OnDisable if it had OnEnable, and its coroutines end.</summary>
        private static void Stop(MonoBehaviour b)
        {
            Disable(b);
            b.StopAllCoroutines();
        }

        /// <summary>OnDestroy if it had Awake; it gets no more messages.</summary>
        private static void Forget(Component c)
        {
            if (c is MonoBehaviour b)
            {
                if (b._awoken)
                {
                    Send(b, "OnDestroy");
                }
                _behaviours.Remove(b);
            }
            c._destroyed = true;
        }

        private static void DestroyNow(GameObject go)
        {
            if (go._destroyed)
            {
                return;
            }
            foreach (MonoBehaviour b in go.GetComponentsInChildren<MonoBehaviour>(true))
            {
                Stop(b);
            }
            foreach (Component c in go.GetComponentsInChildren<Component>(true))
            {
                Forget(c);
            }
            go.transform.Siblings().Remove(go.transform);
            foreach (Transform t in go.GetComponentsInChildren<Transform>(true))
            {
                t.gameObject._destroyed = true;
            }
        }

        private static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour b)
            {
                Stop(b);
            }
            Forget(c);
            c.gameObject._components.Remove(c);
        }

        private static object Send(MonoBehaviour b, string message)
        {
            Type type = b.GetType();
            string key = type.FullName + "." + message;
            if (!_messages.TryGetValue(key, out MethodInfo method))
            {
                for (Type t = type; method == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
                {
                    method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                _messages[key] = method;
            }
            return method == null ? null : Call(b, method, null);
        }

        internal static object Call(MonoBehaviour b, MethodInfo method, object[] args)
        {
            try
            {
                return method.Invoke(b, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }
    }
}
