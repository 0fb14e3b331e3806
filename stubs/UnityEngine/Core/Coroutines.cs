// Stand-in for Unity's coroutine types: Coroutine, the yield instructions and AsyncOperation.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForSecondsRealtime : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSecondsRealtime(float time) { seconds = time; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        /// <summary>
        /// Never read here: a load finishes on the next Step even when this is false, while Unity
        /// holds it at progress 0.9, isDone false, until it is set true.
        /// </summary>
        public bool allowSceneActivation { get; set; } = true;
        public int priority { get; set; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal readonly IEnumerator root;
        internal string methodName;
        internal bool done;
        object waitingOn;
        float until;
        int yieldedFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            root = routine;
            stack.Push(routine);
            Engine.coroutines.Add(this);
        }

        internal void Stop()
        {
            done = true;
            owner.coroutines.Remove(this);
            Engine.coroutines.Remove(this);
        }

        internal bool Ready(bool endOfFrame)
        {
            if (waitingOn is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame || yieldedFrame == Time.frameCount) return false;
            switch (waitingOn)
            {
                case WaitForSeconds _: return Time.time >= until;
                case WaitForSecondsRealtime _: return Time.realtimeSinceStartup >= until;
                case Coroutine c: return c.done;
                case AsyncOperation op: return op.isDone;
                // A WaitForFixedUpdate falls to this default, so the routine resumes in the next
                // frame's pass after Update, not after the physics step as in Unity.
                default: return true;
            }
        }

        internal void Advance()
        {
            while (!done)
            {
                if (stack.Count == 0) { Stop(); return; }
                var top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Engine.LogException(e); Stop(); return; }
                if (!more) { stack.Pop(); continue; }
                var current = top.Current;
                waitingOn = current;
                yieldedFrame = Time.frameCount;
                switch (current)
                {
                    case WaitForSeconds w: until = Time.time + w.seconds; return;
                    case WaitForSecondsRealtime w: until = Time.realtimeSinceStartup + w.seconds; return;
                    case Coroutine c when c.done: continue;
                    case AsyncOperation op when op.isDone: continue;
                    case IEnumerator nested: stack.Push(nested); continue;
                    default: return;
                }
            }
        }
    }
}
