// Stand-in for Unity's coroutines and yield instructions, driven by UnityEngine.Hosting.Player.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Yield instructions here only carry data: Coroutine.Step runs a routine to its next yield and
    /// records the wait that the player loop checks, and a routine that finishes wakes its waiters
    /// at once.
    /// </summary>
    public class YieldInstruction
    {
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float _seconds;

        public WaitForSeconds(float seconds)
        {
            _seconds = seconds;
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal int _readyFrame;

        public bool isDone
        {
            get { return Time.frameCount >= _readyFrame; }
        }
    }

    public class ResourceRequest : AsyncOperation
    {
        internal Object _asset;

        public Object asset
        {
            // Before the frame where the load is done, this gives null, unlike Unity, where
            // reading asset early finishes the load synchronously and returns the loaded object.
            get { return isDone ? _asset : null; }
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal enum Wait { NextFrame, Seconds, EndOfFrame, Routine, Operation }

        internal readonly MonoBehaviour _owner;
        private readonly IEnumerator _routine;
        private readonly List<Coroutine> _waiters = new List<Coroutine>();
        internal bool _done;
        internal Wait _wait;
        internal int _resumeFrame;
        internal float _resumeTime;
        internal AsyncOperation _operation;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            _owner = owner;
            _routine = routine;
        }

        /// <summary>Runs the routine to its next yield and records what it waits for.</summary>
        internal void Step()
        {
            while (!_done)
            {
                bool more;
                try
                {
                    more = _routine.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    more = false;
                }
                if (!more)
                {
                    Finish();
                    return;
                }
                object current = _routine.Current;
                if (current is Coroutine child)
                {
                    if (child._done)
                    {
                        continue;
                    }
                    child._waiters.Add(this);
                    _wait = Wait.Routine;
                }
                else if (current is WaitForSeconds seconds)
                {
                    _wait = Wait.Seconds;
                    _resumeTime = Time.time + seconds._seconds;
                }
                else if (current is WaitForEndOfFrame)
                {
                    _wait = Wait.EndOfFrame;
                }
                else if (current is AsyncOperation operation)
                {
                    _wait = Wait.Operation;
                    _operation = operation;
                }
                else
                {
                    _wait = Wait.NextFrame;
                    _resumeFrame = Time.frameCount + 1;
                }
                return;
            }
        }

        private void Finish()
        {
            _done = true;
            _owner._coroutines.Remove(this);
            foreach (Coroutine waiter in _waiters)
            {
                if (!waiter._done)
                {
                    waiter.Step();
                }
            }
        }

        internal void Stop()
        {
            _done = true;
            _owner._coroutines.Remove(this);
        }
    }
}
