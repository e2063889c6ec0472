// Part of the headless engine stand-in (no Unity counterpart): runs coroutines as Unity does, in
// simulated time: first step at StartCoroutine, then after Update each frame as their yields allow.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.Headless {
    /// <summary>
    /// Each coroutine holds a stack of enumerators, so a yielded IEnumerator runs nested until it
    /// ends; Advance steps the top one until it yields a wait. RunFrame resumes those whose wait is
    /// over, end-of-frame and fixed-step waits sit in lists the engine drains, and a coroutine
    /// whose owner is gone or inactive is finished when next checked.
    /// </summary>
    static class Coroutines {
        internal static readonly List<Coroutine> running = new List<Coroutine>();
        static readonly List<Coroutine> endOfFrame = new List<Coroutine>();
        static readonly List<Coroutine> afterFixed = new List<Coroutine>();

        internal static void Reset() { running.Clear(); endOfFrame.Clear(); afterFixed.Clear(); }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName) {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy) {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { owner = owner, methodName = methodName };
            c.stack.Push(routine);
            running.Add(c);
            Advance(c);
            return c;
        }

        internal static void Stop(MonoBehaviour owner, Func<Coroutine, bool> match) {
            foreach (Coroutine c in running.ToArray()) if (c.owner == (object)owner && match(c)) Finish(c);
        }

        static void Finish(Coroutine c) {
            c.done = true;
            running.Remove(c);
            endOfFrame.Remove(c);
            afterFixed.Remove(c);
        }

        /// <summary>Steps the coroutine until it yields something to wait for.</summary>
        static void Advance(Coroutine c) {
            c.waitingOn = null;
            while (!c.done) {
                IEnumerator top = c.stack.Peek();
                bool more;
                try {
                    more = top.MoveNext();
                } catch (Exception ex) {
                    Debug.LogException(ex);
                    Finish(c);
                    return;
                }
                if (c.done) return;
                if (!more) {
                    c.stack.Pop();
                    if (c.stack.Count == 0) { Finish(c); return; }
                    continue;
                }
                object y = top.Current;
                switch (y) {
                    case IEnumerator nested when !(y is CustomYieldInstruction):
                        c.stack.Push(nested);
                        continue;
                    case WaitForSeconds w:
                        c.waitUntil = Time.time + w.seconds;
                        break;
                    case WaitForEndOfFrame _:
                        endOfFrame.Add(c);
                        break;
                    case WaitForFixedUpdate _:
                        afterFixed.Add(c);
                        break;
                }
                c.waitingOn = y;
                c.resumeFrame = Time.frameCount + 1;
                return;
            }
        }

        static bool Ready(Coroutine c) {
            switch (c.waitingOn) {
                case WaitForSeconds _: return Time.time >= c.waitUntil;
                case WaitForEndOfFrame _: case WaitForFixedUpdate _: return false;
                case CustomYieldInstruction cy: return !cy.keepWaiting;
                case Coroutine other: return other.done;
                case AsyncOperation op: return op.isDone;
                default: return Time.frameCount >= c.resumeFrame;
            }
        }

        static bool Alive(Coroutine c) {
            if (c.owner && c.owner.gameObject.activeInHierarchy) return true;
            Finish(c);
            return false;
        }

        internal static void RunFrame() {
            foreach (Coroutine c in running.ToArray()) if (!c.done && Alive(c) && Ready(c)) Advance(c);
        }

        internal static void RunList(List<Coroutine> list) {
            Coroutine[] due = list.ToArray();
            list.Clear();
            foreach (Coroutine c in due) if (!c.done && Alive(c)) Advance(c);
        }

        internal static void RunEndOfFrame() { RunList(endOfFrame); }
        internal static void RunAfterFixed() { RunList(afterFixed); }
    }
}
