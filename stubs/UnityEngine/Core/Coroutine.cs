// Stand-in for UnityEngine.Coroutine, YieldInstruction, WaitForSeconds and friends (engine not available here).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }

    /// <summary>A running coroutine: a stack of nested enumerators stepped by StandIn.Engine once a frame.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        double waitUntil;
        Coroutine waitFor;
        CustomYieldInstruction custom;
        internal int lastFrame = -1;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; stack.Push(routine); }

        internal bool Ready => !done && lastFrame != Time.frameCount && (waitFor == null || waitFor.done)
            && (custom == null || !custom.keepWaiting) && Time.now >= waitUntil - 1e-6;

        internal void Advance()
        {
            lastFrame = Time.frameCount;
            waitFor = null; custom = null; waitUntil = 0;
            while (!done)
            {
                IEnumerator top = stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { done = true; StandIn.Engine.Report(e); return; }
                if (!moved)
                {
                    stack.Pop();
                    if (stack.Count == 0) done = true;
                    continue;
                }
                switch (top.Current)
                {
                    case CustomYieldInstruction ci: custom = ci; return;
                    case IEnumerator nested: stack.Push(nested); continue;
                    case WaitForSeconds w: waitUntil = Time.now + w.seconds; return;
                    case Coroutine c: waitFor = c; return;
                    // Any other yielded value, such as an AsyncOperation, resumes on the next
                    // frame here; Unity waits for such an operation to finish.
                    default: return; // null and the rest: next frame
                }
            }
        }
    }
}
