// Stand-in for UnityEngine.YieldInstruction, Coroutine, WaitForSeconds, CustomYieldInstruction and
// AsyncOperation (Unity engine). A coroutine runs at once to its first yield and is resumed by the
// Engine player loop: yield null or a number waits one frame, WaitForSeconds waits on the game
// clock, a nested IEnumerator runs inside it, a Coroutine or an AsyncOperation is waited for until
// it is done, a CustomYieldInstruction while keepWaiting.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        private readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        /// <summary>What the coroutine waits for; null means the next frame.</summary>
        internal Func<bool> ready;
        internal int yieldedFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
            stack.Push(routine);
        }

        internal void Stop()
        {
            done = true;
            stack.Clear();
        }

        /// <summary>Steps the routine until it yields something to wait for, or ends.</summary>
        internal void Run()
        {
            ready = null;
            while (!done)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Engine.ReportException(e, "coroutine of " + owner.GetType().Name);
                    Stop();
                    return;
                }
                if (done) return;
                if (!more)
                {
                    stack.Pop();
                    if (stack.Count == 0) Stop();
                    continue;
                }
                yieldedFrame = Time.frameCount;
                object y = top.Current;
                switch (y)
                {
                    case WaitForSeconds w:
                        double until = Engine.time + w.seconds;
                        ready = () => Engine.time >= until - 1e-6;
                        return;
                    case CustomYieldInstruction custom:
                        if (!custom.keepWaiting) continue;
                        ready = () => !custom.keepWaiting;
                        return;
                    case Coroutine other:
                        ready = () => other.done;
                        return;
                    case AsyncOperation op:
                        ready = () => op.isDone;
                        return;
                    case IEnumerator nested:
                        stack.Push(nested);
                        continue;
                    default:
                        return;
                }
            }
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>Base of the waits that say themselves when they are over.</summary>
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current => null;

        public bool MoveNext() => keepWaiting;

        public virtual void Reset()
        {
        }
    }

    /// <summary>A background job (a scene load, a web request); coroutines wait for isDone.</summary>
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }

        public float progress { get; internal set; }

        /// <summary>For a scene load: false holds it at progress 0.9 until set back to true.</summary>
        public bool allowSceneActivation { get; set; } = true;
    }
}
