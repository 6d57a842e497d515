// Stand-in for Unity's Coroutine: an iterator stack advanced by the stand-in engine's frames.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly string methodName;
        internal readonly bool invoke;
        private readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        private double until;
        private int frame;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            this.owner = owner;
            this.methodName = methodName;
            invoke = routine != null && routine.GetType().Name.Contains("Invoking");
            if (routine != null) stack.Push(routine); else done = true;
        }

        internal void Stop()
        {
            done = true;
            stack.Clear();
        }

        internal bool Ready()
        {
            switch (wait)
            {
                case null: return Time.frameCount > frame;
                case WaitForSeconds _: return Time.timeAsDouble >= until - 1e-5;
                case WaitForEndOfFrame _: case WaitForFixedUpdate _: return false;
                case Coroutine c: return c.done;
                case AsyncOperation op: return op.isDone;
                case IEnumerator e: return !e.MoveNext();
                default: return Time.frameCount > frame;
            }
        }

        internal void Advance()
        {
            wait = null;
            frame = Time.frameCount;
            while (!done)
            {
                if (stack.Count == 0) { done = true; return; }
                IEnumerator top = stack.Peek();
                bool more = false;
                if (!Engine.Guard(() => more = top.MoveNext())) Stop();
                if (done) return;
                if (!more) { stack.Pop(); continue; }
                object y = top.Current;
                switch (y)
                {
                    case null: wait = null; return;
                    case WaitForSeconds w: wait = w; until = Time.timeAsDouble + w.seconds; return;
                    case CustomYieldInstruction c: if (c.keepWaiting) { wait = c; return; } continue;
                    case IEnumerator e: stack.Push(e); continue;
                    case Coroutine co: if (!co.done) { wait = co; return; } continue;
                    case AsyncOperation op: if (!op.isDone) { wait = op; return; } continue;
                    default: wait = y is YieldInstruction ? y : null; return;
                }
            }
        }
    }
}
