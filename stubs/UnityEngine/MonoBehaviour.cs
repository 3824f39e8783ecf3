// Stand-in for Unity's MonoBehaviour: coroutines and Invoke, run by Engine.Step.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class YieldInstruction { }
    /// <summary>
    /// Empty here, with no keepWaiting: yielding one waits a single frame, whereas Unity keeps the
    /// coroutine waiting while keepWaiting is true.
    /// </summary>
    public class CustomYieldInstruction : YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    /// <summary>
    /// Falls to the default case of Ready and resumes on the next frame's regular pass, not after
    /// the next physics step as in Unity.
    /// </summary>
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal IEnumerator routine;
        internal object waiting;
        internal float resumeAt;
        internal bool done;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, onEnabled;
        List<Coroutine> coroutines = new List<Coroutine>();
        List<(string method, float at, float repeat)> invokes = new List<(string, float, float)>();

        internal override void ResetClone()
        {
            awoken = started = onEnabled = false;
            coroutines = new List<Coroutine>();
            invokes = new List<(string, float, float)>();
        }

        public static void print(object message) => Debug.Log(message);
        public bool useGUILayout { get; set; }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) return null;
            var co = new Coroutine { routine = routine };
            co.stack.Push(routine);
            if (!IsAlive || !gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                co.done = true;
                return co;
            }
            coroutines.Add(co);
            Advance(co);
            return co;
        }
        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
        public Coroutine StartCoroutine(string methodName, object value)
        {
            var m = Engine.Find(GetType(), methodName);
            return StartCoroutine((IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value }));
        }
        public void StopCoroutine(Coroutine c) { if (c != null) { c.done = true; coroutines.Remove(c); } }
        public void StopCoroutine(IEnumerator e) { foreach (var c in coroutines.Where(c => c.routine == e).ToList()) StopCoroutine(c); }
        /// <summary>
        /// Matches any running coroutine whose iterator type name contains &lt;methodName&gt;, so
        /// it also stops ones started from an IEnumerator; Unity stops only those started by name.
        /// </summary>
        public void StopCoroutine(string methodName)
        {
            foreach (var c in coroutines.Where(c => c.routine.GetType().Name.Contains("<" + methodName + ">")).ToList()) StopCoroutine(c);
        }
        public void StopAllCoroutines() { foreach (var c in coroutines) c.done = true; coroutines.Clear(); }

        bool Ready(Coroutine co, bool endOfFrame)
        {
            switch (co.waiting)
            {
                case WaitForEndOfFrame _: return endOfFrame;
                case WaitForSeconds _: return !endOfFrame && Time.time >= co.resumeAt;
                case Coroutine c: return c.done;
                case AsyncOperation op: return op.isDone;
                default: return !endOfFrame;
            }
        }

        internal void RunCoroutines(bool endOfFrame)
        {
            foreach (var co in coroutines.ToList())
            {
                if (co.done || !IsAlive) continue;
                if (Ready(co, endOfFrame)) Advance(co);
            }
            coroutines.RemoveAll(c => c.done);
        }

        void Advance(Coroutine co)
        {
            while (co.stack.Count > 0 && !co.done)
            {
                var top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception ex) { Engine.LogException(ex); co.done = true; break; }
                if (!more) { co.stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
                co.waiting = y;
                if (y is WaitForSeconds w) co.resumeAt = Time.time + w.seconds;
                return;
            }
            co.done = true;
        }

        public void Invoke(string methodName, float time) => invokes.Add((methodName, Time.time + time, -1));
        public void InvokeRepeating(string methodName, float time, float repeatRate) => invokes.Add((methodName, Time.time + time, repeatRate));
        public void CancelInvoke() => invokes.Clear();
        public void CancelInvoke(string methodName) => invokes.RemoveAll(i => i.method == methodName);
        public bool IsInvoking(string methodName) => invokes.Any(i => i.method == methodName);
        public bool IsInvoking() => invokes.Count > 0;

        internal void RunInvokes()
        {
            if (!IsAlive) return;
            foreach (var inv in invokes.ToList())
            {
                if (inv.at > Time.time || !invokes.Contains(inv)) continue;
                invokes.Remove(inv);
                if (inv.repeat > 0) invokes.Add((inv.method, inv.at + inv.repeat, inv.repeat));
                Engine.Call(this, inv.method);
            }
        }
    }
}
