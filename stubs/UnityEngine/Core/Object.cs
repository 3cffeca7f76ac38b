// Stand-in for UnityEngine.Object: identity, destroyed-equals-null, Instantiate (Unity-like hierarchy clone), Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;
using UnityEngine.Hosting;

namespace UnityEngine
{
    public class Object
    {
        private static int _nextId;
        [NonSerialized] private int _id = ++_nextId;
        [NonSerialized] internal bool _destroyed;
        private string _name = "";

        public virtual string name
        {
            get { return _name; }
            set { _name = value; }
        }

        private static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o._destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a))
            {
                return IsNull(b);
            }
            return !IsNull(b) && ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : other == null && _destroyed;
        }

        public override int GetHashCode()
        {
            return _id;
        }

        public override string ToString()
        {
            // The type appears by its short name, as in "Cube (GameObject)"; Unity writes the full
            // name, as in "Cube (UnityEngine.GameObject)".
            return name + " (" + GetType().Name + ")";
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Cloner.Clone(original, null, null);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Cloner.Clone(original, position, rotation);
        }

        /// <summary>Destroys the object at the end of the frame; a destroyed object compares equal to null.</summary>
        public static void Destroy(Object obj)
        {
            Player.MarkForDestroy(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null)
            {
                Transform root = go.transform;
                while (root.parent != null)
                {
                    root = root.parent;
                }
                root.gameObject._dontDestroy = true;
            }
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (T found in Player.FindAll<T>())
            {
                return found;
            }
            return null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return new List<T>(Player.FindAll<T>()).ToArray();
        }

        internal Object CloneShallow()
        {
            Object copy = (Object)MemberwiseClone();
            copy._id = ++_nextId;
            copy._destroyed = false;
            return copy;
        }
    }

    /// <summary>Instantiate as Unity does it: new instances, serialized fields copied, references inside the clone remapped.</summary>
    internal static class Cloner
    {
        public static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject sourceGo = original as GameObject ?? (original as Component)?.gameObject;
            if (sourceGo == null)
            {
                // An object that is not a GameObject or component, such as a ScriptableObject, is
                // copied member by member. Its list, array and class fields stay shared with the
                // original, and its non-serialized fields are copied too; Unity copies only
                // serialized data into the new instance.
                Object copy = original.CloneShallow();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            GameObject clone = null;
            using (Player.Deferring())
            {
                clone = CreateTree(sourceGo, null, map);
                clone.name = sourceGo.name + "(Clone)";
                foreach (KeyValuePair<Object, Object> pair in map)
                {
                    if (pair.Key is Component)
                    {
                        CopyFields(pair.Key, pair.Value, map);
                    }
                }
                if (position.HasValue)
                {
                    clone.transform.position = position.Value;
                    clone.transform.rotation = rotation.Value;
                }
            }
            Player.Activate(clone);
            return original is Component ? map[original] : clone;
        }

        private static GameObject CreateTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            go._activeSelf = source._activeSelf;
            map[source] = go;
            map[source.transform] = go.transform;
            if (parent != null)
            {
                go.transform.SetParent(parent, false);
            }
            foreach (Component c in source._components)
            {
                if (!(c is Transform))
                {
                    map[c] = go.AddComponent(c.GetType());
                }
            }
            for (int i = 0; i < source.transform.childCount; i++)
            {
                CreateTree(source.transform.GetChild(i).gameObject, go.transform, map);
            }
            return go;
        }

        private static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != null && t != typeof(Object); t = t.BaseType)
            {
                bool standIn = t.Assembly == typeof(Cloner).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (IsSerialized(f, standIn))
                    {
                        f.SetValue(to, CopyValue(f.GetValue(from), map));
                    }
                }
            }
        }

        private static bool IsSerialized(FieldInfo f, bool standIn)
        {
            if (f.IsDefined(typeof(NonSerializedAttribute)) || f.IsInitOnly || f.IsLiteral)
            {
                return false;
            }
            if (standIn)
            {
                return true;
            }
            if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null)
            {
                return false;
            }
            Type t = f.FieldType;
            // Any struct counts as serialized here, as does a List of any element type. Unity
            // needs [Serializable] on a custom struct and skips nested lists.
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType || typeof(Object).IsAssignableFrom(t)
                || t.IsArray || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                || typeof(UnityEventBase).IsAssignableFrom(t) || t.GetCustomAttribute<SerializableAttribute>() != null;
        }

        internal static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            // A null field of a [Serializable] class stays null in the clone; Unity's serializer
            // does not keep null there and gives the clone a new instance.
            if (value == null || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum)
            {
                return value;
            }
            if (value is Object o)
            {
                return map.TryGetValue(o, out Object mapped) ? mapped : o;
            }
            if (value is UnityEventBase e)
            {
                return e.CloneWith(target => target is Object t && map.TryGetValue(t, out Object m) ? m : target);
            }
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(CopyValue(array.GetValue(i), map), i);
                }
                return copy;
            }
            Type type = value.GetType();
            if (value is IList list && type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var copy = (IList)Activator.CreateInstance(type);
                foreach (object item in list)
                {
                    copy.Add(CopyValue(item, map));
                }
                return copy;
            }
            if (type.Namespace == "UnityEngine" || type.Assembly == typeof(object).Assembly
                || (!type.IsValueType && type.GetCustomAttribute<SerializableAttribute>() == null))
            {
                return value;
            }
            object result = type.IsValueType ? value : Activator.CreateInstance(type, true);
            CopyFields(value, result, map);
            return result;
        }
    }
}
