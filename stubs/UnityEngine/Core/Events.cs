// Stand-in for UnityEngine.Events: persistent (scene-wired) and runtime listeners; Instantiate copies the persistent ones.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    /// <summary>
    /// Listeners are plain delegates: persistent ones run before runtime ones, and a clone of the
    /// event keeps only the persistent ones, with each target remapped.
    /// </summary>
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public abstract class UnityEventBase
    {
        internal abstract UnityEventBase CloneWith(Func<object, object> remapTarget);

        internal static List<TDelegate> Remap<TDelegate>(List<TDelegate> calls, Func<object, object> remapTarget) where TDelegate : Delegate
        {
            var copy = new List<TDelegate>();
            foreach (TDelegate call in calls)
            {
                object target = remapTarget(call.Target);
                copy.Add(ReferenceEquals(target, call.Target) ? call : (TDelegate)Delegate.CreateDelegate(typeof(TDelegate), target, call.Method));
            }
            return copy;
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        internal List<UnityAction> _persistent = new List<UnityAction>();
        [NonSerialized] private List<UnityAction> _runtime = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            _runtime.Add(call);
        }

        public void RemoveListener(UnityAction call)
        {
            _runtime.RemoveAll(c => c == call);
        }

        public void Invoke()
        {
            foreach (UnityAction call in _persistent.ToArray())
            {
                call();
            }
            foreach (UnityAction call in _runtime.ToArray())
            {
                call();
            }
        }

        internal override UnityEventBase CloneWith(Func<object, object> remapTarget)
        {
            var copy = (UnityEvent)Activator.CreateInstance(GetType(), true);
            copy._persistent = Remap(_persistent, remapTarget);
            return copy;
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        internal List<UnityAction<T0>> _persistent = new List<UnityAction<T0>>();
        [NonSerialized] private List<UnityAction<T0>> _runtime = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call)
        {
            _runtime.Add(call);
        }

        public void RemoveListener(UnityAction<T0> call)
        {
            _runtime.RemoveAll(c => c == call);
        }

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in _persistent.ToArray())
            {
                call(arg0);
            }
            foreach (UnityAction<T0> call in _runtime.ToArray())
            {
                call(arg0);
            }
        }

        internal override UnityEventBase CloneWith(Func<object, object> remapTarget)
        {
            var copy = (UnityEvent<T0>)Activator.CreateInstance(GetType(), true);
            copy._persistent = Remap(_persistent, remapTarget);
            return copy;
        }
    }
}

namespace UnityEditor.Events
{
    using UnityEngine.Events;

    /// <summary>What a scene file does in Unity: wires a listener that is saved with the object and copied by Instantiate.</summary>
    public static class UnityEventTools
    {
        public static void AddPersistentListener(UnityEvent unityEvent, UnityAction call)
        {
            // Any delegate is accepted here, including a lambda or a method of a plain object,
            // unlike Unity's editor tool, which rejects a target that is not a UnityEngine.Object.
            unityEvent._persistent.Add(call);
        }

        public static void AddPersistentListener<T0>(UnityEvent<T0> unityEvent, UnityAction<T0> call)
        {
            unityEvent._persistent.Add(call);
        }
    }
}
